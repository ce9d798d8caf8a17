using System;
using brarozo.thM.data;
using Microsoft.Xna.Framework;
using SpriteEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.nineball.data;
using brarozo.thM.core;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity;

namespace brarozo.thM.state.chr.enemy.anime
{
	/// <summary>
	/// 敵共通のアニメーション「『?』てゆうか毛玉として表示するやつ、その2」です。
	/// </summary>
	internal sealed class CStateKedama
		: CState<CEntity, CEnemy>
	{
		#region Singleton

		/// <summary>
		/// 赤毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> maroon
			= new CStateKedama( new Rectangle( 0, 0, 32, 32 ) );

		/// <summary>
		/// 茶毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> tan
			= new CStateKedama( new Rectangle( 32, 0, 32, 32 ) );

		/// <summary>
		/// 橙毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> orange
			= new CStateKedama( new Rectangle( 64, 0, 32, 32 ) );

		/// <summary>
		/// 珊毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> coral
			= new CStateKedama( new Rectangle( 96, 0, 32, 32 ) );

		/// <summary>
		/// 黄毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> yellow
			= new CStateKedama( new Rectangle( 128, 0, 32, 32 ) );

		/// <summary>
		/// 青緑毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> teal
			= new CStateKedama( new Rectangle( 160, 0, 32, 32 ) );

		/// <summary>
		/// 水色毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> aqua
			= new CStateKedama( new Rectangle( 192, 0, 32, 32 ) );

		/// <summary>
		/// 青毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> blue
			= new CStateKedama( new Rectangle( 224, 0, 32, 32 ) );

		/// <summary>
		/// 藍毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> indigo
			= new CStateKedama( new Rectangle( 256, 0, 32, 32 ) );

		/// <summary>
		/// 紫毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> purple
			= new CStateKedama( new Rectangle( 288, 0, 32, 32 ) );

		/// <summary>
		/// 緑毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> green
			= new CStateKedama( new Rectangle( 320, 0, 32, 32 ) );

		/// <summary>
		/// 白毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> white
			= new CStateKedama( new Rectangle( 352, 0, 32, 32 ) );

		/// <summary>
		/// 灰毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> gray
			= new CStateKedama( new Rectangle( 384, 0, 32, 32 ) );

		/// <summary>
		/// 黒毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> black
			= new CStateKedama( new Rectangle( 416, 0, 32, 32 ) );

		/// <summary>
		/// 紅毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> red
			= new CStateKedama( new Rectangle( 448, 0, 32, 32 ) );

		/// <summary>
		/// 橄毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> olive
			= new CStateKedama( new Rectangle( 480, 0, 32, 32 ) );

		/// <summary>
		/// 氷毛玉の通常描画ステートです。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> ice
			= new CStateKedama( new Rectangle( 0, 32, 32, 32 ) );

		#endregion

		/// <summary>
		/// 当たり判定
		/// </summary>
		private const Single HITAREA = 20.0f;

		/// <summary>
		/// 得点。
		/// </summary>
		/// <remarks>
		/// 雑魚敵「毛玉」数百匹をザクザク撃墜して、後で『さー、いくら入っているかな？』と
		/// 攻略本だか公式サイトだかで確認した頃が懐かしい。
		/// </remarks>
		private const UInt16 SCORE_BASE = 10;

		/// <summary>
		/// 1フレームあたりの回転量
		/// </summary>
		private const Single ROTATE_RATE = 0.05f;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="rect">領域</param>
		private CStateKedama( Rectangle rect )
			: base( )
		{
			// These states are static singletons shared by every enemy that uses them. The sprite
			// manager and texture are read once, when the static fields above are initialized.
			this.sprite = CGame.sprite;
			this.texture = CONTENT.texDotEnemyOther;
			// Each color selects one 32x32 cell of the texture. The table steps 32 px along the
			// top row, from 0 to 480, and ice starts the second row at (0, 32).
			this.rect = rect;
		}

		/// <summary>
		/// 領域
		/// </summary>
		private readonly Rectangle rect;

		/// <summary>
		/// レイヤー
		/// </summary>
		private static readonly Single layer = ELayer.enemy.getLayer( );

		/// <summary>
		/// スプライトマネージャ
		/// </summary>
		private readonly CSpriteManager sprite;

		/// <summary>
		/// テクスチャ
		/// </summary>
		private readonly Texture2D texture;

		/// <summary>
		/// 状態が開始されるとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		public override void setup( CEntity entity,
			CEnemy privateMembers )
		{
			// The state object is shared, so per-enemy hit sizes are written into the enemy's own
			// data every time the state starts, rather than stored here.
			privateMembers.hitArea = HITAREA;
			privateMembers.hitAreaB = 10.0f;
		}

		/// <summary>
		/// 状態が更新されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void update( CEntity entity, CEnemy privateMembers,
			GameTime gameTime )
		{
		}

		/// <summary>
		/// 状態が描画されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void draw( CEntity entity, CEnemy privateMembers,
			GameTime gameTime )
		{
			// Rotation comes only from entity.counter, so nothing needs to be kept per frame. At
			// 0.05 rad per count a full turn takes about 126 counts (2π / 0.05 ≈ 125.7). layerGap
			// shifts each enemy off the shared enemy layer.
			sprite.add( texture, privateMembers.position, EAlign.center, EAlign.center, rect,
				Color.White, entity.counter * ROTATE_RATE, Vector2.One, SpriteEffects.None,
				layer + privateMembers.layerGap, SpriteBlendMode.AlphaBlend );
		}

		/// <summary>
		/// 状態が終了するとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown( CEntity entity,
			CEnemy privateMembers, IState nextState )
		{
			// Score and the sound apply only when the state ends with life at or below zero. Any
			// other exit from this state gives neither.
			if( privateMembers.life <= 0 )
			{
				// point is clamped to at least 1, the product is truncated to an int, then
				// multiplied by 10, so the award is always a multiple of 10. With point 1: 10 * 1
				// * 0.1 = 1, giving 10. With point 2.55: 2.55 truncates to 2, giving 20. With
				// point 0.3 the clamp still yields 10.
				CVolatileData.score += ( int )( SCORE_BASE * MathHelper.Max( CVolatileData.point,
					1.0f ) * 0.1 ) * 10;
				CGame.se.play( EAudioIndex.enep00.getAsset( ) );
			}
		}
	}
}
