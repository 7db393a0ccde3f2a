using UnityEngine;

/// <summary>
/// Counts finished dust patches sharing one checker.
/// </summary>
public class ClearnDustAddIn : MonoBehaviour {
	public int numOfDust=1;
	int doneCount ;
	// Use this for initialization
	void Start () {
		doneCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each call counts one patch; it returns true from the numOfDust-th call on.
	/// </summary>
	public bool canDel(){
		doneCount++;
		if(doneCount<numOfDust){
			return false;
		}
		else return true;
	}
}
