/*
 * Draws animated sprites frame by frame from animation data. update moves to a frame's successor
 * once that frame has lasted the data's interval. draw adds the current frame to the entity's
 * sprite manager. Color and blend mode come from two virtual hooks: the base class reads them from
 * the frame, and CStateASCustomColor overrides both to use the owning character's values.
 */
using brarozo.nineball.data;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

// 呼び出し元 CStatePlayerBase が using で名指す名前空間に置きます。
namespace brarozo.nineball.state.graphics
{
	/// <summary>
	/// アニメーション定義の色とブレンド方式でコマを描画する状態です。
	/// </summary>
	internal class CStateAnimationSprite : CState<CAnimationSprite, CCharacter>
	{
		/// <summary>
		/// この状態の唯一の実体です。
		/// </summary>
		public static readonly IState<CAnimationSprite, CCharacter> instance = new CStateAnimationSprite();

		/// <summary>派生クラスのためのコンストラクタ。</summary>
		protected CStateAnimationSprite()
		{
		}

		/// <summary>
		/// 定義の間隔ごとに次のコマへ進めます。
		/// </summary>
		public override void update(CAnimationSprite entity, CCharacter privateMembers, GameTime gameTime)
		{
			CAnimationSpriteData data = entity.data;
			// With no data, the sprite never advances. Example: with interval 4 and frameStart 10,
			// the frame moves on at counter 14. next may point back to an earlier frame, so any
			// looping is defined by the data.
			if (data != null && entity.counter - entity.frameStart >= data.interval)
			{
				entity.gotoFrame(data.data[entity.index].next);
			}
		}

		/// <summary>
		/// 現在のコマを描画します。
		/// </summary>
		public override void draw(CAnimationSprite entity, CCharacter privateMembers, GameTime gameTime)
		{
			CAnimationSpriteData data = entity.data;
			// Nothing is drawn until both the data and a texture are set.
			if (data != null && entity.texture != null)
			{
				CAnimationSpriteData.SData frame = data.data[entity.index];
				entity.sprite.add(entity.texture, entity.position, EAlign.CENTER, EAlign.CENTER, frame.srcRect,
					getColor(frame, privateMembers), entity.rotate, entity.scale, entity.effect,
					entity.layer, getBlendMode(frame, privateMembers));
			}
		}

		/// <summary>コマの色を取得します。</summary>
		protected virtual Color getColor(CAnimationSpriteData.SData frame, CCharacter owner)
		{
			return frame.color;
		}

		/// <summary>コマのブレンド方式を取得します。</summary>
		protected virtual SpriteBlendMode getBlendMode(CAnimationSpriteData.SData frame, CCharacter owner)
		{
			return frame.blendMode;
		}
	}
}

namespace brarozo.thM.state.manager
{
	using brarozo.nineball.state.graphics;

	/// <summary>
	/// 所有キャラクターの色とブレンド方式でコマを描画する状態です。
	/// </summary>
	internal sealed class CStateASCustomColor : CStateAnimationSprite
	{
		/// <summary>
		/// この状態の唯一の実体です。
		/// </summary>
		public static new readonly IState<CAnimationSprite, CCharacter> instance = new CStateASCustomColor();

		/// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
		private CStateASCustomColor()
		{
		}

		/// <summary>所有キャラクターの色を取得します。</summary>
		protected override Color getColor(CAnimationSpriteData.SData frame, CCharacter owner)
		{
			// The character passed as privateMembers supplies color and blend mode, so frames from
			// shared data can be tinted per owner.
			return owner.color;
		}

		/// <summary>所有キャラクターのブレンド方式を取得します。</summary>
		protected override SpriteBlendMode getBlendMode(CAnimationSpriteData.SData frame, CCharacter owner)
		{
			return owner.blendMode;
		}
	}
}
