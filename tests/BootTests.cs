/*
 * Boots the game in a child process from an empty save folder and checks what the first start
 * leaves on disk: the boot log lines, and saved preferences with audio switched on. A Pause key
 * held from boot must put a saved life count back to its default value.
 */
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data.durable;
using brarozo.thM.state.scene.title;
using Xunit;

namespace thM.Tests
{
	/// <summary>The game starts to its title screen; holding Pause at boot resets the preferences.</summary>
	public class BootTests
	{
		[Fact]
		public void NewUserBootsThroughLoadingToTitleAndLogsIt() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s => s.WaitFor(GameSession.Scene<CSceneTitle>));
			string log = GameSession.BootLog;
			Assert.Contains("(TRIAL VERSION)", log);
			Assert.Contains("オーディオ データの読み込み完了", log);
			Assert.DoesNotContain("音響機能の初期化に失敗", log);
			Assert.Contains("タイトルシーンを開始します", log);
			// This separate helper reads the preferences file after Play returns and the game has
			// exited, so the check is on the file and not on the game's copy in memory.
			var saved = new CSerializeHelper<CPreferenceData>(CGame.name, brarozo.thM.Properties.Resources.FILE_PREFERENCE, true);
			saved.load();
			Assert.True(saved.data.isEnabledAudio);
		});

		[Fact]
		public void PauseHeldAtBootResetsPreferences() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			var saved = new CSerializeHelper<CPreferenceData>(CGame.name, brarozo.thM.Properties.Resources.FILE_PREFERENCE, true);
			saved.data.amountLife = 7;
			saved.save();
			// Pause goes down before the window shows and is released only when the script ends,
			// so the saved 7 must come back as the default.
			GameSession.Play(s => s.WaitFor(GameSession.Scene<CSceneTitle>), "Pause");
			saved.load();
			Assert.Equal(new CPreferenceData().amountLife, saved.data.amountLife);
		});
	}
}
