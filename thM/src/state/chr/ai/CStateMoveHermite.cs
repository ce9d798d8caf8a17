/*
 * Moves a character along a Hermite curve from its first position to its target, with the
 * interpolation base asking for the position at each frame since the move began.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.ai
{
	/// <summary>
	/// 開始位置から目標位置まで、<see cref="CMoveAI.tangent1"/>・<see cref="CMoveAI.tangent2"/>
	/// を接線とするエルミート曲線で移動させる状態です。
	/// </summary>
	internal sealed class CStateMoveHermite : CStateMoveInterpolate
	{
		/// <summary>この状態の唯一の実体。</summary>
		public static new readonly IState<CMoveAI, CCharacter> instance = new CStateMoveHermite();

		/// <summary>コンストラクタ。</summary>
		private CStateMoveHermite()
		{
		}

		/// <summary>指定フレームでの位置を求めます。</summary>
		/// <param name="entity">移動AI。</param>
		/// <param name="now">開始からのフレーム数。</param>
		/// <returns>位置。</returns>
		protected override Vector2 getPosition(CMoveAI entity, int now)
		{
			// Vector2.Hermite returns firstPosition at amount 0 and targetPosition at amount 1;
			// the tangents act per whole move, not per frame, so a longer travelTime does not
			// enlarge the curve's bulge.
			return Vector2.Hermite(entity.firstPosition, entity.tangent1, entity.targetPosition,
				entity.tangent2, CInterpolate.amountLinearClamp(now, entity.travelTime));
		}
	}
}
