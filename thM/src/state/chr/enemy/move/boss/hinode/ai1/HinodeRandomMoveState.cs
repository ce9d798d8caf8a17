/*
 * Boss state that runs the bullet events listed under hinode_01 every frame through GunPortUtils.
 * Every 180 frames of the boss's counter, it also glides the boss to a random point within 60 by
 * 30 units of home. Setup resets both the state's counter and the boss's counter and sets decay
 * from CStateHinode.DACAY_RATE. Teardown queues this same state again with no delay and sends the
 * boss's move sub-entity to CAIList.reserved.
 */
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.utils;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.ai1
{
    internal sealed class HinodeRandomMoveState : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance = new HinodeRandomMoveState();

        /// <summary>
        /// The event list is looked up once, when the shared instance is built, and every boss in
        /// this state reuses it.
        /// </summary>
        private readonly System.Collections.Generic.List<GunPortBulletEvent> bulletGroup
             = GunPortDefinition.BULLET["hinode_01"];

        private HinodeRandomMoveState() { }

        public override void setup(CVariableOwner entity, object privateMembers)
        {
            CEnemy chr = (CEnemy)entity.owner;
            // allowSameState is turned on for the entity; teardown later queues this same state
            // again.
            entity.allowSameState = true;
            entity.resetCounter();
            // The boss's counter is reset too, because the move timing below is keyed to it.
            chr.resetCounter();
            chr.decay = 5f * CStateHinode.DACAY_RATE;
        }

        public override void update(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
            CEntity basis = entity;
            int cnt = basis.counter;
            CEnemy chr = (CEnemy)entity.owner;
            GunPortUtils.occurGunPortBulletEvent(chr, bulletGroup);
            // Fires at boss counter 179, 359, 539 and so on. The target lies within home.X ± 60
            // and home.Y ± 30; for example, a nextFloat of 0.25 for X gives an offset of -60 + 120
            // × 0.25 = -30.
            if (chr.counter % 180 == 179)
            {
                float rangeX = 60f;
                float rangeY = 30f;
                float dstX =
                    chr.homePosition.X - rangeX
                    + rangeX * 2f * CStaticRandom.random.nextFloat();
                float dstY =
                    chr.homePosition.Y - rangeY
                    + rangeY * 2f * CStaticRandom.random.nextFloat();
                chr.moveSlowdown(new Vector2(dstX, dstY), 60);
            }
        }

        public override void draw(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
            CEntity basis = entity;
            basis.nextState = this;
            basis.delayChangeState = 0;
            CEnemy chr = (CEnemy)entity.owner;
            basis = EBossAI.move.getEntity(chr);
            basis.nextState = CAIList.reserved;
        }
    }
}
