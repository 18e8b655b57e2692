/*
 * Opens the letter through the UI controller when the object is clicked while hovered and the game
 * is not paused.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Letter : MonoBehaviour {
	public UIController ui;

	private bool isOver = false;

	public virtual void Start () {

	}

	public virtual void Update () {
		if(!Game.paused){
			if(isOver && Input.GetMouseButtonDown(0)){
				ui.OpenLetter();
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
