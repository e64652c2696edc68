/*
 * Singly linked FIFO queue: Add appends at the back, Pop and Peek read the front and throw
 * InvalidOperationException when empty, and enumeration walks front to back without removing
 * anything.
 */
using System;
using System.Collections.Generic;

public sealed class Pool<T> : IEnumerable<T> { //queue with keyword get/pop and others

    private class Link {
        public readonly T item;
        public Link next;

        public Link(T item) {
            this.item = item;
        }
    }

    private Link front, back;

    public void Add(T item) {
        if (front == null) {
            front = new Link(item);
            back = front;
        }
        else {
            Link link = new Link(item);
            back.next = link;
            back = link;
        }
    }
    public T Pop() {
        if (front == null) {
            throw new InvalidOperationException("This pool is empty!");
        }
        T item = front.item;
        // Popping the last item leaves front null while back still points at the old link; Add
        // tests front, not back, so the next Add starts a fresh list.
        front = front.next;
        return item;
    }
    public T Peek() {
        if (front == null) {
            throw new InvalidOperationException("This pool is empty!");
        }
        return front.item;
    }
    public bool IsEmpty() {
        return front == null;
    }
    public void Clear() {
        // Only front is dropped; the old back is replaced by the next Add for the same reason.
        front = null;
    }

    #region Enumerator

    public IEnumerator<T> GetEnumerator() {
        if (front == null) {
            yield break;
        }
        Link current = front;
        while (current != null) {
            yield return current.item;
            current = current.next;
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    #endregion

}
