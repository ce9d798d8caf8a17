using System;
using System.Collections.Generic;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// 戦績データ。
	/// </summary>
	[Serializable]
	public sealed class CResultData : CSaveData<CResultData>
	{
		/// <summary>
		/// 最高得点。
		/// </summary>
		public long hiscore;

		/// <summary>
		/// 総プレイ時間(フレーム数)。
		/// </summary>
		public ulong totalPlayTime;

		/// <summary>
		/// 通しプレイの記録。
		/// </summary>
		public CHistory<SRunThrough> throughHistory;

		/// <summary>
		/// 面ごとの記録。
		/// </summary>
		public List<SStage> stageHistory;

		/// <summary>
		/// スペルカードごとの記録。
		/// </summary>
		public List<SSpellcard> spellCardHistory;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public CResultData()
		{
			// Calls reset so a freshly built record never has null histories.
			reset();
		}

		/// <summary>
		/// データを初期状態にします。
		/// </summary>
		public override void reset()
		{
			hiscore = 0;
			totalPlayTime = 0;
			// New collections are created rather than cleared, so any reference taken to the old
			// histories before a reset keeps the old records.
			throughHistory = new CHistory<SRunThrough>();
			stageHistory = new List<SStage>();
			spellCardHistory = new List<SSpellcard>();
		}

	}	// CResultData {}

}	// brarozo.thM.data.durable {}
