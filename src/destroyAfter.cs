using UnityEngine;

public class destroyAfter : MonoBehaviour {

	private float timer = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The object destroys itself about 2 seconds after its first Update.
		timer += Time.deltaTime;
		
		if (timer > 2.0f)
			Destroy(gameObject);
	}
}
