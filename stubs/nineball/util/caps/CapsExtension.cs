// 作者のフレームワーク brarozo.nineball の代役（機能の有無の表示）。ゲームの呼び出し方から書いたもの。
namespace brarozo.nineball.util.caps
{
	public static class CapsExtension
	{
		/// <summary>真なら「○」、偽なら「×」を返します。</summary>
		public static string ToStringOX(this bool value)
		{
			return value ? "○" : "×";
		}
	}
}
