using UnityEngine;
using System;

[System.Serializable]
public class Indicator : MonoBehaviour {

	[Header("Gauge")]
	public float maxValue = 1000f;
	public float maxAngle = 270f;

	public virtual void SetCurrent (float value) {
		//The needle turns with the value, up to maxValue
		var angle = Mathf.Clamp(value, 0, maxValue) / maxValue * maxAngle;
		transform.localRotation = Quaternion.Euler(0, 0, angle);
	}
}
