/*
 * Declares no members, so all of its behaviour is inherited from GUI_Base.
 */
using UnityEngine;

public class GUI_Pause : GUI_Base
{
}
