/*
 * A font state that fades text alpha through three chained singletons. attack rises from 0 to 255
 * over 60 frames, decay holds 255 for 240 frames, and sustain falls from 255 to 0 over 60 frames.
 * After sustain the text is cleared and the font disposed. Each instance runs the default font
 * state first and then sets alpha from its fader, using the frames since the last state change.
 * Only attack is public, so callers start the chain there. update picks the next link by comparing
 * currentState against the singletons.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Func = System.Func<int, int, float>;

namespace brarozo.thM.state.font
{
    /// <summary>
    /// 文字の色をフェードさせる状態です。
    /// </summary>
    internal sealed class CStateFade : CState<CFont, object>
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        /// <param name="limit">この状態を続けるフレーム数。</param>
        /// <param name="fader">色を決めるロジック。</param>
        private CStateFade(int limit, Func fader)
        {
            this.limit = limit;
            this.fader = fader;
        }

        #endregion

        #region 定数

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>使用する実装。</summary>
        private readonly IState<CFont, object> adaptee = nineball.state.fonts.CStateDefault.instance;
        /// <summary>描画限界カウンタ。</summary>
        private readonly int limit;
        /// <summary>色を決めるロジック。</summary>
        private readonly Func fader;

        #endregion

        #region メソッド

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CFont entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
		/// 自フォントの描画情報を算出します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        /// <remarks>
        /// フレーム飛ばしが有効になった場合もこちらだけ毎フレーム処理します。
        /// </remarks>
        public override void update(CFont entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
        {
            // The default font update runs first; the alpha assignment below comes after it.
            adaptee.update(entity, privateMembers, gameTime);
            // Frames spent in the current link, independent of the font's total counter.
            int counter = entity.counter - entity.lastStateChangeCounter;
            // fader receives the elapsed frames and this link's limit. For sustain at frame 30 of
            // 60, it interpolates between 255 and 0 with an out-quad curve.
            entity.colorAlpha = fader(counter, limit);
            // The check repeats on every frame once the limit is reached, assigning the same next
            // state until the transition takes effect.
            if(counter >= limit)
            {
                IState next = entity.currentState;
                // attack leads to decay and decay leads to sustain. Any other current state,
                // sustain included, ends the text.
                if(next == attack)
                {
                    entity.nextState = decay;
                }
                else if(next == decay)
                {
                    entity.nextState = sustain;
                }
                else
                {
                    // The text is emptied before Dispose.
                    entity.text = string.Empty;
                    entity.Dispose();
                }
            }
        }

        /// <summary>
        /// 描画命令を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void draw(CFont entity, object privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 自テクスチャの次に遷移するテクスチャの次の初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CFont entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// フェードインする状態の唯一の実体。
        /// </summary>
        public static readonly CStateFade attack = new CStateFade(60, (c, l) =>
            CInterpolate.lerpClampInQuad(0f, 255f, c, l)
        );

        /// <summary>
        /// 表示を保持する状態の唯一の実体。
        /// </summary>
        private static readonly CStateFade decay = new CStateFade(240, (c, l) => 255f);

        /// <summary>
        /// フェードアウトする状態の唯一の実体。
        /// </summary>
        private static readonly CStateFade sustain = new CStateFade(60, (c, l) =>
           CInterpolate.lerpClampOutQuad(255f, 0f, c, l)
        );

        #endregion
    }
}
