// 作者のフレームワーク brarozo.nineball の代役（コンテンツのキャッシュ）。ゲームの呼び出し方から書いたもの。
using Microsoft.Xna.Framework.Content;

namespace brarozo.nineball.data.content
{
	/// <summary>
	/// アセット名と、それを読み込むContentManagerを持つキャッシュ。
	/// </summary>
	public interface ICache
	{
		/// <summary>読み込みに使うContentManager。</summary>
		ContentManager mgrContent { set; }

		/// <summary>アセット名。</summary>
		string asset { get; }

		/// <summary>まだなら読み込みます。</summary>
		void load();
	}

	/// <summary>
	/// 初めて参照したときに読み込まれるコンテンツ。
	/// </summary>
	public class CCache<T> : ICache where T : class
	{
		/// <summary>読み込んだコンテンツ。</summary>
		private T cache;

		public CCache(string asset)
		{
			this.asset = asset;
		}

		public ContentManager mgrContent { private get; set; }

		public string asset { get; private set; }

		/// <summary>コンテンツ。未読み込みならここで読み込みます。</summary>
		public T src
		{
			get
			{
				if (cache == null)
				{
					cache = mgrContent.Load<T>(asset);
				}
				return cache;
			}
		}

		public void load()
		{
			T dummy = src;
		}

		public static implicit operator T(CCache<T> cache)
		{
			return cache.src;
		}
	}
}
