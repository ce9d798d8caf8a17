// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CStateSmoke.cs]
// ============================================================================
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.gizmo
{
    /// <summary>
    ///     通常キャラクタステートです。
    /// </summary>
    internal sealed class CStateSmoke :
        CState<CCharacter, object>
    {
        /// <summary>
        ///     キャラクタステート。
        /// </summary>
        public static readonly IState<CCharacter, object> instance = new CStateSmoke();

        /// <summary>
        ///     周期 [frame] もしくは [sec]
        /// </summary>
        public const float MAXFRAME = 0.02f;

        /// <summary>
        ///     CSpriteManager。
        /// </summary>
        private readonly CSpriteManager sprite;

        /// <summary>
        ///     テクスチャ。
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        /// Draw layer is read once here and shared by every smoke puff, because the state is a
        /// single shared instance.
        /// </summary>
        private readonly float layer;

        /// <summary>
        ///     キャラクタステート。
        /// </summary>
        private CStateSmoke()
        {
            // The constructor runs when the static instance is created, so CGame.sprite and the
            // texture must already be loaded the first time this class is touched.
            sprite = CGame.sprite;
            texture = CONTENT.texDotSealTiny;
            layer = ELayer.fieldAdd.getLayer();
        }

        /// <summary>
        ///     煙 エフェクトを作成します。
        /// </summary>
        /// <param name="position">
        ///     位置座標。
        /// </param>
        /// <returns>
        ///     生成されたオブジェクト。
        /// </returns>
        public static CCharacter create(Vector2 position)
        {
            // Defaults are white and 50 counts in delayChangeState.
            return create(position, Color.White, 50);
        }

        /// <summary>
        ///     煙 エフェクトを作成します。
        /// </summary>
        /// <param name="position">
        ///     位置座標。
        /// </param>
        /// <param name="color">
        ///     表示色。
        /// </param>
        /// <param name="expires">
        ///     消滅までの時間 [カウント]
        /// </param>
        /// <returns>
        ///     生成されたオブジェクト。
        /// </returns>
        public static CCharacter create(Vector2 position, Color color,
            int expires)
        {
            // The returned entity starts in this state. The rest of the block only sets values on
            // it.
            CCharacter result =
                CGizmoManager.instance.create(instance, position);
            result.commitNextState(true);
            result.nextState = CState.empty;
            // draw sizes the puff from this value and update disposes the entity once it reaches
            // 1, so an expires of 1 or less is removed on the first update.
            result.delayChangeState = expires;
            result.color = color;
            return result;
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
            // The counter is reset even though this state times itself by delayChangeState, not by
            // counter.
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
        public override void update(CCharacter entity, object privateMembers, GameTime gameTime)
        {
            // The threshold is 1 rather than 0 to match draw, where a value of 1 gives time 0.
            if (entity.delayChangeState <= 1)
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
        public override void draw(CCharacter entity, object privateMembers, GameTime gameTime)
        {
            // time is (delayChangeState - 1) * 0.02 with an upper cap of 1. The default 50 gives
            // 0.98, 26 gives 0.5 and 1 gives 0. Only values from 51 up reach the cap.
            float time = MathHelper.Min(1.0f, (entity.delayChangeState - 1) * MAXFRAME);
            // The eased amount is multiplied by 1.5, so 1.5 is the largest scale this puff can
            // draw at.
            float scale = CInterpolate.amountOutQuadClamp(time, 1.0f) * 1.5f;
            sprite.add(texture, entity.position, EAlign.center, EAlign.center,
                new Rectangle(50, 57, 46, 46),
                entity.color, 0.0f,
                new Vector2(scale), SpriteEffects.None,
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
