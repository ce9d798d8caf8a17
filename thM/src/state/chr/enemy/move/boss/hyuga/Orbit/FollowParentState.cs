using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit {
  /// <summary>
  /// 火雲　操作可能雛列　背景
  /// </summary>
  sealed class FollowParentState : CState<CVariableOwner, object> {
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    FollowParentState() { }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CVariableOwner entity, object privateMembers) {
      // Only the entity counter is reset. The owner's second AI slot, aiList[1], is switched to
      // the rotating aimed shot.
      entity.resetCounter();
      ((CEnemy)entity.owner).aiList[1].nextState = RotatingAimShot.instance;
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
      CEnemy owner = (CEnemy)entity.owner;
      CCharacter parentCharacter = owner.parent;
      if(parentCharacter != null) {
        // values[1] and values[2] hold the offset from the parent. It is rotated each frame and
        // written back, so the rotation accumulates and the owner circles the parent.
        Vector2 offset = new Vector2(owner.values[1], owner.values[2]);
        offset = Vector2.Transform(offset, CAIShadow.instance.rotate);
        owner.values[1] = offset.X;
        owner.values[2] = offset.Y;
        // Velocity is set to the whole gap to the target point rather than to a fixed speed.
        owner.velocity = (parentCharacter.position + offset) - owner.position;
      } else owner.Dispose();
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
    public static readonly IState<CVariableOwner, object> instance = new FollowParentState();
  }
}
