/*
 * On Start, picks a random target angle, shows it and hands it to InstructionsPanel.SetKnob.
 */
using UnityEngine;
using System;

[System.Serializable]
public class KnobIcon : MonoBehaviour {

	public InstructionsPanel instructions;
	public TextMesh displayText;
	private int knobValue;
	private MeshRenderer rend;
	
	public virtual void Start () {
		rend = GetComponent<MeshRenderer>();
		Randomize();
	}

	public virtual void Randomize () {
		// Integer Random.Range excludes 360, so the value is 0 to 359.
		knobValue = UnityEngine.Random.Range(0,360);
		displayText.text = knobValue+"";

		instructions.SetKnob(knobValue);
	}
}
