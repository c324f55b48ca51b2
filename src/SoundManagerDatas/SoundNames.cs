/*
 * Lists sound identifiers as an enum whose implicit integer values follow declaration order.
 */
using UnityEngine;

//**********************************************************************************************************************************************************************
//__ SOUND MANAGER __//
namespace SoundManagerDatas
{
	//==================================================================================================================================================================
	// ENUM
	public enum SoundNames
	{
		// JAUGE //
		JAUGE_0,
		/// <summary>
		/// JAUGE_0 to JAUGE_12 take the values 0 to 12, so (SoundNames)((int)SoundNames.JAUGE_0 +
		/// 5) is JAUGE_5.
		/// </summary>
		JAUGE_1,
		JAUGE_2,
		JAUGE_3,
		JAUGE_4,
		JAUGE_5,
		JAUGE_6,
		JAUGE_7,
		JAUGE_8,
		JAUGE_9,
		JAUGE_10,
		JAUGE_11,
		JAUGE_12,
		
		
		/// <summary>
		/// Follows the thirteen JAUGE values, so TIRGARDIEN is 13, and any member added above it
		/// shifts every later value.
		/// </summary>
		TIRGARDIEN,
		TIRPROCHEGARDIEN,
		TIROK,
		TIRLEFT,
		TIRRIGHT,
		TIRTOP,
		TIRBOTTOM,
		
		// FOULE //
		FOULECONTENTE,
		FOULEDECUE,
		FOULECALME,
		
		PLAYERSHOOTBALL,
		BALLTOUCHFILET,
		BALLTOUCHPOTEAU,
		BALLSTOPBYGOAL,
	}
}
