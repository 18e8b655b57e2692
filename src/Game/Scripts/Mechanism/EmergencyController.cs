/*
 * Keeps emergency mode on while any source registered through AddEmergency or the fire flag
 * remains, and turns it off once both clear. Entering forces the light switch off and locks it,
 * shows the emergency lights and swaps the indicator material; leaving reverses each step. Update
 * polls every frame, so callers only adjust the count.
 */
using UnityEngine;

public class EmergencyController : MonoBehaviour
{
	public GameObject emergencyLights;
	public MeshRenderer emergencyLightRend;
	public LightSwitch lightSwitch;
	public Material matON;
	public Material matOFF;

	public bool emergency = false;

	/// <summary>
	/// Counted so that overlapping sources keep the emergency on until each one has called
	/// RemoveEmergency.
	/// </summary>
	private int emergencyCount = 0;
	private bool emergencyFire = false;

	public void StartEmergency ()
	{
		emergency = true;
		emergencyLights.SetActive (true);
		lightSwitch.SetStatus (false);
		lightSwitch.Lock ();
		updateMaterials ();
	}

	public void StopEmergency ()
	{
		emergency = false;
		emergencyLights.SetActive (false);
		lightSwitch.SetStatus (true);
		lightSwitch.Unlock ();
		updateMaterials ();
	}

	public void SetFireEmergency (bool s)
	{
		emergencyFire = s;
	}

	public bool GetFireEmergency ()
	{
		return emergencyFire;
	}

	public void AddEmergency ()
	{
		emergencyCount++;
	}

	public void RemoveEmergency ()
	{
		emergencyCount--;
	}

	void Update ()
	{
		if (emergencyCount > 0 || emergencyFire) {
			// This guard stops StartEmergency from re-running every frame.
			if (!emergency) {
				StartEmergency ();
			}
		} else {
			if (!emergencyFire && emergencyCount <= 0 && emergency) {
				StopEmergency ();
			}
		}
	}

	public void updateMaterials ()
	{
		// Only slot 0 is replaced, and the array is assigned back so the renderer picks up the
		// change.
		Material[] materials = emergencyLightRend.materials;

		if (emergency) {
			materials [0] = matON;
		} else {
			materials [0] = matOFF;
		}

		emergencyLightRend.materials = materials;
	}
}
