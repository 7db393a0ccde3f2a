/*
 * Shows a downloaded promotional image taken from the LoadXmlImage component on the LoadAdsApp
 * object, and opens its store page. isFirst selects the first pair of sprite and id fields;
 * otherwise the End pair is used.
 */
using UnityEngine;

public class XmlImage : MonoBehaviour {
	public SpriteRenderer myXmlImage;
	public bool isFirst;

	private TestConnect Testconnect;
	private LoadXmlImage loadXmlImage;

	void Awake()
	{
		if (isFirst) {

			loadXmlImage = GameObject.Find ("LoadAdsApp").GetComponent<LoadXmlImage>();
			Testconnect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect>();

			// Hidden when either connection check fails; the sprite branch below still runs
			// whenever Connected is true.
			if (!Testconnect.InternetConnect () || !Testconnect.Connected) {
				gameObject.SetActive (false);
			}
				
			if (Testconnect.Connected) {
				// Hidden unless both a sprite and a non-empty id exist.
				if (loadXmlImage.mySprite == null || loadXmlImage.GooglePlayId == string.Empty || loadXmlImage.GooglePlayId == null) {
					gameObject.SetActive (false);
				} else {
					myXmlImage.sprite = loadXmlImage.mySprite;
        		}
			}
		} else {
			loadXmlImage = GameObject.Find ("LoadAdsApp").GetComponent<LoadXmlImage>();
			Testconnect = GameObject.Find ("LoadAdsApp").GetComponent<TestConnect>();
			if (!Testconnect.InternetConnect () || !Testconnect.Connected) {
				gameObject.SetActive (false);
			}

			if (Testconnect.Connected) {
				if (loadXmlImage.mySpriteEnd == null || loadXmlImage.GooglePlayIdEnd == string.Empty || loadXmlImage.GooglePlayIdEnd == null) {
					gameObject.SetActive (false);
				} else {
					myXmlImage.sprite = loadXmlImage.mySpriteEnd;
				}
			}
		}
	}
	void gotoLink()
	{
		if (isFirst) {
			// Goto google play or any opener
			if (loadXmlImage.mySprite != null && loadXmlImage.GooglePlayId != string.Empty && loadXmlImage.GooglePlayId != null) {
				// Destroy takes effect at the end of the frame, so the store page on the next line
				// still opens.
				Destroy (this.gameObject);
				// The id is appended to a store details URI.
				Application.OpenURL ("market://details?id=" + loadXmlImage.GooglePlayId);
			}
		} else {
			// Goto google play or any opener
			if (loadXmlImage.mySpriteEnd != null && loadXmlImage.GooglePlayIdEnd != string.Empty && loadXmlImage.GooglePlayIdEnd != null) {
				Destroy (this.gameObject);
				Application.OpenURL ("market://details?id=" + loadXmlImage.GooglePlayIdEnd);
			}
		}
	}
	void DestroyXmlImage()
	{
		Destroy (this.gameObject);
	}

	// Use this for initialization	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
