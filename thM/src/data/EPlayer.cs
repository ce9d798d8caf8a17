namespace brarozo.thM.data {
	/// <summary>
	/// 自機の種類（自機選択メニューの並び順）
	/// </summary>
	public enum EPlayer : ushort {
		/// <summary>
		/// This order also indexes per-player arrays of length 3 and the AI table, so reordering
		/// changes both.
		/// </summary>
		nitoriMomiji, cirnoSuwako, keineMokou,
		/// <summary>番兵</summary>
		END
	}
}
