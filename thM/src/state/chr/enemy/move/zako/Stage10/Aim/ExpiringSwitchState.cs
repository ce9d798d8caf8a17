/*
 * Waits a fixed count, then switches state. ShortExpiry waits 60 and goes to WideAimedShotState;
 * LongExpiry waits 130 and goes to WideShotPatternAI.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim
{

	internal sealed class ExpiringSwitchState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> ShortExpiry = new ExpiringSwitchState(60);
		public static readonly IState<CVariableOwner, object> LongExpiry = new ExpiringSwitchState(130);
		private readonly int expires;

		private ExpiringSwitchState(int expires)
		{
			this.expires = expires;
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			// The null check keeps this from overwriting a next state already queued by other
			// code. The ≥ test still fires if the exact count is skipped.
			if(entity.counter >= expires && entity.nextState == null)
				entity.nextState = this == ShortExpiry ? WideAimedShotState.instance : WideShotPatternAI.instance;
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
