/*
 * Main-menu buttons. Start clears Game.menu and the pause flag, then loads scene index 1; exit
 * quits; the toggles flip the Game sound flags.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	public AudioSource gameMusic;
	public CursorController cursorController;

	void Start(){
		cursorController.Unlock ();

		// The OS cursor is hidden because CursorController draws the visible one.
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = false;
	}

	public void StartGame ()
	{
		Game.menu = false;
		Game.Resume ();

		Application.LoadLevel (1);
	}

	public void ExitGame ()
	{
		Application.Quit ();
	}

	public void ToggleAudio ()
	{
		Game.ToggleAudio ();
	}

	public void ToggleMusic ()
	{
		Game.ToggleMusic ();

		// The music toggle takes effect immediately on gameMusic.
		if (Game.music) {
			gameMusic.Play();
		}else{
			gameMusic.Stop();
		}
	}
}
