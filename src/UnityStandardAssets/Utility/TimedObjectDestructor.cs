using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// Destroys its own GameObject once m_TimeOut seconds have passed since Awake.
	/// </summary>
	public class TimedObjectDestructor : MonoBehaviour
	{

		// this is a useful component to allow you
		// to destroy an object after a given amount of time
		[SerializeField] private bool m_DetachChildren;
		[SerializeField] private float m_TimeOut = 1.0f;           // The time to wait until the destruction happens.
		

		private void Awake ()
		{
			// destroy the object after a certain time, can also be used for particles that should disappear after a certain time 
			Invoke ("DestroyNow", m_TimeOut);
		}


		private void DestroyNow()
		{
			// Detaching first lets the children outlive the parent, for example particles that
			// should finish playing.
			if(m_DetachChildren) {
				transform.DetachChildren ();
			}
			DestroyObject (gameObject);
		}
    }
}
