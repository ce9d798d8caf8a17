// 作者のフレームワーク brarozo.nineball の代役（補間・乱数・ベクトルの補助）。ゲームの呼び出し方から書いたもの。
using System;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.util.math
{
	/// <summary>
	/// 補間。amount*はnow/limitの割合を曲線で変換し、lerp*はstartからendまでをその割合で補間します。
	/// *Clampは割合を0～1に収めます。
	/// </summary>
	public static class CInterpolate
	{
		public static float amountLinear(float now, float limit) { return now / limit; }
		public static float amountLinearClamp(float now, float limit) { return MathHelper.Clamp(now / limit, 0f, 1f); }
		public static float amountInQuadClamp(float now, float limit) { float t = amountLinearClamp(now, limit); return t * t; }
		public static float amountOutQuadClamp(float now, float limit) { float t = amountLinearClamp(now, limit); return t * (2f - t); }
		public static float amountInCirc(float now, float limit) { float t = now / limit; return 1f - (float)Math.Sqrt(1f - t * t); }
		public static float amountInCircClamp(float now, float limit) { return amountInCirc(MathHelper.Clamp(now, 0f, limit), limit); }
		public static float amountOutCirc(float now, float limit) { float t = now / limit - 1f; return (float)Math.Sqrt(1f - t * t); }
		public static float amountOutCircClamp(float now, float limit) { return amountOutCirc(MathHelper.Clamp(now, 0f, limit), limit); }

		public static float lerpClamp(float start, float end, float amount) { return MathHelper.Lerp(start, end, MathHelper.Clamp(amount, 0f, 1f)); }
		public static float lerpLinear(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, amountLinear(now, limit)); }
		public static float lerpClampLinear(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, amountLinearClamp(now, limit)); }
		public static float lerpClampInQuad(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, amountInQuadClamp(now, limit)); }
		public static float lerpClampOutQuad(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, amountOutQuadClamp(now, limit)); }
		public static float lerpClampInCirc(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, amountInCircClamp(now, limit)); }
		public static float lerpOutExpo(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, now >= limit ? 1f : 1f - (float)Math.Pow(2, -10 * now / limit)); }
		public static float lerpOutQuint(float start, float end, float now, float limit) { return MathHelper.Lerp(start, end, 1f - (float)Math.Pow(1f - now / limit, 5)); }
	}

	/// <summary>補間の種類。</summary>
	public enum EInterpolate
	{
		Linear,
		Spline,
	}

	public static class EInterpolateExtension
	{
		/// <summary>(now, limit)から0～1の割合を返す関数を取得します。Splineは両端がなめらかなエルミート曲線です。</summary>
		public static Func<float, float, float> getAmountFunction(this EInterpolate interpolate)
		{
			if (interpolate == EInterpolate.Spline)
			{
				return (now, limit) => MathHelper.SmoothStep(0f, 1f, CInterpolate.amountLinearClamp(now, limit));
			}
			return CInterpolate.amountLinearClamp;
		}
	}

	/// <summary>共有の乱数。</summary>
	public static class CStaticRandom
	{
		public static Random random = new CRandom(Environment.TickCount);

		/// <summary>指定の種で乱数列を作り直します。</summary>
		public static void reset(int seed)
		{
			random = new CRandom(seed);
		}
	}

	/// <summary>種から決まる乱数列を返す乱数。</summary>
	public class CRandom : Random
	{
		public CRandom(int seed) : base(seed) { }
	}

	/// <summary>System.Randomの拡張。</summary>
	public static class RandomExtension
	{
		/// <summary>[0, 1)の乱数。</summary>
		public static float nextFloat(this Random random)
		{
			return (float)random.NextDouble();
		}

		/// <summary>[min, max)の乱数。</summary>
		public static float Next(this Random random, float min, float max)
		{
			return min + (max - min) * random.nextFloat();
		}

		/// <summary>[-range, range)の乱数。</summary>
		public static float nextBlur(this Random random, float range)
		{
			return (random.nextFloat() * 2f - 1f) * range;
		}
	}

	/// <summary>MathHelperの補い（ゲームは別名を置くだけで、メンバは使いません）。</summary>
	public static class MathHelperEx { }

	/// <summary>2次元ベクトルの補助。</summary>
	public static class CVectorUtil
	{
		/// <summary>長さlengthで角度angle（ラジアン、X軸から）のベクトルを作ります。</summary>
		public static Vector2 createVector2(float length, float angle)
		{
			return new Vector2((float)Math.Cos(angle) * length, (float)Math.Sin(angle) * length);
		}

		/// <summary>正規化します。長さ0ならfallbackを返します。</summary>
		public static Vector2 normalize(this Vector2 v, Vector2 fallback)
		{
			return v == Vector2.Zero ? fallback : Vector2.Normalize(v);
		}

		/// <summary>向きを保って長さlengthにします。長さ0ならfallbackの向きにします。</summary>
		public static Vector2 normalize(this Vector2 v, Vector2 fallback, float length)
		{
			return normalize(v, fallback) * length;
		}

		/// <summary>angleラジアン回転します。</summary>
		public static Vector2 rotate(this Vector2 v, float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			return new Vector2(v.X * c - v.Y * s, v.X * s + v.Y * c);
		}

		public static Point toPoint(this Vector2 v)
		{
			return new Point((int)v.X, (int)v.Y);
		}

		/// <summary>外積（Z成分）。</summary>
		public static float cross(Vector2 a, Vector2 b)
		{
			return a.X * b.Y - a.Y * b.X;
		}

		/// <summary>点pから線分abまでの距離の2乗。</summary>
		public static float distancePointToLineSquared(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 ab = b - a;
			float t = ab == Vector2.Zero ? 0f : MathHelper.Clamp(Vector2.Dot(p - a, ab) / ab.LengthSquared(), 0f, 1f);
			return Vector2.DistanceSquared(p, a + ab * t);
		}
	}
}
