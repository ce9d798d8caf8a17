/*
 * Runs a boss attack step whose decay rate rises over time. Setup resets both counters, sets decay
 * to three times the base rate and returns the owner home over 30 frames. Update fires the
 * "hinode_04s" bullet events every frame and raises decay at two fixed counter values. Every 180
 * frames it also drifts the owner to a random point within 60 by 30 units of home. Teardown queues
 * this same state after a 60-frame delay and counts one more pattern on the owner.
 */
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern4 {
	/// <summary>
	/// ボス『日野』の攻撃。
	/// </summary>
	internal sealed class HinodeDecayStepState : CState<CVariableOwner, object> {
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_04s"];
		/// <summary>
		/// Base offset for the decay steps in update. Decay becomes four times the base rate at
		/// owner counter 240 and six times at 480.
		/// </summary>
		private const int LIMIT = 120;

		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			entity.resetCounter();
			owner.resetCounter();
			owner.decay = CStateHinode.DACAY_RATE * 3;
			owner.moveSlowdown(owner.homePosition, 30);
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			int time = entity.counter;
			CEnemy owner = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(owner, bulletGroup);
			// The switch matches exact counter values, so each raise happens once, on that frame
			// only. Setup's counter reset makes the schedule restart from three times the base
			// rate.
			switch(owner.counter) {
				case LIMIT + 120:
					owner.decay = CStateHinode.DACAY_RATE * 4; break;
				case LIMIT + 360:
					owner.decay = CStateHinode.DACAY_RATE * 6; break;
			}
			// This is true on counters 179, 359, 539 and so on. For example, a nextFloat of 0.5
			// gives tY = home.Y - 30 + 60 * 0.5 = home.Y.
			if ((owner.counter % 180) == 179) {
				const float WIDTH = 60f, HEIGHT = 30f;
				float tX = owner.homePosition.X - WIDTH + WIDTH * 2f *
					CStaticRandom.random.nextFloat();
				float tY = owner.homePosition.Y - HEIGHT + HEIGHT * 2f *
					CStaticRandom.random.nextFloat();
				owner.moveSlowdown(new Vector2(tX, tY), 60);
			}
		}

		public override void draw(CVariableOwner entity,
			object privateMembers, GameTime gameTime) { }

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState) {
			CEnemy owner = (CEnemy)entity.owner;
			entity.nextState = this;
			entity.delayChangeState = 60;
			// Teardown counts each completed run of this step on the owner, and the 60-frame delay
			// spaces out the repeat.
			owner.patternCount++;
		}

		public static readonly IState<CVariableOwner, object> instance = new HinodeDecayStepState();
		private HinodeDecayStepState() { }
	}
}
