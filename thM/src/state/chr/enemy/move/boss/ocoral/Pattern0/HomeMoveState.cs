/*
 * Moves the boss to a home 80 units right (coral) or left (oral) of the default home. Once no
 * event is running and nothing is queued, the boss becomes vulnerable. Only the coral instance
 * then starts the next phase, queuing ShadowRingMoveState after 90, starting a 40 gauge timer and
 * resetting patternCount. The oral instance just stays vulnerable in place.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern0
{

	internal sealed class HomeMoveState : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> coral = new HomeMoveState(1),
			oral = new HomeMoveState(-1);
		private readonly Microsoft.Xna.Framework.Vector2 homePosition;

		private HomeMoveState(int dir)
		{
			homePosition = CEnemy.defaultHomePosition + new Microsoft.Xna.Framework.Vector2(80f * dir, 0f);
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.homePosition = homePosition;
			enemy.moveSlowdown(enemy.homePosition, 60);
		}
		public override void update(CVariableOwner entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			// The null check stops coral from requeueing the phase change and restarting the timer
			// on every update after the first.
			if(entity.nextState == null && !CEventManager.instance.isEventRunning)
			{
				CEnemy enemy = (CEnemy)entity.owner;
				enemy.invincible = false;
				if(this == coral)
				{
					entity.nextState = Pattern2.ShadowRingMoveState.instance;
					CGauge.instance.timer = 30 * 1 + 10;
					CGauge.instance.startTimer();
					entity.delayChangeState = 90;
					enemy.patternCount = 0;
				}
			}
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
