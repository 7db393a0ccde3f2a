using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Reads the ids and image addresses from the XML document at address, whose elements are
/// named after the fields; image addresses may be relative to the document.
/// </summary>
public class LoadXmlImage : MonoBehaviour {

	public string address;
	[HideInInspector]
	public Sprite mySprite, mySpriteEnd;
	[HideInInspector]
	public string GooglePlayId, GooglePlayIdEnd;

	void Start () {
		StartCoroutine(Load());
	}

	IEnumerator Load () {
		WWW www = new WWW(address);
		yield return www;
		if(www.error != null)
			yield break;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(www.text);
		XmlElement root = doc.DocumentElement;
		GooglePlayId = root["GooglePlayId"].InnerText;
		GooglePlayIdEnd = root["GooglePlayIdEnd"].InnerText;
		WWW image = new WWW(Beside(root["mySprite"].InnerText));
		yield return image;
		mySprite = MakeSprite(image.texture);
		WWW imageEnd = new WWW(Beside(root["mySpriteEnd"].InnerText));
		yield return imageEnd;
		mySpriteEnd = MakeSprite(imageEnd.texture);
	}

	// An address relative to the document's.
	string Beside (string relative) {
		return new System.Uri(new System.Uri(address), relative).AbsoluteUri;
	}

	Sprite MakeSprite (Texture2D tex) {
		return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f));
	}
}
