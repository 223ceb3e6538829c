/*
 * Drives single scene scripts frame by frame through SceneTest's Make, Run and Near. Each test
 * sets only the fields a script reads and checks what it writes back: HUD text, needle angles,
 * transforms, camera follow and shake, a merged mesh, IK goals, fog during a render, and the
 * intro's bar. Run's deltaTime sets each frame's length. Probe captures state inside Start and
 * OnPreRender.
 */
using System;
using System.IO;
using GameCore;
using UnityEngine;
using Xunit;

public class SceneScriptTests : SceneTest
{
    [Fact]
    public void HudFpsShowsMeanRateAfterInterval()
    {
        GameObject go = Make("fps");
        UILabel label = go.AddComponent<UILabel>();
        go.AddComponent<HudFps>().updateInterval = 0.1f;
        // The first two frames, 0.02 and 0.05 s, total 0.07 s, which is short of the 0.1 s
        // interval, so no text is written yet.
        Run(1, 0.02f);
        Run(1, 0.05f);
        Assert.Null(label.text);
        // The third frame brings the total to 0.12 s. Per-frame rates of 50, 20 and 20 average to
        // the expected 30.
        Run(1, 0.05f);
        Assert.Equal("30.00 FPS", label.text);
    }

    [Fact]
    public void HudFpsWithoutLabelLogsAndDisablesItself()
    {
        HudFps fps = Make("fps").AddComponent<HudFps>();
        // Console output is captured so the log can be read. It is restored in finally, so later
        // tests keep the real console even if a frame throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Run(2);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("FPS counter needs GUI component!", log.ToString());
        Assert.False(fps.enabled);
    }

    [Theory]
    [InlineData(false, 0f, 187.5f, 300f)]
    [InlineData(false, 50f, 50f, 120f)]
    [InlineData(true, 0f, 187.5f, 180f)]
    public void IndicatorTurnsNeedleForValue(bool inverted, float minValue, float value, float angle)
    {
        GameObject go = Make("gauge");
        Indicator indicator = go.AddComponent<Indicator>();
        indicator.needle = Make("needle", go).transform;
        indicator.inverted = inverted;
        indicator.minValue = minValue;
        indicator.value = value;
        Run(1);
        Assert.Equal(angle, indicator.needle.localEulerAngles.z, 2);
    }

    [Fact]
    public void IndicatorLcdShowsTruncatedValueOnOddFrames()
    {
        GameObject go = Make("lcd");
        IndicatorLcd lcd = go.AddComponent<IndicatorLcd>();
        lcd.label = go.AddComponent<UILabel>();
        lcd.indicator = go.AddComponent<Indicator>();
        lcd.indicator.needle = Make("needle", go).transform;
        lcd.indicator.value = 99.9f;
        // Runs one or two frames, by the parity of the frame count, so the label is written on the
        // last of them. 99.9 shows as 99, truncated.
        Run(Time.frameCount % 2 == 0 ? 1 : 2);
        Assert.Equal("99", lcd.label.text);
        lcd.indicator.value = 42f;
        Run(1);
        Assert.Equal("99", lcd.label.text);
        Run(1);
        Assert.Equal("42", lcd.label.text);
    }

    [Fact]
    public void PositionFixerCopiesOnlyChosenAxes()
    {
        GameObject parent = Make("parent");
        parent.transform.localPosition = new Vector3(10f, 0f, 0f);
        Transform target = Make("target").transform;
        target.localPosition = new Vector3(5f, 6f, 7f);
        PositionFixer local = Make("local", parent).AddComponent<PositionFixer>();
        local.transform.localPosition = new Vector3(1f, 2f, 3f);
        local.target = target;
        local.followX = true;
        PositionFixer world = Make("world", parent).AddComponent<PositionFixer>();
        world.transform.localPosition = new Vector3(1f, 2f, 3f);
        world.target = target;
        world.followY = true;
        world.useLocal = false;
        world.useLateUpdate = true;
        Run(1);
        // local copies only the target's local x, turning (1,2,3) into (5,2,3). world sits at
        // (10,0,0) + (1,2,3) = (11,2,3) in world space and takes the target's world y of 6.
        Near(new Vector3(5f, 2f, 3f), local.transform.localPosition);
        Near(new Vector3(11f, 6f, 3f), world.transform.position);
    }

