using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by speed degrees per frame, not per second, so the spin rate depends on the frame
		// rate.
		gameObject.transform.Rotate(0, 0, speed);	
	}
}
