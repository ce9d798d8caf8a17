/*
 * Spell card state for the ocoral boss with a bonus of 2500000, a decay of 7, and the spell name
 * from texTextSpellCard1 at (0, 720, 436, 46). It keeps the base teardown, so ending the spell
 * adds no item drop of its own.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
    /// <summary>
    /// おこーらんボスステートクラスのスペル：燃えよドラゴンAIステートです。
    /// </summary>
    [CSpellCard]
    sealed class CAICoralB5S : CStateSpellModeBase
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAICoralB5S();

        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        /// <summary>
        /// ShadowLaserState starts after the base's 240 delay.
        /// </summary>
        protected override IState stateFirstBullet { get { return ShadowLaserState.instance; } }

        /// <summary>
        /// CAICoralB5S型の新しいインスタンスを初期化します。
        /// </summary>
        private CAICoralB5S() :
            base(2500000, 7f, CONTENT.texTextSpellCard1.src,
            new Rectangle(0, 720, 436, 46))
        { }
    }
}
