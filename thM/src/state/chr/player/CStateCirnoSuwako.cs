/*
 * Defines the Cirno and Suwako player type. Cirno's sprite and shot AI are used for fast movement,
 * Suwako's for slow movement, and both share a common animation set. Setup assigns both shot
 * states, speeds of 6.0 and 3.5, and hit area 16 before calling base setup, so whatever the base
 * does on setup runs with these values.
 */
using brarozo.nineball.data.content;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.core.content;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.player.ai.shot.cirno;
using brarozo.thM.state.chr.player.ai.shot.suwako;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.player
{
    /// <summary>
    /// チルノ＆諏訪子による人間の試験的な状態クラスです。
    /// </summary>
    internal sealed class CStateCirnoSuwako
        : CStatePlayerBase
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly CStatePlayerBase instance = new CStateCirnoSuwako();

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.player.CStateCirnoSuwako" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CStateCirnoSuwako()
        {
        }

        //overridable
        protected override Texture2D textureFast
        {
            get { return CONTENT.texDotPlayerCirno; }
        }

        //overridable
        protected override Texture2D textureSlow
        {
            get { return CONTENT.texDotPlayerSuwako; }
        }

        //overridable
        protected override CAnimationSpriteData animationData
        {
            get { return CONTENT.asiPlayerCommon; }
        }

        //overridable
        protected override EPlayer type
        {
            get { return EPlayer.cirnoSuwako; }
        }

        //overridable
        public override void setup(CPlayer entity, object privateMembers)
        {
            // Fast mode uses Cirno's shot AI and slow mode uses Suwako's, matching the fast and
            // slow textures above.
            entity.fastShotState = CShotAICirno.instance;
            entity.slowShotState = CShotAISuwako.instance;
            // The fast speed is about 1.7 times the slow speed (6.0 against 3.5).
            entity.baseSpeedFast = 6.0f;
            entity.baseSpeedSlow = 3.5f;
            entity.hitArea = 16;
            base.setup(entity, privateMembers);
        }
    }
}
