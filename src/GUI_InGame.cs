/*
 * In-game overlay with a chronometer and a gauge. The timer starts counting once ShowGUITween
 * runs, and Update rewrites the formatted time every frame even when the timer is stopped. The
 * gauge is driven by static LANROREX_UIEvents events, which are subscribed in OnEnable and
 * unsubscribed in OnDisable so a disabled overlay receives none.
 */
using UnityEngine;

public class GUI_InGame : GUI_Base
{
    #region PublicVariables

    public UILabel lblChrono;

    private float fTimer;
    private bool bUpateTimer;


    public UILabel lblText;

    public GameObject goJauge;
    public Transform trsfJaugeCursor;

    private Vector3 vJaugeInitPosition;
    #endregion

    protected override void GuiShown()
    {
        base.GuiShown();

        this.bUpateTimer = false;
        this.fTimer = 0.0f;
        this.lblChrono.text = string.Empty;

        // The cursor's starting position is captured on each show; OnShowJaugeValue changes only
        // x, so y and z stay as authored.
        this.vJaugeInitPosition = this.trsfJaugeCursor.localPosition;

    }

    public override void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);

        this.bUpateTimer = true;
        this.goJauge.SetActive(false);
    }





    void Update()
    {
        if (this.bUpateTimer)
        {
            this.fTimer += Time.deltaTime;
        }

        this.lblChrono.text = LANROREX_StaticFunctions.SecondsToFormatedString(this.fTimer);

    }



    void OnEnable()
    {
        LANROREX_UIEvents.evtMenuShowJaugeValue += OnShowJaugeValue;
        LANROREX_UIEvents.evtMenuHideJauge += OnHideJauge;
    }

    void OnDisable()
    {
        LANROREX_UIEvents.evtMenuShowJaugeValue -= OnShowJaugeValue;
        LANROREX_UIEvents.evtMenuHideJauge -= OnHideJauge;
    }

    void OnHideJauge()
    {
        this.goJauge.SetActive(false);
    }

    void OnShowJaugeValue(float _fValue)
    {
        this.goJauge.SetActive(true);

        Vector3 vCurPos = this.vJaugeInitPosition;

        // Linear mapping x = 175 + 92.5 × value: 0 gives 175, 1 gives 267.5 and 2 gives 360.
        vCurPos.x = 175.0f + 185.0f * (_fValue / 2.0f);

        this.trsfJaugeCursor.localPosition = vCurPos;
    }
}
