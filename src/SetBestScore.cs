using UnityEngine;

public class SetBestScore : MonoBehaviour {

	public TextMesh bestScoreText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-read every frame, so score changes show without a callback.
		bestScoreText.text = SaveManager.bestScore.ToString();
	}
}
