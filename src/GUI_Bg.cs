using UnityEngine;

/// <summary>
/// class that gets the script of a background this class is on all maain gameobject
/// </summary>
public class GUI_Bg : GUI_Base
{

}
