using System;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// 通しプレイ 1 回分の記録。
	/// </summary>
	[Serializable]
	public struct SRunThrough
	{
		/// <summary>難易度。</summary>
		public EDifficulty difficulty;

		/// <summary>自機。</summary>
		public EPlayer playerType;

		/// <summary>開始日時。</summary>
		public DateTime timestamp;

		/// <summary>プレイ中ネーム。</summary>
		public string name;

		/// <summary>コンティニュー回数。</summary>
		public short continueCount;

		/// <summary>経過フレーム数。</summary>
		public int counter;

		/// <summary>得点。</summary>
		public long score;

		/// <summary>クリアしたら true。</summary>
		public bool clear;
	}
}
