using UnityEngine;

/// <summary>
/// The spider that the player steers with the joystick. Buildings stop it, lava and danger zones
/// hurt it, and the helicopter carries it.
/// </summary>
public class SpiderMover : MonoBehaviour
{
	public static SpiderMover Instance;

	public CameraFollow CameraFollow;

	public Joystick Joy;

	// The point that the camera follows when the helicopter doesn't have it.
	public Transform CameraPoint;

	public bool MoveCan = true;

	// Distance moved each physics step at the joystick's full length.
	public float Speed = 0.05f;

	public int Health = 100;

	private void Awake()
	{
		Instance = this;
	}

	private void FixedUpdate()
	{
		if (MoveCan && Joy.Use)
		{
			// The joystick's x moves it sideways and its y forward, along the ground.
			transform.Translate(new Vector3(Joy.Direction.x, 0f, Joy.Direction.y) * Speed);
		}
	}

	public void TakeDamage()
	{
		Health--;
	}
}
