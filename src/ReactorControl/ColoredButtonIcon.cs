/*
 * Shows a random material from its list and records that index under its id in the instructions
 * panel; Awake caches the renderer that Randomize needs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ColoredButtonIcon : MonoBehaviour
{
	[Header("Dependencies")]
	public InstructionsPanel instructions;
	public Material[] colorsMat;
	private MeshRenderer rend;
	[Header("ID")]
	public int id;
	private int currentMaterial;

	public virtual void Awake()
	{
		rend = GetComponent<MeshRenderer>();
	}

	public virtual void Randomize()
	{
		currentMaterial = UnityEngine.Random.Range(0, colorsMat.Length);
		rend.material = colorsMat[currentMaterial];
		instructions.SetColoredButton(id, currentMaterial);
	}
}
