namespace brarozo.thM.state.chr.enemy.move.boss.marisa {
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.common;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 状態: 妖怪の影 ボス本体
	/// </summary>
	internal sealed class CStateMarisaA : CStateBossBase {
		/// <summary>
		/// 状態本体
		/// </summary>
		public static readonly IState<CEnemy, object> instance = new CStateMarisaA();

		/// <summary>
		/// CStateMarisaA のインスタンスを初期化します。
		/// </summary>
		public CStateMarisaA()
			: base(6000, 1000, new Rectangle(0, 0, 108, 12)) {
		}

		/// <summary>
		/// このボスに適したAI一覧を取得します。
		/// </summary>
		protected override IState[] mode {
			// Every read allocates a new one-element array; the only AI this boss has is
			// CAIMarisaA1.
			get {
				return new IState[] { CAIMarisaA1.instance };
			}
		}
	}
}
