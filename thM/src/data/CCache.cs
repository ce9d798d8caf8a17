using brarozo.nineball.data.content;

namespace brarozo.thM.data
{
	/// <summary>
	/// CCacheを継承したThMコンテンツ管理クラスです。
	/// </summary>
	internal sealed class CCache<_T>
		: brarozo.nineball.data.content.CCache<_T> where _T : class
	{
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="id">コンテンツ名。</param>
		public CCache( CONTENT_ID id )
			: base( id.getAssetName( ) )
		{
		}

		/// <summary>
		/// CONTENT_IDからCCacheを返します。
		/// </summary>
		/// <param name="id">コンテンツ名。</param>
		/// <returns>ターゲットのコンテンツです。</returns>
		public static implicit operator CCache<_T>( CONTENT_ID id )
		{
			// Lets a CONTENT_ID stand wherever a CCache is expected. Each conversion builds a new
			// wrapper from the id's asset name.
			return new CCache<_T>( id );
		}
	}
}
