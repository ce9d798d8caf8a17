/*
 * Defines a spell card by passing 2500000, 7f and a 448×48 region of a spell-card texture to
 * CStateSpellModeBase. It chooses the mei background and the backward burst as its background and
 * first bullet states. On teardown, it runs the base teardown first and then drops items and a
 * bomb at the boss.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.thM.state.chr.enemy.move.boss.genya.ai8;
using brarozo.thM.data;
using brarozo.thM.state.chr.item;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;

namespace brarozo.thM.state.chr.enemy.move.boss.genya
{
    /// <summary>
    /// ボス：玄耶：スペルカード「エターナルブルー」
    /// </summary>
    [CSpellCard]
    internal sealed class CAIGenyaC1S : CStateSpellModeBase
    {
        /// <summary>
        /// <see cref="CAIGenyaC1S"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIGenyaC1S();

        private CAIGenyaC1S() : base(2500000, 7f,
            CONTENT.texTextSpellCard2, new Rectangle(0, 48, 448, 48))
        {
        }

        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        protected override IState stateFirstBullet { get { return GenyaShotBurstState.BackwardBurst; } }

        /// <summary>
        /// The base teardown runs before the drops, so the items appear only after the base spell
        /// handling is done.
        /// </summary>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            base.teardown(entity, privateMembers, nextState);
            Vector2 entityPosition = ((CEnemy)entity.owner).position;
            // Calls the position-and-number overload with 16; the bomb item is created by the next
            // call.
            CItemManager.instance.create(entityPosition, 16);
            CItemManager.instance.create(CStateItemBomb.instance, entityPosition);
        }
    }
}
