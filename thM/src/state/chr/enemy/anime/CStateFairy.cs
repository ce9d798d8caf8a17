/*
 * Sets up the look, hit size and kill reward of a family of small enemies, using forty shared
 * static state objects: five groups (A to E) in eight colours, each fixing a texture, an animation
 * set, a hit radius and a score multiplier. One instance serves every enemy given it, so the
 * instance keeps only this read-only configuration, and all per-enemy values are written into the
 * CEnemy passed to each call. setup copies the hit sizes and sprite settings into the enemy and
 * starts the idle loop. update switches between the idle, left and right animation loops as the
 * horizontal speed crosses ±0.1. teardown adds score and plays a sound only when the enemy leaves
 * the state with no life left, and draw does nothing.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.anime
{
    /// <summary>
    /// [小魔物]妖精
    /// </summary>
    internal sealed class CStateFairy
        : CState<CEntity, CEnemy>
    {
        #region 静的メンバ

        /// <summary>
        /// 小魔物の当たり判定
        /// </summary>
        public const float HITAREA_S = 20.0f;

        /// <summary>
        /// 中魔物の当たり判定
        /// </summary>
        public const float HITAREA_M = 28.0f;

        /// <summary>
        /// 大魔物の当たり判定
        /// </summary>
        public const float HITAREA_L = 36.0f;

        /// <summary>
        /// 小魔物の得点倍率
        /// </summary>
        private const ushort SCORE_BASE_S = 10;

        /// <summary>
        /// 中魔物の得点倍率
        /// </summary>
        private const ushort SCORE_BASE_M = SCORE_BASE_S * 5;

        /// <summary>
        /// 大魔物の得点倍率
        /// </summary>
        private const ushort SCORE_BASE_L = SCORE_BASE_S * 10;

        /// <summary>
        /// レイヤ
        /// </summary>
        private static readonly float layer =
            ELayer.enemy.getLayer();

        #region 魔物NA

        /// <summary>
        /// 白魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> whiteNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyAWhite,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 黒魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blackNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyABlack,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 青魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blueNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyABlue,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 赤魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> redNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyARed,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 紫魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> purpleNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyAPurple,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 緑魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> greenNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyAGreen,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 黄魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> yellowNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyAYellow,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 橙魔物NA
        /// </summary>
        public static readonly IState<CEntity, CEnemy> orangeNA =
            new CStateFairy(
                CONTENT.texDotEnemyFairyAOrange,
                CONTENT.asiZakoFairyA,
                HITAREA_M,
                SCORE_BASE_S);

        #endregion

        #region 魔物NB

        /// <summary>
        /// 白魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> whiteNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBWhite,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 黒魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blackNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBBlack,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 青魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blueNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBBlue,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 赤魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> redNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBRed,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 紫魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> purpleNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBPurple,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 緑魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> greenNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBGreen,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 黄魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> yellowNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBYellow,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);
        /// <summary>
        /// 橙魔物NB
        /// </summary>
        public static readonly IState<CEntity, CEnemy> orangeNB =
            new CStateFairy(
                CONTENT.texDotEnemyFairyBOrange,
                CONTENT.asiZakoFairyB,
                HITAREA_M,
                SCORE_BASE_S);

        #endregion

        #region 魔物NC

        /// <summary>
        /// 白魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> whiteNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCWhite,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 黒魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blackNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCBlack,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 青魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blueNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCBlue,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 赤魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> redNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCRed,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 紫魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> purpleNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCPurple,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 緑魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> greenNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCGreen,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 黄魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> yellowNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCYellow,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);
        /// <summary>
        /// 橙魔物NC
        /// </summary>
        public static readonly IState<CEntity, CEnemy> orangeNC =
            new CStateFairy(
                CONTENT.texDotEnemyFairyCOrange,
                CONTENT.asiZakoFairyC,
                HITAREA_M,
                SCORE_BASE_M);

        #endregion

        #region 魔物ND

        /// <summary>
        /// 白魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> whiteND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDWhite,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 黒魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blackND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDBlack,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 青魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blueND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDBlue,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 赤魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> redND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDRed,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 紫魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> purpleND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDPurple,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 緑魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> greenND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDGreen,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 黄魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> yellowND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDYellow,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 橙魔物ND
        /// </summary>
        public static readonly IState<CEntity, CEnemy> orangeND =
            new CStateFairy(
                CONTENT.texDotEnemyFairyDOrange,
                CONTENT.asiZakoFairyD,
                HITAREA_L,
                SCORE_BASE_L);

        #endregion

        #region 魔物NE

        /// <summary>
        /// 白魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> whiteNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEWhite,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 黒魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blackNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEBlack,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 青魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> blueNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEBlue,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 赤魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> redNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyERed,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 紫魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> purpleNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEPurple,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 緑魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> greenNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEGreen,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 黄魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> yellowNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEYellow,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);
        /// <summary>
        /// 橙魔物NE
        /// </summary>
        public static readonly IState<CEntity, CEnemy> orangeNE =
            new CStateFairy(
                CONTENT.texDotEnemyFairyEOrange,
                CONTENT.asiZakoFairyE,
                HITAREA_L,
                SCORE_BASE_L);

        #endregion

        #endregion

        /// <summary>
        /// テクスチャ
        /// </summary>
        private readonly CCache<Texture2D> texture;

        /// <summary>
        /// アニメーションデータ
        /// </summary>
        private readonly CCache<CAnimationSpriteData> animationData;

        /// <summary>
        /// 当たり判定
        /// </summary>
        private readonly float hitArea;

        /// <summary>
        /// 得点倍率
        /// </summary>
        private readonly int scoreBase;

        /// <summary>
        /// コンストラクタを初期化し、このクラスの仕様を決定します。
        /// </summary>
        /// <param name="texture">テクスチャ</param>
        /// <param name="animationData">アニメーションデータ</param>
        /// <param name="hitArea">当たり判定</param>
        /// <param name="scoreBase">得点倍率</param>
        private CStateFairy(
            CCache<Texture2D> texture, CCache<CAnimationSpriteData> animationData,
            float hitArea, int scoreBase)
        {
            // Every field is readonly and set once here, and the constructor is private, so the
            // static instances above are the only ones; nothing per enemy is kept on the instance.
            this.texture = texture;
            this.animationData = animationData;
            // Groups A to C pass 28 and groups D and E pass 36; setup copies this value into
            // CEnemy.hitArea and derives hitAreaB from it.
            this.hitArea = hitArea;
            // scoreBase is 10 for groups A and B, 50 for C (10 × 5) and 100 for D and E (10 × 10);
            // teardown multiplies it by the current point value.
            this.scoreBase = scoreBase;
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        public override void setup(CEntity entity, CEnemy privateMembers)
        {
            // The hit sizes are written into the enemy on every entry, so an enemy moved from one
            // instance to another picks up the new size; hitAreaB is always half of hitArea, for
            // example 28 gives 14 and 36 gives 18.
            privateMembers.hitArea = hitArea;
            privateMembers.hitAreaB = hitArea * 0.5f;
            // The sprite belongs to this enemy, so the texture, layer and data set below change
            // only this enemy's drawing even though the state object is shared.
            CAnimationSprite sp = privateMembers.animationSprite;
            sp.texture = texture;
            // The draw layer is the common enemy layer plus the enemy's own layerGap, so each
            // enemy can sit at its own depth offset; a gap of 0 leaves it on the plain enemy
            // layer.
            sp.layer = layer + privateMembers.layerGap;
            // The animation data is set before gotoAndPlay so that the loop0 request below refers
            // to this instance's animation set and not to whatever the sprite held before.
            sp.setData(animationData);
            // Every enemy starts in loop0, the same loop that update goes back to when the
            // horizontal speed falls below 0.1.
            sp.gotoAndPlay(EAction.loop0);
        }

        /// <summary>
        /// ゲームの状態を更新します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void update(
            CEntity entity, CEnemy privateMembers, GameTime gameTime)
        {
            // Only the horizontal component is compared, so vertical movement never changes the
            // animation.
            float prev = privateMembers.previousVelocity.X;
            float active = privateMembers.velocity.X;
            // The whole check is skipped when the X speed equals its previous value exactly, so a
            // steady speed keeps whatever loop is already playing.
            if (active != prev)
            {
                CAnimationSprite sp = privateMembers.animationSprite;
                // Moving left faster than 0.1 selects loop2, drawn mirrored.
                if (active < -0.1f)
                {
                    // The left loop is restarted only when the enemy was not already moving left
                    // (prev at or above -0.1) or the sprite's index is 1; for example prev 0 to
                    // active -2 restarts it, while -2 to -1.5 leaves the loop running where it is.
                    if (prev >= -0.1f || sp.index == 1)
                    {
                        sp.gotoAndPlay(EAction.loop2);
                        // The flip is set together with loop2, and the other two branches clear
                        // it, so the mirror stays tied to the left-moving loop only.
                        sp.effect = SpriteEffects.FlipHorizontally;
                    }
                }
                // The right-hand test does not depend on the left one; a direct reversal such as
                // prev -2 to active 2 fails the left test, passes this one because prev is at or
                // below 0.1, and switches straight to loop3.
                if (active > 0.1f)
                {
                    // This follows the left-hand rule: an enemy already moving right keeps its
                    // running loop unless the sprite's index is 1.
                    if (prev <= 0.1f || sp.index == 1)
                    {
                        sp.gotoAndPlay(EAction.loop3);
                        sp.effect = SpriteEffects.None;
                    }
                }
                // Going back to idle needs both a near-zero speed now and a clear speed before,
                // for example prev -1.5 to active 0 plays loop0. A magnitude of exactly 0.1, now
                // or before, fails the strict comparisons on every branch, so no branch changes
                // the loop in that case.
                if (Math.Abs(active) < 0.1f
                    && Math.Abs(prev) > 0.1f)
                {
                    sp.gotoAndPlay(EAction.loop0);
                    // Idle is always drawn unflipped, whichever way the enemy was moving last.
                    sp.effect = SpriteEffects.None;
                }
            }
        }

        /// <summary>
        /// ゲームの状態を描画します。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="gameTime">ゲーム時間</param>
        public override void draw(
            CEntity entity, CEnemy privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 次の状態への遷移が確定した直後に一度だけ呼ばれます。
        /// </summary>
        /// <param name="entity">この状態の主体となるオブジェクトの基底クラス</param>
        /// <param name="privateMembers">個別状態クラスの利用するデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(
            CEntity entity, CEnemy privateMembers, IState nextState)
        {
            // teardown runs on every transition out of this state, but the reward is paid only
            // when life is at or below zero, so an enemy that leaves the state for any other
            // reason gives nothing.
            if (privateMembers.life <= 0)
            {
                // Score is scoreBase × max(point, 1) × 0.1, truncated to an integer and then
                // multiplied by 10, so every award is a multiple of 10 and point values under 1
                // count as 1. Example: scoreBase 10 with point 3.5 gives 35 × 0.1 = 3.5, truncated
                // to 3, so 30 is added; scoreBase 100 with point 0.4 counts point as 1 and adds
                // 100.
                CVolatileData.score += (int)(
                    scoreBase
                        * MathHelper.Max(CVolatileData.point, 1.0f)
                        * 0.1) * 10;
                // The sound plays only on this kill path, after the score has been added.
                CGame.se.play(EAudioIndex.enep00.getAsset());
            }
        }
    }
}
