/*
 * Plays a sound, looked up by name in scrptSound, once on this object's AudioSource.
 */
using UnityEngine;

public class TWEAK_Sound : MonoBehaviour 
{
	public LANROREX_Sound scrptSound;
	
	public void PlaySoundMenu(string _sSoundName, float _fVolume)
	{
		audio.PlayOneShot(scrptSound.GetSoundByName(_sSoundName), _fVolume);
	}
}
