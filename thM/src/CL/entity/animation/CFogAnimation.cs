/*
 * Interpolates background fog (color, near and far distance) for the generic animation base
 * through one shared instance. The base reads each key's length and next index through getInterval
 * and getNext, and calls interpolate with a linear amount. interpolate reshapes that amount with a
 * CInterpolate method chosen by name, then blends the start and end values.
 */
using System;
using System.Collections.Generic;
using brarozo.nineball.data.animation;
using brarozo.nineball.util.math;
using brarozo.thM.CPD.camerapath;
using Microsoft.Xna.Framework;

namespace brarozo.thM.CL.entity.animation
{
	/// <summary>
	/// 背景のフォグのアニメーションです。
	/// </summary>
	internal sealed class CFogAnimation : CAnimation<CFogAnimationData, CFogAnimationData.SFogData>
	{
		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		public static readonly CFogAnimation instance = new CFogAnimation();

		/// <summary>
		/// new できないようにデフォルトコンストラクタを private に。
		/// </summary>
		private CFogAnimation()
		{
		}

		/// <summary>
		/// 名前で引いた補間関数の表。
		/// </summary>
		private static readonly Dictionary<string, Func<float, float, float>> amountFunctions =
			new Dictionary<string, Func<float, float, float>>();

		/// <summary>
		/// 線形の割合を、<see cref="CInterpolate"/> の指定された名前の割合関数で変換します。
		/// </summary>
		/// <param name="interpolate">割合関数の名前（例: amountLinearClamp）。</param>
		/// <param name="amount">線形の割合（0～1）。</param>
		/// <returns>変換後の割合。</returns>
		public static float getAmount(string interpolate, float amount)
		{
			Func<float, float, float> function;
			// The first call with a given name binds the method by reflection and caches the
			// delegate, so later calls only do a dictionary lookup; a null name makes TryGetValue
			// throw.
			if (!amountFunctions.TryGetValue(interpolate, out function))
			{
				// Delegate.CreateDelegate throws if CInterpolate has no static method with this
				// name taking two floats and returning a float, so key data must name an existing
				// method.
				function = (Func<float, float, float>)Delegate.CreateDelegate(
					typeof(Func<float, float, float>), typeof(CInterpolate), interpolate);
				amountFunctions.Add(interpolate, function);
			}
			// The second argument is always fixed at 1 here.
			return function(amount, 1f);
		}

		/// <summary>
		/// キーの長さを取得します。
		/// </summary>
		public override int getInterval(CFogAnimationData key)
		{
			return key.interval;
		}

		/// <summary>
		/// 次のキーの添字を取得します。
		/// </summary>
		public override int getNext(CFogAnimationData key)
		{
			return key.next;
		}

		/// <summary>
		/// キーの開始値から終了値までを補間します。
		/// </summary>
		public override CFogAnimationData.SFogData interpolate(CFogAnimationData key, float amount)
		{
			amount = getAmount(key.interpolate, amount);
			CFogAnimationData.SFogData result;
			// Example: with start near 10, end near 30 and a reshaped amount of 0.5, near becomes
			// 20; MathHelper.Lerp does not clamp, so an amount outside 0 to 1 extrapolates near
			// and far.
			result.color = Color.Lerp(key.start.color, key.end.color, amount);
			result.near = MathHelper.Lerp(key.start.near, key.end.near, amount);
			result.far = MathHelper.Lerp(key.start.far, key.end.far, amount);
			return result;
		}
	}
}
