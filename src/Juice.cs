/*
 * Before the first scene loads, creates one persistent object that loads translations. It then
 * scans the assembly for concrete types deriving from Essential<>. For each match it calls the
 * static Setup found on that closed base type. Debug builds reset saved data first.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public sealed class Juice : Singleton<Juice> {
    protected override void Awake() {
        base.Awake();
        DontDestroyOnLoad(this);
        name = "SYSTEM_OBJECT Juice";
        Translator.Load();
        InstantiateEssentials();
    }

    private void InstantiateEssentials() {
        foreach (Type type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes()) {
            Type essentialType = IsEssential(type);

            if (essentialType != null) {
                essentialType.GetMethod("Setup").Invoke(null, null);
            }
        }
    }

    private Type IsEssential(Type type) {
        // Open generic types are skipped; only concrete subclasses yield a closed Essential<T>.
        if (type.ContainsGenericParameters) {
            return null;
        }

        type = type.BaseType;

        while (type != null) {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Essential<>)) {
                return type;
            }

            type = type.BaseType;
        }

        return null;
    }

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void Setup() {
        // Skips creation when a singleton instance is already set.
        if (i != null) {
            return;
        }

        if (Debug.isDebugBuild) {
            Data.Reset();
        }

        new GameObject().AddComponent<Juice>();
    }
}
