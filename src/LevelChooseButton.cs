using UnityEngine;

public class LevelChooseButton : MonoBehaviour {

	public LevelChooseRunner.LEVEL myLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only records the choice; LevelChooseRunner reads it when its scene starts.
	/// </summary>
	void OnMouseDown(){
		LevelChooseRunner.myLevel = myLevel;
	}
}
