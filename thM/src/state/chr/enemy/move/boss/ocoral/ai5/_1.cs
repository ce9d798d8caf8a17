/*
 * Every 40 counts after setup, scatters one ring of red balls at speed 3 from the boss, starting
 * at a random angle. Each shot is delayed by 5 and has the boss as its parent, and the ring plays
 * one sound. setup only resets the counter and moves the boss home.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai5
{
    /// <summary>
    /// 原始「赤珊瑚」: 撃ち手へ曲がり戻る赤弾の輪を撒きます。
    /// </summary>
    internal sealed class _1 : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> coral = new _1();
        private _1() { }
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CEnemy enemy = (CEnemy)entity.owner;
            enemy.moveSlowdown(enemy.homePosition, 60);
        }
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            if (entity.counter % 40 != 0) { return; }
            CEnemy enemy = (CEnemy)entity.owner;
            // way is 8 plus 4 per difficulty step: difficulty 1 gives 12 shots spaced 30 degrees
            // apart.
            int way = 8 + (ushort)CVolatileData.difficulty * 4;
            Vector2 v = CVectorUtil.createVector2(3f, CStaticRandom.random.nextFloat() * MathHelper.TwoPi);
            Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / way);
            // Rotates v by 2π/way after each shot, so the way shots cover the full circle exactly
            // once.
            for (int i = way; --i >= 0; v = Vector2.Transform(v, rotate))
            {
                CShot shot = CShotManager.enemy.createDelayShot(CAIShot.instance, CStateStatic.redBall, enemy.position, 5);
                shot.velocity = v;
                shot.parent = enemy;
            }
            CGame.se.play(EAudioIndex.tan00.getAsset());
        }
    }
}
