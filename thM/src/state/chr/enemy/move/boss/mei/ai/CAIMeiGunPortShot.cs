/*
 * Fires rotating gun-port bursts every 5 counts for 50 counts, then re-queues itself after a
 * 100-count delay. Each burst creates four shots per gun port from parallel arrays of motion
 * states and graphics. The number of ports comes from the difficulty. Shots from alternating ports
 * turn in opposite directions.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai
{
    /// <summary>
    /// ボス：冥：スペルカード：蒼蘭幻葬：弾幕 04
    /// </summary>
    internal sealed class CAIMeiGunPortShot : CState<CVariableOwner, object>
    {
        /// <summary>
        /// <see cref="CAIMeiGunPortShot"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIMeiGunPortShot();

        /// <summary>
        /// Counts of firing before the state asks to leave.
        /// </summary>
        private const int LIMIT = 50;

        /// <summary>
        /// The entries pair by index with shotGraphics; shot j uses both shotType[j] and
        /// shotGraphics[j].
        /// </summary>
        private readonly IState[] shotType =
        {
            CStateShotCurve.C,
            CStateShotCurve._C,
            CStateGuard.plus,
            CStateGuard.minus
        };

        private readonly IState[] shotGraphics =
        {
            CStateStatic.blueDuplex,
            CStateStatic.aquaDuplex,
            CStateStatic.blueBall,
            CStateStatic.aquaBall
        };

        /// <summary>
        /// Ports per burst for difficulty 0 to 3; the difficulty cast must fall in 0..3 to index
        /// this array.
        /// </summary>
        private int[] gunports = { 4, 6, 8, 10 };

        private CAIMeiGunPortShot()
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
            int counter = entity.counter;
            CEnemy enemy = (CEnemy)entity.owner;
            // Bursts fire at counters 0, 5, …, 50, which is eleven bursts, because the limit check
            // comes after the firing.
            if ((counter % 5) == 0)
            {
                // Difficulty 3 gives 10 ports, or 40 shots per burst.
                int gunport = gunports[(ushort)CVolatileData.difficulty];
                for (
                    int i = gunport;
                    (--i) >= 0;
                    )
                {
                    for (int j = 4; (--j) >= 0; )
                    {
                        CShot shot = CShotManager.enemy.createDelayShot(shotType[j],
                            shotGraphics[j], enemy.position);
                        shot.forceMainThread = true;
                        shot.vector2Angle = shot.convertToAngleNOOP;
                        // j = 0 and 1 move at speed 2; j = 2 and 3 move at speed 5.
                        shot.velocity = Vector2.UnitY * ((j / 2) * 3.0f + 2);
                        // Odd ports get 1 and even ports get 0; this flips the turning sign below.
                        shot.patternCount = (i & 1);
                        // The spin grows with the sum of the enemy's counter and this state's
                        // counter at 0.01 per count, signed by the port's parity. The port index
                        // spreads the ports between 0 and 2π, out of the total port count.
                        shot.angle = (enemy.counter + counter) * 0.01f
                            * (shot.patternCount == 0 ? 1 : -1)
                            + CInterpolate.lerpClampLinear(0, MathHelper.TwoPi, i, gunport);
                    }
                }
                CGame.se.play(EAudioIndex.tan01.getAsset());
            }
            // Hitting the limit queues reserved, and teardown then re-queues this state.
            if (counter >= LIMIT)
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
            // Re-queues itself with a 100-count delay, so the pattern cycles through 50 counts of
            // firing and 100 of rest.
            entity.delayChangeState = 100;
            entity.nextState = instance;
        }
    }
}
