/*
 * Maps each EPlayer value to its shared player state singleton. The array is filled once in the
 * static constructor and indexed by the enum's numeric value.
 */
namespace brarozo.thM.data {
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.player;

	/// <summary>
	/// <see cref="EPlayer"/>の拡張メソッド
	/// </summary>
	internal static class EPlayerExtension {
		/// <summary>
		/// 自機の AI定義
		/// </summary>
		private static readonly CStatePlayerBase[] playerStateList;

		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static EPlayerExtension() {
			playerStateList = new CStatePlayerBase[(ushort)EPlayer.END];
			playerStateList[(ushort)EPlayer.keineMokou] = CStateKeineMokou.instance;
			playerStateList[(ushort)EPlayer.cirnoSuwako] = CStateCirnoSuwako.instance;
			playerStateList[(ushort)EPlayer.nitoriMomiji] = CStateNitoriMomiji.instance;
		}

		/// <summary>
		/// 選択キャラクタの状態定義を取得します。
		/// </summary>
		/// <param name="index">キャラクタ値</param>
		/// <returns>状態定義</returns>
		public static IState<CPlayer, object> getState(this EPlayer index) {
			// A value below END with no assignment returns null, and END or higher throws
			// IndexOutOfRangeException.
			return playerStateList[(ushort)index];
		}
	}
}
