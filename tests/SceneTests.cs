/*
 * Plays the host's scenes through Play and checks the title screen's animation scripts: patting
 * and the pointer, the dress lift, and effects on both scenes. Two further scripts are built by
 * hand and driven one Engine.Frame at a time. Input goes through Host commands such as "mouse x y
 * down" and "wait n", or straight into Input when a test must step single frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Passes when the two vectors are less than 0.01 apart, and prints both on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " vs " + actual); }

    [Fact]
    public void PattingStarsAndPointerOnTheTitle()
    {
        using var p = new Play();
        // Seeds Unity's random numbers so that any random choices repeat from run to run.
        UnityEngine.Random.InitState(3);
        p.Do("wait 5");
        Intro intro = Get<Intro>("Intro");
        MoveTarget mt = Get<MoveTarget>("Target");
        MoveTarget2 follower = Get<MoveTarget2>("Target");
        Animator head = Get<IdleAnimations>("Idle").headAnimator;
        Assert.True(mt.moveTargetOn);
        Assert.All(intro.limiters2, l => Assert.True(l.GetComponent<HingeJoint2D>().useLimits));
        Assert.True(intro.newBow1.activeSelf && !intro.oldBow1.activeSelf);
        Assert.Equal(27.1f, intro.Lily.position.y, 2);

        // Cleared first, so the later checks see only head states set after this point.
        head.state = null;
        p.Do("mouse -0.9 26.2 down", "mouse 0.9 28 hold", "wait 8");
        Assert.True(PatScript.patting);
        Assert.Null(head.state);
        Near(new Vector3(0.09f, -2.91f, 0f), mt.target.localPosition);
        Assert.True(mt.pattedEye1.activeSelf && mt.pattedMouth.activeSelf && !mt.normalEye1.activeSelf);
        Assert.True(follower.upperBody.localPosition.x > 0.01f);
        Assert.Equal(6f, mt.head.localEulerAngles.z, 2);
        Assert.Equal(6f, follower.head.localEulerAngles.z, 2);

        p.Do("mouse 5 27 hold");
        Assert.False(PatScript.patting);
        Assert.True(mt.normalEye1.activeSelf && !mt.pattedEye1.activeSelf);
        p.Do("mouse 5 27 up", "wait 14");
        Near(Vector3.zero, mt.target.localPosition);
        Near(Vector3.zero, mt.upperBody.localPosition);
        Assert.Equal(6f, mt.head.localEulerAngles.z, 2);
        Assert.Equal(6f, mt.targetRotate.localEulerAngles.z, 2);
        Assert.Equal("Blink", head.state);
        // No log line may repeat the line just before it.
        Assert.DoesNotContain(p.Lines.Zip(p.Lines.Skip(1)), pair => pair.First == pair.Second);

        Stars stars = Get<Stars>("Stars");
        p.Do("mouse 0 27.1 down");
        // The burst is expected at the clicked point at z 10, while the pointer follows at z 0.
        Near(new Vector3(0f, 27.1f, 10f), GameObject.Find("Star Burst(Clone)").transform.position);
        Assert.True(stars.starsParticle.enableEmission);
        Near(new Vector3(0f, 27.1f, 0f), GameObject.Find("Pointer").transform.position);
        p.Do("mouse 0 27.1 up");
        Assert.False(stars.starsParticle.enableEmission);
        p.Do("wait 3");
        Assert.Null(GameObject.Find("Star Burst(Clone)"));
    }

    [Fact]
    public void DressLiftSwitchesSweatsAndStepsBack()
    {
        using var p = new Play();
        p.Do("wait 5");
        DressLift d = Get<DressLift>("Dress");
        GameObject[] dresses = { d.dress1, d.dress2, d.dress3, d.dress4, d.dress5 };
        // A drag up by 2 units from y 30.1 is expected to leave dress 1; the next drag covers 4
        // units and reaches dress 5.
        p.Do("mouse 10 30.1 down", "mouse 10 32.1 hold", "mouse 10 32.1 up");
        Assert.Equal(1, d.whichOne);

        p.Do("mouse 10 28.1 down", "mouse 10 30.1 hold", "mouse 10 32.1 hold");
        Assert.Equal(5, d.whichOne);
        Assert.True(d.dress5.activeSelf && !d.dress1.activeSelf && !d.dress3.activeSelf);
        Assert.False(d.sweat1.enableEmission);
        p.Do("wait 1");
        Assert.True(d.sweat1.enableEmission && d.sweat2.enableEmission);

        // Releases through Input directly so that Host.Frames(1) can record whichOne after each
        // single frame. The expected run steps back one dress every two frames until it reaches
        // dress 1. Exactly the matching dress is shown at each step.
        Input.Mouse(new Vector3(10f, 32.1f, 0f), false, true);
        List<int> steps = new List<int>();
        for (int i = 0; i < 9; i++)
        {
            p.Host.Frames(1);
            steps.Add(d.whichOne);
            Assert.Single(dresses, g => g.activeSelf);
            Assert.True(dresses[d.whichOne - 1].activeSelf);
        }
        Assert.Equal(new[] { 4, 4, 3, 3, 2, 2, 1, 1, 1 }, steps);
        Assert.False(d.sweat1.enableEmission);
        // The star is expected to be parked far off, at 500 on each axis.
        Assert.Equal(new Vector3(500f, 500f, 500f), d.star.position);
    }

    [Fact]
    public void AnimationBehavioursRunThroughBothScenes()
    {
        var routes = new Dictionary<string, string[]> { { "StartScene", new[] {
            "2,,,fireworksGo,,,,,,,,,,,", "2,,,Sparkers,,,,,,,,,,,", "2,,,MoneyExplosion,,,,,,,,,,,",
            "1,1,Boom.,,,,,,,,,,,,", "1,1,Again.,,,,,,,,,,,," } } };
        using var p = new Play(routes);
        p.Do("wait 0.5");
        // 350 degrees is -10 as a signed angle, the start the bow's spring is expected to pull
        // back from.
        GameObject.Find("Bow").transform.localEulerAngles = new Vector3(0f, 0f, 350f);
        p.Do("wait 2");
        // The sun is expected to turn at 30 degrees per second of game time, wrapped into [0,360),
        // to one decimal place.
        Assert.Equal(Time.time * 30f % 360f, GameObject.Find("Sun").transform.localEulerAngles.z, 1);
        float cloud = GameObject.Find("Cloud 1").transform.position.x;
        Assert.True(cloud < 0f && cloud > -2f, "cloud wrapped at moveSpot: " + cloud);
        Assert.Null(GameObject.Find("Loading Label"));
        Rigidbody2D bow = Get<Rigidbody2D>("Bow");
        Assert.True(bow.angularVelocity > 0f && bow.rotation > -10f, "spring pulls the bow back from -10");

        p.Do("start", "wait 2");
        Assert.NotNull(GameObject.Find("sparks(Clone)"));
        Near(new Vector3(0f, -1.06f, 10.6f), GameObject.Find("money(Clone)").transform.localPosition);
        p.Do("wait 3");
        Assert.Null(GameObject.Find("sparks(Clone)"));
        Assert.False(Play.Main.whiteOut.gameObject.activeSelf);
        Assert.Equal(0f, Play.Main.whiteOut.color.a);

        // The menu is expected to dim to half alpha before "menu yes" returns to the title scene.
        p.Do("menu", "wait 0.2");
        Assert.Equal(0.5f, Get<Image>("Dim").color.a, 3);
        p.Do("menu yes", "wait 2");
        Assert.Contains("-- scene: " + Scenes.Title, p.Lines);
        Assert.NotNull(GameObject.Find("fireworks(Clone)"));
        p.Do("wait 3");
        Assert.Null(GameObject.Find("fireworks(Clone)"));
    }

    [Fact]
    public void LeftRightTurnWrapsAt180AndLimiterHoldsBothBounds()
    {
        // This test builds its objects itself, so it starts and ends with an empty engine instead
        // of using a Play.
        Engine.Reset();
        LeftRightTurn Turn(float startAngle)
        {
            LeftRightTurn t = new GameObject("Part").AddComponent<LeftRightTurn>();
            t.myTransform = t.transform;
            t.target = new GameObject("Head").transform;
            t.target.localEulerAngles = new Vector3(startAngle, startAngle, 0f);
            t.amount = 2f;
            t.amountUpDown = 1f;
            t.x = true;
            t.upY = true;
            return t;
        }
        // Each head then crosses 0 degrees in opposite directions (350 to 10 and 10 to 350), a
        // step of 20 degrees, not 340. The expected offsets are therefore mirror images of each
        // other.
        LeftRightTurn fromLeft = Turn(350f), fromRight = Turn(10f);
        BoneMovementLimiter bone = new GameObject("Bone").AddComponent<BoneMovementLimiter>();
        bone.transform.position = new Vector3(10f, 1f, 0f);
        // With minMax 2 around its start x of 10, the bone is expected to stay within [8,12]: 13
        // clamps to 12, 7 clamps to 8, and 11.5 is left as it is, while y is never limited.
        bone.minMax = 2f;
        Engine.Frame();

        fromLeft.target.localEulerAngles = new Vector3(10f, 10f, 0f);
        fromRight.target.localEulerAngles = new Vector3(350f, 350f, 0f);
        bone.transform.position = new Vector3(13f, 2f, 0f);
        Engine.Frame();
        Near(new Vector3(4f, 2f, 0f), fromLeft.transform.localPosition);
        Near(new Vector3(-4f, -2f, 0f), fromRight.transform.localPosition);
        Near(new Vector3(12f, 2f, 0f), bone.transform.position);

        bone.transform.position = new Vector3(7f, 3f, 0f);
        Engine.Frame();
        Near(new Vector3(8f, 3f, 0f), bone.transform.position);
        bone.transform.position = new Vector3(11.5f, 3f, 0f);
        Engine.Frame();
        Assert.Equal(11.5f, bone.transform.position.x);
        Engine.Reset();
    }
}
