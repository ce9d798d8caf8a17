/*
 * Boss attack state that fires the "marisa_ex02" bullet events every frame while the boss wanders
 * near home. Setup resets both counters, sets decay to 4 and puts the boss movement AI into its
 * empty state. Every 240 owner frames, update sends the owner toward a random point within 40 by
 * 20 units of home over 60 frames. Teardown returns the owner home over 30 frames and queues this
 * same state again after a 30-frame delay.
 */
using System.Collections.Generic;
using brarozo.nineball.core;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack {
	/// <summary>
	/// ボス『魔理沙』の攻撃。
	/// </summary>
	internal sealed class MarisaWanderState : CState<CVariableOwner, object> {
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["marisa_ex02"];

		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy owner = (CEnemy)entity.owner;
			// Set because teardown queues this same instance as the next state.
			entity.allowSameState = true;
			entity.resetCounter();
			owner.resetCounter();
			owner.decay = 4f;
			CEntity eAI = EBossAI.move.getEntity(owner);
			eAI.setEmptyState();
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			int time = entity.counter;
			CEnemy owner = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(owner, bulletGroup);

			// This is true on owner counters 239, 479 and so on. For example, a nextFloat of 0.75
			// gives tX = home.X - 40 + 80 * 0.75 = home.X + 20, while tY stays within home.Y ± 20.
			if((owner.counter % 240) == 239) {
				const float WIDTH = 40f, HEIGHT = 20f;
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
			entity.delayChangeState = 30;
			// The owner starts heading home during the 30-frame delay before this state runs
			// again, and setup then repeats the move toward home.
			owner.moveSlowdown(owner.homePosition, 30);
		}

		public static readonly IState<CVariableOwner, object> instance = new MarisaWanderState();
		private MarisaWanderState() { }
	}
}
