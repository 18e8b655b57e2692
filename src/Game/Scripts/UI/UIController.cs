/*
 * Drives the ending and pause screens. Fired, Killed, OnFire and Win each act once: they show
 * their text, play a sound if Game.audio is set, and call Game.Pause. Update then grows the
 * headline font from 0 to 72 at 100 points per second, about 0.72 s, and reveals follow-up text.
 * Pause and Resume only toggle the pause text; GameController pairs them with Game.Pause and
 * Game.Resume.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LeverType
{
	/// <summary>
	/// Numbering starts at 1, so Coolant01 is 2 and Coolant02 is 3.
	/// </summary>
	Reactor = 1,
	Coolant01,
	Coolant02
}

public class UIController : MonoBehaviour
{
	public CameraController cameraController;

	public Transform targetPosExplosion;

	public GameObject letter;

	public AudioSource firedSound;
	public AudioSource winnerSound;

	public Text firedText;
	public Text firedText02;
	public Text killedText;
	public Text killedMotivation;
	public Text winnerText01;
	public Text winnerText02;
	public Text retryText;
	public Text pauseText;
	public Text giveUpText;

	public Text literallyText;

	private bool letterStatus = false;

	private bool isFired = false;
	private bool isKilled = false;
	private bool isWinner = false;
	private bool isPaused = false;
	/// <summary>
	/// Marks the fire ending, which reuses the fired headline and adds literallyText.
	/// </summary>
	private bool onFire = false;

	/// <summary>
	/// Font sizes grow as floats and are truncated to int for Text.fontSize.
	/// </summary>
	private float firedFontSize = 0;
	private float winnerFontSize = 0;


	public void Fired ()
	{
		if (!isFired) {
			firedFontSize = 0;
			firedText.fontSize = (int)firedFontSize;
			firedText.enabled = true;
			firedText02.enabled = true;

			isFired = true;

			if (Game.audio) {
				firedSound.Play ();
			}

			Game.Pause ();
		}
	}

	public void Killed ()
	{
		if (!isKilled) {
			firedFontSize = 0;
			firedText.fontSize = (int)firedFontSize;
			firedText.enabled = true;

			// Killed and OnFire also set isFired, so they reuse the growing headline and the Y/N
			// retry keys.
			isFired = true;
			isKilled = true;

			if (Game.audio) {
				firedSound.Play ();
			}

			Game.Pause ();
		}
	}

	public void Win ()
	{
		if (!isWinner) {
			winnerFontSize = 0;
			winnerText01.fontSize = (int)winnerFontSize;
			winnerText01.enabled = true;

			isWinner = true;

			if (Game.audio) {
				winnerSound.Play ();
			}

			Game.Pause ();
		}
	}

	public void OnFire ()
	{
		if (!onFire) {
			firedFontSize = 0;
			firedText.fontSize = (int)firedFontSize;
			firedText.enabled = true;

			isFired = true;
			onFire = true;

			if (Game.audio) {
				firedSound.Play ();
			}

			Game.Pause ();
		}
	}

	public void Pause ()
	{		
		if (!isPaused) {			
			pauseText.enabled = true;
			giveUpText.enabled = true;

			isPaused = true;
		}
	}

	public void Resume ()
	{		
		if (isPaused) {
			pauseText.enabled = false;
			giveUpText.enabled = false;

			isPaused = false;
		}
	}

	public void OpenLetter ()
	{		
		letter.SetActive (true);
		letterStatus = true;

		Game.Pause ();
	}

	public void CloseLetter ()
	{		
		letter.SetActive (false);
		letterStatus = false;

		Game.Resume ();
	}

	/// <summary>
	/// Update is not gated by Game.paused, because every ending pauses the game.
	/// </summary>
	void Update ()
	{
		if (isFired) {
			if (firedFontSize < 72) {
				firedFontSize += 100 * Time.deltaTime;
				firedText.fontSize = (int)firedFontSize;

				// Clamped to 72 in the same frame, so retryText appears as soon as the size caps.
				if (firedFontSize >= 72) {
					firedFontSize = 72;
					firedText.fontSize = (int)firedFontSize;
					retryText.enabled = true;

					if (onFire) {
						literallyText.enabled = true;
					}
				}
			}
		}

		if (isKilled) {
			// Every frame after the headline caps, this re-enables the text and asks the camera
			// again to lock and move to targetPosExplosion.
			if (firedFontSize >= 72) {
				killedText.enabled = true;
				killedMotivation.enabled = true;

				cameraController.LockCamera ();
				cameraController.MoveTo (targetPosExplosion.position);
			}
		}

		if (isWinner) {
			if (winnerFontSize < 72) {
				winnerFontSize += 100 * Time.deltaTime;

				winnerText01.fontSize = (int)winnerFontSize;

				if (winnerFontSize >= 72) {
					winnerFontSize = 72;
					winnerText01.fontSize = (int)winnerFontSize;
				}
			}
		}

		if (isWinner && winnerFontSize >= 72) {
			winnerText02.enabled = true;
		}

		if (isFired) {
			// Y leaves Game.menu false, so CursorController locks the cursor again after the
			// reload; Resume clears the pause the ending set.
			if (Input.GetKeyDown (KeyCode.Y)) {
				Game.Resume ();
				Application.LoadLevel (1);
			}

			if (Input.GetKeyDown (KeyCode.N)) {
				Game.menu = true;
				Application.LoadLevel (0);
			}
		}

		if (isWinner && Input.GetMouseButtonDown (0)) {
			Game.menu = true;
			Application.LoadLevel (0);
		}

		// A right-click closes an open letter, which also resumes the game.
		if (letterStatus && Input.GetMouseButtonDown(1)) {
			CloseLetter ();
		}

		// Pause-menu keys: Y gives up and returns to scene 0, and N resumes the UI and Game
		// together.
		if (isPaused) {
			if (Input.GetKeyDown (KeyCode.Y)) {
				Game.menu = true;
				Game.Resume ();
				Application.LoadLevel (0);
			}

			if (Input.GetKeyDown (KeyCode.N)) {
				Resume ();
				Game.Resume ();
			}
		}
	}
}
