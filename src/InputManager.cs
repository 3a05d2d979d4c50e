using UnityEngine;

/// <summary>
/// Turns taps or mouse clicks into button presses. A press enlarges the button, and the release
/// fires GUIManager with the button's name.
/// </summary>
public class InputManager : MonoBehaviour {

	public GUIManager guiManager;

	public bool useTouch;

	RaycastHit2D hit;
	Vector3 inputPos, tempPos;

	/// <summary>
	/// -1 sets every bit, so by default every layer is hit.
	/// </summary>
	public LayerMask mask = -1;

	Transform button;

	// Update is called once per frame
	void Update () {
		if (useTouch)
			GetTouches();
		else
			GetClicks();
	}

	/// <summary>
	/// Gets the clicks for the editor.
	/// </summary>
	void GetClicks() {
		// Converts the mouse position to world point as a 3D vector
		inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		inputPos.z = 0.0f;

		// Create raycast hit
		hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask); // ignore checking the other layerMasks

		//Gets if the playing click it down
		if (Input.GetMouseButtonDown (0)) {

			//Check if pressed button
			if (hit.collider != null) {
				if (!GUIManager.disableTouch)
					ButtonPressed(hit.transform); //pressed button
			}
		} else if (Input.GetMouseButton (0)) {
			//Check for button release
			if (hit.collider == null && button)
				ButtonReleased();
		} else if (Input.GetMouseButtonUp (0)) {
			//Check if player lifted finger OR is currently holding a button

			if (button)
				ButtonReleased();
		}
	}

	/// <summary>
	/// Gets the touches on the phone.
	/// </summary>
	void GetTouches() {
		// Touches share one held-button field: while a button is held, another finger presses
		// nothing, and a second finger can release the first finger's button.
		foreach (Touch touch in Input.touches) {
			//Convert touch position to world point
			inputPos = Camera.main.ScreenToWorldPoint(touch.position);
			inputPos.z = 0.0f; //can be set to camera targetDepth

			// Check if player tapped on the screen and that they didnt just release a button
			if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Ended) {

				//Create raycast hit
				hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask); // ignore checking the other layerMasks
				
				//Check if pressed button
				if (hit.collider != null && !GUIManager.disableTouch && !button) {
					ButtonPressed(hit.transform); //pressed button
				}
			} else if (touch.phase == TouchPhase.Moved) {
				//Create raycast hit
				hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask); // ignore checking the other layerMasks

				//Check for button release
				if (hit.collider == null && button)
					ButtonReleased();
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				//Check if player lifted finger OR is currently holding a button

				if (button)
					ButtonReleased();
			}
		}
	}

	/// <summary>
	/// Grows the pressed button and holds it.
	/// </summary>
	void ButtonPressed(Transform b) {
		// Only objects tagged "Button" react. The rest are ignored, and no button is held.
		if (b.tag != "Button") return;

		button = b.transform;
		tempPos = button.localScale;
		// Grows by 0.015 on press. ButtonReleased takes off the same amount, so the two must stay
		// paired or the scale drifts.
		tempPos.x += 0.015f;
		tempPos.y += 0.015f;
		button.localScale = tempPos;
	}

	/// <summary>
	/// Shrinks the held button back and lets it go.
	/// </summary>
	void ButtonReleased() {
		tempPos = button.localScale;
		tempPos.x -= 0.015f;
		tempPos.y -= 0.015f;
		button.localScale = tempPos;

		// The action fires on release, not on press.
		guiManager.ButtonPressed(button.gameObject.name);

		button = null;
	}
}
