/*
 * Decides which clickable areas are active and moves the camera to the panel the player picks. The
 * loops start at 1, so area 0 is never disabled by them. A fire disables the other areas and
 * unlocks the camera, and holding the extinguisher disables them without touching the camera. Once
 * both end, all are re-enabled. The emergency flag makes each change happen once, not every frame.
 */
using UnityEngine;

[System.Serializable]
public class PanelSelection : MonoBehaviour {
	public FireController fireController;
	public FireExtinguisherHand extinguisherHand;
	public SensitiveArea[] sensitiveAreas;
	public Vector3[] cameraPositions;
	private int currentPanel = 0; //id 0 is the outsides panel
	private CameraController cameraController;
	private bool emergency = false;
	
	public virtual void Start () {
		// Needs a CameraController on the main camera.
		cameraController = Camera.main.gameObject.GetComponent<CameraController>();
	}

	public virtual void Update () {
		if(!Game.paused){
			var i = 0;
	
			// Fire takes priority over the extinguisher. Because one flag covers both, going from
			// fire straight to the extinguisher changes nothing further.
			if(fireController.GetStatus()){
				//Sensitive areas' disabled by the fire
				if(!emergency){
					cameraController.UnlockCamera();
					if(currentPanel != 0)
						sensitiveAreas[currentPanel].Reset();
					i=1;
					for(;i<sensitiveAreas.Length;i++)
						sensitiveAreas[i].Disable();
					emergency = true;
				}
			}else if(extinguisherHand.GetStatus()){
				//Sensitive areas' disabled by the extinguisher
				if(!emergency){
					i=1;
					for(;i<sensitiveAreas.Length;i++)
						sensitiveAreas[i].Disable();
					emergency = true;
				}
			}else{
				//Sensitive areas' reset to original state, unless a panel is shown
				if(emergency){
					i=1;
					for(;i<sensitiveAreas.Length;i++){
						sensitiveAreas[i].gameObject.SetActive(true);
						sensitiveAreas[i].Reset();
					}
					emergency = false;
				}
			
				// A right click while a panel is shown unlocks the camera and brings that panel's
				// area back so it can be chosen again.
				if(currentPanel != 0 && Input.GetMouseButtonDown(1)) {
					cameraController.UnlockCamera();
					sensitiveAreas[currentPanel].gameObject.SetActive(true);
					sensitiveAreas[currentPanel].Reset();
				}
			}
		}
	}

	public virtual void SetPanel (int p) {
		// The previously chosen area was disabled when clicked, so it is reactivated and its hover
		// state cleared before switching.
		if(currentPanel != 0){
			sensitiveAreas[currentPanel].gameObject.SetActive(true);
			sensitiveAreas[currentPanel].Reset();
			sensitiveAreas[currentPanel].OnMouseExit();
		}
		currentPanel = p;
		cameraController.LockCamera();
		cameraController.MoveTo(sensitiveAreas[p].transform.position);
	}
}
