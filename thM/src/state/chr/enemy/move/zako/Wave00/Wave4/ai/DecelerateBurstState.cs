using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Wave4.ai
{
	/// <summary>
	/// 『6（動作しない温泉宿のポスター）』の予備動作AIです。
	/// </summary>
	internal sealed class DecelerateBurstState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new DecelerateBurstState();
		/// <summary>
		/// <see cref="DecelerateBurstState"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private DecelerateBurstState()
		{
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Entry starts a fast downward move at speed 6 with decay 1; update then damps it
			// until the enemy nearly stops.
			CEnemy enemy = (CEnemy)entity.owner;
			/* 減速 */
			enemy.decay = 1.0f;
			/* 速度 */
			enemy.velocity = Vector2.UnitY * 6.0f;
			// The counter restarts so the ring fires exactly 20 updates after entry.
			entity.resetCounter();
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;
			// Counter 0 is skipped, so the first update keeps the full 6.0; by counter 20 the
			// speed is 6 × 0.96^20 ≈ 2.65.
			if(counter > 0)
				enemy.velocity *= 0.96f;
			if(counter == 20)
			{
				/* 減速 */
				enemy.decay = 5.0f;
				// Indexed by difficulty, so only 0 to 3 are valid; any other value, including a
				// negative one wrapped by the ushort cast, throws IndexOutOfRangeException.
				int[] sum = new int[] { 12, 20, 24, 32 };
				int n = sum[(ushort)CVolatileData.difficulty];
				/* ロジック */
				int i = n;
				while(--i >= 0)
				{
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateShotDefault.enemy,
						chr.shot.anime.CStateStatic.orangeMicro,
						enemy.position);
					shot.vector2Angle = shot.convertToAngleNOOP;
					shot.velocity = Vector2.UnitY * 2.0f;
					// i runs from n−1 down to 0, so the ring has n evenly spaced angles from 0
					// that stop one step short of 2π, e.g. 30° apart when n is 12.
					shot.angle = CInterpolate.lerpClampLinear(0.0f, MathHelper.TwoPi, i, n);
				}
				// One sound per ring, not one per bullet.
				CGame.se.play(EAudioIndex.tan00.getAsset());
			}
			// This is checked on every update. From 6, the speed drops below 0.1 only after about
			// 101 damped updates, well after the ring at counter 20, so the ring fires first
			// unless something else changes the velocity.
			if(enemy.velocity.LengthSquared() < 0.01f)
				entity.nextState = CStateAimedBurst.instance;
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
