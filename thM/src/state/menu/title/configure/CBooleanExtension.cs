namespace brarozo.thM.state.menu.title.configure
{
	/// <summary>
	/// bool型の拡張メソッドを格納するクラスです。
	/// </summary>
	internal static class CBooleanExtension
	{
		#region 拡張メソッド
		/// <summary>
		/// OnかOffかを判定する処理（ToString）を返します。
		/// </summary>
		/// <param name="b">判定する値</param>
		/// <returns>OnかOffかのどちらか</returns>
		public static string ToStringON(this bool b)
		{
			// Gives the fixed labels "On" and "Off" rather than bool's own "True" and "False".
			return b ? "On" : "Off";
		}
		#endregion
	}
}
