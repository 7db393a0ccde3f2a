/*
 * Steps through a list of sprites on click. The renderer, the list and the index are shared
 * through static fields, so UpdateSR works without an instance. Each click advances the index and
 * shows the next sprite, with an optional sound. After the last sprite it clears the sprite, hides
 * the hint, sets XManager.currentStep to PreADD and spawns winEffect. Until the list is exhausted,
 * Update keeps the collider enabled and holds the step at NONE.
 */
using UnityEngine;
using System.Collections.Generic;


public class PaperControl : MonoBehaviour {

	private SpriteRenderer sr;
	public static SpriteRenderer staticSR;
	public List<Sprite> s;
	public static List<Sprite> staticS = null;
	public static int currentIndex;
	public GameObject winEffect;
	public GameObject myHint;
	// Use this for initialization
	void Start () {
		currentIndex = 0;
		sr = GetComponent<SpriteRenderer>();
		staticSR = sr;
		// A new list is built from s, so the static list is a separate copy.
		staticS = new List<Sprite>(s);

		gameObject.AddComponent(typeof(BoxCollider2D));
		collider2D.isTrigger = true;
	}

	public static void UpdateSR(int index){
		currentIndex = index;
		staticSR.sprite = staticS[currentIndex];
	}

	public void OnMouseDown(){
		if(currentIndex > staticS.Count)
		{
			myHint.SetActive(false);
			return;
		}

		// With three sprites, clicks move the index to 1, 2 and then 3; 3 is past the end, so the
		// finishing branch runs.
		currentIndex++;
		if(currentIndex < staticS.Count)
		{
			if(audio!=null)
			{
				audio.Play();
			}
			UpdateSR(currentIndex);
		}
		else{
			staticSR.sprite = null;
			myHint.SetActive(false);
			XManager.currentStep = XManager.STEP.PreADD;
			Instantiate(winEffect, transform.position, Quaternion.identity);
		}
	}
	void Update () {
		if(currentIndex >= staticS.Count)
		{
			// With the index at or past the end, the collider is switched off and Update stops
			// forcing the step to NONE, so the PreADD set above stands.
			collider2D.enabled = false;
		}
		else
		{
			XManager.currentStep = XManager.STEP.NONE;
			collider2D.enabled = true;
		}
	}
}
