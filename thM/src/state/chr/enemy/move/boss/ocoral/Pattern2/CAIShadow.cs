/*
 * Shadow behaviour that runs the base setup and then trims the shadow's AI list to a single slot.
 * That slot's next state is the laser orbit state, and overAndKill is switched off.
 */
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.core;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern2 {
	/// <summary>
	/// 影の動作です。
	/// </summary>
	internal sealed class CAIShadow : CStateShadowBase {
		public const float DISTANCE = 64f;
		public const int UNITS = 64;

		public override void setup(CEnemy entity, object privateMembers) {
			base.setup(entity, privateMembers);
			entity.aiList.Count = 1;
			entity.aiList[0].nextState = LaserOrbitState.instance;
			entity.overAndKill = false;
		}

		public static readonly CAIShadow instance = new CAIShadow();
		private CAIShadow() { }
	}
}
