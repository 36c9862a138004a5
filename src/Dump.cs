/*
 * Runs the unloading stage and its level timer. Each dumpPress plays the dump animation and, 0.8
 * seconds later, moves snow from snowDumper into snowDumping; the third transfer schedules success
 * 2.5 seconds on. FixedUpdate ends the level as lost when the timer started on the first Update
 * runs out before the static success flag is set. It ends it as won once success is set, saving
 * the unlock and showing the completed panel five seconds later.
 */
using System.Collections;
using UnityEngine;

public class Dump : MonoBehaviour {

    public GameObject snoweffect;
    public AudioSource dumpingSound, successPlay, failPlay, GPMusic;
    private Animation ani;
    /// <summary>
    /// Countdowns held as vectors with only x read: vect1 starts at 33.5 and gates each transfer,
    /// and vect2 starts at 22.4, with success triggered once it goes below zero.
    /// </summary>
    private Vector3 vect1, vect2;
    public GameObject snowDumper;
    public GameObject snowDumping;
    /// <summary>
    /// Number of finished wait() runs; the animation and snow effect play only while it is below 3.
    /// </summary>
    int count;
    bool finalSuccess;
    public GameObject dumper;
    public static bool success;
    public GameObject gpc,gpd;
    public GameObject timerGO;
    public GameObject parentImage;
    public GameObject gameOver;
    public GameObject levelcompleted2;
    public static int levelnum = 0;
    /// <summary>
    /// timer0 is 1 until the first Update starts timer(); timer1 turns 0 when the level time runs
    /// out, and FixedUpdate sets it back to 1 so the time-out runs once.
    /// </summary>
    private int timer0 = 1;
    private int timer1 = 1;

    void Awake()
    {
        vect1.Set(33.5f, 33.5f, 33.5f);
        vect2.Set(22.4f, 22.4f, 22.4f);
        ani = transform.GetComponent<Animation>();
        // success is static, so a win in an earlier level must not block this level's time-out.
        success = false;
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
    }
    
    public void dumpPress()
    {
        if(count < 3)
        {
            dumpingSound.Play();
            ani.Play("Dump");
            snoweffect.SetActive(true);
          
        }
        // Started on every press, even after the third, so count and the countdowns keep
        // advancing.
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.8f);

        if (!snowDumping.activeSelf)
        {
            snowDumping.SetActive(true);
        }

        // Trace: presses take vect1 to 22.4, 11.3 and about 0.2, all above 0.1, and vect2 to 11.3,
        // about 0.2 and -10.9, so only the third press starts SuccessScenerio; from the fourth on
        // vect1 is negative and the transfer is skipped.
        vect1 -= new Vector3(11.1f, 11.1f, 11.1f);
        if (vect1.x > 0.1f)
        {
            snowDumper.transform.localScale -= new Vector3(11.1f, 11.1f, 11.1f);
            snowDumper.transform.localPosition -= new Vector3(0f, 0f, 1f);
            snowDumping.transform.localScale += new Vector3(11, 11, 11);

            vect2 -= new Vector3(11.1f, 11.1f, 11.1f);

            if (vect2.x < 0)
                StartCoroutine(SuccessScenerio());

            snoweffect.SetActive(false);
        }
        snowDumping.SetActive(true);
        count++;
    }

    IEnumerator SuccessScenerio()
    {
        yield return new WaitForSeconds(2.5f);
        success = true;
        finalSuccess = true;
    }

    void Update ()
    {
        if(timer0 == 1)
        {
            timer0 = 0;
            StartCoroutine(timer());
        }
    }

    IEnumerator timer()
    {
        // Each branch waits UIClass.Timing seconds and copies timer0, 0 by now, into timer1; a
        // levelnum outside 1 to 10, including the default 0, ends the coroutine with no time-out.
        if (levelnum == 1)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 2)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 3)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 4)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 5)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 6)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 7)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 8)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 9)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (levelnum == 10)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

    }

    void FixedUpdate()
    {
        // Dump.success is set once SuccessScenerio's wait is over; from then on it prevents a late
        // time-out.
        if (timer1 == 0 && !success)
        {
            timer1 = 1;
            UIClass.timesup = true;
            if (UIClass.levelSelected != 10)
            {
                gpc.SetActive(false);
            }
            gpd.SetActive(false);
            parentImage.SetActive(true);
            GPMusic.Stop();
            failPlay.Play();
            gameOver.SetActive(true);
        }

        if (finalSuccess && success)
        {
            // Advances the saved unlock only when this is the newest unlocked level, so replaying
            // an earlier one does not skip ahead.
            if (levelnum == PlayerPrefs.GetInt(Constants.Player_Last_Unlock))
            {
                PlayerPrefs.SetInt(Constants.Player_Last_Unlock, PlayerPrefs.GetInt(Constants.Player_Last_Unlock) + 1);
                PlayerPrefs.Save();
            }

            // Cleared so this block runs a single time.
            finalSuccess = false;
            UIClass.done = true;
            if (UIClass.levelSelected != 10)
            {
                gpc.SetActive(false);
            }
            gpd.SetActive(false);
            parentImage.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);
            StartCoroutine(timing());
        }
    }

    IEnumerator timing()
    {
        yield return new WaitForSeconds(5);
        levelcompleted2.SetActive(true);
        GPMusic.Stop();
        successPlay.Play();
        // Pauses the game; setting it before the wait would stall the WaitForSeconds above, which
        // counts scaled time.
        Time.timeScale = 0;
    }
}
