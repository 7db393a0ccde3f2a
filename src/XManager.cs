/*
 * Holds the game's step state and the scene objects each step switches on or off. Start copies the
 * inspector references into static fields so static code can reach them, so Start must run before
 * setGame. changeStep stores the requested step and copies it into the static currentStep one
 * second later. Each frame, Update then activates or hides the step objects and hints for that
 * step. setGame puts three sprites on the step objects, passes two textures to DrawnFinal
 * components, and rebuilds a trigger BoxCollider2D on step2.
 */
using UnityEngine;

public class XManager : MonoBehaviour {

	public GameObject step0;
	public GameObject step01;
	public GameObject step1;
	public GameObject step2;
	public GameObject sPaper;
	public GameObject XObject;
	public GameObject HintX01;
	public GameObject HintX02;
	public GameObject HintX03;
	public AudioClip soundMachine;

	public static GameObject Sstep0;
	public static GameObject Sstep01;
	public static GameObject Sstep1;
	public static GameObject Sstep2;
	public static GameObject SsPaper;
	public static GameObject SXObject;

	public static GameObject SHintX01;
	public static GameObject SHintX02;
	public static GameObject SHintX03;
	public static AudioClip SSoundMachine;
	
	//STyle
	public enum STEP{NONE, PAPER, PreADD, ADD, DEL};
	/// <summary>
	/// Static, so other scripts read and write it directly, and a direct write takes effect without
	/// changeStep's one-second delay.
	/// </summary>
	public static STEP currentStep = STEP.NONE;

	private STEP nextStep;
	
	// Use this for initialization
	void Start () {
		Sstep0 = step0;
		Sstep01 = step01;//covertext
		Sstep1 = step1;
		Sstep2 = step2;
		SsPaper = sPaper;
		SXObject = XObject;

		SHintX01 = HintX01;
		SHintX02 = HintX02;
		SHintX03 = HintX03;
		SSoundMachine = soundMachine;
	}

	/// START Game
	public void StartGame(){

	}

	/// Change STEP
	public void changeStep(STEP inputStep){
		nextStep = inputStep;	
		// Calling changeStep twice within a second schedules two applies, and both set the last
		// requested step.
		Invoke("applyNextStep",1f);
	}

	void applyNextStep(){
		currentStep = nextStep;
	}

	void Update () {
		// NONE has no case, so objects keep whatever state the previous step left.
		switch(currentStep)
		{
		case STEP.PAPER:
			Sstep0.SetActive(true);
			SsPaper.SetActive(true);
			Sstep2.SetActive(false);
			break;
		case STEP.PreADD:
			Sstep0.SetActive(true);
			if(SHintX01!=null)
				SHintX01.SetActive(true);
			Sstep2.SetActive(false);
			break; 
		case STEP.ADD:
			Sstep0.SetActive(true);
			if(SHintX02!=null)
				SHintX02.SetActive(true);
			Sstep2.SetActive(false);
			break;
		case STEP.DEL:
			Sstep0.SetActive(false);
			if(SHintX03!=null)
				SHintX03.SetActive(true);
			// While in DEL, Sstep1's DrawnFinal is set to delete mode again every frame.
			Sstep1.GetComponent<DrawnFinal>().mode = DrawnFinal.MODE.DEL;
			Sstep1.GetComponent<DrawnFinal>().myXStep = XManager.STEP.DEL;
			Sstep2.SetActive(true);
			break; 
		}
	}
	//set game
	public static void setGame(Sprite S0, Sprite S1, Sprite S2){
		//set 01
		Sstep0.GetComponent<SpriteRenderer>().sprite = S0;
		Sstep01.GetComponent<SpriteRenderer>().sprite = S0;
		Sstep01.GetComponent<DrawnFinal>().setCoverText( S0.texture );
		//set1
		Sstep1.GetComponent<SpriteRenderer>().sprite = S1;
		Sstep1.GetComponent<DrawnFinal>().setCoverText( S1.texture );
		//set2
		Sstep2.GetComponent<SpriteRenderer>().sprite = S2;
		//no collider make collider
		if(Sstep2.collider2D!=null)
		{
			// Destroy is deferred to the end of the frame, so both colliders exist briefly and
			// collider2D may still return the old one; the new one is set through its reference.
			Destroy(Sstep2.collider2D);
		}
		((Collider2D)Sstep2.AddComponent(typeof(BoxCollider2D))).isTrigger = true;
	}
}
