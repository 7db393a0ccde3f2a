/*
 * On Start, loads a scene chosen by the static myLevel, which other code may set before this runs;
 * it defaults to SHOULDER.
 */
using UnityEngine;

public class LevelChooseRunner : MonoBehaviour {

	public enum LEVEL{BACK, SHOULDER, HAND};
	public static LEVEL myLevel = LEVEL.SHOULDER;

	void Start () {
		// Every case loads the same scene, Play2.
		switch(myLevel)
		{
		case LEVEL.BACK:
			Application.LoadLevel ("Play2");
			break;
		case LEVEL.SHOULDER:
			Application.LoadLevel ("Play2");
			break;
		case LEVEL.HAND:
			Application.LoadLevel ("Play2");
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
