/*
 * Starts Ocoral's first phase from setup alone. It sends the move AI home, clears the pattern AI
 * at once, queues the gun-port volley after 120 counts and starts a 40 gauge timer. update and
 * draw do nothing. teardown drops items and a bomb at the boss.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai1;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
    /// <summary>
    /// ボス：オコーラル：AI 第 1 段
    /// </summary>
    internal sealed class CAICoralA1 : CState<CVariableOwner, object>
    {
        /// <summary>
        /// <see cref="CAICoralA1"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAICoralA1();

        private CAICoralA1()
        {
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // The move AI returns the boss to its home position.
            EBossAI.move.getEntity(enemy).nextState = CAIMoveHome.instance;
            CEntity pattern = EBossAI.pattern.getEntity(enemy);
            // Committing the reserved state right away makes it take effect before the volley
            // state is queued on the same entity below.
            pattern.nextState = CAIList.reserved;
            pattern.commitNextState(false);
            pattern.nextState = GunportVolleyState.instance;
            // The volley begins 120 counts after this phase starts.
            pattern.delayChangeState = 120;
            // The timer is set before it is started.
            CGauge.instance.timer = 40;
            CGauge.instance.startTimer();
        }

        /// <summary>
        /// 機能更新処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            CEnemy owner = (CEnemy)entity.owner;
        }

        /// <summary>
        /// 画面描画処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 無効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="nextState">次に有効になるデリゲート。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            Vector2 entityPosition = ((CEnemy)entity.owner).position;
            // Calls the position-and-number overload with 8; the bomb item follows.
            CItemManager.instance.create(entityPosition, 8);
            CItemManager.instance.create(CStateItemBomb.instance, entityPosition);
        }
    }
}
