/*
 * Makes an enemy shot spiral and shed trailing shots, then turn back into a plain enemy shot. Each
 * update rotates its velocity by an angle that eases from 0.4 to 0.05 radians, signed by dir. At a
 * difficulty-dependent interval it spawns a delayed shot moving backward. Once EXPIRES ticks have
 * passed it switches to CStateShotDefault.enemy with a fresh acceleration and speed limit. setup,
 * update, draw and teardown all run the default enemy state as well.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot.orochi
{
    /// <summary>
    /// 渦巻き状態。
    /// </summary>
    sealed class CStateEddy : CState<CShot, object>
    {
        /// <summary>
        /// 寿命。
        /// </summary>
        const int EXPIRES = 80;

        /// <summary>
        /// Four singletons: the left pair turn with dir +1 and the right pair with -1. Within each
        /// pair, A and B differ only in the graphics of the trailing shots.
        /// </summary>
        public static readonly IState<CShot, object>
            leftA = new CStateEddy(1, CStateStatic.redEllipse),
            leftB = new CStateEddy(1, CStateStatic.blackEllipse),
            rightA = new CStateEddy(-1, CStateStatic.redEllipse),
            rightB = new CStateEddy(-1, CStateStatic.blackEllipse);
        private static readonly IState<CShot, object>
            adaptee = CStateShotDefault.enemy;
        int dir;
        IState stateGraphics;

        CStateEddy(int dir, IState stateGraphics)
        {
            this.dir = dir;
            this.stateGraphics = stateGraphics;
        }

        #region メソッド

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // Resets the counter so EXPIRES is measured from entry, and clears overAndKill before
            // the default setup runs.
            entity.resetCounter();
            entity.overAndKill = false;
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(
            CShot entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            // Captures the position before the rotation, so trailing shots spawn where the shot is
            // this tick.
            Vector2 position = entity.position;
            // The turn per tick eases from 0.4 down to 0.05 radians over 80 ticks, so the spiral
            // loosens over time.
            entity.velocity = CVectorUtil.rotate(
                entity.velocity,
                CInterpolate.lerpOutExpo(
                    0.4f, 0.05f, counter, EXPIRES) * dir);
            // Integer math sets the spawn interval. A difficulty value of 0 gives every 4 ticks, 1
            // or 2 give every 3, and 3 or 4 give every 2.
            if (counter % (4 - ((ushort)CVolatileData.difficulty + 1) / 2) == 0)
            {
                CShot shot = CShotManager.enemy.createDelayShot(
                    CStateShotDefault.enemy, stateGraphics, position, 5);
                // Trailing shots travel opposite the eddy's new velocity. Their speed factor eases
                // from 0.5 down to 0.1 over the lifetime.
                shot.velocity = -entity.velocity *
                    CInterpolate.lerpOutQuint(0.5f, 0.1f, counter, EXPIRES);
            }
            // From tick 80 on, the shot hands over to the default state. Its acceleration is set
            // from the current velocity with a -0.4 factor and its speed is capped at 4.
            if (counter >= EXPIRES)
            {
                entity.nextState = adaptee;
                entity.accelerate = CVectorUtil.normalize(entity.velocity, Vector2.UnitY, -0.4f);
                entity.velocityLimit = 4f;
            }
            // Runs every tick after this state's own logic, including the hand-over tick.
            adaptee.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        #endregion
    }
}
