/*
 * Declares one boss phase as a CStateBossBase with a single shared instance. Its mode list holds
 * two AI states, CAIGenyaC1 and CAIGenyaC1S, in that order. The constructor hands the base the
 * values 11000 and 1000 and a 106 by 16 rectangle at (0, 66).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.ai3;
using brarozo.thM.state.chr.enemy.move.boss.genya.AiOpening;
using brarozo.thM.state.chr.shot.bullet;

namespace brarozo.thM.state.chr.enemy.move.boss.genya {
	/// <summary>
	/// 源夜
	/// </summary>
	internal sealed class CStateGenyaC : CStateBossBase {
		//=============================================================================
		// 静的な内容。
		/// <summary>
		/// 『静的な』シーン：源夜。
		/// </summary>
		public new static readonly IState<CEnemy, object> instance = new CStateGenyaC();
		//-----------------------------------------------------------------------------
		/// <summary>
		/// 各種モーションの状態遷移配列を取得します。
		/// </summary>
		protected override IState[] mode {
			get {
				// A new array is built on every read, so callers get a fresh array each time and
				// cannot alter the list held by this class.
				return new IState[] { CAIGenyaC1.instance, CAIGenyaC1S.instance };
			}
		}
		//=============================================================================
		// コンストラクタ / デストラクタ。
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CStateGenyaC() : base(
			11000, 1000, new Rectangle(0, 66, 106, 16)) { }
		//=============================================================================
	}
}
