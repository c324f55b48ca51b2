/*
 * Tutorial overlay that repeats the in-game chronometer setup and gauge handling, and adds
 * tutorial mode and step text. When shown, it raises evtMenuAskForActivateTutorialMode(true);
 * OnDisable raises it with false before unsubscribing from the gauge events that OnEnable
 * subscribed. SetStep writes the localized text for a step number, or clears it.
 */
using UnityEngine;

public class GUI_Tutorial : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnBackClicked;

    #endregion

    #region PublicVariables

    public UILabel lblChrono;

    private float fTimer;
    private bool bUpateTimer;


    public UILabel lblText;

    public GameObject goJauge;
    public Transform trsfJaugeCursor;

    private Vector3 vJaugeInitPosition;
	
	public int iStep;
    #endregion

    public void OnBtnHomeClicked()
    {
        if (this.evtBtnBackClicked != null)
        {
            this.evtBtnBackClicked(this);
        }
    }

    protected override void GuiShown()
    {
        base.GuiShown();
		
		// The static event is checked for null because it may have no subscribers.
		if(LANROREX_UIEvents.evtMenuAskForActivateTutorialMode!=null){
			
			LANROREX_UIEvents.evtMenuAskForActivateTutorialMode(true);		
		}
		
		this.iStep=0;
        this.bUpateTimer = false;
        this.fTimer = 0.0f;
        this.lblChrono.text = string.Empty;

        this.vJaugeInitPosition = this.trsfJaugeCursor.localPosition;
    }

    public override void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);

        this.bUpateTimer = true;
        this.goJauge.SetActive(false);
    }

    void OnEnable()
    {
        LANROREX_UIEvents.evtMenuShowJaugeValue += OnShowJaugeValue;
        LANROREX_UIEvents.evtMenuHideJauge += OnHideJauge;
    }

    void OnDisable()
    {
		
		// Tutorial mode is switched off before the gauge handlers are removed, on every disable
		// and not only after a showing.
		if(LANROREX_UIEvents.evtMenuAskForActivateTutorialMode!=null){
			
			LANROREX_UIEvents.evtMenuAskForActivateTutorialMode(false);	
		}
		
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

        // Same linear mapping as the in-game gauge: a value of 0 gives x = 175 and 2 gives 360.
        vCurPos.x = 175.0f + 185.0f * (_fValue / 2.0f);

        this.trsfJaugeCursor.localPosition = vCurPos;
    }

    public void SetStep(int _iStep)
    {
		// Steps below 5 build the keys TUTORIAL_STEP_0 through TUTORIAL_STEP_4, and 5 or more
		// clears the text; this method does not write iStep.
		if(_iStep<5){
        	this.lblText.text = Language.Get("TUTORIAL_STEP_"+_iStep);
		}
		else{
			this.lblText.text=string.Empty;
		}
    }
}
