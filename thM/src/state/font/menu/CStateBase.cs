/*
 * Base for menu font states that delegates every step to CStateGradation.instance. On each update
 * it also records how many counts have passed since the menu item's selection last changed.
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
	internal abstract class CStateBase : CState<CFont, object>
	{
		private readonly IState<CFont, object> adaptee =
			CStateGradation.instance;

		protected CStateBase() { }
		
		/// <summary>
		/// Holds the right value only once update has run for the current entity, which is why
		/// subclasses call base.update before reading it.
		/// </summary>
		protected int selectChangedCount { get; private set; }

		public override void setup(CFont entity, object privateMembers)
		{ adaptee.setup(entity, privateMembers); }
		
		public override void update(CFont entity, object privateMembers, GameTime gameTime)
		{
			// The cast requires the entity to be a CMenuSpriteFont.
			selectChangedCount = entity.counter - ((CMenuSpriteFont)entity).lastSelectChangedTime;
			adaptee.update(entity, privateMembers, gameTime);
		}
		
		public override void draw(CFont entity, object privateMembers, GameTime gameTime)
		{ adaptee.draw(entity, privateMembers, gameTime); }
		
		public override void teardown(CFont entity, object privateMembers, IState nextState)
		{ adaptee.teardown(entity, privateMembers, nextState); }
	}
}
