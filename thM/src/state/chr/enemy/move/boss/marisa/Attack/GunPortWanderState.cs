/*
 * Boss attack state that keeps the boss wandering near its home position while a fixed gun-port
 * bullet group, looked up by the key marisa_ex01, is fired through the enemy on each update. setup
 * empties the move sub-AI, so movement comes from the moveSlowdown calls in this state. update
 * raises decay at two counter marks and picks a new random point every 180 counts, and teardown
 * queues this same state again after a delay of 60 and counts the pass.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
    /// <summary>
    /// まりさボスステートクラスのエクストラ 2AIステートです。
    /// </summary>
    sealed class GunPortWanderState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 上限フレームを取得します。
        /// </summary>
        const int LIMIT = 120;

        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new GunPortWanderState();

        /// <summary>
        /// 生成する砲台の弾幕情報を取得します。
        /// </summary>
        readonly List<GunPortBulletEvent> bulletGroup =
            GunPortDefinition.BULLET["marisa_ex01"];

        /// <summary>
        /// GunPortWanderState 型の新しいインスタンスを初期化します。
        /// </summary>
        private GunPortWanderState() { }

        #region メソッド

        /// <summary>
        /// ステートをセットアップします。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Both the state counter and the enemy's own counter restart; the timing in update
            // reads enemy.counter, not the state counter.
            var enemy = entity.owner as CEnemy;
            entity.resetCounter();
            enemy.resetCounter();
            enemy.decay = 3f;
            // Emptying the move sub-AI leaves the moveSlowdown calls in this state as the source
            // of movement.
            EBossAIExtension.getEntity(EBossAI.move, enemy).setEmptyState();

            enemy.moveSlowdown(enemy.homePosition, 30);
        }

        /// <summary>
        /// ステートを更新します。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            var enemy = entity.owner as CEnemy;

            // The gun-port events run on every update regardless of the counter.
            enemy.occurGunPortBulletEvent(bulletGroup);

            // decay steps from 3 to 4 at enemy counter 240 and to 6 at 480; the exact matches fire
            // once each.
            if (enemy.counter == 240)
            {
                enemy.decay = 4f;
            }
            else if (enemy.counter == 480)
            {
                enemy.decay = 6f;
            }

            // Remainder 179 fires at counts 179, 359, 539 and so on, once per 180-count cycle.
            if (enemy.counter % 180 == 179)
            {
                float rx = 40.0f;
                float ry = 20.0f;
                // The target x is home.X − 40 + 80·r, so r = 0.5 gives home.X and r = 0.25 gives
                // home.X − 20; y works the same way with ±20.
                float next_pos_x = enemy.homePosition.X - rx + rx * 2.0f * CStaticRandom.random.nextFloat();
                float next_pos_y = enemy.homePosition.Y - ry + ry * 2.0f * CStaticRandom.random.nextFloat();
                enemy.moveSlowdown(new Vector2(next_pos_x, next_pos_y), 60);
            }
        }

        /// <summary>
        /// バックバッファへの描画を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }

        /// <summary>
        /// ステートの後始末を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="nextState">次のステート。nullならば継続を指定。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            var enemy = entity.owner as CEnemy;

            // Teardown queues this same state on the entity with a 60 delay, so the wander pattern
            // repeats, and each pass is counted in patternCount.
            entity.nextState = this;
            entity.delayChangeState = 60;
            enemy.patternCount++;

            // The boss is sent back toward home with the same 30 used in setup.
            enemy.moveSlowdown(enemy.homePosition, 30);
        }

        #endregion
    }
}
