/*
 * Tints this Image with overColor while the pointer is over it and with neutralColor after it
 * leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logo : MonoBehaviour
{
	public Color overColor;
	public Color neutralColor;

	Image img;

	bool isOver = false; 

	void Start ()
	{
		img = GetComponent<Image> ();
	}

	void Update ()
	{

	}

	public void OnMouseEnter ()
	{		
		img.color = overColor;

		isOver = true;
	}

	public void OnMouseExit ()
	{		
		img.color = neutralColor;

		isOver = false;
	}
}
