/*
 * Defines a spell-card boss state that sets up only what differs from CStateSpellModeBase. It
 * passes fixed constants and a source rectangle from the spell-card text texture to the base,
 * names CAISpellBG for the background and HoldState for the first bullet state, and on leaving
 * drops items where the boss stands.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.boss.ocoral.ai8;
    using spellBGState = brarozo.thM.state.chr.enemy.move.boss.ocoral.CAISpellBG;

    /// <summary>
    /// AIのステートです。
    /// </summary>
    [CSpellCard]
    internal sealed class CAICoralB4S : CStateSpellModeBase
    {
        /// <summary>
        /// The only instance, since the constructor is private; callers share it.
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAICoralB4S();

        /// <summary>
        /// Passes the base a fixed number, a float, a texture, and the 404 by 46 region at (0, 624)
        /// of that texture.
        /// </summary>
        CAICoralB4S() : base(
            2500000,
            7.0f,
            CONTENT.texTextSpellCard1,
            new Rectangle(0, 624, 404, 46)) { }

        #region プロパティ

        protected override IState stateSpellBG
        {
            // CAISpellBG reaches this file under the alias spellBGState.
            get { return spellBGState.instance; }
        }

        protected override IState stateFirstBullet
        {
            // HoldState only resets the counter and does nothing per tick.
            get { return HoldState.instance; }
        }

        #endregion

        #region IState 実装 (オーバーライド用)

        /// <summary>
        /// このステートから別のステートに移行する際に呼ばれます。
        /// </summary>
        /// <remarks>
        /// teardown()呼び出し後は、必ずnextStateのsetup()が
        /// 呼ばれるとは限りません。
        /// </remarks>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="nextState">次のステート</param>
        public override void teardown(
            CVariableOwner entity,
            object privateMembers,
            IState nextState)
        {
            // The base teardown runs first; only after it does the code read the boss position and
            // create 8 items there.
            base.teardown(entity, privateMembers, nextState);
            CEnemy enemy = (CEnemy)entity.owner;
            Vector2 position = enemy.position;
            CItemManager.instance.create(position, 8);
        }

        #endregion
    }
}
