/*
 * One second after Trafic is called, camera c replaces m, and Update keeps c aimed at s every
 * frame from then on.
 */
using UnityEngine;
using System.Collections;

public class MoveTraffic : MonoBehaviour {
	public Camera c;
	public Camera m;
	private bool cam;
	public GameObject s ;

	public void Trafic() {
		StartCoroutine(StartTraffic());
	}
	
	IEnumerator StartTraffic() {
		yield return new WaitForSeconds(1);
		cam = true;
		c.gameObject.SetActive (true);
		m.gameObject.SetActive (false);
	}

	void Update(){
		if (cam) {
            c.transform.LookAt(s.transform.position);
		}
	}
}
