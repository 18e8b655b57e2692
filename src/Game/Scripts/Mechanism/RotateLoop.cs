/*
 * Spins the object around local y at rotateSpeed degrees per second, regardless of Game.paused.
 */
using UnityEngine;

public class RotateLoop : MonoBehaviour
{
	public float rotateSpeed = 200f;

	void Update ()
	{	
		Vector3 angles = transform.localEulerAngles;
		angles.y += rotateSpeed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
