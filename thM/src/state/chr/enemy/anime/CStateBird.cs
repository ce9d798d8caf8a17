/*
 * Drives a bird-type enemy's look and death reward through one shared state instance. setup sets
 * both hit radii and loads the texture and animation into the enemy's animation sprite. update
 * mirrors the sprite to face the direction of travel. teardown pays out score and plays a sound
 * when the enemy leaves this state with no life left.
 */
namespace brarozo.thM.state.chr.enemy.anime
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.data.other;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.manager;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>鳥 汎用ステート</summary>
	internal sealed class CStateBird : CState<CEntity, CEnemy>
	{
		private const float HITAREA = 10f;

		/// <summary>
		/// Base draw layer for enemies; setup adds each enemy's layerGap to it so enemies can sit
		/// at different depths.
		/// </summary>
		private static readonly float layer = ELayer.enemy.getLayer();

		/// <summary>インスタンス</summary>
		public static readonly IState<CEntity, CEnemy> instance =
			new CStateBird(CONTENT.texDotEnemyOther, CONTENT.asiZakoCrow, 10);

		/// <summary>テクスチャ</summary>
		private readonly brarozo.thM.data.CCache<Texture2D> texture;

		/// <summary>アニメーションデータ</summary>
		private readonly brarozo.thM.data.CCache<CPD.animationsprite.CAnimationSpriteData> animationData;

		/// <summary>得点基数</summary>
		private readonly int scoreBase;

		/// <summary>ステートを初期化</summary>
		/// <param name="texture">テクスチャ</param>
		/// <param name="animationData">アニメーションデータ</param>
		/// <param name="scoreBase">得点基数</param>
		private CStateBird(
			brarozo.thM.data.CCache<Texture2D> texture,
			brarozo.thM.data.CCache<CPD.animationsprite.CAnimationSpriteData> animationData, int scoreBase)
		{
			this.texture = texture;
			this.animationData = animationData;
			this.scoreBase = scoreBase;
		}

		public override void setup(CEntity entity, CEnemy privateMembers)
		{
			privateMembers.hitArea = HITAREA;
			privateMembers.hitAreaB = 5f;
			CAnimationSprite animaSprite = privateMembers.animationSprite;
			animaSprite.texture = texture.src;
			animaSprite.layer = layer + privateMembers.layerGap;
			animaSprite.setData(animationData.src);
			animaSprite.gotoAndPlay(CPD.animationsprite.EAction.stand);
		}

		public override void update(
			CEntity entity, CEnemy privateMembers, GameTime gameTime)
		{
			CAnimationSprite animaSprite = privateMembers.animationSprite;
			// Any rightward speed flips the sprite; zero or leftward speed leaves it unflipped, so
			// a bird standing still keeps the unflipped look.
			animaSprite.effect = privateMembers.velocity.X > 0f ?
				SpriteEffects.FlipHorizontally : SpriteEffects.None;
		}

		public override void draw(
			CEntity entity, CEnemy privateMembers, GameTime gameTime) { }

		public override void teardown(
			CEntity entity, CEnemy privateMembers, IState nextState)
		{
			// Clears the sprite rotation for whatever state follows, whether or not the enemy
			// died.
			privateMembers.animationSprite.rotate = 0f;
			if(privateMembers.life <= 0) {
				// Score is scoreBase times point (treated as at least 1), scaled by 0.1,
				// truncated, then multiplied by 10. With scoreBase 10, point 25 gives 250, and
				// point 0 gives 10.
				CVolatileData.score +=
					(int)(scoreBase * MathHelper.Max(CVolatileData.point, 1f) * 0.1) * 10;
				CGame.se.play(EAudioIndex.enep00.getAsset());
			}
		}
	}

}
