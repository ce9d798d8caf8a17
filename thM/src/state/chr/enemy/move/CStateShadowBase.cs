/*
 * Base behaviour for a shadow enemy. Each frame its invincibility follows whether one input button
 * is held, and it is killed when its parent is missing or out of life, or disposed when the
 * parent's state is empty. On death it forwards damage through linkDamage and turns enemy shots
 * within 1024 units of it into items. Its teardown drops a small point item only when the shadow's
 * own life has run out.
 */
using System.Collections.Generic;
using brarozo.nineball.data.input;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move {
	/// <summary>
	/// 影の基底動作です。
	/// </summary>
	internal class CStateShadowBase : CStateBase {
		protected readonly IList<SInputInfo> inputData =
			CInput.instance.collection.buttonList;

		/// <summary>
		/// Index 3 of the shared button list decides this flag, so the list must hold at least four
		/// entries.
		/// </summary>
		protected bool slow { get { return inputData[3].pressZ; } }

		public override void update(CEnemy entity, object privateMembers, GameTime gameTime) {
			entity.invincible = slow;
			// The parent check comes before base.update, so a shadow whose parent is gone is
			// killed or disposed in the same frame its base behaviour runs.
			if(entity.parent == null || entity.parent.life <= 0) {
				entity.kill();
			}
			else if(entity.parent.emptyState) {
				entity.Dispose();
			}
			base.update(entity, privateMembers, gameTime);
		}

		public override void teardown(CEnemy entity,
			object privateMembers, IState nextState) {
			if(entity.life <= 0) {
				CItemManager.instance.create(CStateItemPoint.small, entity.position);
			}
			base.teardown(entity, privateMembers, nextState);
		}

		protected override void onDead(CEnemy entity, object privateMembers) {
			((CShadow)entity).linkDamage();
			CShotManager.enemy.ForEachInArea(entity.position, 1024f, CShotManager.changeItem);
			base.onDead(entity, privateMembers);
		}

		public static readonly IState<CEnemy, object> noop = new CStateShadowBase();
	}
}
