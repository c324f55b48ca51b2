// Plain stand-in for the localisation script: the strings of Resources/Languages/<code>.txt
// (key=value lines), in the machine's language, falling back to French, the game's language.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Language
{
    static string sLanguage;
    static Dictionary<string, string> dStrings;

    public static string CurrentLanguage()
    {
        if (sLanguage == null)
            Load();
        return sLanguage;
    }

    /// <summary>An unknown key comes back as itself.</summary>
    public static string Get(string _sKey)
    {
        if (dStrings == null)
            Load();
        string sValue;
        return dStrings.TryGetValue(_sKey, out sValue) ? sValue : _sKey;
    }

    static void Load()
    {
        sLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
        TextAsset txaStrings = Resources.Load("Languages/" + sLanguage, typeof(TextAsset)) as TextAsset;
        if (txaStrings == null)
        {
            sLanguage = "FR";
            txaStrings = Resources.Load("Languages/" + sLanguage, typeof(TextAsset)) as TextAsset;
        }
        dStrings = new Dictionary<string, string>();
        foreach (string sLine in (txaStrings == null ? string.Empty : txaStrings.text).Split('\n'))
        {
            int iEqual = sLine.IndexOf('=');
            if (iEqual > 0)
                dStrings[sLine.Substring(0, iEqual).Trim()] = sLine.Substring(iEqual + 1).TrimEnd('\r').Replace("\\n", "\n");
        }
    }
}
