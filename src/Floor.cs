/*
 * Only holds a gravity force value; Start does nothing.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

    public float fGravityForce;

	// Use this for initialization
	void Start () {
	
	}
}
