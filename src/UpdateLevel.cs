using UnityEngine;

public class UpdateLevel : MonoBehaviour {
	
	public int LevelToUnlock;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Only raises the saved level, never lowers it, so revisiting an earlier unlock keeps later
	/// progress.
	/// </summary>
	void OnMouseDown(){
		int savedLevel = PlayerPrefs.GetInt("Level");
		if(savedLevel<LevelToUnlock)
		{
			PlayerPrefs.SetInt("Level",LevelToUnlock);
			PlayerPrefs.Save();
		}
	}
}
