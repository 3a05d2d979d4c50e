using UnityEngine;

/// <summary>
/// The falling circle prefab. It takes one of the wheel's colours at random, falls by
/// Gameplay.fallSpeed every frame, and scores or ends the round when it meets a wheel piece.
/// </summary>
public class FallingCircle : MonoBehaviour {

	// The four colours of the wheel pieces, set on the prefab.
	public Color[] colors;

	private SpriteRenderer circleRenderer;

	// Use this for initialization
	void Start () {
		circleRenderer = GetComponent<SpriteRenderer>();
		circleRenderer.color = colors[Random.Range(0, colors.Length)];
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = transform.position - new Vector3(0, Gameplay.fallSpeed, 0);
	}

	/// <summary>
	/// Only counts while a round is on. The piece of the same colour catches the circle; any other
	/// piece ends the round through Gameplay.collided.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (!Gameplay.gameOn) return;

		if (other.GetComponent<SpriteRenderer>().color == circleRenderer.color) {
			Gameplay.playerScore++;
			Gameplay.doubleCheck = true;
			AudioManager.Instance.PlayPoint();
			Destroy(gameObject);
		} else {
			Gameplay.collided = true;
		}
	}
}
