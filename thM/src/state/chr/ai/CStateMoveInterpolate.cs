/*
 * Moves a character from where it stood at setup toward the AI's target, along a Lerp path
 * weighted by the AI's getAmount, by setting the character's velocity on each update instead of
 * its position. setup stores the start point and resets the counter, so it must run before update.
 * Subclasses can override getPosition to bend the path while update keeps the stepping and the
 * stop rule.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.ai
{
	/// <summary>
	/// 開始位置から目標位置まで、<see cref="CMoveAI.getAmount"/> の補間で移動させる状態です。
	/// </summary>
	internal class CStateMoveInterpolate : CState<CMoveAI, CCharacter>
	{
		/// <summary>この状態の唯一の実体。</summary>
		public static readonly IState<CMoveAI, CCharacter> instance = new CStateMoveInterpolate();

		/// <summary>コンストラクタ。</summary>
		protected CStateMoveInterpolate()
		{
		}

		/// <summary>開始位置を記録します。</summary>
		/// <param name="entity">移動AI。</param>
		/// <param name="privateMembers">移動させるキャラクタ。</param>
		public override void setup(CMoveAI entity, CCharacter privateMembers)
		{
			entity.firstPosition = privateMembers.position;
			entity.resetCounter();
		}

		/// <summary>次のフレームの位置へ向かう速度を与え、到着したら終了します。</summary>
		/// <param name="entity">移動AI。</param>
		/// <param name="privateMembers">移動させるキャラクタ。</param>
		/// <param name="gameTime">ゲーム内時刻。</param>
		public override void update(CMoveAI entity, CCharacter privateMembers, GameTime gameTime)
		{
			int next = entity.counter + 1;
			// Stops once the step after the current counter would pass travelTime: with travelTime
			// 10, counter 9 still aims at frame 10, while counter 10 gives next 11 and halts.
			if (next > entity.travelTime)
			{
				privateMembers.velocity = Vector2.Zero;
				if (entity.autoDispose)
				{
					entity.nextState = CState.empty;
				}
				return;
			}
			// Velocity is the gap to the next frame's point, so one move by this velocity puts the
			// character on that point.
			privateMembers.velocity = getPosition(entity, next) - privateMembers.position;
		}

		/// <summary>指定フレームでの位置を求めます。</summary>
		/// <param name="entity">移動AI。</param>
		/// <param name="now">開始からのフレーム数。</param>
		/// <returns>位置。</returns>
		protected virtual Vector2 getPosition(CMoveAI entity, int now)
		{
			// The weight comes from getAmount(now, travelTime), so the shape of the motion is set
			// by the AI, not by this state.
			return Vector2.Lerp(entity.firstPosition, entity.targetPosition,
				entity.getAmount(now, entity.travelTime));
		}
	}
}
