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
      StageC91.instance,
      StageC99.instance
    };

    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly CAIStateBase instance = new CAIStateSelectStage();

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CEntity entity, object privateMembers) {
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
      CStageManager.instance.nextState = stageList[selected];
      base.teardown(entity, privateMembers, nextState);
    }
  }
}
