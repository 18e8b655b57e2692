/*
 * These tests drive scene 0 through the Play base class's commands and check, by object name, what
 * each menu button and pointer effect leaves in the engine's state or in the player's printed
 * output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, scene 0.
public class MainMenuTests : Play
{
	[Fact]
	public void StartButtonLoadsTheControlRoomWithTheCursorLockedInTheCentre ()
	{
		// The mouse is moved away first, so the icon found at (400, 316) shows the cursor was
		// recentred when the scene loaded, not left where the mouse was.
		Run ("move 100 100", "hover StartButton", "click", "wait 0.1");

		Assert.Contains ("scene 1", output.ToString ());
		Assert.NotNull (Find ("Reactor1"));
		Assert.Equal (CursorLockMode.Locked, UnityEngine.Cursor.lockState);
		Assert.Contains ("CursorIcon | at (400, 316, 0)", Show ("CursorIcon"));
	}

	[Fact]
	public void ExitButtonEndsTheProgram ()
	{
		Run ("hover ExitButton", "click");

		Assert.True (player.quit);
		// The player's output ends with "quit" when the program stops.
		Assert.EndsWith ("quit" + Environment.NewLine, output.ToString ());
	}

	[Fact]
	public void AudioButtonSwapsItsIconAndSilencesTheGamesSounds ()
	{
		Run ("hover AudioButton", "click");
		Assert.False (Game.audio);
		Assert.Contains ("image AudioOff", Show ("AudioIcon"));

		// The audio setting persists into the game: the light switch then plays no sound, even
		// though its click still switches the ceiling light off.
		StartGame ();
		Run ("hover LightSwitch", "click");
		Assert.False (Find<AudioSource> ("LightSwitch").isPlaying);
		Assert.False (Find<LightSwitch> ("LightSwitch").ceilingLight.enabled);
	}

	[Fact]
	public void MusicButtonStopsThenPlaysTheMenuMusicAndTheGameFollows ()
	{
		Run ("hover MusicButton", "click");
		Assert.DoesNotContain ("plays MenuMusic", Show ("MainMenu"));
		Assert.Contains ("image MusicOff", Show ("MusicIcon"));

		Run ("click");
		Assert.Contains ("plays MenuMusic", Show ("MainMenu"));
		Assert.Contains ("image MusicOn", Show ("MusicIcon"));

		// The third click turns the music off again before StartGame, so the game music stays
		// silent.
		Run ("click");
		StartGame ();
		Assert.DoesNotContain ("plays GameMusic", Show ("GameController"));
	}

	[Fact]
	public void LogoChangesColourWhileThePointerIsOverIt ()
	{
		var logo = Find<Logo> ("Logo");
		var image = Find<Image> ("Logo");

		Run ("hover Logo");
		Assert.Equal (logo.overColor, image.color);
		Run ("hover");
		Assert.Equal (logo.neutralColor, image.color);
	}

	[Fact]
	public void CursorFollowsTheMouseChangesOverButtonsAndShrinksOnAClick ()
	{
		var icon = Find<Image> ("CursorIcon");

		Run ("move 120 80");
		Assert.Equal (new Vector3 (120, 80, 0), icon.transform.position);
		Assert.Equal ("CursorNormal", icon.sprite.name);

		Run ("hover MusicButton");
		Assert.Equal ("CursorOver", icon.sprite.name);

		// Holding the button for 0.1 seconds switches the sprite to CursorInteract and shrinks the
		// icon.
		Run ("down 0", "wait 0.1");
		Assert.Equal ("CursorInteract", icon.sprite.name);
		Assert.True (icon.transform.localScale.x < 1);

		Run ("up 0", "hover", "wait 0.5");
		Assert.Equal (1, icon.transform.localScale.x);
		Assert.Equal ("CursorNormal", icon.sprite.name);
	}
}
