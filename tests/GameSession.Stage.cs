using System.Collections;
using System.Reflection;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.state.manager;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.scene;

namespace thM.Tests
{
	/// <summary>In-game helpers: the pause menu's state, and skipping ahead in a stage while the game is paused.</summary>
	internal sealed partial class GameSession
	{
		/// <summary>The state of the game scene's pause entity (null out of the game).</summary>
		public static IState PauseState => Scene<CSceneGame>()
			? ((CEntity)typeof(CSceneGame).GetField("aiPause", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CSceneGame.instance)).currentState
			: null;

		public static bool Paused<T>() => PauseState?.GetType() == typeof(T);

		/// <summary>Starts a normal game from the title: Start, the given difficulty (0..3) and player pair (0..2).</summary>
		public void StartGame(int difficulty = 1, int player = 0)
		{
			Key("z");
			for (int i = 0; i < difficulty; i++) Key("Down");
			Key("z");
			for (int i = 0; i < player; i++) Key("Down");
			Key("z");
			WaitFor(() => Scene<CSceneGame>() && CStageManager.instance.counter > 10);
		}

		/// <summary>
		/// Pauses with Esc, then (the game frozen) hands the stage manager <paramref name="stage"/> if given,
		/// and replaces the stage's coroutines by the stage's own coroutine <paramref name="coroutine"/>
		/// (a private method taking the manager and the coroutine manager), then resumes with Cancel.
		/// </summary>
		public void SkipTo(IState stage, string coroutine)
		{
			CStageManager manager = CStageManager.instance;
			PauseGame();
			if (stage != null)
			{
				manager.Dispose();
				manager.nextState = stage;
				Key("x");
				WaitFor(() => manager.currentState == stage && PauseState == CState.empty);
				PauseGame();
			}
			CCoRoutineManager routines = manager.coRoutineManager;
			routines.Dispose();
			routines.nextState = CStateCoRoutineManager.instance;
			MethodInfo method = manager.currentState.GetType().GetMethod(coroutine, BindingFlags.NonPublic | BindingFlags.Instance,
				null, new[] { typeof(CStageManager), typeof(CCoRoutineManager) }, null);
			routines.Add((IEnumerator)method.Invoke(manager.currentState, new object[] { manager, routines }));
			Key("x");
			WaitFor(() => PauseState == CState.empty);
		}

		/// <summary>Pauses with Esc and waits for the pause menu.</summary>
		public void PauseGame()
		{
			Key("Escape");
			WaitFor(() => PauseState?.GetType().Name == "CAIPause");
		}

		/// <summary>
		/// Ends each phase of the boss on screen as its time limit would (CGauge.forceNextPhase),
		/// each while the game is paused, until the boss is beaten.
		/// </summary>
		public void BeatBoss()
		{
			WaitFor(() => CGauge.instance.character != null);
			while (CGauge.instance.character?.life > 0)
			{
				Sleep(300);
				PauseGame();
				CGauge.instance.forceNextPhase();
				Key("x");
				WaitFor(() => PauseState == CState.empty);
			}
		}
	}
}
