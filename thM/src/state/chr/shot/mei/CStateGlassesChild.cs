/*
 * Keeps a shot pinned just ahead of its parent entity, in the direction the parent is moving, and
 * otherwise behaves like the shared enemy shot state it wraps. The single shared instance holds no
 * per-shot data, so each call works only on the entity passed in. Every lifecycle call ends by
 * handing the same entity and control data to the wrapped state, so that state's setup, update,
 * draw and teardown still run.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot.mei
{
    /// <summary>
    /// ã¡ã¤æ©ä½ã®å­ã§ãå¾ãããããã¢ã¤ãã³ã®ç¶æãçæã«éãã¾ãã
    /// </summary>
    internal sealed class CStateGlassesChild : CState<CShot, object>
    {
        /// <summary>
        /// å¯ä¸ãªã¤ã³ã¹ã¿ã³ã¹ã§ãã
        /// </summary>
        public static readonly IState<CShot, object> instance = new CStateGlassesChild();
        /// <summary>
        /// éç´æ¥ç¶ç¶ã«ããç¶æã§ãã
        /// </summary>
        private readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;
        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿ ãä½¿ç¨ç¦æ­¢ã«ãã¾ãã
        /// </summary>
        private CStateGlassesChild() { }
        /// <summary>
        /// ç¶æãåæåãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // Resets the counter before the wrapped setup runs, so that setup sees the already
            // reset counter.
            entity.resetCounter();
            adaptee.setup(entity, privateMembers);
        }
        /// <summary>
        /// å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ãæ´æ°ãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="gameTime">ã²ã¼ã æéã®ã¹ããããã¨ã«æ´æ°ããç¶æ³ã§ãã</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            Vector2 parentVelocity = entity.parent.velocity;
            // A parent at rest has no direction to normalize, so in that case the shot keeps its
            // last position and velocity untouched.
            if (parentVelocity.LengthSquared() > 0)
            {
                parentVelocity.Normalize();
                entity.velocity = Vector2.Zero;
                // The shot's own velocity is zeroed so that its placement comes only from the
                // parent. For example, parent velocity (3, 4) normalizes to (0.6, 0.8), which puts
                // the shot at the parent position plus (7.5, 10), always 12.5 units away.
                entity.position = entity.parent.position + parentVelocity * 12.5f;
            }
            // Runs after the repositioning, so the wrapped update works from the new position.
            adaptee.update(entity, privateMembers, gameTime);
        }
        /// <summary>
        /// å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ãæç»ãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="gameTime">ã²ã¼ã æéã®ã¹ããããã¨ã«æ´æ°ããç¶æ³ã§ãã</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }
        /// <summary>
        /// ç¶æãçµäºãã¾ãã
        /// </summary>
        /// <param name="entity">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã§ãã</param>
        /// <param name="privateMembers">å¯¾è±¡ã¨ãªãã¨ã³ãã£ãã£ã®å¶å¾¡ãã¼ã¿ã§ãã</param>
        /// <param name="nextState">æ¬¡ã«é·ç§»ããç¶æã§ãã</param>
        public override void teardown(CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }
    }
}
