/*
 * A wall switch that flips between the ceiling light and the fish light when clicked under the
 * pointer, unless locked, and eases a lever toward one of two rotations. SetStatus changes the
 * lights silently; ToggleStatus also plays the click if Game.audio is set. updateRotation runs
 * each unpaused frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightSwitch : MonoBehaviour
{
	[Header("Dependencies")]
	public Transform flip;
	public Light ceilingLight;
	public Light fishLight;

	[Header("Rotations")]
	public float rotMin = 0.3f;
	public float rotMax = -0.3f;
	public float leverSpeed = 3f;

	AudioSource audioSrc;

	bool isOver = false; 
	/// <summary>
	/// 1 means the ceiling light is on; 0 means the ceiling light is off and the fish light is on.
	/// </summary>
	int status = 1;
	bool locked = false;

	void Start (){
		audioSrc = GetComponent<AudioSource> ();
		// The quaternion x component is written directly, not an Euler angle; Start puts the lever
		// at rotMin, the on position.
		Quaternion rot = flip.transform.localRotation;
		rot.x = rotMin;
		flip.transform.localRotation = rot;
	}

	public void ToggleStatus (){
		if (status == 1) {
			SetStatus (false);
		} else {
			SetStatus (true);
		}

		if (Game.audio) {
			audioSrc.Play ();
		}
	}

	public void SetStatus(bool s){
		if (s){
			status = 1;
			ceilingLight.enabled = true;
			fishLight.enabled = false;
		}else{
			status = 0;
			ceilingLight.enabled = false;
			fishLight.enabled = true;
		}
	}

	public void Lock ()
	{
		locked = true;
	}

	public void Unlock ()
	{
		locked = false;
	}

	void Update ()
	{
		if (!Game.paused) {
			// Lock blocks only clicks; SetStatus still works, which is how EmergencyController
			// forces the lights.
			if (isOver && !locked && Input.GetMouseButtonDown (0)) {
				ToggleStatus ();
			}

			updateRotation ();
		}
	}

	public void updateRotation(){
		if (status == 1) {
			// The lever steps leverSpeed per second until it passes the limit, so the last step
			// can go past it by up to one frame's movement.
			if (flip.transform.localRotation.x < rotMin) {
				Quaternion rot = flip.transform.localRotation;
				rot.x += leverSpeed * Time.deltaTime;
				flip.transform.localRotation = rot;
			}
		} else {
			if (flip.transform.localRotation.x > rotMax) {
				Quaternion rot = flip.transform.localRotation;
				rot.x -= leverSpeed * Time.deltaTime;
				flip.transform.localRotation = rot;
			}
		}
	}

	public void OnMouseEnter ()
	{		
		isOver = true;
	}

	public void OnMouseExit ()
	{		
		isOver = false;
	}
}
