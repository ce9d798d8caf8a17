/*
 * Defines the score item kind. The base is given a fixed rectangle and colour, and each new item
 * goes straight into CStateItemVacuumUp movement once base setup has run. onGetAction adds 10 to
 * the score.
 */
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item.move;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.item
{
    /// <summary>
    /// アイテムのスコア状態クラスです。
    /// </summary>
    internal sealed class CStateItemScore
        : CStateItemBase
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CItem, object> instance = new CStateItemScore();

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.item.CStateItemScore" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CStateItemScore()
            : base(new Rectangle(19, 19, 16, 16), new Color(110, 140, 110))
        {
        }

        //overridable
        public override void setup(CItem entity, object privateMembers)
        {
            base.setup(entity, privateMembers);
            // This is assigned after base.setup, so this movement state is the one in effect when
            // setup returns.
            entity.aiMove.nextState = CStateItemVacuumUp.instance;
        }

        //overridable
        public override void onGetAction()
        {
            CVolatileData.score += 10;
        }
    }
}
