using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Contains all the static function.
/// </summary>
public class LANROREX_StaticFunctions : MonoBehaviour
{

    const float DEFAULT_DPI = 160f;
    static bool bIsDeviceMobile = false;
    static bool bMobileAlreadyComputed = false;

    /// <summary>
    /// Get the screen's Dots per Inch.
    /// </summary>
    /// <returns>the DPI.</returns>
    public static float GetDPI()
    {
        return Screen.dpi == 0f ? DEFAULT_DPI : Screen.dpi;
    }


    static string tmpFormat;

    /// <summary>
    /// Convert time in second to returns it as "mm'ss''ms"
    /// </summary>
    /// <returns>the formated string.</returns>
    /// <param name="_fTimeInSeconds">the number of second.</param>
    public static string SecondsToFormatedString(float _fTimeInSeconds)
    {
        tmpFormat = string.Empty;
        float mFloat = _fTimeInSeconds / 60;
        int m = Mathf.FloorToInt(mFloat);

        float sFloat = _fTimeInSeconds - (m * 60);
        int s = Mathf.FloorToInt(sFloat);

        float csFloat = (_fTimeInSeconds - (m * 60) - s) * 100;
        int cs = (int)csFloat;

        if (m <= 9) tmpFormat = "0";
        tmpFormat += "{0}'";
        if (s <= 9) tmpFormat += "0";
        tmpFormat += "{1}\"";
        if (cs <= 9) tmpFormat += "0";
        tmpFormat += "{2}";

        return string.Format(tmpFormat, m, s, cs);
    }

    /// <summary>
    /// Gets the image name for the specified rank.
    /// </summary>
    /// <returns>The image name for rank.</returns>
    /// <param name="_iRank">rank.</param>
    public static string GetImageNameForRank(int _iRank)
    {
        if (_iRank >= 3)
            return "picto_rank4";
        return "picto_rank" + (_iRank + 1);
    }

    /// <summary>
    /// Gets the rank exposant for the specified rank.
    /// </summary>
    /// <returns>The exposant for rank.</returns>
    /// <param name="_iRank">rank.</param>
    public static string GetExposantForRank(int _iRank)
    {
        switch (_iRank)
        {
            case 0:
                return Language.Get("ST");
            case 1:
                return Language.Get("ND");
            case 2:
                return Language.Get("RD");
            default:
                return Language.Get("TH");
        }
    }



    /// <summary>
    /// Gets the min value in an array of float.
    /// </summary>
    /// <returns>the min value of the array.</returns>
    /// <param name="_lList">_l list.</param>
    public static float GetMinValueInList(List<float> _lList)
    {
        float fResult = _lList[0];
        foreach (float fCurValue in _lList)
        {
            if (fCurValue < fResult)
                fResult = fCurValue;
        }
        return fResult;
    }

    /// <summary>
    /// Checks if we are in mobile (phone, tablet, etc.)
    /// </summary>
    /// <returns><c>true</c>, if device is a mobile, <c>false</c> otherwise.</returns>
    public static bool GetIsMobileDevice()
    {
        if (!bMobileAlreadyComputed)
        {
            bMobileAlreadyComputed = true;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                bIsDeviceMobile = true;
            }
            else
            {
                bIsDeviceMobile = false;
            }
        }
        return bIsDeviceMobile;
    }

    /// <summary>
    /// Returns the resolution type of the current screen : 0 => screen height under 900 pixels, 1 => otherwise
    /// </summary>
    /// <returns>The resolution type.</returns>
    public static int ComputeScreenType()
    {
        // compute device Type
        int iScreenHeight = Screen.height;
        if (iScreenHeight < 900)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    } // endmethod

}
