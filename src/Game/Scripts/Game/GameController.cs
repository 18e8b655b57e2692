/*
 * Scene hub that starts background music by Game.music, routes fired, explosion and win events to
 * UIController, and toggles pause on Escape. Explosion shakes the camera, flares the global light,
 * enables each particle object, plays a sound if Game.audio is set, then shows the killed screen.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public UIController ui;
	public CameraController cameraController;

	public Light globalLight;
	public Color explosionColor;

	public GameObject[] explosionParticles;
	public AudioSource explosionSound;

	private bool gameOver = true;

	AudioSource audioSrc;

	void Start ()
	{
		audioSrc = GetComponent<AudioSource> ();

		if (Game.music) {
			audioSrc.Play ();
		} else {
			audioSrc.Stop ();
		}
	}

	public void Fired ()
	{
		ui.Fired ();
	}

	public void Explosion ()
	{
		cameraController.Shake ();

		globalLight.intensity = 8;
		globalLight.color = explosionColor;

		for (int i = 0; i < explosionParticles.Length; i++) {
			explosionParticles [i].SetActive (true);
		}

		if (Game.audio) {
			explosionSound.Play ();
		}

		ui.Killed ();
	}

	public void Win ()
	{
		ui.Win ();
	}

	void Update ()
	{
		// UIController and Game are switched together so that UIController's pause text and
		// Game.paused stay in step.
		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (!Game.paused) {
				ui.Pause ();
				Game.Pause ();
			} else {
				ui.Resume ();
				Game.Resume ();
			}
		}
	}
}
