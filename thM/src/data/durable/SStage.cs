using System;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// 面 1 回分の記録。
	/// </summary>
	[Serializable]
	public struct SStage
	{
		/// <summary>面番号。</summary>
		public int id;

		/// <summary>難易度。</summary>
		public EDifficulty difficulty;

		/// <summary>自機。</summary>
		public EPlayer playerType;

		/// <summary>終了日時。</summary>
		public DateTime timestamp;

		/// <summary>プレイ中ネーム。</summary>
		public string name;

		/// <summary>経過フレーム数。</summary>
		public int counter;

		/// <summary>得点。</summary>
		public long score;

		/// <summary>クリアしたら true。</summary>
		public bool clear;
	}
}
