/*
 * Draws a custom UI cursor that follows the mouse, or sits near screen centre while locked, and
 * swaps its sprite by whether a short raycast under the pointer hits the masked layers. Update
 * calls updateGameCursor each frame. That method places the icon, picks the hover sprite, then
 * shrinks the icon on a press and grows it back after release. Start locks the icon unless
 * Game.menu is set, and MainMenuController calls Unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorController : MonoBehaviour
{
	public Transform cursorIcon;
	/// <summary>
	/// Filled from cursorIcon in Start, so cursorIcon must carry an Image.
	/// </summary>
	private Image cursorImg;
	public Sprite normalTexture;
	public Sprite overTexture;
	public Sprite interactTexture;

	public LayerMask layerMask;

	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;

	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// Press pulse: scale falls from 1 to minScale at scaleSpeed per second, so 1 to .7 at 2/s
	/// takes about 0.15 s.
	/// </summary>
	float minScale = .7f;
	float currentScale = 1f;
	bool clicked = false;
	bool over;
	float scaleSpeed = 2f;

	bool locked;

	void Start ()
	{
		cursorImg = cursorIcon.GetComponent<Image> ();
		if (!Game.menu) {
			Lock ();
		}
	}

	public void Lock ()
	{
		locked = true;
		// Screen centre, raised 16 pixels.
		cursorIcon.position = new Vector2 (Screen.width * 0.5f, Screen.height * 0.5f + 16);
	}

	public void Unlock ()
	{
		locked = false;
		cursorIcon.position = Input.mousePosition;
	}

	void Update ()
	{
		updateGameCursor ();
	}

	public void updateGameCursor ()
	{
		if (!locked) {
			cursorIcon.position = Input.mousePosition;
		}

		// While clicked, the hover test is skipped so the interact sprite set on the press stays
		// visible.
		if (!clicked) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// The ray reaches 10 units, and only layers in layerMask count as a hit.
			if (Physics.Raycast (ray, out hit, 10f, layerMask)) {
				over = true;
				cursorImg.sprite = overTexture;
			} else {
				over = false;
				cursorImg.sprite = normalTexture;
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			clicked = true;
			currentScale = 1f;
			cursorIcon.localScale = new Vector3 (currentScale, currentScale, currentScale);

			if (over) {
				cursorImg.sprite = interactTexture;	
			}
		}

		if (clicked && currentScale >= minScale) {
			currentScale -= scaleSpeed * Time.deltaTime;

			// clicked clears only once the icon is fully shrunk and the button is released, so
			// holding the button keeps the icon small.
			if (currentScale <= minScale) {
				currentScale = minScale;
				if (!Input.GetMouseButton (0)) {
					clicked = false;
				}
			}

			cursorIcon.localScale = new Vector3 (currentScale, currentScale, currentScale);
		} else if (!clicked && currentScale <= 1f) {
			currentScale += scaleSpeed * Time.deltaTime;

			if (currentScale >= 1f)
				currentScale = 1f;

			cursorIcon.localScale = new Vector3 (currentScale, currentScale, currentScale);
		}
	}
}
