using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// - Charge tous les sons en mémoire (ils doivent être glissé dans l'éditeur sur ce script)
/// - Permet de charger un son par son nom
/// 
/// - Gère les sons pausables et les stocks
/// - Coupe les sons lorsqu'ils sont terminé
/// 
/// - Gère les conversions
/// </summary>
public class LANROREX_Sound : MonoBehaviour
{

    // List of all sounds in the game (drag'n'droppped)
    public AudioClip[] acSounds;

    // all the audio clips in a dictionary (key = name / Value = audioClip)
    private Dictionary<string, AudioClip> dAudioClips;

    // all pausable sounds ever launched (play button introduced only pausable sounds)
    private List<AdditionnalCollection.Sound> alPausableSound;

    // musics mutable by menu
    private List<AdditionnalCollection.Sound> alMutableMusic;

    // allocation list for optimisation (usefull at every frame update)
    private List<AdditionnalCollection.Sound> alDeletedPausableSound;

    [HideInInspector]
    public float fGlobaleSoundVolume;
    [HideInInspector]
    public float fGlobaleMusicVolume;

    // flag
    private bool AlreadyInit = false;


    // Use this for initialization
    void Awake()
    {
        // init only if really not init
        if (!AlreadyInit)
            Init();
    }

    // initialize all Sounds according to assets in this directory
    void Init()
    {
        AlreadyInit = true;

        // instanciate collections
        dAudioClips = new Dictionary<string, AudioClip>();
        alPausableSound = new List<AdditionnalCollection.Sound>();
        alDeletedPausableSound = new List<AdditionnalCollection.Sound>();
        alMutableMusic = new List<AdditionnalCollection.Sound>();

        // register every clip under its asset name
        int iNbSound = acSounds.Length;
        for (int i = 0; i < iNbSound; i++)
        {
            dAudioClips.Add(acSounds[i].name, acSounds[i]);
        } // endfor

        fGlobaleSoundVolume = PlayerPrefs.GetInt("CfgSound", 1);
        fGlobaleMusicVolume = PlayerPrefs.GetInt("CfgMusic", 1);

    }
    /// <summary>
    /// When a pausable sound has finished, we stop it and remove it from the list.
    /// </summary>
    void Update()
    {
        if (Time.timeScale != 0)
        {
            alDeletedPausableSound.Clear();
            foreach (AdditionnalCollection.Sound s in alPausableSound)
            {
                // delete this sound if stopped
                if (s.asSource != null && !(s.asSource.isPlaying))
                {
                    s.asSource.Stop();
                    alDeletedPausableSound.Add(s);
                }
            }

            // update pausable sound List
            foreach (AdditionnalCollection.Sound s in alDeletedPausableSound)
                alPausableSound.Remove(s);
        } // endif timeScale
    }

    /// <summary>
    /// Removes the sounds without audio source from the sound list.
    /// </summary>
    public void ClearSounds()
    {
        int i = 0;
        while (i < alPausableSound.Count)
        {
            if (alPausableSound[i].asSource == null)
                alPausableSound.RemoveAt(i);
            else
                ++i;
        }
    }


    /// <summary>
    /// Updates the sounds volume if you changed your options about sounds.
    /// </summary>
    public void MuteSoundChanged()
    {
        fGlobaleSoundVolume = PlayerPrefs.GetInt("CfgSound", 1);
        foreach (AdditionnalCollection.Sound s in alPausableSound)
            s.asSource.volume = s.fVolume * fGlobaleSoundVolume;
    }

    /// <summary>
    /// Updates the musics volume if you changed your options about sounds.
    /// </summary>
    public void MuteMusicChanged()
    {
        fGlobaleMusicVolume = PlayerPrefs.GetInt("CfgMusic", 1);
        foreach (AdditionnalCollection.Sound s in alMutableMusic)
            s.asSource.volume = s.fVolume * fGlobaleMusicVolume;
    }

    /// <summary>
    /// Adds the sound at the mutable musics list.
    /// </summary>
    /// <param name="asMusic">As music.</param>
    public void AddMutableMusic(AdditionnalCollection.Sound asMusic)
    {
        alMutableMusic.Add(asMusic);
    }

    /// <summary>
    /// return AudioClip
    /// </summary>
    /// <returns>The sound by name.</returns>
    /// <param name="_sSoundName">S sound name.</param>
    public AudioClip GetSoundByName(string _sSoundName)
    {
        // be sure to have bee init
        if (!AlreadyInit)
            Init();

        AudioClip acResult;

        if (dAudioClips.ContainsKey(_sSoundName))
        {
            acResult = dAudioClips[_sSoundName];
        }
        else
        {
            Debug.LogWarning("SOUND NOT REGISTERED : " + _sSoundName);
            acResult = dAudioClips["_default"];
        }

        return acResult;
    }

    // contains the sound name
    public bool Contains(string _sSoundName)
    {
        return dAudioClips.ContainsKey(_sSoundName);
    }


    /// <summary>
    /// Changes the pitch of all sounds played, used when you enable or disable the slow motion
    /// </summary>
    /// <param name="_fTimeScale">the new time scale.</param>
    public void TimeScaleChange(float _fTimeScale)
    {
        foreach (AdditionnalCollection.Sound s in alPausableSound)
            s.asSource.pitch = _fTimeScale;
    }

    /// <summary>
    /// Adds the sound to the pausable sound List.
    /// </summary>
    /// <param name="_asSound">the sound.</param>
    public void AddSoundToPausable(AdditionnalCollection.Sound _asSound)
    {
        if (!alPausableSound.Contains(_asSound))
            alPausableSound.Add(_asSound);
    }

    /// <summary>
    /// Removes the sound from the pausable sound List, used when you don't want to pause a sound.
    /// </summary>
    /// <param name="_asSound">the sound.</param>
    public void RemoveSoundFromPausable(AdditionnalCollection.Sound _asSound)
    {
        alPausableSound.Remove(_asSound);
    }

    // stop all pausable sounds
    public void StopAllSound()
    {
        foreach (AdditionnalCollection.Sound s in alPausableSound)
            s.asSource.Stop();

        alPausableSound.Clear();
    }

    public void PauseAllSound()
    {
        foreach (AdditionnalCollection.Sound s in alPausableSound)
            s.asSource.Pause();
    }

    public void UnpauseAllSound()
    {
        float fTime;
        foreach (AdditionnalCollection.Sound s in alPausableSound)
        {
            fTime = s.asSource.time;
            s.asSource.Play();
            s.asSource.volume = s.fVolume * fGlobaleSoundVolume;
            s.asSource.time = fTime;
            s.asSource.pitch = s.fPitch;
        }
    }

    public void MuteSound()
    {
        if (fGlobaleSoundVolume == 1f)
            fGlobaleSoundVolume = 0f;
        else
            fGlobaleSoundVolume = 1f;
    }

    public void MuteMusic()
    {
        if (fGlobaleMusicVolume == 1f)
            fGlobaleMusicVolume = 0f;
        else
            fGlobaleMusicVolume = 1f;
    }

    public void DisableSound(bool _bDisabled)
    {
        AudioListener.volume = _bDisabled ? 0 : 1;
    }
}
