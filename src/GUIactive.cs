using UnityEngine;

public class GUIactive : MonoBehaviour
{
	public enum MODE{
		SHOW,
		HIDE
	}
	public MODE mode;
	public GameObject myGUI;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// OnMouseDown needs a collider on this object.
	/// </summary>
	void OnMouseDown(){
		switch (mode) {
		case MODE.SHOW:
			myGUI.SetActive (true);
			break;
		case MODE.HIDE:
			myGUI.SetActive (false);
			break;
		}
	}
}
