// Replacement for the vehicle controller (outside code), with the members src/ uses: whether the
// player drives it, and its forward and reverse throttle.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public bool active = true;
	public float accelFwd, accelBack;

	public void CarAccelBack(float amount)
	{
		accelBack = amount;
	}
}
