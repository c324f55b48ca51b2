/*
 * Every fInterval seconds, shows the rounded frame rate of that single frame, 1/deltaTime.
 */
using UnityEngine;

public class TWEAK_FPS_Counter : MonoBehaviour 
{
	public float fInterval;
	float fTimer;
	
	
	void Update () 
	{
		fTimer += Time.deltaTime;
		if(fTimer > fInterval)
		{
			fTimer = 0f;
			guiText.text = Mathf.RoundToInt(1/Time.deltaTime)+"";
		}
	}
}
