// Small working replacement of the third-party waypoint mover hoMove: it walks its object along
// the waypoints at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Vector3[] waypoints = new Vector3[0];
	public float speed = 5;
	public bool moving;
	int next;
	Vector3 startPosition;
	Quaternion startRotation;

	void Awake()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void StartMove()
	{
		moving = true;
	}

	/// <summary>Stops where it is; StartMove goes on from there.</summary>
	public void Pause()
	{
		moving = false;
	}

	/// <summary>Stops and goes back to where it started.</summary>
	public void Reset()
	{
		moving = false;
		next = 0;
		transform.position = startPosition;
		transform.rotation = startRotation;
	}

	void Update()
	{
		if (!moving || next >= waypoints.Length) return;
		Vector3 to = waypoints[next] - transform.position;
		float step = speed * Time.deltaTime;
		if (to.magnitude <= step)
		{
			transform.position = waypoints[next];
			next++;
			moving = next < waypoints.Length;
		}
		else
		{
			transform.LookAt(waypoints[next]);
			transform.position += to.normalized * step;
		}
	}
}
