/*
 * Carries the hand and head tattoo sprites between objects through two static fields. A save
 * object stores them on click, and other objects reset them or apply them to their renderers in
 * Start.
 */
using UnityEngine;

public class TattooSelect : MonoBehaviour
{
    public bool getHand = false;
    public bool getHead = false;
    public bool saveSprite = false;
    public bool isReset = false;
    public SpriteRenderer myHandSR = null;
    public SpriteRenderer myHeadSR = null;
    public static Sprite handS = null;
    public static Sprite headS = null;
    // Use this for initialization
    void Start()
    {
        // Runs before the get branches, so an object that both resets and gets ends up with null
        // sprites.
        if (isReset)
        {
            Debug.Log("TATOO RESET");
            handS = null;
            headS = null;
            myHandSR.sprite = handS;
            myHeadSR.sprite = headS;
        }
        if (getHand == true)
        {
            Debug.Log("TATOO GET HAND");
            myHandSR.sprite = handS;
        }
        if (getHead == true)
        {
            Debug.Log("TATOO GET HEAD");
            myHeadSR.sprite = headS;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        if (saveSprite == true)
        {
            Debug.Log("TATOO SAVE");
            if (myHandSR.GetComponent<DrawnFinal>() != null)
            {
                // A DrawnFinal on the renderer's object supplies the sprite through getCover;
                // otherwise the renderer's current sprite is kept.
                handS = myHandSR.GetComponent<DrawnFinal>().getCover();
            }
            else
            {
                handS = myHandSR.GetComponent<SpriteRenderer>().sprite;
            }
            if (myHeadSR.GetComponent<DrawnFinal>() != null)
            {
                headS = myHeadSR.GetComponent<DrawnFinal>().getCover();
            }
            else
            {
                headS = myHeadSR.GetComponent<SpriteRenderer>().sprite;
            }
        }
    }
}
