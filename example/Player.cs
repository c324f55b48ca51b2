// The start: plays the Unity player's part. It builds the game's two scenes (engine scenes are not
// written), loads the first, runs frames of 1/60 s and takes typed commands for taps and clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Scenes exist only as the builder methods below, registered with the engine on each Start. The
/// one piece of state kept across calls to Start is the dStatics snapshot.
/// </summary>
public static class Player
{
    /// <summary>
    /// Registered by Start together with BuildLoadingScene and loaded first. The main scene is
    /// registered under LANROREX_DataStatic.sMainSceneName instead.
    /// </summary>
    public const string sLoadingScene = "Loading";
    /// <summary>
    /// Public instance members. They are used to find the menu's screen fields and a screen's
    /// widget fields, and, with DeclaredOnly added, its button methods.
    /// </summary>
    const BindingFlags ePublic = BindingFlags.Public | BindingFlags.Instance;

    // a field that names a button, and where a widget field hangs
    static readonly Dictionary<string, string> dButtonFields = new Dictionary<string, string>
    {
        { "btnPlay", "OnBtnPlay" }, { "goBtnNextQuextion", "GetQuestion" }, { "goBtnNext", "OnBtnNextPage" },
        { "goBtnPrev", "OnBtnPrevPage" }, { "tgoButtonAnswers", "OnAnswer" },
    };
    /// <summary>
    /// Maps a child name to a parent name, both given before any index suffix. BuildPrefab applies
    /// it once all children exist, so lblBtnGood ends under trsfBtnGood, which itself sits under
    /// goAnswer.
    /// </summary>
    static readonly Dictionary<string, string> dParents = new Dictionary<string, string>
    {
        { "tLblAnswers", "OnAnswer" }, { "lblNextQuestionBtn", "GetQuestion" }, { "trsfJaugeCursor", "goJauge" },
        { "lblBtnFalse", "goBtnFalse" }, { "lblBtnGood", "trsfBtnGood" }, { "goBtnFalse", "goAnswer" },
        { "trsfBtnGood", "goAnswer" }, { "lblWinLoose", "goAnswer" },
    };
    /// <summary>
    /// Public parameterless void methods of a screen that get no generated button.
    /// </summary>
    static readonly string[] tNotButtons = { "Refresh", "ShowScores", "HideGUI" };
    /// <summary>
    /// Every settable static field of the scanned assemblies, paired with its value at the first
    /// ResetStatics call; null until that call.
    /// </summary>
    static Dictionary<FieldInfo, object> dStatics;

    /// <summary>A fresh start of the player: the game's statics as at launch, then the loading scene.</summary>
    public static void Start(string _sConfig, string _sPrefs, int? _iSeed)
    {
        Engine.Reset();
        // Runs before the seed and file paths are set below, so a restored static cannot replace
        // those values.
        ResetStatics();
        // Without a seed, Random keeps whatever seed it already has.
        if (_iSeed.HasValue)
            UnityEngine.Random.seed = _iSeed.Value;
        PlayerPrefs.filePath = _sPrefs;
        ConfigReader.filePath = _sConfig;
        // Scenes are registered as builder callbacks, not loaded from files. Only the loading
        // scene is loaded here; the main one loads when something asks the engine for it by name.
        Engine.RegisterScene(sLoadingScene, BuildLoadingScene);
        Engine.RegisterScene(LANROREX_DataStatic.sMainSceneName, BuildMainScene);
        Engine.LoadScene(sLoadingScene);
    }

    static void ResetStatics()
    {
        // Constants and readonly fields are left out because SetValue cannot restore them. Open
        // generic types are left out because their static fields have no value to read.
        IEnumerable<FieldInfo> fields = new[] { typeof(GameManager).Assembly, typeof(UIRoot).Assembly }.SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        // The first call takes the snapshot, so the first Start must run before anything changes
        // these statics; later calls only write it back. Only references are written back, so an
        // object held in a field keeps any changes made to it.
        if (dStatics == null)
            dStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (KeyValuePair<FieldInfo, object> pair in dStatics)
            pair.Key.SetValue(null, pair.Value);
    }

    #region Scenes

    /// <summary>
    /// Four bare objects, one component each, with no fields set.
    /// </summary>
    static void BuildLoadingScene()
    {
        new GameObject("Loading").AddComponent<LANROREX_Loading>();
        new GameObject("ConfigReader").AddComponent<ConfigReader>();
        new GameObject("WebServices").AddComponent<WebServices>();
        new GameObject("RegisterDevice").AddComponent<RegisterDevice>();
    }

