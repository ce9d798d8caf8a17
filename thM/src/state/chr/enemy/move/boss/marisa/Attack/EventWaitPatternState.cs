/*
 * Holds the boss until the event manager reports no running event, then asks for CAIList.reserved.
 * Teardown makes the boss vulnerable and empties its move AI slot. It then queues
 * SpiralVolley.patternB on this same slot with delayChangeState 90. Finally it sets the gauge
 * timer to 30 and starts it.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.data;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{

	internal sealed class EventWaitPatternState : CState<CVariableOwner,object>
	{

		public static readonly IState<CVariableOwner, object> instance = new EventWaitPatternState();

		private EventWaitPatternState()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			if(!CEventManager.instance.isEventRunning)
				entity.nextState = CAIList.reserved;
		}
		public override void draw(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.invincible = false;
			EBossAI.move.getEntity(enemy).setEmptyState();
			// These writes happen during teardown, so the slot's next state and delay are replaced
			// as the wait ends.
			entity.nextState = SpiralVolley.patternB;
			entity.delayChangeState = 30 * 3;
			CGauge.instance.timer = 30 * 1;
			CGauge.instance.startTimer();
		}
	}
}
