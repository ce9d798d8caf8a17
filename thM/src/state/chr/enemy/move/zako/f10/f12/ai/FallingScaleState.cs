using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f12.ai {
  /// <summary>
  /// 敵 飛龍C AI
  /// </summary>
  sealed class FallingScaleState : CState<CVariableOwner, object> {
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    FallingScaleState() { }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CVariableOwner entity, object privateMembers) {
      // Counter reset makes the 60 threshold in update count from entry into this state.
      entity.resetCounter();
      CEnemy owner = (CEnemy)entity.owner;
      // Starts moving at 0.5 along negative Y.
      owner.velocity = Vector2.UnitY * -0.5f;
      owner.decay = 2.0f;
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
      CEnemy owner = (CEnemy)entity.owner;
      int cnt = entity.counter;
      // From a count of 60 on, the shot AI is queued, but only if no other next state is already
      // set, so a pending transition is never overwritten.
      if(cnt >= 60) {
        if(entity.nextState == null) { entity.nextState = AimedDuplexShotAI.instance; }
      }
      // Scale eases from 0.2 at count 0 to 0.625 at count 60 and stays there. With the quadratic
      // ease-in, count 30 gives 0.2 + 0.425 × 0.25 ≈ 0.306.
      float scale = CInterpolate.
        lerpClampInQuad(0.2f, 0.625f, cnt, 60);
      owner.animationSprite.scale = new Vector2(scale);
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
    public static readonly IState<CVariableOwner, object> instance = new FallingScaleState();
  }
}
