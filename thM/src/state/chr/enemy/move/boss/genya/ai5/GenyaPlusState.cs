/*
 * Shifts the boss 64 pixels left or right of home before the all-direction shot: plus targets +64
 * on X and minus targets -64. The counter is reset in setup so that update can time the hand-off.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai5
{
	/// <summary>
	/// 左右へ寄ってから全方位弾へ移る状態です。
	/// </summary>
	internal sealed class GenyaPlusState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> plus = new GenyaPlusState(+1);
		public static readonly IState<CVariableOwner, object> minus = new GenyaPlusState(-1);
		private readonly int dir;
		private GenyaPlusState(int dir) { this.dir = dir; }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy host = (CEnemy)entity.owner;
			host.moveSlowdown(host.homePosition + new Vector2(64f * dir, 0f), 40);
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// Switches to CAIGenyaRoundShot once the counter reaches 40, the same value passed to
			// moveSlowdown in setup.
			if (entity.counter >= 40) { entity.nextState = CAIGenyaRoundShot.instance; }
		}
	}
}
