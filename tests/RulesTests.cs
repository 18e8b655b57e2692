/*
 * These tests check, in the control room, the numeric rules that the play rests on: temperature
 * rates, wear, the boss meter's window, the maintenance check, the sixty-second orders and fire
 * timing. Many tests set a script's field directly, or call a method such as UpdateLights or
 * SetFlip, to reach a case without playing it out. Gauge and Lit read results from a needle's
 * angle and from the lights' material names.
 */
using UnityEngine;
using Xunit;

// The rules that the control room's play rests on.
public class RulesTests : Play
{
	public RulesTests () => StartGame ();

	static float Gauge (string name) => Find (name).transform.eulerAngles.z;

	/// <summary>
	/// EndsWith is case-sensitive, so names ending in "Unlit" are not counted.
	/// </summary>
	static int Lit (string lights) => Find<DamageLights> (lights).lightsRenderers.Count (r => r.material.name.EndsWith ("Lit"));

	[Fact]
	public void ReactorTemperatureMovesTowardItsTargetTenDegreesASecondAtMost ()
	{
		Lever ("Reactor1ReactorLever", 100);
		Run ("wait 10");
		// The wait of 10 seconds and the second of reverse lever both test the limit of ten
		// degrees a second on the temperature, read here as the needle's angle.
		Assert.InRange (Gauge ("Reactor1ReactorGauge"), 13.4f, 13.8f);
		Lever ("Reactor1ReactorLever", -100);
		Run ("wait 1");
		Assert.InRange (Gauge ("Reactor1ReactorGauge"), 11.9f, 12.5f);
	}

	[Fact]
	public void PowerAndVapourNeedTheSecondCoolant ()
	{
		Lever ("Reactor1ReactorLever", 100);
		Lever ("Reactor1Coolant01Lever", 100);
		Run ("wait 10");
		Assert.True (Gauge ("Reactor1ExchangerGauge") > 0);
		Assert.Equal ("0", Find<TextMesh> ("Reactor1Power").text);
		Assert.Equal (0, Find<ParticleSystem> ("Reactor1Vapour").emissionRate);

		// Power and vapour appear as soon as the lever moves, without a wait.
		Lever ("Reactor1Coolant02Lever", 100);
		Assert.True (int.Parse (Find<TextMesh> ("Reactor1Power").text) > 0);
		Assert.Equal (10, Find<ParticleSystem> ("Reactor1Vapour").emissionRate);
	}

	[Fact]
	public void PartsWearFasterUnderDangerousAndFasterStillUnderCriticalHeat ()
	{
		ContentBoss ();
		Lever ("Reactor1Coolant01Lever", 100);
		Lever ("Reactor1Coolant02Lever", 75);
		// With the reactor lever at rest and the coolants at 100 and 75, fifty seconds leave the
		// reactor untouched, Pump02 slightly worn and Pump01 more worn.
		Run ("wait 50");
		Assert.Equal (9, Lit ("Reactor1ReactorLights"));
		Assert.InRange (Lit ("Reactor1Pump02Lights"), 6, 8);
		Assert.InRange (Lit ("Reactor1Pump01Lights"), 1, 5);
	}

	[Theory]
	[InlineData (100, "RedLit RedLit RedLit YellowLit YellowLit YellowLit GreenLit GreenLit GreenLit GreenLit")]
	[InlineData (45, "RedLit RedLit RedLit YellowLit YellowUnlit YellowUnlit GreenUnlit GreenUnlit GreenUnlit GreenUnlit")]
	[InlineData (-1, "RedUnlit RedUnlit RedUnlit YellowUnlit YellowUnlit YellowUnlit GreenUnlit GreenUnlit GreenUnlit GreenUnlit")]
	public void DamageLightsLightOneForEachTenPointsInRedYellowAndGreen (int damage, string materials)
	{
		// Each lit light stands for ten points, so 45 lights four lights and −1 lights none.
		Find<DamageLights> ("BossMeterLights").UpdateLights (damage);
		Assert.Contains ("materials " + materials + Environment.NewLine, Show ("BossMeterLights"));
	}

