/*
 * Runs the fire hazard: while idle it counts toward an activation time, then ignites one random
 * point at full size and raises the fire emergency. While burning, active points feed their
 * neighbors until those ignite, ReduceFire shrinks points, and StopFire clears the emergency once
 * none is active; burning for timeBeforeDeath seconds starts the camera fire and calls the UI
 * controller's OnFire.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FireController : MonoBehaviour
{
	public EmergencyController emergencyController;
	public UIController uiController;
	public ParticleSystem cameraFire;
	public ParticleSystem[] fires;
	public float activationTimeMin;
	public float activationTimeMax;
	private float activationTime;
	private float activationTimer;
	public float timeBeforeDeath;
	private float deathTimer;
	public float extinguishRate;
	public float fireSizeMax;
	private bool status;
	private bool[] firesStatus;
	private float[] firesSizes;

	public virtual void Start()
	{
		firesStatus = new bool[fires.Length];
		firesSizes = new float[fires.Length];
		// Start replaces the constructor's 5, so the first fire comes after 90 seconds; later
		// delays are drawn between activationTimeMin and activationTimeMax.
		activationTime = 90;
	}

	public virtual bool GetStatus()
	{
		return status;
	}

	public virtual void StartFire()
	{
		status = true;
		int firePoint = UnityEngine.Random.Range(0, fires.Length);
		firesStatus[firePoint] = true;
		firesSizes[firePoint] = fireSizeMax;
		fires[firePoint].emissionRate = 70;
		emergencyController.SetFireEmergency(true);
	}

	public virtual void StopFire()
	{
		status = false;
		deathTimer = 0;
		emergencyController.SetFireEmergency(false);
	}

	public virtual void ReduceFire(int id)
	{
		// At the default rate of 5 per second, a full-size point of 20 goes out in 4 seconds.
		firesSizes[id] = firesSizes[id] - extinguishRate * Time.deltaTime;
		if (firesSizes[id] <= 0)
		{
			firesSizes[id] = 0;
			firesStatus[id] = false;
			fires[id].emissionRate = 0;
		}
	}

	public virtual bool isExtinguished()
	{
		for (int i = 0; i < firesStatus.Length; i++)
			if (firesStatus[i])
				return false;
		return true;
	}

	public virtual void Update()
	{
		if (!Game.paused)
			if (!status)
			{
				activationTimer = activationTimer + Time.deltaTime;
				if (activationTimer >= activationTime)
				{
					activationTimer = 0;
					activationTime = UnityEngine.Random.Range(activationTimeMin, activationTimeMax);
					StartFire();
				}
			}
			else
			{
				deathTimer = deathTimer + Time.deltaTime;
				// The death timer keeps running past the limit, so OnFire is called again every
				// frame until the fire is out.
				if (deathTimer >= timeBeforeDeath)
				{
					cameraFire.emissionRate = 70;
					uiController.OnFire();
				}
				if (!isExtinguished())
					updateSpread();
				else
					StopFire();
			}
	}

	public virtual void updateSpread()
	{
		for (int i = 0; i < firesSizes.Length; i++)
			if (firesStatus[i])
			{
				if (i - 1 >= 0)
				{
					// A neighbor grows one unit per second per burning side, so from 0 it ignites
					// after 20 seconds with the default maximum.
					firesSizes[i - 1] = firesSizes[i - 1] + Time.deltaTime;
					if (firesSizes[i - 1] >= fireSizeMax)
					{
						firesSizes[i - 1] = fireSizeMax;
						firesStatus[i - 1] = true;
						fires[i - 1].emissionRate = 70;
					}
				}
				if (i + 1 < firesSizes.Length)
				{
					firesSizes[i + 1] = firesSizes[i + 1] + Time.deltaTime;
					if (firesSizes[i + 1] >= fireSizeMax)
					{
						firesSizes[i + 1] = fireSizeMax;
						firesStatus[i + 1] = true;
						fires[i + 1].emissionRate = 70;
					}
				}
			}
	}

	public FireController()
	{
		activationTimeMin = 60;
		activationTimeMax = 120;
		activationTime = 5;
		timeBeforeDeath = 30;
		extinguishRate = 5;
		fireSizeMax = 20;
	}
}
