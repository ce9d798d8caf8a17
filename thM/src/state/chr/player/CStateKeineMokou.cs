/*
 * A player character state for one selectable pair. It supplies the textures, animation data and
 * character type to CStatePlayerBase. In setup it installs CShotAIKeine as the fast shot and
 * CShotAIMokou as the slow shot, then sets movement speeds and hit area before the shared base
 * setup runs.
 */
using brarozo.nineball.data.content;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework.Graphics;
using CD = brarozo.thM.data.CONTENT;
using CSD = brarozo.thM.state.chr.player.ai.shot.keine.CShotAIKeine;
using CSKM = brarozo.thM.state.chr.player.ai.shot.mokou.CShotAIMokou;

namespace brarozo.thM.state.chr.player
{
    /// <summary>
    /// 「キーネ・ザ・ペトわん」「ミスティア・蓬莱」を操作する状態です。
    /// </summary>
    internal sealed class CStateKeineMokou : CStatePlayerBase
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private CStateKeineMokou()
        {
        }

        #endregion

        #region 定数

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>弱ショット時に使うテクスチャデータ。</summary>
        protected override Texture2D textureSlow
        {
            get
            {
                // The slow-mode texture is the Mokou texture, matching the slow shot AI installed
                // in setup.
                return CD.texDotPlayerMokou;
            }
        }

        /// <summary>アニメーションテクスチャデータ。</summary>
        protected override CAnimationSpriteData animationData
        {
            get
            {
                return CD.asiPlayerCommon;
            }
        }

        /// <summary>プレイヤーキャラタイプ。</summary>
        protected override EPlayer type
        {
            get
            {
                // Identifies this character to the code that reads type from CStatePlayerBase.
                return EPlayer.keineMokou;
            }
        }

        /// <summary>強ショット時に使うテクスチャデータ。</summary>
        protected override Texture2D textureFast
        {
            get
            {
                // The fast-mode texture is the Keine texture, matching the fast shot AI.
                return CD.texDotPlayerKeine;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CPlayer entity, object privateMembers)
        {
            // All of these are assigned before base.setup runs, so base.setup already sees this
            // character's values.
            entity.fastShotState = CSD.instance;
            entity.slowShotState = CSKM.instance;
            // The slow speed of 1.8 is a little under half the fast speed of 3.7.
            entity.baseSpeedFast = 3.7f;
            entity.baseSpeedSlow = 1.8f;
            entity.hitArea = 16f;
            base.setup(entity, privateMembers);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static readonly CStatePlayerBase instance = new CStateKeineMokou();

        #endregion
    }
}
