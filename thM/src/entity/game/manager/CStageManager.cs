/*
 * Holds the single stage-level entity that owns a coroutine manager, the BGM asset name and the
 * running stage id, and reports whether a stage is still playing. The playing property compares
 * the coroutine count on this read with the result seen on the previous read, so a stage still
 * counts as playing for one extra read after its coroutines run out, and never while the current
 * state is CStageEnding.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state.manager;
using brarozo.thM.state.stage;

namespace brarozo.thM.entity.game.manager {
  /// <summary>
  /// ゲーム中実行の内部処理・段取りを司る役割を持つ雑用管理人クラスです。
  /// </summary>
  sealed class CStageManager : CEntity {
    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly CStageManager instance = new CStageManager();

    /// <summary>
    /// コルーチンマネージャー
    /// </summary>
    public readonly CCoRoutineManager coRoutineManager = new CCoRoutineManager();

    /// <summary>
    /// 再生するBGMに対応したアセット名を設定、取得します。
    /// </summary>
    public string bgmAssetName;

    /// <summary>
    /// 実行中のステージIDを設定、取得します。
    /// </summary>
    public int stageId;

    /// <summary>
    /// コルーチンが動作中(前回の呼出時を含む)であり、
    /// かつステージの終了状態(CStageEnding)にない場合に、「真」を返します。
    /// </summary>
    public bool playing {
      get {
        bool currentPlaying = (coRoutineManager.Count +
          coRoutineManager.addReservedCount) > 0;
        // Example: the last read saw coroutines and this read sees none, so returnValue is still
        // true; only the next read returns false.
        bool returnValue = prevPlaying ? true : currentPlaying;
        // Each read updates prevPlaying, so reading playing more than once per frame uses up the
        // one-read delay early.
        prevPlaying = currentPlaying;
        return returnValue && (!ending);
      }
    }

    /// <summary>
    /// 終了状態にあるにあるかを取得します。
    /// </summary>
    public bool ending {
      get { return currentState is CStageEnding; }
    }
    /// <summary>
    /// Starts true so that the first read reports playing even before any coroutine has been added.
    /// </summary>
    private bool prevPlaying = true;

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    private CStageManager() {
      // The constructor sets allowSameState to true.
      allowSameState = true;
    }

    /// <summary>
    /// このオブジェクトが使用しているリソースを破棄します。
    /// </summary>
    public override void Dispose() {
      coRoutineManager.Dispose();
      coRoutineManager.nextState = CStateCoRoutineManager.instance;
      base.Dispose();
    }
  }
}
