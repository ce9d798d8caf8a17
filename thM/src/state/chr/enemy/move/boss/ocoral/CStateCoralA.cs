/*
 * Defines the boss state for ocoral on top of CStateBossBase. It fixes three constructor values
 * and exposes one mode state. Other code reaches it through the shared static instance.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;
using brarozo.thM.entity.game.manager;
using brarozo.thM.data;
using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai1;
using brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
    /// <summary>
    /// boss.ocoralの動作制御に使用するStateです。
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/>フィールドよりインスタンスの取得が可能です。
    /// </remarks>
    internal sealed class CStateCoralA : CStateBossBase
    {
        /// <summary>
        /// The two numbers and the rectangle are handed unchanged to CStateBossBase, which decides
        /// what they mean; changing them changes only what the base class receives.
        /// </summary>
        public CStateCoralA() : base(
            13333, 1000,
            new Rectangle(40, 50, 36, 14))
        { }
        protected override IState[] mode
        {
            get
            {
                // A new one-element array is built on every read, so callers can never alter a
                // cached list, and CAICoralA1.instance is the only mode.
                return new IState[] { CAICoralA1.instance };
            }
        }

        /// <summary>
        /// <see cref="IState"/>の実体を取得します。
        /// </summary>
        public static readonly IState<CEnemy, object>
            instance = new CStateCoralA();
    }
}
