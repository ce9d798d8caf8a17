using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga {
  /// <summary>
  /// 火雲　AI:雛符「宝塚まつり」
  /// </summary>
  sealed class CAIHyugaA3 : CState<CVariableOwner, object> {
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    CAIHyugaA3() { }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CVariableOwner entity, object privateMembers) {
      // The owner must be a CEnemy or the cast throws.
      CEntity ai = EBossAI.pattern.getEntity((CEnemy)entity.owner);
      // Committing the reserved state right away ends whatever pattern was running before this
      // phase.
      ai.nextState = CAIList.reserved;
      ai.commitNextState(false);
      // GapCurve is only queued and starts after a delay of 120.
      ai.nextState = ai2.GapCurve.instance;
      ai.delayChangeState = 120;
      // This phase gives the gauge timer 40, and it is started here, during setup.
      CGauge.instance.timer = 40;
      CGauge.instance.startTimer();
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
      int cnt = entity.counter;
      CEnemy owner = (CEnemy)entity.owner;
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }

    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }
    /// <summary>
    /// DI コンテナに登録するための <see cref="IState{TEntity, TPrivateMembers}" />
    /// </summary>
    public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA3();
  }
}
