// The two scenes and their prefabs, built in code in place of Unity's scene files. Art, sound
// and fonts are blank placeholders; every rule stays in the scripts of src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The two names that Register hands to the engine; Host loads Title at start.
    /// </summary>
    public const string Title = "Title Screen New";
    public const string Main = "Newest Super Ultimate Main Scene";

    // The route names CSVLoader.LoadFile knows, in the order of its files slots.
    public static readonly string[] Routes = {
        "StartScene", "Branch1_Date", "Branch11_ContinueDate", "Branch111_ConfessAlien", "Branch112_LilySerialMurderer",
        "Branch12_EndDate", "Branch121_BreakIn", "Branch122_Wait", "Branch2_LilyOnTheRun", "Branch21_LilyWroteMusic",
        "Branch211_TakeHerLyrics", "Branch212_LilyLove", "Branch22_BankRobber", "Branch221_YouAreACop",
        "Branch222_BecomeABankRobber", "Branch3_MeetTheGang", "Branch31_CafeWithFriends", "Branch311_LilyConfessionAndPet",
        "Branch312_YandereLily", "Branch32_DeadLily", "Branch321_KillTheWitnesses", "Branch322_TurnYourselvesIn",
        "Branch4_SuspiciousLily", "Branch41_OpenBag", "Branch411_NymxVicky", "Branch412_VickyLove",
        "Branch42_DontOpenBag", "Branch421_MakeLilyCry", "Branch422_SoulRitual", "TrueEnding", "SecretEnding", "EndScene" };

    // Each choice's signs: the route it leads to and its whichAmI code.
    static readonly Dictionary<string, int[]> Choices = new Dictionary<string, int[]> {
        { "Choice0", new[] { 1, 8, 15, 22 } }, { "Choice1", new[] { 2, 5 } }, { "Choice11", new[] { 3, 4 } },
        { "Choice12", new[] { 6, 7 } }, { "Choice2", new[] { 9, 12 } }, { "Choice21", new[] { 10, 11 } },
        { "Choice22", new[] { 13, 14 } }, { "Choice3", new[] { 16, 19 } }, { "Choice31", new[] { 17, 18 } },
        { "Choice32", new[] { 20, 21 } }, { "Choice4", new[] { 23, 26 } }, { "Choice41", new[] { 24, 25 } },
        { "Choice42", new[] { 27, 28, 29 } } };

    /// <summary>
    /// Every array that Fill makes has this many entries, each a blank named after the field and
    /// its index, e.g. CGImages0 to CGImages41.
    /// </summary>
    const int ArrayLength = 42;

    /// <summary>
    /// Host replaces this with its own writer before any scene is built.
    /// </summary>
    public static Action<string> Output = Console.WriteLine;
    /// <summary>
    /// The live scene's scripts. BuildTitle clears main and BuildMain clears title and menu, so
    /// Host tells the scenes apart by null checks.
    /// </summary>
    public static MainScript main;
    public static TitleScript title;
    public static TitleScreenMenu menu;

    /// <summary>
    /// The main scene's builder keeps routesFolder, so each load of that scene reads the CSV files
    /// afresh.
    /// </summary>
    public static void Register(string routesFolder)
    {
        Engine.RegisterScene(Title, BuildTitle);
        Engine.RegisterScene(Main, () => BuildMain(routesFolder));
    }

    // A route table that says when CSVLoader reads it.
    class RouteAsset : TextAsset
    {
        readonly string route;
        public RouteAsset(string route, string text) : base(text) { this.route = route; }
        /// <summary>
        /// Each read prints the route's name before the text, so the output shows when and how
        /// often a route is loaded.
        /// </summary>
        public override string text { get { Output("-- route: " + route); return base.text; } }
    }

    /// <summary>
    /// Every object gets a RectTransform. SetParent with false keeps the local position at zero
    /// under the parent.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The components are added before Engine.Prefab takes the object, and no Fill runs on it.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Obj(name);
        foreach (Type t in components) go.AddComponent(t);
        return Engine.Prefab(go);
    }

    /// <summary>
    /// setup runs before Fill, and Fill skips fields already set, so values set there survive, as
    /// the flyer's 22-entry myList does.
    /// </summary>
    static T Prefab<T>(string name, Action<T> setup = null) where T : MonoBehaviour
    {
        T script = Obj(name).AddComponent<T>();
        setup?.Invoke(script);
        Fill(script);
        Engine.Prefab(script.gameObject);
        return script;
    }

    // Plays the scene file's part: every unset public reference of a script gets a blank object,
    // component, placeholder asset or array of them, made under the script's own object.
    public static void Fill(Component script, params string[] runtimeOnly)
    {
        // DeclaredOnly limits this to fields that the script's own class declares. Fields already
        // set, which include every value-type field, and names listed in runtimeOnly are skipped.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (f.GetValue(script) != null || Array.IndexOf(runtimeOnly, f.Name) >= 0) continue;
            Type t = f.FieldType;
            // A trial blank for element f.Name+"0" tells whether the element type can be made. If
            // it cannot, the else branch asks Blank for the array type itself, which yields null.
            if (t.IsArray && Blank(t.GetElementType(), f.Name + "0", script.transform) != null)
            {
                Array a = Array.CreateInstance(t.GetElementType(), ArrayLength);
                for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i, script.transform), i);
                f.SetValue(script, a);
            }
            else f.SetValue(script, Blank(t, f.Name, script.transform));
        }
    }

    /// <summary>
    /// Transform and RectTransform are checked before the general Component case and return the
    /// RectTransform that Obj already made. Strings and other types return null, leaving the field
    /// unset.
    /// </summary>
    static object Blank(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject)) return Obj(name, parent);
        if (t == typeof(Transform) || t == typeof(RectTransform)) return Obj(name, parent).transform;
        if (typeof(Component).IsAssignableFrom(t)) return Obj(name, parent).AddComponent(t);
        if (t == typeof(Sprite)) return new Sprite(name);
        if (t == typeof(AudioClip)) return new AudioClip(name);
        if (t == typeof(TMP_FontAsset)) return new TMP_FontAsset(name);
        return null;
    }

    static void Off(params GameObject[] objects) { foreach (GameObject go in objects) go.SetActive(false); }

    /// <summary>
    /// Three are built: the title's, and the main scene's full and small ones. The sound object
    /// starts off and gets its volume component from TransitionSound.
    /// </summary>
    static GameObject Transition(bool small)
    {
        TransitionFade t = Prefab<TransitionFade>(small ? "Small Transition" : "Transition Camera");
        t.smolTransition = small;
        t.sound.SetActive(false);
        TransitionSound(t.sound);
        // Its blank characters must not answer the main scene's Find("Vicky") and Find("Nym").
        foreach (Transform c in new[] { t.Lily, t.Vicky, t.Nym }) c.name = "Transition " + c.name;
        return t.gameObject;
    }

    /// <summary>
    /// Makes one sign per route index, named and routed from Routes, and hands the choice object to
    /// Engine.Prefab.
    /// </summary>
    static GameObject BuildChoice(string name, int[] routes)
    {
        GameObject choice = Obj(name);
        Transform signs = Obj("Signs", choice.transform).transform;
        foreach (int r in routes)
        {
            SignBehavior sign = Add<SignBehavior>("Sign " + r, signs);
            sign.routeToGoTo = Routes[r];
            sign.isAChoice = true;
            sign.swayRange = 5f;
            // Takes the digits between the six-letter prefix and '_': "Branch11_ContinueDate" has
            // '_' at 8, giving Substring(6, 2) = "11". TrueEnding has no '_', so its code is
            // empty.
            string code = Routes[r].Substring(6, Routes[r].IndexOf('_') > 0 ? Routes[r].IndexOf('_') - 6 : 0);
            // Route 29 is TrueEnding, so it gets 555 and int.Parse never sees its empty code.
            sign.whichAmI = r == 29 ? 555 : int.Parse(code);
            sign.myText = Add<Text>("Text", sign.transform);
            // The label is the part after '_', e.g. "ContinueDate"; route 29 gets a fixed label
            // instead.
            sign.myText.text = r == 29 ? "Something else" : Routes[r].Substring(Routes[r].IndexOf('_') + 1);
        }
        return Engine.Prefab(choice);
    }

    // The options panel's controls, shown on the title and in the game's options menu.
    public class Options
    {
        /// <summary>
        /// Kept so that Host.Set and Host.Toggle can drive the same controls the player would.
        /// </summary>
        public ChangeSoundVolume music, sound, master, voices;
        public ChangeTextValue textSpeed, autoSpeed;
        public SetTextSpeed setTextSpeed;
        public StartUpScript wobble, gore, voicesToggle, shake;
    }

    /// <summary>
    /// Rebuilt by each scene's builder, so it refers to the current scene's panel.
    /// </summary>
    public static Options options;

    /// <summary>
    /// On the title, the dialogue text, auto slider and text speed holder are null. The auto speed
    /// then gets its own Slider, and SetTextSpeed sits on the Text Speed object. The master volume
    /// has no source, and voices is the only non-slider volume, with its own AudioSource.
    /// </summary>
    static Options BuildOptions(Transform parent, AudioSource musicSource, AudioSource soundSource, SuperTextMesh text, Slider autoSlider, GameObject textSpeedHolder)
    {
        Options o = new Options();
        ChangeSoundVolume Volume(string name, AudioSource source, bool isSlider)
        {
            ChangeSoundVolume v = Add<ChangeSoundVolume>(name, parent);
            v.myAudio = source;
            v.myBaseValue = 1f;
            v.isSlider = isSlider;
            v.mySlider = v.gameObject.AddComponent<Slider>();
            return v;
        }
        o.music = Volume("Music Volume", musicSource, true);
        o.music.isMusicAudio = true;
        o.sound = Volume("Sound Volume", soundSource, true);
        o.sound.isSoundEffects = true;
        o.master = Volume("Master Volume", null, true);
        o.master.isMasterVolume = true;
        o.voices = Volume("Voices", Add<AudioSource>("Voice", parent), false);
        o.voices.isVoices = true;
        o.textSpeed = Add<ChangeTextValue>("Text Speed", parent);
        o.textSpeed.isSlider = true;
        o.textSpeed.mySlider = o.textSpeed.gameObject.AddComponent<Slider>();
        o.textSpeed.myText = Add<Text>("Value", o.textSpeed.transform);
        o.autoSpeed = Add<ChangeTextValue>("Auto Speed", parent);
        o.autoSpeed.isSlider2 = true;
        o.autoSpeed.mySlider = autoSlider ?? o.autoSpeed.gameObject.AddComponent<Slider>();
        o.autoSpeed.myText = Add<Text>("Value", o.autoSpeed.transform);
        o.setTextSpeed = (textSpeedHolder ?? o.textSpeed.gameObject).AddComponent<SetTextSpeed>();
        o.setTextSpeed.myText1 = text;
        // SetTextSpeed reads the same slider that the text speed control drives.
        o.setTextSpeed.mySlider = o.textSpeed.mySlider;
        o.setTextSpeed.myText3 = Add<SuperTextMesh>("Example Text", parent);
        StartUpScript Toggle(string name, int which)
        {
            StartUpScript s = Add<StartUpScript>(name, parent);
            s.whichOne = which;
            s.myToggle = s.gameObject.AddComponent<Toggle>();
            return s;
        }
        // whichOne 1 to 4 tells the four StartUpScript toggles apart.
        o.wobble = Toggle("Wobble", 1);
        o.gore = Toggle("Gore", 2);
        o.voicesToggle = Toggle("Voices Toggle", 3);
        o.shake = Toggle("Shake", 4);
        return o;
    }

    static void BuildTitle()
    {
        // Cleared first so Host sees no main scene while the title is up.
        main = null;
        Camera cam = Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        AudioSource bgm = Add<AudioSource>("BGM");

        title = Add<TitleScript>("Title");
        // Set before Fill, so Fill leaves it in place.
        title.transitionObject = Transition(false);
        title.timing = 0.5f;
        Fill(title);
        // Slot 0 of CGImages is cleared after Fill made all 42.
        title.CGImages[0] = null;
        Off(title.clickBlock, title.cgBlackoutDaddy, title.cgStuff, title.snapStuff);

        menu = Add<TitleScreenMenu>("Menu");
        menu.BGM = bgm;
        // An empty array set before Fill keeps Fill from making 42 entries.
        menu.myStuff = new RectTransform[0];
        Fill(menu);
        Off(menu.options, menu.endings, menu.gallery, menu.credits, menu.music, menu.artContest, menu.fader.gameObject);
        // Moving stopper under the music panel hides the records along with that panel; Host's
        // record command checks this.
        menu.stopper.transform.SetParent(menu.music.transform);
        for (int i = 1; i <= 14; i++)
        {
            // Records 1 to 14, each with a disc numbered the same; Host's record n takes child
            // n-1.
            RecordSpin record = Add<RecordSpin>("Record " + i, menu.stopper.transform);
            MusicBlocker disc = Add<MusicBlocker>("Disc", record.transform);
            disc.whichOne = i;
            record.myRecord = disc.transform;
        }
        // The title has no dialogue, auto slider or holder, hence the nulls. TitleVolumes must
        // come after this, as it reads options.
        options = BuildOptions(menu.options.transform, bgm, Add<AudioSource>("Sounds"), null, null, null);
        TitleVolumes();

        for (int i = 1; i <= 18; i++)
        {
            EndingChecker check = Add<EndingChecker>("Ending Badge " + i, menu.endings.transform);
            check.myInt = i;
            check.myImage = Obj("Image", check.transform, false);
            // Badges 1, 10, 11, 12 and 14 also get a hidden gore image; among the snapshot badges
            // below, only 17 does.
            if (i == 1 || i == 10 || i == 11 || i == 12 || i == 14) check.myImage2 = Obj("Gore Image", check.transform, false);
        }
        for (int i = 1; i <= 32; i++)
        {
            SnapChecker check = Add<SnapChecker>("Snapshot Badge " + i, menu.gallery.transform);
            check.myInt = i;
            check.myImage = Obj("Image", check.transform, false);
            if (i == 17) check.myImage2 = Obj("Gore Image", check.transform, false);
        }
        Add<DestoryIfUnlocked>("Unlock Button", menu.transform);
        EndingStuff badges = Add<EndingStuff>("Ending Badges", menu.endings.transform);
        badges.isTitle = true;
        Fill(badges);

        // BuildPatting comes before DressTitle, which finds the Target object it makes.
        BuildPatting(cam);
        DressTitle(cam);
    }

    // Lily on the title: patting, the dress drag and the star bursts.
    static void BuildPatting(Camera cam)
    {
        Transform lily = Obj("Lily Rig").transform;
        // Patter gets a 2 by 2 collider.
        Obj("Patter", lily).AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        Add<PatScript>("Pat", lily).thisCam = cam;
        Add<IdleAnimations>("Idle", lily).headAnimator = Add<Animator>("Head Animator", lily);
        MoveTarget target = Add<MoveTarget>("Target", lily);
        // Target points at its own transform and is filled before its patted eyes and mouth are
        // switched off.
        target.target = target.transform;
        target.thisCam = cam;
        Fill(target);
        Off(target.pattedEye1, target.pattedEye2, target.pattedMouth);
        Intro intro = Add<Intro>("Intro", lily);
        intro.Lily = lily;
        intro.target = target.transform;
        // limiters2 is set before Fill, so it keeps these two entries with their joints instead of
        // getting 42 blanks.
        intro.limiters2 = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            intro.limiters2[i] = Obj("Limiter " + i, lily);
            intro.limiters2[i].AddComponent<HingeJoint2D>();
            intro.limiters2[i].AddComponent<TurnOffLimits>();
        }
        Fill(intro);
        Off(intro.newBow1, intro.newBow2);
        // Intro.Part3 switches on what its target carries, so MoveTarget2 sits beside MoveTarget.
        MoveTarget2 follower = target.gameObject.AddComponent<MoveTarget2>();
        follower.target = target.transform;
        follower.thisCam = cam;
        Fill(follower);
        // The head and the target rest with a slight lean.
        target.head.localEulerAngles = target.targetRotate.localEulerAngles = follower.head.localEulerAngles = new Vector3(0f, 0f, 6f);

        // Only the first dress stays on, with sweat emission off and the blush transparent.
        DressLift dress = Add<DressLift>("Dress", lily);
        Fill(dress);
        Off(dress.dress2, dress.dress3, dress.dress4, dress.dress5);
        dress.whichOne = 1;
        dress.sweat1.enableEmission = false;
        dress.sweat2.enableEmission = false;
        dress.blush.color = new Color(1f, 1f, 1f, 0f);
        // Five colliders at x = 10, one for each y from 1 to 5.
        for (int i = 1; i <= 5; i++) Obj("Dress " + i, lily).AddComponent<BoxCollider2D>().transform.localPosition = new Vector3(10f, i, 0f);

        Stars stars = Add<Stars>("Stars", lily);
        stars.myCam = cam;
        stars.starBurst = Prefab("Star Burst");
        Fill(stars);
        // The stars' particle starts with emission off; the burst is a separate prefab.
        stars.starsParticle.enableEmission = false;
        Add<TouchMove>("Pointer", lily);
        // A scene event starts Lily's entrance in Unity; here the host starts it the same way.
        intro.Invoke("Part0", 0f);
    }

    static void BuildMain(string routesFolder)
    {
        // Cleared so Host sees only the main scene's scripts.
        title = null;
        menu = null;
        GameObject holder = Obj("Cameras Holder");
        main = holder.AddComponent<MainScript>();
        MainScript ms = main;
        ms.routeToLoad = "StartScene";
        CSVLoader loader = Add<CSVLoader>("CSV Loader");
        // files has one slot per route, in the order of Routes. A route with no CSV in the folder
        // leaves its slot null; routes/StartScene.csv, for example, fills slot 0.
        loader.files = new TextAsset[Routes.Length];
        for (int i = 0; i < Routes.Length; i++)
        {
            string path = Path.Combine(routesFolder, Routes[i] + ".csv");
            if (File.Exists(path)) loader.files[i] = new RouteAsset(Routes[i], File.ReadAllText(path));
        }
        ms.CSVLoaderScript = loader.gameObject;

        ms.BGM = Add<AudioSource>("BGM");
        ms.charaCam = Add<Camera>("Character Camera", holder.transform);
        ms.Cam1 = ms.charaCam.transform;
        ms.Cam2Camera = Add<Camera>("Background Camera", holder.transform);
        ms.Cam2 = ms.Cam2Camera.transform;
        ms.Cam22 = ms.Cam2;
        ms.Cam2Camera.gameObject.AddComponent<RotateBackgroundCam>();
        Obj("CAM A").transform.position = new Vector3(0f, 5f, -10f);
        Obj("CB").transform.position = new Vector3(0f, -5f, 0f);
        Add<Camera>("UI Camera 2");
        ms.LilyHolder = Obj("Lily Holder").transform;
        ms.VickyHolder = Obj("Vicky").transform;
        ms.NymHolder = Obj("Nym").transform;
        ms.Lily = ms.LilyHolder;
        ms.Vicky = ms.VickyHolder;
        ms.Nym = ms.NymHolder;
        ms.Background = Add<SpriteRenderer>("Background");
        ms.originalBackground = ms.Background.transform;
        Transform canvas = Obj("Canvas Holder").transform;
        ms.canvasFront = Obj("Canvas Front", canvas).transform;
        ms.scenerFade = Add<Image>("Scene Fader", ms.canvasFront);
        ms.textBoxHolder = (RectTransform)Obj("Text Box Holder", canvas).transform;
        ms.textBoxHolder.gameObject.AddComponent<RotateTextBox>();
        ms.dialogue = Add<SuperTextMesh>("Dialogue", ms.textBoxHolder);
        // CompletedDrawing is added before ShowLine, so it runs first when a line finishes
        // drawing.
        ms.dialogue.onCompleteEvent += ms.CompletedDrawing;
        ms.dialogue.onCompleteEvent += () => ShowLine(ms);
        // The button is the holder's second child, after Dialogue, which is what GetChild(1) moves
        // 100 units down. Its 4 by 1 collider is what Host.Mouse's raycast hits.
        Add<Clicker>("Text Box Button", ms.textBoxHolder).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
        ms.textBoxHolder.GetChild(1).localPosition = new Vector3(0f, -100f, 0f);
        ms.contentHolder = Obj("Log Content", canvas);
        ms.autoSlider = Add<Slider>("Auto Slider", canvas);
        ms.optionsHolder = Obj("Options", canvas);
        // The sound effects source is made and stored in ms inside the call, before BuildOptions
        // uses it.
        options = BuildOptions(ms.optionsHolder.transform, ms.BGM, ms.SoundEffects = Add<AudioSource>("Sound Effects"), ms.dialogue, ms.autoSlider, ms.textBoxHolder.gameObject);

        DialogueLogStuff log = Prefab<DialogueLogStuff>("Log Entry");
        Off(log.myCharm1, log.myCharm2, log.myCharm3, log.myCharm4, log.myCharm5, log.myCharm6, log.myCharm7);
        ms.logPrefab = log.gameObject;
        foreach (KeyValuePair<string, int[]> c in Choices)
            typeof(MainScript).GetField(c.Key).SetValue(ms, BuildChoice(c.Key, c.Value));
        EndingStuff board = Prefab<EndingStuff>("Endings Board");
        board.endThingy = true;
        Off(board.newEnding, board.unlockEnding);
        ms.endingsBoard = board.gameObject;
        ms.transitionObject = Transition(false);
        ms.smolTransitionObject = Transition(true);
        ms.CGCanvasIns = CGCanvas("CG Canvas");
        ms.CGCanvasSecretIns = CGCanvas("CG Canvas Secret");
        VariableStalker box = Prefab<VariableStalker>("CG Text Box");
        box.whichOne = 3;
        ms.textBox2 = box.gameObject;
        ms.menuReturner = Prefab<MenuReturn>("Menu Returner").gameObject;
        ms.bushesDayIns = Prefab<Bushes>("Day Bushes").gameObject;
        ms.bushesNightIns = Prefab<Bushes>("Night Bushes").gameObject;
        ms.policeSirens = Prefab<FakePolice>("Police Sirens").gameObject;
        ms.hashLoveyDovey = Hashtag("Hashtag Lovey Dovey");
        ms.hashDisgusting = Hashtag("Hashtag Disgusting");
        ms.fire = Prefab("Fire", typeof(FireBehavior));
        ms.rapBeater = Prefab("Rap Beat", typeof(SpriteRenderer), typeof(RapBeat));
        RapBeat beat = ms.rapBeater.GetComponent<RapBeat>();
        beat.speed = 0.68f;
        beat.part1 = new AudioClip("part1");
        beat.part2 = new AudioClip("part2");
        ms.LilyIntro = Prefab<Introduction>("Lily Intro").gameObject;
        AddStreams streams = Prefab<AddStreams>("Streams");
        ms.streams = streams.gameObject;
        ms.endingFlyer = Prefab<EndingChooser>("Flyer", f =>
        {
            f.myTransform = f.transform;
            f.myList = new GameObject[22];
            for (int i = 0; i < 22; i++) f.myList[i] = Obj("Flyer " + i, f.myTransform, false);
        }).gameObject;
        ms.flyerPositions = new Transform[8];
        // Eight positions under the character camera.
        for (int i = 0; i < 8; i++) ms.flyerPositions[i] = Obj("Flyer Position " + i, ms.charaCam.transform).transform;
        ms.musicPopup = (RectTransform)Add<ChangeDescText>("Music Popup", canvas).transform;
        Fill(ms.musicPopup.GetComponent<ChangeDescText>());
        ms.speedlines = Add<Speedlines>("Speedlines", canvas).gameObject;
        Fill(ms.speedlines.GetComponent<Speedlines>());
        ms.snapshotter = Prefab("Snapshot Copy", typeof(Image));
        ms.mySnapshot = (RectTransform)Obj("Snapshot", canvas).transform;
        ms.snapshotImage = ms.mySnapshot.gameObject.AddComponent<Image>();
        // These seven fields get component-less prefabs named after the field.
        foreach (string name in new[] { "money", "lilyBeam", "endCard1", "endCard2", "fireworks", "sparks", "smoke" })
            typeof(MainScript).GetField(name).SetValue(ms, Prefab(name));

        ms.character = Obj("Name Box", canvas);
        ms.charms = new GameObject[10];
        for (int i = 0; i < 10; i++) ms.charms[i] = Obj("Charm " + i, ms.character.transform);
        // The listed fields stay null for the scripts to set while playing; Host reads a null
        // myChoice as no choice on screen.
        Fill(ms, "myChoice", "enderBoard", "menuReturnerer", "mySmolBoy", "newLog", "textBox22", "CGCanvas", "bushesDay",
            "bushesNight", "smokeHolder", "introThing", "mySnap", "mySnapshot2", "mySnapshot3", "mySnapshot4", "CGImageRect", "fader");
        // Slot 0 of both arrays is cleared after Fill made 42.
        ms.CGImages[0] = null;
        ms.snapshots[0] = null;
        // Physics is off for these three bodies from the start.
        foreach (Rigidbody2D body in new[] { ms.lilySunglasses.AddComponent<Rigidbody2D>(), ms.vickyMustache.AddComponent<Rigidbody2D>(), ms.nymMustache.AddComponent<Rigidbody2D>() })
            body.simulated = false;
        ms.originalBG.AddComponent<SpriteRenderer>();
        MainVolumes(ms);
        ms.reverb.enabled = false;
        ms.downShift = 0.05f;
        foreach (Behaviour filter in new Behaviour[] { ms.forwardScript, ms.forwardScript2, ms.forwardScript3, ms.forwardScript4, ms.blurScript, ms.drunkScript })
            filter.enabled = false;
        Off(ms.speedlines, ms.lilyBlood, ms.vickyBlood, ms.youGetStabbed1, ms.youGetStabbed2, ms.youGetStabbed3, ms.LilyEatVicky,
            ms.knife, ms.lilyBazooka, ms.lilySunglasses, ms.lilyHenshinSprite, ms.vickyMustache, ms.nymMustache, ms.logHolder,
            ms.optionsHolder, ms.eyeMenuThing, ms.autoButton, ms.autoButton2, ms.buttonHolderer, ms.scenerFade.gameObject,
            ms.scenerFadeCG.gameObject, ms.menuFader.gameObject, ms.zoomFade.gameObject, ms.whiteOut.gameObject, ms.snapshotFader.gameObject);
        // Runs last, so DressMain finds every field filled and every object in place.
        DressMain(ms);
    }

    /// <summary>
    /// A VariableStalker prefab with whichOne 1, where the CG text box uses 3.
    /// </summary>
    static GameObject CGCanvas(string name)
    {
        VariableStalker cg = Prefab<VariableStalker>(name);
        cg.whichOne = 1;
        return cg.gameObject;
    }

    /// <summary>
    /// Fill runs before rotateAmount is set, and the whole root, not just the tag, becomes the
    /// prefab.
    /// </summary>
    static GameObject Hashtag(string name)
    {
        GameObject root = Obj(name);
        Hashtags tag = Add<Hashtags>("Tag", root.transform);
        Fill(tag);
        tag.rotateAmount = 360f;
        return Engine.Prefab(root);
    }

    // Prints a line once it is drawn, as "Name: text".
    static void ShowLine(MainScript ms)
    {
        // Runs after each drawn line. Nothing prints for an empty line, and a missing or blank
        // name prints the text alone; name Nym and text Hi give "Nym: Hi".
        string text = SuperTextMesh.Plain(ms.dialogue.Text).Trim();
        if (text.Length == 0) return;
        string speaker = SuperTextMesh.Plain(ms.newName ?? "").Trim();
        Output(speaker.Length > 0 ? speaker + ": " + text : text);
    }
}
