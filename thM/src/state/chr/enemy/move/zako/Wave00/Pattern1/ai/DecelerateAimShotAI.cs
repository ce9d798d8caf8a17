/*
 * Moves a spawned enemy upward at speed 4, tilted away from the field centre, and lets it slow
 * down by 2% per frame. Once it has almost stopped, it hands the enemy on to
 * AccelerateAlongSpawnState. Aimed bullets come from the private shot helper. One is fired on
 * entry at every difficulty except the one whose value is 0, and a second is fired on stopping,
 * only on lunatic.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai
{
    /// <summary>
    /// 減速しつつ自機狙い弾を撃つ人工知能クラスです。
    /// </summary>
    internal sealed class DecelerateAimShotAI
        : CState<CVariableOwner, object>
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new DecelerateAimShotAI();

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai.DecelerateAimShotAI" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private DecelerateAimShotAI()
        {
        }

        //overridable
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Math.Sign gives -1, 0 or +1. An enemy spawned exactly on the centre line gets no
            // tilt, and the others lean 0.3 rad outward toward their own side.
            int signX = Math.Sign(enemy.firstPosition.X - CFrame.instance.centerV2.X);
            Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, signX * 0.3f);
            enemy.velocity = Vector2.Transform(-Vector2.UnitY * 4.0f, rotate);

            entity.resetCounter();

            if ((int)CVolatileData.difficulty != 0)
            {
                shot(enemy);
            }
        }

        //overridable
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Decay is skipped while the counter is still 0, so the launch speed holds for that
            // frame.
            if (entity.counter > 0)
            {
                // Starting from 4.0 and multiplying by 0.98 per frame, the speed drops under 0.1
                // after about 183 frames (4 × 0.98^183 ≈ 0.099).
                enemy.velocity *= 0.98f;
            }
            // A squared length of 0.01 corresponds to a speed of 0.1. Comparing squares avoids a
            // square root.
            if (enemy.velocity.LengthSquared() < 0.01f)
            {
                if (CVolatileData.difficulty == EDifficulty.lunatic)
                {
                    shot(enemy);
                }
                entity.nextState = AccelerateAlongSpawnState.instance;
            }
        }

        //overridable
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // do nothing.
        }

        //overridable
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // do nothing.
        }

        /// <summary>
        /// 自機狙い弾を撃ちます。
        /// </summary>
        /// <param name="enemy">敵機。</param>
        private void shot(CEnemy enemy)
        {
            // The speed is 4 plus the difficulty's integer value. The bullet sprite depends on
            // difficulty.en(), and the velocity assigned after creation replaces whatever the shot
            // manager gave the shot.
            EDifficulty difficulty = CVolatileData.difficulty;
            Vector2 pos = enemy.position;
            Vector2 shoot = CVectorUtil.normalize(
                CPlayer.instance.position - pos, Vector2.UnitY,
                4.0f + (int)difficulty);
            CShot s = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy,
                difficulty.en() ? CStateStatic.orangeDuplex : CStateStatic.orangeBig, pos);
            s.velocity = shoot;
            CGame.se.play(EAudioIndex.tan00.getAsset());
        }
    }
}
