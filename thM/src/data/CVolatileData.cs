using System;
using System.Collections.Generic;
using brarozo.nineball.data.input;
using brarozo.thM.core;
using brarozo.thM.data.durable;

namespace brarozo.thM.data
{
    /// <summary>
    /// 揮発性のデータを扱うクラスです。
    /// システムレベルで管理されています。
    /// </summary>
    internal static class CVolatileData
    {
        /// <summary>
        /// 弾グループのデフォルトの乱数の素。
        /// </summary>
        public const int BULLET_SALT_DEFAULT = 634;

        /// <summary>
        /// デバッグ目的でキー入力を記録するリストです。
        /// </summary>
        public static List<SInputInfo[]> keyLog =
            new List<SInputInfo[]>(32767);

        /// <summary>
        /// ゲームで使用するランダム値の種となるシード値です。
        /// </summary>
        public static int seed;

        /// <summary>
        /// 現在のコンティニュー回数。
        /// </summary>
        public static short continueCount;

        /// <summary>
        /// ゲームの難易度です。
        /// </summary>
        public static EDifficulty difficulty = EDifficulty.normal;

        /// <summary>
        /// 現在のスコアです。
        /// </summary>
        private static long m_score;

        /// <summary>
        /// 現在の点数です。
        /// </summary>
        public static float point;

        /// <summary>
        /// 現在の得点アイテムの累積得点です。
        /// </summary>
        public static int clearancedPoint;

        /// <summary>
        /// 現在のかすり回数です。
        /// </summary>
        public static int graze;

        /// <summary>
        /// 現在の得点アイテムの累積グレイズ数です。
        /// </summary>
        public static int clearancedGraze;

        /// <summary>
        /// 現在のスコアです。
        /// </summary>
        public static long score
        {
            get { return m_score; }
            set
            {
                // Raising the score also lifts the stored hiscore, and Math.Max keeps the hiscore
                // from ever dropping here.
                m_score = value;
                CGame.resultData.data.hiscore
                    = Math.Max(value, CGame.resultData.data.hiscore);
            }
        }

        /// <summary>
        /// 現在の<see cref="SSpellcard"/>です。
        /// </summary>
        public static SSpellcard currentSpellResult;

        /// <summary>
        /// 現在の<see cref="SStage"/>です。
        /// </summary>
        public static SStage currentStageResult;

        /// <summary>
        /// コンティニュー出来る状況でコンティニュー回数をインクリメントします。
        /// </summary>
        public static bool isAvailableContinue
        {
            get {
                // Each read uses up one continue, because continueCount is incremented before the
                // compare. With amountContinue 3, the first three reads return true and the fourth
                // returns false. On extra difficulty the && stops early and the count is never
                // touched.
                return !difficulty.extra()
                    && ++continueCount <= CGame.preferenceData.data.amountContinue;
            }
        }

        /// <summary>
        /// データをリセットします。
        /// </summary>
        public static void reset()
        {
            // This writes the backing field rather than score, so a reset leaves hiscore as it is.
            // Seed, difficulty, keyLog and the current results are not cleared.
            m_score = 0;
            continueCount = 0;
            point = 0.0f;
            clearancedPoint = 0;
            graze = 0;
            clearancedGraze = 0;
        }

        /// <summary>
        /// プレイヤーのキー入力を記録するかしないか設定出来ます。
        /// </summary>
        public static void keyLogging()
        {
        }
    }
}
