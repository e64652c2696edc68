/*
 * These tests drive a running scene with text commands through Scene.Run, such as click, send and
 * wait, and capture what gets printed with Scene.Printed. Platform calls show up as printed lines,
 * so each check compares text and PlayerPrefs values. The tests cover the sound toggle, the store
 * and rating answers, and cohort-tagged analytics events. The last test instead starts the host
 * assembly as separate processes that share one working folder, and feeds them commands on
 * standard input.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : InScene {
    [Fact]
    public void TheSoundButtonTurnsSoundOffAndOn() {
        // Both images are fetched before any click, so the same components can be checked after
        // each toggle.
        Image on = SoundSettingBtn.i.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        Image off = SoundSettingBtn.i.transform.GetChild(0).GetChild(1).GetComponent<Image>();
        Scene.Run("click SoundSettingBtn");
        Assert.False(on.enabled);
        Assert.True(off.enabled);
        // The default passed to GetInt is the opposite of the expected value, so a missing key
        // fails the check rather than passing by default.
        Assert.Equal(0, PlayerPrefs.GetInt("HasSoundOn", 1));
        // With sound off, PlayAudio prints nothing; once sound is back on, it prints one
        // PlayOneShot line.
        Assert.Empty(Scene.Printed(() => AudioManager.Instanse.PlayAudio(SoundType.WrongHit)));
        Scene.Run("click SoundSettingBtn");
        Assert.True(on.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("HasSoundOn", 0));
        Assert.Equal("AudioSource.PlayOneShot WrongHit\n", Scene.Printed(() => AudioManager.Instanse.PlayAudio(SoundType.WrongHit)));
    }

    [Fact]
    public void TheNoAdsButtonOpensTheStorePage() {
        Assert.Equal("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio\n", Scene.Run("click NoAdsButton"));
    }

    [Fact]
    public void TheRatingDialogueAndItsAnswers() {
        AndroidAppRater.ShowRateAppDialogue();
        // The Show call appears in the output of the short wait that follows, not at the
        // ShowRateAppDialogue call itself.
        Assert.Equal("AndroidJavaClass in.link.mylibrary.AppRater.Show(com.unity3d.player.UnityPlayer.currentActivity, com.unity3d.player.UnityPlayer.currentActivity, "
            + "Enjoying Example Game?, Tap a star to rate it on the store., Submit, Not Now)\n", Scene.Run("wait 0.017"));

        // HasRated is reset before each answer, so each check sees the flag set by that answer
        // alone.
        PlayerPrefs.SetInt("HasRated", 0);
        // A rating of 3 is logged but opens no page; a rating of 5 also opens the market page.
        string low = Scene.Run("send AndroidAppRater OnPositiveButtonClick 3");
        Assert.Contains("FB.LogAppEvent RATED-3", low);
        Assert.DoesNotContain("OpenURL", low);
        Assert.Equal(1, PlayerPrefs.GetInt("HasRated", 0));

        PlayerPrefs.SetInt("HasRated", 0);
        string high = Scene.Run("send AndroidAppRater OnPositiveButtonClick 5");
        Assert.Contains("FB.LogAppEvent RATED-5", high);
        Assert.Contains("Application.OpenURL market://details?id=com.example.game", high);
        Assert.Equal(1, PlayerPrefs.GetInt("HasRated", 0));

        Assert.Equal("FB.LogAppEvent Not Rated\n", Scene.Run("send AndroidAppRater OnNeutralButtonClick"));
    }

    [Fact]
    public void EventsAreLoggedPlainAndForTheCohort() {
        // GetCohort must pick a real cohort and store it as an int under "Cohort".
        Config.Cohort cohort = Analytics.GetCohort();
        Assert.NotEqual(Config.Cohort.None, cohort);
        Assert.Equal((int) cohort, PlayerPrefs.GetInt("Cohort", 0));
        // With a cohort set, each event is sent twice: once plain, and once wrapped as "AB
        // Test:1.0:<name>:<cohort>".
        Assert.Equal("Sending Event \"Won\" with value 2\nSending Event \"AB Test:1.0:Won:" + cohort + "\" with value 2\n", Scene.Printed(() => Analytics.SendEvent("Won", 2)));

        Analytics.ForceCohort("B");
        // An unknown name leaves the forced B in place.
        Analytics.ForceCohort("Unknown");
        Assert.Equal(Config.Cohort.B, Analytics.GetCohort());
        Analytics.ForceCohort("None");
        // With cohort None only the plain event goes out, and with no value there is no "with
        // value" part.
        Assert.Equal("Sending Event \"Won\"\n", Scene.Printed(() => Analytics.SendEvent("Won")));
        // Restores the stored cohort for the tests that run after this one.
        Analytics.ForceCohort(cohort.ToString());
    }

    /// <summary>
    /// Three starts of the example in one folder: offline, turning sound off, then online twice;
    /// each plays a level without swiping until the ball stops.
    /// </summary>
    [Fact]
    public void ANewStartKeepsWhatWasSaved() {
        // All three starts run in this folder, so whatever one start saves there is present for
        // the next.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string[] printed = new string[3];

        for (int start = 0; start < 3; start++) {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location + " --seed 1" + (start == 0 ? " --offline" : "")) {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            Process example = Process.Start(info);
            // Only the first start clicks the sound button; every start then presses and releases
            // once and waits 15 seconds.
            example.StandardInput.Write((start == 0 ? "click SoundSettingBtn\n" : "") + "wait 2\npress 0.5\nwait 0.1\nrelease\nwait 15\n");
            // Closing input ends the command stream, so the process can finish.
            example.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full output pipe cannot block the
            // child while the test waits.
            printed[start] = example.StandardOutput.ReadToEnd();
            example.WaitForExit();
        }

        Directory.Delete(folder, true);
        Assert.DoesNotContain("FB.LogAppEvent", printed[0]);
        Assert.Contains("FB.LogAppEvent fb_mobile_first_app_launch", printed[1]);
        Assert.Contains("FB.LogAppEvent fb_mobile_activate_app", printed[2]);
        // The cohort found in the first start must reappear in both later starts.
        string cohort = Regex.Match(printed[0], "Game Played:(A|B)").Value;
        Assert.NotEmpty(cohort);
        Assert.Contains(cohort, printed[1]);
        Assert.Contains(cohort, printed[2]);
        Assert.Contains("Vibrate Failure", printed[2]);
        // No start plays sound, since the sound-off choice from the first start is kept.
        Assert.DoesNotContain("PlayOneShot", string.Concat(printed));
    }
}
