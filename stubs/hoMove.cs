// Replacement for the waypoint mover (outside code): StartMove moves its object through the
// waypoints, frame by frame, at speed units a second. At the end of the path it sends its message
// (a method name) to its receiver object, where the scene sets one.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints = new Transform[0];
	public float speed = 10;
	public GameObject receiver;
	public string message;
	bool moving;
	int next;

	public void StartMove()
	{
		moving = true;
		next = 0;
	}

	void Update()
	{
		if (!moving)
			return;
		if (next < waypoints.Length)
		{
			transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
			if (transform.position == waypoints[next].position)
				next++;
		}
		if (next == waypoints.Length)
		{
			moving = false;
			if (receiver != null)
				receiver.SendMessage(message);
		}
	}
}
