using System;
using brarozo.nineball.data.input;
using brarozo.nineball.entity.audio;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.util;
using brarozo.nineball.util.math;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// リプレイデータ。
	/// </summary>
	[Serializable]
	public sealed class CReplayData : CSaveData<CReplayData>
	{
		/// <summary>
		/// プレイし終わった時の難易度。
		/// </summary>
		public EDifficulty difficulty;

		/// <summary>
		/// 経過フレーム数(面ごと)。
		/// </summary>
		public int counter;

		/// <summary>
		/// 最終プレイ日時。
		/// </summary>
		public DateTime timestamp;

		/// <summary>
		/// 乱数のシード値(面ごと。合計値のチェックサム計算可能)。
		/// </summary>
		public int[] seed;

		/// <summary>
		/// プレイたーぷ。
		/// </summary>
		public EPlayer playerType;

		/// <summary>
		/// プレイし終わった時の得点。
		/// </summary>
		public long score;

		/// <summary>
		/// クリアしたらtrue。
		/// </summary>
		public bool clear;

		/// <summary>
		/// インプットログ。
		/// </summary>
		public SInputInfo[][][] keyLog;

		/// <summary>
		/// 保存した際のプレイ中ネーム。
		/// </summary>
		public string name;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public CReplayData()
		{
			reset();
		}

		/// <summary>
		/// データを初期状態にします。
		/// </summary>
		public override void reset()
		{
			// Six fresh seeds from a clock-seeded Random, filled from last index to first.
			Random randamiser = new Random();
			seed = new int[6];
			for (int i = seed.Length; --i >= 0; )
			{
				seed[i] = randamiser.Next();
			}

			// Only seed, score and timestamp are reset. The other fields keep their values, so on
			// a new instance they stay at their defaults.
			score = 0;
			timestamp = DateTime.Now;
		}

	}	// CReplayData {}

}	// brarozo.thM.data.durable {}
