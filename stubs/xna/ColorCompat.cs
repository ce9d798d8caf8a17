// XNA 3.1 にあって MonoGame にない Color.TransparentWhite の互換（C# 14 の静的拡張プロパティ）。
namespace Microsoft.Xna.Framework
{
	public static class ColorCompat
	{
		extension(Color)
		{
			/// <summary>透明な白 (255, 255, 255, 0)。</summary>
			public static Color TransparentWhite => new Color(255, 255, 255, 0);
		}
	}
}
