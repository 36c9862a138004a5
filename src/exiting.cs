using UnityEngine;

public class exiting : MonoBehaviour {
	
	public GameObject exitlayer;
	public AudioSource click;

    void Awake()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
    }

	void Update () {
		// Escape is also Android's back button. The exit prompt opens with an interstitial, once per
		// press.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			click.Play();
			exitlayer.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
		}
	}
	public void yes()
	{
		click.Play();
		// Has no effect in the editor. On device it closes the app.
		Application.Quit ();
	}
	public void no()
	{
		click.Play();
		exitlayer.SetActive (false);
	}
}
