/*
 * Handles the dumper's trigger contacts: a "target" collider stops the vehicle with
 * CarAccelBack(0), clears its active flag, hides the reverse hint and arrow, shows the dump button
 * and switches from cameraDUMp to camera1. "reverse" and "reverseDone" colliders show and hide the
 * hint, and Update keeps the arrow aimed at dumpPlace.
 */
using UnityEngine;

public class Dumping : MonoBehaviour {

	public GameObject dumpButton;
    public GameObject arrow;
    public VehicleControl dumper;
    public GameObject dumpPlace;
    public GameObject camera1, cameraDUMp;
    public GameObject textReverse;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("target"))
        {
            dumper.CarAccelBack(0);
            textReverse.SetActive(false);
            arrow.SetActive(false);
            dumper.active = false;
            dumpButton.SetActive(true);
            camera1.SetActive(true);
            cameraDUMp.SetActive(false);
        }

        if (other.CompareTag("reverse"))
        {
            textReverse.SetActive(true);
        }

        if (other.CompareTag("reverseDone"))
        {
            textReverse.SetActive(false);
        }
    }

    void Update()
    {
        arrow.transform.LookAt(dumpPlace.transform.position);
    }
}
