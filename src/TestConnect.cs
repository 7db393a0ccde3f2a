using UnityEngine;
using System.Collections;

/// <summary>
/// On "LoadAdsApp", which outlives scene loads: Connected turns true once address answers.
/// </summary>
public class TestConnect : MonoBehaviour {

	public string address;
	[HideInInspector]
	public bool Connected;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		StartCoroutine(Check());
	}

	IEnumerator Check () {
		WWW www = new WWW(address);
		yield return www;
		Connected = www.error == null;
	}

	public bool InternetConnect () {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
