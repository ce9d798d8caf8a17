/*
 * Shot state that forwards setup, update, draw and teardown unchanged to CStateShotDefault.enemy
 * and adds splitting through ISplitable. onSplit replaces the shot with two small aqua shots that
 * fly off in random directions, with speeds scaled by difficulty.
 */
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2
{
    /// <summary>
    /// 攻撃AI弾です。
    /// </summary>
    internal sealed class CAIShot
        : CState<CShot, object>, ISplitable
    {
        /// <summary>
        /// このクラスのインスタンスです。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CAIShot();

        private readonly IState<CShot, object> adaptee =
            CStateShotDefault.enemy;

        private CAIShot() { }

        public override void setup(
            CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        public override void update(
            CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.update(entity, privateMembers, gameTime);
        }

        public override void draw(
            CShot entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        public override void teardown(
            CShot entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        /// <summary>
        /// これの分裂時に呼ばれます。
        /// </summary>
        /// <param name="shot">これ自身</param>
        /// <returns>分裂済みなら true、未分裂なら false</returns>
        public bool onSplit(CShot shot)
        {
            var rnd = CStaticRandom.random;
            var vctPosition = shot.position;

            // Difficulty is taken as its numeric value, and each step adds 0.5 to the base speed.
            // Example: difficulty 2 gives a baseSpeed of 3.5, child speeds drawn between 1.05 and
            // 3.15, and a velocityLimit of 12.25.
            int difficulty = (ushort)CVolatileData.difficulty;
            float baseSpeed = 2.5f + difficulty * 0.5f;
            int max = 2;

            while (--max >= 0)
            {
                // The children take the default enemy state rather than this one, and use a
                // delayed spawn.
                var child = CShotManager.enemy
                    .createDelayShot(
                        CStateShotDefault.enemy,
                        CStateStatic.aquaMicro,
                        vctPosition,
                        13);
                child.velocity = CVectorUtil.createVector2(
                    rnd.Next(baseSpeed * 0.3f, baseSpeed * 0.9f),
                    rnd.nextFloat()
                        * MathHelper.TwoPi);
                child.velocityLimit = baseSpeed * baseSpeed;
            }
            // The original shot is killed, and true reports that the split happened.
            shot.kill();
            return true;
        }
    }
}
