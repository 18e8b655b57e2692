/*
 * Two-position lever: a click while the cursor is over it toggles status between 0 and 1 and
 * reports it under its id to the maintenance panel, and each unpaused frame the lever rotation
 * moves toward that status.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Flip : MonoBehaviour
{
	[Header("Dependencies")]
	public MaintenancePanel maintenancePanel;
	public Transform lever;
	[Header("ID")]
	public int id;
	[Header("Rotations")]
	public float rotMin;
	public float rotMax;
	public float leverSpeed;
	private AudioSource audioSrc;
	private bool isOver;
	public int status;

	public virtual void Start()
	{
		audioSrc = GetComponent<AudioSource>();
		// Reports the status set in the inspector so the panel starts in step with the lever.
		maintenancePanel.SetFlip(id, status);
	}

	public virtual void ToggleStatus()
	{
		if (status != 0)
			status = 0;
		else
			status = 1;
		if (Game.audio)
			audioSrc.Play();
	}

	public virtual void Update()
	{
		if (!Game.paused)
		{
			if (isOver && Input.GetMouseButtonDown(0))
			{
				ToggleStatus();
				maintenancePanel.SetFlip(id, status);
			}
			updateRotation();
		}
	}

	public virtual void updateRotation()
	{
		Quaternion rot;
		if (status == 0)
		{
			// Status 0 raises the local rotation x up to rotMin (0.9 by default) and status 1
			// lowers it to rotMax (0.5); at leverSpeed 3 the 0.4 travel takes about 0.13 seconds,
			// and the clamp stops the last step overshooting.
			if (lever.transform.localRotation.x < rotMin)
			{
				rot = lever.transform.localRotation;
				rot.x = lever.transform.localRotation.x + leverSpeed * Time.deltaTime;
				lever.transform.localRotation = rot;
				if (lever.transform.localRotation.x > rotMin)
				{
					rot = lever.transform.localRotation;
					rot.x = rotMin;
					lever.transform.localRotation = rot;
				}
			}
		}
		else if (lever.transform.localRotation.x > rotMax)
		{
			rot = lever.transform.localRotation;
			rot.x = lever.transform.localRotation.x - leverSpeed * Time.deltaTime;
			lever.transform.localRotation = rot;
			if (lever.transform.localRotation.x < rotMax)
			{
				rot = lever.transform.localRotation;
				rot.x = rotMax;
				lever.transform.localRotation = rot;
			}
		}
	}

	public virtual void OnMouseEnter()
	{
		isOver = true;
	}

	public virtual void OnMouseExit()
	{
		isOver = false;
	}

	public Flip()
	{
		rotMin = 0.9f;
		rotMax = 0.5f;
		leverSpeed = 3;
	}
}
