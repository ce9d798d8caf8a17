/*
 * Bomb laser that wanders around the player and fires sub-lasers. Two singletons share this logic
 * and differ only in how a sub-laser is aimed. Every KEYFRAME ticks it starts a Hermite move:
 * seven moves go to random points RADIUS from the player, then one goes to the player plus
 * homePosition. On the ninth keyframe it explodes and kills itself. From tick 70 it fires a
 * sub-laser every 10 ticks. setup disables the off-field kill and the move's auto-dispose before
 * calling the base setup.
 */
using System;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.ai;
using brarozo.thM.state.chr.gizmo;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.laser.player
{
    /// <summary>
    /// 慧音ボム状態。
    /// </summary>
    sealed class CStateMokouKeine : CStateBombBase
    {
        public const int EXPIRES = 270;
        /// <summary>
        /// Spacing between moves. The same value is also passed to aiMove.start with each target.
        /// </summary>
        const int KEYFRAME = 30;
        /// <summary>
        /// RADIUS is the distance of each random waypoint from the player. SPEED sets the sub-laser
        /// speed.
        /// </summary>
        const float RADIUS = 80f, SPEED = 12f;
        public static readonly IState<CLaser, object>
            mokou = new CStateMokouKeine(laserForMokou),
            keine = new CStateMokouKeine(laserForKeine);
        private static readonly Quaternion rotate =
            Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.2f);
        private readonly Action<CLaser> shootLaser;
        /// <summary>
        /// Scales nextFloat by 2π to get an angle in radians.
        /// </summary>
        private static float randomRadian { get {
            return CStaticRandom.random.nextFloat() * (2f * MathHelper.Pi);
        } }

        private CStateMokouKeine(Action<CLaser> shootLaser)
        {
            this.shootLaser = shootLaser;
        }

        /// <summary>
        /// The child starts at velocity (8,8). This subtracts (0,-12) rotated by a random blur,
        /// then negates the result. With no blur: (8,8) - (0,-12) = (8,20), which becomes (-8,-20).
        /// The angle function is swapped to the no-op version so the heading no longer follows
        /// velocity.
        /// </summary>
        private static void laserForMokou(CLaser entity)
        {
            CLaser laser = createChildLaser(entity);
            laser.velocity -= 
                CVectorUtil.rotate(
                    new Vector2(0f, -SPEED),
                    CStaticRandom.random.nextBlur(0.125f * MathHelper.Pi));
            laser.vector2Angle = laser.convertToAngleNOOP;
            laser.velocity *= -1;
        }

        /// <summary>
        /// Aims at the enemy that getNearX returns for the player position, or at a point 400 above
        /// the player if there is none. The two negations cancel, so the final velocity is the
        /// normalize result of length SPEED along parent-to-target.
        /// </summary>
        private static void laserForKeine(CLaser entity)
        {
            Vector2 target = CPlayer.instance.position;
            CLaser laser = createChildLaser(entity);
            CEnemy near = CEnemyManager.enemy.getNearX(target, 0);
            Vector2 nearPosition = (near == null) ? target + new Vector2(0f, -400f) : near.position;
            laser.velocity = -CVectorUtil.normalize(
                nearPosition - entity.position, -Vector2.UnitY, SPEED);
            laser.vector2Angle = laser.convertToAngleNOOP;
            laser.velocity *= -1;
        }

        /// <summary>
        /// Plays the shot sound and spawns a player laser at the parent's position. Its initial
        /// velocity is (8,8), since 12 × 2 / 3 = 8. Both callers then overwrite or adjust that
        /// velocity.
        /// </summary>
        private static CLaser createChildLaser(CLaser entity)
        {
            CGame.se.play(EAudioIndex.tan02.getAsset());
            CLaser laser = CLaserManager.player
                .create(CStateBombBase.bombBasic, CStateGraphics.shockwave,
                        entity.position, new Vector2(SPEED * 2f / 3f, SPEED * 2f / 3f));
            laser.teeth = 0.4f;
            laser.scaleDelta = Vector2.One;
            laser.scaleThreshold = 3333f;
            laser.vector2Angle = laser.convertToAngleFromVelocity;
            return laser;
        }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CLaser entity, object privateMembers)
        {
            // These two flags are cleared before the base setup runs, so neither the off-field
            // kill nor the move AI ends the bomb early.
            entity.overAndKill = false;
            entity.aiMove.autoDispose = false;
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CLaser entity, object privateMembers,
            GameTime gameTime)
        {
            const int INTERVAL = 10;
            int counter = entity.counter;
            // Keyframes fall at ticks 0, 30 … 180, which are patterns 0–6 and use move1. Tick 210
            // is pattern 7 and uses move2. Tick 240 is pattern 8 and explodes the bomb.
            if (counter % KEYFRAME == 0)
            {
                int patternNumber = counter / KEYFRAME;
                if (patternNumber < 7)
                    move1(entity);
                switch (patternNumber)
                {
                    case 7:
                        move2(entity);
                        break;
                    case 7 + 1:
                        explode(entity);
                        entity.kill();
                        break;
                    default:
                        break;
                }
            }
            // Because of the strict > 60, the first sub-laser fires at tick 70 and then every 10
            // ticks.
            if (counter > 60 && counter % INTERVAL == 0)
                shootLaser(entity);
            base.update(entity, privateMembers, gameTime);
        }

        private void move1(CLaser entity)
        {
            CMoveAI aiMove = entity.aiMove;
            // Each new segment's start tangent is the previous segment's end tangent, so
            // consecutive Hermite curves join with the same direction. The new end tangent has
            // length 300 in a random direction.
            aiMove.tangent1 = aiMove.tangent2;
            aiMove.tangent2 = CVectorUtil.createVector2(300f, randomRadian);
            // The target uses the player's position at this moment, so the bomb does not track
            // later player movement during the segment.
            aiMove.start(CStateMoveHermite.instance, CPlayer.instance.position
                + CVectorUtil.createVector2(RADIUS, randomRadian), KEYFRAME);
        }

        private void move2(CLaser entity)
        {
            CMoveAI aiMove = entity.aiMove;
            aiMove.tangent1 = aiMove.tangent2;
            aiMove.tangent2 = CVectorUtil.createVector2(300f, randomRadian);
            // The final move aims at an offset from the player given by homePosition, rather than
            // at a random point.
            aiMove.start(
                CStateMoveHermite.instance,
                CPlayer.instance.position + entity.homePosition, KEYFRAME);
        }

        private void explode(CLaser entity)
        {
            // Places a large explosion at the bomb's current position and plays its sound. The
            // caller then kills the entity.
            CGizmoManager.instance.create(
                CStateExplode.large, entity.position);
            CGame.se.play(EAudioIndex.tan00.getAsset());
        }
    }
}
