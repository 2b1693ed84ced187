using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Joystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// While false the joystick steers nothing; HelicopterAi turns it off while it has the spider.
	/// </summary>
	public bool Use = true;

	// How far from the centre, in screen points, a finger gives full length.
	public float Radius = 50f;

	// The finger's offset from the centre over the radius, at most length 1.
	public Vector2 Direction;

	/// <summary>
	/// An empty Start keeps the component's enable checkbox shown in the inspector.
	/// </summary>
	private void Start()
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		Direction = (eventData.position - transform.position) / Radius;
		if (Direction.magnitude > 1f)
		{
			Direction = Direction / Direction.magnitude;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Direction = Vector2.zero;
	}
}
