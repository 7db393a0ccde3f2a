/*
 * onButtonDownAction puts sprite s on sr2Change, and also on otherSr when changeOtherSP is set.
 * The sound, hiding thing2Hide and spawning effectThing at sr2Change each happen only when that
 * field is assigned.
 */
using UnityEngine;

public class ChangeSprite : MonoBehaviour {

	public SpriteRenderer sr2Change;
	public Sprite s;
	public AudioClip soundOnClick;
	public bool changeOtherSP;
	public SpriteRenderer otherSr;
	public GameObject thing2Hide;
	public GameObject effectThing;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void onButtonDownAction(){
		sr2Change.sprite = s;
		if(soundOnClick!=null)
		{
			AudioSource.PlayClipAtPoint(soundOnClick, Vector3.zero);
		}
		// otherSr must be assigned whenever changeOtherSP is true.
		if(changeOtherSP)
			otherSr.sprite = s;
		if(thing2Hide!=null)
		{
			thing2Hide.SetActive(false);
		}
		if(effectThing!=null)
		{
			Instantiate(effectThing, sr2Change.transform.position, Quaternion.identity);
		}
	}
}
