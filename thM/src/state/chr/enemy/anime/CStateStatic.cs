using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;

namespace brarozo.thM.state.chr.enemy.anime
{
	/// <summary>
	/// 静的敵機ステートです。
	/// </summary>
	internal sealed class CStateStatic : CState<CEntity, CEnemy>
	{
		#region フィールド

		/// <summary>
		/// あたり判定を表す定数。
		/// </summary>
		private const float HITAREA = 10f;

		/// <summary>
		/// レイヤーを取得します。
		/// </summary>
		private static readonly float layer = ELayer.enemy.getLayer();

		/// <summary>
		/// 氷の敵大のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> iceBig = new CStateStatic(
			new Rectangle(0, 160, 32, 32),
			SpriteBlendMode.AlphaBlend, 10);

		/// <summary>
		/// 氷の敵小のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> iceSmall = new CStateStatic(
			new Rectangle(32, 160, 32, 32),
			SpriteBlendMode.AlphaBlend, 10);

		/// <summary>
		/// 影出の弾のステートを取得します。
		/// </summary>
		public static readonly IState<CEntity, CEnemy> shadowBall = new CStateStatic(
			new Rectangle(0, 96, 32, 32),
			SpriteBlendMode.Additive, 1);

		/// <summary>
		/// 矩形を取得します。
		/// </summary>
		private readonly Rectangle rect;

		/// <summary>
		/// ブレンド方式を取得します。
		/// </summary>
		private readonly SpriteBlendMode blendMode;

		/// <summary>
		/// スコア元を取得します。
		/// </summary>
		private readonly ushort scoreBase;

		/// <summary>
		/// スプライトを取得します。
		/// </summary>
		private readonly CSpriteManager sprite = CGame.sprite;

		/// <summary>
		/// テクスチャ情報を取得します。
		/// </summary>
		private readonly Texture2D texture = CONTENT.texDotEnemyOther;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="CStateStatic"/>の新しいインスタンスを初期化します。
		/// </summary>
		private CStateStatic(Rectangle rect, SpriteBlendMode blendMode, ushort scoreBase)
		{
			// The sprite manager, texture and layer are read by initializers when the three shared
			// instances are built at type initialization, so they must be loaded before this type
			// is first used.
			this.rect = rect;
			this.blendMode = blendMode;
			this.scoreBase = scoreBase;
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		public override void setup(CEntity entity, CEnemy privateMembers)
		{
			// Same hit radii for all three variants, whatever their rectangle or scale.
			privateMembers.hitArea = HITAREA;
			privateMembers.hitAreaB = 5f;
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void update(CEntity entity, CEnemy privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 描画処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="gameTime">更新時間情報。</param>
		public override void draw(CEntity entity, CEnemy privateMembers, GameTime gameTime)
		{
			// Draws with Color.White, no rotation and this state's blend mode, so the entity's
			// color and blendMode fields have no effect; only position, scale and layerGap come
			// from it.
			sprite.add(
				texture,
				privateMembers.position,
				EAlign.Center,
				EAlign.Center,
				rect,
				Color.White,
				0f,
				privateMembers.animationSprite.scale,
				SpriteEffects.None,
				layer + privateMembers.layerGap,
				blendMode);
		}

		/// <summary>
		/// 終了処理を行います。
		/// </summary>
		/// <param name="entity">状態主。</param>
		/// <param name="privateMembers">状態主の非公開メンバ情報。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CEntity entity, CEnemy privateMembers, IState nextState)
		{
			// Score and sound only when the enemy leaves this state dead; leaving with life above
			// 0 awards nothing.
			if (privateMembers.life <= 0)
			{
				// Point is floored at 1, and the result is truncated then multiplied by 10, so it
				// always ends in 0. scoreBase 10 with point 25 gives 250, with point 0 gives 10;
				// shadowBall with point 5 gives 0.
				CVolatileData.score += (int)(scoreBase * MathHelper.Max(CVolatileData.point, 1) * 0.1) * 10;
				CGame.se.play(EAudioIndex.enep00.getAsset());
			}
		}

		#endregion
	}
}
