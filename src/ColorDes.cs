/*
 * Static helpers that treat two colours as equal when their RGB distance is small, ignoring alpha.
 */
using UnityEngine;

public class ColorDes : MonoBehaviour {
	public Color a, b;
	// Use this for initialization
	void Start () {
		Compare (a, b);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static bool Compare(Color x, Color y){

		// Example: (1,0,0) against (0.95,0.05,0) differs by about 0.071, which is under 0.1, so
		// the result is true.
		Color nu = x-y ;

		Vector3 vec = new Vector3(nu.r , nu.g , nu.b);
		if( vec.magnitude<.1f){
			return true;
		}
		return false;
	}
	public static bool CompareValue(Color x, Color y,float v){
		
		Color nu = x-y ;
		
		Vector3 vec = new Vector3(nu.r , nu.g , nu.b);
		if( vec.magnitude<v){
			return true;
		}
		return false;
	}
}
