/*
 * Shakes the object's position by amount for time seconds after delay, using iTween. This happens
 * at start when useOnStart is set and on each click when useOnClick is set.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {

	public bool useOnStart = true;
	public bool useOnClick;
	public Vector3 amount = Vector3.zero;
	public float time = 1f;
	public float delay;
	public iTween.LoopType looptype;

	void Start () {
		if(useOnStart)
			doAction();
	}
	
	
	void Update () {
		
	}
	
	void OnMouseDown(){
		if(useOnClick)
		{
			doAction();
		}
	}
	
	void doAction(){
		iTween.ShakePosition(gameObject, iTween.Hash("amount", amount, "time",time,"delay",delay, "looptype",looptype ));
	}

}
