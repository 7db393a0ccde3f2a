using UnityEngine;

public class setLayer : MonoBehaviour {

	public int LayerSort;
	public string LayerName;

	// Use this for initialization
	void Start () {
		// Sorting order and layer name are applied once at start; later inspector changes have no
		// effect.
		renderer.sortingOrder = LayerSort;		
		renderer.sortingLayerName = LayerName;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
