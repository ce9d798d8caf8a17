/*
 * Fires twelve rings of reverse cards. The aim starts at the player and turns by π/11 after each
 * ring, then the state moves on to a rotating-card state. The aim lives in boss.values[0] and [1]:
 * setup writes the unit vector toward the player, and each firing update reads it, rotates it and
 * writes it back. Any other writer of those two slots would change the aim.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Phase9 {
	/// <summary>
	/// 自機狙いから回転させつつ札を撃ち、回転札へ戻る状態です。
	/// </summary>
	internal sealed class RotatingShotState : CState<CVariableOwner, object> {
		public static readonly IState<CVariableOwner, object> Clockwise = new RotatingShotState(1),
			CounterClockwise = new RotatingShotState(-1);
		private const int EXPIRES = 12;
		private readonly Quaternion rotateGap;
		private RotatingShotState(int dir) {
			// The turn is π/11 per ring times dir about the Z axis: Clockwise gets +π/11 and
			// CounterClockwise gets -π/11.
			rotateGap = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.Pi / 11 * dir);
		}
		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
			CEnemy boss = (CEnemy)entity.owner;
			Vector2 unit = CVectorUtil.normalize(CPlayer.instance.position - boss.position, Vector2.UnitY);
			boss.values[0] = unit.X;
			boss.values[1] = unit.Y;
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			int counter = entity.counter;
			// Acts only on multiples of 8. With EXPIRES 12 it fires at 0, 8, …, 88 (twelve rings)
			// and leaves at 96.
			if (counter % 8 != 0) { return; }
			if (counter / 8 >= EXPIRES) {
				// Clockwise leads to RotateLeftFirst and CounterClockwise leads to
				// RotateRightFirst.
				entity.nextState = this == Clockwise ? GenyaRotatingCardState.RotateLeftFirst : GenyaRotatingCardState.RotateRightFirst;
				return;
			}
			CEnemy boss = (CEnemy)entity.owner;
			int difficulty = (ushort)CVolatileData.difficulty;
			Vector2 unit = new Vector2(boss.values[0], boss.values[1]);
			// Speed is 2.5 plus 0.3 per difficulty step, and the count is 4 plus 2 per step:
			// difficulty 0 gives 4 shots at 2.5, and difficulty 2 gives 8 shots at 3.1.
			CPatternShot._roundShot01(boss.position, unit * (2.5f + difficulty * 0.3f), 4 + difficulty * 2, 5,
				this == Clockwise ? CStateStatic.purpleReverseCard : CStateStatic.greenReverseCard);
			unit = Vector2.Transform(unit, rotateGap);
			boss.values[0] = unit.X;
			boss.values[1] = unit.Y;
			CGame.se.play(EAudioIndex.tan00.getAsset());
		}
	}
}
