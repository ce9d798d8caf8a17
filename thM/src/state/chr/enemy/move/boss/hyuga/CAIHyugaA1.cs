/*
 * Makes the boss invincible and sends it back to CEnemy.defaultHomePosition, with 80 as the move's
 * time argument. It then queues IdleWait on the boss's pattern AI slot. Update, draw and teardown
 * do nothing, so all of its work happens in setup.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.boss.hyuga.Idle;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{

	internal sealed class CAIHyugaA1 : CState<CVariableOwner, object>
	{

		public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA1();

		private CAIHyugaA1()
		{
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.invincible = true;
			// The assignment inside the call stores the default as the enemy's new home and passes
			// that same value as the move target.
			enemy.moveSlowdown(enemy.homePosition = CEnemy.defaultHomePosition, 80);
			EBossAI.pattern.getEntity(enemy).nextState = IdleWait.instance;
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
