using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa
{
	/// <summary>
	/// 魔理沙（EXステージボス）移動 AI 状態を定義します。
	/// </summary>
	internal sealed class CStateMarisaEx : CStateBossBase
	{
		/// <summary>
		/// EXステージボス魔理沙の本体状態を表す
		/// <see cref="IState{CEnemy, System.Object}"/> のインスタンスを取得します。
		/// </summary>
		public static readonly IState<CEnemy, object> instance =
			new CStateMarisaEx();

		/// <summary>
		/// <see cref="CStateMarisaEx"/> の新しいインスタンスを初期化します。
		/// </summary>
		public CStateMarisaEx() : base(20000, 5000,
			new Rectangle(0 * 0x10, 0 * 0x10, 0x6c, 0x0c))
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
				return new IState[] { CAIMarisaEx1.instance,
					CAIMarisaEx1S.instance, CAIMarisaEx2S.instance };
			}	// get
		}
	}	// class
}	// namespace
