/*
 * Unlocks the first N children of Level, where N is the saved unlock count and defaults to 1. Each
 * unlocked child has its first child deactivated and gains a BoxCollider.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	int UnlockedLevel;
	public GameObject Level;
	
	void Start () 
	{
        Constants.levelComplete = false;
		if (!PlayerPrefs.HasKey (Constants.Player_Last_Unlock)) {
			PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 1);
		}
		UnlockedLevel = PlayerPrefs.GetInt (Constants.Player_Last_Unlock);
		// With a stored count of 3, children 0, 1 and 2 are unlocked and any later child is left
		// as it is.
		for (int i = 0; i < Level.transform.GetChildCount(); i++) {
			if(i < UnlockedLevel){
			Level.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
			Level.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
			}
		}
	}
	
}
