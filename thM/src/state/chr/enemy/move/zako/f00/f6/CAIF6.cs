/*
 * Runs a fairy with 12 life whose only AI slot switches to ZakoAimedBurstState after a delay of
 * 40. update bends its flight for a fixed window, and teardown drops one item if it was killed.
 * left and right differ only in which way the turn goes.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.zako.f00.f6.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f6
{
    /// <summary>
    /// 降りながら自機狙い弾を撃ち、外側へ曲がって去る妖精です。
    /// </summary>
    internal sealed class CAIF6 : CStateBase
    {
        public static readonly IState<CEnemy, object> left = new CAIF6(-1);
        public static readonly IState<CEnemy, object> right = new CAIF6(+1);
        private readonly Quaternion rotate;
        private CAIF6(int dir)
        {
            // The turn is -0.02 rad × dir per update: left turns +0.02 and right turns -0.02.
            rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -0.02f * dir);
        }
        public override void setup(CEnemy entity, object privateMembers)
        {
            entity.maxLife = 12;
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = ZakoAimedBurstState.instance;
            entity.aiList[0].delayChangeState = 40;
            base.setup(entity, privateMembers);
        }
        public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            // Turns for counter values 60 through 139, which is 80 steps and about 1.6 radians in
            // all; outside that window the velocity is left alone, and base.update runs every
            // time.
            if (counter >= 60 && counter < 140)
                entity.velocity = Vector2.Transform(entity.velocity, rotate);
            base.update(entity, privateMembers, gameTime);
        }
        public override void teardown(CEnemy entity, object privateMembers, IState nextState)
        {
            // Drops an item only when life is at or below zero.
            if (entity.life <= 0)
                CItemManager.instance.create(entity.position);
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
