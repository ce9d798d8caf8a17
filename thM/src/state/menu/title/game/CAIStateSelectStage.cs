/*
 * Title-menu state that lists six practice stages, each leading to the practice difficulty menu,
 * and locks the stages not yet released. In setup, each index from 5 down to
 * CReleaseData.allowStage is marked as locked. update passes input handling to defaultUpdate with
 * CAIStateMain.instance. On teardown, the selected index picks the matching stage state and hands
 * it to the stage manager as its next state.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.stage;
using brarozo.thM.data;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.menu.title.game {
  /// <summary>
  /// ゲームスタート AI
  /// </summary>
  sealed class CAIStateSelectStage : CAIStateBase {
    /// <summary>
    /// 選択される可能性のあるステージリスト
    /// </summary>
    private readonly IState[] stageList = {
      CStage1.instance, CStage2.instance, CStage3.instance,
      CStage4.instance, CStage5.instance, CStage6.instance
    };

    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly CAIStateBase instance = new CAIStateSelectStage();

    /// <summary>
    /// 項目を設定します。
    /// </summary>
    private CAIStateSelectStage() : base(new SData[] {
      new SData { caption = "Stage 1", description = "Practice stage 1.", next = CAIStateSelectDifficulty.practice },
      new SData { caption = "Stage 2", description = "Practice stage 2.", next = CAIStateSelectDifficulty.practice },
      new SData { caption = "Stage 3", description = "Practice stage 3.", next = CAIStateSelectDifficulty.practice },
      new SData { caption = "Stage 4", description = "Practice stage 4.", next = CAIStateSelectDifficulty.practice },
      new SData { caption = "Stage 5", description = "Practice stage 5.", next = CAIStateSelectDifficulty.practice },
      new SData { caption = "Stage 6", description = "Practice stage 6.", next = CAIStateSelectDifficulty.practice } }) { }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CEntity entity, object privateMembers) {
      // Example: allowStage 3 locks indexes 5, 4 and 3 and leaves Stage 1 to Stage 3 open;
      // allowStage 6 or more locks none, and 0 locks all six. The locks are added before the base
      // setup runs.
      int i = 6;
      while((--i) >= (int)CReleaseData.allowStage) { locked.Add(i); }
      base.setup(entity, privateMembers);
    }

    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
      defaultUpdate(entity, CAIStateMain.instance);
      base.update(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CEntity entity, object privateMembers, IState nextState) {
      // stageList and the menu items are in the same order, so selected indexes both. This line
      // runs on every exit from this menu, whatever nextState is, and it runs before the base
      // teardown.
      CStageManager.instance.nextState = stageList[selected];
      base.teardown(entity, privateMembers, nextState);
    }
  }
}
