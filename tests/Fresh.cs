// Runs a test body in a fresh load of the game, the stand-ins and the host (a new AssemblyLoadContext),
// with a new data folder and no settings, so that no static state passes from one test to the next.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh {
	class Context : AssemblyLoadContext {
		protected override Assembly Load(AssemblyName name) {
			if (name.Name != "Game" && name.Name != "Host" && name.Name != "Tests") return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	// The body must capture nothing: it runs as the same method of the fresh copy of this assembly.
	public static void Run(Action body) {
		string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
		foreach (string name in new[] { "BACKEND_FILE", "FB_USER_ID", "FB_USER_NAME", "FB_FRIENDS", "WEB_SERVER" })
			Environment.SetEnvironmentVariable(name, null);
		TextWriter console = Console.Out;
		try {
			Assembly tests = new Context().LoadFromAssemblyName(typeof(Fresh).Assembly.GetName());
			MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
			object target = method.IsStatic ? null : RuntimeHelpers.GetUninitializedObject(method.DeclaringType);
			method.Invoke(target, null);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		} finally {
			Console.SetOut(console);
			Directory.Delete(data, true);
		}
	}
}

// The host's session with its output kept, as a user would see it.
public class Play {
	public readonly StringWriter Out = new StringWriter();
	public readonly Session Session;

	public Play() {
		Console.SetOut(Out);
		Session = new Session(Out);
		Session.Start();
	}

	public Play Do(params string[] lines) {
		foreach (string line in lines) Session.Do(line);
		return this;
	}

	public string Text => Out.ToString();

	// Today's leaderboard version at the back end: days since 1970-01-01 of the local date.
	public static int Today => (DateTime.Now.Date - new DateTime(1970, 1, 1)).Days;

	// Writes the back end's state into the data folder and points BACKEND_FILE at it (before the game starts).
	public static string Backend(string json) {
		string file = Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "backend.json");
		File.WriteAllText(file, json);
		Environment.SetEnvironmentVariable("BACKEND_FILE", file);
		return file;
	}
}
