/*
 * Drives the pause menu, the continue offer and the end of stage 3 with keys, then checks the
 * results file on disk. Preferences writes lives and continues before the game starts. ResultFile
 * loads a fresh copy during or after play, so the checks see what the game saved rather than its
 * memory.
 */
using System.Linq;
using brarozo.nineball.state;
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.menu.pause;
using brarozo.thM.state.scene;
using brarozo.thM.state.scene.title;
using brarozo.thM.state.scene.tobecontinued;
using brarozo.thM.state.stage;
using Xunit;

namespace thM.Tests
{
	/// <summary>The pause menu, continuing after the last life, and the trial version's "To be continued".</summary>
	public class PauseContinueTests
	{
		private static CResultData ResultFile()
		{
			var file = new CSerializeHelper<CResultData>(CGame.name, brarozo.thM.Properties.Resources.FILE_RESULT, true);
			file.load();
			return file.data;
		}

		/// <summary>Writes the preferences that the options menu would (lives and continues).</summary>
		private static void Preferences(short lives, short continues)
		{
			var file = new CSerializeHelper<CPreferenceData>(CGame.name, brarozo.thM.Properties.Resources.FILE_PREFERENCE, true);
			file.data.amountLife = lives;
			file.data.amountContinue = continues;
			file.save();
		}

		[Fact]
		public void EscPausesAndResumeRetryAndQuitDoWhatTheySay() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				s.StartGame();
				CStageManager stage = CStageManager.instance;
				s.WaitFor(() => stage.counter > 100);
				s.PauseGame();
				// The counter is read while paused and must be unchanged half a second later,
				// showing that the stage is frozen.
				int frozen = stage.counter;
				s.Sleep(500);
				Assert.Equal(frozen, stage.counter);
				s.Choose(CAIPause.instance, 0);
				s.WaitFor(() => stage.counter > frozen + 30, 10);
				s.PauseGame();
				s.Choose(CAIPause.instance, 1);
				// Retry restarts stage 1: the counter falls below the paused value and the pause
				// entity is back to the empty state.
				s.WaitFor(() => stage.currentState == CStage1.instance && stage.counter < frozen && GameSession.PauseState == CState.empty, 10);
				// The run left by Retry is already saved as the single through record, and its
				// counter went past the frozen value.
				Assert.True(Assert.Single(ResultFile().throughHistory).counter > frozen);
				s.PauseGame();
				s.Choose(CAIPause.instance, 2);
				s.WaitFor(GameSession.Scene<CSceneTitle>, 10);
			});
			// Retry and Quit each stored a run, hence two records.
			Assert.Equal(2, ResultFile().throughHistory.Count);
		});

		[Fact]
		public void LosingTheLastLifeOffersContinueUntilNoneIsLeft() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			// One life and one continue, so the continue menu shows up in the pause entity, which
			// Choose waits for after co3 runs.
			Preferences(1, 1);
			GameSession.Play(s =>
			{
				s.StartGame();
				s.SkipTo(null, "co3");
				// Item 0 continues: life comes back to 1, the continue count becomes 1 and the
				// score ends in 1.
				s.Choose(CAIContinue.instance, 0);
				s.WaitFor(() => GameSession.PauseState == CState.empty, 10);
				Assert.Equal(1, CPlayer.instance.life);
				Assert.Equal(1, CVolatileData.continueCount);
				Assert.Equal(1, CVolatileData.score % 10);
				// With no continue left, the game ends at the title, and the last saved run
				// records a nonzero continue count.
				s.WaitFor(GameSession.Scene<CSceneTitle>);
				Assert.NotEqual(0, ResultFile().throughHistory.Last().continueCount);
				s.StartGame();
				s.SkipTo(null, "co3");
				// Item 1 declines the continue and leads back to the title.
				s.Choose(CAIContinue.instance, 1);
				s.WaitFor(GameSession.Scene<CSceneTitle>, 10);
			});
		});

		[Fact]
		public void ClearingStage3ShowsToBeContinuedThenTheTitle() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				s.StartGame();
				// Stage 3 is handed over and its boss coroutine started; Skip and Shot stay held
				// through the talk and the following scenes.
				s.SkipTo(CStage3.instance, "coBoss");
				s.Down("space");
				s.Down("z");
				s.BeatBoss();
				int first = -1, last = 0;
				s.WaitFor(() =>
				{
					// first and last keep the scene counter at the first and latest poll in the To
					// be continued scene, so a span under 200 shows that Shot cut the wait short.
					if (GameSession.Scene<CSceneToBeContinued>()) { if (first < 0) first = CGame.instance.scene.counter; last = CGame.instance.scene.counter; }
					return first >= 0 && GameSession.Scene<CSceneTitle>();
				});
				Assert.True(last - first < 200, "Shot skips the wait");
			});
			// Stage 1 was skipped by SkipTo, so the stage 3 clear is the only stage record saved.
			Assert.True(ResultFile().stageHistory.Single().clear);
		});
	}
}
