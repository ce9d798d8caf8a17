/*
 * Enemy AI state that waits a difficulty-dependent number of frames and then fires one spread of
 * aimed shots at the player's position. In that same frame it hands the AI slot to the reserved
 * entry. Four tables indexed by the difficulty give the wait, the shot count and the slow and fast
 * speeds. On the lunatic difficulty a ring of 36 white rice shots is fired as well.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f6.ai {
	/// <summary>
	/// 難易度に応じた時間の後、自機付近へばらけた狙い弾を発射します。
	/// </summary>
	internal sealed class ZakoAimedBurstState : CState<CVariableOwner, object> {
		/// <summary>
		/// Index 0 of every table is zero. At that difficulty the wait ends on counter 1 and no
		/// aimed shots are fired, but the sound still plays.
		/// </summary>
		private readonly int[] limit = new int[] { 0, 50, 10, 10 };
		private readonly int[] gunport = new int[] { 0, 2, 4, 7 };
		private readonly float[] slow = new float[] { 0f, 2.5f, 3f, 4f };
		private readonly float[] fast = new float[] { 0f, 2.5f, 4.2f, 6.8f };
		private readonly string tan00 = EAudioIndex.tan00.ToString();

		public override void setup(CVariableOwner entity, object privateMembers) {
			entity.resetCounter();
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime) {
			CEnemy owner = (CEnemy)entity.owner;
			int difficulty = (int)CVolatileData.difficulty;
			// The volley is fired in the same update call that sets nextState to the reserved
			// entry.
			if(entity.counter > limit[difficulty]) {
				entity.nextState = CAIList.reserved;
				int ways = gunport[difficulty];
				float speedFast = fast[difficulty];
				float speedSlow = slow[difficulty];
				Vector2 target = CPlayer.instance.position;
				for(int i = ways; --i >= 0; ) {
					CShot shot = CShotManager.enemy.create(
						CStateShotDefault.enemy, CStateStatic.blackDuplex, owner.position);
					Quaternion rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
						MathHelper.ToRadians(CStaticRandom.random.Next(-20, 20)));
					// The vector to the player is rotated before Normalize, so the shot speed
					// comes only from the interpolated value.
					Vector2 direction = Vector2.Transform(target - owner.position, rotation);
					direction.Normalize();
					// Speed is interpolated between the slow and fast table values by shot index i
					// out of ways. This gives each shot in the spread a different speed, unless
					// both values are equal, as at index 1 where both are 2.5.
					shot.velocity = direction *
						CInterpolate.lerpClampLinear(speedSlow, speedFast, i, ways);
					shot.vector2Angle = shot.convertToAngleNOOP;
				}
				if(CVolatileData.difficulty == EDifficulty.lunatic) {
					const int RING = 36;
					// A random base angle in [0, 2π) turns the whole ring. Each shot adds an
					// interpolated share of a full turn, taken from r out of 36.
					float baseAngle = (float)CStaticRandom.random.NextDouble() * MathHelper.TwoPi;
					for(int r = RING; --r >= 0; ) {
						CShot ringShot = CShotManager.enemy.create(
							CStateShotDefault.enemy, CStateStatic.whiteRice, owner.position);
						ringShot.vector2Angle = ringShot.convertToAngleNOOP;
						ringShot.velocity = new Vector2(0f, 4f);
						ringShot.angle = baseAngle +
							CInterpolate.lerpClampLinear(0f, MathHelper.TwoPi, r, RING);
					}
				}
				// One sound plays per burst, after both the aimed spread and the ring.
				CGame.se.play(tan00);
			}
		}

		public override void draw(CVariableOwner entity,
			object privateMembers, GameTime gameTime) { }

		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState) { }

		public static readonly IState<CVariableOwner, object> instance = new ZakoAimedBurstState();
		private ZakoAimedBurstState() { }
	}
}
