/*
 * Plays the normal game with real key events: the title menu's cursor and quitting, starting stage
 * 1 with each player pair, moving, slowing, shooting and bombing, the boss talk and the tally into
 * stage 2. It also checks that results saved before boot are read back and added to. Each test
 * starts from an empty save folder. The results file is then read from disk, so the checks see
 * what the game stored.
 */
using System.Linq;
using System.Reflection;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr.player.ai.move;
using brarozo.thM.state.manager;
using brarozo.thM.state.manager.talk;
using brarozo.thM.state.menu.pause;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.scene;
using brarozo.thM.state.scene.title;
using brarozo.thM.state.stage;
using Xunit;

namespace thM.Tests
{
	/// <summary>The title menu, a normal game through its stages, the records, and quitting.</summary>
	public class NormalGameTests
	{
		private static CSerializeHelper<CResultData> ResultFile()
		{
			// A fresh helper each call, so the returned data is what is on disk at that moment and
			// not CGame.resultData.
			var file = new CSerializeHelper<CResultData>(CGame.name, brarozo.thM.Properties.Resources.FILE_RESULT, true);
			file.load();
			return file;
		}

		private static bool OnMainMenu() => GameSession.TitleMenu?.GetType() == typeof(CAIStateMain);

		/// <summary>Presses the key until the main menu's cursor moves, and checks where it went.</summary>
		private static void Cursor(GameSession s, string key, int item)
		{
			int before = CAIStateMain.instance.selected;
			// Press repeats the key until selected changes, and the assert then checks where it
			// stopped; a wrap or a skipped locked item lands further than one step.
			s.Press(key, () => CAIStateMain.instance.selected != before);
			Assert.Equal(item, CAIStateMain.instance.selected);
		}

