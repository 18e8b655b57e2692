/*
 * Bobs the object along local z: it moves 0.1 units at 0.02 units per second, about 5 s each way,
 * then reverses.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
	private int direction = 0;

	private float distanceMax = 0.1f;
	private float dist = 0;
	private float speed = 0.02f;

	void Update ()
	{
		if (direction == 0) {
			// dist measures travel on the current leg and resets at each turn, so every leg has
			// the same length.
			dist += speed * Time.deltaTime;
			float posZ = transform.localPosition.z - speed * Time.deltaTime;
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, posZ);

			if (dist >= distanceMax) {
				dist = 0;
				direction = 1;
			}
		} else {
			dist += speed * Time.deltaTime;
			float posZ = transform.localPosition.z + speed * Time.deltaTime;
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, posZ);

			if (dist >= distanceMax) {
				dist = 0;
				direction = 0;
			}
		}
	}
}
