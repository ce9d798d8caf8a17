/*
 * Drives one attack phase of a boss through a state object that belongs to it. Setup resets both
 * counters, raises the owner's decay to five times the base rate and glides the owner home over 30
 * frames. Each update fires the bullet events listed under the "hinode_02" key. Every 180 frames
 * of the owner's counter, it also drifts the owner to a random point near home. Teardown queues
 * this same state again with no delay and sets the boss movement AI's next state to the reserved
 * entry.
 */
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.OptionOrb {
	/// <summary>
	/// ボス『日野』の攻撃。
	/// </summary>
	internal sealed class HinodeSecondPhaseState : CState<CVariableOwner, object> {
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_02"];

		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			// Set because teardown queues this same instance as the next state.
			entity.allowSameState = true;
			entity.resetCounter();
			owner.resetCounter();
			owner.decay = CStateHinode.DACAY_RATE * 5;
			owner.moveSlowdown(owner.homePosition, 30);
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			int time = entity.counter;
			CEnemy owner = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(owner, bulletGroup);

			// This is true on owner counters 179, 359, 539 and so on. tX falls in homePosition.X ±
			// 60 and tY in homePosition.Y ± 30. For example, a nextFloat of 0.25 gives tX = home.X
			// - 60 + 120 * 0.25 = home.X - 30.
			if((owner.counter % 180) == 179) {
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
			// Queuing this instance with a delay of 0 makes the phase loop on itself instead of
			// handing over to another attack.
			entity.nextState = this;
			entity.delayChangeState = 0;
			CEnemy owner = (CEnemy)entity.owner;
			EBossAI.move.getEntity(owner).nextState = CAIList.reserved;
		}

		public static readonly IState<CVariableOwner, object> instance = new HinodeSecondPhaseState();
		private HinodeSecondPhaseState() { }
	}
}
