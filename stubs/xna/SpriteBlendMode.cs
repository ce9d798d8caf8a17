// XNA 3.1 にあって MonoGame にない SpriteBlendMode の互換型。
namespace Microsoft.Xna.Framework.Graphics
{
	/// <summary>
	/// XNA 3.1 のスプライト合成モード。
	/// </summary>
	public enum SpriteBlendMode
	{
		None = 0,
		AlphaBlend = 1,
		Additive = 2,
	}

	/// <summary>
	/// SpriteBlendMode を MonoGame の BlendState に直します。
	/// </summary>
	public static class SpriteBlendModeExtension
	{
		/// <summary>
		/// XNA 3.1 の AlphaBlend は乗算済みアルファではないので NonPremultiplied を使います。
		/// </summary>
		public static BlendState ToBlendState(this SpriteBlendMode mode)
		{
			switch (mode)
			{
				case SpriteBlendMode.Additive: return BlendState.Additive;
				case SpriteBlendMode.None: return BlendState.Opaque;
				default: return BlendState.NonPremultiplied;
			}
		}
	}
}
