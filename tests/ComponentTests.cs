/*
 * Tests the project's timer, activator, camera-follow and blinker components, each built in a
 * fresh componentScene and advanced by stepping the host in fixed steps. The constructor requests
 * the scene and steps once, so every test starts in that scene. The static loads counter counts
 * every build of the scene and carries over from test to test, so the activator test compares
 * against the value it reads first. Fields are set by reflection on an inactive object, which is
 * then activated, and wait turns seconds into a count of host steps.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>
/// The project's own components, run frame by frame on the stand-in engine in a scene of their own.
/// </summary>
public class ComponentTests
{
    static int loads;

    public ComponentTests()
    {
        // The builder adds no objects and only counts the build, so the scene holds nothing but
        // what each test makes.
        Host.RegisterScene("componentScene", () => loads++);
        SceneManager.LoadScene("componentScene");
        // A load takes place only at the start of a step, so without this Step the test would
        // still be in the previous scene.
        Host.Step();
    }

    static void wait(float seconds)
    {
        // Each Host.Step is taken as 0.02 s, rounded to whole steps: 0.4 gives 20 steps, 0.2 gives
        // 10 and 1 gives 50.
        for (int i = 0; i < (int)System.Math.Round(seconds / 0.02f); i++)
        {
            Host.Step();
        }
    }

    static void set(object component, string field, object value)
    {
        // GetField gives null for a name that is not a field of the component's type, and the
        // SetValue call then throws, which fails the test.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }

    /// <summary>
    /// An object made inactive, so that its fields are set before Awake as the engine sets them.
    /// </summary>
    static T inactive<T>(out GameObject go) where T : MonoBehaviour
    {
        go = new GameObject("timed");
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TimedObjectDestructorDestroysAfterItsTimeOut(bool detachChildren)
    {
        TimedObjectDestructor destructor = inactive<TimedObjectDestructor>(out GameObject go);
        GameObject child = new GameObject("child");
        child.transform.parent = go.transform;
        set(destructor, "m_TimeOut", 0.5f);
        set(destructor, "m_DetachChildren", detachChildren);
        go.SetActive(true);

        // With a 0.5 s time-out the object still exists at 0.4 s and is gone at 0.6 s. The child
        // outlives it only when the children are detached, and then it has no parent.
        wait(0.4f);
        Assert.True(go);
        wait(0.2f);
        Assert.False(go);
        Assert.Equal(detachChildren, (bool)child);
        if (detachChildren)
        {
            Assert.Null(child.transform.parent);
        }
    }

    [Fact]
    public void TimedObjectActivatorRunsEachAction()
    {
        TimedObjectActivator activator = inactive<TimedObjectActivator>(out GameObject go);
        GameObject toActivate = new GameObject("a");
        toActivate.SetActive(false);
        GameObject toDeactivate = new GameObject("b");
        GameObject toDestroy = new GameObject("c");
        activator.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = toActivate, action = TimedObjectActivator.Action.Activate, delay = 0.2f },
            new TimedObjectActivator.Entry { target = toDeactivate, action = TimedObjectActivator.Action.Deactivate, delay = 0.2f },
            new TimedObjectActivator.Entry { target = toDestroy, action = TimedObjectActivator.Action.Destroy, delay = 0.2f },
            new TimedObjectActivator.Entry { target = go, action = TimedObjectActivator.Action.ReloadLevel, delay = 0.5f },
        };
        int loadsBefore = loads;
        go.SetActive(true);

        // Nothing has happened at 0.1 s. By 0.3 s the three 0.2 s entries have acted. The reload
        // at 0.5 s shows only after 0.6 s, as one more build of the same scene, and that build
        // also destroys the activator's own object.
        wait(0.1f);
        Assert.False(toActivate.activeSelf);
        Assert.True(toDeactivate.activeSelf);
        Assert.True(toDestroy);
        wait(0.2f);
        Assert.True(toActivate.activeSelf);
        Assert.False(toDeactivate.activeSelf);
        Assert.False(toDestroy);
        Assert.Equal(loadsBefore, loads);
        wait(0.3f);
        Assert.Equal(loadsBefore + 1, loads);
        Assert.Equal("componentScene", SceneManager.GetActiveScene().name);
        Assert.False(go);
    }

    [Fact]
    public void SmoothFollowKeepsBehindAndAboveItsTarget()
    {
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(1, 0, 2);
        target.transform.localEulerAngles = new Vector3(0, 90, 0);
        SmoothFollow follow = inactive<SmoothFollow>(out GameObject go);
        set(follow, "target", target.transform);
        go.SetActive(true);
        // go starts at the origin. The expected (1,0,-8) is the target's position moved 10 back
        // along an unturned forward, at height 0.
        Host.Step();
        // Without damping the yaw (0) and the height (0) stay; only the distance behind counts.
        Assert.Equal(new Vector3(1, 0, -8), go.transform.position);

        set(follow, "rotationDamping", 50f);
        set(follow, "heightDamping", 50f);
        // The asserts expect one step with damping 50 to reach the target's yaw of 90 and a height
        // of 5. Moving 10 back along +x gives (-9,5,2), and looking from there at (1,0,2) gives
        // the direction (10,-5,0), whose length is sqrt(125).
        Host.Step();
        Vector3 p = go.transform.position;
        Assert.Equal(-9f, p.x, 3);
        Assert.Equal(5f, p.y, 3);
        Assert.Equal(2f, p.z, 3);
        Vector3 forward = go.transform.forward;
        Assert.Equal(10f / (float)System.Math.Sqrt(125), forward.x, 3);
        Assert.Equal(-5f / (float)System.Math.Sqrt(125), forward.y, 3);
    }

    [Fact]
    public void BlinkerSwitchesItsLightsEachSecond()
    {
        blinker blink = inactive<blinker>(out GameObject go);
        blink.light1 = new GameObject("light1");
        blink.light2 = new GameObject("light2");
        go.SetActive(true);

        // After the first step light1 is on and light2 off; every further 50 steps (1 s) swaps the
        // two.
        Host.Step();
        Assert.True(blink.light1.activeSelf);
        Assert.False(blink.light2.activeSelf);
        wait(1f);
        Assert.False(blink.light1.activeSelf);
        Assert.True(blink.light2.activeSelf);
        wait(1f);
        Assert.True(blink.light1.activeSelf);
    }
}
