// Plain stand-in for the Facebook share plug-in: no network, it prints the dialog it would show.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FacebookAndroid
{
    public static void init(bool _bPrintDebugLogs)
    {
    }

    public static void showDialog(string _sDialogType, Dictionary<string, string> _dParameters)
    {
        Console.WriteLine("FacebookAndroid.showDialog " + _sDialogType + ": " + string.Join(", ", _dParameters.Select(p => p.Key + "=" + p.Value)));
    }
}
