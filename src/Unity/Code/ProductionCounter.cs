/*
 * Each frame, even while paused, sums the power of three reactor panels and shows the total.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ProductionCounter : MonoBehaviour {

	public ReactorPanel reactor01;
	public ReactorPanel reactor02;
	public ReactorPanel reactor03;
	public TextMesh productionText;
	public TextMesh mwText;
	public Color greenColor;
	public Color redColor;
	private int production;
	
	public virtual int GetProduction () {
		return production;
	}

	public virtual void SetColor (int c) {
		// Only 0 turns the text red; any other value turns it green.
		if(c==0){
			productionText.color = redColor;
			mwText.color = redColor;
		}else{
			productionText.color = greenColor;
			mwText.color = greenColor;
		}
	}

	public virtual void Update () {
		// Each GetPower is already truncated, so three reactors at 2.9 show 6.
		production = reactor01.GetPower() + reactor02.GetPower() + reactor03.GetPower();
		productionText.text = production+"";
	}
}
