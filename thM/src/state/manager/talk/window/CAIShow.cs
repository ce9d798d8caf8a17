/*
 * Draws a fixed panel, cut from the frame texture, at a spot near the bottom of the play field,
 * and does nothing else. Setup, update and teardown are empty, so entering or leaving this state
 * changes no entity or manager data, and draw queues the same sprite on every call. The texture,
 * sprite manager, layer depth and position are all read once, when the single shared instance is
 * built, so later changes to the frame or the field area are not picked up.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.manager.talk.window
{
    /// <summary>
    /// ç•¥å¼ç¿æ°æ¤ç¤ºç¶æã®å®è£æä¾ãã©ã¹ã§ãã
    /// </summary>
    internal sealed class CAIShow : CState<CEntity, CStateEventManager>
    {
        /// <summary>
        /// å¯ä¸ãªã¤ã³ã¹ã¿ã³ã¹ã§ãã
        /// </summary>
        public static readonly IState<CEntity, CStateEventManager> instance
            = new CAIShow();
        /// <summary>
        /// æ°æ¤ç©ºé ã®ä¸­å¤®ã®åº§æ¨ã§ãã
        /// </summary>
        public readonly Vector2 position;

        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿ ãæå®ã¾ãããæ°æ¤ãã¬ã¼ã ç®¡çã¯ã©ã¹ãã«åºã¥ãã¦åæåãã¾ãã
        /// </summary>
        private CAIShow()
        {
            // These values are read when the static instance is created, so the content, the
            // sprite manager and the frame must already be set up the first time this type is
            // used.
            window = CONTENT.texFrame;
            sprite = CGame.sprite;
            layer = ELayer.window.getLayer();
            Vector2 sidePos = CFrame.instance.centerV2;
            sidePos.X += 3;
            // X stays 3 to the right of the frame center, while Y is replaced by a value 56 above
            // the bottom of the field area.
            sidePos.Y = CFrame.instance.fieldArea.Bottom - 56;
            position = sidePos;
        }
        /// <summary>
        /// ç»åãèªã¿ãã¾ããã
        /// </summary>
        private readonly Texture2D window;
        /// <summary>
        /// æç»ç®¡çã¯ã©ã¹ãè¿ãã¾ãã
        /// </summary>
        private readonly CSpriteManager sprite;
        /// <summary>
        /// æç»ã¬ã¤ã¤ã¼ã®å¥¥è¡ãã§ãã
        /// <para>æç¢ºã«ND2Dã®ä»æ§ãåæãã¾ã§ããã¯ãã¿ç¨ãã¾ãã</para>
        /// </summary>
        private readonly float layer;
        /// <summary>
        /// ç¶æãåæåãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        public override void setup(CEntity entity, CStateEventManager privateMembers)
        {
        }
        /// <summary>
        /// å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ãæ´æ°ãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="gameTime">ã²ã¼ã æéã®ã¹ããããã¨ã«æ´æ°ããç¶æ³ã§ãã</param>
        public override void update(CEntity entity, CStateEventManager privateMembers, GameTime gameTime)
        {
        }
        /// <summary>
        /// å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ãæç»ãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="gameTime">ã²ã¼ã æéã®ã¹ããããã¨ã«æ´æ°ããç¶æ³ã§ãã</param>
        public override void draw(
            CEntity entity,
            CStateEventManager privateMembers,
            GameTime gameTime)
        {
            // The 598 by 104 source region, scaled by 0.625, gives a 373.75 by 65 panel. Both
            // alignments are CENTER, so the panel is centered on position and reaches 32.5 above
            // and below it.
            sprite.add(
                window, position, EAlign.CENTER, EAlign.CENTER,
                new Rectangle(0, 874, 598, 104), Color.White, 0,
                new Vector2(0.625f), SpriteEffects.None, layer,
                SpriteBlendMode.AlphaBlend);
        }
        /// <summary>
        /// ç¶æãçµäºãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="nextState">æ¬¡ã«é·ç§»ããç¶æã§ãã</param>
        public override void teardown(CEntity entity, CStateEventManager privateMembers, IState nextState)
        {
        }
    }
}
