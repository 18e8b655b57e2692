/*
 * Clickable area that picks a panel. Hovering shows it and pulses its scale between scaleMin and
 * scaleMax. A left click calls PanelSelection.SetPanel with panelID and then disables the area.
 * PanelSelection uses Reset to bring it back and Disable during emergencies, each setting
 * isDisabled and the GameObject's active state together.
 */
using UnityEngine;

[System.Serializable]
public class SensitiveArea : MonoBehaviour {

	[Header("Panel selection")]
	public PanelSelection panelSelection;
	public int panelID;

	[Header("Animation")]
	public float scaleMin = 0.9f;
	public float scaleMax = 1f;
	private float scaleCurrent = 1f;
	public float animationSpeed = 0.1f;
	private bool animationStatus;
	private bool status;

	private bool isOver = false;
	private bool isDisabled = false;
	private MeshRenderer rend;

	public virtual void Awake () {
		rend = GetComponent<MeshRenderer>();
		rend.enabled = false;

		transform.localScale = new Vector3(scaleMax,scaleMax,scaleMax);
	}

	public virtual void Reset () {
		// If the pointer is still marked as over the area, the highlight stays visible instead of
		// being hidden and rescaled.
		if(!isOver){
			rend.enabled = false;
			scaleCurrent = scaleMax;
			transform.localScale = new Vector3(scaleCurrent, scaleCurrent, scaleCurrent);
		}else
			rend.enabled = true;

		isDisabled = false;
		gameObject.SetActive(true);
	}

	public virtual void Disable () {
		isDisabled = true;
		gameObject.SetActive(false);
	}

	public virtual void Update () {
		if(!Game.paused){
			if(!isDisabled && isOver){
				updateAnimation();

				if(Input.GetMouseButtonDown(0)) {
					// SetPanel runs first so it can restore the previously chosen area. This area
					// is then deactivated, which stops its Update and mouse events until Reset.
					panelSelection.SetPanel(panelID);
					Disable();
					rend.enabled = false;
				}
			}
		}
	}

	public virtual void updateAnimation(){
		if(animationStatus){
			if(scaleCurrent <= scaleMax){
				// animationStatus starts false, so the pulse first shrinks. At animationSpeed 0.1,
				// each half cycle between 0.9 and 1 takes one second.
				scaleCurrent += animationSpeed * Time.deltaTime;

				if(scaleCurrent >= scaleMax){
					scaleCurrent = scaleMax;
					animationStatus = !animationStatus;
				}
				
				transform.localScale = new Vector3(scaleCurrent, scaleCurrent, scaleCurrent);
			}
		}else{
			if(scaleCurrent >= scaleMin){
				scaleCurrent -= animationSpeed * Time.deltaTime;
				
				if(scaleCurrent <= scaleMin){
					scaleCurrent = scaleMin;
					animationStatus = !animationStatus;
				}
				
				transform.localScale = new Vector3(scaleCurrent, scaleCurrent, scaleCurrent);
			}
		}
	}

	public virtual void OnMouseEnter(){
		// Ignored while paused or disabled.
		if(!Game.paused && !isDisabled){
			isOver = true;
			rend.enabled = true;
		}
	}

	public virtual void OnMouseExit(){
		isOver = false;
		rend.enabled = false;
		// Restoring full scale means the next hover starts its pulse from scaleMax.
		scaleCurrent = scaleMax;
		transform.localScale = new Vector3(scaleCurrent, scaleCurrent, scaleCurrent);
	}
}
