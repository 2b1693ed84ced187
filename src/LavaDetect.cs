/*
 * Calls SpiderMover.Instance.TakeDamage when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class LavaDetect : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			SpiderMover.Instance.TakeDamage();
		}
	}
}
