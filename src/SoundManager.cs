/*
 * Plays named clips from a pool of AudioSources on this GameObject: five are made in Awake, and
 * more are added when the pool runs dry. A clip name maps to at most one playing source in
 * dPlayingSources. Starting a sound moves its source from the available list to the unavailable
 * list, and StopSound moves it back, called directly or, for non-looping sounds, by
 * DelayStopSound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
    /*Audio Stuff*/
    public AudioClip[] tAudioClips;
    private List< AudioSource> lAvailableAudioSources;
    private List< AudioSource> lUnAvailableAudioSources;

    private Dictionary<string, AudioSource> dPlayingSources;
    private Dictionary<string, AudioClip> dAudioClips;
    
    /// <summary>
    /// Scratch field that every method reuses for the current name; clip keys are SoundNames enum
    /// names.
    /// </summary>
    private string sSoundName;
    
    void Awake () {
        InitVariables();
    }
  
    private void InitVariables() {
    	dPlayingSources =  new Dictionary<string, AudioSource>();
    	dAudioClips = new Dictionary<string, AudioClip>();
    	lAvailableAudioSources = new List<AudioSource>();
    	lUnAvailableAudioSources = new List<AudioSource>();
		    	
    	for (int i=0; i<5; i++) {
    		lAvailableAudioSources.Add(gameObject.AddComponent<AudioSource>());
            lAvailableAudioSources[i].playOnAwake = false;
    	}

        /*Initialisation du dictionnaire de clips*/
        foreach (AudioClip clip in tAudioClips) {
    		// Clips are keyed by asset name, so each clip name must match a SoundNames member to
    		// be playable, and two clips with the same name throw ArgumentException.
    		dAudioClips.Add(clip.name, clip);
    	}
    }
    
    public float GetClipLength(SoundManagerDatas.SoundNames _eSoundName) {
    	sSoundName = _eSoundName.ToString();
    	// Returns 0 for a name with no clip, as GetAudioSourceTime does for a sound that is not
    	// playing.
    	if (dAudioClips.ContainsKey(sSoundName)) { 
    			return dAudioClips[sSoundName].length;
    	}
    	return 0;
    }
    
	public float GetAudioSourceTime(SoundManagerDatas.SoundNames _eSoundName) {
    	sSoundName = _eSoundName.ToString();
    	if (dPlayingSources.ContainsKey(sSoundName)) { 
			return dPlayingSources[sSoundName].time;
		}
		return 0;
    }
    
    public void PlaySound(SoundManagerDatas.SoundNames _eSoundName, float _fPitch, float _fVolume, float _fNormalizedTime, bool _bLoop) {
    	sSoundName = _eSoundName.ToString();
    	
    	if (lAvailableAudioSources.Count == 0) {
    		lAvailableAudioSources.Add(gameObject.AddComponent<AudioSource>());
            lAvailableAudioSources[0].playOnAwake = false;
    	}
    	
    	// A sound already in dPlayingSources keeps its source and is restarted on it; otherwise it
    	// claims the first free source.
    	if (!dPlayingSources.ContainsKey(sSoundName) && dAudioClips.ContainsKey(sSoundName)) {
    		dPlayingSources.Add(sSoundName, lAvailableAudioSources[0]);
    	}
    	
    	if (dAudioClips.ContainsKey(sSoundName)) {
					
			dPlayingSources[sSoundName].clip = dAudioClips[sSoundName];
					
			dPlayingSources[sSoundName].pitch = _fPitch;
			dPlayingSources[sSoundName].volume = _fVolume;
			// The start offset is a fraction of the clip: 0.5 on a 4-second clip starts playback
			// at 2 seconds.
			dPlayingSources[sSoundName].time = _fNormalizedTime * dAudioClips[sSoundName].length;
			dPlayingSources[sSoundName].loop = _bLoop;
			
			dPlayingSources[sSoundName].Play();
			
			lAvailableAudioSources.Remove(dPlayingSources[sSoundName]);
            lUnAvailableAudioSources.Add(dPlayingSources[sSoundName]);
            
            if (!_bLoop) {
            	StartCoroutine(DelayStopSound(sSoundName));
            }
    	} else {
   			Debug.LogWarning(_eSoundName + " non present dans le tableu de clips"); 
    	}
    }
    
    private IEnumerator DelayStopSound(string _sSoundName) {
    	// Polls once per frame and ends early if the sound was already released.
    	while (dPlayingSources.ContainsKey(_sSoundName) && dPlayingSources[_sSoundName].isPlaying) {
    		yield return null;
    	}
    	
    	StopSound(_sSoundName);
    }
    
    /// <summary>
    /// Returns the source to the pool without calling Stop, for use once playback has ended.
    /// </summary>
    public void StopSound(string _sSoundName) {
    	sSoundName = _sSoundName;
    	
    	if (dPlayingSources.ContainsKey(sSoundName)) {
    		lAvailableAudioSources.Add(dPlayingSources[sSoundName]);
    		lUnAvailableAudioSources.Remove(dPlayingSources[sSoundName]);
    		dPlayingSources.Remove(sSoundName);
    	}
    }
    
    public void StopSound(SoundManagerDatas.SoundNames _eSoundName) {
    	sSoundName = _eSoundName.ToString();

    	if (dPlayingSources.ContainsKey(sSoundName)) {
    		if (dPlayingSources[sSoundName] != null) {
				dPlayingSources[sSoundName].Stop();
				lAvailableAudioSources.Add(dPlayingSources[sSoundName]);
				lUnAvailableAudioSources.Remove(dPlayingSources[sSoundName]);
				dPlayingSources.Remove(sSoundName);
			}
    	}
    }
}