    [Fact]
    public void SmoothFollowSettlesBehindTargetAndShakes()
    {
        Transform target = Make("target").transform;
        target.eulerAngles = new Vector3(0f, 90f, 0f);
        SmoothFollowCS follow = Make("camera").AddComponent<SmoothFollowCS>();
        follow.target = target;
        follow.transform.position = new Vector3(0f, 20f, -20f);
        Run(300);
        // With the target yawed 90 degrees, the camera settles 10 back along -x and 5 up, looking
        // along (1,-0.5,0) straight at the origin.
        Vector3 settled = new Vector3(-10f, 5f, 0f);
        Near(settled, follow.transform.position);
        Near(new Vector3(1f, -0.5f, 0f) / new Vector3(1f, -0.5f, 0f).magnitude, follow.transform.rotation * Vector3.forward);

        follow.Shake();
        Run(1);
        Vector3 shaken = follow.transform.position;
        Assert.NotEqual(settled, shaken);
        // One frame after Shake the offset is nonzero but at most 0.2. Twenty frames later x and z
        // are back, and y is within 0.2.
        Assert.True((shaken - settled).magnitude <= 0.2f);
        Run(20);
        Assert.Equal(-10f, follow.transform.position.x, 3);
        Assert.Equal(0f, follow.transform.position.z, 3);
        Assert.Equal(5f, follow.transform.position.y, 0.2f);
    }

