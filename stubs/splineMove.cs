// Stand-in for the path mover SWS.splineMove (Simple Waypoint System), a small working replacement:
// moving, it walks its transform along the waypoints that the scene sets, at speed units a second,
// and at the last one calls pathEnd, which the scene also sets. Not the plug-in's code.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public float speed;
		public Transform[] waypoints;
		public UnityEvent pathEnd = new UnityEvent ();
		private int next;
		private bool moving;

		public void StartMove ()
		{
			next = 0;
			moving = true;
		}

		// Pause (0) waits for Resume.
		public void Pause (float seconds)
		{
			moving = false;
			if (seconds > 0) {
				Invoke ("Resume", seconds);
			}
		}

		public void Resume ()
		{
			moving = true;
		}

		public void Stop ()
		{
			moving = false;
			next = 0;
		}

		public void ChangeSpeed (float value)
		{
			speed = value;
		}

		void Update ()
		{
			if (!moving) {
				return;
			}
			Vector3 d = waypoints [next].position - transform.position;
			float distance = MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z), step = speed * Time.deltaTime;
			if (distance > step) {
				transform.position += d * (step / distance);
				return;
			}
			transform.position = waypoints [next].position;
			if (++next == waypoints.Length) {
				moving = false;
				pathEnd.Invoke ();
			}
		}
	}
}
