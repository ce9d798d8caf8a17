/*
 * Keeps a boss wandering near its home position while its gun ports fire. Each frame, update
 * passes the "hinode_07" event list to GunPortUtils.occurGunPortBulletEvent. Every 180 ticks of
 * the character's own counter, it starts a 60-frame slowdown move to a random nearby point. setup
 * resets both counters, sets decay to 7 times CStateHinode.DACAY_RATE and starts a 30-frame glide
 * home. teardown queues this same state again and sets the boss AI move entity's next state to
 * CAIList.reserved.
 */
using System.Collections.Generic;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Phase7 {
	internal sealed class HinodeGunPortWanderBState : CState<CVariableOwner, object> {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new HinodeGunPortWanderBState();

		/// <summary>
		/// This list is looked up once, when the singleton is built, so every entity in this state
		/// shares the same list object.
		/// </summary>
		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["hinode_07"];

		private HinodeGunPortWanderBState() {
		}
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy character = (CEnemy)entity.owner;
			entity.allowSameState = true;
			entity.resetCounter();
			// The retarget check in update reads the character's counter, not entity.counter, so
			// that counter is reset here as well.
			character.resetCounter();

			character.decay = 7f * CStateHinode.DACAY_RATE;
			character.moveSlowdown(character.homePosition, 30);
		}

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			int counter = entity.counter;
			CEnemy entityCharacter = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(entityCharacter, bulletGroup);
			if (entityCharacter.counter % 180 == 179) {
				float width = 60;
				float height = 30;
				// The target is uniform within ±60 of home.X and ±30 of home.Y. For example, a
				// draw of 0.25 gives home.X - 60 + 30 = home.X - 30.
				float x = entityCharacter.homePosition.X - width + (width * 2 * CStaticRandom.random.nextFloat());
				float y = entityCharacter.homePosition.Y - height + (height * 2 * CStaticRandom.random.nextFloat());
				entityCharacter.moveSlowdown(new Vector2(x, y), 60);
			}
		}

		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
		}

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState
		) {
			// allowSameState, set in setup, is what lets this request go back into the same state.
			entity.nextState = this;
			entity.delayChangeState = 0;
			CEnemy character = (CEnemy)entity.owner;
			((CEntity)EBossAI.move.getEntity(character)).nextState = CAIList.reserved;
		}
		#endregion
	}
}
