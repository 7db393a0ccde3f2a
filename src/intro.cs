using UnityEngine;

public class intro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs an AudioSource on this object; the sound starts 1.5 s after Start.
		AudioSource audio = GetComponent<AudioSource> ();
		audio.PlayDelayed (1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
