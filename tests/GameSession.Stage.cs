using System.Collections;
using System.Reflection;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager;
using brarozo.thM.data;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.menu.core;
using brarozo.thM.state.menu.title;
using brarozo.thM.state.menu.title.game;
using brarozo.thM.state.scene;
using brarozo.thM.state.scene.title;

namespace thM.Tests
{
	/// <summary>In-game helpers: the pause menu's state, and skipping ahead in a stage while the game is paused.</summary>
	internal sealed partial class GameSession
	{
		/// <summary>The state of the game scene's pause entity (null out of the game).</summary>
		public static IState PauseState => Scene<CSceneGame>()
			? ((CEntity)typeof(CSceneGame).GetField("aiPause", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CSceneGame.instance)).currentState
			: null;

		/// <summary>The title scene's menu state (null out of the title).</summary>
		public static IState TitleMenu => Scene<CSceneTitle>()
			? ((CEntity)typeof(CSceneTitle).GetField("aiMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CSceneTitle.instance)).currentState
			: null;

		/// <summary>
		/// Taps the key (shorter than the menus' key repeat delay) until the condition holds, in case a frame missed it.
		/// </summary>
		public void Press(string key, System.Func<bool> done)
		{
			for (int i = 0; i < 5; i++)
			{
				xdotool("keydown", key);
				Sleep(20);
				xdotool("keyup", key);
				try { WaitFor(done, 3); return; }
				catch (System.TimeoutException) { }
			}
			throw new System.TimeoutException("pressing " + key);
		}

		/// <summary>Moves the cursor of the title's or the pause's menu <paramref name="menu"/> down to <paramref name="item"/> and decides.</summary>
		public void Choose(IState menu, int item)
		{
			System.Func<IState> current = () => TitleMenu ?? PauseState;
			CAIStateBase cursor = (CAIStateBase)menu;
			WaitFor(() => current() == menu);
			while (cursor.selected != item)
			{
				int before = cursor.selected;
				Press("Down", () => cursor.selected != before);
			}
			Press("z", () => current() != menu);
		}

		/// <summary>Starts a normal game from the title's main menu: Start, the difficulty (0..3) and the player pair (0..2).</summary>
		public void StartGame(int difficulty = 1, int player = 0)
		{
			WaitFor(() => TitleMenu?.GetType() == typeof(CAIStateMain));
			Choose(CAIStateMain.instance, 0);
			Choose(CAIStateSelectDifficulty.main, difficulty);
			Choose(CAISelectPlayer.instance, player);
			WaitFor(() => Scene<CSceneGame>() && CStageManager.instance.counter > 10);
		}

		/// <summary>
		/// Pauses with Esc and (the game frozen) hands the stage manager <paramref name="stage"/> if given (resuming
		/// until it runs, then pausing again); then replaces the stage's coroutines by the stage's own coroutine
		/// <paramref name="coroutine"/> (a private method taking the manager and the coroutine manager) and resumes with Cancel.
		/// </summary>
		public void SkipTo(IState stage, string coroutine)
		{
			CStageManager manager = CStageManager.instance;
			PauseGame();
			if (stage != null)
			{
				manager.nextState = stage;
				Resume();
				WaitFor(() => manager.currentState == stage);
				PauseGame();
			}
			CCoRoutineManager routines = manager.coRoutineManager;
			routines.Dispose();
			routines.nextState = CStateCoRoutineManager.instance;
			MethodInfo method = manager.currentState.GetType().GetMethod(coroutine, BindingFlags.NonPublic | BindingFlags.Instance,
				null, new[] { typeof(CStageManager), typeof(CCoRoutineManager) }, null);
			routines.Add((IEnumerator)method.Invoke(manager.currentState, new object[] { manager, routines }));
			Resume();
		}

		/// <summary>Pauses with Esc and waits for the pause menu.</summary>
		public void PauseGame() => Press("Escape", () => PauseState?.GetType().Name == "CAIPause");

		/// <summary>Leaves the pause menu with Cancel and waits until the game goes on.</summary>
		public void Resume()
		{
			Press("x", () => PauseState?.GetType().Name != "CAIPause");
			WaitFor(() => PauseState == CState.empty);
		}

		/// <summary>
		/// Ends each phase of the boss on screen, 120 frames after it began, as its time limit would
		/// (CGauge.forceNextPhase, while the game is paused), until the boss is beaten.
		/// </summary>
		public void BeatBoss()
		{
			WaitFor(() => CGauge.instance.character != null);
			while (CGauge.instance.character?.life > 0)
			{
				CEntity phase = EBossAI.state.getEntity(CGauge.instance.character);
				WaitFor(() => phase.counter - phase.lastStateChangeCounter > 120);
				PauseGame();
				CGauge.instance.forceNextPhase();
				Resume();
			}
		}
	}
}
