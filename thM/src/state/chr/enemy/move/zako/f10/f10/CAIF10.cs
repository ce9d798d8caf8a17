/*
 * Configures a small formation enemy. Each static instance pairs an attack state with a graphics
 * state, and create spawns one leader plus two attackers and two rear guards linked to it. In
 * setup, life depends on whether the enemy has a parent, and the enemy's two AI slots get the
 * attack state and an entry movement. A child is killed in update once its parent is gone or dead.
 * On death, teardown drops a point item and turns nearby enemy shots into items, and the two
 * leader variants drop extra items.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.item;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f10 {
  /// <summary>
  /// 敵 飛龍U AI
  /// </summary>
  sealed class CAIF10 : CStateBase {
    /// <summary>
    /// DIコンテナ用静的変数定義。
    /// </summary>
    public static readonly CAIF10 BlackAttackerFirst = new CAIF10(WideShotPatternAI.instance, CStateFairy.blackNA),
      BlueAttackerFirst = new CAIF10(ExpiringSwitchState.ShortExpiry, CStateFairy.blueNA),
      BlackParentFirst = new CAIF10(null, CStateFairy.blackNE),
      BlackAttackerSecond = new CAIF10(ExpiringToggleState.LongTimer, CStateFairy.blackNA),
      GreenAttackerSecond = new CAIF10(ExpiringToggleState.LongTimer, CStateFairy.greenNA),
      RedParentSecond = new CAIF10(AimedWideShotState.instance, CStateFairy.redNE),
      P3 = new CAIF10(ExpiringSwitchState.LongExpiry, CStateFairy.purpleNE);

    /// <summary>
    /// 取り巻きキャラクターの配置間隔(ピクセル単位)
    /// </summary>
    private const float CHILD_SPACING = 24.0f;

    /// <summary>
    /// 描画用の <see cref="IState" />。
    /// </summary>
    private readonly IState stateGraphics;

    /// <summary>
    /// 攻撃の実体。
    /// </summary>
    private readonly IState stateAttack;

    /// <summary>
    /// コンストラクタ。
    /// </summary>
    /// <param name="stateAttack">攻撃の実体。</param>
    private CAIF10(IState stateAttack, IState stateGraphics) {
      this.stateAttack = stateAttack;
      // stateAttack may be null, as it is for BlackParentFirst.
      this.stateGraphics = stateGraphics;
    }

    /// <summary>
    /// 取り巻きキャラクターを生成します。
    /// </summary>
    /// <param name="position">生成・登録位置。</param>
    /// <param name="speed">移動速度。</param>
    /// <param name="parent">親キャラクターの AI。</param>
    /// <param name="attacker">攻撃役キャラクター。</param>
    /// <param name="backGuard">後衛キャラクター。</param>
    /// <returns>生成したキャラクター。</returns>
    public static CEnemy create(Vector2 position, float speed,
      CAIF10 parent, CAIF10 attacker, CAIF10 backGuard) {
      CEnemyManager em = CEnemyManager.enemy;
      // The leader is spawned first so that each child can be linked to it; the speed is stored in
      // values[0].
      CEnemy parentEnemy = em.create(parent, parent.stateGraphics, position);
      parentEnemy.values[0] = speed;
      parentEnemy.overAndKill = false;
      int cnt = 2;
      // The loop runs with cnt = 1 and then 0 because of the pre-decrement, so the first attacker
      // is placed at (+32, +24) from the leader and the second at (-32, +24).
      while((--cnt) >= 0) {
        CEnemy child = em.create(attacker, attacker.stateGraphics,
          position + new Vector2(32.0f * (cnt == 0 ? -1 : 1), CHILD_SPACING));
        child.parent = parentEnemy;
        child.overAndKill = false;
      }
      // cnt has to be reset because the first loop leaves it at -1.
      cnt = 2;
      // The rear guards use the same two-pass loop and are placed at (+24, -24) and (-24, -24).
      while((--cnt) >= 0) {
        CEnemy child = em.create(backGuard, backGuard.stateGraphics,
          position + new Vector2(CHILD_SPACING * (cnt == 0 ? -1 : 1), -CHILD_SPACING));
        child.parent = parentEnemy;
        child.overAndKill = false;
      }
      return parentEnemy;
    }

    /// <summary>
    /// 移行直後に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    public override void setup(CEnemy entity, object privateMembers) {
      // The leader from create has no parent and gets 384 life; each child gets 800.
      entity.maxLife = entity.parent == null ? 384 : 800;
      entity.hitAreaB = -1.0f;
      // Both AI slots must exist before they are indexed through EZakoAI.attack and EZakoAI.move.
      entity.aiList.Count = 2;
      entity.aiList[(int)EZakoAI.attack].nextState = stateAttack;
      entity.aiList[(int)EZakoAI.move].nextState = EntryMoveState.instance;
      base.setup(entity, privateMembers);
    }
    /// <summary>
    /// 放置されている間に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="gameTime">スレッド呼だし開始からの経過時間。</param>
    public override void update(CEnemy entity, object privateMembers, GameTime gameTime) {
      CCharacter parent = entity.parent;
      if(parent != null) {
        // A child dies when its parent has an empty state or life at or below zero; an enemy with
        // no parent skips this check.
        if(parent.emptyState || (parent.life <= 0)) {
          entity.kill();
        }
      }
      // The base update still runs on the frame the child is killed.
      base.update(entity, privateMembers, gameTime);
    }

    /// <summary>
    /// 次の状態から遷移する直前に呼ばれます。
    /// </summary>
    /// <param name="entity">このインスタンスを保有する <see cref="CEntity" />。</param>
    /// <param name="privateMembers">このインスタンスのキャストを省略したオーナー。</param>
    /// <param name="nextState">次の状態。</param>
    public override void teardown(CEnemy entity, object privateMembers, IState nextState) {
      // Drops happen only when life is zero or below.
      if(entity.life <= 0) {
        Vector2 position = entity.position;
        CItemManager.instance.create(position, EItem.point);
        // The comparison is by reference against the static instances, so only BlackParentFirst
        // and RedParentSecond get the big power item, a large explosion and a shot conversion call
        // with 128 times 128.
        if(this == BlackParentFirst || this == RedParentSecond) {
          ((CChrFlyweightManager<CItem>)CItemManager.instance).create(CStateItemPower.big, position);
          CGizmoManager.instance.create(CStateExplode.large, position);
          CShotManager.enemy.ForEachInArea(position, 128.0f * 128.0f, CShotManager.changeItem);
        }
        else {
          // The other variants pass 999.0f to the same call, which is far smaller than the 16384
          // used for the leaders.
          CShotManager.enemy.ForEachInArea(position, 999.0f, CShotManager.changeItem);
        }
      }
      base.teardown(entity, privateMembers, nextState);
    }
  }
}
