/*
 * Sets up a fairy with 180 life and one AI slot that starts at DecelerateBurstState. When teardown
 * finds it killed, it drops three items where the fairy stood.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave4.ai;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f4
{
    /// <summary>
    /// 降りて減速し、全方位弾を撃つ妖精です。
    /// </summary>
    internal sealed class CAIF4 : CStateBase
    {
        public static readonly IState<CEnemy, object> instance = new CAIF4();
        private CAIF4()
        {
        }
        public override void setup(CEnemy entity, object privateMembers)
        {
            entity.maxLife = 180;
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = DecelerateBurstState.instance;
            base.setup(entity, privateMembers);
        }
        public override void teardown(CEnemy entity, object privateMembers, IState nextState)
        {
            // Drops items only when life is at or below zero, so ending with life left drops
            // nothing; base.teardown runs afterwards in both cases.
            if (entity.life <= 0)
                CItemManager.instance.create(entity.position, 3);
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
