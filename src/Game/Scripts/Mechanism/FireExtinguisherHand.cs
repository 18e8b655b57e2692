/*
 * The hand-held extinguisher. Equip enables every fire block object and Drop disables them. While
 * not paused, holding the left button sets spray emission to 50 and releasing sets it to 0; a
 * right-click restores the pickup object, drops, and hides this hand.
 */
using UnityEngine;

public class FireExtinguisherHand : MonoBehaviour
{
	public GameObject[] firesBlocks;
	public GameObject extinguisher;
	public ParticleSystem particles;
	public bool status = false;

	public void Equip ()
	{
		status = true;

		for (int i = 0; i < firesBlocks.Length; i++) {
			firesBlocks [i].SetActive (true);
		}
	}

	public void Drop ()
	{
		status = false;

		for (int i = 0; i < firesBlocks.Length; i++) {
			firesBlocks [i].SetActive (false);
		}
	}

	public bool GetStatus ()
	{
		return status;
	}

	void Update ()
	{
		if (!Game.paused) {
			// The below-50 check means the rate is written once per hold.
			if (Input.GetMouseButton (0) && particles.emissionRate < 50f) {
				particles.emissionRate = 50;
			}

			if (Input.GetMouseButtonUp (0)) {
				particles.emissionRate = 0;
			}

			if (Input.GetMouseButtonDown (1)) {
				extinguisher.SetActive (true);
				Drop ();
				gameObject.SetActive (false);
			}
		}
	}
}
