/*
 * On a Player-tagged trigger entry, shows the interface's Damager, then after one second fires
 * OnGo and hides it again.
 */
using UnityEngine;
using UnityEngine.Events;

public class ZonesDetector : MonoBehaviour {

    public UnityEvent OnGo;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            // Integer Random.Range excludes 5, so t>0 holds four times in five.
            int t = Random.Range(0, 5);
            if (t>0)
            {
                Interface.Instance.Damager.SetActive(true);
                Invoke("Go", 1.0f);
            }
        }
    }

    public void Go()
    {
        OnGo.Invoke();
        Interface.Instance.Damager.SetActive(false);
    }
}
