/*
 * Eases two cut-in layers into place over LIMIT frames, then hands off to CStateCutInHold. setup
 * doubles the scale and resets the entity counter. Each update turns the counter into one easing
 * amount. It writes the layers' alpha and positions from that amount into the CStateCutIn members
 * passed in. draw and teardown do nothing in this state.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.gizmo.cutin
{
    /// <summary>
    /// カットインその1。
    /// </summary>
    sealed class CStateCutInSlide : CState<CEntity, CStateCutIn>
    {
        /// <summary>
        /// Length of the slide in counter ticks. The switch to the hold state happens on the same
        /// update in which the counter reaches 8.
        /// </summary>
        public const int LIMIT = 8;
        public static readonly IState<CEntity, CStateCutIn>
            instance = new CStateCutInSlide();
        /// <summary>
        /// Holds the horizontal paths, indexed by privateMembers.direction. Index 0 moves x from
        /// 448 to 224 and index 1 from -64 to 192, so at amount 0.5 they give 336 and 64. Any index
        /// other than 0 or 1 throws.
        /// </summary>
        private readonly Func<float, float>[] direction = {
            (a) => MathHelper.Lerp(448f, 224f, a),
            (a) => MathHelper.Lerp(-64f, 192f, a) };

        /// <summary>
        /// The constructor is private, so the static instance is the only object of this class.
        /// </summary>
        CStateCutInSlide() { }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CEntity entity, CStateCutIn privateMembers)
        {
            // Both axes start at scale 2 when the state is entered.
            privateMembers.scale = new Vector2(2f);
            // Starts the counter from zero, so the easing below is timed from entry into this
            // state.
            entity.resetCounter();
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, CStateCutIn privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            // Every value below is driven by this single amount, so all of them move in step.
            float amount = CInterpolate.amountOutQuadClamp(counter, LIMIT);
            privateMembers.alpha[0] = amount;
            // The second layer's alpha follows the same curve but reaches only 0.2 where the first
            // reaches 1.
            privateMembers.alpha[1] = MathHelper.Lerp(0f, 0.2f, amount);
            // Only x moves for the first layer; y stays at 480.
            privateMembers.position[0] = new Vector2(direction[privateMembers.direction](amount), 480f);
            // The second layer stays at x 240 and slides up from y 320 to -128.
            privateMembers.position[1] = new Vector2(240, MathHelper.Lerp(320, -128, amount));
            // The values written above this frame are the last ones the slide sets before the hold
            // state takes over.
            if (counter >= LIMIT)
                entity.nextState = CStateCutInHold.instance;
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CEntity entity, CStateCutIn privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CEntity entity, CStateCutIn privateMembers, IState nextState)
        {
        }
    }
}
