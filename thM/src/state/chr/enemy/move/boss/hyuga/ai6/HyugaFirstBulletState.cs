/*
 * Every 120 counts after the reset in setup, fires one large white parent shot from the boss
 * toward the player and plays a sound. The shot is run by CAIShotParent, which handles everything
 * that follows. setup only clears the counter, so the firing rhythm restarts each time the state
 * is entered.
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

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.ai6
{
    /// <summary>
    /// 自機へ向けて札を撒く親弾を撃ち出す状態です。
    /// </summary>
    internal sealed class HyugaFirstBulletState : CState<CVariableOwner, object>
    {
        public static readonly IState<CVariableOwner, object> A = new HyugaFirstBulletState();
        private HyugaFirstBulletState() { }
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // Fires whenever the counter is a multiple of 120 (0, 120, 240, …), so a counter of 0
            // seen right after setup fires at once.
            if (entity.counter % 120 == 0)
            {
                Vector2 position = ((CEnemy)entity.owner).position;
                CShot shot = CShotManager.enemy.create(CAIShotParent.instance, CStateStatic.whiteBig, position);
                // The velocity is the normalised direction to the player, so the shot starts at
                // length 1 per step.
                shot.velocity = CVectorUtil.normalize(CPlayer.instance.position - position, Vector2.UnitY);
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }
        }
    }
}
