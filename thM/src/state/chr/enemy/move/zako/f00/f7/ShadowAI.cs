/*
 * Each update cuts the enemy's horizontal speed by 3% and moves its vertical speed 0.02 toward
 * negative Y, which is upward in screen coordinates.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f7
{
    /// <summary>
    /// 影を連れた妖精の移動 AI です。横に減速しつつ上へ去ります。
    /// </summary>
    internal sealed class ShadowAI : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> instance = new ShadowAI();
        private ShadowAI() { }
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            CEnemy enemy = (CEnemy)entity.owner;
            Vector2 velocity = enemy.velocity;
            // Example: X 2.0 becomes 1.94 and then 1.8818; Y 0 becomes -0.02, then -0.04, and so
            // on.
            velocity.X *= 0.97f;
            velocity.Y -= 0.02f;
            enemy.velocity = velocity;
        }
    }
}
