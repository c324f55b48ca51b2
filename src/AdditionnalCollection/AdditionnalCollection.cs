/*
 * Declares shared types for menus, audio and atlases: a callback delegate taking one string, a
 * sound setting editable in the inspector, and two enums whose members take implicit values from
 * zero in declaration order.
 */
using UnityEngine;

namespace AdditionnalCollection
{
	//==================================================================================================================================================================
	// DELEGUATE
	public delegate void CallBackMenuActionString	( string _sValue );
	
	//==================================================================================================================================================================
	// Add Sound
	[System.Serializable]
	public struct Sound
	{
    	/// <summary>
    	/// Serializable, so Unity can show and store these three fields in the inspector wherever a
    	/// Sound field appears.
    	/// </summary>
    	public AudioSource asSource;
		public float fVolume;
		public float fPitch;
		
	}
	//==================================================================================================================================================================
	public enum eMenuType
	{
		/// <summary>
		/// Values run 0 to 9 in this order, so inserting or reordering members changes any stored
		/// integer.
		/// </summary>
		MenuHome,
		MenuDifficulty,
		MenuFacebookConnect,
		MenuTraining,
		MenuStartRace,
		MenuRanking,
		MenuInGame,
		MenuPause,
		MenuEndRaceTraining,
		MenuEndRace,
	}
	//==================================================================================================================================================================
	/// <summary>
	/// [eAtlasType] type atlas for manage multi language.
	/// </summary>
	public enum eAtlasType
	{
	    AtlasTexture,
	    AtlasFont,
	    AtlasFont2,
	}
}
