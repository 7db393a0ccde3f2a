/*
 * Toggles a slide-in panel from a menu button. Start hides the select effect and showPanel, and
 * records the panel's local position and a hide position 5 units below it. A press moves the
 * select effect just under the button, shows it and plays a sound. If the panel is visible, it
 * slides or jumps down and change runs after 0.5 s; otherwise it is shown and change runs at once.
 * change shows showPanel's children tagged Button, hides the rest, then shows myGUI2Show and
 * slides the panel back up.
 */
using UnityEngine;


public class MainGUI : MonoBehaviour {
	// current using
	public GameObject myGUI2Show;
	public GameObject showPanel;
	public GameObject mySelectEffect;
	public AudioClip soundButton;
	//subject
	private iTween.EaseType easetype = iTween.EaseType.easeOutCirc;
	Vector3 hidePos;
	Vector3 startPos;
	
	// Use this for initialization
	
	void Awake(){
		
	}
	
	void Start () {
		//display off
		if(mySelectEffect != null)
		{
			mySelectEffect.SetActive(false);
		}
		
		if(showPanel!=null)
		{
			showPanel.SetActive(false);
		}
		// showPanel must be assigned, since it is read here whatever the check above found.
		startPos = showPanel.transform.localPosition;
		// E.g. a panel at local (0, 2, 0) hides at (0, -3, 0).
		hidePos = startPos - new Vector3(0f, 5f, 0f);
		Debug.Log("Rady");
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void onButtonDownListener(){
		if(mySelectEffect != null)
		{
			mySelectEffect.transform.position = transform.position - new Vector3(0f, 0.1f,0f);
		}

		if(soundButton!=null)
		{
			AudioSource.PlayClipAtPoint(soundButton, Vector3.zero);
		}
		if(mySelectEffect != null)
		{
			mySelectEffect.SetActive(true);
		}

		if(myGUI2Show!=null){
			iTween.Stop(myGUI2Show.transform.parent.gameObject);
		}
		
		if(showPanel != null)
		{
			// The panel's active state decides which branch runs: visible means slide down first,
			// hidden means show and fill at once.
			if(showPanel.activeSelf)
			{
				// Snaps to the shown position first, so the slide down always starts from the same
				// place.
				showPanel.transform.localPosition = startPos;
				if(myGUI2Show!=null)
				{
					iTween.MoveTo(showPanel.gameObject, iTween.Hash("position",hidePos, "time",0.5f,
					                                                "oncomplete", "change", "easetype", easetype,
					                                                "islocal",true));
				}
				else
				{
					showPanel.transform.localPosition = hidePos;
				}
				// The delay equals the 0.5 s slide time, so children are swapped once the panel
				// has reached the hidden position.
				Invoke("change", 0.5f); 
			}
				
			else
			{
				showPanel.SetActive(true);
				if(myGUI2Show!=null)
				{
					myGUI2Show.transform.parent.localPosition = hidePos;
				}
				change();
			}
		}
	}
	void change(){
		foreach(Transform chd in showPanel.transform)
		{
			if(chd.tag == "Button")
				chd.gameObject.SetActive(true);
			else
			{
				chd.gameObject.SetActive(false);
			}
		}
		
		if(myGUI2Show!=null)
		{
			myGUI2Show.SetActive(true);
			iTween.MoveTo(showPanel.gameObject, iTween.Hash("position",startPos, "time",0.5f, "easetype", easetype,
			                                                "islocal",true));
		}
	}
	
}
