/*
 * Rotates the object with iTween to targetRotation, using the given time, delay, loop type and
 * easing. It runs once at start when playOnStart is set, and on each click when playOnClick is
 * set.
 */
using UnityEngine;

public class RotationEffect : MonoBehaviour {
	
	public bool playOnClick;
	public bool playOnStart = true;
	private Vector3 startRotaion;
	public Vector3 targetRotation;
	public float time;
	public float delay;
	public iTween.LoopType loopType;
	public iTween.EaseType easetype;
	
	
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
		iTween.RotateTo(gameObject, iTween.Hash("rotation", targetRotation, "time",time,"delay",delay,"looptype",loopType,"easetype",easetype));
	}
}
