/*
 * Each test starts the game in its constructor and then drives scene 1 only through the command
 * strings of the Play base class: hover, click, down, up, move, wait and key. After the commands
 * it inspects the scene's objects by name. The engine's state is static, so these tests rely on
 * Play's constructor to reset it before every test. Some tests set a script's field directly, such
 * as damage, reputation or the clock, to reach a late state without waiting for it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The control room, scene 1, reached from the menu's Start button.
public class ControlRoomTests : Play
{
	public ControlRoomTests () => StartGame ();

	[Fact]
	public void MouseTurnsTheCameraSmoothlyWithinItsRanges ()
	{
		var camera = Find ("MainCamera").transform;

		// Right after the move, the yaw lies strictly between its old and new values, and it
		// reaches 270 only a second later, so the turn is eased rather than set at once.
		Run ("move 10 0");
		Assert.InRange (camera.eulerAngles.y, 250.1f, 269.9f);
		Run ("wait 1");
		Assert.Equal (270, camera.eulerAngles.y, 1);

		// A huge move in both directions stops the yaw at 290 and the pitch at 60, the ends of the
		// ranges the turn is held to.
		Run ("move 1000 -1000", "wait 1");
		Assert.Equal (290, camera.eulerAngles.y, 1);
		Assert.Equal (60, camera.eulerAngles.x, 1);
	}

	[Fact]
	public void ClickOnAPanelLocksTheCameraOnItAndZoomsARightClickFreesIt ()
	{
		var camera = Find<Camera> ("MainCamera");

		// The wait of two seconds lets the zoom finish. While the view is locked on the panel, the
		// panel's area object is switched off and the cursor is freed.
		Run ("hover Reactor1Area", "click", "wait 2");
		Assert.Equal (25, camera.fieldOfView);
		Assert.Equal (213.69, camera.transform.eulerAngles.y, 1);
		Assert.False (Find ("Reactor1Area").activeSelf);
		Assert.Equal (CursorLockMode.None, UnityEngine.Cursor.lockState);

		// "click 1" is the right button, index 1 of Input's button arrays.
		Run ("click 1", "wait 1");
		Assert.Equal (50, camera.fieldOfView);
		Assert.True (Find ("Reactor1Area").activeSelf);
		Assert.Equal (CursorLockMode.Locked, UnityEngine.Cursor.lockState);
	}

	[Fact]
	public void LeversDriveTheReactorAndAPartAtZeroExplodes ()
	{
		// Lever pushes each lever up by its percentage in pixels, and twenty seconds give the
		// temperatures time to settle.
		Lever ("Reactor2ReactorLever", 100);
		Lever ("Reactor2Coolant01Lever", 50);
		Lever ("Reactor2Coolant02Lever", 50);
		Run ("wait 20");
		Assert.Contains ("\"100%\"", Show ("Reactor2ReactorValue"));
		Assert.Contains ("\"50%\"", Show ("Reactor2Coolant02Value"));
		Assert.True (Find ("Reactor2ExchangerGauge").transform.eulerAngles.z > 0);
		Assert.True (int.Parse (Find<TextMesh> ("Reactor2Power").text) > 0);
		Assert.Equal (10, Find<ParticleSystem> ("Reactor2Vapour").emissionRate);

		// Raising the reactor panel's normalDamage directly gets a part to zero within 1.1
		// seconds. The explosion then turns the global light red at intensity 8, shakes the camera
		// off its rest position (0, 1.6, 0) and pauses the game.
		Find<ReactorPanel> ("Reactor2").normalDamage = 100;
		Run ("wait 1.1");
		Assert.Equal (8, Find<Light> ("GlobalLight").intensity);
		Assert.Equal (new Color (1, 0, 0), Find<Light> ("GlobalLight").color);
		Assert.True (Find ("Explosion1").activeSelf);
		Assert.NotEqual (new Vector3 (0, 1.6f, 0), Find ("MainCamera").transform.localPosition);
		Assert.True (Game.paused);
		Run ("wait 3");
		Assert.True (Enabled ("KilledText") && Enabled ("KilledMotivation"));
		// A precision of 0 compares the yaw rounded to whole degrees.
		Assert.Equal (180, Find ("MainCamera").transform.eulerAngles.y, 0);
	}

	[Fact]
	public void ProductionOffTargetIsRedAndTheBossFiresAtZero ()
	{
		Run ("wait 1");
		Assert.Equal (new Color (1, 0, 0), Find<TextMesh> ("Production").color);
		// Six lights lit and the seventh out show that the meter has already lost reputation while
		// production is off target.
		Assert.Contains ("materials RedLit RedLit RedLit YellowLit YellowLit YellowLit GreenUnlit", Show ("BossMeterLights"));

		Run ("wait 70");
		Assert.True (Enabled ("FiredText") && Enabled ("FiredText02"));
		Assert.Equal (72, Find<Text> ("FiredText").fontSize);
		// The minute hand is read after the firing and again a second later, and the two readings
		// are equal, so the clock stops once the game is over.
		var minutes = Find ("ClockMinutes").transform.eulerAngles.z;
		Run ("wait 1");
		Assert.Equal (minutes, Find ("ClockMinutes").transform.eulerAngles.z);
	}

	[Fact]
	public void BossTextShowsEveryTwentySecondsForFive ()
	{
		// Waits of 19.9 and then 0.2 seconds bracket the twenty-second mark, and five more seconds
		// hide the text again.
		Run ("wait 19.9");
		Assert.False (Find ("BossText").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("BossText").activeSelf);
		Run ("wait 5");
		Assert.False (Find ("BossText").activeSelf);
	}

	[Fact]
	public void MaintenanceOrdersFollowedAndCheckedLightTheGreenLight ()
	{
		var instructions = Find<InstructionsPanel> ("Instructions");
		// A bare "hover" leaves the pointer over nothing, so the later clicks happen only where a
		// name is given.
		Run ("hover MaintenanceArea", "click", "wait 15", "hover");
		Assert.True (Find ("FlipIcons").activeSelf && Find ("ColorIcons").activeSelf && Find ("KnobIcons").activeSelf);
		Assert.InRange (int.Parse (Find<TextMesh> ("Countdown").text), 45, 59);
		// Fifty samples 0.02 seconds apart cover one second, which is long enough to see the
		// countdown light both on and off.
		var blink = Enumerable.Range (0, 50).Select (i => {
			Run ("wait 0.02");
			return Find<MeshRenderer> ("CountdownLight").materials [1].name;
		}).ToArray ();
		Assert.Contains ("CountdownOn", blink);
		Assert.Contains ("CountdownOff", blink);

		// Only flips the order sets to 1 are clicked, so this relies on every flip starting at 0.
		for (int i = 0; i < 9; i++)
			if (instructions.GetFlips () [i] == 1)
				Run ("hover Flip" + i, "click");
		for (int i = 0; i < 10; i++) {
			var button = Find<ColoredButton> ("ColorButton" + i);
			// Each click moves the button one step through its four colorsMat entries, so the
			// number of clicks is (target − current + 4) % 4; a target of 1 from a current of 3
			// gives (1 − 3 + 4) % 4 = 2.
			int clicks = (instructions.GetColors () [i] - Array.IndexOf (button.colorsMat, button.buttonRenderer.material) + 4) % 4;
			Run ("hover ColorButton" + i);
			for (int c = 0; c < clicks; c++)
				Run ("click");
		}
		// The drag starts at (500, 300), at angle 0 around (400, 300), and ends 100 pixels out at
		// −(knob + 0.3) degrees. For a knob of 90 that is about (399.48, 200). The R format keeps
		// the coordinates exact in the command text.
		double angle = -(instructions.GetKnob () + 0.3) * Math.PI / 180;
		Run ("hover Knob", "move 500 300", "down 0", $"move {400 + 100 * Math.Cos (angle):R} {300 + 100 * Math.Sin (angle):R}", "up 0");
		Assert.Equal (instructions.GetKnob ().ToString (), Find<TextMesh> ("KnobValue").text);

		Run ("hover CheckButton", "click");
		Assert.Equal ("GreenLit", Find<MeshRenderer> ("GreenLight").materials [1].name);
		Assert.Equal ("RedUnlit", Find<MeshRenderer> ("RedLight").materials [1].name);
		Assert.True (Find ("MonitorText").activeSelf);
		Assert.False (Find ("FlipIcons").activeSelf);
	}

	[Fact]
	public void FireStartsAtNinetySecondsAndTheExtinguisherPutsItOut ()
	{
		ContentBoss ();
		// The lever is grabbed before the fire starts and moved only after it has started. Its
		// value stays at 0%, so during the emergency the lever no longer follows the mouse.
		Run ("hover Reactor1ReactorLever", "down 0", "wait 90.1", "move 0 50", "up 0", "move 0 0");
		Assert.Contains ("\"0%\"", Show ("Reactor1ReactorValue"));
		// Burning lists the indices of fires emitting at 70, and exactly one fire is burning at
		// the start.
		var fire = Assert.Single (Burning ());
		Assert.True (Find ("EmergencyLights").activeSelf);
		Assert.Equal ("EmergencyOn", Find<MeshRenderer> ("EmergencyLamp").material.name);
		Assert.False (Find<Light> ("CeilingLight").enabled);
		Assert.True (Find<Light> ("FishLight").enabled);
		Assert.False (Find ("Reactor1Area").activeSelf || Find ("MaintenanceArea").activeSelf);

		Run ("hover Extinguisher", "click", "hover FireBlock" + fire, "down 0", "wait 0.1");
		Assert.Equal (50, Find<ParticleSystem> ("ExtinguisherHand").emissionRate);
		// Four and a half seconds of spraying the burning block put the fire out.
		Run ("wait 4.5", "up 0", "hover", "wait 0.1");
		Assert.Empty (Burning ());
		Assert.False (Find ("EmergencyLights").activeSelf);
		Assert.True (Find<Light> ("CeilingLight").enabled);

		Run ("click 1", "wait 0.1");
		Assert.True (Find ("Extinguisher").activeSelf && Find ("Reactor1Area").activeSelf);
		Assert.False (Find ("ExtinguisherHand").activeSelf || Find ("FireBlock" + fire).activeSelf);
	}

	[Fact]
	public void LightSwitchSwapsTheLightsAndTurnsItsFlipButNotInAnEmergency ()
	{
		// The flip's localRotation.x is a quaternion member, not an angle, and −0.3 corresponds to
		// about 35 degrees.
		Run ("hover LightSwitch", "click", "wait 0.5");
		Assert.False (Find<Light> ("CeilingLight").enabled);
		Assert.True (Find<Light> ("FishLight").enabled);
		Assert.True (Find ("LightSwitchFlip").transform.localRotation.x <= -0.3f);
		Assert.True (Find<AudioSource> ("LightSwitch").isPlaying);

		Run ("click", "wait 0.5");
		Assert.True (Find<Light> ("CeilingLight").enabled);
		Assert.True (Find ("LightSwitchFlip").transform.localRotation.x >= 0.3f);

		// The fire is started directly, and the switch's click then leaves the fish light on.
		Find<FireController> ("FireController").StartFire ();
		Run ("wait 0.1", "click");
		Assert.False (Find<Light> ("CeilingLight").enabled);
		Assert.True (Find<Light> ("FishLight").enabled);
	}

	[Fact]
	public void ClockTurnsAnHourAMinuteAndFiveOClockWinsThenAClickGoesToTheMenu ()
	{
		// 60.5 real seconds advance the clock one hour, which sets the hour hand to 360 / 12 = 30
		// degrees.
		Run ("wait 60.5");
		Assert.Equal (30, Find ("ClockHours").transform.eulerAngles.z, 1);

		var clock = Find<Clock> ("Clock");
		// At 4:59.5, another 0.6 seconds passes five o'clock.
		clock.Hours = 4;
		clock.Minutes = 59.5f;
		Run ("wait 0.6");
		Assert.True (Enabled ("WinnerText01") && Game.paused);
		Run ("wait 1");
		Assert.True (Enabled ("WinnerText02"));
		Run ("click");
		Assert.NotNull (Find ("StartButton"));
	}

	[Fact]
	public void LetterOrItsBorderOpensItAndStopsTheGameARightClickClosesIt ()
	{
		Run ("hover Letter", "click");
		Assert.True (Find ("LetterPage").activeSelf && Game.paused);
		Run ("click 1");
		Assert.False (Find ("LetterPage").activeSelf || Game.paused);

		Run ("hover LetterBorder");
		Assert.Contains ("materials Highlight", Show ("LetterBorder"));
		Run ("click");
		Assert.True (Find ("LetterPage").activeSelf && Game.paused);
	}

	[Fact]
	public void EscapePausesNOrEscapeResumesYGivesUp ()
	{
		Run ("key Escape");
		Assert.True (Game.paused && Enabled ("PauseText") && Enabled ("GiveUpText"));
		Run ("key N");
		Assert.False (Game.paused || Enabled ("PauseText"));
		Run ("key Escape", "key Escape");
		Assert.False (Game.paused || Enabled ("GiveUpText"));

		Run ("key Escape", "key Y");
		Assert.NotNull (Find ("StartButton"));
		Assert.True (Game.menu && !Game.paused);
	}

	[Fact]
	public void AfterGameOverYPlaysAgainAndNGoesToTheMenu ()
	{
		// Off target, reputation falls by 1 a second, so 0.1 reaches zero within the next second.
		Find<BossMeter> ("BossMeter").reputation = 0.1f;
		Run ("wait 1");
		Assert.True (Enabled ("RetryText"));

		Run ("key Y", "wait 1");
		Assert.False (Game.paused);
		Assert.True (Find<Clock> ("Clock").Minutes > 0);

		Find<BossMeter> ("BossMeter").reputation = 0.1f;
		Run ("wait 1", "key N");
		Assert.NotNull (Find ("StartButton"));
	}

	[Fact]
	public void FishSwimsCameraSweepsPartsTurnAndTheAlarmFollowsTheSoundSetting ()
	{
		var fish = Find ("Fish").transform.localPosition.z;
		var videocamera = Find ("Videocamera").transform.localRotation.y;
		var turbine = Find ("Turbine").transform.localEulerAngles.y;
		Run ("wait 1");
		Assert.NotEqual (fish, Find ("Fish").transform.localPosition.z);
		Assert.NotEqual (videocamera, Find ("Videocamera").transform.localRotation.y);
		// Adding 360 before the modulo keeps a wrapped angle positive: a reading of 300 then 140
		// gives (140 − 300 + 360) % 360 = 200.
		Assert.Equal (200, (Find ("Turbine").transform.localEulerAngles.y - turbine + 360) % 360, 0);

		// With audio off, the alarm's lights still come on but its sound source is not playing.
		Game.audio = false;
		Find<FireController> ("FireController").StartFire ();
		Run ("wait 0.1");
		Assert.True (Find ("EmergencyLights").activeSelf);
		Assert.False (Find<AudioSource> ("EmergencyLights").isPlaying);
	}
}
