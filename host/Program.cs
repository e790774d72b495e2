// The console program that plays the part of the Unity player: it starts the first scene (or the
// one named), then reads one command a line from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "SplashIntro";
		bool phone = false;
		int? seed = null;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
			else if (args[i] == "--phone") phone = true;
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else {
				Console.Error.WriteLine("usage: host [--scene NAME] [--phone] [--seed N]");
				return 2;
			}
		}
		HostSession session;
		try {
			session = new HostSession(scene, phone, seed);
		} catch (ArgumentException e) {
			Console.Error.WriteLine(e.Message);
			return 2;
		}
		Console.WriteLine("scene " + scene + " loaded; type commands (show, click, tap, drag, wait, quit, ...)");
		string line;
		while (!session.QuitRequested && (line = Console.ReadLine()) != null) {
			string output = session.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
		return 0;
	}
}
