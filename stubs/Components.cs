// Stand-in for the Unity engine's built-in components and assets (UnityEngine): camera,
// renderers, text, materials, particles, animation and audio. Nothing is drawn; particles and
// animations play for the length that their prefab gives them, and a sound played prints its
// clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class Camera : Behaviour {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public sealed class SpriteRenderer : Renderer {
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer {
    }

    public sealed class TextMesh : Component {
        public string text;
        public Color color = Color.white;
    }

    public sealed class Material : Object {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) {
            colors[name] = value;
        }

        public Color GetColor(string name) {
            return colors[name];
        }
    }

    public static class RenderSettings {
        public static Material skybox { get; set; }
    }

    public sealed class ParticleSystem : Component {
        public float duration;
        private float end;

        public bool isPlaying {
            get {
                return Time.time < end;
            }
        }

        public void Play(bool withChildren) {
            end = Time.time + duration;
        }
    }

    public sealed class Animation : Behaviour {
        public float length;
        private float end;

        public bool isPlaying {
            get {
                return Time.time < end;
            }
        }

        public void Play() {
            end = Time.time + length;
        }
    }

    public sealed class AudioClip : Object {
    }

    public sealed class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("AudioSource.PlayOneShot " + clip.name);
        }
    }
}
