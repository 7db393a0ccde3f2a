using UnityEngine;

public class TattoosChoose : MonoBehaviour {

	public GameObject thing2Hide;
	public Sprite sDrawn;
	public Sprite sDone;
	[HideInInspector]
	public Sprite sBefore;
	// Use this for initialization
	private XManager XM;
	void Start () {
		XM = FindObjectOfType(typeof(XManager)) as XManager;
		sBefore = sDrawn;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The step changes after one second, while the sprites are set immediately.
	/// </summary>
	public void doAction(){
		thing2Hide.SetActive(false);
		XM.changeStep(XManager.STEP.PAPER);
		// The sprite before the tattoo and the drawn sprite are both sDrawn, as set in Start.
		XManager.setGame(sBefore, sDrawn, sDone);
	}
}
