/*
 * Spawns a helicopter offset from the spider, flies it to the spider, hoists the spider on a line
 * and carries it off. FixedUpdate handles the approach and the lift, and Invoke chains
 * LineToPlayer, End and Off, which hand back the camera, joystick and physics and then deactivate
 * the helicopter.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelicopterAi : MonoBehaviour
{
	public LineRenderer LineR;

	private bool MoveForNext;

	private bool Line;

	private void OnEnable()
	{
		Transform player = SpiderMover.Instance.transform;
		// Starts 100 units off on both x and z, at the fixed height 185 that the LookAt in
		// FixedUpdate also aims at.
		transform.position = new Vector3(player.position.x + 100f, 185f, player.position.z + 100f);
		SpiderMover.Instance.CameraFollow.target = transform;
		SpiderMover.Instance.CameraFollow.distance = 10f;
		SpiderMover.Instance.CameraFollow.height = 5f;
		SpiderMover.Instance.Joy.Use = false;
	}

	private void FixedUpdate()
	{
		Transform player = SpiderMover.Instance.transform;
		Vector3 ownX = new Vector3(transform.position.x, 0f, 0f);
		Vector3 playerX = new Vector3(player.position.x, 0f, 0f);

		// Only the x coordinates are compared, so coming within 1 on x starts the pickup whatever
		// the gap on z.
		if (Vector3.Distance(ownX, playerX) > 1f && !Line)
		{
			transform.Translate(Vector3.forward * 0.2f);
			transform.LookAt(new Vector3(player.position.x, 185f, player.position.z));
		}
		else
		{
			LineR.SetPositions(new Vector3[] { transform.position, player.position });
			transform.position += new Vector3(0f, 0.1f, 0f);
			player.position += new Vector3(0f, 0.06f, 0f);

			// Line limits this setup to the first step, and parenting makes the spider follow the
			// helicopter's later moves.
			if (!Line)
			{
				player.GetComponent<Rigidbody>().isKinematic = true;
				player.SetParent(transform);
				Invoke("LineToPlayer", 1f);
				Line = true;
			}
		}

		if (MoveForNext)
		{
			transform.Translate(Vector3.forward * 0.4f);
		}
	}

	public void LineToPlayer()
	{
		MoveForNext = true;
		SpiderMover.Instance.CameraFollow.target = SpiderMover.Instance.CameraPoint;
		Invoke("End", 1.2f);
	}

	public void End()
	{
		Transform player = SpiderMover.Instance.transform;
		LineR.SetPositions(new Vector3[] { Vector3.zero, Vector3.zero });
		player.SetParent(transform.parent);
		Line = false;
		MoveForNext = false;
		// The pickup is over: no more steps, so the player still under it is not taken again.
		enabled = false;
		player.GetComponent<Rigidbody>().isKinematic = false;
		SpiderMover.Instance.Joy.Use = true;
		SpiderMover.Instance.CameraFollow.distance = 3.08f;
		SpiderMover.Instance.CameraFollow.height = 0.34f;
		Invoke("Off", 2f);
	}

	public void Off()
	{
		gameObject.SetActive(false);
		// Turning the component back on while the object is inactive lets OnEnable run again on
		// its next activation.
		enabled = true;
	}
}