    /// <summary>
    /// Builds the main scene in code: the menu with its generated screens, the UI root and fade
    /// prefabs, and the controller. It then builds the pitch with keeper, ball, player and gauge, a
    /// GameManager wired to all of them, and an FPS text. GUI objects use layer 5.
    /// </summary>
    static void BuildMainScene()
    {
        // the menus
        GameObject goMenu = new GameObject("MainMenu");
        AudioSource asMusic = goMenu.AddComponent<AudioSource>();
        asMusic.clip = Clip("MenuMusic", 60f);
        asMusic.loop = true;
        // Plays only when other code starts it; Clip makes it a 60 s clip.
        asMusic.playOnAwake = false;
        LANROREX_MainMenu scrptMenu = goMenu.AddComponent<LANROREX_MainMenu>();
        // Each public menu field of a GUI_Base type gets a generated prefab of exactly that
        // field's type.
        foreach (FieldInfo fi in typeof(LANROREX_MainMenu).GetFields(ePublic).Where(f => typeof(GUI_Base).IsAssignableFrom(f.FieldType)))
            fi.SetValue(scrptMenu, BuildPrefab(fi.FieldType));
        GameObject goRoot = Make("UIRoot", null, new Vector3(0, 0, -1000f), 5, "GUIRoot");
        // The UI root's active height follows the screen height.
        goRoot.AddComponent<UIRoot>().activeHeight = UnityEngine.Screen.height;
        // Screens() looks up the object with this tag and lists only GUI screens beneath it.
        GameObject goGuiCamera = Make("GUICamera", goRoot.transform, Vector3.zero, 5, "GUICamera");
        goGuiCamera.AddComponent<Camera>();
        goGuiCamera.AddComponent<UICamera>();
        // Turned into a prefab before the menu gets it, as are the fade object and every generated
        // screen.
        Engine.MakePrefab(goRoot);
        scrptMenu.goRoot = goRoot;
        GameObject goFade = new GameObject("FadeToBlack");
        scrptMenu.scrptFadeToBlackPrefab = goFade.AddComponent<TWEAK_FadeToBlack>();
        scrptMenu.scrptFadeToBlackPrefab.sprtBlack = goFade.AddComponent<UISprite>();
        // Starts fully transparent, so a fade raises the alpha from 0.
        scrptMenu.scrptFadeToBlackPrefab.sprtBlack.color = new Color(0, 0, 0, 0);
        Engine.MakePrefab(goFade);
        new GameObject("GameController").AddComponent<LANROREX_GameController>();

        // the game: the goal mouth (x -5.8 to 5.8, y -1 to 3.5) at z 12, the ball on its spot at z 0, the
        // camera behind it so that every tap meets the mouth, the keeper or the wall within 20 units;
        // boards behind the net stop a ball that misses, as a stadium's do
        GameObject goCamera = Make("Main Camera", null, new Vector3(0, 0.5f, -4.5f), 0, "MainCamera");
        // At the goal line, 16.5 units ahead, a 40° vertical view spans 2 × 16.5 × tan 20° ≈ 12
        // units. That covers about y -5.5 to 6.5, which holds the mouth's y -1 to 3.5.
        goCamera.AddComponent<Camera>().fieldOfView = 40f;
        GameObject goElements = Make("GameElements", null, Vector3.zero);
        Transform trsfElements = goElements.transform;
        GameObject goFloor = Make("Floor", trsfElements, new Vector3(0, -1f, 10f));
        goFloor.AddComponent<Floor>();
        // The 1-unit-thick box is shifted down by half its height, so its top face lies at y -1,
        // the bottom of the goal mouth.
        Box(goFloor, new Vector3(100f, 1f, 60f), false).center = new Vector3(0, -0.5f, 0);
        // A trigger spanning exactly x -5.8 to 5.8 and y -1 to 3.5 in the goal line's plane at z
        // 12, tagged But, on layer 12.
        Box(Make("But", trsfElements, new Vector3(0, 1.25f, 12f), 12, "But"), new Vector3(11.6f, 4.5f, 0.1f), true);
        // A trigger from z 12.2 to 13.4, just behind the mouth and in front of the net's face at z
        // 13.5.
        Box(Make("GoalVolume", trsfElements, new Vector3(0, 1.25f, 12.8f), 8), new Vector3(11.6f, 4.5f, 1.2f), true);
        GameObject goNet = Make("Filet", trsfElements, new Vector3(0, 1.25f, 13.6f), 11);
        goNet.AddComponent<Goal>();
        // Solid, 12.4 by 4.9 around y 1.25, so it reaches 0.4 past the mouth on each side and 0.2
        // above and below it.
        Box(goNet, new Vector3(12.4f, 4.9f, 0.2f), false);
        // The posts are 0.4 wide at x ±6, so their inner faces sit at ±5.8, the mouth's edges. The
        // bar's underside, at 3.7 - 0.2 = 3.5, is the mouth's top.
        Box(Make("PoteauGauche", trsfElements, new Vector3(-6f, 1.25f, 12f), 9), new Vector3(0.4f, 4.5f, 0.4f), false);
        Box(Make("PoteauDroit", trsfElements, new Vector3(6f, 1.25f, 12f), 9), new Vector3(0.4f, 4.5f, 0.4f), false);
        Box(Make("Barre", trsfElements, new Vector3(0, 3.7f, 12f), 9), new Vector3(12.4f, 0.4f, 0.4f), false);
        // A trigger 60 by 30 centred at y 5, covering x -30 to 30 and y -10 to 20 at z 12.2 to
        // 12.4, on the frame's layer 9.
        Box(Make("Mur", trsfElements, new Vector3(0, 5f, 12.3f), 9), new Vector3(60f, 30f, 0.2f), true);
        // Solid boards at z 13.7 to 13.9, starting at the net's back face, on layer 16.
        Box(Make("Panneaux", trsfElements, new Vector3(0, 5f, 13.8f), 16), new Vector3(60f, 30f, 0.2f), false);
        // A large trigger covering z 12.4 to 13.8 and y -40 to 60, on layer 14.
        Box(Make("Rate", trsfElements, new Vector3(0, 10f, 13.1f), 14), new Vector3(200f, 100f, 1.4f), true);

        // The keeper moves under this parent at z 11.8. Its box, 1.2 by 2.2 by 0.4, covers x -0.6
        // to 0.6, y -1.0 to 1.2 and z 11.6 to 12.0 at the start.
        GameObject goKeeperParent = Make("GardienParent", trsfElements, new Vector3(0, 0.1f, 11.8f));
        GameObject goKeeper = Make("Gardien", goKeeperParent.transform, Vector3.zero, 15, "Gardien");
        Gardien scrptKeeper = goKeeper.AddComponent<Gardien>();
        scrptKeeper.fDelayBeforeJump = 0.2f;
        scrptKeeper.tsAnimNames = new[] { "PlongeonGauche", "Arret", "PlongeonDroite" };
        // Three x positions, listed in the same order as the three animation names above.
        scrptKeeper.possibleX = new[] { -3.5f, 0f, 3.5f };
        scrptKeeper.aniSolver = goKeeper.AddComponent<Animator>();
        scrptKeeper.goParent = goKeeperParent;
        goKeeper.AddComponent<TWEAK_ColliderRelayer>().scrptToRelay = scrptKeeper;
        goKeeper.AddComponent<Renderer>();
        Box(goKeeper, new Vector3(1.2f, 2.2f, 0.4f), false);

        // Centred at y -0.8 with radius 0.2, so the ball rests on the floor's top at y -1. Gravity
        // is off on its Rigidbody.
        GameObject goBall = Make("Ball", trsfElements, new Vector3(0, -0.8f, 0), 10);
        goBall.AddComponent<Rigidbody>().useGravity = false;
        goBall.AddComponent<SphereCollider>().radius = 0.2f;
        BallMove scrptBall = goBall.AddComponent<BallMove>();
        scrptBall.fDelayBeforeShoot = 0.3f;
        scrptBall.fPowerPercent = 100f;
        scrptBall.fMagnusPower = 1f;
        // Matches the goal line's z of 12.
        scrptBall.endZ = 12f;
        scrptBall.trsfFloor = goFloor.transform;
        // The renderer and the shadow hang on a child mesh, which BallMove receives as
        // ballTransform.
        GameObject goBallMesh = Make("BallMesh", goBall.transform, Vector3.zero);
        goBallMesh.AddComponent<Renderer>();
        scrptBall.ballTransform = goBallMesh.transform;
        GameObject goShadow = Make("Shadow", goBallMesh.transform, Vector3.zero);
        goShadow.AddComponent<SpriteRenderer>();
        Shadow scrptShadow = goShadow.AddComponent<Shadow>();
        scrptShadow.trsfFloor = goFloor.transform;
        scrptShadow.trsfBall = goBallMesh.transform;

        GameObject goPlayer = Make("Joueur", trsfElements, new Vector3(-0.6f, -0.2f, -0.8f));
        // Hidden at first. Its four sprites, named Joueur0 to Joueur3, at 8 frames per second make
        // one pass in 0.5 s.
        goPlayer.AddComponent<SpriteRenderer>().enabled = false;
        SpriteAnimator scrptPlayer = goPlayer.AddComponent<SpriteAnimator>();
        scrptPlayer.sprites = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Joueur" + i }).ToArray();
        scrptPlayer.framesPerSecond = 8f;

        GameObject goJauge = Make("Jauge", trsfElements, new Vector3(0, 3f, 2f));
        Jauge scrptJauge = goJauge.AddComponent<Jauge>();
        scrptJauge.jaugeSprite = goJauge.AddComponent<SpriteRenderer>();
        scrptJauge.cursor = Make("JaugeCursor", goJauge.transform, Vector3.zero).transform;
        scrptJauge.cursorSprite = scrptJauge.cursor.gameObject.AddComponent<SpriteRenderer>();

        GameManager scrptGame = new GameObject("GameManager").AddComponent<GameManager>();
        scrptGame.goGameElements = goElements;
        scrptGame.gardien = scrptKeeper;
        scrptGame.joueur = scrptPlayer;
        scrptGame.jauge = scrptJauge;
        scrptGame.ballMove = scrptBall;
        scrptGame.camCurCamera = goCamera.camera;
        scrptGame.touchManager = Make("TouchManager", trsfElements, Vector3.zero).AddComponent<TouchManager>();
        // Four target sprites, Target0 to Target3, all hidden at the start.
        scrptGame.targets = Enumerable.Range(0, 4).Select(i => Make("Target" + i, trsfElements, Vector3.zero).AddComponent<SpriteRenderer>()).ToArray();
        foreach (SpriteRenderer sprtTarget in scrptGame.targets)
            sprtTarget.enabled = false;
        scrptGame.soundManager = new GameObject("SoundManager").AddComponent<SoundManager>();
        // One generated clip per SoundNames value, in ascending value order. Values up to JAUGE_12
        // last 2 - 0.1 × value seconds, so value 0 gives 2 s and value 5 gives 1.5 s; all other
        // values last 1 s.
        scrptGame.soundManager.tAudioClips = Enum.GetValues(typeof(SoundManagerDatas.SoundNames)).Cast<SoundManagerDatas.SoundNames>()
            .Select(e => Clip(e.ToString(), e <= SoundManagerDatas.SoundNames.JAUGE_12 ? 2f - 0.1f * (int)e : 1f)).ToArray();
        // The whole pitch is built inactive and stays hidden until goGameElements, which
        // GameManager holds, is activated.
        goElements.SetActive(false);

        GameObject goFps = new GameObject("FPS");
        goFps.AddComponent<GUIText>();
        // Screen lists this GUIText once its text is not empty.
        goFps.AddComponent<TWEAK_FPS_Counter>().fInterval = 1f;
    }

