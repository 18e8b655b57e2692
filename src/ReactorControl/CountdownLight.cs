/*
 * Lights a countdown lamp by swapping the renderer's second material slot to matON, with a sound
 * when audio is on, and switches it back to matOFF after duration seconds.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CountdownLight : MonoBehaviour
{
	[Header("Dependencies")]
	public AudioSource countdownAudio;
	public Material matON;
	public Material matOFF;
	[Header("Timer")]
	public float duration;
	private float timer;
	private bool status;
	private MeshRenderer rend;

	public virtual void Start()
	{
		rend = GetComponent<MeshRenderer>();
	}

	/// <summary>
	/// Does not reset the timer, so calling it while already lit keeps the earlier switch-off time.
	/// </summary>
	public virtual void SetON()
	{
		status = true;
		Material[] mats = rend.materials;
		mats[1] = matON;
		rend.materials = mats;
		if (Game.audio)
			countdownAudio.Play();
	}

	public virtual void SetOFF()
	{
		status = false;
		timer = 0;
		Material[] mats = rend.materials;
		mats[1] = matOFF;
		rend.materials = mats;
	}

	public virtual void Update()
	{
		if (status)
		{
			timer = timer + Time.deltaTime;
			if (timer >= duration)
				SetOFF();
		}
	}

	public CountdownLight()
	{
		duration = 0.5f;
	}
}
