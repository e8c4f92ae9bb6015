/*
 * Each physics step eases the object's rotation toward the point where a ray through the mouse
 * cursor meets a horizontal plane through the object, at a rate of speed times the frame time.
 */
using UnityEngine;

public class LockAtMouse : MonoBehaviour
{
	public float speed;
	void FixedUpdate ()
	{
        Plane playerPlane = new Plane(Vector3.up, transform.position);
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float hitdist = 0.0f;

        // When the ray runs parallel to the plane or meets it behind the camera, Raycast returns
        // false and the rotation is left unchanged.
        if (playerPlane.Raycast(ray, out hitdist)) {
            Vector3 targetPoint = ray.GetPoint(hitdist);
            Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
        }
	}
}
