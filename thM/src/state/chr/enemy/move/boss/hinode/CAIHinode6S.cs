/*
 * Spell-card AI state for a boss. The base constructor receives 2000000, 1.0f, a spell-card text
 * texture and a 548 by 48 source rectangle, and this class supplies the background and
 * first-bullet states. On teardown it runs the base teardown, then drops one life item at the boss
 * and nine bullet items on a ring around it.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.hinode.GunPortPattern;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode {
  /// <summary>
  /// 日野　AI:残符「命の有限」
  /// </summary>
  [CSpellCard]
  sealed class CAIHinode6S : CStateSpellModeBase {
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    CAIHinode6S()
    : base(2000000, 1.0f, CONTENT.texTextSpellCard2, new Rectangle(0, 768, 548, 48)) { }

    /// <summary>
    /// スペルカード演出の背景描画用 <see cref="IState" />
    /// </summary>
    protected override IState stateSpellBG {
      get { return CAISpellBG.instance; }
    }
    /// <summary>
    /// 攻撃が始まる直前に移行する <see cref="IState" />
    /// </summary>
    protected override IState stateFirstBullet {
      get { return GunPortMoveState.instance; }
    }
    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
      // The base teardown runs before the drops.
      base.teardown(entity, privateMembers, nextState);
      CEnemy owner = (CEnemy)entity.owner;
      CItemManager.instance.create(owner.position, EItem.life);
      int itemValue = 9;
      Vector2 itemPosition = new Vector2(0.0f, 10.0f);
      float itemScatter = 5.0f;
      // Nine items split a full turn into steps of 2π/9, which is 40 degrees each.
      float itemPartAngle = MathHelper.TwoPi / itemValue;
      for(int i = 0; i < itemValue; ++i) {
        // The offset (0, 10) is rotated about Z by 40 degrees times i, then scaled by 5, so every
        // bullet item lands 50 units from the boss; for i = 0 that is (0, 50).
        Vector2 scatterDestination = Vector2.Transform(
          itemPosition,
          Quaternion.CreateFromAxisAngle(Vector3.UnitZ, itemPartAngle * i));
        Vector2 scatterShift = scatterDestination * itemScatter;
        CItemManager.instance.create(owner.position + scatterShift, EItem.bullet);
      }
    }

    /// <summary>
    /// DI コンテナに登録するための <see cref="IState{TEntity, TPrivateMembers}" />
    /// </summary>
    public static readonly IState<CVariableOwner, object> instance = new CAIHinode6S();
  }
}
