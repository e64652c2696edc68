using UnityEngine;

/// <summary>
/// The level the player is on, saved across starts, and the colours it is drawn from.
/// </summary>
public sealed class Level : Essential<Level> {
    // Public

    public static int Get() {
        return PlayerPrefs.GetInt("Level", Parameters.START_AT_LEVEL);
    }

    /// <summary>
    /// Count distinct colours, drawn at random from the templates.
    /// </summary>
    public static Color[] SampleTemplate(int count) {
        string[] templates = (string[]) Parameters.COLOR_TEMPLATES.Clone();
        Color[] colors = new Color[count];

        for (int i = 0; i < count; i++) {
            int pick = Random.Range(i, templates.Length);
            colors[i] = Utility.HexToColor(templates[pick]);
            templates[pick] = templates[i];
        }

        return colors;
    }

    // Private

    /// <summary>
    /// A win saves the next level and, until the player has rated the game, asks for a rating.
    /// </summary>
    protected override void OnEndRun() {
        if (!Neuron.GetCurrentRun().success) {
            return;
        }

        PlayerPrefs.SetInt("Level", Get() + 1);

        if (PlayerPrefs.GetInt("HasRated", 0) == 0) {
            AndroidAppRater.ShowRateAppDialogue();
        }
    }
}
