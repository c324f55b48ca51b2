// Plain stand-in for the Unity engine (namespace UnityEngine): time, input, logging, application,
// screen and device facts, resources, PlayerPrefs kept in a file, and WWW over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        FlashPlayer,
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
    }

    public enum ForceMode
    {
        Force,
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float _fStep)
        {
            deltaTime = _fStep * timeScale;
            time += deltaTime;
            realtimeSinceStartup += _fStep;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    /// <summary>What the start sets for one frame: a touch, a held key, the IME string.</summary>
    public static class Input
    {
        static bool bMouseDown;
        static KeyCode keyHeld = KeyCode.None;

        public static Vector3 mousePosition { get; private set; }
        public static string compositionString { get; private set; } = string.Empty;

        public static bool GetMouseButtonDown(int _iButton)
        {
            return _iButton == 0 && bMouseDown;
        }

        public static bool GetKey(KeyCode _key)
        {
            return keyHeld == _key;
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return keyHeld == _key;
        }

        public static void Tap(Vector3 _vPosition)
        {
            mousePosition = _vPosition;
            bMouseDown = true;
        }

        public static void HoldKey(KeyCode _key)
        {
            keyHeld = _key;
        }

        internal static void EndFrame()
        {
            bMouseDown = false;
            keyHeld = KeyCode.None;
            compositionString = string.Empty;
        }
    }

    /// <summary>The game's log goes to standard error, apart from the start's answers.</summary>
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.Error.WriteLine(_message);
        }

        public static void LogWarning(object _message)
        {
            Console.Error.WriteLine("Warning: " + _message);
        }

        public static void LogError(object _message)
        {
            Console.Error.WriteLine("Error: " + _message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host, unlike Unity, which reports the
        /// platform the game is running on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void LoadLevelAsync(string _sName)
        {
            Engine.RequestLevel(_sName);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>
    /// Fixed at 1024 by 768 and 96 dpi in this stub, and writable as plain fields, unlike Unity,
    /// where these are read-only and report the real screen.
    /// </summary>
    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static float dpi = 96f;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string sPath = "/etc/machine-id";
                return File.Exists(sPath) ? File.ReadAllText(sPath).Trim() : Environment.MachineName;
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }

        public static string processorType
        {
            get
            {
                string sPath = "/proc/cpuinfo";
                string sModel = File.Exists(sPath) ? File.ReadLines(sPath).FirstOrDefault(l => l.StartsWith("model name")) : null;
                return sModel != null ? sModel.Substring(sModel.IndexOf(':') + 1).Trim() : RuntimeInformation.ProcessArchitecture.ToString();
            }
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); }
        }
    }

    public static class Resources
    {
        /// <summary>The Resources folder, set by the start.</summary>
        public static string sRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Only TextAsset is loaded in this stub; any other type gives null, unlike Unity, which
        /// loads assets of every kind from Resources.
        /// </summary>
        public static Object Load(string _sPath, Type _type)
        {
            string sDir = Path.Combine(sRoot, Path.GetDirectoryName(_sPath) ?? string.Empty);
            if (_type != typeof(TextAsset) || !Directory.Exists(sDir))
                return null;
            string sFile = Directory.GetFiles(sDir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(_sPath));
            if (sFile == null)
                return null;
            return new TextAsset { name = Path.GetFileName(_sPath), bytes = File.ReadAllBytes(sFile) };
        }
    }

    /// <summary>Kept in a JSON file whose path the start sets, written on each change.</summary>
    public static class PlayerPrefs
    {
        static string sFilePath;
        static Dictionary<string, JsonElement> dValues = new Dictionary<string, JsonElement>();

        public static string filePath
        {
            get { return sFilePath; }
            set
            {
                sFilePath = value;
                dValues = File.Exists(value) && new FileInfo(value).Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(value)) : new Dictionary<string, JsonElement>();
            }
        }

        public static int GetInt(string _sKey, int _iDefault = 0)
        {
            JsonElement v;
            return dValues.TryGetValue(_sKey, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : _iDefault;
        }

        public static string GetString(string _sKey, string _sDefault = "")
        {
            JsonElement v;
            return dValues.TryGetValue(_sKey, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : _sDefault;
        }

        /// <summary>
        /// Each SetInt, SetString and DeleteKey writes the whole file at once in this stub, whereas
        /// Unity keeps changes in memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string _sKey, int _iValue)
        {
            dValues[_sKey] = JsonSerializer.SerializeToElement(_iValue);
            Save();
        }

        public static void SetString(string _sKey, string _sValue)
        {
            dValues[_sKey] = JsonSerializer.SerializeToElement(_sValue);
            Save();
        }

        public static bool HasKey(string _sKey)
        {
            return dValues.ContainsKey(_sKey);
        }

        public static void DeleteKey(string _sKey)
        {
            dValues.Remove(_sKey);
            Save();
        }

        public static void Save()
        {
            if (sFilePath != null)
                File.WriteAllText(sFilePath, JsonSerializer.Serialize(dValues));
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> lFields = new List<KeyValuePair<string, string>>();

        public void AddField(string _sName, string _sValue)
        {
            lFields.Add(new KeyValuePair<string, string>(_sName, _sValue ?? string.Empty));
        }
    }

    /// <summary>A real HTTP GET, or a POST of the form's fields; a coroutine waits until it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;

        public string url { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; } = string.Empty;

        public WWW(string _sUrl) : this(_sUrl, null)
        {
        }

        public WWW(string _sUrl, WWWForm _form)
        {
            url = _sUrl;
            task = Fetch(_form);
        }

        async Task Fetch(WWWForm _form)
        {
            try
            {
                HttpResponseMessage response = _form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(_form.lFields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal void Wait()
        {
            task.Wait();
        }
    }
}
