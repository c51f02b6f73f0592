/*
 * Each LateUpdate moves this object to a point a set distance behind its target along the damped
 * yaw, at a damped height, and then turns it to face the target.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float distance = 10.0f;
		[SerializeField]
        private float height = 5.0f;
        /// <summary>
        /// Both damping values start at 0, which makes the Lerp factor 0, so yaw and height stay
        /// where they are until these are set.
        /// </summary>
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;

        // Use this for initialization
        private void Start() { }

        // Update is called once per frame
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
			// A factor such as heightDamping 2 at deltaTime 0.02 gives 0.04, closing 4% of the
			// remaining gap each frame.
			var wantedHeight = target.position.y + height;
			
            var currentRotationAngle = transform.eulerAngles.y;
			var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
  
            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // With yaw 90 the rotated forward is (1,0,0), so distance 10 places the object 10
            // units along -x from the target.
            transform.position -= currentRotation*Vector3.forward*distance;
 
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
            
			// Always look at the target
			transform.LookAt(target);
        }
    }
}
