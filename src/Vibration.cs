public enum Vibration {
    Light,
    Medium,
    Heavy,
    Success,
    Failure
}
