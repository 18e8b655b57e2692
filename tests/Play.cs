using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays from the start, scene 0, with the player's commands.
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter ();
	protected readonly Player player;

	protected Play ()
	{
		// The engine and Game state are static and outlive each test, so they are reset before the
		// player loads scene 0.
		Game.paused = false;
		Game.audio = Game.music = Game.menu = true;
		Application.levelToLoad = -1;
		Application.quit = false;
		Input.mousePosition = Vector3.zero;
		// SetMouseButton also marks a release; EndFrame clears that so the first frame sees no
		// click.
		Input.SetMouseButton (0, false);
		Input.SetMouseButton (1, false);
		Input.EndFrame ();
		player = new Player (output);
	}

	protected void Run (params string[] commands)
	{
		foreach (var command in commands)
			player.Command (command);
	}

	/// <summary>
	/// The bare hover at the end clears the pointer, so a later click hits nothing until the next
	/// hover.
	/// </summary>
	protected void StartGame () => Run ("hover StartButton", "click", "hover");

	protected static GameObject Find (string name) => GameObject.all.Find (g => g.name == name);

	protected static T Find<T> (string name) where T : Component => Find (name).GetComponent<T> ();

	// Holds the left button on a lever and moves the mouse up by percent pixels.
	protected void Lever (string name, int percent) => Run ("hover " + name, "down 0", "move 0 " + percent, "up 0", "move 0 0", "hover");

	protected static bool Enabled (string text) => Find<Text> (text).enabled;

	protected static int[] Burning () =>
		Enumerable.Range (0, 4).Where (i => Find<FireController> ("FireController").fires [i].emissionRate == 70).ToArray ();

	protected static void ContentBoss () => Find<BossMeter> ("BossMeter").reputationMultiplier = 0;

	// What `show` prints of the objects whose name holds text.
	protected string Show (string text)
	{
		// Cleared first so only this show's lines come back.
		output.GetStringBuilder ().Clear ();
		Run ("show " + text);
		return output.ToString ();
	}
}
