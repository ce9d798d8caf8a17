/*
 * Shot state that forwards every lifecycle call to CStateShotDefault.enemy and bursts into a spray
 * of pink shots when split. onSplit plays a sound and spawns, at the parent's position and in
 * random directions, one big shot, 1 + difficulty balls and 3 + 2 × difficulty micro shots. It
 * then disposes the parent.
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

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai4
{
    /// <summary>
    /// 攻撃AIリング型弾です。
    /// </summary>
    internal sealed class CAIRingShot
        : CState<CShot, object>, ISplitable
    {
        /// <summary>
        /// このクラスのインスタンスです。
        /// </summary>
        public static readonly IState<CShot, object> instance = new CAIRingShot();

        private readonly IState<CShot, object> adaptee =
            CStateShotDefault.enemy;

        private CAIRingShot() { }

        public override void setup(CShot entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        public override void update(CShot entity, object privateMembers,
            GameTime gameTime)
        {
            adaptee.update(entity, privateMembers, gameTime);
        }

        public override void draw(CShot entity, object privateMembers,
            GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        public override void teardown(CShot entity, object privateMembers,
            IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        public bool onSplit(CShot shot)
        {
            CGame.se.play(EAudioIndex.kira00.getAsset());
            var vctPosition = shot.position;
            // Example: difficulty 1 gives one big shot, two balls and five micro shots, eight in
            // all; difficulty 0 gives one, one and three.
            int difficulty = (ushort)CVolatileData.difficulty;
            var child = CShotManager.enemy
                .create(
                    CAIDefaultShot.instance, CStateStatic.pinkBig, vctPosition);
            // The speed bands overlap: big shots 3 to 4.5, balls 2 to 3.5, micro shots 1.5 to 3,
            // because getRandom adds up to 1.5 to each minimum.
            child.velocity = getRandom(3f);
            int length = 1 + difficulty;
            while (--length >= 0)
            {
                child = CShotManager.enemy
                    .create(
                        CAIDefaultShot.instance, CStateStatic.pinkBall, vctPosition);
                child.velocity = getRandom(2f);
            }
            length = 3 + difficulty * 2;
            while (--length >= 0)
            {
                child = CShotManager.enemy
                    .create(adaptee, CStateStatic.pinkMicro, vctPosition);
                child.velocity = getRandom(1.5f);
            }
            // The parent is disposed here, whereas CAIShot calls kill; true reports that the split
            // is done.
            shot.Dispose();
            return true;
        }

        private Vector2 getRandom(float minSpeed)
        {
            var rnd = CStaticRandom.random;
            // A vector of length minSpeed plus nextFloat × 1.5 along X, rotated by a random
            // fraction of a full turn.
            return new Vector2(minSpeed + rnd.nextFloat() * 1.5f, 0f)
                .rotate(MathHelper.TwoPi * rnd.nextFloat());
        }
    }
}