    [Fact]
    public void MeshCombinerMergesChildrenByLocalTransforms()
    {
        Mesh triangle = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, 1f) }, triangles = new[] { 0, 1, 2 } };
        GameObject root = Make("root");
        GameObject first = Make("first", root);
        first.AddComponent<MeshFilter>().sharedMesh = triangle;
        first.transform.localPosition = new Vector3(1f, 0f, 0f);
        GameObject second = Make("second", root);
        second.AddComponent<MeshFilter>().sharedMesh = triangle;
        second.transform.localPosition = new Vector3(0f, 2f, 0f);
        second.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        second.transform.localScale = new Vector3(2f, 2f, 2f);
        root.AddComponent<MeshCombiner>();
        Assert.NotNull(root.GetComponent<MeshRenderer>());
        Run(1);
        Mesh combined = root.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, combined.triangles);
        // Vertex 1 is the first child's (1,0,0) shifted by (1,0,0). The second child's vertices
        // follow at 3 to 5: scale 2, a 90 degree z turn and the (0,2,0) offset take (1,0,0) to
        // (0,4,0) and (0,0,1) to (0,2,2).
        Near(new Vector3(2f, 0f, 0f), combined.vertices[1]);
        Near(new Vector3(0f, 4f, 0f), combined.vertices[4]);
        Near(new Vector3(0f, 2f, 2f), combined.vertices[5]);
        Assert.False(first.activeSelf);
        Assert.False(second.activeSelf);
        Assert.True(root.activeSelf);
    }

    [Fact]
    public void HandsSetIkGoalsFromTargets()
    {
        GameObject rider = Make("rider");
        rider.transform.position = new Vector3(0f, 1f, 0f);
        Animator animator = rider.AddComponent<Animator>();
        Hands hands = rider.AddComponent<Hands>();
        hands.leftHandTarget = Make("left", rider).transform;
        hands.leftHandTarget.localPosition = new Vector3(-0.5f, 0f, 0.5f);
        hands.leftHandTarget.localRotation = Quaternion.Euler(0f, 0f, 30f);
        hands.rightHandTarget = Make("right", rider).transform;
        hands.rightHandTarget.localPosition = new Vector3(0.5f, 0f, 0.5f);
        hands.leftElbowHint = Make("leftElbow", rider).transform;
        hands.leftElbowHint.localPosition = new Vector3(-1f, 0f, 0f);
        hands.rightElbowHint = Make("rightElbow", rider).transform;
        Run(1);
        // Targets are children of the rider at (0,1,0), so each goal is its local offset raised by
        // 1. The right elbow hint, left at its zero local position, still gets weight 1.
        Near(new Vector3(-0.5f, 1f, 0.5f), animator.GetIKPosition(AvatarIKGoal.LeftHand));
        Near(new Vector3(0.5f, 1f, 0.5f), animator.GetIKPosition(AvatarIKGoal.RightHand));
        Assert.Equal(30f, animator.GetIKRotation(AvatarIKGoal.LeftHand).eulerAngles.z, 2);
        Assert.Equal(1f, animator.GetIKRotationWeight(AvatarIKGoal.RightHand));
        Near(new Vector3(-1f, 1f, 0f), animator.GetIKHintPosition(AvatarIKHint.LeftElbow));
        Assert.Equal(1f, animator.GetIKHintPositionWeight(AvatarIKHint.RightElbow));
    }

    [Fact]
    public void SkyCameraFollowsBarAndFogsOnlyWhileRendering()
    {
        GameObject vehicle = Make("vehicle");
        vehicle.transform.eulerAngles = new Vector3(0f, 45f, 0f);
        VehicleControl control = vehicle.AddComponent<VehicleControl>();
        control.bar = Make("bar", vehicle).transform;
        control.bar.localEulerAngles = new Vector3(10f, 0f, 0f);
        Make("game").AddComponent<GameManager>().adm = vehicle;
        SkyCamera sky = Make("sky").AddComponent<SkyCamera>();
        sky.fogDensity = 0.02f;
        bool fogWhileRendering = false;
        // The probe reads the fog settings while the sky camera renders, when they are expected to
        // hold exponential fog at density 0.02.
        sky.gameObject.AddComponent<Probe>().preRender = () => fogWhileRendering = RenderSettings.fog && RenderSettings.fogMode == FogMode.Exponential && RenderSettings.fogDensity == 0.02f;
        RenderSettings.fog = false;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogDensity = 0.5f;
        Run(1);
        // The sky camera takes the bar's world rotation: the vehicle's 45 degree yaw combined with
        // the bar's 10 degree pitch.
        Near(control.bar.eulerAngles, sky.transform.eulerAngles);
        Assert.True(fogWhileRendering);
        Assert.False(RenderSettings.fog);
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
        Assert.Equal(0.5f, RenderSettings.fogDensity);
    }

    [Fact]
    public void IntroStartsSessionAndSizesBarToLoadProgress()
    {
        GameObject bar = Make("bar");
        bar.transform.localPosition = new Vector3(0f, -300f, 0f);
        GameObject marker = Make("marker");
        Intro intro = Make("intro").AddComponent<Intro>();
        intro.progressBar = bar.AddComponent<UIWidget>();
        intro.progressMarker = marker;
        float startX = 0f;
        Make("probe").AddComponent<Probe>().start = () => startX = marker.transform.localPosition.x;
        Run(1);
        Assert.NotNull(NetworkSession.GetClient());
        Assert.Equal(-640f, startX);
        Assert.Equal(64, intro.progressBar.width);
        // After one frame the bar is 64 wide, which is 1280 × 0.05. The marker has moved right by
        // that width, -640 + 64 = -576, and keeps the bar's y of -300.
        Near(new Vector3(-576f, -300f, 0f), marker.transform.localPosition);
        Run(1);
        // A second frame is expected to widen the bar to (int)(1280 × 0.15) = 192.
        Assert.Equal((int)(1280f * (0.1f + 0.05f)), intro.progressBar.width);
    }
}
