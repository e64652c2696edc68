public static class Config {
    /// <summary>
    /// The A/B test groups; None until a player is given one.
    /// </summary>
    public enum Cohort {
        None,
        A,
        B
    }
}
