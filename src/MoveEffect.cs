/*
 * Moves the object with iTween from a start position to an end position when the scene starts, on
 * click, or both. Awake places the object at its start: either startPoint's position or its own
 * position plus startOffsetPos. It works out the end the same way, from endPoint or endOffsetPos.
 * When each move ends, iTween calls onC, which passes the new local position to a Drag component
 * if one is attached.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {

	public bool playOnClick;
	public bool playOnStart = true;

	// Start Postion
	public enum STARTPOSTIONMODE{ USEOFFSETPOS, USEDIRECTPOS }
	public STARTPOSTIONMODE StartMode;
	public STARTPOSTIONMODE EndMode;
	//USEPOSITION
	public Transform startPoint;
	//USEOFFSETPOSTIION
	public Vector3 startOffsetPos;

	public Transform endPoint;
	public Vector3 endOffsetPos;

	// PLAY ANIMATION
	public iTween.LoopType looptype;
	public iTween.EaseType easetype;
	public float time;
	public float delay;

	private Vector3 endP;

	void Awake(){
		//OFFSET AMOUNT
		Vector3 startPosReal = transform.position;
		
		if (StartMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			// USEDIRECTPOS requires startPoint to be assigned; likewise endPoint below.
			transform.position = startPoint.position;
		}
		if (StartMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			transform.position = startPosReal+startOffsetPos;
		}

		if (EndMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			endP = endPoint.position;
		}
		if (EndMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			// The offset is applied to the position before Awake moved the object. For example, a
			// scene position of (1,0,0) with endOffsetPos (0,2,0) ends at (1,2,0), whatever
			// startOffsetPos was.
			endP = startPosReal+endOffsetPos;
		}
	}

	void Start () {
		if(playOnStart)
			doAction();
	}

	void onC(){
		Drag d = GetComponent<Drag>();
		if(d!=null)
		{
			d.setStartPoint(transform.localPosition);
		}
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
		iTween.MoveTo(gameObject, iTween.Hash("position", endP, "easetype",easetype, "time",time,"delay",delay,"oncomplete","onC", "looptype", looptype));
	}

}
