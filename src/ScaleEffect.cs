/*
 * Scales the object with iTween to targetScale, at start when playOnStart is set and on each click
 * when playOnClick is set. Awake first applies newStartScale if useNewStartScale is on, then
 * records the resulting scale.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour {

	public bool playOnClick;
	public bool playOnStart = true;
	private Vector3 startScale;
	public Vector3 targetScale;
	public float time;
	public float delay;
	public iTween.LoopType loopType;
	public iTween.EaseType easetype;

	//Optinoal
	public bool useNewStartScale;
	public Vector3 newStartScale = Vector3.one;

	void Awake(){
		if(useNewStartScale){
			transform.localScale = newStartScale;
		}
		startScale = transform.localScale;
	}
	void Start () {
		if(playOnStart)
			doAction();
	}
	
	
	void Update () {
		
	}
	
	void OnMouseDown(){
		if(playOnClick)
		{
			doAction();
		}
	}
	
	void doAction(){
		// When each tween finishes, iTween sends the onC message to this same game object.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", targetScale, "time",time,"delay",delay,
		                                       "looptype",loopType,"easetype",easetype,"oncomplete","onC",
		                                       "oncompletetarget", gameObject));
	}

}
