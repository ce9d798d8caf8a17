/*
 * Draws a rotating seal sprite, centred on a character's position, with additive blending, and
 * does nothing on setup, update or teardown. Each of the twenty shared instances pairs one of two
 * 128 by 128 texture regions, at (128, 128) or (128, 0), with a tint color. The hex and oct
 * variants differ only in that region, and each has a full-color set and a dim set. Sprite
 * manager, texture and layer are read once in the constructor, and rotation comes only from the
 * entity's frame counter, so the instance itself holds no per-entity state.
 */
using System;
using brarozo.thM.data;
using Microsoft.Xna.Framework;
using SpriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.nineball.state;
using brarozo.nineball.data;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.core;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity;

namespace brarozo.thM.state.chr.enemy.anime
{
	/// <summary>
	/// 敵共通のアニメーション「魔方陣」です。
	/// </summary>
	internal sealed class CStateSeal
		: CState<CEntity, CCharacter>
	{
		#region Singleton

		/// <summary>
		/// 赤・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexRed
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), Color.Red );

		/// <summary>
		/// 黄・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexYellow
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), Color.Yellow );

		/// <summary>
		/// 青・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexBlue
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), Color.Blue );

		/// <summary>
		/// 緑・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexGreen
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), Color.Lime );

		/// <summary>
		/// 白・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexWhite
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), Color.White );

		/// <summary>
		/// 赤・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octRed
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), Color.Red );

		/// <summary>
		/// 黄・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octYellow
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), Color.Yellow );

		/// <summary>
		/// 青・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octBlue
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), Color.Blue );

		/// <summary>
		/// 緑・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octGreen
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), Color.Lime );

		/// <summary>
		/// 白・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octWhite
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), Color.White );

		/// <summary>
		/// 半透明赤・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexTransparentRed
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), new Color( 32, 0, 0 ) );

		/// <summary>
		/// 半透明黄・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexTransparentYellow
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), new Color( 32, 32, 0 ) );

		/// <summary>
		/// 半透明青・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexTransparentBlue
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), new Color( 0, 0, 32 ) );

		/// <summary>
		/// 半透明緑・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexTransparentGreen
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), new Color( 0, 32, 0 ) );

		/// <summary>
		/// 半透明白・六角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> hexTransparentWhite
			= new CStateSeal( new Rectangle( 128, 128, 128, 128 ), new Color( 32, 32, 32 ) );

		/// <summary>
		/// 半透明赤・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octTransparentRed
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), new Color( 32, 0, 0 ) );

		/// <summary>
		/// 半透明黄・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octTransparentYellow
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), new Color( 32, 32, 0 ) );

		/// <summary>
		/// 半透明青・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octTransparentBlue
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), new Color( 0, 0, 32 ) );

		/// <summary>
		/// 半透明緑・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octTransparentGreen
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), new Color( 0, 32, 0 ) );

		/// <summary>
		/// 半透明白・八角形魔方陣の描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CCharacter> octTransparentWhite
			= new CStateSeal( new Rectangle( 128, 0, 128, 128 ), new Color( 32, 32, 32 ) );

		#endregion

		/// <summary>
		/// 1フレームあたりの回転量
		/// </summary>
		private const Single ROTATE_RATE = 0.05f;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="rect">領域</param>
		/// <param name="color">魔方陣色</param>
		private CStateSeal( Rectangle rect, Color color )
			: base( )
		{
			// The instances are static readonly fields, so this runs when the type is initialized;
			// CGame.sprite and CONTENT.texDotSealTHC must be ready by the first use of CStateSeal,
			// and later changes to them aren't seen.
			this.sprite = CGame.sprite;
			this.texture = CONTENT.texDotSealTHC;
			// Every seal shares this one depth; unlike the Kedama state, draw adds no
			// per-character layerGap, so overlapping seals at the same depth aren't ordered by
			// character.
			this.layer = ELayer.fieldAdd.getLayer( );
			// Only two regions are used: (128, 128) for the hex instances and (128, 0) for the oct
			// ones, both 128 by 128 pixels.
			this.rect = rect;
			// Under additive blending, the tint scales how much light the sprite adds; a color
			// such as (32, 0, 0) adds at most 32/255, about 12.5%, of full red, which is why those
			// instances look faint instead of using alpha.
			this.color = color;
		}

		/// <summary>
		/// 領域
		/// </summary>
		private readonly Rectangle rect;

		/// <summary>
		/// 魔方陣色
		/// </summary>
		private readonly Color color;

		/// <summary>
		/// スプライトマネージャ
		/// </summary>
		private readonly CSpriteManager sprite;

		/// <summary>
		/// テクスチャ
		/// </summary>
		private readonly Texture2D texture;

		/// <summary>
		/// レイヤー
		/// </summary>
		private readonly Single layer;

		/// <summary>
		/// 状態が開始されるとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		public override void setup( CEntity entity,
			CCharacter privateMembers )
		{
		}

		/// <summary>
		/// 状態が更新されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void update( CEntity entity, CCharacter privateMembers,
			GameTime gameTime )
		{
		}

		/// <summary>
		/// 状態が描画されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void draw( CEntity entity, CCharacter privateMembers,
			GameTime gameTime )
		{
			// Rotation is entity.counter times 0.05 radians, so a full turn takes about 126 frames
			// (2π / 0.05 ≈ 125.7), and entities with equal counters turn in step; for example,
			// counter 40 gives 2.0 radians. Scale is 0.5 on both axes where the Kedama state
			// passes Vector2.One, and the blend mode is Additive instead of AlphaBlend.
			sprite.add( texture, privateMembers.position, EAlign.center, EAlign.center,
				rect, color, entity.counter * ROTATE_RATE, new Vector2( 0.5f ),
				SpriteEffects.None, layer, SpriteBlendMode.Additive );
		}

		/// <summary>
		/// 状態が終了するとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown( CEntity entity,
			CCharacter privateMembers, IState nextState )
		{
		}
	}
}
