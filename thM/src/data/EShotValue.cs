namespace brarozo.thM.data {
	/// <summary>
	/// 弾の汎用値 (<c>values</c>) の添字
	/// </summary>
	enum EShotValue { destinationX, destinationY, additionalX, additionalY, pColor }
}
