/*
 * Animates a menu item for INTERVAL counts after its selection changes, blending its scale and
 * color limits between two sets of values. It then passes the item on to CStateWait.
 */
using Microsoft.Xna.Framework;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.state.fonts;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.data;
using brarozo.thM.entity.menu;

namespace brarozo.thM.state.font.menu
{
	internal sealed class CStateChanged : CStateBase
	{
		public const int INTERVAL = 3;
		
		private CStateChanged() { }

		public override void update(CFont entity, object privateMembers, GameTime gameTime)
		{
			// base.update must come first so that selectChangedCount reflects the current count.
			base.update(entity, privateMembers, gameTime);
			int sc = selectChangedCount;
			float amount = CInterpolate.amountLinearClamp(sc, INTERVAL);
			// Selected items run the blend in reverse: at amount 0 they get scale 0.8 and the
			// other end values.
			if(((CMenuSpriteFont)entity).selected)
				amount = 1f - amount;
			amount = MathHelper.Clamp(amount, 0f, 1f);
			entity.scale = new Vector2(MathHelper.Lerp(1f, .8f, amount));
			entity.colorBlue.limit1 = 0f;
			entity.colorBlue.limit2 = MathHelper.Lerp(192f, 255f, amount);
			entity.colorAlpha.limit1 = 0f;
			entity.colorAlpha.limit2 = MathHelper.Lerp(255f, 80f, amount);
			entity.colorGreen.start = MathHelper.Lerp(0f, 255f, amount);
			entity.colorBlue.start = entity.colorGreen.start;
			// Leaves once more than 3 counts have passed or the font timer is no longer negative.
			if(sc > INTERVAL || entity.timer >= 0)
				entity.nextState = CStateWait.instance;
		}

		public static readonly IState<CFont, object>
			instance = new CStateChanged();
	}
}
