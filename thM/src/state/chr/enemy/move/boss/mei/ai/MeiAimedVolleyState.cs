/*
 * Boss attack that fires a mixed volley every 43 frames, but only while the player is more than 64
 * units away. Each volley fires one pair of duplex shots per gunport toward the player, each pair
 * turned by a random angle of up to ±90°. Widely turned pairs become white homing shots with a
 * child shot, and the others become aqua default shots. Three times as many pink balls follow,
 * spread around the direction pointing away from the player. Setup only resets the counter, and
 * draw and teardown do nothing.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai {
	/// <summary>
	/// ボス『メイ』の攻撃（眼鏡の追尾弾と両側弾とピンクの弾）。
	/// </summary>
	internal sealed class MeiAimedVolleyState : CState<CVariableOwner, object> {
		/// <summary>
		/// The difficulty enum cast to int indexes this array, so it must lie in 0..3. For example,
		/// index 2 gives 24 duplex pairs and 72 pink balls per volley.
		/// </summary>
		private int[] gunports = new int[] { 8, 16, 24, 32 };

		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			int time = entity.counter;
			CEnemy enemyEntity = (CEnemy)entity.owner;
			const int INTERVAL = 43;
			// This is true on counters 0, 43, 86 and so on. A volley skipped because the player is
			// too close is not retried before the next multiple of 43.
			if((time % INTERVAL) == 0) {
				Vector2 enemyPos = enemyEntity.position;
				Vector2 direction = CPlayer.instance.position - enemyPos;
				const int DISTANCE = 64;
				// Squared lengths are compared, so 64 becomes 4096. The check also keeps Normalize
				// from running on a zero-length direction.
				if(direction.LengthSquared() > DISTANCE * DISTANCE) {
					direction.Normalize();
					System.Random random = CStaticRandom.random;
					int gunport =  gunports[(int)CVolatileData.difficulty];
					// g counts down from gunport - 1 to 0. The g == 0 pass keeps angle at 0, so
					// one aqua pair always flies straight at the player.
					for(int g = gunport; --g >= 0; ) {
						Vector2 angleV = direction;
						float angle = 0f;
						if(g > 0) {
							// NextDouble in [0, 1) minus 0.5, times Pi, gives an angle in [-Pi/2,
							// Pi/2). The rotation about the Z axis turns the flat direction vector
							// by that angle.
							angle = ((float)random.NextDouble() - .5f) * MathHelper.Pi;
							Quaternion rotation = Quaternion.CreateFromAxisAngle(
								Vector3.UnitZ, angle);
							angleV = Vector2.Transform(direction, rotation);
						}
						// Pairs rotated by more than 1.0210176 radians either way use the white
						// homing states, and the rest use the aqua default states.
						bool isWhite = System.Math.Abs(angle) > 1.0210176f;
						IState shotAnime = isWhite
							? CStateStatic.whiteDuplex
							: CStateStatic.aquaDuplex;
						CShot mainShot = CShotManager.enemy.createDelayShot(
							isWhite ? CStateHoming.instance : CStateShotDefault.enemy,
							shotAnime, enemyPos);
						mainShot.vector2Angle = mainShot.convertToAngleNOOP;
						// Next(2, 4) returns 2 or 3 because its upper bound is exclusive. White
						// shots add 1.5, so their speed is 3.5 or 4.5, while aqua shots move at 2
						// or 3.
						mainShot.velocity = angleV * (random.Next(2, 4) + (isWhite ? 1.5f : 0f));
						CShot childShot = CShotManager.enemy.createDelayShot(
							isWhite ? CStateGlassesChild.instance : CStateShotDefault.enemy,
								shotAnime, enemyPos + angleV * 12);
						childShot.vector2Angle = mainShot.convertToAngleNOOP;
						childShot.velocity = mainShot.velocity;
						childShot.parent = mainShot;
					}
					int redGunport = gunport * 3;
					// The pink balls reuse the same random cone, but around -direction, and use
					// speed 4, 5 or 6 from Next(4, 7).
					for(int r = redGunport; --r >= 0; ) {
						float angle = ((float)random.NextDouble() - .5f) * MathHelper.Pi;
						Quaternion rotation = Quaternion.CreateFromAxisAngle(
							Vector3.UnitZ, angle);
						CShot shot = CShotManager.enemy.createDelayShot(
							CStateShotDefault.enemy, CStateStatic.pinkBall, enemyPos);
						shot.vector2Angle = shot.convertToAngleNOOP;
						shot.velocity = Vector2.Transform(-direction, rotation)
							* random.Next(4, 7);
					}
					// One sound plays per volley, not per shot.
					CGame.se.play(EAudioIndex.tan01.getAsset());
				}
			}
		}

		public override void draw(CVariableOwner entity,
			object privateMembers, GameTime gameTime) { }

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState) { }

		public static readonly IState<CVariableOwner, object> instance = new MeiAimedVolleyState();
		private MeiAimedVolleyState() { }
	}
}
