namespace brarozo.thM.state.utils
{
	using brarozo.nineball.entity;

	/// <summary>
	/// 敵の動作関数
	/// </summary>
	internal delegate void EnemyMotionMethod(CVariableOwner entity, EnemyMotionData motion);
}
