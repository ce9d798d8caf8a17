/*
 * Sets up the boss fight for CStateBossBase: the base is given three fixed values and reads the
 * order of forms through mode. DACAY_RATE is the base figure that other states of this boss scale;
 * OptionOrbState uses it times 3, 4 and 6.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	/// <summary>
	/// 日の出ボスの状態管理機能を実装します。
	/// </summary>
	internal sealed class CStateHinode : CStateBossBase
	{
		/// <summary>
		/// 各形態の減衰値の基準となる率を表す定数。
		/// </summary>
		public const float DACAY_RATE = 1f;

		/// <summary>
		/// 日の出ボス状態の常置インスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateHinode();

		/// <summary>
		/// <see cref="CStateHinode"/> の新しいインスタンスを初期化します。
		/// </summary>
		public CStateHinode() : base(131072, 5000,
			new Rectangle(0 * 0x10, 6 * 0x10 + 4, 0x5c, 0x10))
		{
		}

		/// <summary>
		/// 状態のリストを取得します。
		/// </summary>
		protected override IState[] mode
		{
			get
			{
				// Builds a new 18-entry array on each read: eight pairs, each a normal form
				// followed by its spell (S) form, then two spell forms, 9S and 10S, with no normal
				// form between them.
				return new IState[] {
					CAIHinode1.instance, CAIHinode1S.instance,
					CAIHinode2.instance, CAIHinode2S.instance,
					CAIHinode3.instance, CAIHinode3S.instance,
					CAIHinode4.instance, CAIHinode4S.instance,
					CAIHinode5.instance, CAIHinode5S.instance,
					CAIHinode6.instance, CAIHinode6S.instance,
					CAIHinode7.instance, CAIHinode7S.instance,
					CAIHinode8.instance, CAIHinode8S.instance,
					CAIHinode9S.instance, CAIHinode10S.instance,
				};
			}	// get
		}
	}	// class
}	// namespace
