/*
 * Lookup tables keyed by EDirectivity. For each value they hold a function that maps a shot to an
 * angle, plus a flag saying whether that value is directional. Both five-slot arrays are filled
 * once in the static constructor. The extension methods index them by the enum's integer value, so
 * a value outside 0 to 4 throws IndexOutOfRangeException.
 */
using System;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot.anime
{
	/// <summary>
	/// <see cref="EDirectivity" />の拡張メソッド定義クラスです。
	/// </summary>
	static class EDirectivityExtention
	{
		/// <summary>
		/// 全要素が格納された配列を参照します。
		/// </summary>
		static readonly Func<CShotBase, float>[] funcList =
			new Func<CShotBase, float>[5];

		/// <summary>
		/// 全要素が格納された配列を参照します。
		/// </summary>
		static readonly bool[] directivity = new bool[5];

		/// <summary>
		/// <see cref="EDirectivity" />の拡張メソッド定義クラスです。
		/// </summary>
		static EDirectivityExtention()
		{
				funcList[(int)EDirectivity.none] = s => 0f;
				// round001 and round010 grow with the shot's counter at 0.005 and 0.2 per count.
				// At counter 100 they give 0.5 and 20.
				funcList[(int)EDirectivity.round001] = s => s.counter * 0.005f;
				funcList[(int)EDirectivity.round010] = s => s.counter * 0.2f;
				// The two directional entries follow the shot's own angle, and bipolar points the
				// opposite way by adding π.
				funcList[(int)EDirectivity.playerShot] = s => s.angle;
				funcList[(int)EDirectivity.bipolar ] =
					s => s.angle + (float)Math.PI;
				directivity[(int)EDirectivity.none               ] = false;
				directivity[(int)EDirectivity.round001       ] = false;
				directivity[(int)EDirectivity.round010      ] = false;
				directivity[(int)EDirectivity.playerShot] = true;
				directivity[(int)EDirectivity.bipolar    ] = true;
		}

		/// <summary>
		/// インデックス値を指定し、対応する値を取得します。
		/// </summary>
		/// <param name="index">EDirectivityインデックス値。</param>
		/// <returns>directivity値。</returns>
		public static bool isDirectivity(this EDirectivity index)
		{
			return directivity[(int)index];
		}

		/// <summary>
		/// インデックス値を指定し、対応する値を取得します。
		/// </summary>
		/// <param name="index">EDirectivityインデックス値。</param>
		/// <returns>回転関数。</returns>
		public static Func<CShotBase, float> getDelegate(this EDirectivity index)
		{
			return funcList[(int)index];
		}

		/// <summary>
		/// 指定したインデックスの回転関数を弾に対して呼び出します。
		/// </summary>
		/// <param name="index">指定するindex。</param>
		/// <param name="shot">操作する弾。</param>
		public static void rotate(this EDirectivity index, CShotBase shot)
		{
			// The returned angle is discarded, so this only runs the function. Use getDelegate to
			// obtain the value.
			funcList[(int)index](shot);
		}
	}
}
