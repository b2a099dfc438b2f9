using System;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : UnityEngine.MonoBehaviour
	{
		// The target we are following
		[UnityEngine.SerializeField] private UnityEngine.Transform target;
		// The distance in the x-z plane to the target
		[UnityEngine.SerializeField] private float distance = 10.0f;
		// the height we want the camera to be above the target
		[UnityEngine.SerializeField] private float height = 5.0f;
		// How much we damp the rotation and the height
		[UnityEngine.SerializeField] private float rotationDamping;
		/// <summary>
		/// Both dampings default to 0; left there, the camera keeps its starting angle or height.
		/// </summary>
		[UnityEngine.SerializeField] private float heightDamping;


		// Use this for initialization
		private void Start() { }


		// Update is called once per frame
		private void LateUpdate()
		{
			// Early out if we don't have a target
			if (!target)
				return;

			// Calculate the current rotation angles
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;

			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;

			// Damp the rotation around the y-axis
			currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*UnityEngine.Time.deltaTime);

			// Damp the height
			currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping*UnityEngine.Time.deltaTime);

			// Convert the angle into a rotation
			UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);

			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			// Only the heading is damped on the x-z plane; the offset follows the target's
			// position at once.
			transform.position -= currentRotation*UnityEngine.Vector3.forward*distance;

			// Set the height of the camera
			transform.position = new UnityEngine.Vector3(transform.position.x, currentHeight, transform.position.z);

			// Always look at the target
			transform.LookAt(target);
		}
	}
}
