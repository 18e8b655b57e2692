/*
 * Alternates between waiting and demanding: in status 0 the monitor text shows and the icon groups
 * are hidden while a random delay runs; then status 1 shows the groups and randomizes every icon,
 * whose Randomize calls write the targets back here through SetFlip, SetKnob and SetColoredButton.
 * In status 1 a countdown runs from timeAvailable; when it reaches zero a random reactor panel is
 * damaged and the panel returns to status 0. The Get methods return the stored arrays themselves,
 * not copies.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InstructionsPanel : MonoBehaviour
{
	[Header("Dependencies")]
	public ReactorPanel[] reactorPanels;
	public FlipIcon[] flipIcons;
	public KnobIcon knobIcon;
	public ColoredButtonIcon[] colorsIcons;
	public TextMesh timerText;
	public GameObject monitorText;
	public GameObject flipGroup;
	public GameObject knobGroup;
	public GameObject colorsGroup;
	public CountdownLight countdownLight;
	public AudioSource damageAudio;
	public CameraController cameraController;
	[Header("Timers")]
	public int timeDelayMin;
	public int timeDelayMax;
	private int timeDelay;
	private float timerDelay;
	public int timeAvailable;
	private float timer;
	private bool timerStatus;
	private int timerInt;
	private int timerLast;
	private int[] flips;
	private int knob;
	private int[] coloredButtons;
	private int status;

	public virtual void Awake()
	{
		// These sizes fix the valid ids: flips 0 to 8 and colored buttons 0 to 9.
		flips = new int[9];
		coloredButtons = new int[10];
		// Integer Range excludes its maximum, so with defaults the delay is 10 to 14 seconds.
		timeDelay = UnityEngine.Random.Range(timeDelayMin, timeDelayMax);
	}

	public virtual void Start()
	{
		SetStatus(0);
	}

	public virtual void SetStatus(int s)
	{
		status = s;
		if (status == 0)
		{
			timer = timeAvailable;
			monitorText.SetActive(true);
			flipGroup.SetActive(false);
			knobGroup.SetActive(false);
			colorsGroup.SetActive(false);
		}
		else
		{
			monitorText.SetActive(false);
			flipGroup.SetActive(true);
			knobGroup.SetActive(true);
			colorsGroup.SetActive(true);
		}
	}

	public virtual void SetFlip(int id, int s)
	{
		flips[id] = s;
	}

	public virtual int[] GetFlips()
	{
		return flips;
	}

	public virtual void SetKnob(int v)
	{
		knob = v;
	}

	public virtual int GetKnob()
	{
		return knob;
	}

	public virtual void SetColoredButton(int id, int v)
	{
		coloredButtons[id] = v;
	}

	public virtual int[] GetColors()
	{
		return coloredButtons;
	}

	public virtual void NewInstructions()
	{
		randomizeFlips();
		randomizeKnob();
		randomizeColors();
	}

	public virtual void randomizeFlips()
	{
		for (int i = 0; i < flipIcons.Length; i++)
			flipIcons[i].Randomize();
	}

	public virtual void randomizeKnob()
	{
		knobIcon.Randomize();
	}

	public virtual void randomizeColors()
	{
		for (int i = 0; i < colorsIcons.Length; i++)
			colorsIcons[i].Randomize();
	}

	public virtual void ResetTimer()
	{
		timer = timeAvailable;
		timerInt = (int) timer;
		timerLast = timerInt;
		SetStatus(0);
	}

	public virtual void DamageComponents()
	{
		// Picks index 0, 1 or 2, so at least three reactor panels must be assigned.
		int reactor = UnityEngine.Random.Range(0, 3);
		reactorPanels[reactor].RandomDamage();
		if (Game.audio)
			damageAudio.Play();
		cameraController.Shake();
	}

	public virtual void Update()
	{
		if (!Game.paused)
			if (status == 0)
			{
				if (timerDelay < timeDelay)
				{
					timerDelay = timerDelay + Time.deltaTime;
					if (timerDelay >= timeDelay)
					{
						timerDelay = 0;
						timeDelay = UnityEngine.Random.Range(timeDelayMin, timeDelayMax);
						SetStatus(1);
						NewInstructions();
					}
				}
			}
			else if (timer > 0)
			{
				timer = timer - Time.deltaTime;
				timerInt = (int) timer;
				// Fires once per whole second crossed: with 60 available, 59.98 truncates to 59,
				// below the last 60, so the countdown light blinks and 59 becomes the new last.
				if (timerLast > timerInt)
				{
					timerLast = timerInt;
					countdownLight.SetON();
				}
				if (timer <= 0)
				{
					DamageComponents();
					ResetTimer();
				}
				timerText.text = UnityBuiltins.parseInt(timer) + "";
			}
	}

	public InstructionsPanel()
	{
		timeDelayMin = 10;
		timeDelayMax = 15;
		timeDelay = 10;
		timeAvailable = 60;
		timer = 60;
		timerInt = 60;
		timerLast = 60;
	}
}
