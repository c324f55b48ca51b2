/*
 * Any body hitting the goal gets its depth pinned through its BallMove component, which it is
 * expected to carry.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

    void OnCollisionEnter(Collision collision)
    {
        collision.gameObject.GetComponent<BallMove>().SetKeepZ();
    }
}
