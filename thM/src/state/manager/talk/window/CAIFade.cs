/*
 * Fades the dialogue window frame in or out over INTERVAL frames. The two shared instances differ
 * only in their start and end alpha. setup zeroes the counter and draw blends the alpha from that
 * counter. Once the counter reaches INTERVAL, update moves fadein on to CAIShow, and moves fadeout
 * to the empty state while disposing the event manager.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager.talk;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.manager.talk.window
{
    /// <summary>
    /// 台詞ウィンドウをフェードさせる状態です。
    /// </summary>
    internal sealed class CAIFade : CState<CEntity, CStateEventManager>
    {
        /// <summary>
        /// フェードイン（終わると表示状態へ）。
        /// </summary>
        public static readonly IState<CEntity, CStateEventManager> fadein = new CAIFade(0, 255);

        /// <summary>
        /// フェードアウト（終わると空の状態へ）。
        /// </summary>
        public static readonly IState<CEntity, CStateEventManager> fadeout = new CAIFade(255, 0);

        /// <summary>
        /// フェード時間 [frame]
        /// </summary>
        private const int INTERVAL = 20;

        /// <summary>
        /// 開始時と終了時のアルファ値です。
        /// </summary>
        private readonly float startAlpha, endAlpha;

        /// <summary>
        /// 描画レイヤーです。
        /// </summary>
        private readonly float layer = ELayer.window.getLayer();

        /// <summary>
        /// 台詞ウィンドウをフェードさせる状態を初期化します。
        /// </summary>
        private CAIFade(float startAlpha, float endAlpha)
        {
            // Alpha is on the 0 to 255 scale: fadein runs from 0 to 255 and fadeout from 255 to 0.
            this.startAlpha = startAlpha;
            this.endAlpha = endAlpha;
        }

        /// <summary>
        /// 状態を初期化します。
        /// </summary>
        public override void setup(CEntity entity, CStateEventManager privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 期限が来たら次の状態へ移ります。
        /// </summary>
        public override void update(CEntity entity, CStateEventManager privateMembers, GameTime gameTime)
        {
            if (entity.counter >= INTERVAL)
            {
                // The successor is chosen by identity against the two static instances. Because
                // the constructor is private, this can only be one of those two.
                entity.nextState = this == fadein ? CAIShow.instance : CState.empty;
                // Only the fade-out ends the whole event sequence.
                if (this == fadeout) CEventManager.instance.Dispose();
            }
        }

        /// <summary>
        /// 台詞ウィンドウを半透明で描画します。
        /// </summary>
        public override void draw(CEntity entity, CStateEventManager privateMembers, GameTime gameTime)
        {
            // The interpolated value is cast to byte for the Color constructor. The window is
            // drawn at the position CAIShow holds, so it lines up with where the shown window
            // sits.
            byte alpha = (byte)CInterpolate.lerpClampLinear(startAlpha, endAlpha, entity.counter, INTERVAL);
            CGame.sprite.add(
                CONTENT.texFrame, ((CAIShow)CAIShow.instance).position, EAlign.CENTER, EAlign.CENTER,
                new Rectangle(0, 874, 598, 104), new Color((byte)255, (byte)255, (byte)255, alpha), 0,
                new Vector2(0.625f), SpriteEffects.None, layer, SpriteBlendMode.AlphaBlend);
        }
    }
}
