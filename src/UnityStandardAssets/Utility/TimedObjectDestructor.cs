/*
 * Destroys its own game object m_TimeOut seconds after Awake, optionally detaching its children
 * first so they outlive it.
 */
namespace UnityStandardAssets.Utility
{
	public class TimedObjectDestructor : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField] private float m_TimeOut = 1.0f;
		[UnityEngine.SerializeField] private bool m_DetachChildren = false;

		private void Awake()
		{
			Invoke("DestroyNow", m_TimeOut);
		}

		private void DestroyNow()
		{
			if (m_DetachChildren)
			{
				transform.DetachChildren();
			}
			DestroyObject(gameObject);
		}
	}
}
