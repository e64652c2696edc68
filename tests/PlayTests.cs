/*
 * Plays the shared scene through Scene's scripted input and checks what the game does in response:
 * a tap starting a run, swipes turning the helix, the ball meeting walls at a chosen offset from
 * the middle of their colour's arc, winning and losing, and far walls being hidden. Each test
 * starts from Scene.NewLevel, which ends any run and lays out a fresh level, so it does not depend
 * on where an earlier test left the ball. Meet offsets are in degrees; these tests expect 10 and
 * 40 to land on the ball's colour and 180 on a wrong one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : InScene {
    private static float HelixAngle() {
        return Helix.i.transform.eulerAngles.z;
    }

    [Fact]
    public void ATapStartsARunOnce() {
        Scene.NewLevel(1);
        Assert.Equal(1, NoAdsButton.i.transform.localScale.x, 3);
        // A 0.05 s tap, then 0.6 s for the run to carry the ball forward from the 0 it starts a
        // level at.
        string printed = Scene.Run("press 0.5", "wait 0.05", "release", "wait 0.6");
        Assert.Contains("Sending Event \"Game Played\"", printed);
        Assert.Contains("Sending Event \"AB Test:1.0:Game Played:" + Analytics.GetCohort() + "\"", printed);
        Assert.Equal(0, NoAdsButton.i.transform.localScale.x);
        Assert.False(NoAdsButton.i.enabled);
        Assert.True(Ball.GetZ() > 0);
        // A second tap in the same run sends no further Game Played event, so the event marks a
        // run's start, not each tap.
        Assert.DoesNotContain("Game Played", Scene.Run("press 0.5", "wait 0.05", "release"));
    }

    [Fact]
    public void SwipingTurnsTheHelixOnlyDuringARun() {
        Scene.NewLevel(1);
        // Meet(180) ends the run on a wrong colour, so the swipe that follows must leave the helix
        // where it stopped.
        Scene.Meet(180);
        float stopped = HelixAngle();
        Scene.Run("press 0.5", "wait 0.05", "move 0.2", "wait 0.05", "release", "wait 0.3");
        Assert.Equal(stopped, HelixAngle());

        Scene.NewLevel(1);
        Scene.Run("press 0.5", "wait 0.05");
        float start = HelixAngle();
        // A one-frame flick of a hundredth of the screen turns 6.12 degrees, then coasts slower
        // and slower, 12 times as far in all.
        Scene.Run("move 0.49", "wait 0.017", "release");
        float[] turned = new float[3];

        for (int k = 0; k < 3; k++) {
            Scene.Run("wait 0.1");
            turned[k] = Mathf.DeltaAngle(start, HelixAngle());
        }

        // The frame's 6.12 degrees is 0.01 of the screen times 612 degrees per full width, as
        // Scene.Aim also assumes; coasting within the first 0.1 s adds more.
        Assert.True(turned[0] > 6.12f);
        // Each 0.1 s window turns less than the one before it, so the coast is slowing down.
        Assert.True(turned[2] - turned[1] < turned[1] - turned[0]);
        Scene.Run("wait 1");
        // 12 times 6.12 is 73.44; by now, 1.3 s after the flick, the coast has all but ended.
        Assert.Equal(73.44, Mathf.DeltaAngle(start, HelixAngle()), 0.5);
        // The cylinder's angle repeats every 25 degrees of the helix's turn.
        Assert.Equal(HelixAngle() % 25, GameObject.Find("Helix Cylinder").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TheBallMeetsTheFrontWall() {
        Scene.NewLevel(1);
        string printed = Scene.Meet(40);
        Assert.Contains("Vibrate Heavy", printed);
        Assert.DoesNotContain("Vibrate Success", printed);
        // A hit that lands shifts the camera's viewport, checked here only as an x other than 0.
        Assert.NotEqual(0, GameCamera.i.GetCamera().rect.x);
        Assert.Contains(Scene.Pooled<PointsDisplay>("alive"), points => points.GetComponent<TextMesh>().text == "+1");
        Assert.NotEmpty(Scene.Pooled<Hit>("alive"));

        float z = Scene.FrontWall().transform.position.z;
        // 10 degrees from the arc's middle counts as perfect where 40 did not, and it leaves a
        // star at that wall's z.
        Assert.Contains("Vibrate Success", Scene.Meet(10));
        Assert.Contains(ObjectHider.i.myPerfectStars, star => star.enabled && star.transform.position.z == z);

        printed = Scene.Meet(180);
        z = Ball.GetZ();
        Assert.Contains("AudioSource.PlayOneShot WrongHit", printed);
        Assert.Contains("Vibrate Failure", printed);
        Assert.NotEqual(0, GameCamera.i.GetCamera().rect.x);
        Assert.False(Neuron.GetCurrentRun().success);
        Scene.Run("wait 0.2");
        // After a wrong hit the ball stays at the wall it failed on.
        Assert.Equal(z, Ball.GetZ());
    }

    [Fact]
    public void ReachingTheFinishLineWinsTheLevel() {
        PlayerPrefs.SetInt("HasRated", 0);
        Scene.NewLevel(1);
        // Includes what prints in the 0.1 s after the win, so the rating prompt is caught.
        string printed = Scene.PlayLevel(30) + Scene.Run("wait 0.1");
        Assert.True(Neuron.GetCurrentRun().success);
        Assert.Equal(2, Level.Get());
        // The camera ends 2.95 behind the finish line, the same gap it keeps behind the ball at a
        // level's start.
        Assert.Equal(FinishLine.GetDistance() - 2.95f, GameCamera.GetZ(), 3);
        Assert.Contains("AndroidJavaClass in.link.mylibrary.AppRater.Show(", printed);
        Scene.Run("wait 3.5");
        // By 3.5 s the next level is laid out, with 100 as its finish distance.
        Assert.Equal(100, FinishLine.GetDistance());
    }

    [Fact]
    public void AfterALossTheNextLevelIsLaidOut() {
        Scene.NewLevel(1);
        Assert.Contains("Vibrate Failure", Scene.Meet(180));
        Scene.Run("wait 0.9");
        // At 0.9 s after the loss the ball has not yet been reset; by 2.4 s it is back at 0.
        Assert.NotEqual(0, Ball.GetZ());
        Scene.Run("wait 1.5");
        Assert.Equal(0, Ball.GetZ());
        Assert.Equal(7, Scene.FrontWall().transform.position.z, 3);
        Assert.Equal(-2.95f, GameCamera.GetZ(), 3);
        Assert.Equal(1, NoAdsButton.i.transform.localScale.x, 3);
        Assert.Contains("Game Played", Scene.Run("press 0.5", "wait 0.05", "release"));
    }

    [Fact]
    public void FarWallsAreHiddenUntilTheBallComesNearAndReused() {
        Scene.NewLevel(1);
        Wall[] walls = ObjectHider.i.myWalles.ToArray();
        // The first wall further than 45 along, which stays hidden while the ball is at the start.
        Wall far = walls.First(wall => wall.transform.position.z > 45);
        Assert.False(far.gameObject.activeSelf);
        Assert.True(walls[0].gameObject.activeSelf);
        Scene.Meet(30);
        Assert.True(far.gameObject.activeSelf);
        // Every wall object made so far, whether in use or waiting in the pool.
        Wall[] made = Scene.Pooled<Wall>("alive").Concat(Scene.Pooled<Wall>("pool")).ToArray();
        Scene.NewLevel(1);
        // The new level draws all its walls from these, making none.
        Assert.All(ObjectHider.i.myWalles, wall => Assert.Contains(wall, made));
    }
}
