using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using brarozo.nineball.util.storage;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.ending;
using brarozo.thM.state.menu.core;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.menu.title.game;
using brarozo.thM.state.scene;
using brarozo.thM.state.scene.ending;
using brarozo.thM.state.scene.ending.congratulation;
using brarozo.thM.state.scene.tobecontinued;
using brarozo.thM.state.stage;
using Xunit;

namespace thM.Tests
{
	/// <summary>
	/// Stage practice, stages 4 to 6, the extra stage, the endings, staff roll and congratulations.
	/// The trial check stays in force: the later stages begin behind it (the stage manager is handed the stage's
	/// own instance, or the result history unlocks it), and the ending scene is handed over where the trial
	/// shows "to be continued" in its stead.
	/// </summary>
	public class PracticeAndEndingTests
	{
		/// <summary>The items locked in the menu on screen (the cursor skips them).</summary>
		private static int[] Locked() => ((List<int>)typeof(CAIStateBase).GetField("lockedList", BindingFlags.NonPublic | BindingFlags.Static)
			.GetValue(null)).Distinct().OrderBy(i => i).ToArray();

		/// <summary>Waits for the title's main menu (by type: the game initialises the menus).</summary>
		private static void Title(GameSession s) => s.WaitFor(() => GameSession.TitleMenu?.GetType() == typeof(CAIStateMain));

		/// <summary>The saved results (filled and saved first, before the game starts, when <paramref name="fill"/> is given).</summary>
		private static CResultData Saved(Action<CResultData> fill = null)
		{
			var file = new CSerializeHelper<CResultData>(CGame.name, brarozo.thM.Properties.Resources.FILE_RESULT, true);
			// With fill, the file is written without loading it first, so it holds only what fill
			// adds.
			if (fill == null) file.load(); else { fill(file.data); file.save(); }
			return file.data;
		}

