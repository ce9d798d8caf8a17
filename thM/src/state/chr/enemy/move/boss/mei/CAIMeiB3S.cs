/*
 * Defines a spell card through CStateSpellModeBase with 2500000, 7f and a 424×48 region of the
 * first spell-card texture. It uses the mei background and the aqua ring laser as its first
 * bullet. With no teardown override, the base handles the end of the spell alone.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.thM.state.chr.enemy.move.boss.mei.ai;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
    /// <summary>
    /// ボス：冥：スペルカード「蒼蘭幻葬」
    /// </summary>
    [CSpellCard]
    internal sealed class CAIMeiB3S : CStateSpellModeBase
    {
        /// <summary>
        /// <see cref="CAIMeiB3S"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIMeiB3S();


        private CAIMeiB3S() : base(2500000, 7f,
            CONTENT.texTextSpellCard1, new Rectangle(0, 288, 424, 48))
        {
        }

        /// <summary>
        /// This is the mei background, whose setup also shows the mei cut-in.
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        protected override IState stateFirstBullet { get { return MeiAquaRingLaserState.instance; } }
    }
}
