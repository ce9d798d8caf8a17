using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
  /// <summary>
  /// 日野　AI:非時計因征
  /// </summary>
  sealed class CAIHinode6 : CState<CVariableOwner, object> {
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    CAIHinode6() { }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CVariableOwner entity, object privateMembers) {
      CEnemy owner = (CEnemy)entity.owner;
      // Casts assume the owner is a CEnemy; any other owner throws InvalidCastException.
      CEntity ai = EBossAI.pattern.getEntity(owner);
      // Switch the pattern AI to the reserved state and commit it now, so the previous pattern
      // stops at once.
      ai.nextState = CAIList.reserved;
      ai.commitNextState(false);
      // The new pattern is only queued and waits a delay of 120 before it takes over, giving a
      // pause before the first attack.
      ai.nextState = GunPortPattern.WanderNarrowState.instance;
      ai.delayChangeState = 120;
      // The gauge timer is restarted at 30 for this phase.
      CGauge.instance.timer = 30;
      CGauge.instance.startTimer();
      // The move AI is only queued to the reserved state, not committed, so it changes on its own
      // next transition.
      EBossAI.move.getEntity(owner).nextState = CAIList.reserved;
      // Bomb tolerance is turned off for this phase and turned back on in teardown.
      owner.isTolerantBomb = false;
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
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
    public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
      CEnemy owner = (CEnemy)entity.owner;
      // One life item drops at the boss position, plus a ring of bullet items.
      CItemManager.instance.create(owner.position, EItem.life);
      int itemValue = 9;
      Vector2 itemPosition = new Vector2(0.0f, 10.0f);
      float itemScatter = 5.0f;
      // 2π / 9 ≈ 0.698 rad, so the 9 items sit 40 degrees apart.
      float itemPartAngle = MathHelper.TwoPi / itemValue;
      for(int i = 0; i < itemValue; ++i) {
        Vector2 scatterDestination = Vector2.Transform(
          itemPosition,
          Quaternion.CreateFromAxisAngle(Vector3.UnitZ, itemPartAngle * i));
        // (0, 10) scaled by 5 puts each item 50 units from the boss; item 0 lands at offset (0,
        // 50).
        Vector2 scatterShift = scatterDestination * itemScatter;
        CItemManager.instance.create(owner.position + scatterShift, EItem.bullet);
      }
      // Restores the bomb tolerance cleared in setup.
      owner.isTolerantBomb = true;
    }

    /// <summary>
    /// DI コンテナに登録するための <see cref="IState{TEntity, TPrivateMembers}" />
    /// </summary>
    public static readonly IState<CVariableOwner, object> instance = new CAIHinode6();
  }
}
