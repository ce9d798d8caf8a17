/*
 * Configure-menu AI for three audio rows, built on CAIConfigureBase: audio on/off, BGM volume and
 * SE volume. Entering a row runs the matching action on the saved preference data. It then
 * reapplies the volumes through the scene-initialization CAIAudio and rewrites all three value
 * texts. setup refreshes the texts before the base setup runs. While the SE row is selected, a
 * timeout sound plays once every 60 counts so the new level can be heard.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.entity.audio;
using brarozo.nineball.state;
using brarozo.nineball.util.cs;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.state.scene.initialize;

namespace brarozo.thM.state.menu.title.configure {
	/// <summary>
	/// オーディオ設定を実行するAIです。
	/// </summary>
	internal sealed class CAIAudio : CAIConfigureBase {
		//=============================================================================
		// 静的な内容。
		/// <summary>
		/// 『静的な』AI
		/// </summary>
		public static readonly IState<CEntity, object> instance = new CAIAudio();
		//=============================================================================
		// メンバ変数。
		private readonly System.Action<CPreferenceData>[] action;
		/// <summary>
		/// The order of these rows must match the action array and the values indices 0 to 2 used
		/// in reflesh.
		/// </summary>
		private CAIAudio() : base(new SData[] {
			new SData { caption = "Audio", description = "Audio on/off (from the next start)." },
			new SData { caption = "BGM Volume", description = "Music volume." },
			new SData { caption = "SE Volume", description = "Sound effect volume." } }) {
			// Indexed by selected in onEnter, so each delegate must sit at the same position as
			// its row.
			action = new System.Action<CPreferenceData>[] { onOffAudio, addBGM, addSE };
		}
		//=============================================================================
		// publicまたはinternal関数。
		/// <remarks>
		/// すでにAIで使うデータを初期化している時はこの関数を使ってください。
		/// </remarks>
		/// <param name='entity'>AIの実行を開始するエンティティです。</param>
		public override void setup(CEntity entity, object privateMembers) {
			// Refreshing first means the value texts already show the current preferences when the
			// base setup starts.
			reflesh();
			base.setup(entity, privateMembers);
		}
		//-----------------------------------------------------------------------------
		/// <summary>
		/// エンティティを更新します。
		/// </summary>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
			// selected == 2 is the SE Volume row; the test sound fires when the counter is a
			// multiple of 60.
			if (selected == 2 && entity.counter % 60 == 0)
				CGame.se.play(EAudioIndex.timeout.getAsset());
				// （オーディオのテストのとき）
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// <see cref="update"/>で選択項目が実行された直後に実行されます。
		/// </summary>
		protected override void onEnter(CEntity entity) {
			action[selected].Invoke(CGame.preferenceData.data);
			// Fully qualified because that scene-initialization class has the same name, CAIAudio,
			// as this one.
			brarozo.thM.state.scene.initialize.CAIAudio.setVolume();
			reflesh();
		}

		private void reflesh() {
			CPreferenceData preferenceData = CGame.preferenceData.data;
			values[0].text =
				preferenceData.isEnabledAudio.ToStringON();
			values[1].text = new SVolume(preferenceData.volumeBGM).ToString();
			values[2].text = new SVolume(preferenceData.volumeSE).ToString();
		}
		//=============================================================================
		// private関数。
		private static void onOffAudio(CPreferenceData d) { d.isEnabledAudio = !d.isEnabledAudio; }
		/// <summary>
		/// Each press adds 0.1 through SVolume's + operator and casts the result back to float; any
		/// limit or wrap-around on the value is decided by SVolume.
		/// </summary>
		private static void addBGM(CPreferenceData d) { d.volumeBGM = (float)(new SVolume(d.volumeBGM) + 0.1f); }
		private static void addSE(CPreferenceData d) { d.volumeSE = (float)(new SVolume(d.volumeSE) + 0.1f); }
		//=============================================================================
	}
}
