/*
 * Defines a spell card for this boss on top of CStateSpellModeBase. The base receives 2500000, 7
 * and the 586 by 46 title strip at (0, 144) of texTextSpellCard2. The overrides pick
 * CAISpellBG.normal for the name phase and HyugaFirstBulletState.A for the first bullet.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.system.device.graphics;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.marisa;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga {
	/// <summary>
	/// ヒュウガのA1Sです。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHyugaA1S : CStateSpellModeBase {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIHyugaA1S();

		private CAIHyugaA1S(
		) : base(
			2500000, 7,
			CONTENT.texTextSpellCard2.src, new Rectangle(0, 144, 586, 46)) {
		}

		/// <summary>
		/// スペル名フェーズの動作ステートを取得します。
		/// </summary>
		protected override IState stateSpellBG {
			get { return CAISpellBG.normal; }
		}

		/// <summary>
		/// 初弾動作ステートを取得します。
		/// </summary>
		protected override IState stateFirstBullet {
			get { return ai6.HyugaFirstBulletState.A; }
		}
		#region IState メンバ

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState
		) {
			base.teardown(entity, privateMembers, nextState);
			CEnemy character = (CEnemy)entity.owner;
			// The position is read after base.teardown has run, and both item drops are created at
			// that one point.
			Vector2 position = character.position;
			CItemManager.instance.create(position, 18);
			CItemManager.instance.create(CStateItemPower.big, position);
		}
		#endregion
	}
}
