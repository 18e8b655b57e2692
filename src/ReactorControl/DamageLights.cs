/*
 * Lights a row of lamps in proportion to a value: lamps 0 to 2 use red materials, 3 to 5 yellow
 * and the rest green.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DamageLights : MonoBehaviour
{
	public MeshRenderer[] lightsRenderers;
	public Material redUnlitMat;
	public Material redLitMat;
	public Material yellowUnlitMat;
	public Material yellowLitMat;
	public Material greenUnlitMat;
	public Material greenLitMat;

	public virtual void UpdateLights(int damage)
	{
		// Each 10 points lights one more lamp: 70 gives 6, so lamps 0 to 6 are lit; 0 gives -1 and
		// lights none, while 5 truncates -0.5 to 0 and lights lamp 0.
		int lightsToLit = (int) (damage * 0.1f - 1);
		for (int i = 0; i < lightsRenderers.Length; i++)
			if (i <= lightsToLit)
				SetLightMaterial(i, true);
			else
				SetLightMaterial(i, false);
	}

	public virtual void SetLightMaterial(int index, bool on)
	{
		if (index <= 2)
			if (on)
				lightsRenderers[index].material = redLitMat;
			else
				lightsRenderers[index].material = redUnlitMat;
		else if (index <= 5)
			if (on)
				lightsRenderers[index].material = yellowLitMat;
			else
				lightsRenderers[index].material = yellowUnlitMat;
		else if (on)
			lightsRenderers[index].material = greenLitMat;
		else
			lightsRenderers[index].material = greenUnlitMat;
	}
}
