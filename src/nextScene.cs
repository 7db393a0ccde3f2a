/*
 * Loads a scene after a short animation, either automatically at start or on click; Replay makes
 * the target the scene already loaded. A click raises the sorting order of the object's sprite and
 * its direct children's sprites by 10, then starts LoadLever. LoadLever waits DelayTime and starts
 * pulsing the scale toward 1.2. After one more second it destroys objects tagged par and those in
 * thing2Destroy, then loads the scene through GameManager or Application.
 */
using UnityEngine;
using System.Collections;

public class nextScene : MonoBehaviour {
	
	public string nameLever;
	public AudioClip soundOnClick;
	public bool useLoad;
	public float DelayTime;
	public GameObject[] thing2Destroy;
	public bool Replay;
	public bool autoPlay = true;
	
	// Use this for initialization
	void Start () {
		if(Replay) nameLever =  Application.loadedLevelName;
		// autoPlay only affects Start; clicks load whenever a scene name is set.
		if(!string.IsNullOrEmpty(nameLever) && autoPlay)
		{
			// play sound
			if(soundOnClick != null)
				AudioSource.PlayClipAtPoint(soundOnClick, transform.position);
			StartCoroutine(LoadLever());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown(){
		if(!string.IsNullOrEmpty(nameLever))
		{
			//play sound
			if(soundOnClick != null)
				AudioSource.PlayClipAtPoint(soundOnClick, transform.position);
			
			//add add sort order
			//SelfSprite
			SpriteRenderer spTemp = GetComponent<SpriteRenderer>();
			if(spTemp!=null)
				spTemp.sortingOrder += 10;
			
			//current sr down
			foreach(Transform chd in transform)
			{
				SpriteRenderer sp = chd.GetComponent<SpriteRenderer>();
				if(sp!=null)
				{
					sp.sortingOrder += 10;
				}
			}
			
			StartCoroutine(LoadLever());
		}
		else
		{
			Debug.Log("NO NAME LEVER");
		}
		
	}

	/// <summary>
	/// Lets UI events use the same path as a mouse click, including the sorting change and the
	/// sound.
	/// </summary>
	public void OnClick () {
		Debug.Log("On Click");
		OnMouseDown();
	}

	public void TestClick () {
		Debug.Log("You're test");
	}
	
	
	//Load lever
	IEnumerator LoadLever(){
		yield return new WaitForSeconds(DelayTime);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one*1.2f, "time", 1,
		                                       "looptype",iTween.LoopType.pingPong));
		// The scene loads one second into the ping-pong pulse, which keeps looping until then.
		yield return new WaitForSeconds(1f);
		GameObject[] temp = GameObject.FindGameObjectsWithTag("par");
		foreach(GameObject g in temp){
			Destroy(g);
		}
		
		foreach(GameObject g in thing2Destroy){
			Destroy(g);
		}
		// useLoad picks GameManager.LoadLevel; otherwise Unity's Application.LoadLevel loads the
		// scene directly.
		if(useLoad)
		{
			GameManager.LoadLevel(nameLever);
		}
		else
		{
			Application.LoadLevel (nameLever);
		}
	}
}
