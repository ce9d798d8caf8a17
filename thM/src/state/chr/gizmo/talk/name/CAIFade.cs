// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CAIFade.cs]
// ============================================================================
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.gizmo.talk.name
{
    /// <summary>
    ///     フェードAI。
    /// </summary>
    internal sealed class CAIFade :
        CState<CVariableOwner, object>
    {
        /// <summary>
        ///     [キャラ名] フェードイン。
        /// </summary>
        public static readonly IState<CVariableOwner, object> fadein =
            new CAIFade(0, CInterpolate.amountOutCircClamp);

        /// <summary>
        ///     [キャラ名] フェードアウト。
        /// </summary>
        public static readonly IState<CVariableOwner, object> fadeout =
            new CAIFade(255, CInterpolate.amountInQuadClamp);

        /// <summary>
        ///     有効期限 [frame]
        /// </summary>
        private const int EXPIRES = 40;

        /// <summary>
        ///     速度リスト。
        /// </summary>
        private float[] speedList;

        /// <summary>
        ///     アルファ値リスト。
        /// </summary>
        private byte[] alphaList;

        /// <summary>
        ///     フェードAI。
        /// </summary>
        /// <param name="startAlpha">
        ///     開始時点のアルファ値。
        /// </param>
        /// <param name="getAmount">
        ///     アルファ値の取得方法。
        /// </param>
        private CAIFade(byte startAlpha, Func<float, float, float> getAmount)
        {
            // Both tables hold EXPIRES + 1 entries so that frame EXPIRES, where update triggers
            // the transition, still has a valid entry. They are built once here and shared by
            // every entity that uses this state.
            float[] speedList = new float[EXPIRES + 1];
            byte[] alphaList = new byte[EXPIRES + 1];
            float position = 0.0f;
            for (int i = 0; i <= EXPIRES; i++)
            {
                // amount runs from getAmount(0, EXPIRES) to getAmount(EXPIRES, EXPIRES) and sets
                // how far along the fade each frame is.
                float amount = getAmount((float)i, EXPIRES);
                // The name travels 64 units in total. nextPos is where it should be at frame i.
                float nextPos = MathHelper.Lerp(0.0f, 64.0f, amount);
                // Only the per-frame step is stored, because update applies it as a velocity. The
                // steps add up to nextPos at the last frame.
                speedList[i] = nextPos - position;
                // Alpha runs from startAlpha to 255 - startAlpha. That is 0 to 255 for fadein and
                // 255 to 0 for fadeout. The cast truncates the fraction.
                alphaList[i] = (byte)MathHelper.Lerp(
                    (float)startAlpha, (float)(255 - startAlpha), amount);
                position = nextPos;
            }
            this.speedList = speedList;
            this.alphaList = alphaList;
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
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CCharacter gizmo = (CCharacter)entity.owner;
            float side = gizmo.values[4];
            // Reference check against the shared instance. Only fadein places the name. fadeout
            // keeps wherever the name already is.
            if ((object)this == fadein)
            {
                // side is read from values[4] and scales the 96-unit offset from the frame centre,
                // so its sign picks the side.
                gizmo.position = new Vector2(
                    CFrame.instance.centerV2.X + 96.0f * side, 376.0f);
            }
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
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            CCharacter gizmo = (CCharacter)entity.owner;
            // counter indexes the tables directly, so it must stay within 0..EXPIRES.
            gizmo.velocity = new Vector2(speedList[counter], 0);
            gizmo.color.A = alphaList[counter];
            // The nextState check stops an already requested transition from being overwritten.
            if (counter >= EXPIRES && entity.nextState == null)
            {
                if ((object)this == fadein)
                {
                    entity.nextState = CAIDecay.instance;
                }
                else
                {
                    // A finished fadeout has no next state. The gizmo is disposed instead.
                    gizmo.Dispose();
                }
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
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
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
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
        }
    }
}
