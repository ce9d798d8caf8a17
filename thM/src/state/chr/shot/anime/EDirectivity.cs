namespace brarozo.thM.state.chr.shot.anime
{
	/// <summary>
	/// 弾の向き（指向性）
	/// </summary>
	enum EDirectivity { none, round001, round010, playerShot, bipolar }
}
