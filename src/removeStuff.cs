/*
 * Runs one snow-clearing level. Trigger callbacks count down cleared runway and road pieces,
 * switch the snow effect and targets on and off, and set flags that steer a guide arrow in Update.
 * FixedUpdate turns the piled-snow, parking and timer state into one success or failure outcome
 * per level number. It then starts vehicles, swaps menus, shows ads and saves the next unlocked
 * level. The result flags are static and shared, and Awake clears most of them for each new level.
 * landed and moved are public hooks that hide vehicles and bring in the crane and dumper.
 */
using UnityEngine;
using System.Collections;

public class RemoveStuff : MonoBehaviour
{
		public hoMove Aplane1;
		public hoMove Aplane2;
		public GameObject box1, box2;
		public AudioSource f, successPlay, failPlay, GPMusic;
		public static bool runwayPlane;
		public static bool roadPlane1;
		public static bool roadPlane2;
		public GameObject snowFire,boxtemp;
		public GameObject can1, can2, snowCrain, snowLoader;
		public GameObject piledSnowTra, Snow, piledSnowPlane1, piledSnowPlane2, piledSnowPlane3;
		public hoMove S1, S2, S3;
		public GameObject gp;
		public GameObject arrow;
	    public GameObject menu,loader;
		/// <summary>
		/// These counters are decremented in OnTriggerExit, and reaching zero marks that area as
		/// cleared. countRoads drops only on level 5, countT only on other levels, and countA on
		/// every runway piece.
		/// </summary>
		private int countRoads = 1295;
		private int countT = 679;
		private int countA = 1116;
	    public GameObject gameOver;
		/// <summary>
		/// timer0 = 1 lets Update start the timer coroutine exactly once. timer1 becomes 0 when
		/// that coroutine finishes, and FixedUpdate reads 0 as time up.
		/// </summary>
		int timer0=1;int timer1=1;
	    public hoMove temp;

	/// <summary>
	/// Level 5 time-out flag. FixedUpdate clears it after one use, so its ad is shown once.
	/// </summary>
	public static bool failed1;

		void Awake()
		{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);

