/*
 * Picks 0 or 1 at random, since the integer Range excludes its maximum, shows the active or
 * inactive material to match and records the value under its id in the instructions panel.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FlipIcon : MonoBehaviour
{
	public InstructionsPanel instructions;
	public Material activeMaterial;
	public Material inactiveMaterial;
	public int id;
	private MeshRenderer rend;
	private int status;

	public virtual void Awake()
	{
		rend = GetComponent<MeshRenderer>();
	}

	public virtual void Randomize()
	{
		status = UnityEngine.Random.Range(0, 2);
		if (status != 0)
			rend.material = activeMaterial;
		else
			rend.material = inactiveMaterial;
		instructions.SetFlip(id, status);
	}
}
