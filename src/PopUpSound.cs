using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class PopUpSound : MonoBehaviour {

	public GameObject nextThing;	
	public AudioClip au;

	// Use this for initialization
	void Start () {
		audio.Stop();
		audio.clip = au;
		audio.Play();
		// Waits for the clip plus half a second, then reveals the next object and removes itself.
		Invoke("HideThing", au.length+0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void HideThing(){
		if(nextThing!=null){
			nextThing.SetActive(true);
		}
		Destroy(gameObject);
	}
	/// <summary>
	/// Also covers early destruction, so nextThing is shown whether or not the timer fires.
	/// </summary>
	void OnDestroy(){
		if(nextThing!=null){
			nextThing.SetActive(true);
		}
	}
}
