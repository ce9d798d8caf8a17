namespace brarozo.thM.state.utils
{
	using brarozo.thM.entity.game.flyweight.chr;

	/// <summary>
	/// 弾の動作関数
	/// </summary>
	internal delegate void ShotMotionMethod(CShot entity, ShotMotionData motion);
}
