/*
 * Lets the player turn a dial with the mouse and reports its angle to the maintenance panel. A
 * left click while the pointer is over the dial starts a drag, which lasts until the button is
 * released even if the pointer leaves the dial. Each frame, the change in the pointer's angle
 * around the dial's screen position is added to the dial's z rotation. The angle in whole degrees
 * is then shown and passed to MaintenancePanel.SetKnob.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Knob : MonoBehaviour {

	[Header("Dependencies")]
	public MaintenancePanel maintenancePanel;
	public TextMesh displayText;
	public RectTransform interfaceKnob;

	[Header("Rotation")]
	public float rotationSpeed = 1f;
	private bool isOver = false;
	private bool interacting = false;
	private bool newInteraction = false;
	private Vector2 startMousePos;
	public float startAngle;
	public float dA;

	public virtual void Update () {
		if(!Game.paused){
			if(isOver || interacting){
				if(Input.GetMouseButtonDown(0) && !interacting){
					interacting = true;
					newInteraction = true;
				}

				if(interacting){
					Vector3 screenPos;
					Vector2 vec;			
					if(newInteraction){
						screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
						vec = screenPos;
						// On the first frame of a drag, the start angle is taken from the current
						// pointer position so dA begins at zero instead of jumping.
						startAngle = - Mathf.Atan2(Input.mousePosition.y - vec.y, Input.mousePosition.x - vec.x) * 180 / Mathf.PI;
						newInteraction = false;
						dA = 0;
					}

					screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
					vec = screenPos;

					var angle = - Mathf.Atan2(Input.mousePosition.y - vec.y, Input.mousePosition.x - vec.x) * 180 / Mathf.PI;

					// This is atan2 in degrees, negated. A pointer right of the dial gives 0 and a
					// pointer above gives -90, so moving from right to above gives dA = -90.
					// Crossing the ±180 seam makes dA jump by 360, which leaves the rotation
					// unchanged.
					dA = angle - startAngle;

					startAngle = angle;

					Vector3 euler = transform.localEulerAngles;
					euler.z = euler.z+dA;
					transform.localEulerAngles = euler;

					// eulerAngles.z is in 0 to 360, so the cast yields 0 to 359, the same range
					// KnobIcon draws from.
					displayText.text = ((int)transform.eulerAngles.z)+"";

					maintenancePanel.SetKnob((int)transform.eulerAngles.z);
					interfaceKnob.anchoredPosition = vec;
				}
			}

			// Release is checked outside the hover block, so letting go anywhere ends the drag.
			if(interacting && Input.GetMouseButtonUp(0)){
				interacting = false;
			}
		}
	}

	public virtual void OnMouseEnter(){
		isOver = true;
	}
	
	public virtual void OnMouseExit(){
		isOver = false;
	}
}
