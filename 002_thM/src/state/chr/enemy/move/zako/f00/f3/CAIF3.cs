using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f3
{
    /// <summary>
    /// 画面横から列を成して現れる妖精です。
    /// </summary>
    internal sealed class CAIF3 : CStateBase
    {
        private readonly int maxLife;
        private CAIF3(int life)
        {
            maxLife = life;
        }
        public override void setup(
            CEnemy entity, object privateMembers)
        {
            entity.maxLife = maxLife;
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = DecelerateState.instance;
            base.setup(entity, privateMembers);
        }
        public override void teardown(
            CEnemy entity, object privateMembers, IState nextState)
        {
            if (entity.life <= 0)
                CItemManager.instance.create(entity.position);
            base.teardown(entity, privateMembers, nextState);
        }
        public static readonly IState<CEnemy, object>
            soft = new CAIF3(12);
        public static readonly IState<CEnemy, object>
            hard = new CAIF3(127);
    }
}
