/*
 * Fires a rotating sweep of volleys from two singleton instances that differ only in turn
 * direction. setup aims a unit vector at the player, turns it a quarter turn opposite to the
 * per-volley step, and stores it in character.values[0] and [1]. Every 8 frames, update fires from
 * that vector, turns it by π/11 and writes it back, so the running aim lives on the character
 * rather than in the shared instance. After 12 volleys, CounterClockwise hands over to Clockwise,
 * and Clockwise hands over to SpiralShotState.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.SpiralPattern {
	internal sealed class HyugaRotatingShotState : CState<CVariableOwner, object> {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> Clockwise =
			new HyugaRotatingShotState(1);

		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> CounterClockwise =
			new HyugaRotatingShotState(-1);

		/// <summary>
		/// Volleys fire at counter 0, 8, …, 88, and the check at counter 96 switches state.
		/// </summary>
		private const int EXPIRES = 12;

		private readonly Quaternion firstRotate;

		private readonly Quaternion rotateGap;

		private HyugaRotatingShotState(int dir) {
			Vector3 axis = Vector3.UnitZ;
			firstRotate = Quaternion.CreateFromAxisAngle(axis, -MathHelper.PiOver2 * dir);
			// Over 12 volleys the aim moves from a quarter turn off the player, through 11 steps
			// of π/11, to a quarter turn off on the other side.
			rotateGap = Quaternion.CreateFromAxisAngle(axis, MathHelper.Pi / 11 * dir);
		}
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
			CEnemy character = (CEnemy)entity.owner;
			Vector2 unit =
				CVectorUtil.normalize(
					CPlayer.instance.position - character.position,
					Vector2.UnitY);
			unit = Vector2.Transform(unit, firstRotate);
			character.values[0] = unit.X;
			character.values[1] = unit.Y;
		}

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			int counter = entity.counter;
			if ((counter % 8) == 0) {
				if ((counter / 8) < EXPIRES) {
					CEnemy character = (CEnemy)entity.owner;
					Vector2 unit = new Vector2(
						character.values[0], character.values[1]);
					shot(character.position, unit);
					unit = Vector2.Transform(unit, rotateGap);
					character.values[0] = unit.X;
					character.values[1] = unit.Y;
					CGame.se.play(EAudioIndex.tan00.getAsset());
				} else {
					entity.nextState = (this == CounterClockwise) ? Clockwise : SpiralShotState.instance;
				}
			}
		}

		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
		}

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState
		) {
		}
		#endregion

		private void shot(Vector2 position, Vector2 unit) {
			shotA(position, unit);
			shotB(position, unit);
		}

		private void shotA(Vector2 position, Vector2 unit) {
			int difficulty = (ushort)CVolatileData.difficulty;
			Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.ToRadians(2f));
			int shotGroup = 2;
			while (--shotGroup >= 0) {
				// Group 1 runs first, with max = 2 (plus 1 on odd difficulty), 7 bullets per
				// column and a rate step of 0.6. Group 0 follows, with max = 3 (plus 1), 5 bullets
				// and a step of 0.7.
				int max = 3 - shotGroup + (difficulty & 1);
				int length = 5 + shotGroup * 2;
				float speed = 0.7f - shotGroup * 0.1f;
				Vector2 v = CVectorUtil.rotate(unit, MathHelper.ToRadians(-2) * max * 0.5f);
				int shot = max;
				while (--shot >= 0) {
					// Bullets in one column share a direction but are scaled by rising rates. For
					// group 0 the rates are 0.9, 1.6, 2.3, 3.0 and 3.7.
					float rate = 0.9f + shotGroup * 0.1f;
					int total = length;
					while (--total >= 0) {
						CShot bullet = CShotManager.enemy.createDelayShot(
							CStateShotDefault.enemy,
							CStateStatic.greenReverseEllipse,
							position, 5);
						bullet.velocity = v * rate;
						rate += speed;
					}
					v = Vector2.Transform(v, rotate);
				}
			}
		}

		private void shotB(Vector2 position, Vector2 unit) {
			// For example, difficulty 1 gives a limit of 2.0, which is stored squared as 4.0.
			float limit = 1.5f + (ushort)CVolatileData.difficulty * 0.5f;
			Vector2 u = CVectorUtil.rotate(unit, MathHelper.PiOver2);
			Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver4 * 0.5f);
			int total = 9;
			while (--total >= 0) {
				CShot bullet = CShotManager.enemy.create(
					CStateShotDefault.enemy,
					CStateStatic.purpleReverseBig,
					position);
				bullet.velocity = u * 10;
				// The acceleration opposes the launch direction, so these bullets start at speed
				// 10 and slow down. The nine launch directions are π/8 apart and cover half a
				// turn.
				bullet.accelerate = -u;
				bullet.velocityLimit = limit * limit;
				u = Vector2.Transform(u, rotate);
			}
		}
	}
}
