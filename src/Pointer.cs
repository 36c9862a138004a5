using UnityEngine;

/// <summary>
/// Holds an arrow reference but does nothing with it per frame.
/// </summary>
public class Pointer : MonoBehaviour {
public GameObject arrow;

	// Update is called once per frame
	void Update () {
	}
}
