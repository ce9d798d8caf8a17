/*
 * Player bomb laser state in four preset sizes that grows over its lifetime and then fires off.
 * Its Y scale eases from 1 to the preset over EXPIRES (150) counts. Until count 104 it stays
 * pinned to the player while its X scale widens; at 104 it plays a sound and its velocity is
 * multiplied by 100. From then on its X scale narrows back to 1 until disposal at 150.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.laser.player
{
    /// <summary>
    /// もみじレーザーのステートクラスです。
    /// </summary>
    sealed class CStateMomiji : CStateBombBase
    {
        /// <summary>
        /// 寿命(フレーム)を取得します。
        /// </summary>
        public const int EXPIRES = 150;

        /// <summary>
        /// サイズを取得します。
        /// </summary>
        readonly Vector2 scale;

        #region シングルトン

        /// <summary>
        /// 大もみじインスタンスを取得します。
        /// </summary>
        public static readonly IState<CLaser, object> large =
            new CStateMomiji(new Vector2(64f, 320f));

        /// <summary>
        /// 中もみじインスタンスを取得します。
        /// </summary>
        public static readonly IState<CLaser, object> middle =
            new CStateMomiji(new Vector2(64f, 256f));

        /// <summary>
        /// 小もみじインスタンスを取得します。
        /// </summary>
        public static readonly IState<CLaser, object> small =
            new CStateMomiji(new Vector2(48f, 192f));

        /// <summary>
        /// ミニもみじインスタンスを取得します。
        /// </summary>
        public static readonly IState<CLaser, object> micro =
            new CStateMomiji(new Vector2(32f, 144f));

        /// <summary>
        /// CStateMomiji型の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="scale">サイズ。</param>
        CStateMomiji(Vector2 scale)
        {
            this.scale = scale;
        }

        #endregion

        /// <summary>
        /// ステートを更新します。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void update(CLaser entity, object privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            // endFat splits the 150-count life into 104 counts of widening while following the
            // player, then 46 counts of narrowing.
            const int endFat = 104;
            bool endFatDirection = counter >= endFat;
            // The Y stretch runs over the whole lifetime regardless of phase, so at count 104 a
            // large instance is about two thirds of the way through its 1 to 320 interpolation.
            entity.scale.Y = CInterpolate.lerpClampInQuad(
                1f, scale.Y, counter, EXPIRES);
            if (counter == endFat)
            {
                CGame.se.play(EAudioIndex.kira00.getAsset());
                // The ×100 applies once, at exactly count 104, which is also when the position
                // stops being copied from the player.
                entity.velocity *= 100f;
            }
            if (endFatDirection)
            {
                // The narrowing counts from 0 at 104, so count 127 is halfway through the 46-count
                // span.
                entity.scale.X = CInterpolate.lerpClampInQuad(
                    scale.X, 1f, counter - endFat, EXPIRES - endFat);
            }
            else
            {
                // The position is copied from the player on each update before 104.
                entity.position = CPlayer.instance.position;
                entity.scale.X = CInterpolate.lerpClampInQuad(
                    1f, scale.X, counter, endFat);
            }
            // Disposal happens at 150 or later, and base.update still runs on this call.
            if (counter >= EXPIRES) { entity.Dispose(); }
            base.update(entity, privateMembers, gameTime);
        }
    }
}
