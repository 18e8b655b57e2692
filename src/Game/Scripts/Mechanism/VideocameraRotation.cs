/*
 * Sweeps the object back and forth while not paused, moving the quaternion y component 0.05 per
 * second over 0.25 per leg, about 5 s each way.
 */
using UnityEngine;

public class VideocameraRotation : MonoBehaviour
{
	private int direction = 0;

	private float distanceMax = 0.25f;
	private float dist = 0;
	private float speed = 0.05f;

	void Update ()
	{
		if (!Game.paused) {
			if (direction == 0) {
				dist += speed * Time.deltaTime;
				// This writes the raw quaternion y component, not an Euler angle.
				float rotY = transform.localRotation.y - speed * Time.deltaTime;
				Quaternion rot = transform.localRotation;
				rot.y = rotY;
				transform.localRotation = rot;

				if (dist >= distanceMax) {
					dist = 0;
					direction = 1;
				}
			} else {
				dist += speed * Time.deltaTime;
				float rotY = transform.localRotation.y + speed * Time.deltaTime;
				Quaternion rot = transform.localRotation;
				rot.y = rotY;
				transform.localRotation = rot;

				if (dist >= distanceMax) {
					dist = 0;
					direction = 0;
				}
			}
		}
	}
}
