// Plain stand-in for the Unity engine (namespace UnityEngine): camera projection, audio timing,
// renderers, GUI text, animation and animation curves. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                // This takes the first object tagged MainCamera and its Camera, whether or not
                // that camera is enabled; Unity's Camera.main gives the first enabled camera with
                // that tag.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float TanHalf
        {
            get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
        }

        float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Ray ScreenPointToRay(Vector3 _vScreen)
        {
            float fX = (2f * _vScreen.x / Screen.width - 1f) * TanHalf * Aspect;
            float fY = (2f * _vScreen.y / Screen.height - 1f) * TanHalf;
            // This ray starts at the camera's position, while Unity's ScreenPointToRay starts it
            // on the near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(fX, fY, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 _vWorld)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (_vWorld - transform.position);
            if (Mathf.Abs(v.z) < 1e-6f)
                return new Vector3(0, 0, 0);
            return new Vector3((v.x / (v.z * TanHalf * Aspect) + 1f) / 2f * Screen.width, (v.y / (v.z * TanHalf) + 1f) / 2f * Screen.height, v.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip: a length and no sound data.</summary>
        public static AudioClip Create(string _sName, int _iLengthSamples, int _iChannels, int _iFrequency, bool _bStream)
        {
            return new AudioClip { name = _sName, length = (float)_iLengthSamples / _iFrequency };
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>While playing, time advances by deltaTime × pitch, wraps when looping, and stops at the clip's end otherwise.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        public void Play()
        {
            if (clip != null)
                isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        /// <summary>A blank clip played once over the source: nothing to time.</summary>
        public void PlayOneShot(AudioClip _clip, float _fVolumeScale)
        {
        }

        internal void Advance(float _dt)
        {
            if (!isPlaying || clip == null)
                return;
            time += _dt * pitch;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0)
                    time %= clip.length;
                else
                    Stop();
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name;
        public int layer;
        public float weight;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> dStates = new Dictionary<string, AnimationState>();

        public AnimationState this[string _sName]
        {
            get
            {
                AnimationState state;
                // An unknown name gets a new state here, whereas Unity's indexer returns null for
                // a name with no clip.
                if (!dStates.TryGetValue(_sName, out state))
                    dStates[_sName] = state = new AnimationState { name = _sName };
                return state;
            }
        }

        public bool Play(string _sName)
        {
            // This always returns true, since the indexer never gives null; Unity's Play returns
            // false when the animation cannot be played.
            return this[_sName] != null;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it plays, for the start to show.</summary>
        public string currentState { get; private set; }

        public void Play(string _sStateName, int _iLayer, float _fNormalizedTime)
        {
            // Only the state name is kept here, and nothing is played or blended as Unity's
            // Animator would do.
            currentState = _sStateName;
        }

        public void StopPlayback()
        {
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float _fTime, float _fValue)
        {
            time = _fTime;
            value = _fValue;
        }
    }

    /// <summary>Linear between its keys; linear from 0 to 1 when it has none.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve(params Keyframe[] _tKeys)
        {
            keys = _tKeys;
        }

        public float Evaluate(float _fTime)
        {
            if (keys.Length == 0)
                return _fTime;
            Keyframe[] tSorted = keys.OrderBy(k => k.time).ToArray();
            if (_fTime <= tSorted[0].time)
                return tSorted[0].value;
            for (int i = 1; i < tSorted.Length; i++)
            {
                if (_fTime <= tSorted[i].time)
                {
                    Keyframe a = tSorted[i - 1], b = tSorted[i];
                    // Values are blended in a straight line between the two keys; Unity's curve
                    // interpolates with the keys' tangents, so eased curves come out differently.
                    return Mathf.Lerp(a.value, b.value, (_fTime - a.time) / (b.time - a.time));
                }
            }
            return tSorted[tSorted.Length - 1].value;
        }
    }
}
