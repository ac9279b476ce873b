/*
 * Checks the direction arrow. The tests expect the newest arrow to take over the shared instance
 * and the older one to be gone after a frame. With smoothing, the arrow should turn toward its
 * target over several frames while staying level, and without smoothing it should face the target
 * after one frame. Forward rotates the z axis, so its x and z give the heading.
 */
using UnityEngine;
using Xunit;

public class ArrowTests : SceneTest
{
    static Vector3 Forward(Transform transform)
    {
        return transform.rotation * new Vector3(0, 0, 1);
    }

    [Fact]
    public void NewestArrowTurnsSmoothlyAboutTheVerticalAxis()
    {
        lookAtDest old = Level.Create("Old arrow").AddComponent<lookAtDest>();
        lookAtDest arrow = Level.Create("Arrow").AddComponent<lookAtDest>();
        Assert.Same(arrow, lookAtDest.LookAt);
        arrow.Target = Level.Create("Target").transform;
        // The target sits 5 units up, yet the test expects forward.y to stay 0, so the arrow
        // should only turn about the vertical axis.
        arrow.Target.position = new Vector3(10, 5, 0);

        Host.Frame(0.1f);
        // Object's overloaded == makes this true once the old arrow has been destroyed.
        Assert.True(old == null);
        Vector3 forward = Forward(arrow.transform);
        // After one 0.1 s frame, the heading should be only part of the way to the target, which
        // lies along +x.
        Assert.InRange(forward.x, 0.1f, 0.9f);
        Assert.Equal(0, forward.y, 3);
        Level.Run(2);
        Assert.Equal(1, Forward(arrow.transform).x, 3);
        Assert.Equal(0, Forward(arrow.transform).y, 3);
    }

    [Fact]
    public void WithoutSmoothingTheArrowLooksAtOnce()
    {
        lookAtDest arrow = Level.Create("Arrow").AddComponent<lookAtDest>();
        arrow.smooth = false;
        arrow.Target = Level.Create("Target").transform;
        // The offset (-3, 0, 4) has length 5, so the normalized heading is (-0.6, 0, 0.8).
        arrow.Target.position = new Vector3(-3, 0, 4);
        Host.Frame(0.1f);
        Assert.Equal(-0.6f, Forward(arrow.transform).x, 3);
        Assert.Equal(0.8f, Forward(arrow.transform).z, 3);
    }
}
