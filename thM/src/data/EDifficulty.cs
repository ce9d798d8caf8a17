namespace brarozo.thM.data {
  /// <summary>
  /// ゲームの難易度を表します。
  /// </summary>
  public enum EDifficulty : ushort {
    /// <summary>
    /// ゲーム始めたてだけど結構やってる。
    /// </summary>
    easy,
    /// <summary>
    /// 普通にプレイする。
    /// </summary>
    normal,
    /// <summary>
    /// 少し慣れてきた人向け。
    /// </summary>
    hard,
    /// <summary>
    /// 慣れない敵が次々襲う異常さ。
    /// </summary>
    lunatic,
    /// <summary>
    /// ﾅ・・・・・ﾆｺﾚ
    /// </summary>
    extra,
    /// <summary>
    /// 忘れ去られた存在。
    /// </summary>
    phantasm
  }
}
