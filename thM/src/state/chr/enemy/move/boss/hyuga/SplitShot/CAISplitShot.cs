/*
 * Bullet state that wraps the default enemy shot state and later splits the bullet into two. Every
 * phase first forwards to CStateShotDefault.enemy. At counter 20 it zeroes the angular value, and
 * at counter 80 it fires two new shots from the bullet's position, angled off the direction to the
 * player, then disposes of itself. The left and right instances differ only in the order of their
 * two graphics, which decides which branch gets which look.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.util.math;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.SplitShot
{
    /// <summary>弾（自機に向けて跳ね返る）用の状態。</summary>
    internal sealed class CAISplitShot : CState<CShot, object>
    {
        /// <summary>弾が消滅するまでの時間。</summary>
        public const int EXPIRES = 80;
        /// <summary>左回りで跳躍する弾の状態。</summary>
        public static readonly IState<CShot, object> left = new CAISplitShot(-1, new IState[] { CStateStatic.purpleReverseBig, CStateStatic.purpleBig });
        /// <summary>右回りで跳躍する弾の状態。</summary>
        public static readonly IState<CShot, object> right = new CAISplitShot(1, new IState[] { CStateStatic.purpleBig, CStateStatic.purpleReverseBig });
        /// <summary>基素弾の状態。</summary>
        private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;
        /// <summary>左右のベクトル。</summary>
        private readonly int dir;
        /// <summary>弾の見た目。</summary>
        private readonly IState[] stateGraphics;
        /// <summary>弾（自機に向けて跳ね返る）用の状態のコンストラクタ。</summary>
        /// <param name="dir">左右のベクトル。</param>
        /// <param name="stateGraphics">弾の見た目。</param>
        private CAISplitShot(int dir, IState[] stateGraphics)
        {
            this.dir = dir;
            this.stateGraphics = stateGraphics;
        }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // The counter is reset before the wrapped state's setup runs, so the 20 and 80 marks
            // count from entering this state.
            entity.resetCounter();
            adaptee.setup(entity, privateMembers);
        }
        /// <summary>状態の更新処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            // The default behaviour updates first, so the checks below see the counter after the
            // wrapped state has handled this frame.
            adaptee.update(entity, privateMembers, gameTime);
            // The switch matches exact counts only, so each action happens on a single frame.
            switch (entity.counter)
            {
            case 20:
                // From count 20 on, the angular value is held at zero.
                entity.angular = 0.0f;
                break;
            // The split shots take the bullet's current position before Dispose removes it.
            case EXPIRES:
                shot(entity);
                entity.Dispose();
                break;
            }
        }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            // Teardown only forwards to the wrapped state and adds no cleanup of its own.
            adaptee.teardown(entity, privateMembers, nextState);
        }
        /// <summary>弾を分岐して撃つ処理。</summary>
        /// <param name="entity">実行する対象。</param>
        private void shot(CShot entity)
        {
            // V points from the bullet toward the player through CVectorUtil.normalize, with
            // Vector2.UnitY and 1.8 as its other arguments.
            Vector2 src = entity.position, V = CVectorUtil.normalize(CPlayer.instance.position - src, Vector2.UnitY, 1.8f);
            // The aim is turned by π/3 before the first branch fires.
            V = CVectorUtil.rotate(V, (float)Math.PI / 3.0f);
            // Each further branch is turned −2π/3 from the previous one.
            Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, (float)Math.PI * -2.0f / 3.0f);
            // The loop runs with i = 1 first. The first shot fires along V with stateGraphics[1],
            // then V is turned and the second shot uses stateGraphics[0]. For left this puts
            // purpleBig on the first branch and purpleReverseBig on the second, and right swaps
            // them.
            for (int i = 1; i >= 0; --i)
            {
                // The new shots use the plain default enemy state, so they do not split again.
                CShot shot = CShotManager.enemy.create(CStateShotDefault.enemy, stateGraphics[i], src);
                shot.velocity = V;
                V = Vector2.Transform(V, rotate);
            }
        }
    }
}
