/*
 * Boss opening state that waits until no event is running. It then makes the boss vulnerable,
 * glides it home over 60 frames, starts the gauge timer at 45, and schedules HinodeRandomMoveState
 * 90 frames later.
 */
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.enemy.move.boss.hinode.ai1;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.ai0
{
    internal sealed class HinodeWaitEventState : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance = new HinodeWaitEventState();

        private HinodeWaitEventState() { }

        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }

        public override void update(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
            // The nextState check stops this start sequence from repeating on later frames once
            // the switch has been scheduled.
            if (!CEventManager.instance.isEventRunning
                && entity.nextState == null)
            {
                CEnemy chr = (CEnemy)(entity.owner);
                chr.invincible = false;
                chr.moveSlowdown(chr.homePosition, 60);
                entity.nextState = HinodeRandomMoveState.instance;
                entity.delayChangeState = 90;
                CGauge.instance.timer = 45;
                CGauge.instance.startTimer();
            }
        }

        public override void draw(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
        }
    }
}
