/*
 * Defines a spell card through CStateSpellModeBase with 2500000, 7f and a 450×46 texture region.
 * It uses the normal background and the player-reverse pattern as its first bullet. Its teardown
 * runs the base teardown, then drops items and a big power item at the boss.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using brarozo.thM.state.chr.enemy.move.boss.hyuga.CardRing;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using brarozo.thM.entity.game.flyweight;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{
    /// <summary>
    /// ボス：灯雅：スペルカード「エターナルムーンサクラ」
    /// </summary>
    [CSpellCard]
    internal sealed class CAIHyugaA4S : CStateSpellModeBase
    {
        /// <summary>
        /// <see cref="CAIHyugaA4S"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA4S();

        private CAIHyugaA4S() : base(2500000, 7f,
            CONTENT.texTextSpellCard2, new Rectangle(0, 240, 450, 46))
        {
        }

        /// <summary>
        /// normal is a different background from the instance used by other cards.
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.normal; } }

        protected override IState stateFirstBullet { get { return PlayerReverseState.instance; } }

        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // The drops follow the base teardown.
            base.teardown(entity, privateMembers, nextState);
            Vector2 entityPosition = ((CEnemy)entity.owner).position;
            // Calls the position-and-number overload with 22.
            CItemManager.instance.create(entityPosition, 22);
            CItemManager.instance.create(CStateItemPower.big, entityPosition);
        }
    }
}