		// The result flags are static; a level starts with none of the last level's results.
		success = failed = midsuccess = midsuccessRoad = midfailed = landDone = false;
		}

		/// <summary>
		/// Chooses whether timer() waits at all (only 1 to 10), and is compared with the saved
		/// last-unlocked level on success.
		/// </summary>
		public static int levelnum = 1;
		public static bool success;
		public static bool success5;
		public static bool failed;
		public static bool midsuccess;
		public static bool midsuccessRoad;
		public static bool midfailed;
		public static bool midfailedRoad;

		/// <summary>
		/// The cleaned flags are set when a counter reaches zero. The piled flags are set when the
		/// plow enters target after its area is cleaned.
		/// </summary>
		private bool runwayCleaned;
		private bool roadCleaned;
		private bool tempRunway;
		private bool tempRoad;
		private bool piled1;
		private bool piled2;

		public Park objP;

		public MoveAeroplane pla1, pla2;

		public GameObject car1, car2, car3;

		public MoveTraffic cr;

		public GameObject target, park1, parentImage, levelcompleted2;
	    public GameObject pos, crain, dumper;

	    public static bool landDone;

	    public GameObject target1;
	    private bool arrowToTarget1, arrowToTarget, arrowToPark, arrowToPos;
	// Update is called once per frame

		void Update ()
		{
		if (timer0 == 1) {
						timer0 = 0;
						StartCoroutine (timer ());
				}
		// countRoads reaches 645 after 650 level-5 road pieces (1295 - 645). That is the same
		// moment box1 and box2 are hidden. The else hides the arrow every frame, but the flag
		// checks below can reactivate it in the same frame.
		if (countRoads == 645) {
		    arrow.SetActive (true);
		    arrow.transform.LookAt (pos.transform.position);
		} else {
		    arrow.SetActive (false);
		}

		// These flags are checked in order, so when several are set the last one wins the LookAt.
		// arrowToPark clears arrowToTarget so the arrow stops pointing at target and points at park1.
		if (arrowToTarget) {
		    arrow.SetActive (true);
		    arrow.transform.LookAt (target.transform.position);
		}

        if (arrowToPark) {
            arrow.SetActive (true);   
            arrowToTarget=false;
            arrow.transform.LookAt (park1.transform.position);
        }

        if (arrowToTarget1) {
		    arrow.SetActive (true);
		    arrow.transform.LookAt (target1.transform.position);
		}
        
        if (arrowToPos) {
            arrow.SetActive (true);
            arrow.transform.LookAt(pos.transform.position);
        }
	}

	/// <summary>
	/// For levels 1 to 10 it waits UIClass.Timing seconds, then copies timer0 (already 0) into
	/// timer1 to signal time up. For any other levelnum no branch matches, timer1 stays 1, and no
	/// time-out ever fires.
	/// </summary>
	IEnumerator timer(){
		if (levelnum == 1)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 2)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 3)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 4)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 5)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 6)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 7)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 8)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 9)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
		if (levelnum == 10)
		{
			yield return new WaitForSeconds(UIClass.Timing);
			timer1=timer0;
		}
	}

		void OnTriggerEnter (Collider other)
		{
				// Touching ghass clears all snow-effect flags, both on entry and on exit.
				if (other.CompareTag ("ghass")) {
						roadPlane1 = false;
						roadPlane2 = false;
						snowFire.SetActive (false);
						runwayPlane = false;
						
				}
				// FixedUpdate reacts to piled1/piled2 by swapping in the piled-snow models and
				// showing park1.
				if (other.CompareTag ("target") && roadCleaned) {
						piled1 = true;
				arrowToPark=true;
						
				}
				
				if (other.CompareTag ("target") && runwayCleaned) {
						piled2 = true;
				arrowToPark=true;
						
				}
        // target1 is only activated on the level 8 road path. Reaching it ends that arrow leg and
        // starts pointing at pos.
        if (other.CompareTag ("target1")) {
            boxtemp.SetActive(false);
            target1.SetActive(false);
						piledSnowTra.SetActive (true);
            arrowToTarget1=false;
            arrowToPos=true;

				}
		}
		
		void OnTriggerExit (Collider other)
		{
				if (other.CompareTag ("ghass")) {
						roadPlane2 = false;
						roadPlane1 = false;
						snowFire.SetActive (false);
						runwayPlane = false;
						
				}
				if (other.CompareTag ("PlaneRunway")) {
						
						// The check runs before the decrement, so snowFire turns on even for the
						// piece that brings countA to 0. The zero block below then switches it off
						// again.
						if (countA > 0) {
								runwayPlane = true;
								snowFire.SetActive (true);
						}
						// Hiding the piece stops it from triggering again, so each piece is
						// counted once.
						other.gameObject.SetActive (false);
						countA--;
            // 1115 is the count right after the first runway piece is removed (1116 - 1). That
            // hides the arrow that arrowToPos set earlier.
            if ( countA == 1115 ) {
                arrowToPos=false;
                arrow.SetActive (false);
            }
						
						if (countA == 0) {
								runwayPlane = false;
								snowFire.SetActive (false);
								target.SetActive (true);
								runwayCleaned = true;
					arrowToTarget=true;
						}
				}
				
				if (other.CompareTag ("PlaneRoad")) {
						
						// On levels other than 5 countRoads never changes, so roadPlane2 is set
						// for every road piece there.
						if (countRoads > 0) {
								roadPlane2 = true;
								snowFire.SetActive (true);
								
						}
						if (countT > 0) {
								roadPlane1 = true;
								snowFire.SetActive (true);
						}
						other.gameObject.SetActive (false);
						if (UIClass.levelSelected == 5) {
						countRoads--;
						} else {
								countT--;
						}

            // These checks use == 0, so each fires once. Later pieces drive the counter below
            // zero. Level 8 goes to target1 instead, and level 5 finishes through countRoads.
            if (countT == 0 && UIClass.levelSelected != 5 &&  UIClass.levelSelected != 8 ) {
								snowFire.SetActive (false);
								roadPlane1 = false;
				target.SetActive (true);
								roadCleaned = true;
				arrowToTarget=true;
						}

        if (countT == 0 && UIClass.levelSelected == 8) {
            snowFire.SetActive (false);
            target1.SetActive (true);
            arrowToTarget1=true;
        }

						if (countRoads == 0) {
								roadPlane2 = false;
								snowFire.SetActive (false);
				target.SetActive (true);
								roadCleaned = true;
				arrowToTarget=true;
						}
						if (countRoads == 645) {
								box1.SetActive (false);
								box2.SetActive (false);
								snowFire.SetActive (false);
								roadPlane2 = false;
						}
				}
		}
		/// <summary>
		/// The piled blocks repeat every physics step while their flag stays set. The outcome
		/// branches clear piled1/piled2 when they fire.
		/// </summary>
		void FixedUpdate(){

						if (piled1) {
								piledSnowTra.SetActive (true);
						Snow.SetActive (false);
						target.SetActive(false);
						park1.SetActive(true);
								
						}
						if (piled2) {
								piledSnowPlane1.SetActive (true);
								piledSnowPlane2.SetActive (true);
								piledSnowPlane3.SetActive (true);
						target.SetActive(false);
						park1.SetActive(true);
								Snow.SetActive (false);
						}
				//Levels for an aiport
				if (runwayCleaned && objP.parked && piled2 && UIClass.levelSelected != 6 && UIClass.levelSelected != 8) {
						f.Stop ();
						 
						Aplane2.gameObject.SetActive (false);
						Aplane1.StartMove ();
						piled2 = false;
						pla1.Land ();
						success = true;
						UIClass.done = true;
				} 

        //Mid Course
        if (runwayCleaned && objP.parked && piled2 && UIClass.levelSelected == 6) {
						f.Stop ();
						 
            Aplane2.gameObject.SetActive (false);
            Aplane1.StartMove ();
            piled2 = false;
            pla1.Land ();
            midsuccess = true;
        }

        // Level 8 ends directly with success, the interstitial ad and the banner hidden.
        if (runwayCleaned && objP.parked && piled2 && UIClass.levelSelected == 8) {
            f.Stop ();
            piled2 = false;
            success = true;
            UIClass.done = true;
            UIClass.sucess = true;
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);
        }
				//Levels for a village
				if (roadCleaned && objP.parked && piled1 && UIClass.levelSelected != 5 && UIClass.levelSelected != 7) {
						f.Stop ();
						cr.Trafic ();
						S1.StartMove ();
						S2.StartMove ();
						S3.StartMove ();
						piled1 = false;
						success = true;
						UIClass.done = true;
				} else if (roadCleaned && objP.parked && piled1 && UIClass.levelSelected == 5) {
						f.Stop ();
						piled1 = false;
						success5 = true;
						UIClass.done = true;
				parentImage.SetActive(true);
				} else if (roadCleaned && objP.parked && piled1 && UIClass.levelSelected == 7) {
				f.Stop ();
				cr.Trafic ();
				S1.StartMove ();
				S2.StartMove ();
				S3.StartMove ();
				piled1 = false;
				midsuccessRoad = true;
				}
				// tempRunway and tempRoad hold while the area is not cleared or the plow not
				// parked, so a time-out can fire only until the area's success is triggered.
				if (!runwayCleaned || !objP.parked) {
						tempRunway = true;
				} else {
						tempRunway = false;
				}
				// Runway time-out for levels other than 3, 5, 6 and 8. It resets timer1 to 1
				// before the road check runs, so on a level both checks allow, only this one
				// fires. On a road level the runway is never cleaned, so tempRunway stays true.
				if (timer1==0 && tempRunway && UIClass.levelSelected != 6 && UIClass.levelSelected != 8 && UIClass.levelSelected != 3 && UIClass.levelSelected != 5 ) {
						f.Stop ();
						timer1=1;
						UIClass.timesup = true;
						Aplane1.gameObject.SetActive (false);
						Aplane2.StartMove ();
						pla2.notLand ();
						failed = true;
				}
				
				if (!roadCleaned || !objP.parked) {
						tempRoad = true;
				} else {
						tempRoad = false;
				}
				//End1
				if (timer1==0 && tempRoad && UIClass.levelSelected != 6 && UIClass.levelSelected != 8 && UIClass.levelSelected != 1) {
						f.Stop ();
						timer1=1;
						UIClass.timesup = true;
						gameOver.SetActive (true);
						if (UIClass.levelSelected != 5) {
								temp.StartMove ();
								failed = true;
						}
						else if (UIClass.levelSelected == 5)
							{
						failed1 = true;
							}
				}
				// Mid Course Failed
        if (timer1==0 && tempRunway && UIClass.levelSelected == 8 ) {
            f.Stop ();
            timer1=1;
            UIClass.timesup = true;
            UIClass.failed = true;

            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
            MoPubAds.hideBanner(false);

            failed = true;
        }

        if (timer1==0 && tempRunway && UIClass.levelSelected == 6 ) {
            f.Stop ();
            timer1=1;
            UIClass.timesup = true;
            Aplane1.gameObject.SetActive (false);
            Aplane2.StartMove ();
            pla2.notLand ();
            midfailed = true;
        }
				// This repeats every step while success stays set. The unlock only advances once:
				// with levelnum 3 and saved 3, the saved value becomes 4, and on later steps 3 no
				// longer matches.
				if (success) {
						 
						f.Stop ();
						if (levelnum == PlayerPrefs.GetInt (Constants.Player_Last_Unlock)) {
						PlayerPrefs.SetInt (Constants.Player_Last_Unlock, PlayerPrefs.GetInt (Constants.Player_Last_Unlock) + 1);
								PlayerPrefs.Save ();
						}
						
						gp.SetActive (false);
						menu.SetActive (true);
						loader.SetActive (false);
						park1.SetActive (false);
				}
				// Clearing success5 makes this run once, so timing() starts only once.
				if (success5) {
						 
						f.Stop ();
						if (levelnum == PlayerPrefs.GetInt (Constants.Player_Last_Unlock)) {
						PlayerPrefs.SetInt (Constants.Player_Last_Unlock, PlayerPrefs.GetInt (Constants.Player_Last_Unlock) + 1);
								PlayerPrefs.Save ();
						}
						
						gp.SetActive (false);
						menu.SetActive (true);
						success5 = false;
						park1.SetActive (false);

						StartCoroutine(timing());

				}
				// The mid-course results hide gameplay but leave menu as it is.
				if (midsuccess) {

            gp.SetActive(false);
            f.Stop ();
            loader.SetActive(false);
            park1.SetActive(false);
				}
				if (midsuccessRoad) {
						
						gp.SetActive (false);
						f.Stop ();
						park1.SetActive (false);
				}
				if (failed) {
						
						f.Stop ();
						gp.SetActive (false);
						menu.SetActive (true);
						loader.SetActive (false);
						park1.SetActive (false);
				}
				if (midfailed) {
						
						f.Stop ();
						gp.SetActive (false);
						menu.SetActive (true);
						loader.SetActive (false);
						park1.SetActive (false);
				}
				
                if (failed1)
            {
                failed1 = false;
                gp.SetActive (false);
                menu.SetActive (true);
                f.Stop ();
						MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
        MoPubAds.hideBanner(false);
                loader.SetActive (false);
                park1.SetActive (false);
            }

		}

		/// <summary>
		/// Waits 5 seconds of scaled time, then shows the completion panel and the ad. Setting
		/// timeScale to 0 afterwards freezes gameplay, since the wait is already over.
		/// </summary>
		IEnumerator timing(){
		yield return new WaitForSeconds(5);
		levelcompleted2.SetActive (true);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
        MoPubAds.hideBanner(false);


				Time.timeScale = 0;
				loader.SetActive (false);
		}

		/// <summary>
		/// Hides each plane's c object if active, marks landDone, and swaps can1 and snowLoader for
		/// can2, snowCrain, crain and dumper.
		/// </summary>
		public void landed(){

		if(pla1.c.gameObject.activeSelf){
		pla1.c.gameObject.SetActive(false);
		}
		if(pla2.c.gameObject.activeSelf){
		pla2.c.gameObject.SetActive(false);
		}

				landDone = true;
				boxtemp.SetActive(false);
				can1.SetActive (false);
				can2.SetActive (true);
				snowCrain.SetActive (true);
				snowLoader.SetActive (false);
                crain.SetActive (true);
                dumper.SetActive (true);
	}

		/// <summary>
		/// Same equipment swap as landed, but it hides the three cars instead of the planes' c
		/// objects and leaves boxtemp as it is.
		/// </summary>
		public void moved(){
		if(car1.activeSelf){
		       car1.SetActive(false);
		}
		if(car2.activeSelf){
		        car2.SetActive(false);
		}
		if(car3.activeSelf){
		        car3.SetActive(false);
		}

				landDone = true;
				can1.SetActive (false);
				can2.SetActive (true);
				snowCrain.SetActive (true);
				snowLoader.SetActive (false);
                crain.SetActive (true);
                dumper.SetActive (true);
	}


}
