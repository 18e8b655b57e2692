/*
 * Runs a text-driven simulation of the scene's objects in fixed-length frames. Command parses one
 * line, changes the hovered object or the input state, and then advances one or more frames. Each
 * Frame sends Awake and then Start to newly active objects, moves the pointer between objects with
 * exit and enter messages, sends Update, and finally either quits or rebuilds a scene through Load
 * and Scenes. Send finds message methods by reflection and keeps them in a cache shared by all
 * players, and Show prints what is visible on matching objects.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The Unity player's loop: frames of a fixed length, the engine's messages in Unity's order, and the player's commands.
public class Player
{
	/// <summary>
	/// This is also the delta time of every frame, so "wait 1" runs Math.Round(1 / 0.02) = 50
	/// frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	public bool quit;

	readonly TextWriter output;
	readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action> ();
	/// <summary>
	/// These sets make sure each object gets Awake and Start once per scene. Load empties them
	/// together with the object list.
	/// </summary>
	readonly HashSet<GameObject> awoken = new HashSet<GameObject> (), started = new HashSet<GameObject> ();
	/// <summary>
	/// The cache is keyed by script type and message name. A missing method is stored as null, so
	/// the lookup is not repeated.
	/// </summary>
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
	/// <summary>
	/// This is the object named by the last hover command. It becomes Physics.pointed in the next
	/// frame, but only while it is active.
	/// </summary>
	GameObject hovered;

	public Player (TextWriter output)
	{
		this.output = output;
		Time.deltaTime = FrameTime;
		// The main menu is built and "scene 0" is written before any command is read.
		Load (0);
	}

	void Load (int level)
	{
		// Every per-scene collection and the pointer are emptied, so objects from the previous
		// scene get no more messages and no stale hover carries over.
		GameObject.all.Clear ();
		buttons.Clear ();
		awoken.Clear ();
		started.Clear ();
		hovered = Physics.pointed = null;
		if (level == 0)
			Scenes.MainMenu (buttons);
		else
			Scenes.ControlRoom (buttons);
		output.WriteLine ("scene " + level);
	}

	public void Command (string line)
	{
		// Empty entries are dropped, so a blank or all-space line returns without running a frame.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words [1] : null;
		switch (words [0]) {
		case "hover":
			// Hover with no argument clears the pointer. With an argument, the first object with
			// that exact name wins.
			hovered = arg == null ? null : GameObject.all.Find (g => g.name == arg);
			if (arg != null && hovered == null)
				output.WriteLine ("nothing is named " + arg);
			Frame ();
			break;
		case "move":
			// Move needs two numbers; words[2] must exist.
			Input.mousePosition = new Vector3 (Number (arg), Number (words [2]), 0);
			Frame ();
			break;
		case "down":
			Input.SetMouseButton (int.Parse (arg), true);
			Frame ();
			break;
		case "up":
			Input.SetMouseButton (int.Parse (arg), false);
			// The button's action runs on the release of button 0 and before the frame, so a level
			// or quit request it makes is acted on at the end of that same frame.
			if (arg == "0" && Physics.pointed != null && buttons.TryGetValue (Physics.pointed, out var action))
				action ();
			Frame ();
			break;
		case "click":
			// A click is a down frame followed by an up frame. The up frame is skipped if the down
			// frame already quit.
			Command ("down " + (arg ?? "0"));
			if (!quit)
				Command ("up " + (arg ?? "0"));
			break;
		case "key":
			Input.PressKey (Enum.Parse<KeyCode> (arg));
			Frame ();
			break;
		case "wait":
			// The seconds are rounded to a whole number of frames, for example 0.1 becomes 5
			// frames. A quit stops the wait early.
			for (int n = (int)Math.Round (Number (arg) / FrameTime); n > 0 && !quit; n--)
				Frame ();
			break;
		case "show":
			Show (arg ?? "");
			break;
		default:
			output.WriteLine ("not a command: " + line);
			break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way under any locale.
	/// </summary>
	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	public void Frame ()
	{
		// Each pass iterates over a snapshot, so objects created by a message do not change the
		// list while it is being walked. All Awake calls finish before any Start call.
		foreach (var go in GameObject.all.ToArray ())
			if (go.activeInHierarchy && awoken.Add (go))
				Send (go, "Awake");
		foreach (var go in GameObject.all.ToArray ())
			if (go.activeInHierarchy && started.Add (go))
				Send (go, "Start");

		// An inactive hovered object counts as pointing at nothing.
		var pointed = hovered != null && hovered.activeInHierarchy ? hovered : null;
		if (pointed != Physics.pointed) {
			// Exit messages go to the old object before Physics.pointed changes, and enter
			// messages go to the new one afterwards.
			if (Physics.pointed != null) {
				Send (Physics.pointed, "OnMouseExit");
				Send (Physics.pointed, "OnTriggerExit");
			}
			Physics.pointed = pointed;
			if (pointed != null) {
				Send (pointed, "OnMouseEnter");
				Send (pointed, "OnTriggerEnter");
			}
		}

		// Only objects that have had Start get Update. An object activated during this pass starts
		// on the next frame.
		foreach (var go in GameObject.all.ToArray ())
			if (go.activeInHierarchy && started.Contains (go))
				Send (go, "Update");
		Input.EndFrame ();

		// Quit is checked before a level load. After Load, the new scene's objects get Awake and
		// Start in the next frame, and -1 marks that no load is pending.
		if (Application.quit) {
			quit = true;
			output.WriteLine ("quit");
		} else if (Application.levelToLoad >= 0) {
			Load (Application.levelToLoad);
			Application.levelToLoad = -1;
		}
	}

	// Sends a message to each script of the object, as Unity does.
	static void Send (GameObject go, string message)
	{
		foreach (var script in go.components.OfType<MonoBehaviour> ().ToArray ()) {
			var key = (script.GetType (), message);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke (script, null);
		}
	}

	// What the player sees of each active object whose name holds text.
	void Show (string text)
	{
		// The name match is a substring test, so an empty text matches every active object.
		foreach (var go in GameObject.all.Where (g => g.activeInHierarchy && g.name.Contains (text))) {
			var t = go.transform;
			var seen = new List<string> { go.name };
			// Values are compared by their printed form, so a vector that prints as zero is left
			// out.
			if (t.position.ToString () != Vector3.zero.ToString ())
				seen.Add ("at " + t.position);
			if (t.eulerAngles.ToString () != Vector3.zero.ToString ())
				seen.Add ("rot " + t.eulerAngles);
			if (t.localScale.ToString () != "(1, 1, 1)")
				seen.Add ("scale " + t.localScale);
			var renderers = go.components.OfType<MeshRenderer> ();
			if (renderers.Any ())
				seen.Add ("materials " + string.Join (" ", renderers.Select (x => x.enabled ? string.Join (",", x.materials.Select (m => m?.name)) : "hidden")));
			foreach (var c in go.components)
				seen.Add (c switch {
					Text x when x.enabled => $"text \"{x.text}\" size {x.fontSize}",
					TextMesh x => $"textmesh \"{x.text}\" {x.color}",
					Light x => $"light {(x.enabled ? "on" : "off")} {x.intensity} {x.color}",
					AudioSource x when x.isPlaying => "plays " + x.clip,
					ParticleSystem x => "particles " + x.emissionRate,
					Image x => $"image {x.sprite} {x.color}",
					Camera x => "fov " + x.fieldOfView.ToString ("0.#", CultureInfo.InvariantCulture),
					_ => null
				});
			// Components that match no case produce null and are removed here. An object is
			// written only if something besides its name remains.
			seen.RemoveAll (s => s == null);
			if (seen.Count > 1)
				output.WriteLine (string.Join (" | ", seen));
		}
	}
}
