/*
 * Exercises the car's scoring rules in a Level scene. Each test builds tagged collider objects and
 * moves time forward with Level.Run or Host.Frame. It then reports a crash or trigger contact from
 * the player's car and checks the controller's TotalPoints along with the score, message and
 * warning labels. Most tests first run 0.6 seconds, because contacts in the opening half second
 * are expected to cost nothing. A new Level is built for each test after the SceneTest base
 * constructor has cleared the host, so points and label visibility start fresh every time.
 */
using UnityEngine;
using Xunit;

public class DrivingRuleTests : SceneTest
{
    readonly Level level;
    readonly GameControllerScript controller;

    public DrivingRuleTests()
    {
        level = new Level();
        controller = level.controller;
    }

    /// <summary>
    /// Passes the tag as both arguments to Level.Create and adds a BoxCollider, so the object can
    /// stand in Crash or Trigger as the thing the car touched.
    /// </summary>
    static GameObject Thing(string tag)
    {
        GameObject thing = Level.Create(tag, tag);
        thing.AddComponent<BoxCollider>();
        return thing;
    }

    (int, string) Scored()
    {
        // Pairs the running total with the score label's text, so one assertion checks both. The
        // label shows the latest change rather than the total: after the green light it reads +100
        // while the total is back to 0.
        return (controller.TotalPoints, Level.Text(level.score).text);
    }

    [Fact]
    public void CrashCostsCrashScoreOncePerDelay()
    {
        // Run(0.6f) moves past the half-second window in which contacts are ignored.
        GameObject wall = Thing("Untagged");
        Level.Run(0.6f);
        Level.Crash(level.car, wall);
        Assert.Equal((-100, "-100"), Scored());
        Assert.Equal(Color.red, Level.Text(level.score).color);
        Assert.True(level.score.activeSelf && controller.GetComponent<AudioSource>().isPlaying);
        // A second crash straight away falls inside the crash delay, so the total must stay at
        // -100.
        Level.Crash(level.car, wall);
        Assert.Equal(-100, controller.TotalPoints);
        // Once 0.8 more seconds pass, the delay is over and the same wall costs another 100.
        Level.Run(0.8f);
        Level.Crash(level.car, wall);
        Assert.Equal(-200, controller.TotalPoints);
    }

    [Fact]
    public void ContactsBeforeHalfASecondCostNothingAndLabelsHideThen()
    {
        // Only 0.1 seconds have passed, so this crash lands in the opening half second and scores
        // nothing.
        Host.Frame(0.1f);
        Level.Crash(level.car, Thing("Untagged"));
        Assert.Equal(0, controller.TotalPoints);
        Level.Run(0.5f);
        // Half a second later, the score, message and warning labels are all expected to be
        // hidden.
        Assert.False(level.score.activeSelf || level.message.activeSelf || level.warning.activeSelf);
    }

    [Fact]
    public void CrashAfterRewindValuePlusOneOpensTheRewindCanvas()
    {
        GameObject wall = Thing("Untagged");
        Level.Run(0.6f);
        // Each of the three crashes is followed by 0.8 seconds so the crash delay passes, bringing
        // the total to -300 with the rewind canvas still closed. The fourth crash opens the canvas
        // and leaves the total at -300.
        for (int i = 0; i < 3; i++)
        {
            Level.Crash(level.car, wall);
            Level.Run(0.8f);
        }
        Assert.False(controller.rewindCanvas.activeSelf);
        Level.Crash(level.car, wall);
        Assert.True(controller.rewindCanvas.activeSelf);
        Assert.Equal(-300, controller.TotalPoints);
    }

    [Fact]
    public void BoxAndLevelTwentyCostNothingButPassengersEndTheGame()
    {
        Level.Run(0.6f);
        // A box tag makes a crash free, and so does the scene name Level 20.
        Level.Crash(level.car, Thing("box"));
        Application.loadedLevelName = "Level 20";
        Level.Crash(level.car, Thing("Untagged"));
        Assert.Equal(0, controller.TotalPoints);
        Assert.False(controller.gameOverPanel.activeSelf);
        // Passengers still end the game even though the scene name is still Level 20.
        Level.Crash(level.car, Thing("Passengers"));
        Assert.True(controller.gameOverPanel.activeSelf);
    }

