/*
 * Moves the boss 48 pixels to one side of home before the random shot: plus goes to +48 on X and
 * minus to -48. setup resets the counter and starts the move. update switches to
 * GenyaRandomShotState once the counter reaches 30, the same number given to moveSlowdown.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2
{
	/// <summary>
	/// 扇状のナイフの後、左右へ揺れてから乱射へ移る状態です。
	/// </summary>
	internal sealed class SwayPhaseState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> plus = new SwayPhaseState(+1);
		public static readonly IState<CVariableOwner, object> minus = new SwayPhaseState(-1);
		private readonly int dir;
		private SwayPhaseState(int dir) { this.dir = dir; }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy host = (CEnemy)entity.owner;
			host.moveSlowdown(host.homePosition + new Vector2(48f * dir, 0f), 30);
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			if (entity.counter >= 30) { entity.nextState = GenyaRandomShotState.instance; }
		}
	}
}
