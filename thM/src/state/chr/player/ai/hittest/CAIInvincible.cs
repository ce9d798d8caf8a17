/*
 * A player hit-test AI state that keeps the player invincible. setup marks the player invincible
 * and immediately queues CAIDefault as the next state. update reasserts fine each frame, onHit
 * ignores hits, and teardown clears invincible and delayChangeState. draw adds a spinning,
 * additively blended seal sprite around the player whose scale falls as elapsed time grows against
 * the remaining delay.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.player.ai.hittest
{
    /// <summary>
    /// 無敵。
    /// </summary>
    internal sealed class CAIInvincible : CAIBase
    {
        /// <summary>コンストラクタのシングル版。</summary>
        private CAIInvincible()
        {
            // The texture and sprite manager are fetched once when the singleton is built.
            tex = CONTENT.texDotSealTHM;
            sprite = CGame.sprite;
        }
        private readonly Microsoft.Xna.Framework.Graphics.Texture2D tex;
        private readonly nineball.entity.graphics.CSpriteManager sprite;

        public override void setup(CEntity entity, CPlayer privateMembers)
        {
            privateMembers.invincible = true;
            // CAIDefault is queued on entry, so leaving this state is already arranged.
            // allowSameState is set alongside it.
            entity.nextState = CAIDefault.instance;
            entity.allowSameState = true;
        }

        public override void update(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
            // fine is set to true on every update for as long as this state is active.
            privateMembers.fine = true;
            base.update(entity, privateMembers, gameTime);
        }

        public override void draw(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
            // counter is the number of frames since entering this state. duration adds
            // delayChangeState to it, so the scale passed below is 1 minus the clamped linear
            // amount of counter against duration.
            int counter = entity.counter - entity.lastStateChangeCounter;
            float duration = counter + entity.delayChangeState;
            // The rotation is entity.counter in radians, so the seal turns one radian per frame.
            sprite.add(tex, privateMembers.position, EAlign.horizontalCenter,
                EAlign.verticalCenter, new Rectangle(300, 230, 150, 150),
                Color.White, entity.counter,
                new Vector2(1f - CInterpolate.amountLinearClamp(counter, duration)),
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
                ELayer.fieldAdd.getLayer(), Microsoft.Xna.Framework.Graphics.SpriteBlendMode.Additive);
        }

        public override void teardown(CEntity entity, CPlayer privateMembers,
            IState nextState)
        {
            // delayChangeState is cleared on exit so the next state does not inherit it, and
            // invincibility ends here rather than in update.
            entity.delayChangeState = 0;
            privateMembers.invincible = false;
        }

        /// <summary>
        /// 当たり判定時の動作を定義します。
        /// </summary>
        /// <param name="entity">実体。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <remarks>
        /// 何もしません。
        /// </remarks>
        protected override void onHit(CEntity entity, CPlayer privateMembers)
        {
        }

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CEntity, CPlayer> instance =
            new CAIInvincible();
    }
}
