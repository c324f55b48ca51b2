using UnityEngine;
using System.Collections;

/// <summary>
/// this class contains everything needed to have base functionality for the gui.
/// when creating a window for the GUI create it and atach this script to it.
/// </summary>
public class GUI_Base : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    [HideInInspector]
    public LANROREX_BaseMenu scrptMenuParent = null; // script of the menu that owns the gui
    public UITweener[] tTweens = null;// array of all the tweeners on the gui, we diseable them only once if the GUI is hidden transform.localPosition
    public UIPanel scrptPanel = null;// panel script this panel needs to have a panel
    [HideInInspector]
    public GUI_Base scrptPreviousGUI = null;// previous GUI to return to if necessary
    public bool bWidgetAreStatics = false; // check if the widget are static (better performance) standart false

    public AnimationCurve aniCurve;
    public AnimationCurve aniCurveHide;

    protected TWEAK_Sound scrptSoundPlayer;

    #endregion

    #region PRIVATE_VARIABLES

    protected bool bIsAwaken = false;// true when the GUI has been awaken

    protected TweenPosition scrptTween = null;// for gui tween animations
    protected Vector3 vGUIOffSetFOrTween = Vector3.zero;// to offset the gui for tween on the screen
    protected UIRoot scrptRoot; // Script for the uiRoot
    protected GUI_Waiter scrptGUIWaiter = null;// script for the waiter
    protected Camera curCam = null;// current camera connected with the Gui
    protected bool bBlockedButton;// check if the button are blocked because using tween 

    #endregion

    #region UNITY_FUNCTIONS

    /// <summary>
    /// awake only called on gameobject that are active in the scene and that are already instantiated
    /// </summary>
    protected virtual void Awake()
    {
        bIsAwaken = true;
    }
    #endregion

    #region INIT

    /// <summary>
    /// set the specific GUIWaiter for this gui, if not should do a singletom and check the first on the heap
    /// </summary>
    /// <param name='_scrptGUIWaiter'>
    /// _scrptGUIWaiter.
    /// </param>
    public virtual void SetGUIWaiter(GUI_Waiter _scrptGUIWaiter)
    {
        scrptGUIWaiter = _scrptGUIWaiter;
    }

    protected void EventGA(string _sText)
    {
    }

    #endregion

    #region TWEENS
    /// <summary>
    /// updates the tweeners start positions for opening and closing animations
    /// </summary>
    /// <param name='_tTweener'>
    /// _t tweener array contains all tweeners.
    /// </param>
    /// <param name='_vStartPosition'>
    /// _v start position containts the original position of the children gui element.
    /// </param>
    protected void UpdateTweenerStartPosition(UITweener[] _tTweener, Vector3 _vStartPosition)
    {
        foreach (TweenPosition tItem in _tTweener)
        {
            tItem.from.x = _vStartPosition.x;
            tItem.transform.localPosition = tItem.from;
        }
    }

    /// <summary>
    /// updates the tweeners start positions for opening and closing animations.
    /// </summary>
    /// <param name='_tTweener'>
    /// _t tweener contains a specific tweeners.
    /// </param>
    /// <param name='_vStartPosition'>
    /// _v start position containts the original position of the children gui elements.
    /// </param>
    protected void UpdateTweenerStartPosition(TweenPosition _tTweener, Vector3 _vStartPosition)
    {
        _tTweener.from.x = _vStartPosition.x;
        _tTweener.transform.localPosition = _tTweener.from;
    }

    #endregion

    #region WAITER
    /// <summary>
    /// Wait and exclude this gui of buttons that arent blocked ever for helper, fireman
    /// </summary>
    /// <param name='_bWait'>
    /// _true wait animation played otherwhise not played.
    /// </param>
    protected void Wait(bool _bWait)
    {
        if (_bWait)
        {
            scrptGUIWaiter.ShowGUI(this);
        }
        else
        {
            scrptGUIWaiter.HideGUI();
        }
    }

    /// <summary>
    /// Wait and exclude this gui of buttons that can be blocked
    /// </summary>
    /// <param name='_bWait'>
    /// _true wait animation played otherwhise not played.
    /// </param>
    protected void WaitNoButtonsCheck(bool _bWait)
    {
        if (_bWait)
        {
            scrptGUIWaiter.ShowGUI(null);
        }
        else
        {
            scrptGUIWaiter.HideGUI();
        }
    }


    /// <summary>
    /// Wait and exclude this gui of buttons that arent blocked ever for helper, fireman
    /// </summary>
    /// <param name='_bWait'>
    /// _true wait animation played otherwhise not played.
    /// </param>
    /// <param name='_fTimeOut'>
    /// _f time out the Waiter will be hidden after this time is run.
    /// </param>
    protected void Wait(bool _bWait, float _fTimeOut)
    {
        if (_bWait)
        {
            scrptGUIWaiter.ShowGUI(this, _fTimeOut);
        }
        else
        {
            scrptGUIWaiter.HideGUI();
        }
    }

    #endregion

    #region GUIBASE

    /// <summary>
    /// Inits the GUI to fill all required variables to funtion.
    /// </summary>
    /// <param name='_camCamera'>
    /// _cam camera script all Gamecamera contains a script that will be filled per menu.
    /// </param>
    /// <param name='_bIsNotActive'>
    /// _b is not active should be true after initialisation.
    /// </param>
    /// <param name='_iOffSet'>
    /// _i off set should be 0 after initiatialization when all gui are outside the screen with different amounts.
    /// </param>
    /// <param name='_scrptRoot'>
    /// _scrpt root the uiroot script that needs to be a singletom aready instantiated.
    /// </param>
    /// <param name='_scrptMenuParent'>
    /// _scrpt menu parent script of the top menu that conmtains items.
    /// </param>
    public virtual void InitGUI(Camera _camCamera, bool _bIsNotActive, int _iOffSet, UIRoot _scrptRoot, LANROREX_BaseMenu _scrptMenuParent)
    {

        scrptRoot = _scrptRoot;

        float fscale = (float)_scrptRoot.activeHeight / Screen.height;
        vGUIOffSetFOrTween = new Vector3(Screen.width * fscale, 0f, 0f);


        transform.parent = _camCamera.transform;

        transform.localScale = Vector3.one;
        curCam = _camCamera;

        SetCameraForUI(_camCamera);

        if (_bIsNotActive)
        {
            StartCoroutine("DelayedDesactive");
            transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
        }//endif
        else
        {
            transform.localPosition = Vector3.zero;
        }

        scrptMenuParent = _scrptMenuParent;
    }

    public virtual void InitGUI(Camera _camCamera, bool _bIsNotActive, int _iOffSet, UIRoot _scrptRoot, TWEAK_Sound _scrptSoundPlayer, LANROREX_BaseMenu _scrptMenuParent)
    {
        scrptSoundPlayer = _scrptSoundPlayer;

        InitGUI(_camCamera, _bIsNotActive, _iOffSet, _scrptRoot, _scrptMenuParent);
    }

    public void RecomputeOffSet()
    {
        float fscale = (float)scrptRoot.activeHeight / Screen.height;
        vGUIOffSetFOrTween = new Vector3(Screen.width * fscale, 0f, 0);
    }



    #region GUI_Show_And_Hide


    /// <summary>
    /// function called when the GUI is shown.
    /// </summary>
    protected virtual void GuiShown()
    {
        StopCoroutine("DelayedDesactive");
        DisableButtons();
    }

    /// <summary>
    /// function called when the gui is hidden
    /// </summary>
    protected virtual void GuiHidden()
    {

    }

    /// <summary>
    /// Deactivates the gui after a short delay.
    /// </summary>
    /// <returns>
    /// The diseactive.
    /// </returns>
    IEnumerator DelayedDesactive()
    {
        yield return new WaitForSeconds(0.2f);
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Creates the GUI by instantiating it
    /// </summary>
    /// <returns>
    /// The GUI.
    /// </returns>
    /// <param name='_scrptInstantiated'>
    /// _scrpt instantiated indicate if already exists.
    /// </param>
    public GUI_Base CreateGUI(GUI_Base _scrptInstantiated)
    {
        GUI_Base scrptResult;

        // instanciate if not already created
        if (_scrptInstantiated == null)
        {
            scrptResult = ((GameObject)Instantiate(gameObject)).GetComponent<GUI_Base>();
        }
        else
        {
            scrptResult = _scrptInstantiated;
        }

        // common to the two cases
        scrptResult.name = name;

        // return instanciate gui item
        return scrptResult;
    }

    /// <summary>
    /// Sets the camera for UI. it needs to be aplied if using more than one camera
    /// </summary>
    /// <param name='_camCamera'>
    /// _cam camera the current camera.
    /// </param>
    public void SetCameraForUI(Camera _camCamera)
    {
        UIAnchor[] tButtons = gameObject.GetComponentsInChildren<UIAnchor>(true);
        foreach (UIAnchor sButton in tButtons)
        {
            sButton.uiCamera = _camCamera;
        }
    }

    /// <summary>
    /// Deactivates all buttons.
    /// </summary>
    /// <param name='_b'>
    /// _true all buttons on this gui are deactivated.
    /// </param>
    protected void DeActivateAllButtons(bool _b)
    {
        UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
        foreach (UIButton button in buttons)
            NGUITools.SetActive(button.gameObject, _b);
    }

    /// <summary>
    /// Disables all buttons then they diseable the colliders.
    /// </summary>
    public virtual void DisableButtons()
    {
        bBlockedButton = true;
        Collider[] buttons = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider button in buttons)
            button.enabled = false;
    }

    /// <summary>
    /// Enables all buttons that are blocked and disabled.
    /// </summary>
    public virtual void EnableButtons()
    {
        bBlockedButton = false;
        Collider[] buttons = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider button in buttons)
            button.enabled = true;
    }

    /// <summary>
    /// Shows the previous GUI mostly used for screens that can be opened on more than one page
    /// </summary>
    protected void ShowPreviousGUI()
    {
        scrptPreviousGUI.ShowGUI(this);
        HideGUI();
    }



    #endregion

    #region GUI_TWEENS_SHOW_HIDE

    /// <summary>
    /// set a gui offSet on the screen for tween mostly for home page.
    /// </summary>
    public void OffSetGUIForTweenIn()
    {
        RecomputeOffSet();
        transform.localPosition = vGUIOffSetFOrTween;
    }
    /// <summary>
    /// Sets the gui position from left to right on the screen for gui tween 
    /// </summary>
    public void OffSetGUIForTweenInLeft()
    {
        RecomputeOffSet();
        transform.localPosition = -vGUIOffSetFOrTween;
    }
    /// <summary>
    /// Hides the screen using a tween to right side of the screen.
    /// </summary>
    public virtual void HideGUITweenToRight()
    {
        RecomputeOffSet();
        DisableButtons();
        scrptPanel.widgetsAreStatic = true;
        GuiHidden();
        SetupTween(scrptTween, transform.localPosition, vGUIOffSetFOrTween, TweenHideFinished, 0, true);
    }

    /// <summary>
    /// Hides the screen using a tween to right side of the screen with a timew ait on it.
    /// </summary>
    public void HideGUITweenToRight(float _fDelay)
    {
        RecomputeOffSet();
        DisableButtons();
        scrptPanel.widgetsAreStatic = true;
        GuiHidden();
        SetupTween(scrptTween, transform.localPosition, vGUIOffSetFOrTween, TweenHideFinished, _fDelay, true);
    }

    /// <summary>
    /// Hides the screen using a tween to left side of the screen.
    /// </summary>
    public void HideGUITweenToLeft()
    {
        RecomputeOffSet();
        DisableButtons();
        scrptPanel.widgetsAreStatic = true;
        GuiHidden();
        SetupTween(scrptTween, transform.localPosition, -vGUIOffSetFOrTween, TweenHideFinished, 0, true);
    }

    /// <summary>
    /// Hides the screen using a tween to left side of the screen with a timewait on it.
    /// </summary>
    public void HideGUITweenToLeft(float _fDelay)
    {
        RecomputeOffSet();
        DisableButtons();
        scrptPanel.widgetsAreStatic = true;
        GuiHidden();
        SetupTween(scrptTween, transform.localPosition, -vGUIOffSetFOrTween, TweenHideFinished, _fDelay, true);
    }

    /// <summary>
    /// Es the delayed hide GUITween.
    /// </summary>
    IEnumerator DelayedHideGUITween(Vector3 _vDst)
    {
        yield return new WaitForSeconds(0.1f);
        GuiHidden();
        SetupTween(scrptTween, transform.localPosition, _vDst, TweenHideFinished, 0, true);
    }

    /// <summary>
    /// Shows a GUI screen According to the coefficient and the previous screen.
    /// </summary>
    /// <param name='_scrptPreviousGUI'>
    /// _scrpt previous GU the screen that was displayed before.
    /// </param>
    /// <param name='_iOffSet'>
    /// _i off set coefficient.
    /// </param>
    public virtual void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        RecomputeOffSet();
        transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
        NGUITools.SetActive(gameObject, true);
        scrptPreviousGUI = _scrptPreviousGUI;
        GuiShown();

        // initialize panels alpha value
        scrptPanel.widgetsAreStatic = false;
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;

        SetupTween(scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0, false);


        if (scrptSoundPlayer != null)
        {
            scrptSoundPlayer.PlaySoundMenu("WindowTween", 0.1f);
        }
    }

    /// <summary>
    /// Shows a GUI screen According to the coefficient only.
    /// </summary>
    /// <param name='_iOffSet'>
    /// _i off set containing the coefficient.
    /// </param>
    public virtual void ShowGUITween(int _iOffSet)
    {
        RecomputeOffSet();
        transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
        NGUITools.SetActive(gameObject, true);
        GuiShown();

        // initialize panels alpha value
        scrptPanel.widgetsAreStatic = false;
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;

        SetupTween(scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0, false);

        if (scrptSoundPlayer != null)
        {
            scrptSoundPlayer.PlaySoundMenu("WindowTween", 0.1f);
        }
    }

    /// <summary>
    /// Shows the GUI screen with coefficient and a previous screen.
    /// </summary>
    /// <param name='_scrptPreviousGUI'>
    /// _scrpt previous GU containing the script for the previous GUI.
    /// </param>
    /// <param name='_iOffSet'>
    /// _i off set coefficient.
    /// </param>
    /// <param name='_fDelay'>
    /// _f delay timewait for the tween.
    /// </param>
    public virtual void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet, float _fDelay)
    {
        RecomputeOffSet();
        transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
        NGUITools.SetActive(gameObject, true);
        scrptPreviousGUI = _scrptPreviousGUI;
        GuiShown();

        // initialize panels alpha value
        scrptPanel.widgetsAreStatic = false;
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;

        SetupTween(scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, _fDelay, false);

        if (scrptSoundPlayer != null)
        {
            scrptSoundPlayer.PlaySoundMenu("WindowTween", 0.1f);
        }
    }

    /// <summary>
    /// Shows the GUITween by just showing the GUI screen.
    /// </summary>
    /// <param name='_scrptPreviousGUI'>
    /// _scrpt previous GU contains the script for the previous GUI.
    /// </param>
    public virtual void ShowGUITween(GUI_Base _scrptPreviousGUI)
    {
        RecomputeOffSet();
        NGUITools.SetActive(gameObject, true);
        scrptPreviousGUI = _scrptPreviousGUI;
        GuiShown();

        // initialize panels alpha value
        scrptPanel.widgetsAreStatic = false;
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;

        SetupTween(scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0, false);

        if (scrptSoundPlayer != null)
        {
            scrptSoundPlayer.PlaySoundMenu("WindowTween", 0.1f);
        }
    }

    public virtual void SetWidgetStatic(bool _bStatic)
    {
        scrptPanel.widgetsAreStatic = _bStatic;
    }
    /// <summary>
    /// Es the delayed show GUITween.
    /// </summary>
    IEnumerator DelayedShowGUITween()
    {
        yield return new WaitForSeconds(0.1f);
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;
        SetupTween(scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0, false);
    }

    /// <summary>
    /// Setups the tween to create basic animations.
    /// </summary>
    /// <param name='_Tween'>
    /// _ tween script for animation is specified here.
    /// </param>
    /// <param name='_vFrom'>
    /// _v from original position needs to be a vector.
    /// </param>
    /// <param name='_vTo'>
    /// _v to destination position for tween.
    /// </param>
    /// <param name='_onFinished'>
    /// _on finished delegat for tween at the end.
    /// </param>
    /// <param name='_fDelay'>
    /// _f delay  delaye at the tween.
    /// </param>
    void SetupTween(TweenPosition _Tween, Vector3 _vFrom, Vector3 _vTo, EventDelegate.Callback _onFinished, float _fDelay, bool _bHide)
    {
        if (_Tween == null)
        {
            _Tween = gameObject.AddComponent<TweenPosition>();
            scrptTween = _Tween;
        }

        _Tween.delay = _fDelay;
        _Tween.from = _vFrom;
        _Tween.to = _vTo;
        _Tween.duration = 0.75f;
        _Tween.ignoreTimeScale = true;

        if (!_bHide)
        {
            _Tween.animationCurve = aniCurve;
        }
        else
        {
            _Tween.animationCurve = aniCurveHide;
        }
        EventDelegate.Set(_Tween.onFinished, _onFinished);
        _Tween.ResetToBeginning();
        _Tween.enabled = true;
    }

    protected virtual void TweenShownFinished()
    {

    }

    protected virtual void TweenHidenFinished()
    {

    }

    /// <summary>
    /// shows to the makes the GUI visible after a tween to the original position then reacivates all buttons and resets the tweens
    /// </summary>
    void TweenShowFinished()
    {
        EnableButtons();
        foreach (UITweener tButton in tTweens)
        {
            tButton.enabled = true;
            tButton.ResetToBeginning();
        }

        TweenShownFinished();
    }

    /// <summary>
    /// Hides the GUI after a  tween animations is done back to a disableposition so that it shows no longer.
    /// </summary>
    void TweenHideFinished()
    {
        HideGUI();
        TweenHidenFinished();
    }

    #endregion

    #region GUI_JUMP_SHOW_HIDE

    /// <summary>
    /// Shows the GUI using a gui parent and no sending off the parent.
    /// </summary>
    /// <param name="_scrptPreviousGUI">the script of the parent.</param>
    public virtual void ShowGUI(GUI_Base _scrptPreviousGUI)
    {
        scrptPreviousGUI = _scrptPreviousGUI;
        GuiShown();
        scrptPanel.widgetsAreStatic = bWidgetAreStatics;
        transform.localPosition = Vector3.zero;
        NGUITools.SetActive(gameObject, true);
        EnableButtons();
    }

    public virtual void ShowGUI(GUI_Base _scrptPreviousGUI, bool _bPanelStatic)
    {
        scrptPreviousGUI = _scrptPreviousGUI;
        GuiShown();
        scrptPanel.widgetsAreStatic = _bPanelStatic;
        transform.localPosition = Vector3.zero;
        NGUITools.SetActive(gameObject, true);
        EnableButtons();
    }

    /// <summary>
    /// hides the GUI by just deactivating the gameobject containing it
    /// </summary>
    public virtual void HideGUI()
    {
        NGUITools.SetActive(gameObject, false);
        GuiHidden();
    }

    /// <summary>
    /// destroys the GUI and all children
    /// </summary>
    public void DestroyGui()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets previous GUI (mostly for screen after helper magic to return to previous screen)
    /// </summary>
    /// <param name="_scrptPreviousGUI">the script of the parent.</param>
    public void SetPreviousGUI(GUI_Base _scrptPreviousGUI)
    {
        scrptPreviousGUI = _scrptPreviousGUI;
    }

    #endregion
    #endregion

}
