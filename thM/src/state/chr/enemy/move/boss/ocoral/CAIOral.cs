/*
 * Runs Oral as an invincible partner with a max life of 65535 and three AI slots, the first
 * starting at HomeMoveState.oral. update kills Oral once its parent is empty or out of life, and
 * still runs the base update afterwards.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
	/// <summary>
	/// コーラルの相方オーラルの状態です。受けた弾はコーラルへのダメージとなり、コーラルと共に倒れます。
	/// </summary>
	internal sealed class CAIOral : CStateBase
	{
		public static readonly IState<CEnemy, object> instance = new CAIOral();
		private CAIOral() { }
		public override void setup(CEnemy entity, object privateMembers)
		{
			entity.hitArea = CStateBossBase.DEFAULT_HITAREA_A;
			entity.hitAreaB = CStateBossBase.DEFAULT_HITAREA_B;
			entity.overAndKill = false;
			entity.invincible = true;
			entity.maxLife = 65535;
			entity.linkDamageDecay = 1f;
			entity.aiList.Count = 3;
			entity.aiList[0].nextState = Pattern0.HomeMoveState.oral;
			base.setup(entity, privateMembers);
			// Assigned after base.setup, so this zero is the value left when setup returns, even
			// if the base writes decay.
			entity.decay = 0f;
		}
		public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
		{
			CCharacter parent = entity.parent;
			if (parent != null && (parent.emptyState || parent.life <= 0))
			{
				entity.kill();
			}
			base.update(entity, privateMembers, gameTime);
		}
	}
}
