/*
 * Cycles a text mesh between hidden and shown on unpaused time: hidden for delay seconds, then
 * shown for duration seconds, and so on.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BossText : MonoBehaviour
{
	public TextMesh bossText;
	[Header("Timers")]
	public float delay;
	public float duration;
	private float delayTimer;
	private float durationTimer;
	private Vector3 startPosition;
	private bool status;

	public virtual void Start()
	{
		startPosition = transform.position;
	}

	public virtual void ShowText()
	{
		bossText.gameObject.SetActive(true);
		status = true;
	}

	public virtual void HideText()
	{
		bossText.gameObject.SetActive(false);
		status = false;
	}

	public virtual void Update()
	{
		// status starts false, so the first showing comes after a full delay, 20 seconds by
		// default; each timer goes back to 0 when it fires.
		if (!Game.paused)
			if (status)
			{
				durationTimer = durationTimer + Time.deltaTime;
				if (durationTimer >= duration)
				{
					durationTimer = 0;
					HideText();
				}
			}
			else
			{
				delayTimer = delayTimer + Time.deltaTime;
				if (delayTimer >= delay)
				{
					delayTimer = 0;
					ShowText();
				}
			}
	}

	public BossText()
	{
		delay = 20;
		duration = 5;
	}
}
