/*
 * Shot behaviour that wraps the default shot AI, adds a fixed angular speed and scatters extra
 * small shots when the shot splits. Every lifecycle call is passed on to CAIDefaultShot.instance.
 * setup is the only one that adds a step of its own, giving the shot an angular speed of +0.03
 * (Clockwise) or -0.03 (CounterClockwise). onSplit, from ISplitable, spawns 1 + 2 × difficulty
 * child shots at the shot's position once the shot has lived at least 10 counter ticks.
 */
using System;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai8
{
    /// <summary>
    /// [玄爺] A戦。第八の剣。弾を発射する。
    /// </summary>
    internal sealed class CAIShot : CState<CShot, object>, ISplitable
    {
        /// <summary>
        /// 右回りのクラスの静的インスタンスを取得します。
        /// </summary>
        public static readonly IState<CShot, object> Clockwise =
            new CAIShot(1);

        /// <summary>
        /// 左回りのクラスの静的インスタンスを取得します。
        /// </summary>
        public static readonly IState<CShot, object> CounterClockwise =
            new CAIShot(-1);

        /// <summary>
        /// 子クラス。
        /// </summary>
        private static readonly IState<CShot, object> adaptee =
            CAIDefaultShot.instance;

        /// <summary>
        /// 砲台の回転方向
        /// </summary>
        private readonly int dir;

        /// <summary>
        /// コンストラクタを初期化し、このクラスの仕様を決定します。
        /// </summary>
        /// <param name="dir">砲台の回転方向</param>
        private CAIShot(int dir)
        {
            // dir is 1 or -1 for the two static instances, and its only use is to set the sign of
            // the angular speed in setup.
            this.dir = dir;
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        public override void setup(CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
            // This is set after the wrapped setup, so this value is the one that remains even if
            // the default shot's setup writes angular.
            entity.angular = 0.03f * dir;
        }

        /// <summary>
        /// ゲームの状態を更新します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void update(
            CShot entity, object privateMembers, GameTime gameTime)
        {
            // update, draw and teardown add nothing of their own and go straight to the wrapped
            // default shot.
            adaptee.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// ゲームの状態を描画します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void draw(
            CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        /// <summary>
        /// [弾]弾が爆発したときの動作を定義します。
        /// </summary>
        /// <param name="shot">弾</param>
        /// <returns>true:爆発 false:爆発しない</returns>
        public bool onSplit(CShot shot)
        {
            // A shot that splits before 10 ticks produces no children, but onSplit still returns
            // true.
            if (shot.counter >= 10)
            {
                int dif = (ushort)CVolatileData.difficulty;
                Vector2 pos = shot.position;
                Random rand = CStaticRandom.random;
                const byte SHOT_COUNT_BASE = 1;
                const byte SHOT_COUNT_ADD = 2;
                // The child count is 1 at difficulty 0 and grows by 2 per level; for example
                // difficulty 2 gives 1 + 2 × 2 = 5.
                int count = SHOT_COUNT_BASE + dif * SHOT_COUNT_ADD;
                // Decrementing before the test runs the body exactly count times: with count 3 the
                // test sees 2, 1 and 0, then stops at -1.
                while (0 <= --count)
                {
                    CShot sh = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy, CStateStatic.pinkMicro, pos, 5);
                    // Each child moves with the parent's velocity plus a random offset, with the
                    // two components drawn separately from the shared random source.
                    sh.velocity = new Vector2(rand.nextFloat(), rand.nextFloat())
                        + shot.velocity;
                }
            }
            // Both paths return true, whether or not any children were spawned.
            return true;
        }
    }
}
