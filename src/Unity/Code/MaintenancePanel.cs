/*
 * Holds the panel's current flip, dial and colored-button settings and, on CheckInstructions,
 * compares them with what InstructionsPanel expects. Other components write these through SetFlip,
 * SetKnob and SetColoredButton. The arrays are created in Awake, so the setters need Awake to have
 * run. A check lights red or green, picks the matching sound, and on success resets the
 * instructions timer.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MaintenancePanel : MonoBehaviour {

	[Header("Dependencies")]
	public InstructionsPanel instructions;
	public MeshRenderer redLight;
	public MeshRenderer greenLight;
	public AudioClip audioWrong;
	public AudioClip audioCorrect;
	public AudioSource audioSrc;

	[Header("Materials")]
	public Material redLitMat;
	public Material redUnlitMat;
	public Material greenLitMat;
	public Material greenUnlitMat;

	private int[] flips;
	private int knob;
	private int[] coloredButtons;

	public virtual void Awake () {
		// Nine flip slots and ten button slots; setter ids must fall in these ranges, and the
		// checks compare exactly this many entries.
		flips = new int[9];
		coloredButtons = new int[10];
	}

	public virtual void SetRedLightON(){
		// Slot 1 of the material array is the lamp. The edited array is assigned back, because
		// changing the returned array alone does not change the renderer.
		Material[] mats = redLight.materials;
		mats[1] = redLitMat;
		redLight.materials = mats;
	}

	public virtual void SetRedLightOFF(){
		Material[] mats = redLight.materials;
		mats[1] = redUnlitMat;
		redLight.materials = mats;
	}

	public virtual void SetGreenLightON(){
		Material[] mats = greenLight.materials;
		mats[1] = greenLitMat;
		greenLight.materials = mats;
	}

	public virtual void SetGreenLightOFF(){
		Material[] mats = greenLight.materials;
		mats[1] = greenUnlitMat;
		greenLight.materials = mats;
	}

	public virtual void SetFlip(int id, int s){
		flips[id] = s;
	}

	public virtual void SetKnob(int v){
		knob = v;
	}

	public virtual void SetColoredButton(int id, int v){
		coloredButtons[id] = v;
	}

	public virtual void CheckInstructions () {
		// Each check returns true on a mismatch. Later checks run only while everything before
		// matched, so the first failure decides.
		bool incorrectInstructions = checkFlips();
		if(!incorrectInstructions)
			incorrectInstructions = checkKnob();
		if(!incorrectInstructions)
			incorrectInstructions = checkColors();

		if(incorrectInstructions){
			SetRedLightON();
			SetGreenLightOFF();
			audioSrc.clip = audioWrong;
		}else{
			SetRedLightOFF();
			SetGreenLightON();
			audioSrc.clip = audioCorrect;
			instructions.ResetTimer();
		}

		// Sound depends on Game.audio, but the lights change either way.
		if(Game.audio) audioSrc.Play();
	}

	public virtual bool checkFlips(){
		var f = instructions.GetFlips();
		bool fail = false;

		for(int i=0; i<flips.Length;i++){
			if(flips[i] != f[i]){
				fail = true;
				break;
			}
		}
		return fail;
	}

	public virtual bool checkKnob(){
		var k = instructions.GetKnob();
		bool fail = false;

		// An exact match is required, so a dial at 181 fails a target of 180.
		if(knob != k){
			fail = true;
		}
		return fail;
	}

	public virtual bool checkColors(){
		var cs = instructions.GetColors();
		bool fail = false;

		for(int i=0; i<coloredButtons.Length;i++){
			if(coloredButtons[i] != cs[i]){
				fail = true;
				break;
			}
		}
		return fail;
	}
}
