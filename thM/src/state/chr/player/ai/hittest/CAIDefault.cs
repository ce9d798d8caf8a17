/*
 * Default hit handling for the player. A hit clears the spell card bonus flag, plays the death
 * sound and puts the movement AI into CAIDead, unless that AI is already in CAIDead.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.player.ai.move;

namespace brarozo.thM.state.chr.player.ai.hittest
{
    /// <summary>
    /// 通常（被弾する）。
    /// </summary>
    internal sealed class CAIDefault : CAIBase
    {
        /// <summary>この状態の唯一の実体を取得します。</summary>
        public static readonly IState<CEntity, CPlayer> instance = new CAIDefault();

        /// <summary>コンストラクタのシングル版。</summary>
        private CAIDefault()
        {
        }

        /// <summary>
        /// 被弾したら、スペルカードのボーナスを失い、被弾状態へ移ります。
        /// </summary>
        /// <param name="entity">実体。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        protected override void onHit(CEntity entity, CPlayer privateMembers)
        {
            // While the death state is current, further hits neither replay the sound nor set the
            // death state again.
            if (privateMembers.aiMove.currentState != CAIDead.instance)
            {
                privateMembers.fine = false;
                CGame.se.play(EAudioIndex.dead.getAsset());
                privateMembers.aiMove.nextState = CAIDead.instance;
            }
        }
    }
}
