using UnityEngine;

public class ResetCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.AddComponent(typeof(BoxCollider2D));
		collider2D.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
