/*
 * Menu font state that fades items out over FADETIME (60) frames on top of CStateBase's update. It
 * never raises alpha: both ends of colorAlpha are clamped down to a ceiling taken from the
 * entity's timer. The selected item also squeezes its horizontal scale from 2 to 1 over the same
 * 60 frames, while unselected items follow the alpha curve 30 frames behind it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.nineball.util.math;
using brarozo.thM.entity.menu;

namespace brarozo.thM.state.font.menu {
	/// <summary>
	/// メニュー項目をフェードアウトさせる状態です。
	/// </summary>
	internal sealed class CStateFadeOut : CStateBase {
		//=============================================================================
		// 静的な内容。
		public static readonly IState<CFont, object> instance = new CStateFadeOut();
		//=============================================================================
		// メンバ変数。
		public const int FADETIME = 60;
		//=============================================================================
		// コンストラクタ / デストラクタ。
		private CStateFadeOut() { }

		public override void update(CFont entity, object privateMembers, GameTime gameTime) {
			base.update(entity, privateMembers, gameTime);
			// The cast requires every entity run by this state to be a CMenuSpriteFont.
			bool selected = ((CMenuSpriteFont)entity).selected;
			int timer = entity.timer;
			// Unselected items pass timer - 30 to the clamped curve, so their ceiling lags the
			// selected item's by half of FADETIME; for example, at timer 30 an unselected item is
			// where the selected one was at timer 0.
			float alphaMax = CInterpolate.lerpClampInQuad(0, 255, timer - (selected ? 0 : FADETIME / 2), FADETIME);
			if(selected)
				entity.scaleX.set(MathHelper.Lerp(2f, 1f, CInterpolate.amountOutQuadClamp(timer, FADETIME)));
			// Because the minimum is taken, the fade only ever lowers alpha; a value already under
			// the ceiling is left as it is.
			entity.colorAlpha.start = MathHelper.Min(entity.colorAlpha.start, alphaMax);
			entity.colorAlpha.end = MathHelper.Min(entity.colorAlpha.end, alphaMax);
		}

		//=============================================================================
	}
}
