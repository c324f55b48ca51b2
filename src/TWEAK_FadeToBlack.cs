/*
 * Drives a black UISprite's alpha from a coroutine: it rises from 0 to 1, holds, then falls back
 * to 0 before the object destroys itself. Each public entry point stops any running fade first, so
 * one fade runs at a time. FadeIn leaves the screen black and the object alive.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_FadeToBlack : MonoBehaviour 
{
	public UISprite sprtBlack;
	
	public void Fade(float _fDurationIn, float _fDurationStay, float _fDurationOut)
	{
		StopAllCoroutines();
		StartCoroutine(DoFade(_fDurationIn, _fDurationStay, _fDurationOut, true));
	}
	
	public void FadeIn(float _fDurationIn, float _fDurationStay)
	{
		StopAllCoroutines();
		StartCoroutine(DoFade(_fDurationIn, _fDurationStay, 0f, false));
	}
	
	public void FadeOut(float _fDurationStay, float _fDurationOut)
	{
		StopAllCoroutines();
		StartCoroutine(DoFade(0f, _fDurationStay, _fDurationOut, true));
	}
	
	// alpha rises over _fDurationIn, holds for _fDurationStay, then falls over _fDurationOut and destroys the object if _bOut
	IEnumerator DoFade(float _fDurationIn, float _fDurationStay, float _fDurationOut, bool _bOut)
	{
		float fTimer = 0f;
		// A zero duration skips the loop, so nothing divides by zero and the alpha jumps to 1.
		// With 0.5 s at 60 frames a second, it steps by about 0.033.
		while(fTimer < _fDurationIn)
		{
			sprtBlack.alpha = fTimer / _fDurationIn;
			yield return null;
			fTimer += Time.deltaTime;
		}
		sprtBlack.alpha = 1f;
		
		fTimer = 0f;
		while(fTimer < _fDurationStay)
		{
			yield return null;
			fTimer += Time.deltaTime;
		}
		
		if(_bOut)
		{
			fTimer = 0f;
			while(fTimer < _fDurationOut)
			{
				sprtBlack.alpha = 1f - fTimer / _fDurationOut;
				yield return null;
				fTimer += Time.deltaTime;
			}
			sprtBlack.alpha = 0f;
			
			Destroy(gameObject);
		}
	}
}
