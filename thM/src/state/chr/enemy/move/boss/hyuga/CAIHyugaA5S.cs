/*
 * Final spell card of this boss. It gives CStateSpellModeBase the same two fixed values as the
 * other cards, with the normal spell background, and starts from HyugaRoundShotState. On teardown
 * it drops 24 items plus one big power item where the boss stands.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using brarozo.thM.entity.game.flyweight;
namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{
    /// <summary>
    /// 日向ボス最後のスペルカードです。
    /// </summary>
    [CSpellCard]
    internal sealed class CAIHyugaA5S : CStateSpellModeBase
    {
        public static readonly IState<CVariableOwner, object> instance = new CAIHyugaA5S();
        private CAIHyugaA5S() : base(2500000, 7f,
            CONTENT.texTextSpellCard2, new Rectangle(0, 336, 448, 46))
        {
        }
        protected override IState stateSpellBG { get { return CAISpellBG.normal; } }
        protected override IState stateFirstBullet { get { return ai9.HyugaRoundShotState.instance; } }
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // The base teardown runs first; the items are placed at the owner's position, and the
            // owner must be a CEnemy.
            base.teardown(entity, privateMembers, nextState);
            Vector2 entityPosition = ((CEnemy)entity.owner).position;
            CItemManager.instance.create(entityPosition, 24);
            CItemManager.instance.create(CStateItemPower.big, entityPosition);
        }
    }
}
