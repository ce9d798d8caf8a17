/*
 * Fires a rotating spiral of rings from the boss every fifth frame. Each ring has a number of ways
 * chosen by difficulty, and each way sends one purple ball plus five delayed green ellipses. The
 * two tilted axes are built once in the constructor and shared by every entity that uses the
 * single instance. Each frame, update turns these axes about Z by amounts tied to the entity
 * counter, which setup resets. Every 200 frames the enemy is also told to move.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
    /// <summary>
    /// boss.orochiの挙動制御に使用するStateです。
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/>フィールドよりインスタンスの取得が可能です。
    /// </remarks>
    internal sealed class SpiralRingShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 回転軸1
        /// </summary>
        private readonly Vector3 axis;

        /// <summary>
        /// 回転軸2
        /// </summary>
        private readonly Vector3 axis2;

        /// <summary>
        /// ウェイ数
        /// </summary>
        private readonly int[] ways = { 2, 3, 5, 7 };

        /// <summary>
        /// Both axes are normalized because Quaternion.CreateFromAxisAngle expects a unit axis. The
        /// first tilts (0.5, 0.7, 1) and the second the flatter (0.1, 0.3, 1).
        /// </summary>
        private SpiralRingShotState() {
            Vector3 axis = Vector3.UnitZ + Vector3.UnitY * 0.7f + Vector3.UnitX * 0.5f;
            axis.Normalize();
            this.axis = axis;
            axis = Vector3.UnitZ + Vector3.UnitY * 0.3f + Vector3.UnitX * 0.1f;
            axis.Normalize();
            axis2 = axis;
        }

        /// <summary>
        /// 状態の開始時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        public override void setup(
            CVariableOwner entity, object privateMembers)
        {
            // Resetting the counter makes every angle below start from zero, so each entry into
            // this state begins the spiral at the same phase.
            entity.resetCounter();
        }

        /// <summary>
        /// 状態の更新時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="gameTime">ゲーム時刻</param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            CEnemy enemy = (CEnemy)entity.owner;
            // Bursts fall on counters 0, 5, 10 and so on, which is 12 bursts every 60 frames.
            if (counter % 5 == 0)
            {
                // The difficulty value is used directly as an index, so it must lie between 0 and
                // 3 to fit the four-entry ways table.
                int difficulty = (ushort)CVolatileData.difficulty;
                int way = ways[difficulty];
                // axisA turns about Z at -0.02 rad per frame, and axisB turns the other way at
                // half that rate, so the two tilted axes drift against each other.
                Vector3 axisA = Vector3.Transform(
                    axis2, Quaternion.CreateFromAxisAngle(
                        Vector3.UnitZ, -counter * 0.02f));
                Vector3 axisB = Vector3.Transform(
                    axis, Quaternion.CreateFromAxisAngle(
                        Vector3.UnitZ, counter * 0.01f));
                // Rotating (0,-1) about a tilted axis lifts it out of the XY plane, and
                // Vector2.Transform keeps only X and Y. The resulting 2D vector therefore changes
                // both its direction and its length (at most 1) as the counter grows. At counter 0
                // the angle is zero and the result is exactly (0,-1).
                Vector2 subVelocity =
                    Vector2.Transform(
                        -Vector2.UnitY, Quaternion.CreateFromAxisAngle(
                            axisA, counter * 0.03f));
                Vector2 mainVelocity =
                    Vector2.Transform(
                        -Vector2.UnitY, Quaternion.CreateFromAxisAngle(
                            axisB, -counter * 0.03f));
                // A flat turn about Z by a full circle divided by way spaces the ways evenly; for
                // example, 5 ways are 72 degrees apart.
                Quaternion rotateDirection =
                    Quaternion.CreateFromAxisAngle(
                        Vector3.UnitZ, MathHelper.TwoPi / way);
                int count = way;
                while (--count >= 0)
                {
                    CShot shot =
                        CShotManager.enemy.createDelayShot(
                            CStateShotDefault.enemy, CStateStatic.purpleBall,
                            enemy.position);
                    shot.velocity = mainVelocity * 2;
                    // countSub runs from 4 down to 0, giving delays of 25, 20, 15, 10 and 5
                    // frames. All five share one velocity, so they leave the boss one after
                    // another along the same line.
                    int countSub = 5;
                    while (--countSub >= 0)
                    {
                        shot = CShotManager.enemy.createDelayShot(
                            CStateShotDefault.enemy,
                            CStateStatic.greenEllipse,
                            enemy.position, 5 + countSub * 5);
                        shot.velocity = subVelocity * 4;
                        // Bursts fall on multiples of 5, so this sign flips every burst, and
                        // neighbouring bursts curve in opposite directions.
                        shot.angular = 0.005f *
                            (counter % 10 == 0 ? -1 : 1);
                    }

                    // Both velocities are turned together, so main and sub shots stay in step from
                    // one way to the next.
                    subVelocity =
                        Vector2.Transform(subVelocity, rotateDirection);
                    mainVelocity =
                        Vector2.Transform(mainVelocity, rotateDirection);
                }
                CGame.se.play(EAudioIndex.tan02.getAsset());
            }
            // Counters 199, 399 and so on are never multiples of 5, so the move order never lands
            // on a firing frame.
            if (counter % 200 == 199)
            {
                enemy.moveRandom(new Vector2(30, 0),
                    new Vector2(60, 20), 60);
            }
        }

        /// <summary>
        /// 状態の描画時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="gameTime">ゲーム時刻</param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        { }

        /// <summary>
        /// 状態の終了時に実行する処理を登録します。
        /// </summary>
        /// <param name="entity">
        /// この<see cref="IState"/>を利用するエンティティ。
        /// </param>
        /// <param name="privateMembers">
        /// このステートのみが使用するデータ。
        /// </param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CVariableOwner entity, object privateMembers,
            IState nextState)
        { }

        /// <summary>
        /// <see cref="IState"/>の実体を取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object>
            instance = new SpiralRingShotState();
    }
}
