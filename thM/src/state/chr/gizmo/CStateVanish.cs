// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CStateVanish.cs]
// ============================================================================
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.gizmo
{
    /// <summary>
    ///     通常キャラクタステートです。
    /// </summary>
    internal sealed class CStateVanish :
        CState<CCharacter, object>
    {
        /// <summary>
        ///     キャラクタステート。
        /// </summary>
        public static readonly IState<CCharacter, object> instance = new CStateVanish();

        /// <summary>
        ///     周期 [frame]
        /// </summary>
        private const int INTERVAL = 30;

        /// <summary>
        ///     CSpriteManager。
        /// </summary>
        private readonly CSpriteManager sprite;

        /// <summary>
        ///     テクスチャ。
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        /// Draw layer is read once and shared by every vanishing entity using this single instance.
        /// </summary>
        private readonly float layer;

        /// <summary>
        ///     キャラクタステート。
        /// </summary>
        private CStateVanish()
        {
            // Runs during static initialisation of instance, so CGame.sprite and the texture must
            // exist before this class is first used.
            sprite = CGame.sprite;
            texture = CONTENT.texDotSealTiny;
            layer = ELayer.fieldAdd.getLayer();
        }

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        public override void setup(CCharacter entity, object privateMembers)
        {
            // The counter must start at 0 because both the 30-frame lifetime and the shrink are
            // measured from it.
            entity.resetCounter();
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
        public override void update(CCharacter entity, object privateMembers,
            GameTime gameTime)
        {
            // The comparison is strictly greater, so the frame at counter 30 is still drawn and
            // disposal first happens at 31.
            if (entity.counter > INTERVAL)
            {
                entity.Dispose();
            }
        }

        /// <summary>
        ///     ステートを描画します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void draw(CCharacter entity, object privateMembers,
            GameTime gameTime)
        {
            // Rotation grows by 0.01 rad per count, reaching 0.3 rad at 30. Scale is 1 minus the
            // eased fraction of counter over INTERVAL, so it shrinks from 1 toward 0 over 30
            // counts.
            sprite.add(texture, entity.position, EAlign.center, EAlign.center,
                new Rectangle(0, 56, 48, 48), Color.White,
                entity.counter * .01f,
                new Vector2(1.0f - CInterpolate.amountOutQuadClamp(
                entity.counter, INTERVAL)), SpriteEffects.None,
                layer, SpriteBlendMode.Additive);
        }

        /// <summary>
        ///     ステートの終了処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="nextState">
        ///     遷移先ステート。
        /// </param>
        public override void teardown(CCharacter entity, object privateMembers,
            IState nextState)
        {
        }
    }
}
