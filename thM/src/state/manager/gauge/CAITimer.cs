// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CAITimer.cs]
// ============================================================================
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.manager.gauge
{
    /// <summary>
    ///     ゲージマネージャーAI・タイマー。
    /// </summary>
    internal sealed class CAITimer :
        CState<CEntity, CGauge>
    {
        /// <summary>
        ///     1秒カウント用変数。
        /// </summary>
        private int m_limit;

        /// <summary>
        ///     ゲージマネージャーAI・タイマー。
        /// </summary>
        private CAITimer()
        {
            // Runs once, when the static instance is created, so CGame.sprite, CONTENT.texTitle
            // and CFrame.instance must already be set up by then. The bar sits at (124, 14) from
            // the field area's top-left corner, and its layer is offset from the gauge layer by a
            // small constant.
            sprite = CGame.sprite;
            texture = CONTENT.texTitle;
            positionBar = new Vector2(
                CFrame.instance.fieldArea.Left + 124,
                CFrame.instance.fieldArea.Top + 14);
            layer = ELayer.gauge.getLayer() - .0000045454544f;
        }

        /// <summary>
        ///     ゲージマネージャーAI・タイマー。
        /// </summary>
        public static readonly IState<CEntity, CGauge> instance = new CAITimer();

        /// <summary>
        ///     バー位置。
        /// </summary>
        private readonly Vector2 positionBar;

        /// <summary>
        ///     描画レイヤー。
        /// </summary>
        private readonly float layer;

        /// <summary>
        ///     CSpriteManager。
        /// </summary>
        private readonly CSpriteManager sprite;

        /// <summary>
        ///     テクスチャ。
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        public override void setup(CEntity entity, CGauge privateMembers)
        {
            entity.resetCounter();
            // m_limit is the starting time in frames and is stored on the one shared instance. It
            // is fixed at setup, so the bar shows elapsed time against the starting duration while
            // timer counts down.
            m_limit = privateMembers.timer * FRAME_RATE;
        }

        /// <summary>
        ///     ステートを更新します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void update(CEntity entity, CGauge privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            // Fires whenever counter is a multiple of FRAME_RATE, once per second's worth of
            // frames, and each firing first takes one from timer. After that decrement, values 9
            // to 4 play timeout, values 3 to 0 play timeout02, and 10 or above play nothing. Going
            // from 0 to -1 clamps timer to 0, ends this state and forces the next phase.
            if ((counter % FRAME_RATE) == 0)
            {
                if (--privateMembers.timer < 10 && privateMembers.timer >= 4)
                {
                    CGame.se.play(EAudioIndex.timeout.getAsset());
                }
                else if (privateMembers.timer < 4 && privateMembers.timer >= 0)
                {
                    CGame.se.play(EAudioIndex.timeout02.getAsset());
                }
                else if (privateMembers.timer < 0)
                {
                    privateMembers.timer = 0;
                    entity.nextState = empty;
                    privateMembers.forceNextPhase();
                }
            }
            // Checked every frame: once the character has no life left, the timer stops without
            // forcing the next phase.
            if (privateMembers.character.life <= 0)
            {
                entity.nextState = empty;
            }
        }

        /// <summary>
        ///     ステートを描画します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void draw(CEntity entity, CGauge privateMembers, GameTime gameTime)
        {
            // The bar stays hidden for the first 80 frames, and its x-scale then shrinks linearly
            // from .625 to 0 as counter approaches m_limit. At full length the 440 by 10 source
            // region is drawn 275 by 6.25, and at counter = m_limit / 2 the x-scale is .3125.
            if (entity.counter > 80)
            {
                float rate = CInterpolate.amountLinearClamp(
                entity.counter,
                m_limit);
                sprite.add(
                    texture,
                    positionBar,
                    EAlign.topLeft,
                    EAlign.topLeft,
                    new Rectangle(0, 928, 440, 10),
                    Color.White,
                    0.0f,
                    new Vector2(MathHelper.Lerp(.625f, 0.0f, rate), .625f),
                    SpriteEffects.None,
                    layer,
                    SpriteBlendMode.AlphaBlend);
            }
        }

        /// <summary>
        ///     ステートの終了処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        /// <param name="nextState">
        ///     遷移先ステート。
        /// </param>
        public override void teardown(CEntity entity, CGauge privateMembers, IState nextState)
        {
        }
    }
}
