/*
 * Clickable button that steps through a list of materials, starting from a random index, and
 * reports the chosen index under its id to the maintenance panel.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ColoredButton : MonoBehaviour
{
	[Header("Dependencies")]
	public MaintenancePanel maintenancePanel;
	public Material[] colorsMat;
	public MeshRenderer buttonRenderer;
	[Header("ID")]
	public int id;
	private int currentMaterial;
	private bool isOver;
	private AudioSource audioSrc;

	public virtual void Start()
	{
		audioSrc = GetComponent<AudioSource>();
		currentMaterial = UnityEngine.Random.Range(0, colorsMat.Length);
		SetColor();
		// Reported at once so the panel holds the starting color before any click.
		maintenancePanel.SetColoredButton(id, currentMaterial);
	}

	public virtual void Update()
	{
		if (!Game.paused && isOver && Input.GetMouseButtonDown(0))
		{
			ChangeColor();
			SetColor();
			maintenancePanel.SetColoredButton(id, currentMaterial);
		}
	}

	public virtual void ChangeColor()
	{
		// Wraps back to the first material: with three materials, index 2 becomes 0.
		currentMaterial++;
		if (currentMaterial >= colorsMat.Length)
			currentMaterial = 0;
		if (Game.audio)
			audioSrc.Play();
	}

	public virtual void SetColor()
	{
		buttonRenderer.material = colorsMat[currentMaterial];
	}

	public virtual void OnMouseEnter()
	{
		isOver = true;
	}

	public virtual void OnMouseExit()
	{
		isOver = false;
	}
}
