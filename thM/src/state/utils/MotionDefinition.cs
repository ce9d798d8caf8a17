/*
 * Holds named motion scripts for enemies and shots, keyed by string in ENEMY and SHOT. Each script
 * is a list of phases built through _e and _s from a frame count, a velocity, an acceleration, an
 * angle gap, a decay for enemies only, and a callback. The callbacks either do nothing, turn the
 * velocity toward the player, add a small random turn, or remove a shot with or without an
 * explosion burst. The steering callbacks turn by the difference of two angles from
 * convertToAngleFromVelocity, so its fixed offset cancels out.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using brarozo.nineball.entity;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.utils
{
    /// <summary>
    /// Static tables and callbacks only. The tables are built once, when the class is first used,
    /// and every caller shares the same List instances, so changing a list at runtime changes it
    /// for all users.
    /// </summary>
    internal class MotionDefinition
    {
        /// <summary>
        /// A zero vector (the Vector2 default), used as the velocity of almost every phase; only
        /// the final phase of ai_star, ai_d01, ai_d02, ai_oral, ai_coral and ai_hyuga uses
        /// Vector2.UnitY instead.
        /// </summary>
        internal static readonly Vector2 NONE_VELOCITY = new Vector2();

        /// <summary>
        /// 3π/2, added to every atan2 result in convertToAngleFromVelocity; e.g. a velocity of (1,
        /// 0) gives 0 + 3π/2.
        /// </summary>
        private static readonly float Pi3Over2 = (float)Math.PI * 3f / 2f;

        /// <summary>
        /// Do-nothing callback for enemy phases with no extra behaviour. Static initializers run in
        /// textual order, so these delegates must stay above ENEMY and SHOT; moved below them,
        /// every phase would store a null callback.
        /// </summary>
        private static readonly EnemyMotionMethod NONE_ENEMYMETHOD =
            (entity, motion) => { };

        /// <summary>
        /// Shot counterpart of the do-nothing enemy callback, shared by every shot phase without
        /// special behaviour.
        /// </summary>
        private static readonly ShotMotionMethod NONE_SHOTMETHOD =
            (entity, motion) => { };

        /// <summary>
        /// Some enemy scripts come in mirror pairs: ai_a01/ai_a02, ai_c01/ai_c02 and ai_d01/ai_d02
        /// list the same frames, accelerations and decays with each angle gap negated, and they
        /// stay mirrored only if both are edited together. ai_oral, ai_coral and ai_hyuga hold
        /// identical phases, as do the two ai_hinode_05s options. ai_star differs from them only in
        /// the 120-frame sixth phase. ai_hinode_06s repeats ai_d01's first six phases, then phases
        /// two to five. A duplicate key here makes Add throw during type initialization.
        /// </summary>
        public static readonly Dictionary<string, List<EnemyMotionData>> ENEMY = new Dictionary<string, List<EnemyMotionData>>
        {
            {
                "none", new List<EnemyMotionData>
                {
                    _e(0, NONE_VELOCITY, 1f, 0f, 1f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_a01", new List<EnemyMotionData>
                {
                    _e(90, NONE_VELOCITY, 0.96f, 0f, 5f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1.04f, 0.002f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, 0.04f, 10f, NONE_ENEMYMETHOD),
                    _e(20, NONE_VELOCITY, 1f, 0.08f, 10f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1f, 0f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, 0.01f, 10f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_a02", new List<EnemyMotionData>
                {
                    _e(90, NONE_VELOCITY, 0.96f, -0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1.04f, -0.002f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, -0.04f, 10f, NONE_ENEMYMETHOD),
                    _e(20, NONE_VELOCITY, 1f, -0.08f, 10f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1f, -0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, -0.01f, 10f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_a05", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.98f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 1f, 0.0f, 10f, new EnemyMotionMethod(tracePlayer)),
                    _e(60, NONE_VELOCITY, 1.02f, 0.0f, 12f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_b01", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.98f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(180, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1.025f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_c01", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.96f, -0.002f, 2f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, -0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(180, NONE_VELOCITY, 1f, 0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(180, NONE_VELOCITY, 1f, -0.01f, 11f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_c02", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.96f, 0.002f, 2f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, 0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(180, NONE_VELOCITY, 1f, -0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 1f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(180, NONE_VELOCITY, 1f, 0.01f, 11f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_star", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.94f, 0.0f, 2f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 0.9f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 11f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 12f, NONE_ENEMYMETHOD),
                    _e(120, Vector2.UnitY, 1.01f, 0.0f, 15f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_d01", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.96f, -0.002f, 2f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, -0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, 0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 0.98f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 0.98f, -0.01f, 11f, NONE_ENEMYMETHOD),
                    _e(45, Vector2.UnitY, 1.01f, -0.02f, 10f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_d02", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.96f, 0.002f, 2f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, 0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, -0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 0.98f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 0.98f, 0.01f, 11f, NONE_ENEMYMETHOD),
                    _e(45, Vector2.UnitY, 1.01f, 0.02f, 10f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_oral", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.94f, 0.0f, 2f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 0.9f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 11f, NONE_ENEMYMETHOD),
                    _e(2000, NONE_VELOCITY, 1f, 0.0f, 12f, NONE_ENEMYMETHOD),
                    _e(120, Vector2.UnitY, 1.01f, 0.0f, 15f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_coral", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.94f, 0.0f, 2f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 0.9f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 11f, NONE_ENEMYMETHOD),
                    _e(2000, NONE_VELOCITY, 1f, 0.0f, 12f, NONE_ENEMYMETHOD),
                    _e(120, Vector2.UnitY, 1.01f, 0.0f, 15f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_genya", new List<EnemyMotionData>
                {
                    _e(10, NONE_VELOCITY, 0.98f, 0.0f, 2f, NONE_ENEMYMETHOD),
                    _e(10, NONE_VELOCITY, 0.99f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(10, NONE_VELOCITY, 1f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(10, NONE_VELOCITY, 1.02f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(10, NONE_VELOCITY, 1.04f, 0.0f, 11f, NONE_ENEMYMETHOD),
                    _e(10, NONE_VELOCITY, 1f, 0.0f, 12f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hyuga", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.94f, 0.0f, 2f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 0.9f, 0.0f, 5f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 8f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 10f, NONE_ENEMYMETHOD),
                    _e(120, NONE_VELOCITY, 1f, 0.0f, 11f, NONE_ENEMYMETHOD),
                    _e(2000, NONE_VELOCITY, 1f, 0.0f, 12f, NONE_ENEMYMETHOD),
                    _e(120, Vector2.UnitY, 1.01f, 0.0f, 15f,
                        NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_05s_option_a", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.98f, 0.0f, 1f, NONE_ENEMYMETHOD),
                    _e(30, NONE_VELOCITY, 1.02f, 0.02f, 5f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 1f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1.0125f, 0.01f, 15f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1f, 0.0f, 30f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_05s_option_b", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.98f, 0.0f, 1f, NONE_ENEMYMETHOD),
                    _e(30, NONE_VELOCITY, 1.02f, 0.02f, 5f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 1f, 0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1.0125f, 0.01f, 15f, NONE_ENEMYMETHOD),
                    _e(60, NONE_VELOCITY, 1f, 0.0f, 30f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_06s", new List<EnemyMotionData>
                {
                    _e(60, NONE_VELOCITY, 0.96f, -0.002f, 2f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, -0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, 0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 0.98f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(240, NONE_VELOCITY, 0.98f, -0.01f, 11f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.03f, -0.04f, 5f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, 0.005f, 10f, NONE_ENEMYMETHOD),
                    _e(90, NONE_VELOCITY, 0.98f, -0.02f, 10f, NONE_ENEMYMETHOD),
                    _e(45, NONE_VELOCITY, 1.01f, -0.02f, 10f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_10s_option_a", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.95f, 0.0f, 1f, NONE_ENEMYMETHOD),
                    _e(30, NONE_VELOCITY, 1.02f, 0.01f, 2f, NONE_ENEMYMETHOD),
                    _e(7200, NONE_VELOCITY, 1f, 0.0125f, 5f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_10s_option_b", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.94f, 0.0f, 1f, NONE_ENEMYMETHOD),
                    _e(30, NONE_VELOCITY, 1.02f, -0.0125f, 2f, NONE_ENEMYMETHOD),
                    _e(7200, NONE_VELOCITY, 1f, -0.0175f, 3f, NONE_ENEMYMETHOD)
                }
            }, {
                "ai_hinode_10s_option_c", new List<EnemyMotionData>
                {
                    _e(30, NONE_VELOCITY, 0.94f, 0.0f, 1f, NONE_ENEMYMETHOD),
                    _e(30, NONE_VELOCITY, 1.02f, 0.02f, 2f, NONE_ENEMYMETHOD),
                    _e(7200, NONE_VELOCITY, 1f, 0.02f, 3f, NONE_ENEMYMETHOD)
                }
            }
        };

        /// <summary>
        /// Shot scripts by name, in the same row form as ENEMY but without decay. delay_03R and
        /// delay_05R are the angle-gap mirrors of delay_03 and delay_05, and delay_03R matches
        /// delay_02 phase for phase. explosion_01 repeats the first five phases of shot_a01 but
        /// ends with vanishAndExplosion instead of a 300-frame phase. A frame count of 0 appears
        /// only in "none" and on phases that carry a callback.
        /// </summary>
        public static readonly Dictionary<string, List<ShotMotionData>> SHOT = new Dictionary<string, List<ShotMotionData>>
        {
            {
                "none", new List<ShotMotionData>
                {
                    _s(0, NONE_VELOCITY, 1f, 0f,
                        NONE_SHOTMETHOD)
                }
            }, {
                "shot_a01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.9f, 0.01f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.04f, -0.03f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, -0.03f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, 0.02f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD)
                }
            }, {
                "shot_aimForward", new List<ShotMotionData>
                {
                    _s(20, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(0, NONE_VELOCITY, 1f, 0f, new ShotMotionMethod(aimPlayerForward))
                }
            }, {
                "delay_01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1.01f, 0f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_02", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, 0.01f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0.01f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_03", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, -0.01f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, -0.01f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_03R", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, 0.01f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0.01f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_05R", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0.01f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.07f, 0.03f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, 0.02f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0.01f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_05", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, -0.01f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.07f, -0.03f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, -0.02f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, -0.01f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_04", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, 0f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_blur_01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(0, NONE_VELOCITY, 0.92f, 0f,
                        new ShotMotionMethod(randomSmallBlur)),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(60, NONE_VELOCITY, 1.02f, 0f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_aim_01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.1f, 0f,
                        new ShotMotionMethod(aimPlayer)),
                    _s(30, NONE_VELOCITY, 1.05f, 0f,
                        new ShotMotionMethod(aimPlayer)),
                    _s(300, NONE_VELOCITY, 1.03f, 0f, NONE_SHOTMETHOD)
                }
            }, {
                "delay_aim_02", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.92f, 0f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 0.94f, 0f, NONE_SHOTMETHOD),
                    _s(0, NONE_VELOCITY, 1f, 0f,
                        new ShotMotionMethod(aimPlayer)),
                    _s(30, NONE_VELOCITY, 1.1f, 0f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1.01f, 0f, NONE_SHOTMETHOD)
                }
            }, {
                "explosion_01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 0.9f, 0.01f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.04f, -0.03f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, -0.03f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1.02f, 0.02f,
                        new ShotMotionMethod(vanishAndExplosion))
                }
            }, {
                "wave_01", new List<ShotMotionData>
                {
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, -0.02f, NONE_SHOTMETHOD),
                    _s(30, NONE_VELOCITY, 1f, 0.02f, NONE_SHOTMETHOD)
                }
            }, {
                "accel_01", new List<ShotMotionData>
                {
                    _s(10, NONE_VELOCITY, 1.05f, 0.0f, NONE_SHOTMETHOD),
                    _s(15, NONE_VELOCITY, 1.02f, 0.0f, NONE_SHOTMETHOD),
                    _s(20, NONE_VELOCITY, 0.92f, 0.0f, NONE_SHOTMETHOD),
                    _s(300, NONE_VELOCITY, 1f, 0.0f, NONE_SHOTMETHOD)
                }
            }
        };

        /// <summary>
        /// Used by the 240-frame middle phase of ai_a05; turns an enemy toward wherever
        /// CPlayer.instance is at the moment of the call.
        /// </summary>
        private static void tracePlayer(CVariableOwner entity, EnemyMotionData motion)
        {
            // The callback's entity is a variable holder whose owner is the enemy; the cast throws
            // InvalidCastException if the owner is not a CEnemy.
            CEnemy owner = (CEnemy)entity.owner;
            // Acts only when the enemy's counter is a multiple of four, e.g. at 0, 4 and 8, so the
            // turn happens once per four counter values instead of on every call.
            if (owner.counter % 4 != 0) return;
            // Both angles carry the same 3π/2 offset, so it cancels in the difference. Worked
            // case: a velocity of (0, 1) gives atan2 = π/2, and a player straight along +X gives
            // 0, so the turn is −π/2, which rotates (0, 1) to (1, 0).
            float shotAngle = convertToAngleFromVelocity(CPlayer.instance.position - owner.position);
            float ownerAngle = convertToAngleFromVelocity(owner.velocity);
            // A rotation about Z keeps the velocity's length, so only the heading changes. A zero
            // velocity stays zero. If the enemy sits exactly on the player, atan2(0, 0) is 0 and
            // the velocity is turned toward +X.
            owner.velocity = Vector2.Transform(owner.velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, shotAngle - ownerAngle));
        }

        /// <summary>
        /// Same turn as tracePlayer, applied to the shot itself with no counter check. delay_aim_01
        /// attaches it to two 30-frame phases, and delay_aim_02 attaches it to a zero-frame phase.
        /// </summary>
        private static void aimPlayer(CShot entity, ShotMotionData motion)
        {
            // Measured from the shot's own current position, so every shot in a volley gets its
            // own heading toward the player.
            float shotAngle = convertToAngleFromVelocity(CPlayer.instance.position - entity.position);
            float ownerAngle = convertToAngleFromVelocity(entity.velocity);
            entity.velocity = Vector2.Transform(entity.velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, shotAngle - ownerAngle));
        }

        /// <summary>
        /// Used only in shot_aimForward, on the zero-frame phase that follows its 20-frame phase.
        /// </summary>
        private static void aimPlayerForward(CShot entity, ShotMotionData motion)
        {
            // Subtracting UnitY * 64 moves the target to (player.X, player.Y − 64); e.g. a player
            // at (100, 300) is aimed at as (100, 236).
            float shotAngle = convertToAngleFromVelocity(CPlayer.instance.position - entity.position - Vector2.UnitY * 64f);
            float ownerAngle = convertToAngleFromVelocity(entity.velocity);
            entity.velocity = Vector2.Transform(entity.velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, shotAngle - ownerAngle));
        }

        /// <summary>
        /// Ends explosion_01: spawns one burst from the GunPortDefinition entry "explosion_01",
        /// then removes the shot.
        /// </summary>
        private static void vanishAndExplosion(CShot entity, ShotMotionData motion)
        {
            // The burst is fired before kill. The dictionary indexer throws KeyNotFoundException
            // if "explosion_01" is missing from GUNPORT.
            GunPortUtils.shotGunPort(entity, 1,
                GunPortDefinition.GUNPORT["explosion_01"]);
            entity.kill();
        }

        /// <summary>
        /// Removes the shot with no burst, unlike vanishAndExplosion.
        /// </summary>
        private static void vanish(CShot entity, ShotMotionData motion)
        {
            entity.kill();
        }

        /// <summary>
        /// Gives the shot's velocity one random turn while keeping its length; delay_blur_01 calls
        /// it through a zero-frame phase placed between its 0.94 and 1.1 acceleration phases.
        /// </summary>
        private static void randomSmallBlur(CShot entity, ShotMotionData motion)
        {
            float ownerAngle = convertToAngleFromVelocity(entity.velocity);
            // The turn angle is π·5/100·r − π/40, i.e. π/20·r − π/40. For r = 0 it is −π/40, for r
            // = 0.5 it is 0, and for r = 1 it is +π/40 (about ±4.5°).
            entity.velocity = Vector2.Transform(
                entity.velocity,
                Quaternion.CreateFromAxisAngle(
                    Vector3.UnitZ,
                    (float)Math.PI * 5 / 100
                        * CStaticRandom.random.nextFloat()
                    - (float)Math.PI / 40));
        }

        /// <summary>
        /// Positional shorthand for EnemyMotionData. Each row reads frame, velocity, acceleration,
        /// angle gap, decay and callback in that order, so swapping two float columns still
        /// compiles but changes the motion.
        /// </summary>
        private static EnemyMotionData _e(int frame, Vector2 velocity, float acceleration, float angleGap, float decay, EnemyMotionMethod method)
        {
            return new EnemyMotionData(frame, velocity, acceleration, angleGap, decay, method);
        }

        /// <summary>
        /// Shot counterpart of _e with no decay argument. Rows in SHOT read frame, velocity,
        /// acceleration, angle gap and callback.
        /// </summary>
        private static ShotMotionData _s(int frame, Vector2 velocity, float acceleration, float angleGap, ShotMotionMethod method)
        {
            return new ShotMotionData(frame, velocity, acceleration, angleGap, method);
        }

        /// <summary>
        /// Heading as atan2(y, x) + 3π/2, which lies in (π/2, 5π/2]. Examples: (1, 0) gives 3π/2,
        /// (0, 1) gives 2π, (0, −1) gives π, and (−1, 0) gives 5π/2. A zero vector gives atan2(0,
        /// 0) = 0, so 3π/2.
        /// </summary>
        private static float convertToAngleFromVelocity(Vector2 v)
        {
            return (float)Math.Atan2(v.Y, v.X) + Pi3Over2;
        }
    }
}