    /// <summary>
    /// The parent is set before the local position, so the position is taken relative to the
    /// parent. A null parent leaves the object at the root, where local and world positions agree.
    /// </summary>
    static GameObject Make(string _sName, Transform _trsfParent, Vector3 _vLocalPosition, int _iLayer = 0, string _sTag = "Untagged")
    {
        GameObject go = new GameObject(_sName) { layer = _iLayer, tag = _sTag };
        go.transform.parent = _trsfParent;
        go.transform.localPosition = _vLocalPosition;
        return go;
    }

    /// <summary>
    /// Returns the collider so a caller can still set its centre, as the floor does.
    /// </summary>
    static BoxCollider Box(GameObject _go, Vector3 _vSize, bool _bTrigger)
    {
        BoxCollider box = _go.AddComponent<BoxCollider>();
        box.size = _vSize;
        box.isTrigger = _bTrigger;
        return box;
    }

    static AudioClip Clip(string _sName, float _fSeconds)
    {
        // Mono at 44100 samples a second, with the count truncated to an int; 60 s becomes
        // 2,646,000 samples.
        return AudioClip.Create(_sName, (int)(_fSeconds * 44100), 1, 44100, false);
    }

    /// <summary>
    /// A prefab for a GUI_ screen or a row: a child per public widget field, a button per button
    /// method, whose onClick calls it; buttons stand in a column at the screen's left edge.
    /// </summary>
    static MonoBehaviour BuildPrefab(Type _type)
    {
        GameObject go = new GameObject(_type.Name) { layer = 5 };
        MonoBehaviour scrpt = (MonoBehaviour)go.AddComponent(_type);
        Dictionary<string, GameObject> dChildren = new Dictionary<string, GameObject>();
        // Only GUI_ screens get a panel, an empty tween list and buttons; a row such as
        // GUI_CellRanking gets widgets only.
        if (scrpt is GUI_Base)
        {
            ((GUI_Base)scrpt).scrptPanel = go.AddComponent<UIPanel>();
            ((GUI_Base)scrpt).tTweens = new UITweener[0];
            int iButton = 0;
            // Only public void methods without parameters, declared by the type itself, become
            // buttons named after the method. The third button gets y 300 - 70 × 2 = 160 at x
            // -400.
            foreach (MethodInfo mi in _type.GetMethods(ePublic | BindingFlags.DeclaredOnly).Where(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 0 && !tNotButtons.Contains(m.Name)))
            {
                GameObject goButton = Make(mi.Name, go.transform, new Vector3(-400f, 300f - 70f * iButton++, 0), 5);
                // The 200 by 60 box is the collider that Click and Screen check to decide whether
                // the button is enabled. The EventDelegate calls the method by name on the screen.
                Box(goButton, new Vector3(200f, 60f, 1f), false);
                goButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(scrpt, mi.Name));
                // Recorded by method name so dButtonFields can hand this object, or a component on
                // it, to a field. This is why buttons are built before fields.
                dChildren[mi.Name] = goButton;
            }
        }
        // Fields declared by GUI_Base itself and delegate fields are skipped. Arrays of engine
        // objects get four widgets suffixed 0 to 3; any other array is left as it is.
        foreach (FieldInfo fi in _type.GetFields(ePublic).Where(f => f.DeclaringType != typeof(GUI_Base) && !typeof(Delegate).IsAssignableFrom(f.FieldType)))
        {
            if (!fi.FieldType.IsArray)
                fi.SetValue(scrpt, Widget(fi.FieldType, fi.Name, string.Empty, go, scrpt, dChildren));
            else if (fi.FieldType.GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array tWidgets = Array.CreateInstance(fi.FieldType.GetElementType(), 4);
                for (int i = 0; i < 4; i++)
                    tWidgets.SetValue(Widget(fi.FieldType.GetElementType(), fi.Name, i.ToString(), go, scrpt, dChildren), i);
                fi.SetValue(scrpt, tWidgets);
            }
        }
        // Runs after every child exists. Each pair is tried bare and with suffixes 0 to 3.
        // Whenever a child exists, its parent with the same suffix must exist too, or the
        // dictionary lookup throws.
        foreach (KeyValuePair<string, string> pair in dParents)
            foreach (string sIndex in new[] { string.Empty, "0", "1", "2", "3" })
                if (dChildren.ContainsKey(pair.Key + sIndex))
                    dChildren[pair.Key + sIndex].transform.parent = dChildren[pair.Value + sIndex].transform;
        Engine.MakePrefab(go);
        return scrpt;
    }

    static object Widget(Type _type, string _sField, string _sIndex, GameObject _goScreen, MonoBehaviour _scrpt, Dictionary<string, GameObject> _dChildren)
    {
        string sButton;
        // A field named in dButtonFields reuses the generated button with the same suffix, either
        // as the object or as one of its components. That button must already be in _dChildren.
        if (dButtonFields.TryGetValue(_sField, out sButton))
        {
            GameObject goButton = _dChildren[sButton + _sIndex];
            return _type == typeof(GameObject) ? (object)goButton : goButton.GetComponent(_type);
        }
        // Any GameObject field ending in Prefab gets a fresh GUI_CellRanking row prefab, whatever
        // the rest of its name says.
        if (_type == typeof(GameObject) && _sField.EndsWith("Prefab"))
            return BuildPrefab(typeof(GUI_CellRanking)).gameObject;
        // Fields whose type is neither GameObject nor a Component get null.
        if (_type != typeof(GameObject) && !_type.IsSubclassOf(typeof(Component)))
            return null;
        GameObject go = Make(_sField + _sIndex, _goScreen.transform, Vector3.zero, 5);
        // Registered under field name plus suffix, such as tLblAnswers2, so dParents and later
        // button fields can find it.
        _dChildren[_sField + _sIndex] = go;
        if (_type == typeof(GameObject) || _type == typeof(Transform))
            return _type == typeof(GameObject) ? (object)go : go.transform;
        // A UIInput field also gets a GUI_Input on the same object, pointed at the screen script
        // and added before the UIInput.
        if (_type == typeof(UIInput))
            go.AddComponent<GUI_Input>().scrpt = _scrpt;
        return go.AddComponent(_type);
    }

    #endregion

    #region Commands

    /// <summary>
    /// Runs one typed command and returns the text to print. A command that takes effect advances
    /// one frame, except wait, which runs the engine for the given seconds; screen only reads.
    /// </summary>
    public static string Execute(string _sLine)
    {
        // Splits into at most four words. The fourth keeps the rest of the line with its spaces,
        // and send passes it as its one string argument.
        string[] tWords = _sLine.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        string sCommand = tWords.Length > 0 ? tWords[0] : string.Empty;
        switch (sCommand)
        {
            case "wait":
                // Seconds are parsed with the invariant culture, so 0.5 means half a second
                // whatever the locale.
                Engine.Run(float.Parse(tWords[1], CultureInfo.InvariantCulture));
                return "waited " + tWords[1] + " s";
            case "screen":
                return Screen();
            case "click":
                return Click(tWords[1], tWords[2]);
            case "type":
                // The text is everything after the second word, spaces included, taken from a
                // fresh three-way split of the trimmed line.
                return Type(tWords[1], _sLine.Trim().Split(new[] { ' ' }, 3)[2]);
            case "key":
                // Return is the only key: it is held for the one frame that follows, whatever
                // words come after key.
                Input.HoldKey(KeyCode.Return);
                Engine.Frame();
                return "key return";
            case "tap":
                // Screen coordinates, with z 0.
                Input.Tap(new Vector3(float.Parse(tWords[1], CultureInfo.InvariantCulture), float.Parse(tWords[2], CultureInfo.InvariantCulture), 0));
                Engine.Frame();
                return "tapped " + tWords[1] + " " + tWords[2];
            case "send":
                GameObject go = GameObject.Find(tWords[1]);
                if (go == null)
                    return "no object " + tWords[1];
                // With no fourth word, the argument sent is null.
                go.SendMessage(tWords[2], tWords.Length > 3 ? tWords[3] : null);
                Engine.Frame();
                return "sent " + tWords[2] + " to " + tWords[1];
            default:
                // Any other word, an empty line included, gives the usage text; quit is handled by
                // the caller.
                return "commands: wait S | screen | click SCREEN METHOD | type SCREEN TEXT | key return | tap X Y | send OBJECT METHOD ARG | quit";
        }
    }

    static GUI_Base[] Screens()
    {
        GameObject goGuiCamera = GameObject.FindGameObjectWithTag("GUICamera");
        // Includes inactive screens, so callers check activeInHierarchy themselves. With no
        // GUICamera-tagged object, the result is empty.
        return goGuiCamera == null ? new GUI_Base[0] : goGuiCamera.GetComponentsInChildren<GUI_Base>(true);
    }

    static string Click(string _sScreen, string _sMethod)
    {
        GUI_Base scrptScreen = Screens().FirstOrDefault(s => s.GetType().Name == _sScreen);
        // Takes the first screen whose type name matches, then the first of its buttons, hidden
        // ones included, whose onClick calls the method.
        UIButton btn = scrptScreen == null ? null : scrptScreen.GetComponentsInChildren<UIButton>(true).FirstOrDefault(b => b.onClick.Any(d => d.methodName == _sMethod));
        // Checks run from a missing button to a hidden screen, a hidden button, then a disabled
        // button or collider, so the message names the first cause that blocks the click.
        if (btn == null)
            return "no button " + _sMethod + " on " + _sScreen;
        if (!scrptScreen.gameObject.activeInHierarchy)
            return _sScreen + " is not shown: nothing happens";
        if (!btn.gameObject.activeInHierarchy)
            return _sMethod + " is hidden: nothing happens";
        if (!btn.enabled || !btn.collider.enabled)
            return _sMethod + " is disabled: nothing happens";
        // The click is delivered as an OnClick message to the button's object.
        btn.gameObject.SendMessage("OnClick");
        Engine.Frame();
        return "clicked " + _sScreen + " " + _sMethod;
    }

    static string Type(string _sScreen, string _sText)
    {
        // Only a shown screen counts, and only an active UIInput under it; the first one found
        // gets the text.
        GUI_Base scrptScreen = Screens().FirstOrDefault(s => s.GetType().Name == _sScreen && s.gameObject.activeInHierarchy);
        UIInput scrptInput = scrptScreen == null ? null : scrptScreen.GetComponentsInChildren<UIInput>().FirstOrDefault();
        if (scrptInput == null)
            return "no input shown on " + _sScreen;
        scrptInput.isSelected = true;
        scrptInput.value = _sText;
        Engine.Frame();
        return "typed " + _sText;
    }

    /// <summary>The active screens with their texts and buttons, the sounds playing, the visible 3D objects.</summary>
    static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GUI_Base scrptScreen in Screens().Where(s => s.gameObject.activeInHierarchy))
        {
            // A screen whose local x is not 0 is reported as moving.
            sb.AppendLine(scrptScreen.GetType().Name + (scrptScreen.transform.localPosition.x != 0 ? " (moving)" : string.Empty));
            // Skip(1) drops the screen's own transform, which comes first. Inactive children are
            // not listed, so shown means active.
            foreach (Transform trsf in scrptScreen.GetComponentsInChildren<Transform>().Skip(1))
            {
                GameObject go = trsf.gameObject;
                UILabel lbl = go.GetComponent<UILabel>();
                UIButton btn = go.GetComponent<UIButton>();
                GUI_CellRanking scrptRow = go.GetComponent<GUI_CellRanking>();
                // Cases are tried in order. A ranking row prints rank, name and score, and its own
                // labels are then skipped by the parent check. Multi-line label text is joined
                // with " / ". A trsf name prints its local position, and a go name without a label
                // prints shown.
                if (scrptRow != null)
                    sb.AppendLine("  row: " + scrptRow.lblPlayerRank.text + " " + scrptRow.lblPlayerName.text + " " + scrptRow.lblPlayerScore.text + (scrptRow.goBlackBar.activeSelf ? " (highlighted)" : string.Empty));
                else if (lbl != null && lbl.text != string.Empty && trsf.parent.GetComponent<GUI_CellRanking>() == null)
                    sb.AppendLine("  " + go.name + ": " + lbl.text.Replace("\n", " / "));
                else if (btn != null)
                    sb.AppendLine("  [" + go.name + "] " + (btn.enabled && btn.collider.enabled ? "enabled" : "disabled"));
                else if (go.name.StartsWith("trsf"))
                    sb.AppendLine("  " + go.name + " at " + trsf.localPosition);
                else if (go.name.StartsWith("go") && lbl == null)
                    sb.AppendLine("  " + go.name + " shown");
            }
        }
        // Only playing sources, with current time and clip length to two decimals.
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(s => s.isPlaying))
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "sound {0} {1:F2}/{2:F2} s{3}", source.clip.name, source.time, source.clip.length, source.loop ? " loop" : string.Empty));
        // Every fade object is listed with its alpha, so a screen left black shows as fade to
        // black 1.00.
        foreach (TWEAK_FadeToBlack scrptFade in Object.FindObjectsOfType(typeof(TWEAK_FadeToBlack)).Cast<TWEAK_FadeToBlack>())
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "fade to black {0:F2}", scrptFade.sprtBlack.alpha));
        foreach (GUIText txt in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.text != string.Empty))
            sb.AppendLine("text " + txt.name + ": " + txt.text);
        Camera cam = Camera.main;
        // Enabled renderers, placed in screen pixels through Camera.main; with no main camera,
        // none are listed.
        foreach (Renderer rend in Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled && cam != null))
        {
            Vector3 v = cam.WorldToScreenPoint(rend.transform.position);
            Animator ani = rend.GetComponent<Animator>();
            SpriteRenderer sprt = rend as SpriteRenderer;
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "object {0} at {1:F0} {2:F0}{3}{4}", rend.name, v.x, v.y, ani != null ? " playing " + ani.currentState : string.Empty,
                sprt != null && sprt.sprite != null ? " sprite " + sprt.sprite.name : string.Empty));
        }
        // TrimEnd drops the newline after the last line.
        return sb.ToString().TrimEnd();
    }

    #endregion
}
