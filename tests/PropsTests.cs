/*
 * Checks the behaviour scripts placed in PropsScene one at a time: pushes on an asteroid, particle
 * anchors, a curve follower, a turning stand, mud drag, gate toggles, an animator timer, a
 * screen-to-world marker and screenshots. The worked numbers take 0.02 s physics steps, as the
 * asteroid formulas use.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The props of the other scenes, each in PropsScene (example/Layout.cs).</summary>
public class PropsTests
{
    static void Near(float expected, float actual, float tolerance = 0.01f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }

    [Fact]
    public void AsteroidTakesItsDragAtSpawnAndGetsAnImpulseDownAndATorqueEachStep()
    {
        World.Start("PropsScene");
        Rigidbody body = World.Get<Rigidbody>("Asteroid");
        Assert.Equal(1, body.drag);
        Assert.Equal(0.5f, body.angularDrag);
        // One step after spawn, an impulse of -0.7 is scaled by 1 − 1 × 0.02 = 0.98 from drag 1,
        // giving -0.686.
        Near(-0.7f * 0.98f, body.velocity.y, 1e-4f);
        // The spin after one step lies between 0.7 and 1 times 2 × 0.02 × 0.99, that is 0.0277 to
        // 0.0396, with 0.99 coming from angular drag 0.5 over one step.
        Assert.InRange(body.angularVelocity.z, 2 * 0.7f * 0.02f * 0.99f, 2 * 0.02f * 0.99f);
        World.Get<Asteroid>("Asteroid").dragValue = 5;
        World.Play("wait 1.98");
        Assert.Equal(1, body.drag);
        // Each step adds -0.7 and scales by 0.98, and dragValue set after spawn changes nothing.
        // After 100 steps (1 + 1.98 / 0.02), velocity is -0.7 × 0.98 × (1 − 0.98^100) / 0.02,
        // about -29.75.
        Near(-0.7f * 0.98f / 0.02f * (1 - (float)Math.Pow(0.98, 100)), body.velocity.y);
    }

    [Fact]
    public void CarEffectsPutsEachNosParticleOnItsAnchor()
    {
        World.Start("PropsScene");
        Assert.Equal(new Vector3(0.5f, 0.2f, -2), World.Get<Transform>("NOS1").position);
        Assert.Equal(new Vector3(-0.5f, 0.2f, -2), World.Get<Transform>("NOS2").position);
    }

    [Fact]
    public void CurveFollowReachesTheEndOfTheCurveInTenSecondsAndKeepsFacingAhead()
    {
        World.Start("PropsScene");
        Transform follower = World.Get<Transform>("Follower");
        // About five seconds in, the follower is at (5, 0, 10) heading 45°; moving the last point
        // to (20, 0, 10) sets the new end it must reach and face along +x.
        World.Play("wait 4.98");
        Assert.True(Vector3.Distance(new Vector3(5, 0, 10), follower.position) < 0.05f);
        Near(45, follower.eulerAngles.y, 0.5f);
        // The last stretch turned to +x: past the end the follower keeps that heading.
        World.Get<BezierCurve>("Curve").points[3] = new Vector3(20, 0, 10);
        World.Play("wait 6");
        Assert.True(Vector3.Distance(new Vector3(20, 0, 10), follower.position) < 0.01f);
        Assert.True(Vector3.Distance(Vector3.right, follower.forward) < 0.01f);
    }

    [Fact]
    public void RotateCarStandTurnsTenDegreesASecond()
    {
        World.Start("PropsScene");
        Transform stand = World.Get<Transform>("CarStand");
        float start = stand.eulerAngles.y;
        World.Play("wait 9");
        // Nine seconds at ten degrees a second adds 90; Near needs start + 90 to stay under 360,
        // since eulerAngles wraps.
        Near(start + 90, stand.eulerAngles.y);
    }

    [Theory]
    [InlineData(1, 0.2f)]
    [InlineData(2, 0.6f)]
    [InlineData(3, 0.1f)]
    public void SurfaceTypeSetsTheDragAddedEachStayStep(float surfaceType, float drag)
    {
        World.Fresh();
        Engine.LoadScene("PropsScene");
        // The type is set after loading and before the first step. One enter and one stay then
        // give 0.2, 0.6 and 0.1, that is 0.1 plus 0.1, 0.5 or nothing.
        World.Get<SurfaceManager>("Mud").surfaceType = surfaceType;
        Engine.Step();
        World.Play("trigger Player2 Mud enter", "trigger Player2 Mud stay");
        Near(drag, World.Get<Rigidbody>("Player2").drag, 1e-4f);
    }

    [Fact]
    public void MudDragStopsOncePastThreeAndResetsOnExitForPlayer2Only()
    {
        World.Start("PropsScene");
        Rigidbody body = World.Get<Rigidbody>("Player2");
        body.tag = "Player";
        World.Play("trigger Player2 Mud enter", "trigger Player2 Mud stay");
        Assert.Equal(0.1f, body.drag);
        body.tag = "Player2";
        World.Play("trigger Player2 Mud enter");
        for (int i = 0; i < 8; i++) World.Play("trigger Player2 Mud stay");
        // If each stay adds 0.5 as for type 2, eight stays from 0.1 would give 4.1. The value 3.1
        // shows that adding stops once drag passes three, and exit resets it to 0.1 even from 2.
        Near(3.1f, body.drag, 1e-4f);
        body.drag = 2;
        World.Play("trigger Player2 Mud exit");
        Assert.Equal(0.1f, body.drag);
    }

    [Fact]
    public void ToggleGOSwitchesItsObjectsOnWhenPlayer2EntersAndLeavesThemOn()
    {
        World.Start("PropsScene");
        GameObject light = World.Get<Transform>("GateLight1").gameObject;
        World.Get<Transform>("Player2").tag = "Player";
        World.Play("trigger Player2 Gate");
        Assert.False(light.activeSelf);
        World.Get<Transform>("Player2").tag = "Player2";
        World.Play("trigger Player2 Gate", "trigger Player2 Gate exit");
        Assert.True(light.activeSelf);
        Assert.True(World.Get<Transform>("GateLight2").gameObject.activeSelf);
    }

    [Fact]
    public void StartTweenTurnsTheAnimatorOffOneAndAHalfSecondsAfterEachEnable()
    {
        World.Start("PropsScene");
        Animator animator = World.Get<Animator>("Intro");
        for (int enable = 0; enable < 2; enable++)
        {
            // Deactivating, re-enabling the animator and reactivating restarts the timer. The
            // cut-off falls between 1.46 and 1.48 s the first time and between 1.48 and 1.50 s
            // after the re-enable.
            if (enable > 0)
            {
                animator.gameObject.SetActive(false);
                animator.enabled = true;
                animator.gameObject.SetActive(true);
            }
            World.Play(enable == 0 ? "wait 1.46" : "wait 1.48");
            Assert.True(animator.enabled);
            World.Play("wait 0.02");
            Assert.False(animator.enabled);
        }
    }

    [Fact]
    public void UIToWorldSpaceFollowsTheScreenPointOfItsTarget()
    {
        World.Start("PropsScene");
        Transform marker = World.Get<Transform>("Marker");
        // The expected point takes a camera 10 units from the target with a 60° vertical field and
        // 16:9 aspect. Then halfHeight ≈ 5.774 and halfWidth ≈ 10.264, so an offset of (2, 1) maps
        // to viewport (0.597, 0.587) at depth 10. At z 5 the target is centred at depth 15.
        float halfHeight = 10 * (float)Math.Tan(30 * Mathf.Deg2Rad), halfWidth = halfHeight * 16 / 9;
        Vector3 expected = new Vector3((0.5f + 2 / halfWidth / 2) * Screen.width, (0.5f + 1 / halfHeight / 2) * Screen.height, 10);
        Assert.True(Vector3.Distance(expected, marker.position) < 1e-3f);
        World.Get<Transform>("Marked").position = new Vector3(0, 0, 5);
        World.Play("wait 0.02");
        Assert.Equal(new Vector3(Screen.width / 2, Screen.height / 2, 15), marker.position);
    }

    [Fact]
    public void ScreenShotWritesANumberedPngOfTheScreenOnKeyK()
    {
        // Application.dataPath is pointed at a temp folder so the shots land there; finally
        // restores it and deletes the folder.
        string folder = Directory.CreateTempSubdirectory().FullName, dataPath = Application.dataPath;
        Application.dataPath = folder;
        try
        {
            World.Start("PropsScene");
            World.Play("key k", "key k");
            Assert.True(File.Exists(Path.Combine(folder, "testscreen-1.png")));
            byte[] png = File.ReadAllBytes(Path.Combine(folder, "testscreen-0.png"));
            // The first eight bytes must equal the listed ones. In the PNG layout the IHDR type
            // sits at offset 12, and the big-endian width and height sit at 16 and 20.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
            Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
            Assert.Equal(Screen.width, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
            Assert.Equal(Screen.height, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
        }
        finally
        {
            Application.dataPath = dataPath;
            Directory.Delete(folder, true);
        }
    }
}
