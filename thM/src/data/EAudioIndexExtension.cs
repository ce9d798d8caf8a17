/*
 * Maps each EAudioIndex value to a sound asset name and, for music entries, to a display title.
 * Both tables are arrays filled once in the static constructor and indexed by the enum's numeric
 * value. getAsset and getTitle are extension methods that read those arrays directly, with no
 * fallback or range check of their own. Both arrays are sized by EAudioIndex.END, so any value
 * below END has a slot, and a slot that is never assigned stays null.
 */
namespace brarozo.thM.data {
	/// <summary>
	/// <see cref="EAudioIndex"/>の拡張メソッド
	/// </summary>
	internal static class EAudioIndexExtension {
		/// <summary>
		/// アセット名リスト
		/// </summary>
		private static readonly string[] assetList;

		/// <summary>
		/// BGM題名リスト
		/// </summary>
		private static readonly string[] musicTitleList;

		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static EAudioIndexExtension() {
			// Sizing by END gives indices 0 through END-1; passing END itself, or any value past
			// it, to getAsset or getTitle throws IndexOutOfRangeException.
			assetList = new string[(ushort)EAudioIndex.END];
			musicTitleList = new string[(ushort)EAudioIndex.END];
			// noAudio gets a real asset name, so callers can play it like any other entry rather
			// than special-casing silence.
			assetList[(ushort)EAudioIndex.noAudio] = "mute";
			assetList[(ushort)EAudioIndex.appear] = "appear";
			assetList[(ushort)EAudioIndex.cancel00] = "cancel00";
			assetList[(ushort)EAudioIndex.damage00] = "damage00";
			assetList[(ushort)EAudioIndex.damage01] = "damage01";
			assetList[(ushort)EAudioIndex.dead] = "dead";
			assetList[(ushort)EAudioIndex.enep00] = "enep00";
			assetList[(ushort)EAudioIndex.enep01] = "enep01";
			assetList[(ushort)EAudioIndex.extend] = "extend";
			assetList[(ushort)EAudioIndex.graze] = "graze";
			assetList[(ushort)EAudioIndex.hide] = "hide";
			assetList[(ushort)EAudioIndex.kira00] = "kira00";
			assetList[(ushort)EAudioIndex.kira01] = "kira01";
			assetList[(ushort)EAudioIndex.kira02] = "kira02";
			assetList[(ushort)EAudioIndex.kira03] = "kira03";
			assetList[(ushort)EAudioIndex.lazer00] = "lazer00";
			assetList[(ushort)EAudioIndex.ok00] = "ok00";
			assetList[(ushort)EAudioIndex.pause] = "pause";
			assetList[(ushort)EAudioIndex.power0] = "power0";
			assetList[(ushort)EAudioIndex.power2] = "power2";
			assetList[(ushort)EAudioIndex.power3] = "power3";
			assetList[(ushort)EAudioIndex.powerup] = "powerup";
			assetList[(ushort)EAudioIndex.score] = "score";
			assetList[(ushort)EAudioIndex.select00] = "select00";
			assetList[(ushort)EAudioIndex.shadow] = "shadow";
			assetList[(ushort)EAudioIndex.shot01] = "shot01";
			assetList[(ushort)EAudioIndex.tan00] = "tan00";
			assetList[(ushort)EAudioIndex.tan01] = "tan01";
			assetList[(ushort)EAudioIndex.tan02] = "tan02";
			assetList[(ushort)EAudioIndex.timeout] = "timeout";
			assetList[(ushort)EAudioIndex.timeout02] = "timeout02";
			// Music entries map to the asset names "1" through "16" in the order listed here; the
			// letter-and-number suffixes in the enum names play no part in the lookup.
			assetList[(ushort)EAudioIndex.e01_s01] = "1";
			assetList[(ushort)EAudioIndex.e02_s01] = "2";
			assetList[(ushort)EAudioIndex.e03_k02] = "3";
			assetList[(ushort)EAudioIndex.e04_s02] = "4";
			assetList[(ushort)EAudioIndex.e05_k01] = "5";
			assetList[(ushort)EAudioIndex.e06_s03] = "6";
			assetList[(ushort)EAudioIndex.e07_s04] = "7";
			assetList[(ushort)EAudioIndex.e08_s05] = "8";
			assetList[(ushort)EAudioIndex.e09_s05] = "9";
			assetList[(ushort)EAudioIndex.e10_s06] = "10";
			assetList[(ushort)EAudioIndex.e11_s07] = "11";
			assetList[(ushort)EAudioIndex.e12_k06] = "12";
			assetList[(ushort)EAudioIndex.e13_k04] = "13";
			assetList[(ushort)EAudioIndex.e14_k12] = "14";
			assetList[(ushort)EAudioIndex.e15_s13] = "15";
			assetList[(ushort)EAudioIndex.e16_s14] = "16";

			// Only noAudio and the sixteen music entries get titles. Sound effects such as graze
			// keep a null title, so getTitle returns null for them, while noAudio returns an empty
			// string.
			musicTitleList[(ushort)EAudioIndex.noAudio] = string.Empty;
			musicTitleList[(ushort)EAudioIndex.e01_s01] = "Mirage";
			musicTitleList[(ushort)EAudioIndex.e02_s01] = "Ise";
			musicTitleList[(ushort)EAudioIndex.e03_k02] = "Microcosmos";
			musicTitleList[(ushort)EAudioIndex.e04_s02] = "Karasu";
			musicTitleList[(ushort)EAudioIndex.e05_k01] = "Kamaitachi";
			musicTitleList[(ushort)EAudioIndex.e06_s03] = "Wadachi";
			musicTitleList[(ushort)EAudioIndex.e07_s04] = "Matsukaze";
			musicTitleList[(ushort)EAudioIndex.e08_s05] = "Kagura";
			musicTitleList[(ushort)EAudioIndex.e09_s05] = "Matenrou";
			musicTitleList[(ushort)EAudioIndex.e10_s06] = "Utsushiyo";
			musicTitleList[(ushort)EAudioIndex.e11_s07] = "Muramasa";
			musicTitleList[(ushort)EAudioIndex.e12_k06] = "Misogi";
			musicTitleList[(ushort)EAudioIndex.e13_k04] = "Hisui";
			musicTitleList[(ushort)EAudioIndex.e14_k12] = "Kyoukai";
			musicTitleList[(ushort)EAudioIndex.e15_s13] = "Hinode";
			musicTitleList[(ushort)EAudioIndex.e16_s14] = "Kagami";
		}

		/// <summary>
		/// アセット名を取得します。
		/// </summary>
		/// <param name="index">サウンド アセット名を取得する index</param>
		/// <returns>サウンド アセット名</returns>
		public static string getAsset(this EAudioIndex index) {
			// The ushort cast turns the enum value straight into the array index, so the enum
			// values must stay below END for this lookup to succeed.
			return assetList[(ushort)index];
		}

		/// <summary>
		/// BGM題名を取得します。
		/// </summary>
		/// <param name="index">BGM題名を取得する index</param>
		/// <returns>BGM題名</returns>
		public static string getTitle(this EAudioIndex index) {
			// Returns null for every sound-effect entry, because only music entries and noAudio
			// were assigned a title.
			return musicTitleList[(ushort)index];
		}
	}
}
