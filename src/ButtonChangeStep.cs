/*
 * On click, asks the scene's XManager to switch to myStep. XManager applies the step one second
 * later. Then it plays an optional sound and, when HideOnTouch is set, deactivates itself and
 * every object in things2Hide.
 */
using UnityEngine;

public class ButtonChangeStep : MonoBehaviour {

	public XManager.STEP myStep;
	public bool HideOnTouch = true;
	public AudioClip auTouch;
	public GameObject[] things2Hide;

	private XManager XM;
	// Use this for initialization
	void Start () {
		// Start must run before doChangeStep, which uses the XManager found here.
		XM = FindObjectOfType(typeof(XManager)) as XManager;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		doChangeStep ();
	}
	public void doChangeStep()
	{
		XM.changeStep(myStep);
		if(auTouch!=null)
		{
			AudioSource.PlayClipAtPoint(auTouch, Vector3.zero);
		}
		if(HideOnTouch)
		{
			gameObject.SetActive(false);
			foreach(GameObject chd in things2Hide)
			{
				chd.SetActive(false);
			}
		}
	}
}
