using UnityEngine;

/// <summary>
/// Keeps the camera behind and above its target, looking at it.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public Transform target;

	public float distance = 3.08f;

	public float height = 0.34f;

	private void LateUpdate()
	{
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target.position);
	}
}