	[Theory]
	[InlineData (5, true)]
	[InlineData (6, false)]
	[InlineData (-5, false)]
	public void BossMeterRaisesReputationOnlyWithinFiveOfTheTarget (int target, bool onTarget)
	{
		var boss = Find<BossMeter> ("BossMeter");
		boss.targetProduction = target;
		var reputation = boss.reputation;
		Run ("wait 1");
		// The cases show that the window is not symmetric: a target of 5 counts, but targets of 6
		// and −5 do not. The change is compared to two decimals.
		Assert.Equal (onTarget ? 0.2f : -1f, boss.reputation - reputation, 2);
		Assert.Equal (onTarget ? new Color (0, 1, 0) : new Color (1, 0, 0), Find<TextMesh> ("Production").color);
	}

	[Theory]
	[InlineData (null)]
	[InlineData ("flips")]
	[InlineData ("knob")]
	[InlineData ("colours")]
	public void CheckIsRightOnlyWhenFlipsKnobAndColoursAllMatch (string wrong)
	{
		var instructions = Find<InstructionsPanel> ("Instructions");
		var maintenance = Find<MaintenancePanel> ("Maintenance");
		Run ("wait 15");
		for (int i = 0; i < 9; i++)
			maintenance.SetFlip (i, instructions.GetFlips () [i] ^ (wrong == "flips" && i == 8 ? 1 : 0));
		maintenance.SetKnob (instructions.GetKnob () + (wrong == "knob" ? 1 : 0));
		for (int i = 0; i < 10; i++)
			maintenance.SetColoredButton (i, (instructions.GetColors () [i] + (wrong == "colours" && i == 9 ? 1 : 0)) % 4);

		Run ("hover CheckButton", "click");
		Assert.Equal (wrong == null ? "GreenLit" : "GreenUnlit", Find<MeshRenderer> ("GreenLight").materials [1].name);
		Assert.Equal (wrong == null ? "RedUnlit" : "RedLit", Find<MeshRenderer> ("RedLight").materials [1].name);
		Assert.Contains (wrong == null ? "plays Correct" : "plays Wrong", Show ("Maintenance"));
		Assert.Equal (wrong == null, Find ("MonitorText").activeSelf);
	}

	[Fact]
	public void OrdersLeftSixtySecondsDamageOneReactorPartAndShakeTheCamera ()
	{
		ContentBoss ();
		Run ("wait 15");
		int countdown = int.Parse (Find<TextMesh> ("Countdown").text);
		Run ("wait 1");
		Assert.Equal (countdown - 1, int.Parse (Find<TextMesh> ("Countdown").text));
		// The loop waits in 0.1-second steps until the orders run out, however much time is left.
		while (Find ("FlipIcons").activeSelf)
			Run ("wait 0.1");

		Assert.NotEqual (new Vector3 (0, 1.6f, 0), Find ("MainCamera").transform.localPosition);
		Assert.Contains ("plays Damage", Show ("Instructions"));
		var lit = Enumerable.Range (1, 3).SelectMany (r => new[] { "Reactor", "Pump01", "Pump02", "Exchanger" }.Select (part => Lit ($"Reactor{r}{part}Lights")));
		// Sorting hides which part was hit: one of the twelve parts (three reactors of four) loses
		// two lights, and the other eleven keep nine each.
		Assert.Equal (new[] { 7, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 }, lit.OrderBy (n => n));
	}

	[Fact]
	public void FireSpreadsToItsNeighboursAfterTwentySeconds ()
	{
		ContentBoss ();
		Run ("wait 90.1");
		int first = Assert.Single (Burning ());
		Run ("wait 19.5");
		Assert.Single (Burning ());
		Run ("wait 1");
		// Neighbours are index ±1, clipped to 0 through 3, so a first fire at 0 gives {0, 1}.
		Assert.Equal (new[] { first - 1, first, first + 1 }.Where (i => i >= 0 && i < 4), Burning ());
	}

	[Fact]
	public void FireNotOutInThirtySecondsFiresThePlayerLiterally ()
	{
		ContentBoss ();
		Run ("wait 119.5");
		Assert.False (Game.paused);
		// The fire starts at 90 seconds, so 119.5 seconds is just under thirty seconds of burning
		// and 121 seconds is just over.
		Run ("wait 1.5");
		Assert.Equal (70, Find<ParticleSystem> ("CameraFire").emissionRate);
		Assert.True (Game.paused && Enabled ("LiterallyText"));
	}

	[Fact]
	public void YAndNDoNothingWhileTheGameRuns ()
	{
		Run ("key Y", "key N", "wait 0.1");
		Assert.NotNull (Find ("Reactor1"));
		Assert.False (Game.paused);
	}
}
