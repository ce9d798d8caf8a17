/*
 * Runs a 129-frame cycle on a boss. While mod is below 112, every third frame spawns a ring of
 * aqua bullets around the boss; the ring's radius goes from 48 toward 8 and it spins with the
 * counter. At mod 0, four lasers spawn, all carrying the boss-to-player angle.
 * character.patternCount counts cycles, and its parity picks both the laser state and the ring's
 * spin direction.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.system.device;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.mei;
using CStateLaser = brarozo.thM.state.chr.laser.mei.CStateLaser;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai {
	internal sealed class MeiAquaRingLaserState : CState<CVariableOwner, object> {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new MeiAquaRingLaserState();

		private MeiAquaRingLaserState() {
		}
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
			CEnemy character = (CEnemy)entity.owner;
			character.patternCount = 0;
			character.decay = 15f;
		}

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			int counter = entity.counter;
			CEnemy character = (CEnemy)entity.owner;
			int mod = counter % 129;
			// patternCount is read here before the mod 0 case increments it. At counter 0 the
			// value is 0 (spin +1, laser plus), and frames 3 to 111 then see 1 and spin -1.
			if (mod < 112 && mod % 3 == 0) {
				CGame.se.play(EAudioIndex.tan01.getAsset());
				float distance = CInterpolate.lerpClampInQuad(48, 8, mod, 112);
				int rotateDir = ((character.patternCount & 1) == 0) ? 1 : -1;
				// Indexed by difficulty, which must be 0 to 3, giving 3, 4, 8 or 12 bullets per
				// ring.
				int[] patternTable = new int[] { 3, 4, 8, 12 };
				int maxShot = patternTable[(ushort)CVolatileData.difficulty];
				int shot = maxShot;
				while (--shot >= 0) {
					// shot out of maxShot places each bullet around the full turn. counter × 0.05
					// radians spins the whole ring, for example by 3 radians at counter 60.
					float angle =
						CInterpolate.lerpClampLinear(0, MathHelper.Pi * 2, shot, maxShot) +
						counter * 0.05f * rotateDir;
					Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle);
					Vector2 bulletPosition =
						Vector2.Transform(Vector2.UnitY * distance, rotate);
					CShot bullet = CShotManager.enemy.createDelayShot(
						CStateShotDefault.enemy, CStateStatic.aquaBall,
						character.position + bulletPosition);
					bullet.vector2Angle = bullet.convertToAngleNOOP;
					bullet.velocity = Vector2.UnitY * 2.7f;
					// The bullet angle is set a quarter turn from its placement angle, on the side
					// given by rotateDir. The angle converter is replaced with the NOOP one before
					// this assignment.
					bullet.angle = angle + MathHelper.PiOver2 * rotateDir;
				}
			}
			switch (mod) {
				case 0: {
					IState laserState =
						((character.patternCount++ & 1) == 0) ?
						CStateLaser.plus : CStateLaser.minus;

					Vector2 origin = character.position - CPlayer.instance.position;
					// Atan2 in radians is scaled by 65536 to a fixed-point int, so 1.0 radian
					// becomes 65536.
					int angle = (int)(Math.Atan2(origin.Y, origin.X) * 0x10000);

					int laserTotal = 4;
					while (--laserTotal >= 0) {
						CLaser laser = CLaserManager.enemy.create(
							laserState, CStateGraphics.redBall,
							character.position, new Vector2(20, 480));
						laser.vector2Angle = laser.convertToAngleNOOP;
						laser.angle2Vector = laser.convertToVelocityNOOP;
						laser.parent = character;
						laser.delay = 60;
						// Packs the laser index 0–3 into the low two bits, with the shifted angle
						// above it. For example, 65536 << 2 = 262144, and adding index 3 gives
						// 262147.
						laser.patternCount = laserTotal + (angle << 2);
					}
					CGame.se.play(EAudioIndex.lazer00.getAsset());
					break;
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
	}
}
