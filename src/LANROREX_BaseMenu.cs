/*
 * Base class for menu scripts that share one GUI root kept alive across scene loads, a reusable
 * fade overlay and a string action callback. CreateUICamera binds camCameraGui and scrptRoot, so
 * it must run before anything reads them. FadeIn and FadeOut create one overlay on first use and
 * then reuse it, while FadeToBlack spawns a separate overlay on every call.
 */
using UnityEngine;


public class LANROREX_BaseMenu : IgnoreTimeScale
{
	public AdditionnalCollection.CallBackMenuActionString   evtActionString;

	public TWEAK_FadeToBlack                                scrptFadeToBlackPrefab;
	public GameObject                                       goRoot;

	protected Camera                                        camCameraGui;

	protected UIRoot                                        scrptRoot;
			
	protected TWEAK_FadeToBlack                             scprtCurFadeToBlack;
	
	/// <summary>
	/// An object already tagged GUIRoot is reused instead of instantiating the goRoot prefab again,
	/// so later menus share the first root. DontDestroyOnLoad keeps that root across scene loads.
	/// The camera lookup needs an object tagged GUICamera to exist.
	/// </summary>
	protected void CreateUICamera()
	{
		GameObject goGuiRoot = GameObject.FindGameObjectWithTag("GUIRoot");

		if(goGuiRoot == null)// İlk Kez Oluşturuluyor
		{
			goRoot = Instantiate(goRoot) as GameObject;
		}
		else // Sadece Referans Aliniyor
		{
			goRoot = goGuiRoot;
		}
		
		DontDestroyOnLoad(goRoot);
		
		camCameraGui = GameObject.FindGameObjectWithTag("GUICamera").camera;
		scrptRoot = goRoot.GetComponent<UIRoot>();
	}
	
	protected void CreateAtlases(UIRoot _scrptRoot)
	{
		_scrptRoot.GetComponent<TWEAK_AtlasSwitcher>().CreateAtlases();
	}
	
	public void FadeOut(float _fDurationStay, float _fDurationOut)
	{
		if(scprtCurFadeToBlack == null)
		{
			scprtCurFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
		}
		
		scprtCurFadeToBlack.FadeOut(_fDurationStay, _fDurationOut);
	}
	
	public void FadeIn(float _fDurationIn, float _fDurationStay)
	{
		if(scprtCurFadeToBlack == null)
		{
			scprtCurFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
		}
		
		scprtCurFadeToBlack.FadeIn(_fDurationIn, _fDurationStay);
	}
	
	/// <summary>
	/// No reference to this overlay is kept, so overlapping calls stack independent overlays, and
	/// FadeIn or FadeOut cannot reach them.
	/// </summary>
	public void FadeToBlack(float _fDurationIn, float _fDurationStay, float _fDurationOut)
	{
		TWEAK_FadeToBlack scrptCurFadeToBlack = Instantiate(scrptFadeToBlackPrefab) as TWEAK_FadeToBlack;
		
		scrptCurFadeToBlack.Fade(_fDurationIn, _fDurationStay, _fDurationOut);
	}
	
	protected void DestroyGUI(GUI_Base scrptGUI)
	{
		if(scrptGUI)
		{
			Destroy(scrptGUI.gameObject);
		}
	}
	
	protected void SendActionString(string _action)
	{
		if(evtActionString != null)
			evtActionString(_action);
	}
}
