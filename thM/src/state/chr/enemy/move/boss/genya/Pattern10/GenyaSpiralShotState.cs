/*
 * Boss attack state that fires a full ring of 72 splitting shots from the boss every 20 frames and
 * alternates the ring's spin direction. Setup starts the boss's user01 sub-entity on
 * LaserRingState, and teardown sends it to CAIList.reserved, so that companion behaviour is tied
 * to this state's lifetime.
 */
using brarozo.thM.core;

using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern10
{
    /// <summary>
    /// 高速ランダム円型弾発射状態です。
    /// </summary>
    internal sealed class GenyaSpiralShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// このクラスのインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
             = new GenyaSpiralShotState();

        private GenyaSpiralShotState() { }

        public override void setup(
            CVariableOwner entity, object privateMembers)
        {
            CEntity basis = entity;
            basis.resetCounter();
            EBossAI
                .user01
                .getEntity((CEnemy)entity.owner)
                .nextState = LaserRingState.instance;
        }

        public override void update(
            CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
            CEnemy chr = (CEnemy)entity.owner;

            int counter = entity.counter;

            // Fires on counters 0, 20, 40 and so on. The ring index counter / 20 picks the spin:
            // counter 40 gives 2 and a spin of +1, counter 60 gives 3 and -1.
            if ((counter % 20) == 0)
            {
                int dir = ((counter / 20) % 2) == 0 ? 1 : -1;

                Vector2 vctPosition = chr.position;
                // Unit direction with a random start angle. It is turned by 0.08726647 rad (5
                // degrees) after each of the 72 shots, so the ring covers exactly one full turn.
                Vector2 vctVelocity = CVectorUtil
                    .createVector2(
                        1f, MathHelper.TwoPi * CStaticRandom.random.nextFloat());
                Quaternion rotate = Quaternion.CreateFromAxisAngle(
                    Vector3.UnitZ, 0.08726647f);
                int max = 72;
                while (--max >= 0)
                {
                    CShot shot =
                        CShotManager.enemy.createDelayShot(
                            CAIShot.instance, CStateStatic.whiteBig,
                            vctPosition, 10);
                    // Each shot starts at speed 3.5 along its direction, with acceleration
                    // pointing backward along it, velocityLimit 8, and angular 0.03 signed by the
                    // ring's spin.
                    shot.velocity = vctVelocity * 3.5f;
                    shot.accelerate = vctVelocity * -0.05f;
                    shot.velocityLimit = 8f;
                    shot.angular = 0.03f * dir;
                    vctVelocity = Vector2.Transform(vctVelocity, rotate);
                }
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
        }

        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState)
        {
            EBossAI
                .user01
                .getEntity((CEnemy)entity.owner)
                .nextState = CAIList.reserved;
        }
    }
}
