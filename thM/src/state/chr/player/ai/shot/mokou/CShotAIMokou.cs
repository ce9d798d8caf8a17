// ============================================================================
// 
// 東方曼珠沙華 ～ Retribution Sins of the Scarlet Heaven.
// [CShotAIMokou.cs]
// ============================================================================
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.mokou
{
    /// <summary>
    ///     射撃モコウステート。
    /// </summary>
    internal sealed class CShotAIMokou :
        CAIShotBase
    {
        /// <summary>
        ///     射撃モコウステート。
        /// </summary>
        public static readonly IState<CEntity, object> instance =
            new CShotAIMokou();

        /// <summary>
        ///     通常時のステートを取得します。
        /// </summary>
        protected override IState shotState
        {
            // Regular shooting uses CShotAIFire.
            get { return CShotAIFire.instance; }
        }

        /// <summary>
        ///     射撃モコウステート。
        /// </summary>
        private CShotAIMokou()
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
        public override void setup(CEntity entity, object privateMembers)
        {
            // Base setup runs first, then the fire state is reset, so its progress does not carry
            // over.
            base.setup(entity, privateMembers);
            // The as-cast skips the reset if shotState is ever something other than CShotAIFire.
            CShotAIFire fire = shotState as CShotAIFire;
            if (fire != null)
            {
                fire.reset();
            }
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
            // A bomb only requests CBombAIMain on the player's bomb AI. It does not run the bomb
            // here.
            player.aiBomb.nextState = CBombAIMain.instance;
        }
    }
}
