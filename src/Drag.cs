using UnityEngine;

/// <summary>
/// Follows the pointer while dragged and goes back to its start point on release.
/// </summary>
public class Drag : MonoBehaviour {

	private Vector3 startPoint;

	void Start () {
		startPoint = transform.localPosition;
	}

	void OnMouseDrag () {
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		point.z = transform.position.z;
		transform.position = point;
	}

	void OnMouseUp () {
		transform.localPosition = startPoint;
	}

	/// <summary>
	/// A local position, where the object goes back to from now on.
	/// </summary>
	public void setStartPoint (Vector3 point) {
		startPoint = point;
	}
}
