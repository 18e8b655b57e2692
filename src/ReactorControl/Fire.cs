/*
 * While the trigger reports something inside and the left mouse button is held, asks the fire
 * controller to shrink the fire with this id each frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Fire : MonoBehaviour
{
	public FireController fireController;
	public int id;
	private bool isOver;

	public virtual void Update()
	{
		if (isOver && Input.GetMouseButton(0))
			fireController.ReduceFire(id);
	}

	public virtual void OnTriggerEnter()
	{
		isOver = true;
	}

	public virtual void OnTriggerExit()
	{
		isOver = false;
	}
}
