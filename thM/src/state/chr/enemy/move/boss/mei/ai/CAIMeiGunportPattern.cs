/*
 * Fires alternating volleys every 60 counts. Even-numbered volleys use gunportSeed shots with the
 * seed state and graphics, and odd-numbered ones use gunportCircle shots with the default enemy
 * state and cyan graphics. enemy.patternCount, zeroed in setup, carries both the alternation and
 * the direction flip from one call to the next.
 */
using System;

using Microsoft.Xna.Framework;

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;

namespace brarozo.thM.state.chr.enemy.move.boss.mei.ai
{
	/// <summary>メイ用直線・円形自層AIです。</summary>
	class CAIMeiGunportPattern : CState<CVariableOwner, object>
	{
		/// <summary>直線状に弾を撃つAIです。</summary>
		public static readonly IState<CVariableOwner, object>
			Sparse = new CAIMeiGunportPattern(3, 12, CStateSeed.Straight, CStateStatic.coralBig);

		/// <summary>円状に弾を撃つAIです。</summary>
		public static readonly IState<CVariableOwner, object>
			Dense = new CAIMeiGunportPattern(3, 20, CStateSeed.Curve, CStateStatic.greenBig);

		private readonly int gunportSeed;
		private readonly int gunportCircle;
		private readonly IState seed;
		private readonly IState graphics;

		private CAIMeiGunportPattern(int gunportSeed, int gunportCircle, IState seed, IState graphics)
		{
			this.gunportSeed = gunportSeed;
			this.gunportCircle = gunportCircle;
			this.seed = seed;
			this.graphics = graphics;
		}

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Resetting both the counter and patternCount makes every entry start with a seed
			// volley.
			entity.resetCounter();
			((CEnemy)entity.owner).patternCount = 0;
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;

			// 60フレーム毎に弾を撃つ
			if(counter % 60 == 0)
			{
				// This is a post-increment, so patternCount 0, 2 and 4 give seed volleys and 1, 3
				// and 5 give circle volleys; afterwards it holds 1, 2, 3 and so on.
				bool isSeed = (enemy.patternCount++ & 1) == 0;
				int gunport = isSeed ? gunportSeed : gunportCircle;
				Vector2 aim = CPlayer.instance.position - enemy.position;

				// プレイヤーが近すぎると射撃中止
				if(aim.LengthSquared() > 8f * 8f)
				{
					aim.Normalize();
					aim *= 4;

					IState state = isSeed ? seed : CStateShotDefault.enemy;
					IState animeState = isSeed ? graphics : CStateStatic.cyanDuplex;

					for(int i = gunport; --i >= 0; )
					{
						CShot shot = CShotManager.enemy.createDelayShot(
							state, animeState, enemy.position);
						shot.vector2Angle = shot.convertToAngleNOOP;
						// After the increment, patternCount % 6 == 1 holds only on volleys 1, 7,
						// 13 and so on, so one volley in six moves toward the player and the other
						// five move away.
						shot.velocity = aim * (enemy.patternCount % 6 == 1 ? 1 : -1);
						// Shot angles are interpolated between 0 and 2π by i out of gunport; with
						// 3 shots, i runs 2, 1, 0.
						shot.angle = CInterpolate.lerpClampLinear(
							0f, (float)Math.PI * 2, i, gunport);
					}
				}

				CGame.se.play(EAudioIndex.tan01.getAsset());
			}
		}

		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }
		
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{ /* NOOP */ }
	}
}
