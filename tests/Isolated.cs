using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace thM.Tests
{
	/// <summary>
	/// MonoGame runs one Game a process: each test that starts the game runs its body in a child
	/// process of this test assembly (see Main), on a display of its own (Xvfb, whose keyboard
	/// repeats a held key quickly, so that a key held from the start reaches the window as soon as
	/// it shows) with silent audio; the test passes when the child does.
	/// </summary>
	internal static class Isolated
	{
		private const string VARIABLE = "THM_TEST";

		public static void Run(object test, Action body, [CallerMemberName] string name = null)
		{
			string id = test.GetType().FullName + "." + name;
			// In the child the variable matches this test's id, so the body runs there. In the
			// parent the same call starts the child.
			if (Environment.GetEnvironmentVariable(VARIABLE) == id)
			{
				body();
				return;
			}
			var info = new ProcessStartInfo("xvfb-run")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			// -a picks a free display number. Keys repeat after 20 ms, then every 5 ms.
			foreach (string arg in new[] { "-a", "-s", "-screen 0 1024x768x24 -ardelay 20 -arinterval 5", "dotnet", "exec" })
			{
				info.ArgumentList.Add(arg);
			}
			// dotnet exec runs this assembly with Main below as its entry, given the class and
			// method to run.
			info.ArgumentList.Add(typeof(Isolated).Assembly.Location);
			info.ArgumentList.Add(test.GetType().FullName);
			info.ArgumentList.Add(name);
			info.Environment[VARIABLE] = id;
			// The OpenAL Soft null driver gives working but silent audio.
			info.Environment["ALSOFT_DRIVERS"] = "null";
			using (var child = Process.Start(info))
			{
				// Both streams are drained while the child runs, so a full pipe cannot block it.
				var output = child.StandardOutput.ReadToEndAsync();
				var error = child.StandardError.ReadToEndAsync();
				// Five minutes at most (300000 ms). The whole process tree is killed on timeout.
				bool done = child.WaitForExit(300000);
				if (!done) child.Kill(true);
				Assert.True(done && child.ExitCode == 0, id + " failed:\n" + output.Result + error.Result);
			}
		}

		/// <summary>The child's entry: runs one test method, exit code 0 when it passes.</summary>
		public static int Main(string[] args)
		{
			object test = Activator.CreateInstance(Type.GetType(args[0]));
			try
			{
				// Runs Run again inside the child, where the id matches, so the body runs.
				test.GetType().GetMethod(args[1]).Invoke(test, null);
				return 0;
			}
			catch (TargetInvocationException e)
			{
				// A failed assertion arrives wrapped in TargetInvocationException. Its message
				// reaches the parent through the captured error stream.
				Console.Error.WriteLine(e.InnerException);
				return 1;
			}
		}
	}
}
