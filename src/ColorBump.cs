/// <summary>
/// Pooled mark of a colour switch on the helix.
/// </summary>
public sealed class ColorBump : Recyclable<ColorBump> {
}
