/*
 * Forwards collisions on this object to scrptToRelay's GameObject as OnCollisionEnterRelayed.
 */
using UnityEngine;

public class TWEAK_ColliderRelayer : MonoBehaviour 
{
	public MonoBehaviour scrptToRelay;
	
	void OnCollisionEnter(Collision collision)
	{
		scrptToRelay.SendMessage("OnCollisionEnterRelayed", collision);
	}
}
