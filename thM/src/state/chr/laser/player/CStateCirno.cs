/*
 * A player bomb laser state scripted by the laser's frame counter. At counters 0, 30, 60 and 90 it
 * starts a 30-frame Hermite move to a random point 80 pixels from the player. At 120 it moves back
 * to the player's position plus homePosition. At 150 it fires two lasers, spawns a large
 * explosion, plays a sound and kills itself. Each move passes its old end tangent on as the next
 * start tangent. setup turns off both off-screen killing and automatic disposal of the move AI
 * before CStateBombBase's setup runs.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.ai;
using Microsoft.Xna.Framework;
using CG = brarozo.thM.core.CGame;
using CP = brarozo.thM.entity.game.flyweight.chr.CPlayer;

namespace brarozo.thM.state.chr.laser.player
{
    /// <summary>
    /// プレイヤーのボムレーザーを制御する状態です。
    /// </summary>
    internal sealed class CStateCirno : CStateBombBase
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private CStateCirno()
        {
        }

        #endregion

        #region 定数

        /// <summary>ボムレーザー存続時間 (フレーム単位)</summary>
        public const int EXPIRES = 180;
        /// <summary>キーフレーム間隔 (フレーム単位)。</summary>
        private const int KEYFRAME = 30;
        /// <summary>ボムレーザー回転半径 (ピクセル単位)。</summary>
        private const float RADIUS = 80f;
        #endregion

        #region 変数および実体・プロパティ

        /// <summary>乱数の方向。</summary>
        private static float randomRadian
        {
            get
            {
                // Each read draws a fresh angle, so two reads in one expression give two
                // independent directions.
                return CStaticRandom.random.nextFloat() * MathHelper.TwoPi;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CLaser entity, object privateMembers)
        {
            // Off-screen killing is disabled because the laser follows the player and may leave
            // the screen during its moves.
            entity.overAndKill = false;
            // Without autoDispose the move AI stays attached between legs, letting update start
            // the next leg on the same AI.
            entity.aiMove.autoDispose = false;
            base.setup(entity, privateMembers);
        }

        /// <summary>
		/// 自レーザーを周回させるAI。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void update(CLaser entity, object privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            switch(counter)
            {
                // Frames 0, 30, 60 and 90 each start a new orbit leg; a leg lasts KEYFRAME frames,
                // so each one ends as the next begins.
                case 0:
                case KEYFRAME:
                case KEYFRAME * 2:
                case KEYFRAME * 3:
                    move1(entity);
                    break;
                // Frame 120 starts the return leg, which ends at frame 150.
                case KEYFRAME * 4:
                    move2(entity);
                    break;
                // Firing happens at frame 150; EXPIRES is not checked in this method.
                case KEYFRAME * 5:
                    laser(entity);
                    entity.kill();
                    break;
            }
            // base.update runs every frame, including the frame that kills the laser.
            base.update(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// AI移動パターン1。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        private void move1(CLaser entity)
        {
            CMoveAI ai = entity.aiMove;
            // The new leg's start tangent is the previous leg's end tangent, so the curve has no
            // corner at the keyframe. On the first leg this is whatever tangent2 the move AI
            // already held.
            ai.tangent1 = ai.tangent2;
            ai.tangent2 = CVectorUtil.createVector2(300f, randomRadian);
            // The target is taken from the player's position when the leg starts; the player can
            // move during the 30 frames.
            ai.start(CStateMoveHermite.instance, CP.instance.position +
                CVectorUtil.createVector2(RADIUS, randomRadian), KEYFRAME);
        }

        /// <summary>
        /// AI戻り。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        private void move2(CLaser entity)
        {
            CMoveAI ai = entity.aiMove;
            ai.tangent1 = ai.tangent2;
            ai.tangent2 = CVectorUtil.createVector2(300f, randomRadian);
            // The return target is the player's current position offset by the laser's
            // homePosition.
            ai.start(CStateMoveHermite.instance, CP.instance.position +
                entity.homePosition, KEYFRAME);
        }

        /// <summary>
        /// レーザーを2本発射します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        private void laser(CLaser entity)
        {
            Vector2 pos = entity.position;
            // The aim direction runs from the laser toward the player.
            Vector2 velocity = (CP.instance.position - pos).normalize(
                Vector2.UnitY, 12f);
            // The loop runs twice, with i = 1 and then i = 0.
            for(int i = 2; --i >= 0; )
            {
                CLaser laser = CLaserManager.player.create(
                    CStateBombBase.bombBasic, CStateGraphics.indigoBig,
                    entity.position, new Vector2(16f, 0f));
                laser.teeth = 6f;
                laser.scaleDelta = new Vector2(0f, 16f);
                laser.scaleThreshold = 65535;
                // Both lasers use the aimed velocity rotated by 0.2 radians. The i == 0 laser's
                // velocity is negated, so the pair fly in opposite directions.
                laser.velocity = Vector2.Transform(velocity, rotate) * (
                    i == 0 ? -1 : 1);
            }
            CGizmoManager.instance.create(chr.gizmo.CStateExplode.large, entity.position);
            CG.se.play(EAudioIndexExtension.getAsset(EAudioIndex.lazer00));
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static new readonly IState<CLaser, object> instance = new CStateCirno();

        /// <summary>
        /// A fixed rotation of 0.2 radians about Z, applied to both lasers' velocities.
        /// </summary>
        private static readonly Quaternion rotate =
            Quaternion.CreateFromAxisAngle(Vector3.UnitZ, .2f);

        #endregion
    }
}
