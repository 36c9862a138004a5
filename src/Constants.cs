using UnityEngine;

public class Constants : MonoBehaviour {
	
	public static string Player_Last_Unlock = "Player_Last_Unlock";
	/// <summary>
	/// Reset to false by LevelController.Start when the level selection scene loads, and shared
	/// across scenes as a static.
	/// </summary>
	public static bool levelComplete ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
