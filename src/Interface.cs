using UnityEngine;

/// <summary>
/// The game's HUD.
/// </summary>
public class Interface : MonoBehaviour
{
	public static Interface Instance;

	// The damage overlay, shown while a danger zone hurts the spider.
	public GameObject Damager;

	private void Awake()
	{
		Instance = this;
	}
}
