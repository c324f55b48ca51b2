/*
 * Only holds a tunable shoot force, 200 by default, with no behaviour.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
    public float shootForce = 200.0f;
}
