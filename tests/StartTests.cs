/*
 * Checks what scene start-up leaves behind: the named system objects, the first level's wall
 * positions, the first-launch event and the NewUser flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : InScene {
    [Fact]
    public void StartSetsUpTheEssentialsAndLaysOutTheFirstLevel() {
        Assert.Equal("SYSTEM_OBJECT Analytics", Analytics.i.name);
        Assert.Equal("SYSTEM_OBJECT Finger", Finger.i.name);
        Assert.Equal("SYSTEM_OBJECT Level", Level.i.name);
        // The first wall must sit at 7, compared to three decimal places.
        Assert.Equal(7, Scene.startWalls[0], 3);
        // The last wall must be at most 76.
        Assert.True(Scene.startWalls.Last() <= 80 - 4);
        Assert.Contains("FB.LogAppEvent fb_mobile_first_app_launch", Scene.startOutput);
        Assert.Equal(1, PlayerPrefs.GetInt("NewUser", 0));
    }

    [Fact]
    public void ADebugBuildStartsWithTheSavedDataDropped() {
        Assert.Equal(1, Scene.levelAtStart);
    }
}
