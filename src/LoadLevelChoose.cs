using UnityEngine;

public class LoadLevelChoose : MonoBehaviour {

	public int myLevel;
	private int currentLevel;
	// Use this for initialization
	
	// Use this for initialization
	void Start () {
		
		// A missing "Level" key reads as 0, so only buttons with myLevel 0 or less start unlocked.
		currentLevel = PlayerPrefs.GetInt("Level");
		Debug.Log(currentLevel);
		if(myLevel>currentLevel)
		{
			UpdateColor();
			if(collider2D!=null)
				collider2D.enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void UpdateColor(){
		//change color to Gary
		if(GetComponent<SpriteRenderer>()!= null)
		{
			GetComponent<SpriteRenderer>().color = Color.gray;
		}
		// Each child is assumed to have a SpriteRenderer; a child without one throws here.
		foreach(Transform chd in transform)
		{
			chd.GetComponent<SpriteRenderer>().color = Color.gray;
			if(chd.collider2D != null)
				chd.collider2D.enabled = false;
		}
	}
}
