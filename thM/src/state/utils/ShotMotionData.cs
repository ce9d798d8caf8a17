namespace brarozo.thM.state.utils
{
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 弾用の軌道データです。
	/// </summary>
	internal struct ShotMotionData
	{
		/// <summary>
		/// 持続フレーム
		/// </summary>
		public readonly int frame;
		/// <summary>
		/// 初速度
		/// </summary>
		public readonly Vector2 velocity;
		/// <summary>
		/// 加速度
		/// </summary>
		public readonly float acceleration;
		/// <summary>
		/// 向き(ムーブ終了時)
		/// </summary>
		public readonly float angleGap;
		/// <summary>
		/// キャラクター指定方法
		/// </summary>
		public ShotMotionMethod method;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="frame">持続フレーム</param>
		/// <param name="velocity">初速度</param>
		/// <param name="acceleration">加速度</param>
		/// <param name="angleGap">向き（ムーブ終了時）</param>
		/// <param name="method">指定方法</param>
		public ShotMotionData(int frame, Vector2 velocity, float acceleration,
			float angleGap, ShotMotionMethod method)
		{
			// A struct constructor must assign every field. These are stored as given, unchecked.
			this.frame = frame;
			this.velocity = velocity;
			this.acceleration = acceleration;
			this.angleGap = angleGap;
			this.method = method;
		}
	}
}
