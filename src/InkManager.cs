/*
 * Hides every child of inkParent at start and waits until XManager.currentStep becomes ADD. During
 * ADD, each hidden child within 0.2 units of the pen is shown again, so moving the pen reveals the
 * ink. When the step leaves ADD, all children are shown and the component destroys itself;
 * OnDestroy shows them all once more.
 */
using UnityEngine;
using System.Collections.Generic;
public class InkManager : MonoBehaviour {

	public GameObject pen;
	public Transform inkParent;
	private List<GameObject> inks ;
	private bool canAction;

	// Use this for initialization
	void Start () {
		foreach(Transform chd in inkParent)
		{
			chd.collider2D.enabled = false;
			chd.gameObject.SetActive(false);
		}
		canAction = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The first frame in ADD only sets canAction and returns, so revealing starts on the
		// following frame.
		if(!canAction){
			if(XManager.currentStep==XManager.STEP.ADD)
				canAction = true;
			return;
		}

		if(canAction && XManager.currentStep != XManager.STEP.ADD){
			foreach(Transform chd in inkParent)
			{
				chd.gameObject.SetActive(true);
			}
			Debug.Log("Ink Win");
			// Destroy takes effect at the end of the frame, so the reveal loop below still runs
			// this frame.
			Destroy(this);
		}

		//Change state inkparent
		foreach(Transform chd in inkParent)
		{
			if(!chd.gameObject.activeSelf)
			{
				Vector3 penPos = pen.transform.position;
				Vector3 chdPos = chd.position;
				// Copying the pen's z makes the distance test 2D. For example, pen (1,1,-5) and
				// child (1.1,1,0) are 0.1 apart, so the child is shown.
				chdPos.z = penPos.z;
				if(Vector3.Distance(penPos, chdPos)<0.2f){
					chd.gameObject.SetActive(true);
				}
			}
		}

	}
	void checkEnd(){
		foreach(Transform g in inkParent)
		{
			if(!g.gameObject.activeSelf)
				return;
		}
		Destroy(this);
	}

	void OnDestroy(){
		foreach(Transform chd in inkParent)
		{
			chd.gameObject.SetActive(true);
		}
	}

	public void UpdateInk(){

	}
}
