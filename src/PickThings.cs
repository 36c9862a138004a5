/*
 * Drives the crane stage: four sliders each turn one joint in the chain from this transform up to
 * its great-grandparent, and trigger contacts pick up and unload snow. Touching a piece tagged
 * droppedSnow1 hides it and shows the carried load cu; touching the dumper's back while cu is
 * shown advances the visible load and frees the pieces again, with count tracking unloads. Three
 * loads, or six on level 9, finish the stage: elsewhere the view hands over to the dumper, while
 * level 9 ends here. A per-level timer and FixedUpdate raise the time-out or level-9 win screens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PickThings : MonoBehaviour {

    public Slider fullFront, halfFront;
    public AudioSource f, successPlay, failPlay,GPMusic;
    public GameObject arrowCR, arrowDP;
    public Slider picker;
    /// <summary>
    /// Set only on level 9, when the crane leaves the dumper after the sixth unload.
    /// </summary>
    public bool success9;
    public Slider rotation;
    public GameObject timerGO;
    public GameObject parentImage;
    public GameObject gameOver;
    public GameObject cu;
    public GameObject snow;
    public GameObject sn1, sn2, sn3, sn4, sn5, sn6;
    public GameObject snowMain, snowTemp1, snowTemp2, snowTemp3, snowTemp4, snowTemp5;
    public GameObject dumpPlace;
    public GameObject gpc,gpd;
    public GameObject snowR;
    public GameObject success;
    public GameObject camCrain;
    public GameObject camDumper;
    public GameObject cri;
    public GameObject dmpr;
    public static int levelnum = 0;
    /// <summary>
    /// Starts at 1 and rises by one per unload; outside level 9, 4 means three loads, which
    /// OnTriggerExit turns to 5 and Update to 6 at the handover. On level 9 it reaches 7 after six
    /// loads.
    /// </summary>
    int count = 1;
    private int timer0 = 1;
    private int timer1 = 1;

    void Awake()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
    }

    void OnTriggerEnter(Collider other)
    {
        // Picking a piece retags the other two of its trio (sn1 to sn3 or sn4 to sn6) to
        // droppedSnow2, so they cannot be picked until the next unload sets droppedSnow1 again.
        if (other.CompareTag("droppedSnow1"))
        {
            if (other.name == "snow1")
            {
                sn2.tag = "droppedSnow2";
                sn3.tag = "droppedSnow2";
            }

            if (other.name == "snow2")
            {
                sn1.tag = "droppedSnow2";
                sn3.tag = "droppedSnow2";
            }

            if (other.name == "snow3")
            {
                sn1.tag = "droppedSnow2";
                sn2.tag = "droppedSnow2";
            }

            if (other.name == "snow4")
            {
                sn5.tag = "droppedSnow2";
                sn6.tag = "droppedSnow2";
            }

            if (other.name == "snow5")
            {
                sn4.tag = "droppedSnow2";
                sn6.tag = "droppedSnow2";
            }

            if (other.name == "snow6")
            {
                sn4.tag = "droppedSnow2";
                sn5.tag = "droppedSnow2";
            }

            other.gameObject.SetActive(false);
            cu.SetActive(true);
        }

        // Unloads only while cu is shown, so each pickup counts once; count 1, 2 and 3 step the
        // load from snowTemp1 to snowTemp2 to snowMain.
        if (other.CompareTag("dumperBack") && UIClass.levelSelected != 9 && cu.activeSelf)
        {
            if (count == 1)
			    snowTemp1.SetActive(true);

		    if (count == 2)
		    {
			    snowTemp1.SetActive(false);
			    snowTemp2.SetActive(true);
		    }

		    if (count == 3)
		    {
			    snowTemp2.SetActive(false);
			    snowMain.SetActive(true);
		    }


		    sn1.tag = "droppedSnow1";
		    sn2.tag = "droppedSnow1";
		    sn3.tag = "droppedSnow1";
		    count++;
		    cu.SetActive(false);
	    }

	    // Level 9 needs six unloads: count 1 to 6 step through snowTemp1 to snowTemp5 and then
	    // snowMain, and all six pieces are freed.
	    if (other.CompareTag("dumperBack") && UIClass.levelSelected == 9 && cu.activeSelf)
	    {
		    if (count == 1)
			    snowTemp1.SetActive(true);

		    if (count == 2)
		    {
			    snowTemp1.SetActive(false);
			    snowTemp2.SetActive(true);
		    }

		    if (count == 3)
		    {
			    snowTemp2.SetActive(false);
			    snowTemp3.SetActive(true);
		    }

		    if (count == 4)
		    {
			    snowTemp3.SetActive(false);
			    snowTemp4.SetActive(true);
		    }

		    if (count == 5)
		    {
			    snowTemp4.SetActive(false);
			    snowTemp5.SetActive(true);
		    }

		    if (count == 6)
		    {
			    snowTemp5.SetActive(false);
			    snowMain.SetActive(true);
		    }

		    sn1.tag = "droppedSnow1";
		    sn2.tag = "droppedSnow1";
		    sn3.tag = "droppedSnow1";
		    sn4.tag = "droppedSnow1";
		    sn5.tag = "droppedSnow1";
		    sn6.tag = "droppedSnow1";
		    count++;
		    cu.SetActive(false);
	    }
    }

    void OnTriggerExit(Collider other)
    {
        // Acts when the dumper's back leaves the trigger: count 4 becomes 5 so Update switches to
        // the dumper, level 9 at count 4 shows snowR for the second half, and count 7 on level 9
        // marks the win.
        if (other.CompareTag("dumperBack"))
        {
            if (count == 4 && UIClass.levelSelected != 9)
                count = 5;

            if (count == 4 && UIClass.levelSelected == 9)
                snowR.SetActive(true);

            if (count == 7 && (UIClass.levelSelected == 9))
            {
                success9 = true;
            }
        }
    }

    void Update()
    {
        if (timer0 == 1)
        {
            timer0 = 0;
            StartCoroutine(timer());
        }

        // arrowCR points at the next target: the snow while nothing is carried, or snowR from
        // count 4 on level 9, and the dumper dmpr while cu is shown.
        if (!cu.activeSelf && UIClass.levelSelected != 9)
        {
            arrowCR.transform.LookAt(snow.transform.position);
        }

        if (!cu.activeSelf && UIClass.levelSelected == 9)
        {
            if (count < 4)
            {
                arrowCR.transform.LookAt(snow.transform.position);
            }
            else if (count >= 4)
            {
                arrowCR.transform.LookAt(snowR.transform.position);
            }
        }

        if (cu.activeSelf)
        {
            arrowCR.transform.LookAt(dmpr.transform.position);
        }

        if (UIClass.levelSelected != 9 && dumpPlace.activeSelf)
	    {
		    arrowDP.transform.LookAt(dumpPlace.transform.position);
	    }

      
        // Slider controls: exactly 0.5 is neutral and turns nothing, while below or above it turns
        // the joint one way or the other at 13 degrees per second about a world axis, about 0.22
        // degrees a frame at 60 fps. Each bound is on a component of the joint's world rotation
        // quaternion and is checked before the step, so a joint can pass it by up to one step.
        if (rotation.value < 0.5)
        {
            // For a pure turn about Y the quaternion y is the sine of half the angle, so 0.7 stops
            // the base near 89 degrees either side.
            if (transform.parent.transform.parent.transform.parent.rotation.y < 0.7)
            {
                transform.parent.transform.parent.transform.parent.Rotate(0, Time.deltaTime * 13, 0, Space.World);
            }
        }
        else if (rotation.value > 0.5)
        {
            if (transform.parent.transform.parent.transform.parent.rotation.y > -0.7)
            {
                transform.parent.transform.parent.transform.parent.Rotate(0, -Time.deltaTime * 13, 0, Space.World);
            }
        }

        ////Spoon
        if (picker.value > 0.5)
        {
            if (transform.rotation.x < -0.05)
            {
                transform.Rotate(Time.deltaTime * 13, 0, 0, Space.World);
            }
        }
        else if (picker.value < 0.5)
        {
            if (transform.rotation.x > -0.5)
            {
                transform.Rotate(-Time.deltaTime * 13, 0, 0, Space.World);
            }
        }


        ////Down
        if (halfFront.value > 0.5)
        {
            if (transform.parent.transform.rotation.x > 0.2)
            {
                transform.parent.transform.Rotate(Time.deltaTime * 13, 0, 0, Space.World);
            }
        }
        else if (halfFront.value < 0.5)
        {
            if (transform.parent.transform.rotation.x < 0.55)
            {
                transform.parent.transform.Rotate(-Time.deltaTime * 13, 0, 0, Space.World);
            }
        }


        ////Up
        if (fullFront.value > 0.5)
        {
            if (transform.parent.transform.parent.transform.rotation.x < -0.05)
            {
                transform.parent.transform.parent.transform.Rotate(Time.deltaTime * 13, 0, 0, Space.World);
            }
        }
        else if (fullFront.value < 0.5)
        {
            if (transform.parent.transform.parent.transform.rotation.x > -0.4)
            {
                transform.parent.transform.parent.transform.Rotate(-Time.deltaTime * 13, 0, 0, Space.World);
            }
        }

        // Runs once, since the increment to 6 ends it: turns the crane, its camera and panel gpc
        // off and the dumper camera, panel gpd, dumpPlace and arrowDP on.
        if (count == 5 && UIClass.levelSelected != 9)
        {
            cri.SetActive(false);
            camCrain.SetActive(false);
            gpc.SetActive(false);
            camDumper.SetActive(true);
            dumpPlace.SetActive(true);
            arrowDP.SetActive(true);
            gpd.SetActive(true);
            count++;
        }
    }

    IEnumerator timer()
    {
        // Same timer as in Dump, but reading PickThings.levelnum, a separate static.
        if (PickThings.levelnum == 1)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 2)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 3)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 4)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 5)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 6)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 7)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 8)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 9)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }

        if (PickThings.levelnum == 10)
        {
            yield return new WaitForSeconds(UIClass.Timing);
            timer1 = timer0;
        }
    }

    void FixedUpdate()
    {
        // Dump.success is static, so once the dumping stage has won this time-out stays off too;
        // level 9 has its own time-out below.
        if (timer1 == 0 && !Dump.success && UIClass.levelSelected != 9)
        {
            timer1 = 1;
            UIClass.timesup = true;
            gpc.SetActive(false);
            gpd.SetActive(false);
            parentImage.SetActive(true);
            gameOver.SetActive(true);
            GPMusic.Stop();
            failPlay.Play();
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);
        }


        if (UIClass.levelSelected == 9)
        {
            // success9 stays set to keep the time-out off; the success panel it shows makes this
            // block run once.
            if (success9 && !success.activeSelf)
            {
                // Advances the saved unlock only when this is the newest unlocked level.
                if (levelnum == PlayerPrefs.GetInt(Constants.Player_Last_Unlock))
                {
                    PlayerPrefs.SetInt(Constants.Player_Last_Unlock, PlayerPrefs.GetInt(Constants.Player_Last_Unlock) + 1);
                    PlayerPrefs.Save();
                }
                f.Stop();
                UIClass.done = true;
                gpc.SetActive(false);
                parentImage.SetActive(true);
                GPMusic.Stop();
                successPlay.Play();
                success.SetActive(true);
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
                MoPubAds.hideBanner(false);
            }

            // Resetting timer1 to 1 makes this fail block run once.
            if (timer1 == 0 && !success9)
            {
                f.Stop();
                timer1 = 1;
                UIClass.timesup = true;
                gpc.SetActive(false);
                parentImage.SetActive(true);
                GPMusic.Stop();
                failPlay.Play();
                gameOver.SetActive(true);
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
                MoPubAds.hideBanner(false);
            }
        }
    }

    /// <summary>
    /// Each reset returns a slider to the neutral 0.5, where Update turns nothing.
    /// </summary>
    public void onValueLeaveR()
    {
        rotation.value = 0.5f;
    }

    public void onValueLeaveP()
    {
        picker.value = 0.5f;
    }

    public void onValueLeaveFF()
    {
        fullFront.value = 0.5f;
    }

    public void onValueLeaveHF()
    {
        halfFront.value = 0.5f;
    }
}
