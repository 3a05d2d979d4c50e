/*
 * Adjusts the layout to the screen shape: at Start it picks one horizontal scale factor from the
 * camera's aspect ratio, then multiplies the x scale of each toScale object and the x position of
 * each toReposition and toCenter object by it. Only the x axis changes; y and z are kept.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {

	public Transform[] toScale;

	//needs position values (0 = 1st axis)
	public Transform[] toReposition;

	//needs position values (0 = 1st axis)
	public Transform[] toCenter;

	public float scale4x5, scale3x4, scale2x3, scale10x16, scale9x16;

	public float scale16x9, scale3x5, scaleNOOKTablet, scaleNOOKTablet2;

	/// <summary>
	/// Set once by CalculateAspectRatio and reused for all three lists.
	/// </summary>
	private float scaleFactor;

	// Use this for initialization
	void Start() {
		// Calculate Aspect Ratio
		CalculateAspectRatio();

		//Scale objects
		foreach (Transform obj in toScale) {
			obj.localScale = new Vector3(obj.localScale.x * scaleFactor, obj.localScale.y, obj.localScale.z);
		}

		//Reposition objects
		foreach (Transform obj in toReposition) {
			obj.position = new Vector3(obj.position.x * scaleFactor, obj.position.y, obj.position.z);
		}

		//Center objects
		foreach (Transform obj in toCenter) {
			obj.position = new Vector3(obj.position.x * scaleFactor, obj.position.y, obj.position.z);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Checks run in order and the first one within 0.01 of Camera.main.aspect wins; an aspect of
	/// 0.66 matches the 0.6660448 check and never reaches the 0.6586621 one. With no match the
	/// factor falls back to 1.5.
	/// </summary>
	private void CalculateAspectRatio() {
		if (Mathf.Abs(Camera.main.aspect - 0.8003731f) < 0.01f) {
			scaleFactor = scale4x5;
		} else if (Mathf.Abs(Camera.main.aspect - (3.0f / 4.0f)) < 0.01f) {
			scaleFactor = scale3x4;
		} else if (Mathf.Abs(Camera.main.aspect - 0.6660448f) < 0.01f) {
			scaleFactor = scale2x3;
		} else if (Mathf.Abs(Camera.main.aspect - (10.0f / 16.0f)) < 0.01f) {
			scaleFactor = scale10x16;
		} else if (Mathf.Abs(Camera.main.aspect - 0.5634328f) < 0.01f) {
			scaleFactor = scale9x16;
		} else if (Mathf.Abs(Camera.main.aspect - (16.0f / 9.0f)) < 0.01f) {
			scaleFactor = scale16x9;
		} else if (Mathf.Abs(Camera.main.aspect - 0.6007463f) < 0.01f) {
			scaleFactor = scale3x5;
		} else if (Mathf.Abs(Camera.main.aspect - 0.5858209f) < 0.01f) {
			scaleFactor = scaleNOOKTablet;
		} else if (Mathf.Abs(Camera.main.aspect - 0.5391791f) < 0.01f) {
			scaleFactor = scaleNOOKTablet2;
		} else if (Mathf.Abs(Camera.main.aspect - 0.6586621f) < 0.01f) {
			scaleFactor = scale10x16;
		} else if (Mathf.Abs(Camera.main.aspect - (144.0f / 222.0f)) < 0.01f) {
			scaleFactor = scale3x5;
		} else {
			print("Aspect Ratio not found");
			scaleFactor = 1.5f;
		}
	}
}