    [Fact]
    public void RedLightCostsAndGreenLightEarns()
    {
        // The stop line reads its state from this TrafficLight, tagged crack. The test expects
        // Light false to cost points as red and Light true to earn them as green.
        TrafficLight light = Level.Create("Light", "crack").AddComponent<TrafficLight>();
        GameObject stopLine = Thing("TrafficLight");
        Level.Run(0.6f);
        Level.Trigger(level.car, stopLine);
        Assert.Equal((-100, "-100"), Scored());
        Assert.Equal("Red Light Crossing", Level.Text(level.message).text);
        // After 2.1 seconds the message label is expected to be hidden again.
        Level.Run(2.1f);
        Assert.False(level.message.activeSelf);
        light.Light = true;
        Level.Trigger(level.car, stopLine);
        Assert.Equal((0, "+100"), Scored());
    }

    [Fact]
    public void FootpathCostsOnlyAfterFourSeconds()
    {
        GameObject footpath = Thing("footpath");
        Level.Run(0.6f);
        // Entering the footpath shows the warning at once. Points are only settled on
        // OnTriggerExit, based on how long the car stayed.
        Level.Trigger(level.car, footpath);
        Assert.True(level.warning.activeSelf);
        // A 3-second stay hides the warning on exit and costs nothing. The later 4.5-second stay
        // costs 50.
        Level.Run(3);
        Level.Trigger(level.car, footpath, "OnTriggerExit");
        Assert.False(level.warning.activeSelf);
        Assert.Equal(0, controller.TotalPoints);
        Level.Trigger(level.car, footpath);
        Level.Run(4.5f);
        Level.Trigger(level.car, footpath, "OnTriggerExit");
        Assert.Equal((-50, "-50"), Scored());
    }

    [Fact]
    public void BonusAddsCashAndIsRemoved()
    {
        // Cash lives in PlayerPrefs. Starting from 500, the bonus is expected to add 1000, and by
        // the next frame the object is destroyed, which Unity's overloaded == reports as null.
        PlayerPrefs.SetInt("Cash", 500);
        GameObject bonus = Thing("bonus");
        Level.Run(0.6f);
        Level.Trigger(level.car, bonus);
        Host.Frame(0.1f);
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
        Assert.True(bonus == null);
    }

    [Fact]
    public void CratesCostFiftyExceptOnLevelTwo()
    {
        GameObject crates = Thing("Crates");
        Level.Run(0.6f);
        // On Level 2, crates only show Solid Line Crossing. On Level 3 they cost 50 and show Stay
        // in your Lane with its trailing space.
        Application.loadedLevelName = "Level 2";
        Level.Trigger(level.car, crates);
        Assert.Equal((0, "Solid Line Crossing"), (controller.TotalPoints, Level.Text(level.message).text));
        Level.Run(0.8f);
        Application.loadedLevelName = "Level 3";
        Level.Trigger(level.car, crates);
        Assert.Equal((-50, "Stay in your Lane "), (controller.TotalPoints, Level.Text(level.message).text));
    }

    [Fact]
    public void IndicatorMessageOnlyWhenNeitherIsOn()
    {
        GameObject indicator = Thing("Indicator");
        Level.Run(0.6f);
        // With the left indicator on, the trigger shows no message. With it off, the message
        // appears, but no points change.
        controller.LeftIndicator = true;
        Level.Trigger(level.car, indicator);
        Assert.False(level.message.activeSelf);
        controller.LeftIndicator = false;
        Level.Trigger(level.car, indicator);
        Assert.Equal("Indicator Not Used", Level.Text(level.message).text);
        Assert.Equal(0, controller.TotalPoints);
    }

    [Fact]
    public void WithoutAMessageObjectRedLightStillCostsAndCratesDoNot()
    {
        // With the message label inactive, scoring must not depend on it. The red light still
        // costs 100, and Level 3 crates, which cost 50 above, here cost nothing, so the total ends
        // at -100.
        level.message.SetActive(false);
        Level.Create("Light", "crack").AddComponent<TrafficLight>();
        Level.Run(0.6f);
        Level.Trigger(level.car, Thing("TrafficLight"));
        Level.Run(0.8f);
        Application.loadedLevelName = "Level 3";
        Level.Trigger(level.car, Thing("Crates"));
        Level.Run(2.1f);
        Assert.Equal(-100, controller.TotalPoints);
    }
}
