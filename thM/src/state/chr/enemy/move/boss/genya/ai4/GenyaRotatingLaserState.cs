/*
 * Boss attack state that aims 30 degrees off the line to the player, shows a warning laser, and
 * then throws a knife laser along that line, switching the offset side each pass. Setup stores the
 * aim in the boss's values[0] and values[1], so update reads the same direction every frame. At
 * counter 100 a long stationary laser appears; at 120 a short, fast knife laser is launched and
 * the next state is set to the instance that turns the other way.
 */
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai4
{
    /// <summary>
    /// 攻撃AIナイフ型レーザーです。
    /// </summary>
    internal sealed class GenyaRotatingLaserState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// Counter at which the knife laser fires: 120, which is 20 frames after the warning laser.
        /// </summary>
        private const int EXPIRES = 100 + 20;
        /// <summary>
        /// Frames before the warning laser's hitTest becomes live, since that test requires counter
        /// &gt; delay.
        /// </summary>
        private const int DELAY = 20;

        /// <summary>
        /// 左回転型のインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> left = new GenyaRotatingLaserState(-1);

        /// <summary>
        /// 右回転型のインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> right = new GenyaRotatingLaserState(1);

        private readonly Quaternion rotate;

        /// <summary>
        /// Direction table shared by every warning laser from this instance. Its single entry pairs
        /// 30 with a callback that kills the laser.
        /// </summary>
        private readonly SDirection[] direction = new SDirection[]{
            new SDirection(30, p => p.kill())
        };

        private GenyaRotatingLaserState(int dir)
        {
            // 0.017453292 converts degrees to radians, so left turns the aim by -30 degrees and
            // right by +30.
            rotate = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, 30f * dir * 0.017453292f);
        }

        public override void setup(CVariableOwner entity,
            object privateMembers)
        {
            CEntity basis = entity;
            basis.resetCounter();

            CEnemy chr = (CEnemy)entity.owner;
            Vector2 vctPosition = chr.position;
            // Unit vector from the boss toward the player, rotated by the instance's turn. It is
            // fixed at setup, so the later lasers do not follow the player.
            Vector2 vctTarget = Vector2.Transform(
                (CPlayer.instance.position - vctPosition)
                    .normalize(Vector2.UnitY),
                rotate);
            chr.values[0] = vctTarget.X;
            chr.values[1] = vctTarget.Y;

            CGizmoManager.instance.create(
                CStateVanish.instance, vctPosition);
            CGame.se.play(EAudioIndex.power0.getAsset());
        }

        public override void update(
            CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
            CEntity basis = entity;
            int cnt = basis.counter;
            CEnemy chr = (CEnemy)entity.owner;
            Vector2 vctPos = chr.position;
            Vector2 vctVelocity = new Vector2(
                chr.values[0], chr.values[1]);
            // Both lasers start at the boss's position on their own frame, but both use the aim
            // stored at setup.
            switch (cnt)
            {
                case 100:
                    var laser =
                        CLaserManager.enemy.create(
                        CStateLaserDirection.instance, CStateGraphics.grayBig,
                            vctPos, new Vector2(16f, 480f));
                    // The angle is derived from the aim by briefly using
                    // convertToAngleFromVelocity. The converter is then switched to
                    // convertToAngleNOOP and the velocity set to zero, so the laser keeps that
                    // angle and stays in place.
                    laser.vector2Angle = laser.convertToAngleFromVelocity;
                    laser.velocity = vctVelocity;
                    laser.vector2Angle = laser.convertToAngleNOOP;
                    laser.velocity = Vector2.Zero;
                    laser.delay = DELAY;
                    laser.direction = direction;
                    CGame.se.play(EAudioIndex.lazer00.getAsset());
                    break;
                case EXPIRES:
                    laser =
                        CLaserManager.enemy.create(
                            CAIKnifeLaser.instance, CStateGraphics.grayBig,
                            vctPos, new Vector2(48f, 80f));
                    // Switches the turn direction for the next pass: left leads to right, and
                    // right back to left.
                    basis.nextState = this == left ? right : left;
                    laser.vector2Angle = laser.convertToAngleFromVelocity;
                    // This laser keeps convertToAngleFromVelocity, so its angle follows its
                    // velocity, which is 16 times the unit aim.
                    laser.velocity = vctVelocity * 16f;
                    break;
            }
        }

        public override void draw(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(
            CVariableOwner entity, object privateMembers,
            IState nextState)
        {
        }
    }
}
