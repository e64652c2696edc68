// Stand-in for the UnityMainThreadDispatcher script: runs what is queued as coroutines on the
// main thread, on its next Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour {
    private static UnityMainThreadDispatcher instance;
    private readonly Queue<IEnumerator> queue = new Queue<IEnumerator>();

    public static UnityMainThreadDispatcher Instance() {
        return instance;
    }

    public void Enqueue(IEnumerator action) {
        queue.Enqueue(action);
    }

    private void Awake() {
        instance = this;
    }

    private void Update() {
        while (queue.Count > 0) {
            StartCoroutine(queue.Dequeue());
        }
    }
}
