// The start: runs the game on the stand-ins, taking the device's input as commands from standard input
// (see Commands.cs); settings come from the environment (GAME_DATA_DIR, FB_USER_ID, ...).
using System;

static class Program {
	static void Main() {
		Session session = new Session(Console.Out);
		session.Start();
		string line;
		while (!session.Ended && (line = Console.ReadLine()) != null)
			session.Do(line);
		session.Do("quit");
	}
}
