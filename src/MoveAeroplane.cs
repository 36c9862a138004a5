/*
 * Land or notLand switches from camera m to camera c, and Update then keeps c aimed at this object
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class MoveAeroplane : MonoBehaviour {
	public Camera c;
	public Camera m;
	private bool cam;

	public void Land() {
		StartCoroutine(landing());
	}

	IEnumerator landing() {

		c.gameObject.SetActive (true);
		cam = true;
		m.gameObject.SetActive (false);
		yield return new WaitForSeconds(0);
	}

	void Update(){
		if (cam) {
			c.transform.LookAt(transform.position);
		}
	}

	public void notLand() {
		StartCoroutine(notlanding());
	}
	
	/// <summary>
	/// Unlike landing, this raises cam only after the yield, so c starts tracking a frame later.
	/// </summary>
	IEnumerator notlanding() {
		c.gameObject.SetActive (true);
		yield return new WaitForSeconds(0);
		cam = true;
		m.gameObject.SetActive (false);
	}
}
