/*
 * Spell-card boss mode that plugs two states into CStateSpellModeBase: the CAISpellBG background
 * from this namespace and GenyaShotBurstState.ForwardBurst as the first attack. It passes its
 * numeric parameters, spell-name texture and source rectangle to the base constructor, and one
 * instance is shared through the static field.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.genya {
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.manager;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// AI: アヤメのラスト
	/// </summary>
	[CSpellCard]
	internal sealed class CAIGenyaB4S : CStateSpellModeBase {
		/// <summary>
		/// 問答無用AI
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIGenyaB4S();

		/// <summary>
		/// スペルバックグラウンドステート取得
		/// </summary>
		protected override IState stateSpellBG {
			get {
				return CAISpellBG.instance;
			}
		}

		/// <summary>
		/// 一斉攻撃への遷移ステート取得
		/// </summary>
		protected override IState stateFirstBullet {
			get {
				return brarozo.thM.state.chr.enemy.move.boss.genya.ai8.GenyaShotBurstState.ForwardBurst;
			}
		}

		/// <summary>
		/// CAIGenyaB4S のインスタンスを初期化します。
		/// </summary>
		private CAIGenyaB4S()
			: base(2500000, 7, CONTENT.texTextSpellCard1, new Rectangle(0, 912, 500, 48)) {
		}
	}
}
