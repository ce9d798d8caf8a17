/*
 * Defines one boss spell card on top of the shared spell-mode base. It supplies the ring-shot
 * state as the first bullet pattern and the normal spell background. The constructor passes base
 * arguments and a region of the second spell-card title texture. After the base teardown, it
 * spawns drops at the boss position.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga {
	/// <summary>
	/// ボス『日向』のスペルカードです。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHyugaA3S : CStateSpellModeBase {

		protected override IState stateFirstBullet { get { return RingShotState.instance; } }

		protected override IState stateSpellBG { get { return CAISpellBG.normal; } }

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState) {
			// The base teardown runs first, and the owner's position is read afterwards so both
			// drops appear where the boss ends up.
			base.teardown(entity, privateMembers, nextState);
			Vector2 position = ((CEnemy)entity.owner).position;
			CItemManager.instance.create(position, 20);
			CItemManager.instance.create(CStateItemPower.big, position);
		}

		public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA3S();
		/// <summary>
		/// The Rectangle picks a 578 by 46 strip starting at (0, 192) in the title texture.
		/// </summary>
		private CAIHyugaA3S() :
			base(2500000, 7,
				CONTENT.texTextSpellCard2, new Rectangle(0, 192, 578, 46)) { }
	}
}
