/*
 * Each unpaused frame, moves a reputation score by how near the production counter's reading is to
 * a target, tints the counter, shows the score on the damage lights and calls the game
 * controller's Fired while the score is below zero.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BossMeter : MonoBehaviour
{
	[Header("Dependencies")]
	public ProductionCounter productionCounter;
	public DamageLights meterLights;
	public GameController gameController;
	[Header("Reputation")]
	public float reputationMax;
	public float reputation;
	public float reputationMultiplier;
	public int targetProduction;
	public float checkDelay;

	public virtual void Update()
	{
		if (!Game.paused)
		{
			// With the default target of 150, readings 145 to 154 gain reputation at a fifth of
			// the multiplier per second, and any other reading loses the full multiplier.
			if (productionCounter.GetProduction() < targetProduction - 5)
			{
				reputation = reputation - reputationMultiplier * Time.deltaTime;
				productionCounter.SetColor(0);
			}
			else if (productionCounter.GetProduction() < targetProduction + 5)
			{
				reputation = reputation + reputationMultiplier * Time.deltaTime * 0.2f;
				productionCounter.SetColor(1);
			}
			else
			{
				reputation = reputation - reputationMultiplier * Time.deltaTime;
				productionCounter.SetColor(0);
			}
			meterLights.UpdateLights((int) reputation);
			if (reputation < 0)
				gameController.Fired();
		}
	}

	public BossMeter()
	{
		reputationMax = 100;
		reputation = 70;
		reputationMultiplier = 1;
		targetProduction = 150;
		checkDelay = 20;
	}
}
