/*
 * Sets up one boss fight by passing a life of 15000, a score of 1000 and the gauge area (0, 66,
 * 106, 16) to CStateBossBase, and supplies the two AI states returned by mode.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya
{
    /// <summary>
    /// [玄爺] A戦。第一の剣。
    /// </summary>
    internal sealed class CStateGenyaA : CStateBossBase
    {
        /// <summary>
        /// LIFEゲージ表示位置
        /// </summary>
        private static readonly Rectangle gaugeRect =
            new Rectangle(0, 66, 106, 16);

        /// <summary>
        /// ライフPOINT
        /// </summary>
        private const ushort LIFE_POINT = 15000;

        /// <summary>
        /// 点数
        /// </summary>
        private const ushort SCORE = 1000;

        /// <summary>
        /// ステート配列を取得します。
        /// </summary>
        protected override IState[] mode
        {
            get
            {
                // Each read builds a new array holding CAIGenyaA1 and then CAIGenyaA1S, so a
                // caller that changes the returned array does not affect later reads.
                return new IState[]
                {
                    CAIGenyaA1.instance,
                    CAIGenyaA1S.instance,
                };
            }
        }

        /// <summary>
        /// 静的インスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> instance =
            new CStateGenyaA();

        /// <summary>
        /// コンストラクタを初期化し、このボスキャラクタの仕様を決定します。
        /// </summary>
        public CStateGenyaA()
            : base(LIFE_POINT, SCORE, gaugeRect)
        {
        }
    }
}
