/*
 * Simulates one reactor with two coolant loops and a heat exchanger. Levers set three percentages.
 * Each frame, every temperature moves toward a target built from those percentages, other
 * temperatures and component health. Power, wear, texts, indicators and lights are then derived.
 * The call order in Update matters because later steps read values set just before.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ReactorPanel : MonoBehaviour {

	[Header("Dependencies")]
	public ParticleSystem vaporParticles;
	public GameController gameController;

	[Header("Indicators")]
	public Indicator indicatorReactor;
	public Indicator indicatorCoolant01;
	public Indicator indicatorCoolant02;
	public Indicator indicatorExchanger;
	public DamageLights damageLightsReactor;
	public DamageLights damageLightsPump01;
	public DamageLights damageLightsPump02;
	public DamageLights damageLightsExchanger;

	[Header("Player controlled values")]
	public TextMesh reactorValueText;
	private float reactorValue = 0f;
	public TextMesh coolant01ValueText;
	private float coolant01Value = 0f;
	public TextMesh coolant02ValueText;
	private float coolant02Value = 0f;
	public TextMesh powerValueText;

	[Header("Values")]
	public float maxReactorTemp = 2000f;
	public float dangerousReactorTemp = 700f;
	public float criticalReactorTemp = 1000f;
	private float currentReactorTemp = 0f;
	private float targetReactorTemp = 0f;

	//Water pressure
	public float maxWaterPressure = 300f;
	public float dangerousWaterPressure = 200f;
	public float criticalWaterPressure = 250f;
	public float coeffWater = .55f;

	private float currentCoolant01Temp = 0f;
	private float currentCoolant02Temp = 0f;
	private float targetCoolant01Temp = 0f;
	private float targetCoolant02Temp = 0f;
	private float coeffCoolant01 = 0f;
	private float coeffCoolant02 = 0f;

	public float dangerousExchangerTemp = 400f;
	public float criticalExchangerTemp = 500f;
	private float currentExchangerTemp = 0f;
	private float targetExchangerTemp = 0f;
	
	//Power
	private float currentPower = 0.0f;
	public float dmgEfficiency = 0.025f;

	[Header("Damages")]
	public float normalDamage = .1f;
	public float dangerousDamage = 1f;
	public float criticalDamage = 5f;
	/// <summary>
	/// Health from 100 down to 0. At 100 it doubles a component's target; at 0 it adds nothing.
	/// </summary>
	private float dmgReactor = 100f;
	private float dmgPump01 = 100f;
	private float dmgPump02 = 100f;
	private float dmgExchanger = 100f;
	/// <summary>
	/// Amount RandomDamage removes from one component.
	/// </summary>
	private float dmgNoMaintenance = 20f;

	[Header("Timers")]
	public float reactorTickSpeed = 10f;

	public virtual int GetPower () {
		return (int)currentPower;
	}

	public virtual void SetReactorValue (int v) {
		reactorValue = v;
	}

	public virtual void SetCoolant01Value (int v) {
		coolant01Value = v;
	}

	public virtual void SetCoolant02Value (int v) {
		coolant02Value = v;
	}

	public virtual void RandomDamage () {
		// Integer Random.Range excludes 4, so d is 0 to 3 and each component is equally likely.
		var d = UnityEngine.Random.Range(0,4);

		if(d == 0)
			dmgReactor -= dmgNoMaintenance;
		else if(d == 1)
			dmgPump01 -= dmgNoMaintenance;
		else if(d == 2)
			dmgPump02 -= dmgNoMaintenance;
		else if(d == 3)
			dmgExchanger -= dmgNoMaintenance;
	}

	public virtual void Update () {
		if(!Game.paused){
			//Core update functions
			updateReactor();
			updateCoolant01();
			updateCoolant02();
			// Runs after the reactor and coolant updates because it reads currentReactorTemp and
			// both coolant coefficients; updatePower then reads the exchanger result.
			updateExchanger();
			updatePower();
			updateDamage();
			//Cosmetic update functions
			updateTexts();
			updateIndicators();
			updateDamageLights();
		}
	}

	public virtual void updateReactor () {
		//(value * maxTemp) / 200 because we have 2 pieces of fuel with a maxTemp of 1000º
		var temp = (reactorValue * maxReactorTemp) / 100f * (1 - coeffCoolant01) / 2 ;
		// Example: lever at 50 with no first coolant gives 50 * 2000 / 100 * 1 / 2 = 500, and full
		// health doubles it to 1000. coeffCoolant01 comes from the previous frame, since
		// updateCoolant01 runs afterwards.
		targetReactorTemp = temp + temp * dmgReactor * .01f;

		//Thermal speed
		var speed = reactorTickSpeed * Mathf.Abs(currentReactorTemp - targetReactorTemp)*.01f * Time.deltaTime;
		// With reactorTickSpeed 10, a gap of 1000 would give 100 per second, clamped to 10. Below
		// a gap of 100 the approach slows: a gap of 50 gives 5 per second.
		speed = Mathf.Clamp(speed, 0, reactorTickSpeed*Time.deltaTime);

		if(currentReactorTemp < targetReactorTemp){
			currentReactorTemp += speed;
			// Snapping to the target keeps a step from overshooting.
			if(currentReactorTemp > targetReactorTemp)
				currentReactorTemp = targetReactorTemp;
		}else if(currentReactorTemp > targetReactorTemp){
			currentReactorTemp -= speed;
			if(currentReactorTemp < targetReactorTemp)
				currentReactorTemp = targetReactorTemp;
		}
	}

	public virtual void updateCoolant01 () {
		// At 100% the base is 100 * 300 / 200 = 150, doubled to 300 at full health, which is above
		// criticalWaterPressure 250. At 50% the target is 150, in the normal band.
		var temp = (coolant01Value * maxWaterPressure) / 200f;
		targetCoolant01Temp = temp + temp * dmgPump01 * .01f;

		//Coeff of heat reduction somewhere between 0 (off) and coeffWater (max)
		coeffCoolant01 = coolant01Value * coeffWater / 100;

		//Thermal speed
		var speed = reactorTickSpeed * Mathf.Abs(currentCoolant01Temp - targetCoolant01Temp)*.01f * Time.deltaTime;
		speed = Mathf.Clamp(speed, 0, reactorTickSpeed*Time.deltaTime);
	
		if(currentCoolant01Temp < targetCoolant01Temp){
			currentCoolant01Temp += speed;
			if(currentCoolant01Temp > targetCoolant01Temp)
				currentCoolant01Temp = targetCoolant01Temp;
		}else if(currentCoolant01Temp > targetCoolant01Temp){
			currentCoolant01Temp -= speed;
			if(currentCoolant01Temp < targetCoolant01Temp)
				currentCoolant01Temp = targetCoolant01Temp;
		}
	}

	public virtual void updateCoolant02 () {
		// Same curve as the first loop, driven by coolant02Value and pump 2's health.
		var temp = (coolant02Value * maxWaterPressure) / 200f;
		targetCoolant02Temp = temp + temp * dmgPump02 * .01f;

		//Coeff of heat reduction somewhere between 0 (off) and coeffWater (max)
		coeffCoolant02 = coolant02Value * coeffWater / 100;

		//Thermal speed
		var speed = reactorTickSpeed * Mathf.Abs(currentCoolant02Temp - targetCoolant02Temp)*.01f * Time.deltaTime;
		speed = Mathf.Clamp(speed, 0, reactorTickSpeed*Time.deltaTime); 

		if(currentCoolant02Temp < targetCoolant02Temp){
			currentCoolant02Temp += speed;
			if(currentCoolant02Temp > targetCoolant02Temp)
				currentCoolant02Temp = targetCoolant02Temp;
		}else if(currentCoolant02Temp > targetCoolant02Temp){
			currentCoolant02Temp -= speed;
			if(currentCoolant02Temp < targetCoolant02Temp)
				currentCoolant02Temp = targetCoolant02Temp;
		}
	}

	public virtual void updateExchanger () {
		// The first coolant brings heat in and the second draws it off. A reactor at 1000 with
		// coefficients .55 and 0 gives 275, doubled to 550, past criticalExchangerTemp 500. With
		// the second at .55 it gives 123.75, doubled to 247.5.
		var temp = currentReactorTemp * coeffCoolant01 * (1 - coeffCoolant02) / 2f;
		targetExchangerTemp = temp + temp * dmgExchanger * .01f;
		
		//Thermal speed
		var speed = reactorTickSpeed * Mathf.Abs(currentExchangerTemp - targetExchangerTemp)*.01f * Time.deltaTime;
		speed = Mathf.Clamp(speed, 0, reactorTickSpeed*Time.deltaTime);
	
		if(currentExchangerTemp < targetExchangerTemp){
			currentExchangerTemp += speed;
			if(currentExchangerTemp > targetExchangerTemp)
				currentExchangerTemp = targetExchangerTemp;
		}else if(currentExchangerTemp > targetExchangerTemp){
			currentExchangerTemp -= speed;
			if(currentExchangerTemp < targetExchangerTemp)
				currentExchangerTemp = targetExchangerTemp;
		}
	}

	public virtual void updatePower () {
		// Power needs both exchanger heat and second coolant flow: 247.5 * .55 ≈ 136. A second
		// coolant at 0 yields no power however hot the exchanger is.
		currentPower = currentExchangerTemp * coeffCoolant02;
		if(currentPower > 0)
			vaporParticles.emissionRate = 10;
		else
			vaporParticles.emissionRate = 0;
	}

	public virtual void updateDamage () {
		// The > 0 guard stops wear once health is clamped, so each component calls Explosion from
		// here only once.
		if(dmgReactor > 0){
			// Loss per second by band: 0.1 below 700, 1 below 1000, otherwise 5. At 5 per second,
			// 100 health lasts 20 seconds.
			if(currentReactorTemp < dangerousReactorTemp)
				dmgReactor -= normalDamage *  Time.deltaTime;
			else if(currentReactorTemp < criticalReactorTemp)
				dmgReactor -= dangerousDamage *  Time.deltaTime;
			else
				dmgReactor -= criticalDamage *  Time.deltaTime;
	
			if(dmgReactor <= 0){
				dmgReactor = 0;
				gameController.Explosion();
			}
		}

		if(dmgPump01 > 0){
			// Pump wear is judged by coolant temperature against the water pressure thresholds.
			if(currentCoolant01Temp < dangerousWaterPressure)
				dmgPump01 -= normalDamage *  Time.deltaTime;
			else if(currentCoolant01Temp < criticalWaterPressure)
				dmgPump01 -= dangerousDamage *  Time.deltaTime;
			else
				dmgPump01 -= criticalDamage *  Time.deltaTime;
	
			if(dmgPump01 <= 0){
				dmgPump01 = 0;
				gameController.Explosion();
			}
		}

		if(dmgPump02 > 0){
			if(currentCoolant02Temp < dangerousWaterPressure)
				dmgPump02 -= normalDamage *  Time.deltaTime;
			else if(currentCoolant02Temp < criticalWaterPressure)
				dmgPump02 -= dangerousDamage *  Time.deltaTime;
			else
				dmgPump02 -= criticalDamage *  Time.deltaTime;
	
			if(dmgPump02 <= 0){
				dmgPump02 = 0;
				gameController.Explosion();
			}
		}

		if(dmgExchanger > 0){
			if(currentExchangerTemp < dangerousExchangerTemp)
				dmgExchanger -= normalDamage *  Time.deltaTime;
			else if(currentExchangerTemp < criticalExchangerTemp)
				dmgExchanger -= dangerousDamage *  Time.deltaTime;
			else
				dmgExchanger -= criticalDamage *  Time.deltaTime;
	
			if(dmgExchanger <= 0){
				dmgExchanger = 0;
				gameController.Explosion();
			}
		}
	}

	public virtual void updateTexts () {
		// Lever values are shown as whole percentages, and power is truncated like GetPower.
		reactorValueText.text = ((int)reactorValue)+"%";
		coolant01ValueText.text = ((int)coolant01Value)+"%";
		coolant02ValueText.text = ((int)coolant02Value)+"%";
		powerValueText.text = ((int)currentPower)+"";
	}

	public virtual void updateIndicators () {
		indicatorReactor.SetCurrent(currentReactorTemp);
		indicatorCoolant01.SetCurrent(currentCoolant01Temp);
		indicatorCoolant02.SetCurrent(currentCoolant02Temp);
		indicatorExchanger.SetCurrent(currentExchangerTemp);
	}

	public virtual void updateDamageLights () {
		// Health is truncated before it reaches the lights.
		damageLightsReactor.UpdateLights((int)dmgReactor);
		damageLightsPump01.UpdateLights((int)dmgPump01);
		damageLightsPump02.UpdateLights((int)dmgPump02);
		damageLightsExchanger.UpdateLights((int)dmgExchanger);
	}
}
