/*
 * Moves a boss into its next phase. On entry it clears the boss's pattern AI, schedules the
 * third-phase state for that AI after a delay of 120, sets the gauge timer to 30 and starts it,
 * stops the movement AI and turns off the boss's isTolerantBomb flag. update and draw do nothing,
 * so this state only waits to be left. On leaving, it scatters one item at the boss's position and
 * nine more in a ring around it, then sets isTolerantBomb back to true.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.hinode.Summon;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
    /// <summary>
    /// [日の出]第三形態へ移行する。
    /// </summary>
    internal sealed class CAIHinode3 : CState<CVariableOwner, object>
    {
        /// <summary>
        /// AIの静的インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAIHinode3();

        /// <summary>
        /// 外部から生成できないようにプライベートアクセスに設定します。
        /// </summary>
        private CAIHinode3()
        {
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // The pattern AI and the movement AI are separate entities looked up from the enemy,
            // which lets this state redirect both of them.
            CEntity entityAI = EBossAI.pattern.getEntity(enemy);
            entityAI.nextState = CAIList.reserved;
            // Committing at once puts the pattern AI into the reserved state now; without this
            // step, the next assignment would just replace reserved as the pending state.
            entityAI.commitNextState(false);
            entityAI.nextState = HinodeThirdPhaseState.instance;
            // The third-phase state stays pending for 120 before the pattern AI switches to it.
            entityAI.delayChangeState = 120;
            CGauge.instance.timer = 30;
            CGauge.instance.startTimer();

            // isTolerantBomb is false only while this state is active, because teardown sets it
            // back to true.
            enemy.isTolerantBomb = false;

            CEntity entityMove = EBossAI.move.getEntity(enemy);
            // The movement AI is only given reserved as its next state and is not committed here,
            // unlike the pattern AI above.
            entityMove.nextState = CAIList.reserved;
        }
        /// <summary>
        /// ゲームの状態を更新します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// ゲームの状態を描画します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // アイテムを撒く 1個 + 9個
            CItemManager.instance.create(enemy.position, 32);
            const int NUM_ITEM = 9;
            Vector2 itemOffsetBase = new Vector2(0.0f, 10.0f);
            const float ITEM_CIRCLE_RADIUS = 5.0f;
            const float ANGLE_BASE = MathHelper.TwoPi;
            const float ANGLE_ADD = ANGLE_BASE / NUM_ITEM;
            for (int index = 0; index < NUM_ITEM; ++index)
            {
                // Each ring offset is (0, 10) rotated about Z by 2π/9 × index, which is 40° per
                // step, then scaled by 5, so the nine items sit 50 units from the boss; index 0
                // lands at offset (0, 50).
                Vector2 oneItemOffset = Vector2.Transform(
                    itemOffsetBase,
                    Quaternion.CreateFromAxisAngle(Vector3.UnitZ, ANGLE_ADD * index));
                Vector2 offset = oneItemOffset * ITEM_CIRCLE_RADIUS;
                CItemManager.instance.create(
                    enemy.position + offset, 24);
            }
            enemy.isTolerantBomb = true;
        }
    }
}
