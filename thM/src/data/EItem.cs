namespace brarozo.thM.data {
	/// <summary>
	/// アイテムの種類
	/// </summary>
	enum EItem { point, life, bullet }
}