		[Fact]
		public void MainMenuCursorSkipsLockedExtraAndWraps() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				s.WaitFor(OnMainMenu);
				// From item 0, one Down lands on 2: for a new user, item 1 is locked and skipped.
				Cursor(s, "Down", 2);
				Cursor(s, "Up", 0);
				// Up from 0 wraps to the last item, 4, and Down from 4 wraps back to 0.
				Cursor(s, "Up", 4);
				Cursor(s, "Down", 0);
			});
		});

		[Fact]
		public void CancelJumpsToQuitAndQuitEndsTheGame() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			bool exiting = false;
			GameSession.Play(s =>
			{
				s.WaitFor(OnMainMenu);
				// The handler is attached before Quit is chosen, and Press then repeats z until
				// Exiting has fired.
				CGame.instance.Exiting += (o, e) => exiting = true;
				// Cancel on the main menu moves the cursor straight to item 4.
				Cursor(s, "x", 4);
				s.Press("z", () => exiting);
			});
		});

		[Fact]
		public void NormalGameStartsStage1WithEachPlayerPair() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				for (int player = 0; player < 3; player++)
				{
					// Each pass starts at the title: pause item 2 leads back there, and StartGame
					// first waits for the main menu.
					s.StartGame(1, player);
					Assert.Equal(EDifficulty.normal, CVolatileData.difficulty);
					Assert.Equal((EPlayer)player, CPlayer.instance.type);
					// The player's state must be the very instance that EPlayerExtension gives for
					// that pair.
					Assert.Same(EPlayerExtension.getState((EPlayer)player), CPlayer.instance.currentState);
					Assert.Same(CStage1.instance, CStageManager.instance.currentState);
					s.PauseGame();
					s.Choose(CAIPause.instance, 2);
				}
				s.WaitFor(OnMainMenu);
			});
		});

		[Fact]
		public void PlayerMovesSlowsShootsZakoPicksItemsAndBombs() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				s.StartGame();
				CPlayer player = CPlayer.instance;
				float x = player.position.X;
				s.Down("Left");
				// Holding Left must carry the player more than 20 units to the left within five
				// seconds.
				s.WaitFor(() => player.position.X < x - 20, 5);
				s.Down("Shift_L");
				// Shift held switches the move AI to CAISlow; after both keys are released it must
				// leave that state.
				s.WaitFor(() => player.aiMove.currentState == CAISlow.instance, 5);
				s.Up("Shift_L");
				s.Up("Left");
				s.WaitFor(() => player.aiMove.currentState != CAISlow.instance, 5);
				s.Down("z");
				// Shot stays held, and the wait ends once score and power are both above zero.
				s.WaitFor(() => CVolatileData.score > 0 && player.power > 0);
				// x bombs: the count must drop to one below the preference's bomb amount, and the
				// bomb AI must leave the empty state.
				s.Press("x", () => player.bomb == CGame.preferenceData.data.amountBomb - 1 && player.aiBomb.currentState != CState.empty);
			});
		});

		[Fact]
		public void BossTalkAdvancesTallyShowsAndStage2FollowsWithTheRecordSaved() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				s.StartGame();
				// A null stage keeps stage 1 and runs its coBoss coroutine at once.
				s.SkipTo(null, "coBoss");
				CEventManager talk = CEventManager.instance;
				CEntity progress = CStateEventManager.instance.aiTalkProgress;
				s.WaitFor(() => talk.isEventRunning && progress.counter > 40, 10);
				// frame is the stage counter when the talk line began; for example, counter 500
				// with progress 45 gives 455, and the check below needs the counter to stay under
				// 1055.
				int frame = CStageManager.instance.counter - progress.counter;
				s.Press("z", () => talk.index == 1);
				Assert.True(CStageManager.instance.counter - frame < 600, "Enter advances the talk");
				frame = CStageManager.instance.counter;
				// Space stays held from here, so the whole talk and the boss's arrival must take
				// fewer than 1700 frames.
				s.Down("space");
				s.WaitFor(() => !talk.isEventRunning && CGauge.instance.character != null);
				Assert.True(CStageManager.instance.counter - frame < 17 * 100, "Skip runs through the talk");
				s.BeatBoss();
				s.WaitFor(() => CStageResult.instance.currentState == CStateStageResult.instance);
				s.WaitFor(() => CStageResult.instance.results[0, 2].text == "10000000", 10);
				// Stage 1 from Start counts as missed: the player and bomb bonus lines stay hidden, the difficulty line shows.
				Assert.Equal("NORMAL", CStageResult.instance.results[5, 0].text);
				Assert.NotEqual("BOMB", CStageResult.instance.results[4, 0].text);
				Assert.True(int.Parse(CStageResult.instance.results[7, 2].text) > 0);
				s.WaitFor(() => CStageManager.instance.currentState == CStage2.instance);
				CResultData saved = ResultFile().data;
				// Exactly one stage record: stage 1 cleared with the pair that StartGame chooses
				// by default.
				SStage record = Assert.Single(saved.stageHistory);
				Assert.True(record.clear && record.id == 1 && record.playerType == EPlayer.nitoriMomiji);
				// The saved hiscore equals the live score at stage 2, because the new user had no
				// earlier record.
				Assert.Equal(CVolatileData.score, saved.hiscore);
			});
		});

		[Fact]
		public void RecordsAreReadBackAtTheTitleAndAddedTo() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			// The file is written before boot: a hiscore, some play time and one cleared stage 3
			// record.
			var file = new CSerializeHelper<CResultData>(CGame.name, brarozo.thM.Properties.Resources.FILE_RESULT, true);
			file.data.hiscore = 123456789;
			file.data.totalPlayTime = 1000;
			file.data.stageHistory.Add(new SStage { id = 3, playerType = EPlayer.cirnoSuwako, clear = true });
			file.save();
			GameSession.Play(s =>
			{
				s.WaitFor(OnMainMenu);
				// The saved stage 3 clear must raise allowStage above 1 once the title is up.
				Assert.True(CReleaseData.allowStage > 1);
				s.StartGame(player: 1);
				Assert.Equal(123456789, CGame.resultData.data.hiscore);
				// A second of play, so the saved totalPlayTime ends above the preloaded 1000.
				s.Sleep(1000);
				s.PauseGame();
				s.Choose(CAIPause.instance, 2);
				s.WaitFor(OnMainMenu);
			});
			// Read after exit: the hiscore stays the preloaded value, the stage history is
			// unchanged, and a single run-through record holds the difficulty and pair chosen.
			CResultData saved = ResultFile().data;
			Assert.Equal(123456789, saved.hiscore);
			Assert.True(saved.totalPlayTime > 1000);
			Assert.Single(saved.stageHistory);
			SRunThrough run = Assert.Single(saved.throughHistory);
			Assert.Equal(EDifficulty.normal, run.difficulty);
			Assert.Equal(EPlayer.cirnoSuwako, run.playerType);
		});
	}
}
