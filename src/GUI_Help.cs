/*
 * Help screen that loops a timed slideshow. OnEnable shows the first text, hides the rest and the
 * three zone objects, and starts the Step coroutine, which advances through four texts every
 * timeStep seconds while lighting the left, right and brake zones in turn, then restarts itself.
 * OnDisable stops it by name. The back button and the Escape key both go through BtnBackClicked,
 * which logs through EventGA and raises evtBtnBackClicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUI_Help : GUI_Base
{
	#region PublicEvents
	public event ButtonHandler evtBtnBackClicked;
	#endregion
	
	protected override void GuiShown() {
		base.GuiShown();
		this.EventGA("GUIShown");
    }
    
	
	public void BtnBackClicked() 
	{
		this.EventGA("ButtonBack");
		
		if(this.evtBtnBackClicked != null)
		{
			this.evtBtnBackClicked(this);
		}
	}
	
	private void Update() 
	{
		// Escape is ignored while the inherited bBlockedButton is set; otherwise it takes the same
		// path as the back button.
		if (!(this.bBlockedButton) &&
            Input.GetKeyDown(KeyCode.Escape))
		{
			this.BtnBackClicked();
		}
	
	}
	
	public GameObject leftZone;
	public GameObject rightZone;
	public GameObject brakeZone;
    /// <summary>
    /// Must hold at least four entries, because Step indexes texts 0 through 3.
    /// </summary>
    public GameObject[] texts;
    public float timeStep = 3.0f;

    void OnEnable() {
        this.texts[0].SetActive(true);
        for (int i = 1; i < this.texts.Length; i++)
        {
            this.texts[i].SetActive(false);
        }
        this.leftZone.SetActive(false);
        this.rightZone.SetActive(false);
        this.brakeZone.SetActive(false);
        // Started by name so OnDisable can stop it with StopCoroutine("Step").
        StartCoroutine("Step");
    }

    IEnumerator Step()
    {
        int current = 0;
        this.texts[0].SetActive(true);
        yield return new WaitForSeconds(this.timeStep);
        current++;
        this.texts[current - 1].SetActive(false);
        this.texts[current].SetActive(true);
        this.leftZone.SetActive(true);
        yield return new WaitForSeconds(this.timeStep);
        current++;
        this.texts[current - 1].SetActive(false);
        this.texts[current].SetActive(true);
        this.leftZone.SetActive(false);
        this.rightZone.SetActive(true);
        yield return new WaitForSeconds(this.timeStep);
        current++;
        this.texts[current - 1].SetActive(false);
        this.texts[current].SetActive(true);
        this.rightZone.SetActive(false);
        this.brakeZone.SetActive(true);
        yield return new WaitForSeconds(this.timeStep);
        this.brakeZone.SetActive(false);
        this.texts[current].SetActive(false);
        // Each pass restarts itself rather than looping, so one full cycle takes 4 × timeStep,
        // which is 12 s with the default of 3.
        StartCoroutine("Step");
    }

    void OnDisable()
    {
        StopCoroutine("Step");
    }
}
