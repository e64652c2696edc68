// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): a button whose
// onClick calls its listeners, and an image that is shown or hidden.
namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction calls;

        public void AddListener(UnityAction call) {
            calls += call;
        }

        public void Invoke() {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI {
    public sealed class Button : Behaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public sealed class Image : Behaviour {
    }
}
