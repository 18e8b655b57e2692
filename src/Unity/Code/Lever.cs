/*
 * Drag lever that slides along its local z axis and turns its position into a value for the
 * reactor panel. A left click over it starts a drag. While dragging, vertical mouse movement
 * shifts it, its z is kept between zMax and zMin, and the derived value goes to the reactor or a
 * coolant setter chosen by leverType.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Lever : MonoBehaviour {

	public EmergencyController emergencyController;
	public ReactorPanel reactorPanel;
	public LeverType leverType;
	private float currentValue;
	public float valueMin = 0f;
	public float valueMax = 1000f;
	public float zMin = 0f;
	public float zMax = 0f;
	private float currentZ;
	private float deltaZ;
	private bool inUse = false;
	private bool isOver = false;
	private float precisionCoeff = .001f;
	private Vector2 startMousePos;

	public virtual void Start () {
		deltaZ = Mathf.Abs(zMax - zMin);
		// Start reports the initial value through SetReactorValue, whatever leverType is.
		currentValue = (1 -  (transform.localPosition.z + zMin) / deltaZ) * valueMax;
		reactorPanel.SetReactorValue((int)currentValue);
	}

	public virtual void Update () {
		if(!Game.paused){
			// Checked before the drag code, so a fire emergency ends a drag on the same frame.
			if(emergencyController.GetFireEmergency())
				inUse = false;

			if(inUse){
				// startMousePos is moved to the pointer every frame, so each frame applies only
				// the movement since the last one.
				Vector3 mousePos = Input.mousePosition - (Vector3)startMousePos;
				startMousePos = Input.mousePosition;

				Vector3 pos = transform.localPosition;
				// With precisionCoeff 0.001, moving the mouse up 100 pixels lowers z by 0.1.
				pos.z = pos.z + -mousePos.y*precisionCoeff;
				transform.localPosition = pos;
				pos = transform.localPosition;
				pos.z = Mathf.Clamp(transform.localPosition.z, zMax, zMin);
				transform.localPosition = pos;

				currentValue = (1 -  (transform.localPosition.z + zMin) / deltaZ) * valueMax;
				
				if(leverType == LeverType.Reactor){
					reactorPanel.SetReactorValue((int)currentValue);
				}else if(leverType == LeverType.Coolant01){
					reactorPanel.SetCoolant01Value((int)currentValue);
				}else if(leverType == LeverType.Coolant02){
					reactorPanel.SetCoolant02Value((int)currentValue);
				}

				// Release is only looked for while dragging; a new drag needs a fresh press while
				// hovered.
				if(Input.GetMouseButtonUp(0)){
					inUse = false;
				}
			}else if(isOver && Input.GetMouseButtonDown(0)){	
				inUse = true;
				startMousePos = Input.mousePosition;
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
