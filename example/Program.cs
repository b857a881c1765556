using System;

// The start: does Unity's part for the game's scripts. It fills the scene table, loads scene 0 and
// turns each line of standard input into what a player does (see Host).
public static class Program {
	public static void Main() {
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null) Host.Do(line);
	}
}
