// The start's command line: --config FILE, --prefs FILE, --seed N; then one command a line on
// standard input until quit or its end.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] _tArgs)
    {
        string sConfig = Path.Combine(AppContext.BaseDirectory, "Resources", "config.json");
        string sPrefs = Path.GetFullPath("prefs.json");
        int? iSeed = null;
        for (int i = 0; i + 1 < _tArgs.Length; i += 2)
        {
            if (_tArgs[i] == "--config")
                sConfig = _tArgs[i + 1];
            else if (_tArgs[i] == "--prefs")
                sPrefs = _tArgs[i + 1];
            else if (_tArgs[i] == "--seed")
                iSeed = int.Parse(_tArgs[i + 1]);
        }
        Player.Start(sConfig, sPrefs, iSeed);
        string sLine;
        while ((sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
        {
            if (sLine.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + sLine.Trim());
            Console.WriteLine(Player.Execute(sLine));
        }
        return 0;
    }
}
