/*
 * Defines another boss spell card on the shared spell-mode base. It starts with the random
 * ring-shot state and uses the standard spell background. Its title comes from a 446 by 48 strip
 * at (0, 240) of the first spell-card title texture. After the base teardown, it spawns an item
 * batch and a big power item at the boss position.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.mei {
	/// <summary>
	/// ボス『メイ』のスペルカードです。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIMeiB2S : CStateSpellModeBase {

		protected override IState stateFirstBullet { get
		{ return ai.RandomRingShotState.instance; } }

		protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState) {
			// The base teardown completes first, and the drops use the owner's position read
			// afterwards.
			base.teardown(entity, privateMembers, nextState);
			Vector2 position = ((CEnemy)entity.owner).position;
			CItemManager.instance.create(position, 10);
			CItemManager.instance.create(CStateItemPower.big, position);
		}

		public static readonly IState<CVariableOwner, object> instance = new CAIMeiB2S();
		private CAIMeiB2S() :
			base(2500000, 7,
				CONTENT.texTextSpellCard1, new Rectangle(0, 240, 446, 48)) { }
	}
}
