/*
 * Holds the boss until the event manager reports no running event, then asks for CAIList.reserved.
 * Teardown makes the boss vulnerable and sends its move AI to CAIMoveHome. It then queues
 * TwiddleShotState on this slot with delayChangeState 90. Finally it sets the gauge timer to 45
 * and starts it.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{

	internal sealed class EventWaitReturnState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new EventWaitReturnState();

		private EventWaitReturnState()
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
			EBossAI.move.getEntity(enemy).nextState = CAIMoveHome.instance;
			// This teardown write replaces the reserved state set in update.
			entity.nextState = TwiddleShotState.instance;
			entity.delayChangeState = 30 * 3;
			CGauge.instance.timer = 30 * 1 + 15;
			CGauge.instance.startTimer();
		}
	}
}
