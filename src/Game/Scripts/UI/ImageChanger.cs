/*
 * Alternates this Image between img01 and img02 on each ToggleImage call; status true stands for
 * img01, so the first call shows img02.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChanger : MonoBehaviour
{
	public Sprite img01;
	public Sprite img02;

	Image img;

	bool status = true;

	void Start ()
	{
		img = GetComponent<Image> ();
	}

	public void ToggleImage ()
	{
		if (status) {
			status = false;
			img.sprite = img02;
		} else {
			status = true;
			img.sprite = img01;
		}
	}
}
