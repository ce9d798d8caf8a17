using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.scene.tobecontinued
{
    /// <summary>
    ///     [TO BE CONTINUED...] フォーカスイン。
    /// </summary>
    internal sealed class CAIFadeIn :
        CState<CEntity, CSceneToBeContinued>
    {
        /// <summary>
        ///     アルファ値テーブル。
        /// </summary>
        private readonly float[] alpha = new float[EXPIRES + 1];

        /// <summary>
        ///     [TO BE CONTINUED...] フォーカスイン。
        /// </summary>
        public static readonly IState<CEntity, CSceneToBeContinued> instance =
            new CAIFadeIn();

        /// <summary>
        ///     有効期限 [frame]
        /// </summary>
        private const int EXPIRES = 40;

        /// <summary>
        ///     シーン[TO BE CONTINUED...] フォーカスイン。
        /// </summary>
        private CAIFadeIn()
        {
            // The pre-decrement fills indices EXPIRES - 1 down to 0. Index EXPIRES is set
            // separately below.
            int i = EXPIRES;
            while (0 <= --i)
            {
                // The unclamped curve is used here. Inputs stay within 0..EXPIRES - 1.
                alpha[i] = CInterpolate.amountInCirc(i, EXPIRES);
            }
            // The last entry is forced to exactly 1.0, so the fade always ends fully opaque.
            alpha[EXPIRES] = 1.0f;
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
        public override void setup(CEntity entity, CSceneToBeContinued privateMembers)
        {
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
        public override void update(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
        {
            // counter indexes the table directly, so it must stay within 0..EXPIRES.
            int index = entity.counter;
            privateMembers.alpha = alpha[index];
            // On frame EXPIRES, alpha 1.0 is applied first and then the transition is requested.
            if (index >= EXPIRES)
            {
                entity.nextState = CAIDecay.instance;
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
        public override void draw(CEntity entity, CSceneToBeContinued privateMembers, GameTime gameTime)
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
        public override void teardown(CEntity entity, CSceneToBeContinued privateMembers, IState nextState)
        {
        }
    }
}
