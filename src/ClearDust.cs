/*
 * Eraseable sprite that, once its clear or fill completes, reports to a checker object, may spawn
 * an effect and slide the checker away, and then hides itself.
 */
using UnityEngine;

public class ClearDust : CanEraseable {
	public GameObject
		checker,
		winEffect;
	public AudioClip WinSound ;
	private bool isDone;
	public bool DelCheckerWhenEnd ;


	public override bool Check_bool(){
		return true;
	}
	/// <summary>
	/// Re-seeds the stroke start for whichever modes were already enabled in the Inspector.
	/// </summary>
	public override void Before_Drawn(){
		if (canClear) {
			setCanClear (true);
		}
		if (canFill) {
			setCanFill (true);
		}
	}
	
	public override void Finish_Fill(){
		Debug.Log ("Finish Fill");
		if (canFill) {
			EndStep();
		}
	}
	public override void Finish_Clear(){
		Debug.Log ("Finish Clear"+gameObject.name);
		if (canClear) {
			EndStep();	
		}
	}
	/// <summary>
	/// isDone lets it run to the end only once. OnShow is still called on every attempt, and
	/// ClearnDustAddIn counts the calls and returns early until its count is reached.
	/// </summary>
	void EndStep(){
		if (isDone)
			return;
		checkClearnDoneNNext cleared = checker.GetComponent<checkClearnDoneNNext> ();
		if(cleared!=null){
			cleared.OnShow ();
		}
		ClearnDustAddIn addin = checker.GetComponent<ClearnDustAddIn> ();
		if (addin != null && !addin.canDel ()) {
			return;		
		}
		isDone = true;
		if(winEffect!=null)
		Instantiate (winEffect, transform.position, Quaternion.identity);
		if (transform.parent != null && transform.parent.collider2D != null)
			transform.parent.collider2D.enabled = false;
		if (DelCheckerWhenEnd) {
			if(WinSound!=null)
			AudioSource.PlayClipAtPoint(WinSound, transform.position);
			iTween.MoveTo (checker, iTween.Hash("position", Vector3.left * 5, "time", 1,"oncomplete", "onEnd","oncompletetarget", gameObject,"delay",1));

		}


	}
	/// <summary>
	/// In clear mode the object is also hidden and this component destroyed.
	/// </summary>
	void onEnd(){
		checker.SetActive (false);
		if (canClear) {
			gameObject.SetActive (false);
			Destroy(this);

		}

	}

	public bool checkDone(){
		return isDone;
	}
	void OnDestroy(){
			Debug.Log("Im DIE");
		}
}
