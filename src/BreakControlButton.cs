/*
 * Counts presses on a button. Each press shrinks it, turns Clock_tick a further -30 degrees about
 * z, plays a sound and hides the hint for one second. Once Update sees ten presses, it restores
 * the scale, spawns winEffect, disables the collider, destroys the hint and rotates Clock_tick to
 * 70 degrees. Three seconds later it swaps currentThing for nextThing.
 */
using UnityEngine;

public class BreakControlButton : MonoBehaviour {

	public GameObject myHint;
	public GameObject Clock_tick;
	public AudioClip au;
	public GameObject winEffect;
	public GameObject nextThing;
	public GameObject currentThing;
	private int touchTime;
	private bool win;
	// Use this for initialization
	void Start () {
		touchTime = 0;
		win = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The win flag makes this branch run once. touchTime starts at 0 and OnMouseDown adds one
		// per press, so the tenth press triggers it on the next frame.
		if(!win && touchTime >= 10)
		{
			win = true;
			transform.localScale = Vector3.one;
			Instantiate(winEffect, transform.position, Quaternion.identity);
			collider2D.enabled = false;
			Destroy(myHint);
			iTween.RotateTo(Clock_tick, new Vector3(0f, 0f, 70f), 2f);
			Invoke("NextStep", 3f);
		}
	}
	void OnMouseDown(){

		if(win)
			return;
		myHint.SetActive(false);
		transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		Quaternion rt = Clock_tick.transform.rotation;
		rt *= Quaternion.Euler(0f, 0f, -30f);
		Clock_tick.transform.rotation = rt;
		// ShowHint checks for null because the hint may be destroyed before this delayed call
		// fires.
		Invoke("ShowHint", 1f);
		AudioSource.PlayClipAtPoint(au, Vector3.zero);
		touchTime++;
	}

	void NextStep(){
		currentThing.SetActive(false);
		nextThing.SetActive(true);
	}

	void OnMouseUp(){
		if(win)
			return;
		transform.localScale = Vector3.one;
	}
	
	void ShowHint(){
		if(myHint!=null) myHint.SetActive(true);
	}
}
