namespace brarozo.thM.data {
	/// <summary>
	/// <see cref="CONTENT_ID"/>の拡張メソッド
	/// </summary>
	static class CONTENT_IDExtension {
		/// <summary>
		/// アセット名 (Content/&lt;名前&gt;.xnb の名前) を取得します。
		/// </summary>
		/// <param name="id">コンテンツの番号</param>
		/// <returns>アセット名</returns>
		public static string getAssetName(this CONTENT_ID id) {
			// The asset name is the enum member name, so renaming a member changes which file is
			// loaded.
			return id.ToString();
		}
	}
}
