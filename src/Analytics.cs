/*
 * Logs analytics events through Device.Log and tags them with an A/B test cohort. Start picks the
 * cohort once and keeps it in PlayerPrefs under "Cohort", while ForceCohort can replace it for the
 * running session. Each SendEvent logs the plain event, then, unless the cohort is None, a second
 * line that joins the app version, event name and cohort. OnStartRun logs "Game Played" through
 * the same path.
 */
using System;
using UnityEngine;

public sealed class Analytics : Essential<Analytics>
{
    static Config.Cohort cohort;

    void Start()
    {
        SetCohort();
    }

    // Public

    public static void SendEvent(string eventName)
    {
        Device.Log(string.Format("Sending Event \"{0}\"", eventName));
        // With no cohort, only the plain line above is logged.
        if (HasNoCohort()) return;

        Device.Log(string.Format("Sending Event \"AB Test:{0}:{1}:{2}\"", Application.version, eventName, cohort));
    }

    public static void SendEvent(string eventName, float value)
    {
        Device.Log(string.Format("Sending Event \"{0}\" with value {1}", eventName, value));
        if (HasNoCohort()) return;

        Device.Log(string.Format("Sending Event \"AB Test:{0}:{1}:{2}\" with value {3}", Application.version, eventName, cohort, value));
    }

    // Private

    void SetCohort()
    {
        // A new player gets a random cohort other than None, kept for later starts.
        int saved = PlayerPrefs.GetInt("Cohort", (int) Config.Cohort.None);
        if (saved == (int) Config.Cohort.None)
        {
            // Range with int bounds excludes the upper bound, so with four cohort values this
            // yields 1, 2 or 3.
            saved = UnityEngine.Random.Range(1, Enum.GetValues(typeof(Config.Cohort)).Length);
            PlayerPrefs.SetInt("Cohort", saved);
        }
        cohort = (Config.Cohort) saved;
    }

    public static void ForceCohort(string forcedCohort)
    {
        // An unmatched name makes Enum.Parse throw; the empty catch swallows it, so the current
        // cohort stays.
        try
        {
            cohort = (Config.Cohort) Enum.Parse(typeof(Config.Cohort), forcedCohort);
        }
        catch { }
    }

    public static Config.Cohort GetCohort()
    {
        return cohort;
    }

    public static bool HasNoCohort()
    {
        return cohort == Config.Cohort.None;
    }

    protected override void OnStartRun(Run run)
    {
        SendEvent("Game Played");
    }
}
