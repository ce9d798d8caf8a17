using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using brarozo.thM.core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace thM.Tests
{
	/// <summary>
	/// Starts the game through CGame.Main on the test thread and plays it from a script thread,
	/// sending real key events to its window (xdotool), as a player would.
	/// </summary>
	internal sealed partial class GameSession
	{
		/// <summary>The save folder that CGame.Main builds.</summary>
		public static string SaveDir => Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SavedGames", CGame.name, "AllPlayers");

		/// <summary>
		/// Read from disk on each call. It throws while the game has not written the log.
		/// </summary>
		public static string BootLog => File.ReadAllText(Path.Combine(SaveDir, brarozo.thM.Properties.Resources.FILE_BOOTLOG));

		/// <summary>Removes the save folder, so that the game starts as for a new user.</summary>
		public static void NewUser()
		{
			// Recursive, so old preferences, results and log all go.
			if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
		}

		/// <summary>Runs the game until the script ends (then it quits the game).</summary>
		public static void Play(Action<GameSession> script, params string[] heldFromStart)
		{
			Exception failure = null;
			var session = new GameSession();
			var thread = new Thread(() =>
			{
				try
				{
					// CGame.Main builds the game on the test thread, so this thread waits for the
					// instance first.
					session.WaitFor(() => CGame.instance != null, 60);
					// Held before focus is given. The display's fast key repeat delivers the key
					// as soon as the window has focus.
					foreach (string key in heldFromStart) session.Down(key);
					// Xvfb has no window manager: give the game's window the keyboard focus as soon as it shows, as a desktop would.
					string window = null;
					while (string.IsNullOrEmpty(window)) window = xdotool("search", "--onlyvisible --pid " + Environment.ProcessId + " .").Split('\n')[0];
					xdotool("windowfocus", window);
					// Keys sent before the window is active may be missed.
					session.WaitFor(() => CGame.instance.IsActive, 60);
					script(session);
				}
				catch (Exception e) { failure = e; }
				finally
				{
					// Copied first, because Up removes from held. Releasing the keys keeps a held
					// key from repeating after the session.
					foreach (string key in session.held.ToArray()) session.Up(key);
					// Also runs on failure, so Main returns and the Join below cannot hang on a
					// game that is still running.
					CGame.instance?.Exit();
				}
			});
			thread.Start();
			// Blocks until the game exits, which the script thread triggers.
			typeof(CGame).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { new string[0] });
			thread.Join();
			// Rethrown on the test thread, so the failure reaches the child's exit code.
			if (failure != null) throw new Exception("script failed", failure);
		}

		private readonly System.Collections.Generic.List<string> held = new System.Collections.Generic.List<string>();

		/// <summary>
		/// Whether the game's scene is in the state of type T (compared by type, so that
		/// no state class is initialised out of the game's own order).
		/// </summary>
		public static bool Scene<T>() => CGame.instance?.scene.currentState?.GetType() == typeof(T);

		/// <summary>Waits until the condition holds, reading game state from this thread.</summary>
		public void WaitFor(Func<bool> condition, int seconds = 60)
		{
			var clock = Stopwatch.StartNew();
			// Game state read from this thread may be half built and throw. That counts as "not
			// yet".
			while (!Safe(condition))
			{
				if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not reached");
				Thread.Sleep(20);
			}
		}

		private static bool Safe(Func<bool> condition)
		{
			try { return condition(); } catch (Exception) { return false; }
		}

		/// <summary>Presses and releases keys one after another (xdotool key names).</summary>
		public void Key(params string[] keys)
		{
			foreach (string key in keys)
			{
				xdotool("keydown", key);
				// 80 ms down and 120 ms up, so each press counts as one distinct press.
				Thread.Sleep(80);
				xdotool("keyup", key);
				Thread.Sleep(120);
			}
		}

		/// <summary>Holds a key down until Up (or the end of the session).</summary>
		public void Down(string key) { xdotool("keydown", key); held.Add(key); }

		public void Up(string key) { xdotool("keyup", key); held.Remove(key); }

		public void Sleep(int milliseconds) => Thread.Sleep(milliseconds);

		private static string xdotool(string verb, string args)
		{
			var info = new ProcessStartInfo("xdotool", verb + " " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (var p = Process.Start(info))
			{
				// Reads all of the output before WaitForExit, so a full pipe cannot stall xdotool.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}
	}
}
