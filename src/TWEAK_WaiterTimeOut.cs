/*
 * Hides the given GUI_Waiter once _fTimeOut seconds pass, unless StopTimeOut first cancels the
 * wait and removes this component.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_WaiterTimeOut : MonoBehaviour 
{
	private GUI_Waiter scrptWaiter;
	
	public void ActivateTimeOut(GUI_Waiter _scrptWaiter, float _fTimeOut)
	{
		scrptWaiter = _scrptWaiter;
		StartCoroutine(WaitAndHide(_fTimeOut));
	}
	
	public void StopTimeOut()
	{
		StopAllCoroutines();
		Destroy(this);
	}
	
	IEnumerator WaitAndHide(float _fTimeOut)
	{
		yield return new WaitForSeconds(_fTimeOut);
		scrptWaiter.HideGUI();
	}
}
