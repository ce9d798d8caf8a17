using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi
{
	/// <summary>
	/// 大蛇の第一形態の AI 状態を定義します。
	/// </summary>
	internal sealed class CStateOrochiA : CStateBossBase
	{
		/// <summary>
		/// 頭を射撃する大蛇の第一形態の AI 状態を表す
		/// <see cref="IState{CEnemy, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateOrochiA();

		/// <summary>
		/// <see cref="CStateOrochiA"/> の新しいインスタンスを初期化します。
		/// </summary>
		public CStateOrochiA()
			: base(15000, 1000, new Rectangle(0 * 0x10, 2 * 0x10, 7 * 0x10, 1 * 0x10))
		{
		}

		/// <summary>
		/// 状態のリストを取得します。
		/// </summary>
		protected override IState[] mode
		{
			get
			{
				// A new array is built on every read, so changing the returned array does not
				// affect later reads.
				return new IState[] {
					CAIOrochiA1.instance, CAIOrochiA1S.instance
				};
			}	// get
		}
	}	// class
}	// namespace
