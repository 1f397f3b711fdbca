/*
 * Runs a scripted visual novel scene one spreadsheet row at a time. Awake picks which script file
 * the loader reads. nextLine then copies row currentRow out of CSVLoader's static column lists
 * into the row fields, and either shows dialogue or calls the method named in the Command column
 * through Invoke. Each command method either advances at once with currentRow++ and nextLine, or
 * raises the shared waiter counter and lowers it later from an Invoke or tween chain, which is
 * what pauses the scene. Update turns clicks, Space, the scroll wheel, auto mode and Control-held
 * skipping into the same advance, but only while waiter is zero, and also drives camera shakes and
 * mouth flaps.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Threading;
using System.Globalization;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// One component holds every scene reference set in the Inspector plus the parsed row state. With
/// isTitleScreen set, it loads no script and plays no first row, and Update skips its skip, shake,
/// scroll and mouth handling.
/// </summary>
public class MainScript : MonoBehaviour
{
    public bool isTitleScreen;
    /// <summary>
    /// Script file name used when no ending or secret route is pending; WaitEndWithNewRoute
    /// overwrites it when a branch is picked.
    /// </summary>
    public string routeToLoad;
    public GameObject CSVLoaderScript;
    public GameObject stem;
    /// <summary>
    /// Set by StartCG and not cleared in this class. While it is true, sprite columns are ignored
    /// and changeCharaName2 leaves the portrait icons as they are.
    /// </summary>
    public bool CGMODE;
    public GameObject textBox, textBox2;
    public GameObject textBox22;
    public GameObject buttonHolderer;
    /// <summary>
    /// Typewriter text component. Its reading flag is true while characters are still being drawn,
    /// and clicked, Update and auto mode test it to choose between finishing the line and
    /// advancing.
    /// </summary>
    public SuperTextMesh dialogue;
    /// <summary>
    /// Speaker name label. StartCGPart2andahalf replaces it with the static name2, along with namer
    /// and nameFont, so later name changes land on the CG text box.
    /// </summary>
    public TextMeshProUGUI name;
    public static TextMeshProUGUI name2;
    public Transform namer;
    public static Transform namer2;
    public Transform charm;
    /// <summary>
    /// Portrait icons beside the name, indexed by speaker code. changeCharaName2 reads
    /// charms[Character] for codes up to 9 and charms[0] for larger ones, so the array needs at
    /// least ten entries.
    /// </summary>
    public GameObject[] charms;
    /// <summary>
    /// Index into the CSVLoader column lists of the row being played. Every advance increments it
    /// before calling nextLine, and WaitEndWithNewRoute resets it to 2 for a freshly loaded file.
    /// </summary>
    public int currentRow;
    public int currentColumn;
    /// <summary>
    /// Name shown last. nextLine compares newName with it to decide whether the name swap animation
    /// runs.
    /// </summary>
    public string oldName;
    public string newName;
    public string myString;
    public int myInt;
    /// <summary>
    /// Count of active holds. Click, scroll, auto and skip advances only run while it is zero, so
    /// every waiter++ in a command needs a matching decrement later, such as WaitEnd, RunEnd,
    /// StartCGPart4 or logsOff. Without one, the scene stops advancing.
    /// </summary>
    public int waiter;
    /// <summary>
    /// Copies of TargetObject and Position made by ZoomOut, because QuickFadeOut reads them after a
    /// delay.
    /// </summary>
    public string newTarget;
    public string newPosition;

    public Transform Cam1, Cam2, Cam22;
    public Camera Cam2Camera;
    public Camera charaCam;
    /// <summary>
    /// Rest positions the shake code returns the cameras to. Shake resets them to the origin;
    /// TimeMachine captures the cameras' current positions.
    /// </summary>
    Vector3 Cam1initialSpot;
    Vector3 Cam2initialSpot;
    /// <summary>
    /// Shake strengths that Update lowers each frame: shakeAmount moves both cameras, and
    /// shakeAmount2 moves the CG image holder sideways.
    /// </summary>
    private float shakeAmount, shakeAmount2;
    /// <summary>
    /// shakeAmount3 is the time machine shake, which Update raises each frame. downShift is the
    /// per-frame step that all three shakes use, each scaled differently.
    /// </summary>
    public float shakeAmount3, downShift;
    public GameObject speedlines;
    int x;
    public GameObject originalBG;
    /// <summary>
    /// CGCanvas holds whichever CG canvas instance is live, from either StartCGOnly or
    /// StartCGPart2; KillCGOnly and endCards act on it.
    /// </summary>
    public GameObject CGCanvasSecretIns, CGCanvasIns, CGCanvas;
    /// <summary>
    /// Shared static image on which StartCGOnly2, StartCGPart2andahalf and the CGEvent methods
    /// place and move the CG sprite.
    /// </summary>
    public static Image CGImage;
    public RectTransform CGImageRect;
    public static Transform CGImageHolder;
    public Vector3 CGImageInitialSpot;
    public Sprite CGImagePlaceholder;
    /// <summary>
    /// CG sprites indexed by the row's Extra value or endingNumber; a null entry shows
    /// CGImagePlaceholder instead.
    /// </summary>
    public Sprite[] CGImages;
    public Image snapshotFader;

    public AudioSource BGM;
    /// <summary>
    /// Track name kept across rows. ChangeBGM2 fires a second after ChangeBGM, when Dialogue
    /// already holds a later row, so the name is stored here first. After a rename it holds the
    /// display title sent to the popup.
    /// </summary>
    public string musicHolder;
    public AudioClip BigGoof, OrganicSampler, OrganicOrchestra, LovelyPlanet, ANiceDayOutside, ANiceDayOutsideAcoustic, CuteBeat, CuttingOnions, GhostWaltz, LilysSpookyNight, GottaRun, Payday, Epic1, Epic2, Epic3, LilysRap;
    /// <summary>
    /// Sound index saved by PlaySoundEffectWithWait for its delayed PlaySoundEffect2.
    /// </summary>
    public int whichSound;
    public AudioSource SoundEffects;
    public static AudioSource SoundEffects2;
    /// <summary>
    /// Effects picked by index, either from the Extra column or through fixed indices in several
    /// commands.
    /// </summary>
    public AudioClip[] sounds;
    public AudioClip changeSprite, sirenSound, ripSound, sunglassesSound, bazookaSound, bushesSound, bagRipSound, charaIntro, drumSound, paperSound, transitionSound;

    /// <summary>
    /// Spreadsheet data
    /// </summary>
    public int Type, Character, Extra;
    /// <summary>
    /// Row text fields. Dialogue is the line text, or a track name for the music commands. Command
    /// is the method name passed to Invoke, or the shown name for speaker code 5. The three sprite
    /// fields hold mood names, or the empty string for no change.
    /// </summary>
    public string Dialogue, Command, TargetObject, Position, LilySpriteNew, NymSpriteNew, VickySpriteNew;
    /// <summary>
    /// Row numeric fields. An empty Amount, Timing, X or Y cell leaves the previous row's value in
    /// place. An empty Z cell sets Z to 999, which Move reads as keeping the destination's own
    /// depth.
    /// </summary>
    public float Amount, Timing, X, Y, Z;

    /// <summary>
    /// Game Objects
    /// </summary>
    public Transform Lily, Vicky, Nym, LilyHolder, VickyHolder, NymHolder;
    public SpriteRenderer LilySpriter, LilyEyesSpriter, LilyMouthSpriter, VickySpriter, VickyEyesSpriter, VickyMouthSpriter, NymSpriter, NymEyesSpriter, NymMouthSpriter;
    public SpriteRenderer LilySpriter2, VickySpriter2, NymSpriter2;
    public Sprite[] LilySprite;
    public Sprite[] LilyEyesSprite;
    public Sprite[] LilyMouthSprite;
    public Sprite[] VickySprite;
    public Sprite[] VickyEyesSprite;
    public Sprite[] VickyMouthSprite;
    public Sprite[] NymSprite;
    public Sprite[] NymEyesSprite;
    public Sprite[] NymMouthSprite;
    /// <summary>
    /// Guards that stop a new head bob from starting while the last one plays; each is cleared by
    /// an Invoke a little before its bob tween ends.
    /// </summary>
    public bool lilyPunch, nymPunch, vickyPunch;

    public GameObject myChoice;
    public GameObject Choice0, Choice1, Choice11, Choice12, Choice2, Choice21, Choice22, Choice3, Choice31, Choice32, Choice4, Choice41, Choice42;
    public Transform canvasFront;

    /// <summary>
    /// True while a mouth flap cycle runs. Update starts a cycle only when it is false, and the
    /// last step of each cycle clears it 0.3 s later.
    /// </summary>
    public bool mouthMove;
    /// <summary>
    /// Three mouth frames for the current mood: index 0 is the rest frame, and 1 and 2 are the
    /// frames the flap cycle alternates through. changeCharaSprite refills them when the mood
    /// changes.
    /// </summary>
    public Sprite[] lilyMouthSpritesToUse;
    public Sprite[] vickyMouthSpritesToUse;
    public Sprite[] nymMouthSpritesToUse;

    public SpriteRenderer zoomFade;
    public Image scenerFade;
    public Image scenerFadeCG;
    public Image fader;

    /// <summary>
    /// One-shot flags set by AddJitter and AddWave. nextLine puts a jitter or wave tag in front of
    /// the next line's text and clears the flag. Jitter wins if both are set, and the wave flag
    /// then waits for the line after.
    /// </summary>
    public bool jitterNextLine;
    public bool waveNextLine;
    public GameObject lilyHolder1, lilyHolder2, lilyHolder3, starser, paper;
    public Transform lilyName;
    public SpriteRenderer whiteOut;
    public static SpriteRenderer whiteOutCG;
    public GameObject lilySheet;
    public Transform lilyBlack, lilyShadow;
    public GameObject LilyIntro, introThing;

    public Image menuFader;
    public RectTransform textBoxHolder;
    public GameObject menuReturner;
    public Transform menuReturnerHolder;
    public GameObject menuReturnerer;
    /// <summary>
    /// Stops EyeMenu from raising waiter a second time while the text box is already hidden;
    /// OptionsMenuOff clears it.
    /// </summary>
    public bool eyeMenuBool;
    public RectTransform musicPopup;

    /// <summary>
    /// Set in Awake. It is true when a branch or the end scene file is loaded, and false for the
    /// starting route and the first secret ending. While it is false, nextLine passes over every
    /// Type 4 row.
    /// </summary>
    public bool loadingRoute;

    /// <summary>
    /// This is for the special FX
    /// </summary>
    public GameObject vickyMustache, nymMustache, policeSirens, money, lilySunglasses, lilyBazooka, bushesDayIns, bushesNightIns, bushesDay, bushesNight, bushesHolder;
    public GameObject lilyBeam, lilyHenshinSprite, rapBeater;
    public GameObject lilyBlood, vickyBlood;
    public Animator CamAnimation;
    public GameObject endCard1, endCard2, hashLoveyDovey, hashDisgusting;
    public AudioReverbZone reverb;
    public CameraFilterPack_Blur_Blurry blurScript;
    public GameObject streams, fire, fireworks, sparks, smoke, smokeHolder, youGetStabbed1, youGetStabbed2, youGetStabbed3, LilyEatVicky, knife;
    public CameraFilterPack_FX_Drunk drunkScript;

    //Skipping
    public float skipWait;
    /// <summary>
    /// True while Left Control is held; Update then advances every 0.2 s of scaled time while
    /// waiter is zero.
    /// </summary>
    public bool skipping;

    /// <summary>
    /// Sources whose pitch follows the skip speed, 2.5 while skipping and 1 otherwise, matching
    /// Time.timeScale.
    /// </summary>
    public AudioSource sounds1;
    public AudioSource sounds2;
    public AudioSource sounds3;
    public AudioSource sounds4;

    /// <summary>
    /// Filter switched on by startSkip and off by skipStop.
    /// </summary>
    public CameraFilterPack_TV_VHS_Rewind forwardScript;
    public CameraFilterPack_VHS_Tracking forwardScript2;
    public CameraFilterPack_TV_VHS_Rewind forwardScript3;
    public CameraFilterPack_VHS_Tracking forwardScript4;

    //Log
    public GameObject logPrefab;
    /// <summary>
    /// Parent of the log entries, oldest first; nextLine destroys child 0 once the count reaches
    /// 21.
    /// </summary>
    public GameObject contentHolder;
    public Scrollbar myBar;
    public GameObject newLog, logHolder, optionsHolder, eyeMenuThing;
    /// <summary>
    /// Raw dialogue cell without voice, jitter or wave tags; this is the text written to the log.
    /// </summary>
    public string backupString;
    /// <summary>
    /// Count of log entries ever added; it keeps growing after the cap is reached.
    /// </summary>
    public int logCounter;

    //Snapshots
    public RectTransform mySnapshot;
    public Image snapshotImage;
    public Sprite snapshotPlaceHolder;
    /// <summary>
    /// Snapshot sprites by Extra index; snapshotFinal uses entries 29 to 31 directly. A null entry
    /// falls back to snapshotPlaceHolder.
    /// </summary>
    public Sprite[] snapshots;
    public AudioClip snapshotSound;
    public GameObject snapshotter;
    public RectTransform mySnapshot2, mySnapshot3, mySnapshot4;
    public GameObject mySnap;

    //Character
    public GameObject character;
    public TMP_Text nameFont;
    public static TMP_Text nameFont2;
    public TMP_FontAsset FontLily;
    public TMP_FontAsset FontNym;
    public TMP_FontAsset FontVicky;
    public TMP_FontAsset FontUnknown;
    public TMP_FontAsset FontYou, FontYouThinking;

    //Transitions
    public GameObject transitionObject, smolTransitionObject, mySmolBoy;

    //Backgrounds
    public Sprite[] BGSprite;
    /// <summary>
    /// Background renderer; BGChange sets its sprite from BGSprite[Extra], and the time machine
    /// sequence scales it from zero.
    /// </summary>
    public SpriteRenderer Background;
    public Transform originalBackground;

    /// <summary>
    /// Covers the screen with the transition prefab, then after 1.5 s hands over to
    /// transitionToStart for the scene load; goMenuReturn and ENDGAME both end up here.
    /// </summary>
    private void Transition()
    {
        Instantiate(transitionObject, new Vector3(0f, 0f, -30f), Quaternion.identity);
        Invoke("transitionToStart", 1.5f);
    }

    private void transitionToStart()
    {
        // Same test as the first one in Awake. If the secret ending is unlocked, ending 18 has
        // been seen and ENDGAME is still 0, the story scene is loaded again so its Awake picks the
        // end scene file and sets ENDGAME to 1. Any other case returns to the title screen.
        if(PlayerPrefs.GetInt("SecretEndingUnlocked") == 1 && PlayerPrefs.GetInt("Ending18") == 1 && PlayerPrefs.GetInt("ENDGAME") == 0)
        {
            SceneManager.LoadSceneAsync("Newest Super Ultimate Main Scene");
        }
        else
        {
            SceneManager.LoadSceneAsync("Title Screen New");
        }
    }

    /// <summary>
    /// Plays a short in-scene cut: the text box drops, the transition sound plays, and 0.9 s later
    /// the next row plays. The cover object stays until SmallTransitionOff.
    /// </summary>
    private void SmallTransition()
    {
        mySmolBoy = Instantiate(smolTransitionObject, new Vector3(0f, 0f, -30f), Quaternion.identity);
        textBoxHolder.DOAnchorPosY(-218f, 0.3f).SetEase(Ease.InQuad);
        SoundEffects.PlayOneShot(transitionSound);
        Invoke("transitionpt2", 0.9f);
    }

    private void transitionpt2()
    {
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Tells the cover object to leave, then after 1.5 s raises the text box and runs WaitEnd. This
    /// method raises no hold itself, so WaitEnd's decrement expects one taken earlier, for example
    /// by WaitNoEnd. Otherwise waiter drops below zero and input stops advancing.
    /// </summary>
    private void SmallTransitionOff()
    {
        mySmolBoy.SendMessage("bye2");
        Invoke("WaitEnd", 1.5f);
        Invoke("SmallTransitionOffPt2", 1.5f);
    }

    private void SmallTransitionOffPt2()
    {
        textBoxHolder.DOAnchorPosY(0f, 0.3f).SetEase(Ease.OutQuad);
    }
    /// <summary>
    /// Mono Functions
    /// </summary>
    void Awake()
    {
        // Parsing with the invariant culture keeps decimal points in the sheet readable on locales
        // that use commas; nextLine also passes an explicit en-US culture.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // Frame rate is capped at 30, so per-frame steps such as the shake decay in Update run at
        // most about 30 times a second.
        Application.targetFrameRate = 30;
        // Stays true unless the starting route or the first secret ending is chosen below; it
        // decides whether Type 4 rows run.
        loadingRoute = true;
        if (isTitleScreen == false)
        {
            // End scene check comes first: secret ending unlocked, ending 18 seen and ENDGAME
            // still 0. ENDGAME is set to 1 straight away, so this file is chosen only once.
            if (PlayerPrefs.GetInt("SecretEndingUnlocked") == 1 && PlayerPrefs.GetInt("Ending18") == 1 && PlayerPrefs.GetInt("ENDGAME") == 0)
            {
                CSVLoaderScript.SendMessage("LoadFile", "EndScene");
                PlayerPrefs.SetInt("ENDGAME", 1);
            } 
            else if (PlayerPrefs.GetInt("SecretEndingUnlocked") == 1 && PlayerPrefs.GetInt("Ending18") == 0 && PlayerPrefs.GetInt("endingToLoad") == 0)
            {
                CSVLoaderScript.SendMessage("LoadFile", "SecretEnding");
                loadingRoute = false;
            } else if (PlayerPrefs.GetInt("endingToLoad") == 111)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch111_ConfessAlien");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 112)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch112_LilySerialMurderer");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 121)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch121_BreakIn");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 122)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch122_Wait");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 211)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch211_TakeHerLyrics");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 212)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch212_LilyLove");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 221)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch221_YouAreACop");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 222)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch222_BecomeABankRobber");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 311)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch311_LilyConfessionAndPet");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 312)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch312_YandereLily");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 321)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch321_KillTheWitnesses");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 322)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch322_TurnYourselvesIn");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 411)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch411_NymxVicky");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 412)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch412_VickyLove");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 421)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch421_MakeLilyCry");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 422)
            {
                CSVLoaderScript.SendMessage("LoadFile", "Branch422_SoulRitual");
            }
            else if (PlayerPrefs.GetInt("endingToLoad") == 17)
            {
                CSVLoaderScript.SendMessage("LoadFile", "TrueEnding");
            } else if (PlayerPrefs.GetInt("endingToLoad") == 18)
            {
                CSVLoaderScript.SendMessage("LoadFile", "SecretEnding");
            }
            else
            {
                // No pending code: the Inspector route plays, with Type 4 rows skipped.
                CSVLoaderScript.SendMessage("LoadFile", routeToLoad);
                loadingRoute = false;
            }
        }
        // Cleared after every Awake, so a code is used once and a later load of this scene falls
        // back to the default route.
        PlayerPrefs.SetInt("endingToLoad", 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Skipped on the title screen. If a transition camera clone survived the scene load, byer
        // dismisses it after 0.3 s.
        if (isTitleScreen == false)
        {
            GameObject transObj = GameObject.Find("Transition Camera(Clone)");
            if (transObj != null)
            {
                Invoke("byer", 0.3f);
            }
            // Plays the row at currentRow as set in the Inspector; no increment happens before the
            // first row.
            nextLine();
            SoundEffects2 = SoundEffects;
            // Restores the saved auto speed and shows it on the slider; a key that was never saved
            // reads as 0.
            autoSpeed = PlayerPrefs.GetFloat("AutoSpeed");
            autoSlider.value = autoSpeed;
            // Track 8 is unlocked on every story scene start; FadeInBGM sets the same key for Cute
            // Beat.
            PlayerPrefs.SetInt("Music8", 1);
        }
        // Unity Ads is initialised on the title screen and in story scenes alike.
        Advertisement.Initialize("YOUR_GAME_ID");
    }

    private void byer()
    {
        // Looks the clone up again instead of keeping the reference found in Start, then sends it
        // bye.
        GameObject transObj = GameObject.Find("Transition Camera(Clone)");
        transObj.SendMessage("bye");
    }

    void BGChange()
    {
        // The camera Animator is switched off and the background camera's size reset to 1 before
        // the sprite swap, so a run animation does not carry into the new background.
        CamAnimation.enabled = false;
        Cam2Camera.orthographicSize = 1f;
        Background.sprite = BGSprite[Extra];
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Only the target name Background is handled; any other TargetObject just advances. Scale goes
    /// to Amount over Timing seconds.
    /// </summary>
    void ZoomBackground()
    {
        if (TargetObject == "Background")
            originalBackground.DOScale(Amount, Timing).SetEase(Ease.InOutSine);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Dims the screen and spawns the confirm panel at a far-off point, then parents it under the
    /// holder at its origin with unit scale.
    /// </summary>
    public void ReturnToMenu()
    {
        scenerFadeCG.gameObject.SetActive(true);
        scenerFadeCG.DOFade(0.7f, 0.5f);
        menuReturnerer = Instantiate(menuReturner, new Vector3(1000f, 1000f, 1000f), Quaternion.identity);
        menuReturnerer.transform.parent = menuReturnerHolder;
        menuReturnerer.transform.localPosition = new Vector3(0f, 0f, 0f);
        menuReturnerer.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void cancelMenuReturn()
    {
        // The panel slides down over 0.3 s and is destroyed at 0.35 s, just after the slide, while
        // the dim fades out.
        menuReturnerer.GetComponent<RectTransform>().DOAnchorPosY(-22f, 0.3f).SetEase(Ease.InSine);
        Destroy(menuReturnerer, 0.35f);
        scenerFadeCG.DOFade(0f, 0.3f);
    }

    public void goMenuReturn()
    {
        // Invoke with zero delay runs Transition on a later update rather than inside this call.
        Invoke("Transition", 0f);
    }

    /// <summary>
    /// Starts the endings board. Skipping is stopped and then blocked through enderOn. waiter is
    /// raised, and nothing in this chain lowers it.
    /// </summary>
    void Ender()
    {
        skipStop();
        enderOn = true;
        waiter++;
        scenerFadeCG.gameObject.SetActive(true);
        scenerFadeCG.DOFade(0.4f, 0.5f);
        Invoke("Ender2", 0.3f);
    }

    void Ender2()
    {
        // Spawns the board out of view, parents it under the holder at its origin and slides it up
        // to 434 over 0.3 s; Ender3 runs one second later.
        enderBoard = Instantiate(endingsBoard, new Vector3(1000f, 1000f, 1000f), Quaternion.identity);
        enderBoard.transform.parent = enderBoardHolder;
        enderBoard.transform.localPosition = new Vector3(0f, 0f, 0f);
        enderBoard.transform.localScale = new Vector3(1f, 1f, 1f);
        enderBoard.GetComponent<RectTransform>().DOAnchorPosY(434f, 0.3f).SetEase(Ease.OutSine);
        Invoke("Ender3", 1f);
    }

    void Ender3()
    {
        // endingNumber is only set by StartCG, so the ending unlocked is the one from the last
        // StartCG row.
        enderBoard.SendMessage("Unlock", endingNumber);
    }

    void ENDGAME()
    {
        // SendMessage reaches the private Transition on this same object, which covers the screen
        // and loads the next scene.
        gameObject.SendMessage("Transition");
    }

    /// <summary>
    /// Begins a full CG ending. It raises waiter, stops skipping, blanks the pending name and
    /// stores Extra as endingNumber, then fades to black over one second before StartCGPart2 builds
    /// the CG canvas. StartCGPart4 releases the hold.
    /// </summary>
    void StartCG()
    {
        waiter++;
        skipStop();
        newName = " ";
        endingNumber = Extra;
        scenerFadeCG.gameObject.SetActive(true);
        scenerFadeCG.DOFade(1f, 1f);
        CGMODE = true;
        Invoke("StartCGPart2", 1f);
    }

    void StartCGOnly()
    {
        // Shows a CG without moving the text box. The canvas is spawned here, and 0.1 s later
        // StartCGOnly2 sets the image and advances.
        CGCanvas = Instantiate(CGCanvasSecretIns, new Vector3(999f, 999f, 999f), Quaternion.identity);
        Invoke("StartCGOnly2", 0.1f);
    }

    void StartCGOnly2()
    {
        // The null check is made on the unmapped index; the remapped entry is used without being
        // checked.
        if (CGImages[Extra] != null)
        {
            // GoreToggle 1 swaps five CG indices for other entries in the array. Extra itself is
            // overwritten, which lasts only until nextLine reads the next row.
            if (PlayerPrefs.GetInt("GoreToggle") == 1)
            {
                if (Extra == 10)
                {
                    Extra = 19;
                }
                if (Extra == 11)
                {
                    Extra = 20;
                }
                if (Extra == 12)
                {
                    Extra = 21;
                }
                if (Extra == 14)
                {
                    Extra = 22;
                }
                if (Extra == 1)
                {
                    Extra = 23;
                }
            }

            CGImage.sprite = CGImages[Extra];
        }
        else
        {
            CGImage.sprite = CGImagePlaceholder;
        }
        currentRow++;
        nextLine();
    }

    void KillCGOnly()
    {
        // Destroys whichever canvas CGCanvas currently points to.
        Destroy(CGCanvas);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Builds the CG layout. It spawns the CG canvas and a second text box, then moves the button
    /// holder and the dialogue object into that text box at fixed positions and scale. The dialogue
    /// component is the same object, so later dialogue.Text writes appear in the new box.
    /// </summary>
    void StartCGPart2()
    {
        CGCanvas = Instantiate(CGCanvasIns, new Vector3(999f, 999f, 999f), Quaternion.identity);
        textBox22 = Instantiate(textBox2, new Vector3(999f, 999f, -2f), Quaternion.identity);

        GameObject theGuy = dialogue.gameObject;

        buttonHolderer.transform.parent = textBox22.transform;
        buttonHolderer.transform.localScale = new Vector3(1f, 1f, 1f);
        buttonHolderer.GetComponent<RectTransform>().anchoredPosition = new Vector3(-68f, -5f, -1f);
        buttonHolderer.SetActive(true);

        theGuy.transform.parent = textBox22.transform;
        theGuy.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        theGuy.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        theGuy.GetComponent<RectTransform>().anchoredPosition = new Vector3(-33f, 123.35f, -2f);
        Invoke("StartCGPart2andahalf", 0.1f);
    }

    void StartCGPart2andahalf()
    {
        // From here on, name, namer and nameFont refer to the static CG versions, so every later
        // name change is drawn there.
        name = name2;
        // This differs from the blank name StartCG set, so the next dialogue row runs
        // changeCharaName against the new labels unless its name is this same string.
        oldName = "haha";
        namer = namer2;
        nameFont = nameFont2;
        dialogue.Text = " ";
        textBox.SetActive(false);
        stem.SetActive(false);
        if (CGImages[endingNumber] != null)
        {
            // Same gore remap as StartCGOnly2, made on a local copy so endingNumber keeps the real
            // ending for Ender3.
            int newHolder = endingNumber;
            if (PlayerPrefs.GetInt("GoreToggle") == 1)
            {
                if (newHolder == 10)
                {
                    newHolder = 19;
                }
                if (newHolder == 11)
                {
                    newHolder = 20;
                }
                if (newHolder == 12)
                {
                    newHolder = 21;
                }
                if (newHolder == 14)
                {
                    newHolder = 22;
                }
                if (newHolder == 1)
                {
                    newHolder = 23;
                }
            }

                CGImage.sprite = CGImages[newHolder];
        }
        else
        {
            CGImage.sprite = CGImagePlaceholder;
        }
        // Ending 18 plays a scripted pan before the text box returns. That chain runs 1.1 + 6 +
        // 1.1 + 2 = 10.2 s until StartCGPart4 releases the hold, against 2 s for any other ending.
        if (endingNumber == 18)
        {
            CGEvent2();
        } else
        {
            Invoke("StartCGPart3", 1.5f);
            Invoke("StartCGPart4", 2f);
        }
        // The text box is hidden at once and the black cover starts lifting; StartCGPart3 brings
        // the box back at 1.5 s.
        textBoxHolder.DOAnchorPosY(-246f, 0f).SetEase(Ease.InSine);
        scenerFade.DOFade(0f, 0f);
        scenerFadeCG.DOFade(0f, 1f);
    }

    void StartCGPart3()
    {
        textBoxHolder.DOAnchorPosY(0f, 0.5f).SetEase(Ease.OutSine);
    }

    void StartCGPart4()
    {
        // Releases the hold taken in StartCG and plays the next row.
        waiter--;
        currentRow++;
        nextLine();
    }
    /// <summary>
    /// Zooms into the CG. It moves the anchor, stretches the bottom and top offsets through the two
    /// setters below, and doubles the scale, all over one second. It then advances without waiting.
    /// </summary>
    void CGEvent1()
    {
        CGImageRect = CGImage.gameObject.GetComponent<RectTransform>();
        CGImageRect.DOAnchorPos(new Vector2(65f, 50f), 1f).SetEase(Ease.OutSine);
        // DOTween.To drives a plain float, so MoveCGBottom writes each step back into offsetMin.y;
        // MoveCGTop does the same for offsetMax.y.
        DOTween.To(MoveCGBottom, CGImageRect.offsetMin.y, -610f, 1f);
        DOTween.To(MoveCGTop, CGImageRect.offsetMax.y, 17f, 1f);
        CGImage.transform.DOScale(new Vector3(2f, 2f, 2f), 1f).SetEase(Ease.OutSine);
        currentRow++;
        nextLine();
    }

    void MoveCGBottom(float newGuy)
    {
        CGImageRect.offsetMin = new Vector2(CGImageRect.offsetMin.x, newGuy);
    }

    void MoveCGTop(float newGuy)
    {
        CGImageRect.offsetMax = new Vector2(CGImageRect.offsetMax.x, newGuy);
    }

    /// <summary>
    /// Snaps the CG to a zoomed framing with zero-length tweens. CGEvent22 then pans it over 4 s,
    /// CGEvent23 fades to black, and CGEvent24 resets the framing while the screen is black.
    /// </summary>
    void CGEvent2()
    {
        CGImageRect = CGImage.gameObject.GetComponent<RectTransform>();
        CGImageRect.DOAnchorPos(new Vector2(535f, 350f), 0f).SetEase(Ease.OutSine);
        CGImage.transform.DOScale(new Vector3(1.71f, 1.71f, 1.71f), 0f).SetEase(Ease.OutSine);
        Invoke("CGEvent22", 1.1f);
    }

    void CGEvent22()
    {
        CGImageRect.DOAnchorPos(new Vector2(535f, 0f), 4f).SetEase(Ease.InOutSine);
        Invoke("CGEvent23", 6f);
    }

    void CGEvent23()
    {
        scenerFadeCG.gameObject.SetActive(true);
        scenerFadeCG.DOFade(1f, 1f);
        Invoke("CGEvent24", 1.1f);
    }

    void CGEvent24()
    {
        // Position and scale jump back to their resting values under the black cover, then the
        // cover lifts over one second.
        CGImageRect.DOAnchorPos(new Vector2(0f, 0f), 0f).SetEase(Ease.OutSine);
        CGImage.transform.DOScale(new Vector3(0.7025824f, 0.7025824f, 0.7025824f), 0f).SetEase(Ease.OutSine);
        scenerFade.DOFade(0f, 0f);
        scenerFadeCG.DOFade(0f, 1f);
        Invoke("StartCGPart3", 1.5f);
        Invoke("StartCGPart4", 2f);
    }

    void ReverbOn()
    {
        // Turns the reverb zone on at whatever room level it last had.
        reverb.enabled = true;
        currentRow++;
        nextLine();
    }

    void ReverbOff()
    {
        // The room level is tweened from -1000 to -10000 over 5 s, and the zone is disabled at 5.1
        // s, once the ramp has finished.
        DOTween.To(changeReverb, -1000f, -10000f, 5f);
        DOTween.To(changeBlur, 3f, 0f, 5f);
        Invoke("turnEmOff", 5.1f);
        currentRow++;
        nextLine();
    }

    void changeReverb(float myFloat)
    {
        // Tween setter. AudioReverbZone.room takes an int, so each float step is rounded; for
        // example -5499.6 becomes -5500.
        reverb.room = Mathf.RoundToInt(myFloat);
    }

    void changeBlur(float myFloat)
    {
    }

    void turnEmOff()
    {
        reverb.enabled = false;
    }

    /// <summary>
    /// Starts at the quiet end, -10000, with zero-length tweens, then ramps the room level up to
    /// -1000 over 7 s instead of switching on at full strength as ReverbOn does.
    /// </summary>
    void ReverbOn2()
    {
        reverb.enabled = true;
        DOTween.To(changeReverb, -1000f, -10000f, 0f);
        DOTween.To(changeBlur, 5f, 0f, 0f);
        DOTween.To(changeReverb, -10000f, -1000f, 7f);
        DOTween.To(changeBlur, 0f, 5f, 8f);
        currentRow++;
        nextLine();
    }

    void ReverbOff2()
    {
        // Same ramp down as ReverbOff but over 0.1 s, with the zone disabled at 0.5 s.
        DOTween.To(changeReverb, -1000f, -10000f, 0.1f);
        DOTween.To(changeBlur, 5f, 0f, 0.1f);
        Invoke("turnEmOff", 0.5f);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Debounce timer. A click or scroll advance sets it to 0.14 s and Update counts it down, so a
    /// second advance needs at least that gap.
    /// </summary>
    public float goAgain;
    /// <summary>
    /// Textbox Functions
    /// </summary>
    public void clicked()
    {
        // A press while text is still typing only completes the line, and the next press advances.
        // Both start the 0.14 s debounce, and both are ignored while any hold is active.
        if (waiter == 0 && goAgain <= 0f)
        {
            goAgain = 0.14f;
            if (dialogue.reading == true)
            {
                dialogue.SkipToEnd();
            }
            else
            {
                currentRow++;
                nextLine();
            }
        }
    }

    public void CompletedDrawing()
    {
        // In auto mode this replaces the 5000 set by nextLine with autoSpeed, so Update's
        // countdown uses the chosen delay.
        if (autoMode == true)
        {
            autoTime = autoSpeed;
        }
    }

    public void CompletedUnreading()
    {
        // Advances a row without checking waiter or the debounce.
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Plays the run animation as a scene change. The text box drops and the row index moves on at
    /// once, but the next row plays after 1 s. The hold lasts until RunEnd at 1.1 s, so that row
    /// cannot be advanced during its first 0.1 s.
    /// </summary>
    public void RunStart()
    {
        waiter++;
        textBoxHolder.DOAnchorPosY(-218f, 0.3f).SetEase(Ease.InQuad);
        CamAnimation.enabled = true;
        CamAnimation.Play("Run animation");
        SoundEffects.PlayOneShot(sounds[13]);
        currentRow++;
        Invoke("nextLine", 1f);
        Invoke("RunEnd", 1.1f);
    }

    /// <summary>
    /// Lighter variant: the text box stays up, the hold lasts 2 s, and RunEnd2 also switches the
    /// Animator off, which RunEnd does not.
    /// </summary>
    public void RunStartSmall()
    {
        waiter++;
        CamAnimation.enabled = true;
        CamAnimation.Play("Run animation2");
        SoundEffects.PlayOneShot(sounds[13]);
        currentRow++;
        Invoke("nextLine", 1f);
        Invoke("RunEnd2", 2f);
    }

    public void RunEnd2()
    {
        CamAnimation.enabled = false;
        waiter--;
    }

    public void RunEnd()
    {
        waiter--;
    }

    /// <summary>
    /// Restores normal speed. Besides key release, StartCG, Ender and TimeMachine call it, so
    /// skipping ends when those sequences begin.
    /// </summary>
    public void skipStop()
    {
        skipping = false;
        forwardScript.enabled = false;
        Time.timeScale = 1f;
        sounds1.pitch = 1f;
        sounds2.pitch = 1f;
        sounds3.pitch = 1f;
        sounds4.pitch = 1f;
    }

    public void setAuto(float myFloat)
    {
        // Takes the speed from the slider itself rather than from the argument.
        autoSpeed = autoSlider.value;
    }

    /// <summary>
    /// Toggles auto mode. Turning it off parks autoTime at 5000 so the countdown does not reach
    /// zero. Turning it on starts a countdown of autoSpeed straight away.
    /// </summary>
    public void autoOn()
    {
        if (autoMode == false){
            autoMode = true;
            autoTime = autoSpeed;
            autoButton.SetActive(true);
            autoButton2.SetActive(true);
        } else
        {
            autoTime = 5000f;
            autoMode = false;
            autoButton.SetActive(false);
            autoButton2.SetActive(false);
        }
    }

    public void startSkip()
    {
        // Runs game time and the four tracked sources at 2.5 times speed. It is blocked once the
        // endings board is up and ignored if skipping is already on.
        if (enderOn == false && skipping == false)
        {
            skipping = true;
            forwardScript.enabled = true;
            // Time.timeScale also speeds up every Invoke delay and every DOTween tween running on
            // scaled time, so timed sequences play 2.5 times faster.
            Time.timeScale = 2.5f;
            sounds1.pitch = 2.5f;
            sounds2.pitch = 2.5f;
            sounds3.pitch = 2.5f;
            sounds4.pitch = 2.5f;
        }
    }

    public GameObject endingsBoard;

    public int endingNumber;
    public GameObject enderBoard;
    public Transform enderBoardHolder;
    /// <summary>
    /// Set by Ender and not cleared in this class; it keeps startSkip from running after the
    /// endings board appears.
    /// </summary>
    public bool enderOn;

    //Auto
    public bool autoMode;
    /// <summary>
    /// Seconds left before auto mode advances. nextLine sets it to 5000 so nothing fires while a
    /// line is drawing; CompletedDrawing and autoOn set it to autoSpeed.
    /// </summary>
    public float autoTime;
    public float autoSpeed;
    public GameObject autoButton, autoButton2;
    public Slider autoSlider;



    void Update()
    {

        // Counts down in scaled time, so the debounce also runs out 2.5 times faster while
        // skipping.
        if (goAgain > 0f)
        {
            goAgain = goAgain - Time.deltaTime;
        }
        if (autoMode == true)
        {
            // The countdown runs only while no hold is active and the text has finished drawing.
            // Example: autoSpeed 1.5 means about 45 frames at 30 fps before the advance.
            if (waiter == 0 && autoTime > 0f && dialogue.reading == false)
            {
                autoTime = autoTime - Time.deltaTime;
            }
            else if (waiter == 0 && autoTime <= 0f)
            {
                // Advances once the timer reaches zero; nextLine then puts it back to 5000.
                currentRow++;
                nextLine();
            }
        }
        // Space acts like a click, with the same hold and debounce checks.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            clicked();
        }

        if(Input.GetKeyDown(KeyCode.LeftControl))
        {
            startSkip();
        }

        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            skipStop();
        }

        if (isTitleScreen == false)
        {
            // While Control is held, one row plays every 0.2 s of scaled time, which is 0.08 s of
            // real time at 2.5x, and SkipToEnd completes the new line at once. A hold pauses this
            // until waiter returns to zero.
            if (skipping == true)
            {
                if (skipWait > 0f)
                {
                    skipWait = skipWait - Time.deltaTime;
                }
                else if (waiter == 0)
                {
                    currentRow++;
                    nextLine();
                    skipWait = 0.2f;
                    dialogue.SkipToEnd();
                }
            }

            // Each frame picks a random offset inside a sphere of radius shakeAmount. The front
            // camera gets x and y divided by 1.3, and the second camera gets the full offset.
            // Example: shakeAmount 0.2 with downShift 0.01 lasts 20 frames, about 0.67 s at 30
            // fps.
            if (shakeAmount > 0)
            {
                Vector3 shakeyGuy = UnityEngine.Random.insideUnitSphere * shakeAmount;
                Cam1.localPosition = Cam1initialSpot + new Vector3(shakeyGuy.x / 1.3f, shakeyGuy.y / 1.3f, Cam1initialSpot.z);
                Cam22.localPosition = Cam2initialSpot + shakeyGuy;
                shakeAmount = shakeAmount - downShift;
                // Once the strength runs out, both cameras snap back to their rest positions.
                if (shakeAmount <= 0)
                {
                    Cam1.localPosition = Cam1initialSpot;
                    Cam22.localPosition = Cam2initialSpot;
                }
            }

            // The CG holder moves only sideways, and this shake loses 25 times as much strength
            // per frame as the camera shake.
            if (shakeAmount2 > 0)
            {
                Vector3 shakeyGuy = UnityEngine.Random.insideUnitSphere * shakeAmount2;
                CGImageHolder.localPosition = CGImageInitialSpot + new Vector3(shakeyGuy.x / 1.3f, 0f, 0f);
                shakeAmount2 = shakeAmount2 - (downShift*25);
                if (shakeAmount2 <= 0)
                {
                    CGImageHolder.localPosition = CGImageInitialSpot;
                }
            }

            // Unlike the other two shakes, this one adds downShift/20 each frame, so it grows
            // until endTimeMachine sets it to zero.
            if (shakeAmount3 > 0)
            {
                Vector3 shakeyGuy = UnityEngine.Random.insideUnitSphere * shakeAmount3;
                Cam22.localPosition = Cam2initialSpot + shakeyGuy;
                shakeAmount3 = shakeAmount3 + downShift/20;
                if (shakeAmount3 <= 0)
                {
                    Cam1.localPosition = Cam1initialSpot;
                    Cam22.localPosition = Cam2initialSpot;
                }
            }

            // Scrolling the wheel down advances like a click but never just finishes a typing
            // line; it always moves to the next row.
            if (Input.GetAxis("Mouse ScrollWheel") < 0f && waiter == 0 && goAgain <= 0f) 
            {
                goAgain = 0.14f;
                currentRow++;
                nextLine();
            }



            // Mouth flaps run only for dialogue rows and only while text is being drawn. Each
            // masked speaker code, 991, 998 or 999, moves the same face as the named one.
            if (Type == 1 && mouthMove == false)
            {
                if (Character == 1 || Character == 991)
                {
                    if (dialogue.reading == true)
                    {
                        mouthMove = true;
                        MouthMoverLily();
                    }
                }

                if (Character == 8 || Character == 998)
                {
                    if (dialogue.reading == true)
                    {
                        mouthMove = true;
                        MouthMoverVicky();
                    }
                }

                if (Character == 9 || Character == 999)
                {
                    if (dialogue.reading == true)
                    {
                        mouthMove = true;
                        MouthMoverNym();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads row currentRow into the row fields and acts on its Type. Type 1 shows dialogue. Types
    /// 2 and 3 invoke the Command method, and Type 2 also applies sprite changes. Type 4 acts like
    /// Type 2 only when loadingRoute is true. Type 99 rows and passed-over Type 4 rows recurse
    /// straight to the next row. Otherwise the method never increments currentRow; the command
    /// methods do that.
    /// </summary>
    void nextLine()
    {
        if (autoMode == true)
        {
            // Parks the auto timer far away so auto mode cannot advance before the new line
            // finishes drawing.
            autoTime = 5000f;
        }
        // Restarts the skip interval, so skipping waits 0.2 s after any advance, not just its own.
        skipWait = 0.2f;
        myString = CSVLoader.listType[currentRow];
        // An empty Type or Character cell keeps the previous row's value, so a run of lines by one
        // speaker needs the codes only once.
        if (myString != string.Empty)
        {
            Type = int.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        myString = CSVLoader.listCharacter[currentRow];
        if (myString != string.Empty)
        {
            Character = int.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        backupString = CSVLoader.listDialogue[currentRow];
        // Tags go in front of the line text only; the log receives backupString without them.
        if (jitterNextLine == true)
        {
            Dialogue = "<j>" + backupString;
            jitterNextLine = false;
        } else if (waveNextLine == true)
        {
            Dialogue = "<w>" + backupString;
            waveNextLine = false;
        } else { 
            Dialogue = backupString;
        }
        Command = CSVLoader.listCommand[currentRow];
        TargetObject = CSVLoader.listTargetObject[currentRow];
        myString = CSVLoader.listAmount[currentRow];
        if (myString != string.Empty)
        {
            Amount = float.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        myString = CSVLoader.listTiming[currentRow];
        if (myString != string.Empty)
        {
            Timing = float.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        myString = CSVLoader.listExtra[currentRow];
        // An empty Extra cell resets Extra to 0 rather than carrying it over, unlike Amount and
        // Timing.
        if (myString != string.Empty)
        {
            Extra = int.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        } else
        {
            Extra = 0;
        }
        Position = CSVLoader.listPosition[currentRow];
        myString = CSVLoader.listX[currentRow];
        if (myString != string.Empty)
        {
            X = float.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        myString = CSVLoader.listY[currentRow];
        if (myString != string.Empty)
        {
            Y = float.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        }
        myString = CSVLoader.listZ[currentRow];
        if (myString != string.Empty)
        {
            Z = float.Parse(myString, CultureInfo.CreateSpecificCulture("en-US"));
        } else
        {
            // 999 marks an empty Z cell; Move then keeps the destination's own z.
            Z = 999f;
        }
        // Sprite columns are copied as they are; the empty string means leave that character's
        // sprite alone.
        myString = CSVLoader.listLily[currentRow];
        if (myString != string.Empty)
        {
            LilySpriteNew = myString;
        }
        else
        {
            LilySpriteNew = string.Empty;
        }
        myString = CSVLoader.listNym[currentRow];
        if (myString != string.Empty)
        {
            NymSpriteNew = myString;
        }
        else
        {
            NymSpriteNew = string.Empty;
        }
        myString = CSVLoader.listVicky[currentRow];
        if (myString != string.Empty)
        {
            VickySpriteNew = myString;
        }
        else
        {
            VickySpriteNew = string.Empty;
        }
        if (Type == 1)
        {
            // The text begins with a voice tag picked from the speaker code, and the line itself
            // is appended at the end of this branch.
            dialogue.Text = string.Empty;
            if (Character == 1)
            {
                newName = "Lily";
                dialogue.Text = "<v=Lily>";
            }
            else if (Character == 2)
            {
                newName = "You";
                dialogue.Text = "<v=You>";
            }
            else if (Character == 3)
            {
                // The br and size tags put the thinking note on a second, smaller line of the name
                // label.
                newName = "You<br><size=20>(Thinking)";
                dialogue.Text = "<v=YouThinking>";
            }
            else if (Character == 4)
            {
                newName = " ";
                dialogue.Text = "<v=Narrator>";
            }
            else if (Character == 8)
            {
                newName = "Vicky";
                dialogue.Text = "<v=Vicky>";
            }
            else if (Character == 9)
            {
                newName = "Nym";
                dialogue.Text = "<v=Nym>";
            }
            else if (Character == 991)
            {
                // Masked speakers and the fallback use question marks with different numbers of
                // trailing spaces: none, three, one and two. Because the strings differ, switching
                // between two of them still counts as a name change and replays the name animation
                // with the matching font.
                newName = "???";
                dialogue.Text = "<v=Lily>";
            }
            else if (Character == 998)
            {
                newName = "???   ";
                dialogue.Text = "<v=Vicky>";
            }
            else if (Character == 999)
            {
                newName = "??? ";
                dialogue.Text = "<v=Nym>";
            }
            else if (Character == 5)
            {
                // Code 5 takes the shown name from the Command column, which dialogue rows do not
                // otherwise use.
                newName = Command;
                dialogue.Text = "<v=Unknown>";
            }
            else
            {
                print("Name int not found, using ???");
                newName = "???  ";
                dialogue.Text = "<v=Unknown>";
            }
            // The name swap runs only when the shown name changes, so consecutive lines by one
            // speaker do not replay it.
            if (newName != oldName)
            {
                oldName = newName;
                changeCharaName();
            }
            if (LilySpriteNew != string.Empty || NymSpriteNew != string.Empty || VickySpriteNew != string.Empty)
            {
                // In CG mode, sprite columns on dialogue rows are ignored.
                if (CGMODE == false)
                {
                changeCharaSprite();
                }
            }
            dialogue.Text = dialogue.Text + Dialogue;
            // Each dialogue line adds one log entry holding the untagged text and the speaker
            // code. From the 21st line on, each new line destroys the oldest child, so the log
            // keeps the latest 20. Example: the 21st line removes entry 1 and the 22nd removes
            // entry 2.
            newLog = Instantiate(logPrefab, new Vector3(1000f, 1000f, 0f), Quaternion.identity);
            newLog.SendMessage("Texter", backupString);
            newLog.SendMessage("Charmer", Character);
            newLog.transform.SetParent(contentHolder.transform);
            newLog.transform.localScale = new Vector3(1f, 1f, 1f);
            newLog.transform.localPosition = new Vector3(0f, 0f, 0f);
            logCounter++;
            if (logCounter >= 21)
            {
                Destroy(contentHolder.transform.GetChild(0).gameObject);
            }
        }
        else if (Type == 2)
        {
            // Invoke finds the method on this component by name, so the Command cell must match a
            // method name exactly. With zero delay it runs on a later update, which means the
            // sprite change below happens before the command.
            Invoke(Command, 0f);
            if (LilySpriteNew != string.Empty || NymSpriteNew != string.Empty || VickySpriteNew != string.Empty)
            {
                if (CGMODE == false)
                {
                    changeCharaSprite();
                }
            }
        }
        else if (Type == 3)
        {
            // Type 3 runs the command with no sprite handling.
            Invoke(Command, 0f);
        }
        else if (Type == 4 && loadingRoute == true)
        {
            Invoke(Command, 0f);
            if (LilySpriteNew != string.Empty || NymSpriteNew != string.Empty || VickySpriteNew != string.Empty)
            {
                if (CGMODE == false)
                {
                    changeCharaSprite();
                }
            }
        }
        else if (Type == 4 && loadingRoute == false)
        {
            // With loadingRoute false, a Type 4 row is passed over.
            currentRow++;
            nextLine();
        }
        else if (Type == 99)
        {
            currentRow++;
            nextLine();
        }
        else
        {
            // Any other Type does nothing further, so the scene rests on this row until another
            // advance.
            print("error, no type assigned in column 2");
        }
    }

    /// <summary>
    /// Plays sounds[Extra] at volume Amount and advances; TargetObject Squish forces index 0. An
    /// empty Amount cell reuses the last volume given.
    /// </summary>
    void PlaySoundEffect()
    {
        int newSound = Extra;
        if (TargetObject == "Squish")
        {
            newSound = 0;
        }
        SoundEffects.PlayOneShot(sounds[newSound], Amount);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Stores Extra for the delayed PlaySoundEffect2 because nextLine rewrites Extra straight away.
    /// TargetObject and Amount are read only when the sound fires, from whatever row is current
    /// then.
    /// </summary>
    void PlaySoundEffectWithWait()
    {
        whichSound = Extra;
        Invoke("PlaySoundEffect2", Timing);
        currentRow++;
        nextLine();
    }

    void PlaySoundEffect2()
    {
        if (TargetObject == "Squish")
        {
            whichSound = 0;
        }
        SoundEffects.PlayOneShot(sounds[whichSound], Amount);
    }

    /// <summary>
    /// Tweens TargetObject to the Position object's position over Timing; when Position is empty it
    /// changes only x, to Amount.
    /// </summary>
    void Move()
    {
        // This local Transform named Character hides the int field of the same name inside this
        // method.
        Transform Character = GameObject.Find(TargetObject).transform;
        // Killing the target's running tweens first stops an earlier move from competing with this
        // one.
        DOTween.Kill(Character);
        if (Position != string.Empty)
        {
            Transform newPos = GameObject.Find(Position).transform;
            // Any Z other than 999 overrides depth; for example Z -2 moves the object to the
            // marker's x and y at z -2.
            if (Z==999f)
            {
                Character.DOMove(new Vector3(newPos.position.x, newPos.position.y, newPos.position.z), Timing).SetEase(Ease.InOutSine);
            } else
            {
                Character.DOMove(new Vector3(newPos.position.x, newPos.position.y, Z), Timing).SetEase(Ease.InOutSine);
            }
        }
        else
        {
            Character.DOMove(new Vector3(Amount, Character.position.y, Character.position.z), Timing).SetEase(Ease.InOutSine);
        }
        currentRow++;
        nextLine();
    }

    void RotateZ()
    {
        Transform Object = GameObject.Find(TargetObject).transform;
        // Rotates to an absolute local z angle of Amount degrees over Timing, not by Amount.
        Object.DOLocalRotate(new Vector3(0f, 0f, Amount), Timing);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Zooms a character in. It scales the character to a fixed size and moves it to Position over
    /// Timing, and lowers music to half the saved volume unless Extra is 999. The next row plays at
    /// once, but input stays held for 0.2 s. Example: MusicVolume 0.8 and Timing 1 fade music to
    /// 0.4 and start the dim at 0.5 s.
    /// </summary>
    void Zoom()
    {
        waiter++;
        Transform Object = GameObject.Find(TargetObject).transform;
        if (Extra != 999)
        {
            AudioSource source = GameObject.Find("BGM").GetComponent<AudioSource>();
            float volume = 0.5f * PlayerPrefs.GetFloat("MusicVolume");
            source.DOFade(volume, Timing);
        }
        Object.DOScale(new Vector3(0.16906f, 0.16906f, 0.16906f), Timing).SetEase(Ease.InOutSine);
        Transform newPos = GameObject.Find(Position).transform;
        Object.DOMove(newPos.position, Timing).SetEase(Ease.InOutSine);
        Invoke("QuickFadeIn", Timing / 2);
        currentRow++;
        nextLine();
        Invoke("WaitEndWithoutNextLine", 0.2f);
    }

    void QuickFadeIn()
    {
        zoomFade.gameObject.SetActive(true);
        // Dims to half over 0.75 s.
        zoomFade.DOFade(0.5f, 0.75f);
    }

    /// <summary>
    /// Reverse of Zoom. Music returns to the full saved volume unless Extra is 999, and the dim
    /// clears. After Timing/3, QuickFadeOut shrinks and moves the target, and WaitEnd 0.2 s after
    /// that releases the hold and advances.
    /// </summary>
    void ZoomOut()
    {
        waiter++;
        if (Extra != 999)
        {
            AudioSource source = GameObject.Find("BGM").GetComponent<AudioSource>();
            float volume = 1f * PlayerPrefs.GetFloat("MusicVolume");
            source.DOFade(volume, Timing);
        }
        zoomFade.DOFade(0f, 0.35f);
        newTarget = TargetObject;
        newPosition = Position;
        Invoke("QuickFadeOut", Timing / 3);
    }

    void QuickFadeOut()
    {
        Transform Object = GameObject.Find(newTarget).transform;
        Object.DOScale(new Vector3(0.08216252f, 0.08216252f, 0.08216252f), Timing).SetEase(Ease.InOutSine);
        Transform newPos = GameObject.Find(newPosition).transform;
        Object.DOMove(newPos.position, Timing).SetEase(Ease.InOutSine);
        Invoke("WaitEnd", 0.2f);
    }

    /// <summary>
    /// Amount is a fraction of the saved music volume: Amount 0.5 with MusicVolume 0.8 fades
    /// TargetObject's source to 0.4 over Timing.
    /// </summary>
    void FadeAudio()
    {
        AudioSource source = GameObject.Find(TargetObject).GetComponent<AudioSource>();
        float volume = Amount * PlayerPrefs.GetFloat("MusicVolume");
        source.DOFade(volume, Timing);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Shakes both cameras around the origin at half of Amount; no shake starts unless the CamShake
    /// setting is 0. The speed lines are toggled off and on to restart them.
    /// </summary>
    void Shake()
    {
        Cam1initialSpot = new Vector3(0f, 0f, 0f);
        Cam2initialSpot = new Vector3(0f, 0f, 0f);
        if (PlayerPrefs.GetInt("CamShake") == 0)
        {
            shakeAmount = Amount / 2f;
        }
        speedlines.SetActive(false);
        speedlines.SetActive(true);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Same as Shake without the speed lines, and at full Amount.
    /// </summary>
    void ShakeWithoutLines()
    {
        Cam1initialSpot = new Vector3(0f, 0f, 0f);
        Cam2initialSpot = new Vector3(0f, 0f, 0f);
        if (PlayerPrefs.GetInt("CamShake") == 0)
        {
            shakeAmount = Amount;
        }
        currentRow++;
        nextLine();
    }

    void ShakeCG()
    {
        // The rest spot is taken from the holder's current position so the shake returns it there.
        CGImageInitialSpot = CGImageHolder.localPosition;
        if (PlayerPrefs.GetInt("CamShake") == 0)
        {
            shakeAmount2 = Amount;
        }
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Flags the next dialogue line for the jitter tag and advances at once, so the flag applies to
    /// a following row.
    /// </summary>
    void AddJitter()
    {
        jitterNextLine = true;
        currentRow++;
        nextLine();
    }

    void AddWave()
    {
        waveNextLine = true;
        currentRow++;
        nextLine();
    }

    void RapBeat()
    {
        // Spawns the beat object and unlocks track 14.
        Instantiate(rapBeater, new Vector3(0f, -9f, 6.5f), Quaternion.identity);
        PlayerPrefs.SetInt("Music14", 1);
        currentRow++;
        nextLine();
    }

    void EndRapBeat()
    {
        // The beat is found by its clone name. Music fades over 2 s, and the beat is destroyed at
        // 1.9 s, just before EndRapBeat2 resets the cameras.
        SpriteRenderer killBeat = GameObject.Find("Rap Beat(Clone)").GetComponent<SpriteRenderer>();

        Invoke("EndRapBeat2", 2f);
        BGM.DOFade(0f, 2f);
        Destroy(killBeat.gameObject,1.9f);

        currentRow++;
        nextLine();
    }

    void EndRapBeat2()
    {

        // This local charaCam hides the field and comes from the camera object found by name. Both
        // cameras have their tweens killed, then zero-length tweens snap their size to 1 and
        // rotation to zero.
        Camera charaCam = GameObject.Find("Character Camera").GetComponent<Camera>();
        Camera backLol = GameObject.Find("Background Camera").GetComponent<Camera>();
        DOTween.Kill(charaCam);
        DOTween.Kill(backLol);

        DOTween.Kill(Cam1);
        DOTween.Kill(Cam22);

        charaCam.DOOrthoSize(1f, 0f).SetEase(Ease.InOutSine);
        backLol.DOOrthoSize(1f, 0f).SetEase(Ease.InOutSine);

        Cam1.DOLocalRotate(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.InOutSine);
        Cam22.DOLocalRotate(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.InOutSine);

    }

    void RotateCamera()
    {
        currentRow++;
        nextLine();
    }

    void LilyBlood()
    {
        // GoreToggle 0 is the setting that shows blood; with any other value the row still
        // advances but nothing appears.
        if (PlayerPrefs.GetInt("GoreToggle") == 0)
        {
            lilyBlood.SetActive(true);
        }
        currentRow++;
        nextLine();
    }

    void LilyBlood2()
    {
        // Same as LilyBlood, but the blood also moves to a fixed local height.
        if (PlayerPrefs.GetInt("GoreToggle") == 0)
        {
            lilyBlood.SetActive(true);
            lilyBlood.transform.localPosition = new Vector3(lilyBlood.transform.localPosition.x, 1.74f, lilyBlood.transform.localPosition.z);
        }
        currentRow++;
        nextLine();
    }

    void VickyBlood()
    {
        if (PlayerPrefs.GetInt("GoreToggle") == 0)
        {
            vickyBlood.SetActive(true);
        }
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Fades one of the known faders, or any scene Image found by name, to alpha Amount over
    /// Timing. It blanks the text and holds input until WaitEnd advances after Timing. Example:
    /// Amount 1 with Timing 2 fades to opaque and continues 2 s later.
    /// </summary>
    void FadeWithWait()
    {
        waiter++;
        if (TargetObject == "Scene Fader")
        {
            // Sets black but keeps the current alpha, so the fade starts from wherever the fader
            // is.
            scenerFade.color = new Color(0f, 0f, 0f, scenerFade.color.a);
            scenerFade.gameObject.SetActive(true);
            scenerFade.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Snapshot Fader")
        {
            snapshotFader.gameObject.SetActive(true);
            snapshotFader.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Zoom Fade")
        {
            zoomFade.gameObject.SetActive(true);
            zoomFade.DOFade(Amount, Timing);
        }
        else if (TargetObject == "WhiteOut")
        {
            whiteOut.gameObject.SetActive(true);
            whiteOut.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Scene Fader White")
        {
            // White variant of the same fader, keeping its current alpha.
            scenerFade.color = new Color(255f, 255f, 255f, scenerFade.color.a);
            scenerFade.gameObject.SetActive(true);
            scenerFade.DOFade(Amount, Timing);
        }
        else
        {
            Image Fader = GameObject.Find(TargetObject).GetComponent<Image>();
            Fader.gameObject.SetActive(true);
            Fader.DOFade(Amount, Timing);
        }
        dialogue.Text = " ";
        Invoke("WaitEnd", Timing);
    }

    /// <summary>
    /// Same targets as FadeWithWait, but it advances at once, with no hold and no blanking of the
    /// text.
    /// </summary>
    void Fade()
    {
        if (TargetObject == "Scene Fader")
        {
            scenerFade.color = new Color(0f, 0f, 0f, scenerFade.color.a);
            scenerFade.gameObject.SetActive(true);
            scenerFade.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Zoom Fade")
        {
            zoomFade.gameObject.SetActive(true);
            zoomFade.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Snapshot Fader")
        {
            snapshotFader.gameObject.SetActive(true);
            snapshotFader.DOFade(Amount, Timing);
        }
        else if (TargetObject == "WhiteOut")
        {
            whiteOut.gameObject.SetActive(true);
            whiteOut.DOFade(Amount, Timing);
        }
        else if (TargetObject == "Scene Fader White")
        {
            scenerFade.color = new Color(255f, 255f, 255f, scenerFade.color.a);
            scenerFade.gameObject.SetActive(true);
            scenerFade.DOFade(Amount, Timing);
        }
        else
        {
            Image Fader = GameObject.Find(TargetObject).GetComponent<Image>();
            Fader.gameObject.SetActive(true);
            Fader.DOFade(Amount, Timing);
        }
        currentRow++;
        nextLine();
    }

    public void OptionsMenu()
    {
        // Raises a hold, shows the options panel with a dim and slides the text box up out of
        // view. OptionsMenuOff closes the panel, and logsOff lowers the hold 0.3 s later.
        waiter++;
        optionsHolder.SetActive(true);
        menuFader.gameObject.SetActive(true);
        menuFader.DOFade(0.3f, 0.3f);
        textBoxHolder.DOAnchorPosY(729f, 0.3f).SetEase(Ease.OutSine);
    }

    public void LogMenu()
    {
        // Same as OptionsMenu for the log panel.
        waiter++;
        logHolder.SetActive(true);
        menuFader.gameObject.SetActive(true);
        menuFader.DOFade(0.3f, 0.3f);
        textBoxHolder.DOAnchorPosY(729f, 0.3f).SetEase(Ease.OutSine);
    }

    public void OptionsMenuOff()
    {
        // Closes whichever menu is open; logsOff hides all three panels and lowers waiter once.
        Invoke("logsOff", 0.3f);
        menuFader.DOFade(0f, 0.3f);
        eyeMenuBool = false;
        textBoxHolder.DOAnchorPosY(0f, 0.3f).SetEase(Ease.OutSine);
    }

    public void EyeMenu()
    {
        // Hides the text box so the scene can be viewed. The flag prevents a second hold while the
        // box is already hidden, and the panel appears after the 0.3 s slide.
        if (eyeMenuBool == false)
        {
            waiter++;
            textBoxHolder.DOAnchorPosY(-246f, 0.3f).SetEase(Ease.InSine);
            Invoke("EyeMenu2", 0.3f);
            eyeMenuBool = true;
        }
    }

    public void EyeMenu2()
    {
        eyeMenuThing.SetActive(true);
    }

    public void mainScreen()
    {
        // Lowers the hold and brings the text box back without hiding any panel.
        waiter--;
        menuFader.DOFade(0f, 0.3f);
        textBoxHolder.DOAnchorPosY(0f, 0.3f).SetEase(Ease.OutSine);
    }


    void logsOff()
    {
        logHolder.SetActive(false);
        optionsHolder.SetActive(false);
        eyeMenuThing.SetActive(false);
        waiter--;
    }

    /// <summary>
    /// Spawns the choice panel picked by Extra and places it first under canvasFront at scale 1.2.
    /// It then dims the scene and raises waiter before playing the next row, so that row shows but
    /// cannot be advanced until WaitEndWithNewRoute releases the hold.
    /// </summary>
    void ShowChoice()
    {
        if (Extra == 0)
        {
            myChoice = Instantiate(Choice0, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 1)
        {
            myChoice = Instantiate(Choice1, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 11)
        {
            myChoice = Instantiate(Choice11, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 12)
        {
            myChoice = Instantiate(Choice12, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 2)
        {
            myChoice = Instantiate(Choice2, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 21)
        {
            myChoice = Instantiate(Choice21, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 22)
        {
            myChoice = Instantiate(Choice22, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 3)
        {
            myChoice = Instantiate(Choice3, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 31)
        {
            myChoice = Instantiate(Choice31, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 32)
        {
            myChoice = Instantiate(Choice32, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 4)
        {
            myChoice = Instantiate(Choice4, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 41)
        {
            myChoice = Instantiate(Choice41, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        else if (Extra == 42)
        {
            myChoice = Instantiate(Choice42, new Vector3(0f, 0f, 44f), Quaternion.identity);
        }
        myChoice.transform.parent = canvasFront;
        myChoice.GetComponent<RectTransform>().SetAsFirstSibling();
        myChoice.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        myChoice.transform.localPosition = new Vector3(0f, 0f, 44f);
        myChoice.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);
        fader = scenerFade;
        fader.gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
        fader.gameObject.SetActive(true);
        fader.DOFade(0.4f, 1f);
        currentRow++;
        waiter++;
        nextLine();
    }

    /// <summary>
    /// Holds for Amount seconds with the text blank, then WaitEnd advances. Example: Amount 2 shows
    /// nothing for 2 s, or 0.8 s while skipping.
    /// </summary>
    void Wait()
    {
        waiter++;
        dialogue.Text = " ";
        Invoke("WaitEnd", Amount);
    }
    /// <summary>
    /// Same as Wait with a fixed 0.1 s hold.
    /// </summary>
    void WaitCGBuffer()
    {
        waiter++;
        dialogue.Text = " ";
        Invoke("WaitEnd", 0.1f);
    }

    /// <summary>
    /// Raises a hold with no timer and moves on at once. The following rows play but input cannot
    /// advance them until a later WaitEnd or WaitEndNoNextLine lowers waiter.
    /// </summary>
    void WaitNoEnd()
    {
        waiter++;
        dialogue.Text = " ";
        currentRow++;
        nextLine();
    }

    void WaitEnd()
    {
        // Ends a hold and plays the next row; most timed commands finish through it.
        waiter--;
        currentRow++;
        nextLine();
    }

    void WaitEndNoNextLine()
    {
        // Lowers the hold without advancing.
        waiter--;
    }

    void SunglassesOn()
    {
        SoundEffects.PlayOneShot(sunglassesSound);
        lilySunglasses.SetActive(true);
        currentRow++;
        nextLine();
    }

    void SunglassesOn2()
    {
        lilySunglasses.SetActive(true);
        currentRow++;
        nextLine();
    }

    void LilyHenshin()
    {
        lilyHenshinSprite.SetActive(true);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Shows the bazooka with a squash punch and its sound; BazookaOn2 shows it silently.
    /// </summary>
    void BazookaOn()
    {
        lilyBazooka.SetActive(true);
        lilyBazooka.transform.DOPunchScale(new Vector3(-0.085f, 0.0365f, 0f), 0.5f, 10, 0.75f);
        SoundEffects.PlayOneShot(bazookaSound);
        currentRow++;
        nextLine();
    }
    
    void BazookaOn2()
    {
        lilyBazooka.SetActive(true);
        currentRow++;
        nextLine();
    }

    void LilyKnife()
    {
        knife.SetActive(true);
        knife.transform.DOPunchScale(new Vector3(-0.045f, 0.0265f, 0f), 0.5f, 10, 0.75f);
        currentRow++;
        nextLine();
    }

    void BazookaOff()
    {
        lilyBazooka.SetActive(false);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Spawns the beam, plays its sound and advances at once, holding input for 2 s. The row after
    /// this one plays during that hold, then LilyBeamer2 flashes the CG white-out, plays the second
    /// sound, releases the hold and moves on to the row after that.
    /// </summary>
    void LilyBeamer()
    {
        waiter++;
        Instantiate(lilyBeam, new Vector3(999f, 999f, 999f), Quaternion.identity);
        Invoke("LilyBeamer2", 2f);
        SoundEffects.PlayOneShot(sounds[4]);
        currentRow++;
        nextLine();
    }

    void LilyBeamer2()
    {
        whiteOutCG.gameObject.SetActive(true);
        whiteOutCG.DOFade(1f, 2f);
        SoundEffects.PlayOneShot(sounds[5]);
        waiter--;
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Flashes white instantly, spawns the money effect and fades the flash out over 0.6 s.
    /// </summary>
    void MoneyExplosion()
    {
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0f);
        Instantiate(money, new Vector3(0f, 0f, 0f), Quaternion.identity);
        SoundEffects.PlayOneShot(bagRipSound);
        whiteOut.DOFade(0f, 0.6f);
        currentRow++;
        nextLine();
    }

    void MustachesOn()
    {
        vickyMustache.SetActive(true);
        nymMustache.SetActive(true);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Spawns the day bushes at the holder, parents them with unit scale and tells them to start.
    /// The instance is kept in bushesDay so DayBushesOff can send it away.
    /// </summary>
    void DayBushesOn()
    {
        bushesDay = Instantiate(bushesDayIns, bushesHolder.transform.position, Quaternion.identity);
        bushesDay.transform.parent = bushesHolder.transform;
        bushesDay.transform.localScale = new Vector3(1f, 1f, 1f);
        bushesDay.SendMessage("StartUp");
        SoundEffects.PlayOneShot(bushesSound);
        currentRow++;
        nextLine();
    }

    void NightBushesOn()
    {
        bushesNight = Instantiate(bushesNightIns, bushesHolder.transform.position, Quaternion.identity);
        bushesNight.transform.parent = bushesHolder.transform;
        bushesNight.transform.localScale = new Vector3(1f, 1f, 1f);
        bushesNight.SendMessage("StartUp");
        SoundEffects.PlayOneShot(bushesSound);
        currentRow++;
        nextLine();
    }

    void DayBushesOff()
    {
        bushesDay.SendMessage("GoAway");
        SoundEffects.PlayOneShot(bushesSound);
        currentRow++;
        nextLine();
    }

    void NightBushesOff()
    {
        bushesNight.SendMessage("GoAway");
        SoundEffects.PlayOneShot(bushesSound);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// The instant variants send StartUpInstant or GoAwayInstant and play no sound.
    /// </summary>
    void DayBushesOnInstant()
    {
        bushesDay = Instantiate(bushesDayIns, bushesHolder.transform.position, Quaternion.identity);
        bushesDay.transform.parent = bushesHolder.transform;
        bushesDay.transform.localScale = new Vector3(1f, 1f, 1f);
        bushesDay.SendMessage("StartUpInstant");
        currentRow++;
        nextLine();
    }

    void NightBushesOnInstant()
    {
        bushesNight = Instantiate(bushesNightIns, bushesHolder.transform.position, Quaternion.identity);
        bushesNight.transform.parent = bushesHolder.transform;
        bushesNight.transform.localScale = new Vector3(1f, 1f, 1f);
        bushesNight.SendMessage("StartUpInstant");
        currentRow++;
        nextLine();
    }

    void DayBushesOffInstant()
    {
        bushesDay.SendMessage("GoAwayInstant");
        currentRow++;
        nextLine();
    }

    void NightBushesOffInstant()
    {
        bushesNight.SendMessage("GoAwayInstant");
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Switches both mustaches to physics and throws them apart with opposite spins and sideways
    /// forces; Rigidbody2D uses only the x and y of each vector.
    /// </summary>
    void MustachesOff()
    {
        SoundEffects.PlayOneShot(ripSound);
        Rigidbody2D vl = vickyMustache.GetComponent<Rigidbody2D>();
        Rigidbody2D nl = nymMustache.GetComponent<Rigidbody2D>();
        vl.simulated = true;
        vl.AddTorque(200f);
        vl.AddForce(new Vector3(40f, 100f, 0f));
        nl.simulated = true;
        nl.AddTorque(-150f);
        nl.AddForce(new Vector3(-30f, 80f, 0f));
        currentRow++;
        nextLine();
    }

    void SunglassesOff()
    {
        // Lets physics drop the sunglasses with a spin, and destroys them after 1.5 s.
        Rigidbody2D sg = lilySunglasses.GetComponent<Rigidbody2D>();
        sg.simulated = true;
        sg.AddTorque(40f);
        Destroy(lilySunglasses, 1.5f);
        currentRow++;
        nextLine();
    }

    void WaitEndWithoutNextLine()
    {
        waiter--;
    }

    /// <summary>
    /// Switches to a new script file and lowers the hold raised by ShowChoice. The loader reads
    /// route, reading restarts at row 2, and the dim fades out over 1 s. 1.55 s later
    /// WaitEndWithNewRoutePart2 releases the hold and plays row 2 without an increment.
    /// </summary>
    public void WaitEndWithNewRoute(string route)
    {
        routeToLoad = route;
        CSVLoaderScript.SendMessage("LoadFile", routeToLoad);
        currentRow = 2;

        fader = scenerFade;
        fader.gameObject.SetActive(true);
        fader.DOFade(0f, 1f);
        Invoke("WaitEndWithNewRoutePart2", 1.55f);
    }

    public void WaitEndWithNewRoutePart2()
    {
        waiter--;
        nextLine();
    }

    /// <summary>
    /// Name swap animation: the name area wobbles while the icon is squashed to 0.1 wide and the
    /// name label to zero height over 0.1 s. changeCharaName2 then swaps the content and restores
    /// both.
    /// </summary>
    void changeCharaName()
    {
        character.transform.DOPunchRotation(new Vector3(0f, 0f, 15f), 0.5f, 10, 1.5f);
        charm.DOScaleX(0.1f, 0.1f);
        namer.DOScaleY(0f, 0.1f);
        Invoke("changeCharaName2", 0.1f);
    }

    void changeCharaName2()
    {
        // The font is picked from Character as it stands when this runs, 0.1 s after the row was
        // read. Code 4 keeps the current font, and code 5 and unknown codes get FontUnknown.
        if (Character == 1)
        {
            nameFont.font = FontLily;
        }
        else if (Character == 2)
        {
            nameFont.font = FontYou;
        }
        else if (Character == 3)
        {
            nameFont.font = FontYouThinking;
        }
        else if (Character == 4)
        {
            
        }
        else if (Character == 8)
        {
            nameFont.font = FontVicky;
        }
        else if (Character == 9)
        {
            nameFont.font = FontNym;
        }
        else if (Character == 991)
        {
            nameFont.font = FontLily;
        }
        else if (Character == 998)
        {
            nameFont.font = FontVicky;
        }
        else if (Character == 999)
        {
            nameFont.font = FontNym;
        }
        else
        {
            nameFont.font = FontUnknown;

        }
        name.text = newName;
        if (CGMODE == false)
        {
            // The loop variable hides the charm field; after the loop, charm once more means the
            // Transform field.
            foreach(GameObject charm in charms)
            {
                charm.SetActive(false);
            }
            // Codes up to 9 choose their own icon, and larger codes show icon 0. Example: code 8
            // shows charms[8], while code 998 shows charms[0].
            if (Character <= 9)
            {
                charms[Character].SetActive(true);
            } else
            {
                charms[0].SetActive(true);
            }
            // Width is restored to match the icon's height, undoing the 0.1 squash on the
            // assumption that its scale is uniform.
            charm.DOScaleX(charm.localScale.y, 0.1f);
        }
        // Height comes back to the label's width, again on the assumption of uniform scale.
        namer.DOScaleY(namer.localScale.x, 0.1f);
    }

    void PoliceSirens()
    {
        // Spawns the sirens at this object's position, 1.5 lower in z.
        Instantiate(policeSirens, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1.5f), Quaternion.identity);
        SoundEffects.PlayOneShot(sirenSound);
        currentRow++;
        nextLine();
    }

    void AddBushes()
    {

    }

    /// <summary>
    /// Applies the three sprite columns: Nym first, then Vicky, then Lily. Each non-empty column
    /// gives that character's holder a squash punch, a bigger one with a sound when that character
    /// is the speaker. Then body, eyes and mouth frames are chosen by mood name. An unknown mood
    /// keeps the old body and eyes and shows the old rest mouth.
    /// </summary>
    void changeCharaSprite()
    {
        if (NymSpriteNew != string.Empty)
        {
            // Killing the holder's tweens and setting all three axes to its z scale undoes a
            // half-finished punch, since the punch tweens leave z alone.
            DOTween.Kill(NymHolder);
            NymHolder.localScale = new Vector3(NymHolder.localScale.z, NymHolder.localScale.z, NymHolder.localScale.z);
            if (Character == 9 || Character == 999)
            {
                NymHolder.DOPunchScale(new Vector3(-0.085f, 0.0365f, 0f), 0.5f, 10, 0.75f);
                SoundEffects.PlayOneShot(changeSprite, 0.35f);
            }
            else
            {
                NymHolder.DOPunchScale(new Vector3(-0.06f, 0.02f, 0f), 0.35f, 7, 0.45f);
            }
            // Body sprites follow a fixed mood order: base 0, angry 1, blank 2, confused 3 and so
            // on up to thinking 13. The eye sprites use the same order.
            if (NymSpriteNew == "base")
            {
                NymSpriter.sprite = NymSprite[0];
            }
            if (NymSpriteNew == "angry")
            {
                NymSpriter.sprite = NymSprite[1];
            }
            if (NymSpriteNew == "blank")
            {
                NymSpriter.sprite = NymSprite[2];
            }
            if (NymSpriteNew == "confused")
            {
                NymSpriter.sprite = NymSprite[3];
            }
            if (NymSpriteNew == "embarrassed")
            {
                NymSpriter.sprite = NymSprite[4];
            }
            if (NymSpriteNew == "freaked")
            {
                NymSpriter.sprite = NymSprite[5];
            }
            if (NymSpriteNew == "furious")
            {
                NymSpriter.sprite = NymSprite[6];
            }
            if (NymSpriteNew == "happy")
            {
                NymSpriter.sprite = NymSprite[7];
            }
            if (NymSpriteNew == "oof")
            {
                NymSpriter.sprite = NymSprite[8];
            }
            if (NymSpriteNew == "sad")
            {
                NymSpriter.sprite = NymSprite[9];
            }
            if (NymSpriteNew == "scared")
            {
                NymSpriter.sprite = NymSprite[10];
            }
            if (NymSpriteNew == "smug")
            {
                NymSpriter.sprite = NymSprite[11];
            }
            if (NymSpriteNew == "surprised")
            {
                NymSpriter.sprite = NymSprite[12];
            }
            if (NymSpriteNew == "thinking")
            {
                NymSpriter.sprite = NymSprite[13];
            }

            // A second renderer mirrors the body sprite.
            NymSpriter2.sprite = NymSpriter.sprite;
            
            if (NymSpriteNew == "base")
            {
                NymEyesSpriter.sprite = NymEyesSprite[0];
            }
            if (NymSpriteNew == "angry")
            {
                NymEyesSpriter.sprite = NymEyesSprite[1];
            }
            if (NymSpriteNew == "blank")
            {
                NymEyesSpriter.sprite = NymEyesSprite[2];
            }
            if (NymSpriteNew == "confused")
            {
                NymEyesSpriter.sprite = NymEyesSprite[3];
            }
            if (NymSpriteNew == "embarrassed")
            {
                NymEyesSpriter.sprite = NymEyesSprite[4];
            }
            if (NymSpriteNew == "freaked")
            {
                NymEyesSpriter.sprite = NymEyesSprite[5];
            }
            if (NymSpriteNew == "furious")
            {
                NymEyesSpriter.sprite = NymEyesSprite[6];
            }
            if (NymSpriteNew == "happy")
            {
                NymEyesSpriter.sprite = NymEyesSprite[7];
            }
            if (NymSpriteNew == "oof")
            {
                NymEyesSpriter.sprite = NymEyesSprite[8];
            }
            if (NymSpriteNew == "sad")
            {
                NymEyesSpriter.sprite = NymEyesSprite[9];
            }
            if (NymSpriteNew == "scared")
            {
                NymEyesSpriter.sprite = NymEyesSprite[10];
            }
            if (NymSpriteNew == "smug")
            {
                NymEyesSpriter.sprite = NymEyesSprite[11];
            }
            if (NymSpriteNew == "surprised")
            {
                NymEyesSpriter.sprite = NymEyesSprite[12];
            }
            if (NymSpriteNew == "thinking")
            {
                NymEyesSpriter.sprite = NymEyesSprite[13];
            }

            // Mouth frames come in threes per mood, in the same order: mood i uses entries 3i to
            // 3i+2, so happy (7) uses 21, 22 and 23. The rest frame is written after every block,
            // and the last write decides it.
            if (NymSpriteNew == "base")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[0];
                nymMouthSpritesToUse[1] = NymMouthSprite[1];
                nymMouthSpritesToUse[2] = NymMouthSprite[2];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "angry")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[3];
                nymMouthSpritesToUse[1] = NymMouthSprite[4];
                nymMouthSpritesToUse[2] = NymMouthSprite[5];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "blank")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[6];
                nymMouthSpritesToUse[1] = NymMouthSprite[7];
                nymMouthSpritesToUse[2] = NymMouthSprite[8];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "confused")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[9];
                nymMouthSpritesToUse[1] = NymMouthSprite[10];
                nymMouthSpritesToUse[2] = NymMouthSprite[11];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "embarrassed")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[12];
                nymMouthSpritesToUse[1] = NymMouthSprite[13];
                nymMouthSpritesToUse[2] = NymMouthSprite[14];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "freaked")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[15];
                nymMouthSpritesToUse[1] = NymMouthSprite[16];
                nymMouthSpritesToUse[2] = NymMouthSprite[17];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "furious")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[18];
                nymMouthSpritesToUse[1] = NymMouthSprite[19];
                nymMouthSpritesToUse[2] = NymMouthSprite[20];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "happy")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[21];
                nymMouthSpritesToUse[1] = NymMouthSprite[22];
                nymMouthSpritesToUse[2] = NymMouthSprite[23];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "oof")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[24];
                nymMouthSpritesToUse[1] = NymMouthSprite[25];
                nymMouthSpritesToUse[2] = NymMouthSprite[26];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "sad")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[27];
                nymMouthSpritesToUse[1] = NymMouthSprite[28];
                nymMouthSpritesToUse[2] = NymMouthSprite[29];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "scared")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[30];
                nymMouthSpritesToUse[1] = NymMouthSprite[31];
                nymMouthSpritesToUse[2] = NymMouthSprite[32];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "smug")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[33];
                nymMouthSpritesToUse[1] = NymMouthSprite[34];
                nymMouthSpritesToUse[2] = NymMouthSprite[35];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "surprised")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[36];
                nymMouthSpritesToUse[1] = NymMouthSprite[37];
                nymMouthSpritesToUse[2] = NymMouthSprite[38];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];

            if (NymSpriteNew == "thinking")
            {
                nymMouthSpritesToUse[0] = NymMouthSprite[39];
                nymMouthSpritesToUse[1] = NymMouthSprite[40];
                nymMouthSpritesToUse[2] = NymMouthSprite[41];
            }
            NymMouthSpriter.sprite = nymMouthSpritesToUse[0];
        }
        if (VickySpriteNew != string.Empty)
        {
            DOTween.Kill(VickyHolder);
            VickyHolder.localScale = new Vector3(VickyHolder.localScale.z, VickyHolder.localScale.z, VickyHolder.localScale.z);
            if (Character == 8 || Character == 998)
            {
                VickyHolder.DOPunchScale(new Vector3(-0.085f, 0.0365f, 0f), 0.5f, 10, 0.75f);
                SoundEffects.PlayOneShot(changeSprite, 0.35f);
            }
            else
            {
                VickyHolder.DOPunchScale(new Vector3(-0.06f, 0.02f, 0f), 0.35f, 7, 0.45f);
            }
            
            if (VickySpriteNew == "base")
            {
                VickySpriter.sprite = VickySprite[0];
            }
            if (VickySpriteNew == "angry")
            {
                VickySpriter.sprite = VickySprite[1];
            }
            if (VickySpriteNew == "blank")
            {
                VickySpriter.sprite = VickySprite[2];
            }
            if (VickySpriteNew == "confused")
            {
                VickySpriter.sprite = VickySprite[3];
            }
            if (VickySpriteNew == "embarrassed")
            {
                VickySpriter.sprite = VickySprite[4];
            }
            if (VickySpriteNew == "freaked")
            {
                VickySpriter.sprite = VickySprite[5];
            }
            if (VickySpriteNew == "furious")
            {
                VickySpriter.sprite = VickySprite[6];
            }
            if (VickySpriteNew == "happy")
            {
                VickySpriter.sprite = VickySprite[7];
            }
            if (VickySpriteNew == "oof")
            {
                VickySpriter.sprite = VickySprite[8];
            }
            if (VickySpriteNew == "sad")
            {
                VickySpriter.sprite = VickySprite[9];
            }
            if (VickySpriteNew == "scared")
            {
                VickySpriter.sprite = VickySprite[10];
            }
            if (VickySpriteNew == "smug")
            {
                VickySpriter.sprite = VickySprite[11];
            }
            if (VickySpriteNew == "surprised")
            {
                VickySpriter.sprite = VickySprite[12];
            }
            if (VickySpriteNew == "thinking")
            {
                VickySpriter.sprite = VickySprite[13];
            }

            VickySpriter2.sprite = VickySpriter.sprite;

            if (VickySpriteNew == "base")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[0];
            }
            if (VickySpriteNew == "angry")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[1];
            }
            if (VickySpriteNew == "blank")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[2];
            }
            if (VickySpriteNew == "confused")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[3];
            }
            if (VickySpriteNew == "embarrassed")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[4];
            }
            if (VickySpriteNew == "freaked")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[5];
            }
            if (VickySpriteNew == "furious")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[6];
            }
            if (VickySpriteNew == "happy")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[7];
            }
            if (VickySpriteNew == "oof")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[8];
            }
            if (VickySpriteNew == "sad")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[9];
            }
            if (VickySpriteNew == "scared")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[10];
            }
            if (VickySpriteNew == "smug")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[11];
            }
            if (VickySpriteNew == "surprised")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[12];
            }
            if (VickySpriteNew == "thinking")
            {
                VickyEyesSpriter.sprite = VickyEyesSprite[13];
            }

            if (VickySpriteNew == "base")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[0];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[1];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[2];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "angry")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[3];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[4];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[5];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "blank")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[6];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[7];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[8];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "confused")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[9];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[10];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[11];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "embarrassed")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[12];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[13];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[14];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "freaked")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[15];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[16];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[17];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "furious")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[18];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[19];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[20];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "happy")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[21];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[22];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[23];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "oof")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[24];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[25];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[26];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "sad")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[27];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[28];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[29];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "scared")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[30];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[31];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[32];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "smug")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[33];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[34];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[35];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "surprised")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[36];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[37];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[38];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];

            if (VickySpriteNew == "thinking")
            {
                vickyMouthSpritesToUse[0] = VickyMouthSprite[39];
                vickyMouthSpritesToUse[1] = VickyMouthSprite[40];
                vickyMouthSpritesToUse[2] = VickyMouthSprite[41];
            }
            VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];
        }
        if (LilySpriteNew != string.Empty)
        {
            DOTween.Kill(LilyHolder);
            LilyHolder.localScale = new Vector3(LilyHolder.localScale.z, LilyHolder.localScale.z, LilyHolder.localScale.z);
            if (Character == 1 || Character == 991)
            {
                LilyHolder.DOPunchScale(new Vector3(-0.085f, 0.0365f, 0f), 0.5f, 10, 0.75f);
            }
            else
            {
                LilyHolder.DOPunchScale(new Vector3(-0.06f, 0.02f, 0f), 0.35f, 7, 0.45f);
            }

            // The sunglasses take a lower local height for the furious mood and the default height
            // for every other mood.
            if (LilySpriteNew == "furious")
            {
                lilySunglasses.transform.localPosition = new Vector3(lilySunglasses.transform.localPosition.x, 10.35f, lilySunglasses.transform.localPosition.z);
            } else
            {
                lilySunglasses.transform.localPosition = new Vector3(lilySunglasses.transform.localPosition.x, 10.687f, lilySunglasses.transform.localPosition.z);
            }

            // Extra 999 on the row mutes the sprite sound, and only code 1 triggers it. Masked
            // Lily (991) changes silently, while the masked Nym and Vicky codes also play the
            // sound.
            if (Extra != 999)
            {
                if (Character == 1)
                {
                    SoundEffects.PlayOneShot(changeSprite, 0.35f);
                }
            }

            if (LilySpriteNew == "base")
            {
                LilySpriter.sprite = LilySprite[0];
            }
            if (LilySpriteNew == "angry")
            {
                LilySpriter.sprite = LilySprite[1];
            }
            if (LilySpriteNew == "blank")
            {
                LilySpriter.sprite = LilySprite[2];
            }
            if (LilySpriteNew == "confused")
            {
                LilySpriter.sprite = LilySprite[3];
            }
            if (LilySpriteNew == "embarrassed")
            {
                LilySpriter.sprite = LilySprite[4];
            }
            if (LilySpriteNew == "freaked")
            {
                LilySpriter.sprite = LilySprite[5];
            }
            if (LilySpriteNew == "furious")
            {
                LilySpriter.sprite = LilySprite[6];
            }
            if (LilySpriteNew == "happy")
            {
                LilySpriter.sprite = LilySprite[7];
            }
            if (LilySpriteNew == "oof")
            {
                LilySpriter.sprite = LilySprite[8];
            }
            if (LilySpriteNew == "sad")
            {
                LilySpriter.sprite = LilySprite[9];
            }
            if (LilySpriteNew == "scared")
            {
                LilySpriter.sprite = LilySprite[10];
            }
            if (LilySpriteNew == "smug")
            {
                LilySpriter.sprite = LilySprite[11];
            }
            if (LilySpriteNew == "surprised")
            {
                LilySpriter.sprite = LilySprite[12];
            }
            if (LilySpriteNew == "thinking")

            {
                LilySpriter.sprite = LilySprite[13];
            }

            LilySpriter2.sprite = LilySpriter.sprite;

            if (LilySpriteNew == "base")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[0];
            }
            if (LilySpriteNew == "angry")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[1];
            }
            if (LilySpriteNew == "blank")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[2];
            }
            if (LilySpriteNew == "confused")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[3];
            }
            if (LilySpriteNew == "embarrassed")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[4];
            }
            if (LilySpriteNew == "freaked")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[5];
            }
            if (LilySpriteNew == "furious")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[6];
            }
            if (LilySpriteNew == "happy")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[7];
            }
            if (LilySpriteNew == "oof")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[8];
            }
            if (LilySpriteNew == "sad")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[9];
            }
            if (LilySpriteNew == "scared")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[10];
            }
            if (LilySpriteNew == "smug")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[11];
            }
            if (LilySpriteNew == "surprised")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[12];
            }
            if (LilySpriteNew == "thinking")
            {
                LilyEyesSpriter.sprite = LilyEyesSprite[13];
            }

            // Lily's mouth table is irregular: several moods share frames 1 to 3, and furious uses
            // 14, 34 and 35. Example: angry sets rest frame 4 and flap frames 2 and 1.
            if (LilySpriteNew == "base")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[0];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[2];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[3];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "angry")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[4];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[2];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[1];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "blank")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[1];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[2];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[3];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "confused")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[5];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[6];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[7];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "embarrassed")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[8];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[9];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[10];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "freaked")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[11];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[12];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[13];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "furious")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[14];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[34];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[35];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "happy")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[15];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[16];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[17];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "oof")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[18];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[19];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[20];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "sad")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[21];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[22];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[23];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "scared")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[24];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[25];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[26];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "smug")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[27];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[28];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[29];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "surprised")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[30];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[31];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[32];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];

            if (LilySpriteNew == "thinking")
            {
                lilyMouthSpritesToUse[0] = LilyMouthSprite[33];
                lilyMouthSpritesToUse[1] = LilyMouthSprite[2];
                lilyMouthSpritesToUse[2] = LilyMouthSprite[3];
            }
            LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];
        }
    }

    /// <summary>
    /// One flap cycle: frame 1 at once, frame 2 at 0.075 s, frame 1 at 0.15 s and the rest frame at
    /// 0.225 s. mouthMove is cleared at 0.3 s so Update can start another cycle while text is still
    /// drawing. The head bob starts only if the last bob's guard has cleared.
    /// </summary>
    public void MouthMoverLily()
    {
        LilyMouthSpriter.sprite = lilyMouthSpritesToUse[1];
        Invoke("MouthMoverLily2", 0.075f);
        Invoke("MouthMoverLily3", 0.15f);
        Invoke("MouthMoverLily4", 0.225f);
        Invoke("MouthMoverLily5", 0.3f);

        if (lilyPunch == false)
        {
            // Scale and position are reset before the bob, because a punch cut off by
            // changeCharaSprite's tween kill can leave an offset.
            LilyHolder.localScale = new Vector3(LilyHolder.localScale.z, LilyHolder.localScale.z, LilyHolder.localScale.z);
            LilyHolder.localPosition = new Vector3(0f, 0f, 0f);
            // Bob of 0.35 upward over 0.8 s; the guard clears at 0.6 s, so a later cycle can
            // restart the bob before it settles.
            LilyHolder.DOPunchPosition(new Vector3(0f, 0.35f, 0f), 0.8f, 4, 2f, false);
            lilyPunch = true;
            Invoke("LilyPuncher", 0.6f);
        }
    }

    public void MouthMoverLily2()
    {
        LilyMouthSpriter.sprite = lilyMouthSpritesToUse[2];
    }

    public void MouthMoverLily3()
    {
        LilyMouthSpriter.sprite = lilyMouthSpritesToUse[1];
    }

    public void MouthMoverLily4()
    {
        LilyMouthSpriter.sprite = lilyMouthSpritesToUse[0];
    }

    public void MouthMoverLily5()
    {
        mouthMove = false;
    }

    public void LilyPuncher()
    {
        lilyPunch = false;
    }

    /// <summary>
    /// Same cycle for Nym, with a 0.6 s bob and a 0.4 s guard.
    /// </summary>
    public void MouthMoverNym()
    {
        NymMouthSpriter.sprite = nymMouthSpritesToUse[1];
        Invoke("MouthMoverNym2", 0.075f);
        Invoke("MouthMoverNym3", 0.15f);
        Invoke("MouthMoverNym4", 0.225f);
        Invoke("MouthMoverNym5", 0.3f);

        if (nymPunch == false)
        {
            NymHolder.localScale = new Vector3(NymHolder.localScale.z, NymHolder.localScale.z, NymHolder.localScale.z);
            NymHolder.localPosition = new Vector3(0f, 0f, 0f);
            NymHolder.DOPunchPosition(new Vector3(0f, 0.35f, 0f), 0.6f, 3, 2f, false);
            nymPunch = true;
            Invoke("NymPuncher", 0.4f);
        }
    }

    public void MouthMoverNym2()
    {
        NymMouthSpriter.sprite = nymMouthSpritesToUse[2];
    }

    public void MouthMoverNym3()
    {
        NymMouthSpriter.sprite = nymMouthSpritesToUse[1];
    }

    public void MouthMoverNym4()
    {
        NymMouthSpriter.sprite = nymMouthSpritesToUse[0];
    }

    public void MouthMoverNym5()
    {
        mouthMove = false;
    }

    public void NymPuncher()
    {
        nymPunch = false;
    }


    /// <summary>
    /// Same cycle for Vicky, with a 1 s bob and a 0.8 s guard.
    /// </summary>
    public void MouthMoverVicky()
    {
        VickyMouthSpriter.sprite = vickyMouthSpritesToUse[1];
        Invoke("MouthMoverVicky2", 0.075f);
        Invoke("MouthMoverVicky3", 0.15f);
        Invoke("MouthMoverVicky4", 0.225f);
        Invoke("MouthMoverVicky5", 0.3f);

        if (vickyPunch == false)
        {
            VickyHolder.localScale = new Vector3(VickyHolder.localScale.z, VickyHolder.localScale.z, VickyHolder.localScale.z);
            VickyHolder.localPosition = new Vector3(0f, 0f, 0f);
            VickyHolder.DOPunchPosition(new Vector3(0f, 0.35f, 0f), 1f, 5, 2f, false);
            vickyPunch = true;
            Invoke("VickyPuncher", 0.8f);
        }
    }

    public void MouthMoverVicky2()
    {
        VickyMouthSpriter.sprite = vickyMouthSpritesToUse[2];
    }

    public void MouthMoverVicky3()
    {
        VickyMouthSpriter.sprite = vickyMouthSpritesToUse[1];
    }

    public void MouthMoverVicky4()
    {
        VickyMouthSpriter.sprite = vickyMouthSpritesToUse[0];
    }

    public void MouthMoverVicky5()
    {
        mouthMove = false;
    }

    public void VickyPuncher()
    {
        vickyPunch = false;
    }
    /// <summary>
    /// Fades the music to silence over Timing and stores the Dialogue cell as musicHolder.
    /// </summary>
    void FadeOutBGM()
    {
        BGM.DOFade(0f, Timing);
        musicHolder = Dialogue;
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Starts the track named in the Dialogue cell and fades it in to the saved music volume over
    /// Timing, then shows the popup and advances.
    /// </summary>
    void FadeInBGM()
    {
        float musicVolume = PlayerPrefs.GetFloat("MusicVolume");
        // Each track but Lilys Rap sets its MusicN unlock flag when it starts. The sheet names
        // "A Nice Day Outside Acoustic" and "Lilys Spooky Night" are rewritten to their display
        // titles for the popup.
        if (Dialogue == "Big Goof")
        {
            BGM.clip = BigGoof;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
            PlayerPrefs.SetInt("Music1", 1);
        }
        else if (Dialogue == "Gotta Run")
        {
            BGM.clip = GottaRun;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
            PlayerPrefs.SetInt("Music2", 1);
        }
        else if (Dialogue == "Organic Sampler")
        {
            BGM.clip = OrganicSampler;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
            PlayerPrefs.SetInt("Music3", 1);
        }
        else if (Dialogue == "Organic Orchestra")
        {
            BGM.clip = OrganicOrchestra;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
            PlayerPrefs.SetInt("Music4", 1);
        }
        else if (Dialogue == "Lovely Planet")
        {
            BGM.clip = LovelyPlanet;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
            PlayerPrefs.SetInt("Music5", 1);
        }
        else if (Dialogue == "A Nice Day Outside")
        {
            BGM.clip = ANiceDayOutside;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music6", 1);
        }
        else if (Dialogue == "A Nice Day Outside Acoustic")
        {
            BGM.clip = ANiceDayOutsideAcoustic;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music7", 1);
            Dialogue = "A Nice Day Outside (Acoustic)";
        }
        else if (Dialogue == "Cute Beat")
        {
            BGM.clip = CuteBeat;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music8", 1);
        }
        else if (Dialogue == "Cutting Onions")
        {
            BGM.clip = CuttingOnions;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music9", 1);
        }
        else if (Dialogue == "Ghost Waltz")
        {
            BGM.clip = GhostWaltz;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music10", 1);
        }
        else if (Dialogue == "Lilys Spooky Night")
        {
            BGM.clip = LilysSpookyNight;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music11", 1);
            Dialogue = "Lily's Spooky Night";
        }
        else if (Dialogue == "Payday")
        {
            BGM.clip = Payday;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music12", 1);
        }
        else if (Dialogue == "Epic")
        {
            BGM.clip = Epic2;
            BGM.DOFade(musicVolume, Timing);
            BGM.Play();
            PlayerPrefs.SetInt("Music13", 1);
        }
        else if (Dialogue == "Lilys Rap")
        {
            BGM.clip = LilysRap;
            BGM.Play();
            BGM.DOFade(musicVolume, Timing);
        }
        // A name that matches no track leaves playback as it is but still appears in the popup.
        musicHolder = Dialogue;
        musicStuff(musicHolder);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Fades out over 1 s and swaps tracks in ChangeBGM2. The name is saved now because nextLine
    /// below replaces Dialogue before the swap.
    /// </summary>
    void ChangeBGM()
    {
        BGM.DOFade(0f, 1f);
        Invoke("ChangeBGM2", 1f);
        musicHolder = Dialogue;
        currentRow++;
        nextLine();
    }

    void ChangeBGM2()
    {
        float musicVolume = PlayerPrefs.GetFloat("MusicVolume");
        if (musicHolder == "Big Goof")
        {
            BGM.clip = BigGoof;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music1", 1);
        }
        else if (musicHolder == "Gotta Run")
        {
            BGM.clip = GottaRun;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music2", 1);
        }
        else if (musicHolder == "Organic Sampler")
        {
            BGM.clip = OrganicSampler;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music3", 1);
        }
        else if (musicHolder == "Organic Orchestra")
        {
            BGM.clip = OrganicOrchestra;
            BGM.Play();
            // This track alone is set back to sample 0 after Play.
            BGM.timeSamples = 0;
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music4", 1);
        }
        else if (musicHolder == "Lovely Planet")
        {
            BGM.clip = LovelyPlanet;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music5", 1);
        }
        else if (musicHolder == "A Nice Day Outside")
        {
            BGM.clip = ANiceDayOutside;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music6", 1);
        }
        else if (musicHolder == "A Nice Day Outside Acoustic")
        {
            BGM.clip = ANiceDayOutsideAcoustic;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music7", 1);
            musicHolder = "A Nice Day Outside (Acoustic)";
        }
        else if (musicHolder == "Cute Beat")
        {
            BGM.clip = CuteBeat;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music8", 1);
        }
        else if (musicHolder == "Cutting Onions")
        {
            BGM.clip = CuttingOnions;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music9", 1);
        }
        else if (musicHolder == "Ghost Waltz")
        {
            BGM.clip = GhostWaltz;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music10", 1);
        }
        else if (musicHolder == "Lilys Spooky Night")
        {
            BGM.clip = LilysSpookyNight;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music11", 1);
            musicHolder = "Lily's Spooky Night";
        }
        else if (musicHolder == "Payday")
        {
            BGM.clip = Payday;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music12", 1);
        }
        else if (musicHolder == "Epic")
        {
            BGM.clip = Epic2;
            BGM.Play();
            BGM.DOFade(musicVolume, 1f);
            PlayerPrefs.SetInt("Music13", 1);
        }
        else
        {
            // An unknown name clears the clip, leaving silence; the popup still shows the name.
            print("Song name not recognized");
            BGM.clip = null;
            BGM.DOFade(musicVolume, 0);
        }
        musicStuff(musicHolder);
    }

    /// <summary>
    /// Starts the intro: it holds input and fades the music and screen to white over 0.4 s, then
    /// LILYENTRANCE1 moves the camera to CAM A and spawns the intro under the white.
    /// </summary>
    void LILYENTRANCE()
    {
        waiter++;
        BGM.DOFade(0f, 0.4f);
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0.4f);
        Invoke("LILYENTRANCE1", 0.4f);
    }

    void LILYENTRANCE1()
    {
        whiteOut.DOFade(0f, 0.4f);
        Transform CameraA = GameObject.Find("CAM A").transform;
        DOTween.Kill(Cam2);
        // A 0.01 s move acts as a snap; Cam2's running tweens are killed first so they cannot pull
        // the camera back.
        Cam2.DOMove(CameraA.position, 0.01f).SetEase(Ease.InOutSine);
        introThing = Instantiate(LilyIntro, new Vector3(0f, 0f, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Whites out again over 0.4 s; LILYENTRANCE5 then advances, removes the intro, lifts the white
    /// and restores the music, and releases the hold 0.4 s after that.
    /// </summary>
    void LILYENTRANCE4()
    {
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0.4f);
        Invoke("LILYENTRANCE5", 0.4f);
    }

    void LILYENTRANCE5()
    {
        currentRow++;
        nextLine();
        Destroy(introThing);
        whiteOut.DOFade(0f, 0.4f);
        BGM.DOFade(PlayerPrefs.GetFloat("MusicVolume"), 0.4f);
        Invoke("LILYENTRANCE6", 0.4f);
    }

    void LILYENTRANCE6()
    {
        waiter--;
    }

    /// <summary>
    /// A flash, then a photo card slides in from x 850 to 15 in 0.29 s and drifts to -15 over 5 s
    /// while tilting from 1.5 to -1.5 degrees. The PlayerPrefs key for the shown index is set to 1.
    /// </summary>
    void snapshot()
    {
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0f);
        whiteOut.DOFade(0f, 0.15f);
        mySnapshot.anchoredPosition = new Vector3(850f, 62f, 0f);
        mySnapshot.transform.eulerAngles = new Vector3(0f, 0f, 1.5f);
        // With GoreToggle 1, snapshot 17 is replaced by 32, and the key saved below becomes
        // Snapshot32 instead of Snapshot17.
        if (PlayerPrefs.GetInt("GoreToggle") == 1 && Extra == 17)
        {
            Extra = 32;
        }
        if (snapshots[Extra] != null)
        {
            snapshotImage.sprite = snapshots[Extra];
        }
        else
        {
            snapshotImage.sprite = snapshotPlaceHolder;
        }
        PlayerPrefs.SetInt("Snapshot" + Extra, 1);
        mySnapshot.DOAnchorPosX(15f, 0.29f).SetEase(Ease.OutQuad);
        Invoke("snapshotPart2", 0.29f);
        SoundEffects.PlayOneShot(snapshotSound);
        currentRow++;
        nextLine();
    }

    void snapshotPart2()
    {
        mySnapshot.DOAnchorPosX(-15f, 5f);
        mySnapshot.transform.DOLocalRotate(new Vector3(0f, 0f, -1.5f), 5f);
    }

    void snapshotLeave()
    {
        // Killing the card's tweens stops the 5 s drift before it slides out to the left.
        DOTween.Kill(mySnapshot);
        mySnapshot.DOAnchorPosX(-850f , 0.29f).SetEase(Ease.InQuad);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Spawns three more cards beside the normal one and deals sprites 29, 30 and 31 in turn, 0.5 s
    /// apart, each with a flash and sound. All three keys are unlocked at once. Only the third step
    /// advances, so the next row comes one second later.
    /// </summary>
    void snapshotFinal()
    {
        mySnap = Instantiate(snapshotter, new Vector3(0f, 0f, 999f), Quaternion.identity);
        mySnap.transform.parent = mySnapshot.transform.parent.transform;
        mySnap.transform.localScale = new Vector3(1f, 1f, 1f);
        mySnap.transform.localPosition = new Vector3(mySnap.transform.localPosition.x, mySnap.transform.localPosition.y, 0f);
        mySnapshot2 = mySnap.GetComponent<RectTransform>();
        mySnap = Instantiate(snapshotter, new Vector3(0f, 0f, 999f), Quaternion.identity);
        mySnap.transform.parent = mySnapshot.transform.parent.transform;
        mySnap.transform.localScale = new Vector3(1f, 1f, 1f);
        mySnap.transform.localPosition = new Vector3(mySnap.transform.localPosition.x, mySnap.transform.localPosition.y, 0f);
        mySnapshot3 = mySnap.GetComponent<RectTransform>();
        mySnap = Instantiate(snapshotter, new Vector3(0f, 0f, 999f), Quaternion.identity);
        mySnap.transform.parent = mySnapshot.transform.parent.transform;
        mySnap.transform.localScale = new Vector3(1f, 1f, 1f);
        mySnap.transform.localPosition = new Vector3(mySnap.transform.localPosition.x, mySnap.transform.localPosition.y, 0f);
        mySnapshot4 = mySnap.GetComponent<RectTransform>();

        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0f);
        whiteOut.DOFade(0f, 0.15f);
        PlayerPrefs.SetInt("Snapshot29", 1);
        PlayerPrefs.SetInt("Snapshot30", 1);
        PlayerPrefs.SetInt("Snapshot31", 1);
        // snapshotImage is repointed to each new card's Image, so afterwards it no longer refers
        // to the original card.
        snapshotImage = mySnapshot2.GetComponent<Image>();
        snapshotImage.sprite = snapshots[29];
        mySnapshot2.anchoredPosition = new Vector3(850f, 62f, 0f);
        mySnapshot2.transform.eulerAngles = new Vector3(0f, 0f, 1.5f);
        mySnapshot2.DOAnchorPosX(-235f, 0.5f).SetEase(Ease.OutQuad);
        Invoke("snapshotFinal2", 0.5f);
        SoundEffects.PlayOneShot(snapshotSound);
    }

    void snapshotFinal2()
    {
        mySnapshot2.DOAnchorPosX(-255f, 5f);
        mySnapshot2.transform.DOLocalRotate(new Vector3(0f, 0f, -1.5f), 5f);
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0f);
        whiteOut.DOFade(0f, 0.15f);
        snapshotImage = mySnapshot3.GetComponent<Image>();
        snapshotImage.sprite = snapshots[30];
        mySnapshot3.anchoredPosition = new Vector3(850f, 110f, 0f);
        mySnapshot3.transform.eulerAngles = new Vector3(0f, 0f, -1.5f);
        mySnapshot3.DOAnchorPosX(10f, 0.5f).SetEase(Ease.OutQuad);
        Invoke("snapshotFinal3", 0.5f);
        SoundEffects.PlayOneShot(snapshotSound);
    }

    void snapshotFinal3()
    {
        mySnapshot3.DOAnchorPosX(-10f, 5f);
        mySnapshot3.transform.DOLocalRotate(new Vector3(0f, 0f, 1.5f), 5f);
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 0f);
        whiteOut.DOFade(0f, 0.15f);
        snapshotImage = mySnapshot4.GetComponent<Image>();
        snapshotImage.sprite = snapshots[31];
        mySnapshot4.anchoredPosition = new Vector3(850f, 62f, 0f);
        mySnapshot4.transform.eulerAngles = new Vector3(0f, 0f, 2f);
        mySnapshot4.DOAnchorPosX(255f, 0.5f).SetEase(Ease.OutQuad);
        Invoke("snapshotFinal4", 0.5f);
        SoundEffects.PlayOneShot(snapshotSound);
        currentRow++;
        nextLine();
    }

    void snapshotFinal4()
    {
        mySnapshot4.DOAnchorPosX(235f, 5f);
        mySnapshot4.transform.DOLocalRotate(new Vector3(0f, 0f, -2f), 5f);
    }

    /// <summary>
    /// The cards leave one after another, 0.1 s apart, and the third step advances.
    /// </summary>
    void snapshotFinalLeave()
    {
        DOTween.Kill(mySnapshot2);
        mySnapshot2.DOAnchorPosX(-850f, 0.29f).SetEase(Ease.InQuad);
        Invoke("snapshotFinalLeave2", 0.1f);
    }

    void snapshotFinalLeave2()
    {
        DOTween.Kill(mySnapshot3);
        mySnapshot3.DOAnchorPosX(-850f, 0.29f).SetEase(Ease.InQuad);
        Invoke("snapshotFinalLeave3", 0.1f);
    }

    void snapshotFinalLeave3()
    {
        DOTween.Kill(mySnapshot4);
        mySnapshot4.DOAnchorPosX(-850f, 0.29f).SetEase(Ease.InQuad);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Adds both end cards to the live CG canvas, scaled and centred; CGCanvas has to be set by an
    /// earlier CG command.
    /// </summary>
    void endCards()
    {
        GameObject endCard1A = Instantiate(endCard1, new Vector3(0f, 0f, 0f), Quaternion.identity);
        endCard1A.transform.parent = CGCanvas.transform;
        endCard1A.transform.localScale = new Vector3(0.701445f, 0.701445f, 0.701445f);
        endCard1A.transform.localPosition = new Vector3(0f, 0f, 0f);
        endCard1A.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);

        GameObject endCard2A = Instantiate(endCard2, new Vector3(0f, 0f, 0f), Quaternion.identity);
        endCard2A.transform.parent = CGCanvas.transform;
        endCard2A.transform.localScale = new Vector3(0.701445f, 0.701445f, 0.701445f);
        endCard2A.transform.localPosition = new Vector3(0f, 0f, 0f);
        endCard2A.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);
        currentRow++;
        nextLine();
    }

    void HashtagDisgusting()
    {
        Instantiate(hashDisgusting, new Vector3(0f, 0f, 0f), Quaternion.identity);
        SoundEffects.PlayOneShot(sounds[17]);
        currentRow++;
        nextLine();
    }

    void HashtagLoveyDovey()
    {
        Instantiate(hashLoveyDovey, new Vector3(0f, 0f, 0f), Quaternion.identity);
        SoundEffects.PlayOneShot(sounds[17]);
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Plays the burn sound and holds input for 2.5 s before spawning the fire and advancing.
    /// </summary>
    void BurnBag()
    {
        waiter++;
        SoundEffects.PlayOneShot(sounds[34]);
        Invoke("BurnBag2", 2.5f);
    }

    void BurnBag2()
    {
        Instantiate(fire, new Vector3(0f, 0f, 0f), Quaternion.identity);
        waiter--;
        currentRow++;
        nextLine();
    }

    void Sparkers()
    {
        SoundEffects.PlayOneShot(sounds[33]);
        Instantiate(sparks, new Vector3(0f, 0f, 0f), Quaternion.identity);
        currentRow++;
        nextLine();
    }

    void fireworksGo()
    {
        Instantiate(fireworks, new Vector3(0f, 0f, 0f), Quaternion.Euler(-90f, 0f, 0f));
        currentRow++;
        nextLine();
    }

    void Smoke()
    {
        smokeHolder = Instantiate(smoke, new Vector3(0f, -1.66f, 6.83f), Quaternion.Euler(-90f, 0f, 0f));
        currentRow++;
        nextLine();
    }

    void SmokeKill()
    {
        Destroy(smokeHolder);
        currentRow++;
        nextLine();
    }

    void YouStabbed()
    {
        // Like the blood commands, the effects appear only with GoreToggle 0, and the row advances
        // either way.
        if (PlayerPrefs.GetInt("GoreToggle") == 0)
        {
            youGetStabbed1.SetActive(true);
            youGetStabbed2.SetActive(true);
            youGetStabbed3.SetActive(true);
        }
        currentRow++;
        nextLine();
    }

    void LilyEatsVicky()
    {
        if (PlayerPrefs.GetInt("GoreToggle") == 0)
        {
            LilyEatVicky.SetActive(true);
        }
        currentRow++;
        nextLine();
    }

    /// <summary>
    /// Long sequence with the text box hidden and input held. A growing shake starts, music fades
    /// over 10.42 s, the screen whites out from 2.42 s over 8 s, and at 10.35 s endTimeMachine
    /// rebuilds the scene. Adding the later steps of 1, 1 and 3 s, the hold ends about 15.35 s
    /// after this row.
    /// </summary>
    void TimeMachine()
    {
        waiter++;
        skipStop();
        textBoxHolder.DOAnchorPosY(-246f, 0.3f).SetEase(Ease.InSine);
        Cam1initialSpot = Cam1.localPosition;
        Cam2initialSpot = Cam22.localPosition;
        if (PlayerPrefs.GetInt("CamShake") == 0)
        {
            shakeAmount3 = 0.002f;
        }
        BGM.DOFade(0f, 10.42f);
        Invoke("TimeMachine2", 2.42f);
        Invoke("endTimeMachine", 10.35f);
    }

    void TimeMachine2()
    {
        whiteOut.gameObject.SetActive(true);
        whiteOut.DOFade(1f, 8f);
    }

    /// <summary>
    /// Under full white, this stops the shake and switches the character camera to perspective. It
    /// moves Vicky and Nym onto the CB marker, collapses the background to zero scale with new
    /// sprites and resets the camera, then lifts the white over 0.15 s.
    /// </summary>
    void endTimeMachine()
    {
        shakeAmount3 = 0f;
        charaCam.orthographic = false;
        Transform chara = GameObject.Find("Vicky").transform;
        Transform CBA = GameObject.Find("CB").transform;
        chara.transform.position = CBA.transform.position;
        chara = GameObject.Find("Nym").transform;
        chara.transform.position = CBA.transform.position;
        Background.transform.localScale = new Vector3(0f, 0f, 0f);
        Background.sprite = BGSprite[20];
        originalBG.GetComponent<SpriteRenderer>().sprite = BGSprite[21];
        Cam22.localPosition = Cam2initialSpot;

        whiteOut.DOFade(0f, 0.15f);
        Invoke("endTimeMachine2andahalf", 1f);
    }

    void endTimeMachine2andahalf()
    {
        // Grows the background from zero over 4 s and spawns the streams effect.
        Background.transform.DOScale(new Vector3(0.0163124f, 0.0163124f, 0.0163124f), 4f);
        Instantiate(streams, new Vector3(0f, 0f, 0f), Quaternion.identity);
        Invoke("endTimeMachine2", 1f);
    }

    void endTimeMachine2()
    {
        // Track 13 is unlocked as for the sheet name Epic, and the popup shows a display title
        // instead of a sheet name.
        PlayerPrefs.SetInt("Music13", 1);
        BGM.clip = Epic2;
        BGM.Play();
        BGM.DOFade(PlayerPrefs.GetFloat("MusicVolume"), 2f);
        musicStuff("Fractal of Hope");
        Invoke("endTimeMachine3", 3f);
    }

    void endTimeMachine3()
    {
        // Brings the text box back, starts one flyer per second and starts a 90 s background
        // growth, then advances the row index, releases the hold from TimeMachine and plays the
        // row.
        textBoxHolder.DOAnchorPosY(0f, 0.3f).SetEase(Ease.InSine);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        Background.transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 90f).SetEase(Ease.InSine);
        currentRow++;
        waiter--;
        nextLine();
    }

    public GameObject endingFlyer;
    public Transform[] flyerPositions;

    void LaunchEnding()
    {
        // Spawns one flyer under a random marker. Random.Range with ints excludes the upper bound,
        // so indices 0 to 7 are picked and flyerPositions needs eight entries.
        GameObject flyerAppear = Instantiate(endingFlyer, new Vector3(0f, 0f, 0f), Quaternion.identity);
        int whichPoint = UnityEngine.Random.Range(0, 8);
        flyerAppear.transform.parent = flyerPositions[whichPoint];
    }

    void StopTimeMachine1()
    {
        textBoxHolder.DOAnchorPosY(-246f, 0.3f).SetEase(Ease.InSine);
        currentRow++;
        nextLine();
    }

    void StopTimeMachine()
    {
        // The clip changes to Epic1 at the same sample position, so playback continues from the
        // same point in the new clip.
        int newPoint = BGM.timeSamples;
        BGM.clip = Epic1;
        BGM.Play();
        BGM.timeSamples = newPoint;
        charaCam.orthographic = true;
        DOTween.Kill(Background.transform);
        Background.transform.localScale = new Vector3(0.1856592f, 0.1856592f, 0.1856592f);
        // Cancels every pending Invoke on this component, which stops all LaunchEnding repeats
        // along with anything else scheduled, such as a pending popup hide.
        CancelInvoke();
        GameObject killStreams = GameObject.Find("Streams(Clone)");
        Destroy(killStreams);
        // BroadcastMessage sends die to the camera object and to all of its children.
        charaCam.gameObject.BroadcastMessage("die");
        Invoke("StopTimeMachine2", 2.5f);
        currentRow++;
        nextLine();
    }

    void StopTimeMachine2()
    {
        textBoxHolder.DOAnchorPosY(0f, 0.3f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// Each InvokeRepeating call adds a separate repeat, so the flyer rate stacks. After
    /// StopTimeMachine's cancel, Dying1, Dying2 and Dying3 give 2, then 5, then 10 flyers per
    /// second.
    /// </summary>
    void Dying1()
    {
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        currentRow++;
        nextLine();
    }

    void Dying2()
    {
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        // Also changes to Epic3 at the current sample position.
        int newPoint = BGM.timeSamples;
        BGM.clip = Epic3;
        BGM.Play();
        BGM.timeSamples = newPoint;
        currentRow++;
        nextLine();
    }

    void Dying3()
    {
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        InvokeRepeating("LaunchEnding", 0f, 1f);
        currentRow++;
        nextLine();
    }

    void musicStuff(string songTitle)
    {
        // Slides the track popup in over 0.75 s, passes it the title and schedules the slide out 4
        // s later.
        musicPopup.DOAnchorPosY(-1.100006f, 0.75f).SetEase(Ease.OutQuad);
        musicPopup.gameObject.SendMessage("changeText", songTitle);
        Invoke("musicStuffOff", 4f);
    }

    void musicStuffOff()
    {
        musicPopup.DOAnchorPosY(102.9f, 0.75f).SetEase(Ease.InQuad);
    }
}
