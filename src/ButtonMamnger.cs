using UnityEngine;

public class ButtonMamnger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Requires a parent; hides the whole parent group, including this object.
	/// </summary>
	public void HideParent () {
		transform.parent.gameObject.SetActive(false);
	}
}
