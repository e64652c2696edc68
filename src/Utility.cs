using System;
using UnityEngine;

public static class Utility {
    /// <summary>
    /// "RRGGBB" to an opaque colour.
    /// </summary>
    public static Color HexToColor(string hex) {
        int rgb = Convert.ToInt32(hex, 16);
        return new Color((rgb >> 16 & 0xff) / 255f, (rgb >> 8 & 0xff) / 255f, (rgb & 0xff) / 255f, 1);
    }
}
