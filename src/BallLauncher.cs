/*
 * On start, turns this object to face a fixed point; shootBall only rotates it and applies no
 * force.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour {

	// Use this for initialization

	void Start () {
        shootBall(new Vector3(3.8f, 0.46f, -0.5f));
	}

	// Update is called once per frame
	void Update () {
	
	}

    public  void shootBall(Vector3 target)
    {
        transform.LookAt(target);
    }
}
