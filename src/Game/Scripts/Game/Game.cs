/*
 * Static flags shared across scene scripts: paused gates mechanism updates, audio and music switch
 * sound, and menu tells CursorController whether to lock. Static fields keep their values across
 * level loads.
 */
using UnityEngine;

public static class Game
{
	public static bool paused = false;
	public static bool audio = true;
	public static bool music = true;
	public static bool menu = true;

	public static void Pause ()
	{
		paused = true;
	}

	public static void Resume ()
	{
		paused = false;
	}

	public static void ToggleAudio ()
	{
		if (audio) {
			audio = false;
		} else {
			audio = true;
		}
	}

	public static void ToggleMusic ()
	{
		if (music) {
			music = false;
		} else {
			music = true;
		}
	}
}
