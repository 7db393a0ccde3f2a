/*
 * Menu tab button that highlights itself and swaps which panel is visible inside a shared
 * container. A click enlarges this button, resets its siblings, plays an optional sound and moves
 * an optional effect onto it. If its panel is hidden, the container either appears at once or
 * slides out, swaps panels in NextStep and slides back. On an end screen, the first click can also
 * hide the banner and open two extra menus.
 */
using UnityEngine;

public class ShowUpMenuButton : MonoBehaviour
{
    public GameObject myPanel;
    public GameObject myEffect;
    public AudioClip buttonSound;
    private Vector3 startPos;
    private Vector3 hidePos;
    public GameObject menu1;
    public GameObject menu2;
    public bool isEnd = false;
    private TestConnect Connect;
    private bool showEndOnce = true;

    // Use this for initialization
    void Start()
    {
        startPos = myPanel.transform.parent.position;
        // Off-screen spot for the slide, 10 units to the right of the container's starting
        // position; for example (0,0,0) becomes (10,0,0).
        hidePos = startPos + new Vector3(10, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        if( isEnd && showEndOnce) {
            // Cleared before the connection check, so this block runs on the first click only,
            // even when there is no connection.
            showEndOnce = false;
            Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
            if(Connect.Connected)
            {
                MyAdsManager.HideBanner();
                GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner = false;
                menu1.SetActive(true);
                menu2.SetActive(true);
            }
        }

        foreach( Transform child in transform.parent) {
            child.localScale = Vector3.one;
        }
        if (buttonSound != null) {
            AudioSource.PlayClipAtPoint(buttonSound, Vector3.zero);
        }
        transform.localScale = 1.1f * Vector3.one;
        if(myEffect != null)
        {
            myEffect.SetActive(true);
            myEffect.transform.parent = transform;
            myEffect.transform.localPosition = Vector3.zero;
        }
        if(!myPanel.activeSelf)
        {
            if (!myPanel.transform.parent.gameObject.activeSelf)
            {
                myPanel.transform.parent.gameObject.SetActive(true);
                foreach (Transform child in myPanel.transform.parent)
                {
                    child.gameObject.SetActive(false);
                }
                myPanel.SetActive(true);
            }
            else
            {
                iTween.MoveTo(myPanel.transform.parent.gameObject, hidePos, 0.5f);
                // Waits as long as the 0.5 s slide, so the panel swap happens while the container
                // is off-screen.
                Invoke("NextStep", 0.5f);
            }
        }
    }

    private void NextStep()
    {
        foreach (Transform child in myPanel.transform.parent)
        {
            child.gameObject.SetActive(false);
        }
        myPanel.SetActive(true);
        iTween.MoveTo(myPanel.transform.parent.gameObject, startPos, 0.5f);
    }
}
