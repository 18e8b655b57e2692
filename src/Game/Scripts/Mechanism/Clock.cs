/*
 * Advances an in-game clock while not paused, turns the hour and minute hands, and calls
 * GameController.Win when Hours reaches 5. Minutes advance 60/HourDuration per real second, so
 * with HourDuration 60 one in-game hour lasts 60 s.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
	public GameController gameController;

	public float Hours = 0f;
	public float Minutes = 0f;
	public Transform HoursLancet;
	public Transform MinutesLancet;
	public float HourDuration = 60f;
	public AudioClip TicAudio;
	public AudioClip TacAudio;
	public float TicTimer = 1f;
	public float TacTimer = 1f;
	private float TicTime;
	private float TacTime;
	private float hoursToDegrees = 30f;
	private float minutesToDegrees = 6f;
	private float secondsToDegrees = 6f;
	private float MinutesEverySec;
	private bool audioMode = false;

	public Clock ()
	{
		TicTime = TicTimer;
		TacTime = TacTimer * 0.5f;

		MinutesEverySec = 60 / HourDuration;
	}

	void Start ()
	{
		// Recomputed here because Start sees the inspector value of HourDuration.
		MinutesEverySec = 60 / HourDuration;
	}

	public int GetH ()
	{
		return (int) Hours;
	}

	void Update ()
	{
		if (!Game.paused) {
			// Time advances only when a minute hand is assigned.
			if (MinutesLancet) {
				Minutes += MinutesEverySec * Time.deltaTime;

				if (Minutes >= 60) {
					// Minutes reset to 0 rather than carrying the remainder, and hours wrap at 12.
					Minutes = 0;
					Hours += 1;

					if (Hours >= 12) {
						Hours = 0;
					}
				}

				// 30 degrees per hour and 6 per minute, so Minutes 15 gives 90 degrees.
				if (HoursLancet)
					HoursLancet.localRotation = Quaternion.Euler (0, 0, Hours * hoursToDegrees);
				if (MinutesLancet)
					MinutesLancet.localRotation = Quaternion.Euler (0, 0, Minutes * minutesToDegrees);
			}

			if (audioMode) {
				// Tic and tac count down separately; tac starts at half its period, so the two
				// sounds alternate.
				TicTime -= Time.deltaTime;
				if (TicTime <= 0) {
					AudioSource.PlayClipAtPoint (TicAudio, transform.position);
					TicTime = TicTimer;
				}

				TacTime -= Time.deltaTime;
				if (TacTime <= 0) {
					AudioSource.PlayClipAtPoint (TacAudio, transform.position);
					TacTime = TacTimer;
				}
			}

			// Win pauses the game through UIController, so this block stops running after the
			// first hit.
			if (Hours == 5) {
				gameController.Win ();
			}
		}
	}
}
