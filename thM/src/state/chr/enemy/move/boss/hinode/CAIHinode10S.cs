/*
 * Defines a spell card through CStateSpellModeBase with 5000000, 1f and a 486×48 texture region.
 * It uses the long background and the option-orbit pattern as its first bullet. Its teardown drops
 * a central pile of items plus a ring of nine more around the boss.
 */
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
    /// <summary>
    /// ボス：日の出：スペルカード「鬼火ビリビリ」
    /// </summary>
    [CSpellCard]
    internal sealed class CAIHinode10S : CStateSpellModeBase
    {
        /// <summary>
        /// <see cref="CAIHinode10S"/> と等価のデリゲートです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHinode10S();

        private CAIHinode10S()
            : base(5000000, 1f, CONTENT.texTextSpellCard2, new Rectangle(0, 912, 486, 48))
        {
        }

        /// <summary>
        /// instance_long is chosen here rather than the default background instance.
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance_long; } }

        protected override IState stateFirstBullet
        {
            get { return brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern10.OptionOrbitState.instance; }
        }

        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            base.teardown(entity, privateMembers, nextState);
            CEnemy owner = (CEnemy)entity.owner;
            CItemManager.instance.create(owner.position, 32);
            // Nine points spaced 2π/9 rad (40°) apart: (0, 10) is rotated about Z by 40°·i and
            // then multiplied by 5, so each drop lies 50 units from the boss. For i = 0 the offset
            // is (0, 50).
            const int NUM = 9;
            Vector2 baseVector = new Vector2(0, 10);
            float distance = 5.0f;
            float offset = MathHelper.TwoPi / NUM;
            for (int i = 0; i < NUM; i++)
            {
                Vector2 vector = Vector2.Transform(baseVector,
                    Quaternion.CreateFromAxisAngle(Vector3.UnitZ, offset * i));
                Vector2 drawvec = vector * distance;
                // Each ring point gets the position-and-number overload with 24.
                CItemManager.instance.create(owner.position + drawvec, 24);
            }
        }
    }
}
