using UnityEngine;

public class makeWhenTouchTag : MonoBehaviour {
	//which prefab we will make
	public GameObject xaphongPrefab;
	public GameObject checker;
	public AudioClip soundSlap;
	//PrePos
	private Vector3 PrePos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//on trigger
	void OnTriggerStay2D(Collider2D other)
	{
		// No dust is made while the checker object is inactive.
		if(!checker.activeSelf)
			return;
		if(other.tag == "Dust"){
			// this for make sure we will not make mass of dust
			//in the same position
			if(Vector3.Distance(transform.position,PrePos)>0)
			{
				//make prefab
				GameObject Dust = (GameObject) Instantiate(xaphongPrefab,transform.position,Quaternion.identity);

					if(audio!=null)
					if(!audio.isPlaying)
						audio.Play();

				// Parenting to the touched object makes the dust move and get destroyed with it.
				Dust.transform.parent = other.transform;
				
			}
			//for dust we make, we catch this position
			PrePos = transform.position;
		}
	}

}
