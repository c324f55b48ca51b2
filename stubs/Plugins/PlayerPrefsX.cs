// Plain stand-in for the PlayerPrefsX script: a string array kept in PlayerPrefs as one JSON string.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static string[] GetStringArray(string _sKey)
    {
        return PlayerPrefs.HasKey(_sKey) ? JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(_sKey)) : new string[0];
    }

    public static bool SetStringArray(string _sKey, string[] _tValues)
    {
        PlayerPrefs.SetString(_sKey, JsonSerializer.Serialize(_tValues));
        return true;
    }
}
