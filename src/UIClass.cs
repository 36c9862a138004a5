/*
 * Drives menus, level flow, the countdown and pausing in each scene that holds it, sharing state
 * through static fields. selectLevel stores the chosen level, select and startLevel then load the
 * objectives and level scenes, and Start copies the level into other classes and sets Timing and
 * the objective text. Update counts Timing down and polls the static sucess, failed, timesup and
 * done flags, answering each with panels, sounds and interstitials. pauseGame and resumeGame stop
 * and restore Time.timeScale, gameplay audio and the pause panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class UIClass : MonoBehaviour
{

    public AudioSource click;
    public AudioSource successPlay;
    public AudioSource failPlay;
    public AudioSource GPMusic;


    public AudioSource Sloader;
    public AudioSource SDumper;
    public AudioSource SCrain;

    public AudioSource brkM;
    public AudioSource rcM;
    public GameObject canDC;

    public GameObject gpL;
    public GameObject gpC;
    public GameObject gpD;
    public GameObject tgo;

    public GameObject pausemenu;
    Animation ani;
    /// <summary>
    /// Static, so the choice made in the selection scene survives Application.LoadLevel. A value of
    /// 0 means no level is chosen, and select checks for it.
    /// </summary>
    public static int levelSelected = 0;
    public GameObject lockGO, imageGO;
    public GameObject loader, dumper, crain;
    public Text t;
    /// <summary>
    /// Seconds left. Because it is static, a scene whose levelSelected matches no branch in Start
    /// keeps the previous scene's value.
    /// </summary>
    public static float Timing;
    public GameObject gameover, success, time, doneTask;
    public GameObject parent;
    /// <summary>
    /// Update polls these flags and resets each to false once handled, so each raise triggers its
    /// reaction only once.
    /// </summary>
    public static bool sucess, failed, timesup, done;
    public GameObject img;

    public GameObject timerGO;
    private float TimerForMinutes;
    private float TimerForSeconds;
    public Text TimerMinutesText;

    void Awake()
    {
        // Preloads the four interstitials that Start, pauseGame and the end-of-game branches show
        // later. Awake runs before Start, so the start-scene ad is requested before Start shows
        // it.
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        MoPubAds.loadAd(MoPubAds._interstitialOnPause, MoPubAds._locGamePause);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);
        ani = transform.GetComponent<Animation>();
    }

    public void levelMenu()
    {
        click.Play();
        Application.LoadLevel("LevelSelection");
    }


    public void MoreApps()
    {
        click.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    public void RateUS()
    {
        click.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.airport.staff.snow.plow");
    }

    void Start()
    {
        // Only the main menu and objectives scenes create the banner and show the start
        // interstitial. Level selection passes false to hideBanner, and any other scene passes
        // true.
        if (Application.loadedLevelName == "mainMenu" || Application.loadedLevelName == "Objectives")
        {
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
            MoPubAds.hideBanner(false);
            MoPubAds.showAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        }
        else if (Application.loadedLevelName == "LevelSelection")
        {
            MoPubAds.hideBanner(false);
        }
        else
        {
            MoPubAds.hideBanner(true);
        }
       

        AGameUtils.initAnalytics();
        AGameUtils.LogAnalyticEvent("Message");
        // Passes the chosen level to three other classes through their static levelnum before play
        // begins.
        RemoveStuff.levelnum = levelSelected;
        PickThings.levelnum = levelSelected;
        Dump.levelnum = levelSelected;
        if (levelSelected == 1)
        {
            // The extra second makes the first frame read five minutes: 301 minus a frame of about
            // 0.02 s gives floor(300.98/60) = 5 and floor(300.98 % 60) = 0.
            Timing = 301; //for 5 minutes
            // t may be unassigned in a scene, and this check skips the text when it is.
            if (t != null)
                t.text = "Clear the runway from snow and make sure Airplane lands safely.";
        }
        if (levelSelected == 2)
        {
            Timing = 301;
            if (t != null)
                t.text = "Pick the snow which was piled up, through the crane and dump it with the help of dumper.";
        }
        if (levelSelected == 3)
        {
            Timing = 301;
            if (t != null)
                t.text = "Due to snow on the road, cars are stuck.Go and clean the road.";
        }
        if (levelSelected == 4)
        {
            Timing = 301;
            if (t != null)
                t.text = "Pick the snow pile and drop it to the dump area.";
        }
        if (levelSelected == 5)
        {
            Timing = 301;
            if (t != null)
                t.text = "Clear the road from the snow and after that,go to the next road and clear it as well.";
        }
        if (levelSelected == 6)
        {
            Timing = 601; //for 10 minutes
            if (t != null)
                t.text = "Clean the runway from snow and make sure Airplane lands safely , pick the snow which was piled up, through the crane, and dump it with the help of dumper.";
        }
        if (levelSelected == 7)
        {
            Timing = 601;
            if (t != null)
                t.text = "Due to snow on the road,cars are stuck.Go and clear the road,pick the snow pile and drop it to the dump area.";
        }
        if (levelSelected == 8)
        {
            Timing = 601;
            if (t != null)
                t.text = "Clear the road and then go to the runway and clear it as well.";
        }
        if (levelSelected == 9)
        {
            Timing = 601;
            if (t != null)
                t.text = "Pick the pile from road and then from the runway.";

        }
        if (levelSelected == 10)
        {
            // Level 10 gets 151 s, which is two and a half minutes.
            Timing = 151;
            if (t != null)
                t.text = "Dump the pile to the dump area.";
        }

    }

    void Update()
    {
        // Counting stops once Timing is 0.4 or less, so the display freezes instead of going
        // negative. While paused, Time.timeScale is 0, which makes deltaTime 0 and holds the
        // countdown.
        if (Timing > 0.4)
        {
            Timing = Timing - Time.deltaTime;// for timing cal
            TimerForMinutes = Mathf.Floor(Timing / 60);
            TimerForSeconds = Mathf.Floor(Timing % 60);
            // The "0 0" format puts a space between two digits. For Timing 277.5 the minutes are
            // floor(4.625) = 4 and the seconds are floor(37.5) = 37, so the text reads "0 4 : 3
            // 7".
            if (TimerMinutesText != null)
                TimerMinutesText.text = TimerForMinutes.ToString("0 0") + " : " + TimerForSeconds.ToString("0 0");
        }

        // Also clears RemoveStuff.success, opens parent with the success panel and shows the end
        // interstitial. failed does the same with the game-over panel.
        if (sucess) {
            sucess = false;
            RemoveStuff.success = false;
            parent.SetActive(true);
            success.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);
        }

        if ( failed) {
            failed = false;
            RemoveStuff.failed = false;
            parent.SetActive(true);
            gameover.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);
        }


        // timesup and done stop the music, play a sting and hand the panel timing to a coroutine.
        // Clearing the flag in the same frame keeps a second coroutine from starting.
        if (timesup) {
            GPMusic.Stop();
            failPlay.Play();
            timesup = false;
            StartCoroutine(timeUp());
        }


        if (done) {
            GPMusic.Stop();
            successPlay.Play();
            done = false;
            StartCoroutine(doneT());
        }
    }
    
    /// <summary>
    /// Shows the time panel for five seconds of scaled time. Then, in levels 1 and 3, or in level 6
    /// while RemoveStuff.landDone is false, it closes parent after another 0.12 s; other levels
    /// leave parent as it is.
    /// </summary>
    IEnumerator timeUp() {
        time.SetActive(true);
        yield return new WaitForSeconds(5);
        time.SetActive(false);
        if (levelSelected == 1 || levelSelected == 3 || (levelSelected == 6 && !RemoveStuff.landDone))
        {
            yield return new WaitForSeconds(0.12f);
            parent.SetActive(false);
        }

    }

    /// <summary>
    /// Follows the timeUp pattern without the extra delay, and closes parent only in levels 1 and
    /// 3.
    /// </summary>
    IEnumerator doneT()
    {
        doneTask.SetActive(true);
        yield return new WaitForSeconds(5);
        doneTask.SetActive(false);
        if (levelSelected == 1 || levelSelected == 3)
        {
            parent.SetActive(false);
        }
    }

    /// <summary>
    /// Only records the choice; select is what moves on to the next scene.
    /// </summary>
    public void selectLevel(int levelNumber)
    {
        click.Play();
        levelSelected = levelNumber;
    }

    public void back(string LevelName)
    {
        click.Play();
        Application.LoadLevel(LevelName);
    }

    public void select()
    {
        click.Play();
        // With no level picked the click still plays, but nothing loads.
        if (levelSelected != 0)
        {
            Application.LoadLevel("Objectives");
        }
    }

    public void startLevel()
    {
        click.Play();
        // Each branch resets Time.timeScale because a pause leaves it at 0, and the value carries
        // across scene loads. img is shown before the level scene is requested. A levelSelected
        // outside 1 to 10 loads nothing.
        if (levelSelected == 1)
        {
            img.SetActive(true);
            Time.timeScale = 1;
            Application.LoadLevel("level1");
        }
        if (levelSelected == 2)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level2");
        }
        if (levelSelected == 3)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level3");
        }
        if (levelSelected == 4)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level4");
        }
        if (levelSelected == 5)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level5");
        }
        if (levelSelected == 6)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level6");
        }
        if (levelSelected == 7)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level7");
        }
        if (levelSelected == 8)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level8");
        }
        if (levelSelected == 9)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level9");
        }
        if (levelSelected == 10)
        {
            Time.timeScale = 1;
            img.SetActive(true);
            Application.LoadLevel("level10");
        }
    }

    public void mainMenu()
    {
        click.Play();
        // Resets the time scale because this can be reached from the pause menu, where it is 0.
        Time.timeScale = 1;
        Application.LoadLevel("mainMenu");
    }

    public void Restart()
    {
        click.Play();
        Time.timeScale = 1;
        // Reloads the current scene by build index. The statics such as levelSelected keep their
        // values, so Start sets up the same level again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void pauseGame()
    {
        // AudioSource playback does not follow Time.timeScale, so each gameplay source has to be
        // stopped here by hand.
        canDC.SetActive(false);
        click.Play();
        GPMusic.Stop();

        // A vehicle's engine source is stopped only when that vehicle's object is assigned in this
        // scene, and rcM and brkM are stopped in each such branch.
        if (loader != null)
        {
            Sloader.Stop();
            rcM.Stop();
            brkM.Stop();
        }

        if (dumper != null)
        {
            SDumper.Stop();
            rcM.Stop();
            brkM.Stop();
        }

        if (crain != null)
        {
            SCrain.Stop();
            rcM.Stop();
            brkM.Stop();
        }

        parent.SetActive(true);
        pausemenu.SetActive(true);
        MoPubAds.showAd(MoPubAds._interstitialOnPause, MoPubAds._locGamePause);
        MoPubAds.hideBanner(true);
        // This is set last, so the steps above run at normal time. Afterwards the countdown in
        // Update holds because deltaTime becomes 0.
        Time.timeScale = 0;
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        // In levels 6 and 7, canDC comes back only while loader is inactive. In every other level
        // it always comes back.
        if (levelSelected == 6 | levelSelected == 7)
        {
            if (!loader.activeSelf)
            {
                canDC.SetActive(true);
            }
        }
        else
        {
            canDC.SetActive(true);
        }
        click.Play();
        GPMusic.Play();

        // Only the engine sources restart here; rcM and brkM stay stopped until other code plays
        // them.
        if (loader != null)
        {
            Sloader.Play();
        }

        if (dumper != null)
        {
            SDumper.Play();
        }

        if (crain != null)
        {
            SCrain.Play();
        }

        // Closing parent and the pause menu mirrors the two lines that opened them in pauseGame.
        parent.SetActive(false);
        pausemenu.SetActive(false);
    }

    /// <summary>
    /// locked swaps imageGO for lockGO, and ok swaps them back.
    /// </summary>
    public void locked()
    {
        click.Play();
        imageGO.SetActive(false);
        lockGO.SetActive(true);
    }

    public void ok()
    {
        click.Play();
        imageGO.SetActive(true);
        lockGO.SetActive(false);
    }
}
