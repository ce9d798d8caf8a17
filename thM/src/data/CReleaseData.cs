/*
 * Works out what the player has unlocked from a CResultData record: for each of three player
 * types, the highest cleared stage and whether an extra run is open. refresh runs the stage pass,
 * then the extra pass, then forces a garbage collection. The results go into the static arrays and
 * the two summary fields that other code reads.
 */
namespace brarozo.thM.data
{
	using System.Linq;
	using brarozo.thM.data.durable;
	using EPlayerType = EPlayer;

	/// <summary>開放状況データ</summary>
	internal static class CReleaseData
    {
		/// <summary>DEBUGかどうか</summary>
		private const bool DEBUG = false;
        /// <summary>1時間（単位:フレーム）</summary>
        private const int HOUR = 216000;
        /// <summary>エキストラ開放状況</summary>
        public static bool allowExtra;
        /// <summary>最大開放面数</summary>
        public static int allowStage;
        /// <summary>解放状況</summary>
        public static readonly int[] stage = new int[3];
        /// <summary>エキストラの解放状況</summary>
        public static readonly bool[] extra = new bool[3];

        /// <summary>ゲーム体験版フラグ。</summary>
        public static bool trial = true;

        /// <summary>解放データを更新（ロードセーブ共用）</summary>
        /// <param name="src">参照元データ</param>
        public static void refresh(CResultData src)
        {
            refreshStage(src);
            refreshExtra(src);
			System.GC.Collect();
        }

        /// <summary>
        /// When throughHistory is empty, the extra flags and allowExtra keep their previous values.
        /// A player type opens extra only when it has a cleared run with zero continues.
        /// </summary>
        private static void refreshExtra(CResultData src)
        {
            if(src.throughHistory.Count > 0) {
				// Counts down 2, 1, 0, and each index is cast to the player type it stands for;
				// the lambda reads the copy in buffer so the value is fixed for this pass.
				for(int i = 3; i-- > 0; ) {
					int buffer = i;
					extra[i] = src.throughHistory.Where(item =>
						item.playerType == (EPlayerType)buffer &&
						item.clear && item.continueCount == 0).Count() > 0;
				}
				allowExtra = extra.Where(item => item).Count() > 0;
            }
        }

		/// <summary>
		/// Entries with id 7 are ignored. If a type has cleared ids 1, 2 and 3, its slot becomes 3;
		/// if it has no cleared entries, the slot becomes 1.
		/// </summary>
		private static void refreshStage(CResultData src)
        {
			for(int i = 3; i-- > 0; ) {
				if(src.stageHistory.Count > 0) {
					int buffer = i;
					var filter = src.stageHistory.Where(item =>
						item.playerType == (EPlayerType)buffer &&
						item.clear && item.id != 7);
					stage[i] = filter.Count() == 0 ? 1 :
						filter.Max(st => st.id);
				}
				// Clamps every slot to at least 1, which also covers an empty stageHistory, where
				// the slot would otherwise stay at its initial 0.
				stage[i] = System.Math.Max(stage[i], 1);
			}
			// allowStage is the best stage over all player types; for example, {3, 1, 2} gives 3.
			allowStage = System.Linq.Enumerable.Max(stage);
		}
    }
}
