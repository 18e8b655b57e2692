/*
 * Starts or stops this object's AudioSource once, in Start, by the Game.audio flag.
 */
using UnityEngine;

public class EmergencyAudio : MonoBehaviour
{
	AudioSource audioSrc;

	void Start ()
	{
		audioSrc = GetComponent<AudioSource> ();

		if (Game.audio) {
			audioSrc.Play ();
		} else {
			audioSrc.Stop ();
		}
	}

	void Update ()
	{
	
	}
}
