// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CShotAIMomiji.cs]
// ============================================================================
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.momiji
{
    /// <summary>
    ///     射撃モミジステート。
    /// </summary>
    internal sealed class CShotAIMomiji :
        CAIShotBase
    {
        /// <summary>
        ///     射撃モミジステート。
        /// </summary>
        public static readonly IState<CEntity, object> instance =
            new CShotAIMomiji();

        /// <summary>
        ///     通常時のステートを取得します。
        /// </summary>
        protected override IState shotState
        {
            // Regular shooting uses CShotAIFire. Unlike Mokou, setup does not reset it.
            get { return CShotAIFire.instance; }
        }

        /// <summary>
        ///     射撃モミジステート。
        /// </summary>
        private CShotAIMomiji()
        {
        }

        /// <summary>
        ///     ボムの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        protected override void bomb(CEntity entity, GameTime gameTime)
        {
            // A bomb only requests CBombAIMain on the player's bomb AI.
            player.aiBomb.nextState = CBombAIMain.instance;
        }
    }
}
