// Plain stand-in for the NGUI menu library: widgets keep their texts, sprites and colours, buttons
// run their onClick list, tweens move their object over time, and UICamera finds the button
// under the pointer. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 768;
}

public class UIPanel : MonoBehaviour
{
    public bool widgetsAreStatic;
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}

/// <summary>Runs onClick on a click only while enabled, active and with its collider enabled.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled && gameObject.activeInHierarchy && collider != null && collider.enabled)
            EventDelegate.Execute(onClick);
    }
}

/// <summary>Selecting it sends OnSelect(bool) to its GameObject.</summary>
public class UIInput : MonoBehaviour
{
    public string value = string.Empty;

    public bool isSelected
    {
        set { gameObject.SendMessage("OnSelect", value); }
    }
}

/// <summary>Lays its active children in a column.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 60f;
    public bool repositionNow;

    public void Reposition()
    {
        int iRow = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trsfChild = transform.GetChild(i);
            if (trsfChild.gameObject.activeSelf)
                trsfChild.localPosition = new Vector3(0f, -cellHeight * iRow++, 0f);
        }
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}

/// <summary>
/// The GUI camera: the screens hang under it in pixels, so the object under the pointer is the
/// active, enabled box collider under it whose rectangle holds the pointer.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject
    {
        get
        {
            Vector3 vPointer = Input.mousePosition - new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            foreach (UICamera scrptCam in FindObjectsOfType(typeof(UICamera)).Cast<UICamera>())
            {
                foreach (BoxCollider box in scrptCam.GetComponentsInChildren<BoxCollider>())
                {
                    Vector3 vCenter = box.transform.TransformPoint(box.center) - scrptCam.transform.position;
                    Vector3 vHalf = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
                    if (box.enabled && Mathf.Abs(vPointer.x - vCenter.x) <= Mathf.Abs(vHalf.x) && Mathf.Abs(vPointer.y - vCenter.y) <= Mathf.Abs(vHalf.y))
                        return box.gameObject;
                }
            }
            return null;
        }
    }
}

public class IgnoreTimeScale : MonoBehaviour
{
    float fLastTime;

    protected virtual void OnEnable()
    {
        fLastTime = Time.realtimeSinceStartup;
    }

    protected float UpdateRealTimeDelta()
    {
        float fDelta = Time.realtimeSinceStartup - fLastTime;
        fLastTime = Time.realtimeSinceStartup;
        return fDelta;
    }
}

/// <summary>Waits for delay, samples its curve over duration, then runs onFinished once and stops.</summary>
public class UITweener : IgnoreTimeScale
{
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public AnimationCurve animationCurve;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float fElapsed;

    public void ResetToBeginning()
    {
        fElapsed = 0f;
        Sample(0f);
    }

    protected virtual void Sample(float _fFactor)
    {
    }

    void Update()
    {
        float fDelta = UpdateRealTimeDelta();
        fElapsed += ignoreTimeScale ? fDelta : Time.deltaTime;
        if (fElapsed < delay)
            return;
        float fFactor = duration <= 0f ? 1f : Mathf.Clamp01((fElapsed - delay) / duration);
        bool bLinear = animationCurve == null || animationCurve.keys.Length == 0;
        Sample(bLinear ? fFactor : animationCurve.Evaluate(fFactor));
        if (fFactor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float _fFactor)
    {
        transform.localPosition = from + (to - from) * _fFactor;
    }
}

/// <summary>A callback, or a target and the name of a method on it.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;

    [NonSerialized]
    Callback callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback _callback)
    {
        callback = _callback;
    }

    public EventDelegate(MonoBehaviour _target, string _sMethodName)
    {
        target = _target;
        methodName = _sMethodName;
    }

    public void Execute()
    {
        if (callback != null)
            callback();
        else if (target != null)
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(target, null);
    }

    public static void Set(List<EventDelegate> _list, Callback _callback)
    {
        _list.Clear();
        _list.Add(new EventDelegate(_callback));
    }

    public static void Execute(List<EventDelegate> _list)
    {
        foreach (EventDelegate del in _list.ToArray())
            del.Execute();
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject _go, bool _bState)
    {
        _go.SetActive(_bState);
    }
}
