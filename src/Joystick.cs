using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Joystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// An empty Start keeps the component's enable checkbox shown in the inspector.
	/// </summary>
	private void Start()
	{
	}
}
