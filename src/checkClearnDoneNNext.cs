/*
 * Counts completion reports, and after numOfDust of them shows myO and tweens it to newPos, then
 * hands its end position to its Drag component.
 */
using UnityEngine;

public class checkClearnDoneNNext : MonoBehaviour {
	public int numOfDust=1;
	int doneCount ;
	bool isshow;
	public Transform newPos;
	ClearDust[] myClearns;
	public GameObject myO;
	// Use this for initialization
	void Start () {
		isshow = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isshow)
			return;
	}
	public void OnShow(){
		if(isshow)
			return;
		doneCount++;

		// Example: with numOfDust 3, the first two calls return here and the third shows myO.
		if(doneCount<numOfDust){
			return;		
		}


		myO .SetActive (true);
		iTween.MoveTo (myO, iTween.Hash ("position", newPos, "time", 1,"oncomplete", "onE","oncompletetarget", gameObject));
	}
	void onE(){
		Drag drag = myO.GetComponent<Drag> ();
		if(drag!=null){
			drag.setStartPoint(myO.transform.localPosition);
		}
	}
	bool isClearnDone(){
		foreach(ClearDust item in myClearns){
			if(item!=null){
					return false;
				}
			
		}
		return true;
	}
	void OnDisable(){


	}
}
