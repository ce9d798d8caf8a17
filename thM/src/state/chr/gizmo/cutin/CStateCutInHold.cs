/*
 * Holds a cut-in portrait that has already slid in, easing it a short way for LIMIT frames and
 * then handing the entity to CutInAnimation. setup zeroes the entity counter. Each update turns
 * that counter into a 0-to-1 amount that drives both stored positions, so the motion always starts
 * from the same spot.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.gizmo.cutin
{
    /// <summary>
    /// カットインその2。滑り込んだ立ち絵をゆっくり流しながら留めます。
    /// </summary>
    sealed class CStateCutInHold : CState<CEntity, CStateCutIn>
    {
        /// <summary>
        /// Hold length in frames. update divides the counter by it, so over 40 frames the amount
        /// goes from 0 to 1.
        /// </summary>
        public const int LIMIT = 40;
        public static readonly IState<CEntity, CStateCutIn>
            instance = new CStateCutInHold();
        /// <summary>
        /// Indexed by privateMembers.direction. Index 0 eases x from 224 to 192 and index 1 eases
        /// it back from 192 to 224; only these two indices exist.
        /// </summary>
        private readonly Func<float, float>[] direction = {
            (a) => MathHelper.Lerp(224f, 192f, a),
            (a) => MathHelper.Lerp(192f, 224f, a) };

        CStateCutInHold() { }

        /// <summary>
        /// 開始処理を行います。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。</param>
        public override void setup(CEntity entity, CStateCutIn privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 更新処理を行います。時間が来たら消去表現へ移ります。
        /// </summary>
        /// <param name="entity">操作するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, CStateCutIn privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            // Example: counter 20 gives amount 0.5, so position[0].x is 208 and position[1].y is
            // -160. Past 40, the clamp keeps the amount at 1.
            float amount = MathHelper.Clamp(counter / (float)LIMIT, 0f, 1f);
            privateMembers.position[0] = new Vector2(direction[privateMembers.direction](amount), 480f);
            privateMembers.position[1] = new Vector2(240, MathHelper.Lerp(-128, -192, amount));
            if (counter >= LIMIT)
                entity.nextState = CutInAnimation.instance;
        }
    }
}
