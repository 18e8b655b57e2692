/*
 * Builds the two scenes by hand. Make creates an object with a position, a parent and an active
 * flag. Smaller helpers add components and fill asset fields with placeholders from Art, which are
 * new objects with only a name set. MainMenu and ControlRoom wire scripts to each other by
 * assigning fields, and they fill the caller's buttons dictionary with the object-to-action pairs
 * that Player runs on mouse release. Objects created inactive get no Awake or Start from Player
 * until something activates them.
 */
using UnityEngine;
using UnityEngine.UI;

// What Unity's scenes held: the objects, their components and the fields set on them. Art is a blank
// placeholder named after what it stands for, and a text shows its own name.
public static class Scenes
{
	/// <summary>
	/// Channels run from 0 to 1.
	/// </summary>
	static readonly Color white = new Color (1, 1, 1), red = new Color (1, 0, 0), green = new Color (0, 1, 0);

	/// <summary>
	/// The position is set before the parent and the active flag. A null parent leaves the object
	/// at the root.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, bool active = true, GameObject parent = null)
	{
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Creates the object and returns the one component of type T that is added to it.
	/// </summary>
	static T Make<T> (string name, float x = 0, float y = 0, float z = 0, bool active = true, GameObject parent = null) where T : Component, new ()
	{
		return Make (name, x, y, z, active, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Every call creates a new instance. Two calls with the same name give distinct objects that
	/// only share a name.
	/// </summary>
	static T Art<T> (string name) where T : UnityEngine.Object, new () => new T { name = name };

	/// <summary>
	/// The source gets a placeholder clip and is not started here.
	/// </summary>
	static AudioSource Audio (GameObject go, string clip)
	{
		var source = go.AddComponent<AudioSource> ();
		source.clip = Art<AudioClip> (clip);
		return source;
	}

	static Image Image (GameObject go, string sprite)
	{
		var image = go.AddComponent<Image> ();
		image.sprite = Art<Sprite> (sprite);
		return image;
	}

	/// <summary>
	/// Texts are disabled by default and are meant to be enabled by the UI scripts. Show ignores a
	/// disabled Text.
	/// </summary>
	static Text Text (string name, bool enabled = false)
	{
		var text = Make<Text> (name);
		text.text = name;
		text.enabled = enabled;
		return text;
	}

	static TextMesh TextMesh (string name, GameObject parent = null, bool active = true)
	{
		var text = Make<TextMesh> (name, active: active, parent: parent);
		text.text = name;
		return text;
	}

	/// <summary>
	/// Materials keep the order of the arguments, and each one is a new placeholder.
	/// </summary>
	static MeshRenderer Renderer (GameObject go, params string[] materials)
	{
		var renderer = go.AddComponent<MeshRenderer> ();
		renderer.materials = materials.Select (Art<Material>).ToArray ();
		return renderer;
	}

	/// <summary>
	/// The icon is a separate root object with an Image. Its sprite is named like normalTexture but
	/// is a different instance.
	/// </summary>
	static CursorController Cursor ()
	{
		var cursor = Make<CursorController> ("Cursor");
		cursor.cursorIcon = Image (Make ("CursorIcon"), "CursorNormal").transform;
		cursor.normalTexture = Art<Sprite> ("CursorNormal");
		cursor.overTexture = Art<Sprite> ("CursorOver");
		cursor.interactTexture = Art<Sprite> ("CursorInteract");
		return cursor;
	}

	/// <summary>
	/// The image starts with the On sprite. img01 holds On and img02 holds Off, so a toggle can
	/// swap between them.
	/// </summary>
	static ImageChanger Icon (string name)
	{
		var icon = Make<ImageChanger> (name + "Icon");
		Image (icon.gameObject, name + "On");
		icon.img01 = Art<Sprite> (name + "On");
		icon.img02 = Art<Sprite> (name + "Off");
		return icon;
	}

	static DamageLights Lights (string name)
	{
		var lights = Make<DamageLights> (name);
		// All ten renderers sit on the same object, each with one Unlit material. Show lists them
		// side by side, separated by spaces.
		lights.lightsRenderers = Enumerable.Range (0, 10).Select (i => Renderer (lights.gameObject, "Unlit")).ToArray ();
		lights.redUnlitMat = Art<Material> ("RedUnlit");
		lights.redLitMat = Art<Material> ("RedLit");
		lights.yellowUnlitMat = Art<Material> ("YellowUnlit");
		lights.yellowLitMat = Art<Material> ("YellowLit");
		lights.greenUnlitMat = Art<Material> ("GreenUnlit");
		lights.greenLitMat = Art<Material> ("GreenLit");
		return lights;
	}

	// Scene 0: the main menu. buttons gets each button's action.
	public static void MainMenu (Dictionary<GameObject, Action> buttons)
	{
		Make<Camera> ("MainCamera");
		var menu = Make<MainMenuController> ("MainMenu");
		menu.gameMusic = Audio (menu.gameObject, "MenuMusic");
		// Music starts only if Game.music is set at the moment the scene is built.
		if (Game.music)
			menu.gameMusic.Play ();
		menu.cursorController = Cursor ();

		var audioIcon = Icon ("Audio");
		var musicIcon = Icon ("Music");
		buttons [Image (Make ("StartButton"), "StartButton").gameObject] = menu.StartGame;
		buttons [Image (Make ("ExitButton"), "ExitButton").gameObject] = menu.ExitGame;
		// The combined delegate runs the menu toggle first and then the icon swap.
		buttons [Image (Make ("AudioButton"), "AudioButton").gameObject] = (Action)menu.ToggleAudio + audioIcon.ToggleImage;
		buttons [Image (Make ("MusicButton"), "MusicButton").gameObject] = (Action)menu.ToggleMusic + musicIcon.ToggleImage;

		var logo = Make<Logo> ("Logo");
		logo.neutralColor = white;
		logo.overColor = new Color (1, 0.5f, 0);
		Image (logo.gameObject, "Logo");
	}

	// Scene 1: the control room, the camera at the desk, the panels before it.
	public static void ControlRoom (Dictionary<GameObject, Action> buttons)
	{
		var cursor = Cursor ();
		// The camera stands at a height of 1.6. Its field of view is copied from fovNormal as
		// CameraController holds it at construction.
		var camera = Make<CameraController> ("MainCamera", 0, 1.6f, 0);
		camera.gameObject.AddComponent<Camera> ().fieldOfView = camera.fovNormal;
		camera.cursorController = cursor;

		var game = Make<GameController> ("GameController");
		var ui = Make<UIController> ("UI");
		Audio (game.gameObject, "GameMusic");
		game.ui = ui;
		game.cameraController = camera;
		game.globalLight = Make<Light> ("GlobalLight");
		game.explosionColor = red;
		// Three explosion objects, numbered 1 to 3, start inactive, each with a particle system
		// emitting at 100.
		game.explosionParticles = Enumerable.Range (1, 3).Select (i => {
			var explosion = Make ("Explosion" + i, active: false);
			explosion.AddComponent<ParticleSystem> ().emissionRate = 100;
			return explosion;
		}).ToArray ();
		game.explosionSound = Audio (game.gameObject, "Explosion");

		ui.cameraController = camera;
		ui.targetPosExplosion = Make ("ExplosionPoint", 0, 1, -3).transform;
		// The letter's text is enabled but its object is deactivated, so it stays hidden until the
		// object is activated.
		ui.letter = Text ("LetterPage", true).gameObject;
		ui.letter.SetActive (false);
		ui.firedSound = Audio (ui.gameObject, "Fired");
		ui.winnerSound = Audio (ui.gameObject, "Winner");
		ui.firedText = Text ("FiredText");
		ui.firedText02 = Text ("FiredText02");
		ui.killedText = Text ("KilledText");
		ui.killedMotivation = Text ("KilledMotivation");
		ui.winnerText01 = Text ("WinnerText01");
		ui.winnerText02 = Text ("WinnerText02");
		ui.retryText = Text ("RetryText");
		ui.pauseText = Text ("PauseText");
		ui.giveUpText = Text ("GiveUpText");
		ui.literallyText = Text ("LiterallyText");

		var lightSwitch = Make<LightSwitch> ("LightSwitch", 0.8f, 1.3f, 0.5f);
		Audio (lightSwitch.gameObject, "Switch");
		lightSwitch.flip = Make ("LightSwitchFlip").transform;
		lightSwitch.ceilingLight = Make<Light> ("CeilingLight");
		lightSwitch.fishLight = Make<Light> ("FishLight");
		lightSwitch.fishLight.enabled = false;

		var emergency = Make<EmergencyController> ("Emergency");
		// The light, the alarm sound and EmergencyAudio all live on an inactive object, so
		// EmergencyAudio gets Awake only once that object is activated.
		emergency.emergencyLights = Make ("EmergencyLights", active: false);
		emergency.emergencyLights.AddComponent<Light> ().color = red;
		Audio (emergency.emergencyLights, "Alarm");
		emergency.emergencyLights.AddComponent<EmergencyAudio> ();
		emergency.matON = Art<Material> ("EmergencyOn");
		emergency.matOFF = Art<Material> ("EmergencyOff");
		emergency.emergencyLightRend = Renderer (Make ("EmergencyLamp"), "EmergencyOff");
		emergency.lightSwitch = lightSwitch;

		var reactors = new ReactorPanel[3];
		// Names are numbered 1 to 3, while the array index is r - 1.
		for (int r = 1; r <= 3; r++) {
			var panel = reactors [r - 1] = Make<ReactorPanel> ("Reactor" + r);
			panel.gameController = game;
			panel.vaporParticles = Make<ParticleSystem> ($"Reactor{r}Vapour");
			// The local function captures r and builds names like Reactor2ReactorGauge. The
			// maximum is read from the panel's fields at build time.
			Indicator Gauge (string part, float max)
			{
				var gauge = Make<Indicator> ($"Reactor{r}{part}Gauge");
				gauge.maxValue = max;
				return gauge;
			}
			panel.indicatorReactor = Gauge ("Reactor", panel.maxReactorTemp);
			panel.indicatorCoolant01 = Gauge ("Coolant01", panel.maxWaterPressure);
			panel.indicatorCoolant02 = Gauge ("Coolant02", panel.maxWaterPressure);
			// The exchanger gauge reads up to twice the coolant pressure limit.
			panel.indicatorExchanger = Gauge ("Exchanger", panel.maxWaterPressure * 2);
			panel.damageLightsReactor = Lights ($"Reactor{r}ReactorLights");
			panel.damageLightsPump01 = Lights ($"Reactor{r}Pump01Lights");
			panel.damageLightsPump02 = Lights ($"Reactor{r}Pump02Lights");
			panel.damageLightsExchanger = Lights ($"Reactor{r}ExchangerLights");
			panel.reactorValueText = TextMesh ($"Reactor{r}ReactorValue");
			panel.coolant01ValueText = TextMesh ($"Reactor{r}Coolant01Value");
			panel.coolant02ValueText = TextMesh ($"Reactor{r}Coolant02Value");
			panel.powerValueText = TextMesh ($"Reactor{r}Power");
			// Each reactor gets one lever for each LeverType value.
			foreach (LeverType type in Enum.GetValues<LeverType> ()) {
				// At zMin the lever gives 0 %, at zMax 100 %.
				var lever = Make<Lever> ($"Reactor{r}{type}Lever", 0, 0, 0.05f);
				lever.emergencyController = emergency;
				lever.reactorPanel = panel;
				lever.leverType = type;
				// zMin is the larger z, so the value rises as the lever moves towards negative z.
				// The start at z 0.05 equals zMin, which is 0 %.
				lever.zMin = 0.05f;
				lever.zMax = -0.05f;
				lever.valueMax = 100;
			}
		}

		var production = Make<ProductionCounter> ("Production");
		production.reactor01 = reactors [0];
		production.reactor02 = reactors [1];
		production.reactor03 = reactors [2];
		// The production text sits on the Production object itself, while the MW text is a
		// separate object.
		production.productionText = production.gameObject.AddComponent<TextMesh> ();
		production.mwText = TextMesh ("ProductionMW");
		production.greenColor = green;
		production.redColor = red;

		var boss = Make<BossMeter> ("BossMeter");
		boss.productionCounter = production;
		boss.meterLights = Lights ("BossMeterLights");
		boss.gameController = game;
		// The boss text object starts inactive.
		Make<BossText> ("Boss").bossText = TextMesh ("BossText", active: false);

		// These four materials are shared by every color icon and color button, so each of them
		// refers to the same instances.
		var colors = new[] { "Red", "Green", "Blue", "Yellow" }.Select (Art<Material>).ToArray ();
		var instructions = Make<InstructionsPanel> ("Instructions");
		instructions.reactorPanels = reactors;
		instructions.cameraController = camera;
		instructions.timerText = TextMesh ("Countdown");
		instructions.monitorText = TextMesh ("MonitorText").gameObject;
		instructions.flipGroup = Make ("FlipIcons");
		instructions.knobGroup = Make ("KnobIcons");
		instructions.colorsGroup = Make ("ColorIcons");
		instructions.damageAudio = Audio (instructions.gameObject, "Damage");
		instructions.countdownLight = Make<CountdownLight> ("CountdownLight");
		instructions.countdownLight.countdownAudio = Audio (instructions.countdownLight.gameObject, "Beep");
		instructions.countdownLight.matON = Art<Material> ("CountdownOn");
		instructions.countdownLight.matOFF = Art<Material> ("CountdownOff");
		Renderer (instructions.countdownLight.gameObject, "Case", "CountdownOff");
		// The ids of the nine flip icons, 0 to 8, line up with the nine Flip objects below. The
		// ten color icons line up with the ten ColorButtons in the same way.
		instructions.flipIcons = Enumerable.Range (0, 9).Select (i => {
			var icon = Make<FlipIcon> ("FlipIcon" + i, parent: instructions.flipGroup);
			Renderer (icon.gameObject, "FlipIconOff");
			icon.instructions = instructions;
			icon.activeMaterial = Art<Material> ("FlipIconOn");
			icon.inactiveMaterial = Art<Material> ("FlipIconOff");
			icon.id = i;
			return icon;
		}).ToArray ();
		instructions.knobIcon = Make<KnobIcon> ("KnobIcon", parent: instructions.knobGroup);
		instructions.knobIcon.instructions = instructions;
		instructions.knobIcon.displayText = TextMesh ("KnobIconValue", instructions.knobGroup);
		instructions.colorsIcons = Enumerable.Range (0, 10).Select (i => {
			var icon = Make<ColoredButtonIcon> ("ColorIcon" + i, parent: instructions.colorsGroup);
			Renderer (icon.gameObject, "Red");
			icon.instructions = instructions;
			icon.colorsMat = colors;
			icon.id = i;
			return icon;
		}).ToArray ();

		var maintenance = Make<MaintenancePanel> ("Maintenance");
		maintenance.instructions = instructions;
		maintenance.redLight = Renderer (Make ("RedLight"), "Case", "RedUnlit");
		maintenance.greenLight = Renderer (Make ("GreenLight"), "Case", "GreenUnlit");
		maintenance.audioSrc = Audio (maintenance.gameObject, "Check");
		maintenance.audioWrong = Art<AudioClip> ("Wrong");
		maintenance.audioCorrect = Art<AudioClip> ("Correct");
		maintenance.redLitMat = Art<Material> ("RedLit");
		maintenance.redUnlitMat = Art<Material> ("RedUnlit");
		maintenance.greenLitMat = Art<Material> ("GreenLit");
		maintenance.greenUnlitMat = Art<Material> ("GreenUnlit");
		for (int i = 0; i < 9; i++) {
			var flip = Make<Flip> ("Flip" + i);
			Audio (flip.gameObject, "Flip");
			flip.maintenancePanel = maintenance;
			flip.lever = Make ($"Flip{i}Lever").transform;
			flip.id = i;
		}
		for (int i = 0; i < 10; i++) {
			var button = Make<ColoredButton> ("ColorButton" + i);
			Audio (button.gameObject, "Button");
			button.maintenancePanel = maintenance;
			button.colorsMat = colors;
			button.buttonRenderer = Renderer (button.gameObject, "Red");
			button.id = i;
		}
		// CheckButton has no component. It is clickable only because it is registered here, and a
		// click calls CheckInstructions.
		buttons [Make ("CheckButton")] = maintenance.CheckInstructions;

		// The camera locked on the maintenance panel looks at the knob: it turns around the screen's centre.
		var areas = new SensitiveArea[5];
		var selection = Make<PanelSelection> ("PanelSelection");
		// Index 0 stays null so that panelID equals the array index, 1 to 4.
		string[] names = { null, "Reactor1Area", "Reactor2Area", "Reactor3Area", "MaintenanceArea" };
		float[] xs = { 0, -0.8f, 0, 0.8f, -1.2f }, zs = { 0, -1.2f, -1.3f, -1.2f, -0.3f };
		for (int i = 1; i < areas.Length; i++) {
			areas [i] = Make<SensitiveArea> (names [i], xs [i], 1, zs [i]);
			Renderer (areas [i].gameObject, "Highlight");
			areas [i].panelSelection = selection;
			areas [i].panelID = i;
		}
		var knob = Make<Knob> ("Knob", -1.2f, 0.9f, -0.3f);
		knob.maintenancePanel = maintenance;
		knob.displayText = TextMesh ("KnobValue");
		knob.interfaceKnob = Make ("KnobCursor").AddComponent<RectTransform> ();
		selection.sensitiveAreas = areas;
		// No camera positions are given.
		selection.cameraPositions = new Vector3[0];

		var fire = Make<FireController> ("FireController");
		fire.emergencyController = emergency;
		fire.uiController = ui;
		fire.cameraFire = Make<ParticleSystem> ("CameraFire");
		// The four fires sit at x = i - 1.5, which is -1.5, -0.5, 0.5 and 1.5. The fire blocks
		// below share these positions but start inactive.
		fire.fires = Enumerable.Range (0, 4).Select (i => Make<ParticleSystem> ("Fire" + i, i - 1.5f, 0.5f, -2)).ToArray ();
		var hand = Make<FireExtinguisherHand> ("ExtinguisherHand", active: false);
		hand.particles = hand.gameObject.AddComponent<ParticleSystem> ();
		hand.firesBlocks = Enumerable.Range (0, 4).Select (i => {
			var block = Make<Fire> ("FireBlock" + i, i - 1.5f, 0.5f, -2, false);
			block.fireController = fire;
			block.id = i;
			return block.gameObject;
		}).ToArray ();
		var extinguisher = Make<FireExtinguisher> ("Extinguisher", 1, 0.5f, -0.5f);
		extinguisher.extinguisherHand = hand.gameObject;
		// The extinguisher and the hand refer to each other's objects.
		hand.extinguisher = extinguisher.gameObject;
		selection.fireController = fire;
		selection.extinguisherHand = hand;

		var clock = Make<Clock> ("Clock");
		clock.gameController = game;
		clock.HoursLancet = Make ("ClockHours").transform;
		clock.MinutesLancet = Make ("ClockMinutes").transform;
		clock.TicAudio = Art<AudioClip> ("Tic");
		clock.TacAudio = Art<AudioClip> ("Tac");

		// These last scripts get no fields apart from ui on Letter and LetterBorder.
		Make<Letter> ("Letter").ui = ui;
		var border = Make<ReadmeBorder> ("LetterBorder");
		Renderer (border.gameObject, "Highlight");
		border.ui = ui;
		Make<Fish> ("Fish");
		Make<VideocameraRotation> ("Videocamera");
		Make<RotateLoop> ("Turbine");
	}
}
