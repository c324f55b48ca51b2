// Test helper: the server stand-in on a free 127.0.0.1 port with its own settings file, and the
// game started by the start's own code with a fresh PlayerPrefs file, driven by its commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameSession : IDisposable
{
    readonly string sDir = Directory.CreateTempSubdirectory("penalty").FullName;
    readonly int iPort;
    GameServer.Server server;

    public readonly string sConfig, sPrefs;
    public readonly StringWriter output = new StringWriter();
    readonly TextWriter consoleOut = Console.Out;

    public GameSession(bool _bServer = true)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        sConfig = Path.Combine(sDir, "config.json");
        File.WriteAllText(sConfig, "{\"serverUrl\": \"http://127.0.0.1:" + iPort + "/\"}");
        sPrefs = Path.Combine(sDir, "prefs.json");
        Console.SetOut(output);
        if (_bServer)
            StartServer();
        Restart();
    }

    public string ServerUrl
    {
        get { return "http://127.0.0.1:" + iPort + "/"; }
    }

    public void StartServer()
    {
        server = new GameServer.Server(iPort);
        server.Start();
    }

    public void StopServer()
    {
        server.Dispose();
        server = null;
    }

    public void Restart()
    {
        Player.Start(sConfig, sPrefs, 1);
    }

    public string Do(params string[] _tCommands)
    {
        return string.Join("\n", _tCommands.Select(Player.Execute)) + "\n";
    }

    public string Screen()
    {
        return Player.Execute("screen");
    }

    /// <summary>Start-up, then Home through the pre-home's close button.</summary>
    public string Home()
    {
        Do("wait 3", "click GUI_PreHome OnBtnCloseClicked", "wait 1");
        return Screen();
    }

    /// <summary>The lines of one screen in the output of the screen command.</summary>
    public static string Section(string _sScreen, string _sName)
    {
        return Regex.Match(_sScreen, "(?m)^" + _sName + "( \\(moving\\))?\n((  .*\n?)*)").Groups[2].Value;
    }

    public static string Label(string _sScreen, string _sName)
    {
        Match m = Regex.Match(_sScreen, "^  " + _sName + ": (.*)$", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    public (int x, int y) Keeper()
    {
        Match m = Regex.Match(Screen(), @"object Gardien at (-?\d+) (-?\d+)");
        return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
    }

    /// <summary>A tap in the mouth on the side away from the keeper.</summary>
    public string AwayFromKeeper()
    {
        return Keeper().x < 512 ? "760 420" : "264 420";
    }

    /// <summary>Four taps, the last at _sAim; then the gauge stopped at mid-clip, and the shot.</summary>
    public string PlayRound(string _sAim)
    {
        Do("wait 0.5", "tap 400 300", "tap 620 300", "tap 512 500", "tap " + _sAim);
        return StopGaugeAtMid();
    }

    /// <summary>Once the gauge runs, a tap when its clip is at its middle; gives the screen before it.</summary>
    public string StopGaugeAtMid()
    {
        Do("wait 1.1");
        string sGauge = Screen();
        Match m = Regex.Match(sGauge, @"sound JAUGE_\d+ ([\d.]+)/([\d.]+) s loop");
        float fTime = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), fLength = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
        float fWait = ((fLength / 2f - fTime) % fLength + fLength) % fLength;
        Do("wait " + fWait.ToString(CultureInfo.InvariantCulture), "tap 512 700");
        return sGauge;
    }

    public void Connect(string _sMail)
    {
        Do("click GUI_Home OnBtnConnect", "wait 1", "type GUI_Connect " + _sMail, "key return", "wait 1.5");
    }

    /// <summary>From Home: Play, then a round shot into the wall, a miss, and the quiz.</summary>
    public void PlayToQuiz()
    {
        Do("click GUI_Home OnBtnPlay", "wait 1", "click GUI_PreTutorial OnBtnPlay", "wait 1");
        PlayRound("30 700");
        Do("wait 5");
    }

    /// <summary>The question shown, as QCM.xml holds it.</summary>
    public static XElement Question(string _sScreen)
    {
        return XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xmls", "QCM.xml"))
            .Descendants("question").First(q => (string)q.Attribute("content") == Label(_sScreen, "lblQuestion"));
    }

    public static string GoodAnswer(XElement _question)
    {
        return (string)_question.Elements("answer").First(a => (string)a.Attribute("id") == (string)_question.Attribute("answerId")).Attribute("content");
    }

    /// <summary>Answers the question shown, well or not, by the good answer that QCM.xml names.</summary>
    public string Answer(bool _bGood)
    {
        string sScreen = Screen();
        string sGood = GoodAnswer(Question(sScreen));
        int i = Enumerable.Range(0, 4).First(k => (Label(sScreen, "tLblAnswers" + k) == sGood) == _bGood);
        return Do("click GUI_QCM OnAnswer" + i, "wait 0.2");
    }

    /// <summary>A wrong answer, then two good ones, then the end score.</summary>
    public string FinishQuiz()
    {
        Answer(false);
        Do("click GUI_QCM GetQuestion", "wait 0.2");
        Answer(true);
        Do("click GUI_QCM GetQuestion", "wait 0.2");
        Answer(true);
        Do("click GUI_QCM GetQuestion", "wait 1.5");
        return Screen();
    }

    public void Dispose()
    {
        UnityEngine.Engine.Reset();
        Console.SetOut(consoleOut);
        if (server != null)
            server.Dispose();
        Directory.Delete(sDir, true);
    }
}
