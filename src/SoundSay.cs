using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class SoundSay : MonoBehaviour {

	public AudioClip[] praises;

	/// <summary>
	/// Plays one of the praise clips, picked at random.
	/// </summary>
	public void Say () {
		if(praises.Length == 0)
			return;
		audio.clip = praises[Random.Range(0, praises.Length)];
		audio.Play();
	}
}
