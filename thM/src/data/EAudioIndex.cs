/*
 * Lists sound effect and BGM numbers as ushort values in order from noAudio = 0, with END marking
 * the count of real entries.
 */
namespace brarozo.thM.data {
	/// <summary>
	/// 効果音と BGM の番号
	/// </summary>
	public enum EAudioIndex : ushort {
		/// <summary>
		/// Entries are numbered by their order, so inserting or reordering any of them shifts every
		/// later value.
		/// </summary>
		noAudio, appear, cancel00, damage00, damage01, dead, enep00, enep01, extend, graze, hide,
		kira00, kira01, kira02, kira03, lazer00, ok00, pause, power0, power2, power3, powerup,
		score, select00, shadow, shot01, tan00, tan01, tan02, timeout, timeout02,
		e01_s01, e02_s01, e03_k02, e04_s02, e05_k01, e06_s03, e07_s04, e08_s05,
		e09_s05, e10_s06, e11_s07, e12_k06, e13_k04, e14_k12, e15_s13, e16_s14,
		/// <summary>番兵</summary>
		END,
		// ステージ側の BGM 名（BGM_TrN は N 番目の曲）
		BGM_Tr1 = e01_s01, BGM_Tr2, BGM_Tr3, BGM_Tr4, BGM_Tr5, BGM_Tr6, BGM_Tr7, BGM_Tr8,
		/// <summary>
		/// BGM_Tr1 aliases e01_s01 and counts up from there, so BGM_Tr16 equals e16_s14; these
		/// names add no new values and all stay below END.
		/// </summary>
		BGM_Tr9, BGM_Tr10, BGM_Tr11, BGM_Tr12, BGM_Tr13, BGM_Tr14, BGM_Tr15, BGM_Tr16,
	}
}
