// The scenes' animation behaviours: the title's clouds, signs, characters, paper and Lily's rig
// extras, and the main scene's faders, effects and character eyes. Blank placeholders; the rules
// stay in the scripts of src/.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Add with a local position. The default puts the object at its parent's origin, and a null
    /// parent leaves it at the root.
    /// </summary>
    static T On<T>(string name, Transform parent, Vector3 local = default) where T : Component
    {
        T c = Add<T>(name, parent);
        c.transform.localPosition = local;
        return c;
    }

    /// <summary>
    /// Needs BuildPatting to have run first, since the rig part finds the object named Target. The
    /// holders used at the start are blanks that Fill(title) made.
    /// </summary>
    static void DressTitle(Camera cam)
    {
        TitleScript t = title;
        SlowMovement cloud = On<SlowMovement>("Cloud 1", t.cloudsHolder);
        cloud.amount = 1f;
        // The cloud carries both SlowMovement and TitleCloudMover, and the latter moves the same
        // transform.
        TitleCloudMover wrap = cloud.gameObject.AddComponent<TitleCloudMover>();
        wrap.myTransform = cloud.transform;
        wrap.moveSpot = 2f;
        wrap.moveAmount = 4f;
        StarBounce star = On<StarBounce>("Star 1", t.starsHolder);
        star.myTransform = star.transform;
        StarBounce city = On<StarBounce>("City Block", t.cityHolder);
        city.myTransform = city.transform;
        // The city block is a StarBounce with city set and its own howMuch and mySpeed.
        city.city = true;
        city.howMuch = 0.02f;
        city.mySpeed = 0.4f;
        WalkTitleAnimation chibi = On<WalkTitleAnimation>("Chibi Lily", t.chibiHolder);
        chibi.myTransform = chibi.transform;
        chibi.mySpeed = 0.3f;
        chibi.amount = 0.05f;
        chibi.myRotation = 4f;
        WalkTitleAnimation bus = On<WalkTitleAnimation>("Chibi Bus", t.chibiHolder);
        bus.myTransform = bus.transform;
        bus.onlyOnceRight = true;
        On<RandomScaleAtInterval>("Sparkle", t.particleHolder).timer = 0.5f;
        On<Unparent>("Falling Leaf", t.particleHolder, new Vector3(1f, 2f, 0f));
        // A null parent puts these at the scene root; the paper gets its own SpriteRenderer to
        // change.
        TitlePaperChanger paper = On<TitlePaperChanger>("Paper", null);
        paper.paper = paper.gameObject.AddComponent<SpriteRenderer>();
        paper.timerr = 1f;
        TitleRotate sign = On<TitleRotate>("Sign", null);
        sign.time = 1f;
        TitleRotate bob = On<TitleRotate>("Logo Float", null);
        // The logo's TitleRotate uses whichOne 1, while the sign's keeps 0.
        bob.whichOne = 1;
        bob.time = 1f;
        On<JiggleHeart>("Heart", null).amount = 10f;
        On<Rotate>("Sun", null).amount = new Vector3(0f, 0f, 30f);
        On<TurnOff>("Loading Label", null);

        TitleCharaPopper popper = On<TitleCharaPopper>("Title Intro", null);
        popper.myCam = cam;
        // Fill comes before the loop because the slides stay null until it makes them; each slide
        // then starts 2 units below its parent's origin.
        Fill(popper);
        foreach (Transform slide in new[] { popper.lily, popper.nym, popper.vicky, popper.trailer1, popper.trailer2, popper.trailer3 })
            slide.localPosition = new Vector3(0f, -2f, 0f);
        popper.whiteOut.color = new Color(1f, 1f, 1f, 0f);
        // Only these three start off; whiteOut is made fully transparent just above.
        Off(popper.title, popper.characters2, popper.everythingHolder);

        // Lily's rig extras, following the parts that MoveTarget drives.
        MoveTarget mt = GameObject.Find("Target").GetComponent<MoveTarget>();
        // The parent of Target is the "Lily Rig" root from BuildPatting, so the extras sit beside
        // the rig's own parts.
        Transform lily = mt.transform.parent;
        LeftRightTurn hair = On<LeftRightTurn>("Hair Front", lily);
        hair.myTransform = hair.transform;
        // The hair follows targetRotate, the shoulders follow upperBody, and the chest follows
        // target at ratio 0.5.
        hair.target = mt.targetRotate;
        hair.amount = 0.5f;
        hair.amountUpDown = 0.5f;
        hair.x = true;
        hair.upY = true;
        ShoulderSquash shoulders = On<ShoulderSquash>("Shoulders", lily);
        shoulders.myTransform = shoulders.transform;
        shoulders.target = mt.upperBody;
        shoulders.amount = 0.5f;
        shoulders.x = true;
        LesserMovement chest = On<LesserMovement>("Chest", lily);
        chest.target = mt.target;
        chest.ratio = 0.5f;
        On<BoneMovementLimiter>("Hair Bone", mt.target).minMax = 0.05f;
        TorqueScript bow = On<TorqueScript>("Bow", lily);
        // The bow and the frill each get a Rigidbody2D beside their scripts before their values
        // are set.
        bow.gameObject.AddComponent<Rigidbody2D>();
        bow.torque = 5f;
        bow.factor = 1f;
        randomFrill frill = On<randomFrill>("Frill", lily);
        frill.gameObject.AddComponent<Rigidbody2D>();
        frill.ranMass = 0.5f;
        frill.ranMass2 = 1.5f;
        frill.ranDrag2 = 0.5f;
        frill.ranAngDrag = 0.5f;
        frill.ranAngDrag2 = 1f;
        BowRotate knot = On<BowRotate>("Bow Knot", lily);
        // The knot and the shadow both take the bow's transform, so they follow it.
        knot.bow = bow.transform;
        knot.me = knot.transform;
        BowCopyZ shadow = On<BowCopyZ>("Bow Shadow", lily);
        shadow.myTransform = shadow.transform;
        shadow.target = bow.transform;
        Attach ribbon = On<Attach>("Ribbon", null);
        ribbon.myTransform = ribbon.transform;
        // The ribbon sits at the root and reaches the head only through attachPoint.
        ribbon.attachPoint = mt.head;
        On<Billboard>("Name Tag", lily, new Vector3(3f, 0f, 5f)).myCamera = cam.transform;
        On<Mover>("Rig Shadow", null).target = lily;
    }

    /// <summary>
    /// Runs last in BuildMain, after Fill(ms) and the Off list, so every field it reads already
    /// holds an object.
    /// </summary>
    static void DressMain(MainScript ms)
    {
        // Each sprite fader and UI fader gets the renderer or image it sits on.
        foreach (SpriteRenderer r in new[] { ms.whiteOut, ms.zoomFade }) r.gameObject.AddComponent<Fader>().myRenderer = r;
        foreach (Image i in new[] { ms.scenerFade, ms.scenerFadeCG, ms.menuFader, ms.snapshotFader }) i.gameObject.AddComponent<FaderUI>().myRenderer = i;
        FadeIn dim = Add<FadeIn>("Dim", ms.menuReturner.transform);
        dim.myImage = dim.gameObject.AddComponent<Image>();
        dim.myImage.color = new Color(0f, 0f, 0f, 0f);
        dim.amount = 0.5f;
        dim.time = 0.3f;
        // The effect prefabs get destroy timers; the fireworks use DoNotDestroyUntil instead.
        ms.sparks.AddComponent<DestoyIn>().deathTimer = 3f;
        ms.lilyBeam.AddComponent<DestoyIn>().deathTimer = 3f;
        ms.money.AddComponent<DestoyIn>().deathTimer = 5f;
        ms.fireworks.AddComponent<DoNotDestroyUntil>().deathTimer = 8f;

        // Spawned far away, then placed by SetPositionAfterInstantiation's cases.
        void Place(GameObject prefab, int which, GameObject second = null)
        {
            // whichOne picks the placement case. Only the beam passes a second object, its child
            // "Beam".
            SetPositionAfterInstantiation s = prefab.AddComponent<SetPositionAfterInstantiation>();
            s.whichOne = which;
            s.myGameObject = prefab;
            s.myGameObject2 = second;
        }
        foreach (GameObject canvas in new[] { ms.CGCanvasIns, ms.CGCanvasSecretIns })
        {
            canvas.AddComponent<Canvas>();
            Place(canvas, 1);
        }
        Place(ms.textBox2, 2);
        Place(ms.lilyBeam, 3, Obj("Beam", ms.lilyBeam.transform));
        Place(ms.streams, 4);
        Place(ms.smoke, 5);
        Place(ms.money, 6);

        foreach (string choice in Choices.Keys)
        {
            // Reads back, by reflection, the MainScript field of the same name that BuildMain
            // filled with that choice's prefab, so that field must hold a GameObject.
            ChoicesSounds c = ((GameObject)typeof(MainScript).GetField(choice).GetValue(ms)).AddComponent<ChoicesSounds>();
            c.sound1 = new AudioClip("Hover");
            c.sound2 = new AudioClip("Pick");
        }
        // Fill gives the sound script blank clips for its unset references.
        SoundEffects sounds = ms.SoundEffects.gameObject.AddComponent<SoundEffects>();
        sounds.myAudio = ms.SoundEffects;
        Fill(sounds);
        TurnOnDescr info = Add<TurnOnDescr>("Wobble Info", ms.optionsHolder.transform);
        info.myDescr = Obj("Wobble Description", info.transform, false);

        foreach (Transform chara in new[] { ms.LilyHolder, ms.VickyHolder, ms.NymHolder })
        {
            IdleAnimation idle = chara.gameObject.AddComponent<IdleAnimation>();
            idle.eyesAnimator = chara.gameObject.AddComponent<Animator>();
            // Each holder's renderer and eye sprites are chosen by comparing it with the three
            // holders. Index 2 exists because Fill made each sprite array 42 entries long.
            idle.myRenderer = chara == ms.LilyHolder ? ms.LilyEyesSpriter : chara == ms.VickyHolder ? ms.VickyEyesSpriter : ms.NymEyesSpriter;
            Sprite[] eyes = chara == ms.LilyHolder ? ms.LilyEyesSprite : chara == ms.VickyHolder ? ms.VickyEyesSprite : ms.NymEyesSprite;
            idle.eyesToNotBlink = new[] { eyes[2] };
        }
    }
}
