/*
 * Keeps the eye 0.03 units from its start position in parent space, offset toward the mouse. Reset
 * stops the tracking for good and puts the eye back at its start.
 */
using UnityEngine;

public class EyeController : MonoBehaviour {

	private Vector3 center;
	private bool isReset;
	// Use this for initialization
	void Start () {
		center = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(isReset)
			return;
		//move
		Vector3 mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(transform.parent != null)
			mousePoint = transform.parent.InverseTransformPoint(mousePoint);
		mousePoint.z=0f;
		Vector3 direct = mousePoint-center;
		// Normalises the offset; if the mouse lies exactly on center the magnitude is zero and the
		// division yields NaN.
		direct= direct/direct.magnitude;
		direct *= 0.03f;
		transform.localPosition = center+direct;
	}
	public void Reset(){
		isReset = true;
		Debug.Log("RESSET");
		transform.localPosition = center;
	}
}
