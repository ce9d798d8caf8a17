/*
 * Defines a spell card on CStateSpellModeBase. The base receives 2000000, 7 and the 402 by 48
 * title strip at (0, 96) of texTextSpellCard1. The name phase uses CAISpellBG.instance, and the
 * first bullet state is CStateGunportBurst.instance.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.system.device.graphics;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
	/// <summary>
	/// マリサのB2S
	/// </summary>
	[CSpellCard]
	internal sealed class CAIMarisaB2S : CStateSpellModeBase {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new CAIMarisaB2S();

		private CAIMarisaB2S(
		) : base(
			2000000, 7,
			CONTENT.texTextSpellCard1.src, new Rectangle(0, 96, 402, 48)) {
		}

		/// <summary>
		/// スペル名フェーズの動作ステートを取得します。
		/// </summary>
		protected override IState stateSpellBG {
			get { return CAISpellBG.instance; }
		}

		/// <summary>
		/// 初弾動作ステートを取得します。
		/// </summary>
		protected override IState stateFirstBullet {
			get { return Attack.CStateGunportBurst.instance; }
		}
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			// base.setup runs first, so the boss AI move entity's next state of
			// CAIMoveHome.noMoreMove is the last value written during setup.
			base.setup(entity, privateMembers);
			((CEntity)EBossAI.move.getEntity(((CEnemy)entity.owner))).nextState =
				CAIMoveHome.noMoreMove;
		}
		#endregion
	}
}
