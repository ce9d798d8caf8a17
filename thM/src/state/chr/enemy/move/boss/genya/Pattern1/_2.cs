/*
 * Sends the boss back to its home position with moveSlowdown, then hands control to
 * RandomFallShotState once the counter, reset in setup, reaches 90.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern1
{
	/// <summary>
	/// 四回移動した後に持ち場へ戻り、再び降らせ撃ちへ移る状態です。
	/// </summary>
	internal sealed class _2 : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new _2();
		private _2() { }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy host = (CEnemy)entity.owner;
			host.moveSlowdown(host.homePosition, 50);
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// Uses >= rather than ==, so the switch holds for any counter from 90 upward.
			if (entity.counter >= 90) { entity.nextState = RandomFallShotState.instance; }
		}
	}
}
