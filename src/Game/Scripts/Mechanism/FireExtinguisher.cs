/*
 * A floor pickup. A click while the pointer is over it, outside pause, activates the hand-held
 * extinguisher, calls Equip and hides this object. Hover state comes from OnMouseEnter and
 * OnMouseExit, which need a collider.
 */
using UnityEngine;

public class FireExtinguisher : MonoBehaviour
{
	public GameObject extinguisherHand;

	bool isOver = false;

	void Update ()
	{
		if (!Game.paused && isOver && Input.GetMouseButtonDown (0)) {
			extinguisherHand.SetActive (true);
			extinguisherHand.GetComponent<FireExtinguisherHand> ().Equip ();
			gameObject.SetActive (false);
			isOver = false;
		}
	}

	public void OnMouseEnter ()
	{		
		isOver = true;
	}

	public void OnMouseExit ()
	{		
		isOver = false;
	}
}
