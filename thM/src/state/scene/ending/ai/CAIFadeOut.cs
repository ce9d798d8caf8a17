// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CAIFadeOut.cs]
// ============================================================================
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.scene.ending.ai
{
    /// <summary>
    ///     会話フェードアウト。
    /// </summary>
    internal sealed class CAIFadeOut :
        CState<CEntity, CAITalkProgress>
    {
        /// <summary>
        ///     [次話へ...] フェードアウト。
        /// </summary>
        public static readonly IState<CEntity, CAITalkProgress> instance =
            new CAIFadeOut();

        /// <summary>
        ///     シーン[次話へ...] フェードアウト。
        /// </summary>
        private CAIFadeOut()
        {
        }

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。(キャスト済み)
        /// </param>
        public override void setup(CEntity entity, CAITalkProgress privateMembers)
        {
            // The 600-frame fade counts from entry into this state.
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
        public override void update(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime)
        {
            int count = entity.counter;
            // The test uses > rather than >=, so frame 600 still updates once at full black before
            // the transition is requested.
            if (count > 600)
            {
                entity.nextState = CState.empty;
            }
            // Brightness falls from 1 to 0 on an out-circ curve, quickly at first and slowly near
            // the end. The clamp holds it at 0 past frame 600.
            float colVal = 1.0f - CInterpolate.amountOutCircClamp(count, 600);
            // The three-float Color constructor leaves alpha at full opacity, so only the
            // brightness changes.
            privateMembers.color = new Color(colVal, colVal, colVal);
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
        public override void draw(CEntity entity, CAITalkProgress privateMembers, GameTime gameTime)
        {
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
        public override void teardown(CEntity entity, CAITalkProgress privateMembers, IState nextState)
        {
        }
    }
}
