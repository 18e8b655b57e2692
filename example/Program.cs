// Plays Unity's part: loads scene 0 and runs the frames, a command of the player a line, from standard input.
var player = new Player (Console.Out);
// Runs until input ends or a command sets quit; a malformed command prints a line and the loop
// goes on.
for (string line; !player.quit && (line = Console.ReadLine ()) != null;)
	try {
		player.Command (line);
	} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
		Console.WriteLine ("not a command: " + line);
	}