		/// <summary>
		/// Plays with Shot and Skip held until the condition holds, skipping ahead: the game scene runs 64 updates
		/// a frame, boss phases time out after some six seconds and the player's lives are topped up (so no continue).
		/// Returns the stage ids played, in order.
		/// </summary>
		private static List<int> PlayUntil(GameSession s, Func<bool> done)
		{
			var stages = new List<int>();
			s.WaitFor(GameSession.Scene<CSceneGame>);
			// 64 updates a frame, which is how a whole stage fits in the 180-second limit below.
			typeof(CSceneGame).GetField("repeat", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(CSceneGame.instance, 64);
			s.Down("z");
			s.Down("space");
			s.WaitFor(() =>
			{
				if (GameSession.Scene<CSceneGame>())
				{
					// Capped at 5 every poll, so no boss phase lasts long.
					if (CGauge.instance.timer > 5) CGauge.instance.timer = 5;
					// Lives are topped up to 8 below 3, so no continue is ever offered.
					if (CPlayer.instance.life < 3) CPlayer.instance.life = 8;
					int id = CStageManager.instance.stageId;
					// Id 0 is skipped. An id is added only when it differs from the last one
					// added.
					if (id != 0 && stages.LastOrDefault() != id) stages.Add(id);
				}
				return done();
			}, 180);
			s.Up("z");
			s.Up("space");
			return stages;
		}

		/// <summary>Plays on to where the trial shows "to be continued" in the ending's stead, and hands the ending scene over there.</summary>
		private static List<int> PlayToEnding(GameSession s)
		{
			List<int> stages = PlayUntil(s, GameSession.Scene<CSceneToBeContinued>);
			// Replaces the "to be continued" scene with the ending.
			CGame.instance.scene.nextState = CSceneEnding.instance;
			s.WaitFor(GameSession.Scene<CSceneEnding>);
			return stages;
		}

		[Fact]
		public void NewUserPracticesStage1AloneAndReturnsToTitle() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				Title(s);
				s.Choose(CAIStateMain.instance, 2);
				// A new user can practise only stage 1: items 1 to 5 are locked.
				s.WaitFor(() => GameSession.TitleMenu == CAIStateSelectStage.instance && Locked().SequenceEqual(new[] { 1, 2, 3, 4, 5 }), 5);
				s.Choose(CAIStateSelectStage.instance, 0);
				s.Choose(CAIStateSelectDifficulty.practice, 0);
				s.Choose(CAISelectPlayer.instance, 0);
				// Practice starts with the most bombs, lives and power.
				s.WaitFor(() => GameSession.Scene<CSceneGame>() && CPlayer.instance.bomb == CPlayer.MAXBOMB);
				Assert.Equal(CPlayer.MAXLIFE, CPlayer.instance.life);
				Assert.Equal(CPlayer.MAXPOWER, CPlayer.instance.power);
				Assert.Equal(new[] { 1 }, PlayUntil(s, () => GameSession.TitleMenu == CAIStateMain.instance));
			});
			CResultData saved = Saved();
			Assert.True(Assert.Single(saved.stageHistory).clear);
			// Practice adds a stage record but no run-through.
			Assert.Empty(saved.throughHistory);
		});

		[Fact]
		public void PracticeOpensTheStagesClearedToThePlayersWhoClearedThem() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			// Stage 2 cleared by Keine and Mokou unlocks practice item 1.
			Saved(r => r.stageHistory.Add(new SStage { id = 2, playerType = EPlayer.keineMokou, clear = true }));
			GameSession.Play(s =>
			{
				Title(s);
				s.Choose(CAIStateMain.instance, 2);
				s.WaitFor(() => GameSession.TitleMenu == CAIStateSelectStage.instance && Locked().SequenceEqual(new[] { 2, 3, 4, 5 }), 5);
				s.Choose(CAIStateSelectStage.instance, 1);
				s.Choose(CAIStateSelectDifficulty.practice, 0);
				// At stage 2 only item 2 is open, the pair that cleared it.
				s.WaitFor(() => GameSession.TitleMenu == CAISelectPlayer.instance && Locked().SequenceEqual(new[] { 0, 1 }), 5);
				// Cancel twice, back to the stage menu.
				s.Press("x", () => GameSession.TitleMenu == CAIStateSelectDifficulty.practice);
				s.Press("x", () => GameSession.TitleMenu == CAIStateSelectStage.instance);
				s.Choose(CAIStateSelectStage.instance, 0);
				s.Choose(CAIStateSelectDifficulty.practice, 0);
				// stage 1 is open to every player (Keine & Mokou too, who went further): stage 2's locks are gone
				s.WaitFor(() => GameSession.TitleMenu == CAISelectPlayer.instance);
				s.Press("Down", () => CAISelectPlayer.instance.selected != 0);
				Assert.Equal(1, CAISelectPlayer.instance.selected);
				s.Press("Down", () => CAISelectPlayer.instance.selected != 1);
				Assert.Equal(2, CAISelectPlayer.instance.selected);
			});
		});

		[Fact]
		public void Stages4To6ThenNormalEndingUnlockTheExtraItem() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			GameSession.Play(s =>
			{
				Title(s);
				s.Choose(CAIStateMain.instance, 0);
				s.Choose(CAIStateSelectDifficulty.main, 0);
				s.WaitFor(() => GameSession.TitleMenu == CAISelectPlayer.instance);
				// Set before the player is chosen, so the game begins at stage 4.
				CStageManager.instance.nextState = CStage4.instance;
				s.Choose(CAISelectPlayer.instance, 0);
				Assert.Equal(new[] { 4, 5, 6, 999 }, PlayToEnding(s));
				// Skip held: the ending (its talk alone lasts some 1200 frames) runs at double speed
				s.Down("space");
				int frames = 0;
				s.WaitFor(() =>
				{
					if (GameSession.Scene<CSceneEnding>()) frames = CGame.instance.scene.counter;
					return GameSession.Scene<CSceneCongratulation>();
				});
				// Between 500 and 900 frames, against some 1200 for the talk alone.
				Assert.InRange(frames, 500, 900);
				Assert.Equal(CSceneCongratulation.normal, CGame.instance.scene.currentState);
				s.Up("space");
				s.WaitFor(() => GameSession.TitleMenu == CAIStateMain.instance, 30);
				// Extra (item 1) is now open, so one step down stops there.
				s.Press("Down", () => CAIStateMain.instance.selected != 0);
				Assert.Equal(1, CAIStateMain.instance.selected);
			});
			SRunThrough run = Assert.Single(Saved().throughHistory);
			Assert.True(run.clear);
			// Lives were topped up, so no continue was used.
			Assert.Equal(0, run.continueCount);
		});

		[Fact]
		public void ExtraStageForThePlayerWhoClearedReachesStaffRollAndExtraCongratulation() => Isolated.Run(this, () =>
		{
			GameSession.NewUser();
			// A cleared run with Cirno and Suwako opens Extra for them alone, so items 0 and 2 are
			// locked.
			Saved(r => r.throughHistory.Add(new SRunThrough { playerType = EPlayer.cirnoSuwako, clear = true }));
			GameSession.Play(s =>
			{
				Title(s);
				s.Choose(CAIStateMain.instance, 1);
				s.WaitFor(() => GameSession.TitleMenu == CAISelectPlayer.instance && Locked().SequenceEqual(new[] { 0, 2 }), 5);
				s.Choose(CAISelectPlayer.instance, 1);
				s.WaitFor(() => CStageManager.instance.currentState == CStage7.instance);
				Assert.Equal(EDifficulty.extra, CVolatileData.difficulty);
				Assert.Equal(EPlayer.cirnoSuwako, CPlayer.instance.type);
				Assert.Equal(new[] { 7, 999 }, PlayToEnding(s));
				var gizmos = CGizmoManager.instance;
				// The staff roll shows as a gizmo's state.
				s.WaitFor(() => Enumerable.Range(0, gizmos.Count).Any(i => gizmos[i].currentState?.GetType() == typeof(CStateStaffRoll)));
				s.WaitFor(GameSession.Scene<CSceneCongratulation>);
				Assert.Equal(CSceneCongratulation.extra, CGame.instance.scene.currentState);
				s.WaitFor(() => GameSession.TitleMenu == CAIStateMain.instance, 30);
			});
		});
	}
}
