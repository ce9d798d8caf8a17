/*
 * Holds editable copies of three eight-entry button assignment tables, so changes can be made
 * without touching the live preferences. rollback refills the copies from CGame.preferenceData,
 * and commit writes them back, so edits reach the preferences only when commit is called.
 */
using System;
using brarozo.thM.core;
using brarozo.thM.data.durable;

namespace brarozo.thM.state.menu.title.configure.assign
{
    /// <summary>
    /// バーチャルボタン設定情報のバッファです。
    /// </summary>
    internal static class CAssignBuffer
    {
        #region メンバ変数

        /// <summary>
        /// キーボードのバーチャルボタンバッファです。
        /// </summary>
        public static readonly int[] assignKeyboard = new int[8];

        /// <summary>
        /// ゲームパッドのバーチャルボタンバッファです。
        /// </summary>
        public static readonly int[] assignGamePad = new int[8];

        /// <summary>
        /// 従来方式（EastWindのバージョンで使用されていました）の
        ///		ゲームパッドのバーチャルボタンバッファです。
        /// </summary>
        public static readonly int[] assignLegacyGamePad = new int[8];

        #endregion

        /// <summary>
        /// 現在の設定情報に戻します。
        /// </summary>
        public static void rollback()
        {
            CPreferenceData data = CGame.preferenceData.data;
            // Exactly eight entries are copied. Array.Copy throws if either side of a copy holds
            // fewer than eight.
            int length = 8;
            Array.Copy(data.assignKeyboard, assignKeyboard, length);
            Array.Copy(data.assignGamePad, assignGamePad, length);
            Array.Copy(data.assignLegacyGamePad, assignLegacyGamePad, length);
        }

        /// <summary>
        /// 現在の設定情報を反映させます。
        /// </summary>
        public static void commit()
        {
            CPreferenceData data = CGame.preferenceData.data;
            int length = 8;
            // Values are copied into the existing preference arrays rather than swapping
            // references, so the buffers stay separate for further edits.
            Array.Copy(assignKeyboard, data.assignKeyboard, length);
            Array.Copy(assignGamePad, data.assignGamePad, length);
            Array.Copy(assignLegacyGamePad, data.assignLegacyGamePad, length);
        }
    }
}
