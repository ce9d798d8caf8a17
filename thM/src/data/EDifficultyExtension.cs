namespace brarozo.thM.data {
  /// <summary>
  /// <see cref="EDifficulty" /> の拡張機能を提供します。
  /// </summary>
  static class EDifficultyExtension {
    /// <summary>
    /// 難易度ごとの倍率(百分率)の一覧。
    /// </summary>
    private static readonly int[] rateList = { 50, 100, 120, 150, 200, 250 };

    /// <summary>
    /// 難易度に対応した倍率を取得します。
    /// </summary>
    /// <param name="index">難易度。</param>
    /// <returns>倍率(百分率)。</returns>
    public static int getRate(this EDifficulty index) {
      // The table follows enum order. Hard gives 120. A value of 6 or more throws
      // IndexOutOfRangeException.
      return rateList[(int)index];
    }

    /// <summary>
    /// 初心者向けの難易度かどうかを取得します。
    /// </summary>
    /// <param name="index">難易度。</param>
    /// <returns>初心者向けの難易度である場合、<c>true</c>。</returns>
    public static bool en(this EDifficulty index) {
      return index == EDifficulty.easy || index == EDifficulty.normal;
    }

    /// <summary>
    /// 追加ステージ用の難易度かどうかを取得します。
    /// </summary>
    /// <param name="index">難易度。</param>
    /// <returns>追加ステージ用の難易度である場合、<c>true</c>。</returns>
    public static bool extra(this EDifficulty index) {
      return index == EDifficulty.extra || index == EDifficulty.phantasm;
    }
  }
}
