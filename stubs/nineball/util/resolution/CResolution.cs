// 作者のフレームワーク brarozo.nineball の代役（解像度の変換）。ゲームの呼び出し方から書いたもの。
using brarozo.nineball.data;
using Microsoft.Xna.Framework;

namespace brarozo.nineball.util.resolution
{
	/// <summary>
	/// 解像度。ゲームの座標系は 640x480 です。
	/// </summary>
	public enum EResolution { initial, small, SCREEN }

	/// <summary>
	/// 解像度の拡張メソッド。
	/// </summary>
	public static class EResolutionExtension
	{
		/// <summary>解像度の幅と高さを取得します。</summary>
		public static Point getXY(this EResolution resolution)
		{
			return new Point(640, 480);
		}

		/// <summary>解像度を原点からの矩形で取得します。</summary>
		public static Rectangle toRect(this EResolution resolution)
		{
			Point p = resolution.getXY();
			return new Rectangle(0, 0, p.X, p.Y);
		}
	}

	/// <summary>
	/// 仮想画面の座標を実画面の座標へ変換します。
	/// </summary>
	public interface IResolution
	{
		/// <summary>仮想画面上の矩形を実画面上の矩形に変換します。</summary>
		Rectangle convertRectangle(Rectangle rect);

		/// <summary>仮想画面から実画面への変換行列。</summary>
		Matrix matrix { get; }
	}

	/// <summary>
	/// 縦横比を保ち、余白を付けて仮想画面を実画面に収めます。
	/// </summary>
	public sealed class CResolutionLetterBox : IResolution
	{
		/// <summary>余白の水平・垂直方向の配置。</summary>
		public EAlign alignHorizontal = EAlign.CENTER, alignVertical = EAlign.CENTER;

		private readonly Point virtualScreen, actual;
		private readonly Vector2 scale;

		/// <param name="virtualScreen">仮想画面の解像度。</param>
		/// <param name="actual">実画面の解像度。</param>
		/// <param name="stretch">縦横比を保たず引き伸ばすならtrue。</param>
		public CResolutionLetterBox(EResolution virtualScreen, EResolution actual, bool stretch)
		{
			this.virtualScreen = virtualScreen.getXY();
			this.actual = actual.getXY();
			scale = new Vector2((float)this.actual.X / this.virtualScreen.X, (float)this.actual.Y / this.virtualScreen.Y);
			if (!stretch)
			{
				scale = new Vector2(MathHelper.Min(scale.X, scale.Y));
			}
		}

		/// <summary>余白による位置のずれ。</summary>
		private Vector2 offset
		{
			get
			{
				return new Vector2((actual.X - virtualScreen.X * scale.X) * (int)alignHorizontal,
					(actual.Y - virtualScreen.Y * scale.Y) * (int)alignVertical) * 0.5f;
			}
		}

		public Rectangle convertRectangle(Rectangle rect)
		{
			Vector2 o = offset;
			return new Rectangle((int)(rect.X * scale.X + o.X), (int)(rect.Y * scale.Y + o.Y),
				(int)(rect.Width * scale.X), (int)(rect.Height * scale.Y));
		}

		public Matrix matrix
		{
			get { return Matrix.CreateScale(scale.X, scale.Y, 1f) * Matrix.CreateTranslation(new Vector3(offset, 0f)); }
		}
	}
}
