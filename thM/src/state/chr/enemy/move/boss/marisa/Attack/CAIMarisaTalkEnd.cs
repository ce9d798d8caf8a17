/*
 * Waits out a talk event after Marisa's attack, then hands the boss back to its attack cycle.
 * update polls the event manager and queues the reserved state once no event is running. teardown
 * makes the boss vulnerable again, queues the wander state after 10 counts, starts a 30 gauge
 * timer and releases the move AI.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
    /// <summary>
    /// ボス：魔理沙：後処理
    /// </summary>
    internal sealed class CAIMarisaTalkEnd : CState<CVariableOwner, object>
    {
        /// <summary>
        /// <see cref="CAIMarisaTalkEnd"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIMarisaTalkEnd();

        private CAIMarisaTalkEnd()
        {
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 機能更新処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // This is polled every frame, so the state ends on the first frame with no event
            // running.
            if (!CEventManager.instance.isEventRunning)
                entity.nextState = CAIList.reserved;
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
            CEnemy enemy = (CEnemy)entity.owner;
            // Clears invincibility so the wander phase can take damage.
            enemy.invincible = false;
            // The wander state is queued with a 10-count delay.
            entity.nextState = MarisaWanderState.instance;
            entity.delayChangeState = 10;
            // The timer is set before the gauge is started, as in the spell background setup.
            CGauge.instance.timer = 30;
            CGauge.instance.startTimer();
            // The move AI is released through the reserved state.
            EBossAI.move.getEntity(enemy).nextState = CAIList.reserved;
        }
    }
}
