/*
 * Sets parked once any collider tagged "park" enters this trigger.
 */
using UnityEngine;

public class Park : MonoBehaviour {

    public bool parked;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("park"))
        {
            parked = true;
        }
    }
}
