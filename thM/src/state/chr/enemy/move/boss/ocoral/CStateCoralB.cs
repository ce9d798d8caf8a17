/*
 * Defines the boss-level state for this boss. It passes three fixed values to CStateBossBase and
 * supplies the list of attack states it can run outside scene start.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
    using System;
    using brarozo.nineball.state;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight.chr;

    /// <summary>
    /// ボスキャラ用ステート
    /// </summary>
    internal sealed class CStateCoralB : CStateBossBase
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public CStateCoralB()
            : base(50000, 5000, new Microsoft.Xna.Framework.Rectangle(0, 50, 76, 14))
        {
            // なにもしない。
        }

        /// <summary>
        /// シーン開始以外から実行可能なステートインスタンスへの配列を返します。
        /// </summary>
        protected override IState[] mode
        {
            get
            {
                // Each get builds a fresh array, so no two reads share one.
                IState[] result;
                // Both branches build the same six states in the same order, so difficulty.en()
                // does not change the result.
                if (CVolatileData.difficulty.en())
                {
                    result = new IState[]{
                        CAICoralB1.instance,
                        CAICoralB1S.instance,
                        CAICoralB2.instance,
                        CAICoralB2S.instance,
                        CAICoralB3S.instance,
                        CAICoralB5S.instance
                    };
                }
                else
                {
                    result = new IState[]{
                        CAICoralB1.instance,
                        CAICoralB1S.instance,
                        CAICoralB2.instance,
                        CAICoralB2S.instance,
                        CAICoralB3S.instance,
                        CAICoralB5S.instance,
                    };
                }
                return result;
            }
        }

        /// <summary>
        /// ボスキャラ用ステートインスタンスです。
        /// </summary>
        public static readonly IState<CEnemy, Object> instance = new CStateCoralB();
    }
}
