/*
 * Clears the shared SpiderMover.Instance.MoveCan flag when a collider tagged Build enters this
 * trigger.
 */
using UnityEngine;

public class WallDetector : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Build")
        {
            SpiderMover.Instance.MoveCan = false;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Build")
        {
        }
    }
}
