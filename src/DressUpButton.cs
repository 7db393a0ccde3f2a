/*
 * OnClick puts s2Change on srTarget, spawns winEffect at the target and plays touchSound if one is
 * set.
 */
using UnityEngine;

public class DressUpButton : MonoBehaviour {

	public SpriteRenderer srTarget;
	public Sprite s2Change;
	public AudioClip touchSound;

	public GameObject winEffect;
	/// <summary>
	/// Static, so shared by every DressUpButton: while one spawned winEffect still exists, no other
	/// button spawns another.
	/// </summary>
	private static GameObject winTemp;

	// Use this for initialization
	void Start () {
	
	}

	public void OnClick () {
		if(srTarget.sprite != s2Change){
			srTarget.sprite = s2Change;
		}

		if(winTemp == null)
		{
			winTemp = (GameObject) Instantiate(winEffect, srTarget.transform.position, Quaternion.identity);
		}

		if(touchSound!=null)
		{
			AudioSource.PlayClipAtPoint(touchSound, Vector3.zero);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
