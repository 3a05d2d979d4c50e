using UnityEngine;

/// <summary>
/// Also runs in the editor, so the sorting shows without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class SetRenderingLayer : MonoBehaviour {

	// This attaches to a gameobject, gets its renderer (MeshRenderer or SpriteRenderer,
	// as long as it inherits from Renderer), and sets the specified sorting layer on it.
	
	public string sortingLayer;
	public int sortingOrder;	// within-layer ordering

	// Use this for initialization
	void Start () 
	{
		Renderer R;
		// Throws if the object has no Renderer.
		R = GetComponent<Renderer>();
		R.sortingLayerName = sortingLayer;
		R.sortingOrder = sortingOrder;
	}
}
