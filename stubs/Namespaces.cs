// Stand-in for namespaces that the game imports and uses nothing of: Unity's social platforms
// (UnityEngine.SocialPlatforms) and the curved-world shader asset (VacuumShaders.CurvedWorld).
// A namespace exists for the compiler only with a type in it.
namespace UnityEngine.SocialPlatforms {
    internal static class Namespace {
    }
}

namespace VacuumShaders.CurvedWorld {
    internal static class Namespace {
    }
}
