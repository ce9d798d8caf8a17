/*
 * Runs a 360-frame cycle on a boss while the "marisa_ex03" gun-port bullet events run every frame.
 * Frame 1 creates one laser parented to the boss, aimed at the player and clamped to a 60° window.
 * Frame 121 plays a sound and raises decay to 12. Frame 300 drops decay to 6 and starts a 60-frame
 * move to a random point within ±20 by ±10 of home. setup clears the boss AI move entity's state.
 * teardown zeroes the camera path's fromGap and queues this same state.
 */
using System;
using System.Collections.Generic;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.system.device;
using brarozo.nineball.util.math;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.laser;
using brarozo.thM.state.chr.laser.marisa;
using CStateLaser = brarozo.thM.state.chr.laser.marisa.CStateLaser;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack {
	internal sealed class MarisaLaserGunPortState : CState<CVariableOwner, object> {
		/// <summary>インスタンスです。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new MarisaLaserGunPortState();

		private readonly List<GunPortBulletEvent> bulletGroup =
			GunPortDefinition.BULLET["marisa_ex03"];

		#region コンストラクタ
		private MarisaLaserGunPortState() {
		}
		#endregion
		#region IState メンバ

		public override void setup(CVariableOwner entity, object privateMembers) {
			CEnemy character = (CEnemy)entity.owner;
			entity.resetCounter();
			character.resetCounter();
			((CEntity)EBossAI.move.getEntity(character)).setEmptyState();
		}

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;

			// Frame 0 of each cycle does nothing, and the cases repeat at 361, 481 and 660.
			switch (counter % 360) {
				case 001: {
						CLaser laser = CLaserManager.enemy.create(CStateLaser.minus,
							CStateGraphics.wheatBall,
							enemy.position, new Vector2(280, 480));
						laser.vector2Angle = laser.convertToAngleNOOP;
						laser.angle2Vector = laser.convertToVelocityNOOP;
						laser.parent = enemy;
						// This delay of 120 frames is the same gap as the one to the case at frame
						// 121.
						laser.delay = 120;
						laser.angle = convertToAngleFromVelocity(
							CPlayer.instance.position - enemy.position);
						float up = MathHelper.ToRadians(30 + 90 + 90);
						// up is 210° and down is 150°. A player straight along +Y gives 90° + 90°
						// = 180°, the centre of the window, while a player along -X gives 270° and
						// is clamped to 210°.
						float down = MathHelper.ToRadians(-30 + 90 + 90);
						if (laser.angle > up) {
							laser.angle = up;
						} else if (laser.angle < down) {
							laser.angle = down;
						}
						laser.scale = new Vector2(240, 400);
						CGame.se.play(EAudioIndex.power2.getAsset());
						enemy.decay = 4;
						break;
					}
				case 001 + 120:
					CGame.se.play(EAudioIndex.power2.getAsset());
					enemy.decay = 12;
					break;
				case 001 + 120 + 179: {
						enemy.decay = 6;
						float width = 20;
						float height = 10;
						float x =
							enemy.homePosition.X - width + (width * 2 *
							CStaticRandom.random.nextFloat());
						float y =
							enemy.homePosition.Y - height + (height * 2 *
							CStaticRandom.random.nextFloat());
						enemy.moveSlowdown(new Vector2(x, y), 60);
						break;
					}
			}
			// This runs on every frame of the cycle, after whichever case matched.
			GunPortUtils.occurGunPortBulletEvent(enemy, bulletGroup);
		}

		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime
		) {
			// DoNothing
		}

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState
		) {
			CEnemy enemy = (CEnemy)entity.owner;
			CCameraPath.instance.fromGap = Vector3.Zero;
			entity.nextState = this;
		}
		#endregion

		/// <summary>
		/// 2次元ベクトルから角度へ変換します。
		/// </summary>
		/// <param name="v">変換元のベクトル</param>
		/// <returns>変換後の角度</returns>
		private static float convertToAngleFromVelocity(Vector2 v) {
			// Adds a quarter turn to Atan2, so (1, 0) maps to 90°, (0, 1) to 180° and (0, -1) to
			// 0°.
			return (float)Math.Atan2(v.Y, v.X) + MathHelper.PiOver2;
		}
	}
}
