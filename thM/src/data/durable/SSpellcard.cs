using System;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// スペルカード 1 枚分の記録。
	/// </summary>
	[Serializable]
	public struct SSpellcard
	{
		/// <summary>スペルカード番号 (-1 で不明)。</summary>
		public int id;

		/// <summary>難易度。</summary>
		public EDifficulty difficulty;

		/// <summary>自機。</summary>
		public EPlayer playerType;

		/// <summary>開始日時。</summary>
		public DateTime timestamp;

		/// <summary>経過フレーム数。</summary>
		public int counter;

		/// <summary>得点。</summary>
		public long score;

		/// <summary>取得したら true。</summary>
		public bool clear;

		/// <summary>単独練習なら true。</summary>
		public bool single;
	}
}
