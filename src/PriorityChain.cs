/*
 * Keeps items in a doubly linked list sorted by ascending GetPriority, so enumeration yields the
 * lowest priority first. Add places a new item after every item of equal or lower priority, so
 * ties keep insertion order. Remove unlinks every item that Equals the argument.
 */
using System;
using System.Collections.Generic;

public sealed class PriorityChain<T> : IEnumerable<T> where T : IPriority {

    private class Link {

        private readonly T item;
        private Link previous, next;

        public Link(T item) {
            this.item = item;
        }
        public T GetItem() {
            return item;
        }
        public void AddAfter(Link other) {
            if (next != null) {
                next.previous = other;
                other.next = next;
            }
            next = other;
            other.previous = this;
        }
        public void Remove() {
            if (previous != null) {
                previous.next = next;
            }
            if (next != null) {
                next.previous = previous;
            }
        }
        public Link GetNext() {
            return next;
        }
    }

    private Link first;

    public void Add(T item) {
        if (first == null) {
            first = new Link(item);
            return;
        }

        int priority = item.GetPriority();

        // A strictly lower priority than the head's makes the new item the head, with the old head
        // linked after it.
        if (first.GetItem().GetPriority() > priority) {
            Link link = new Link(item);
            link.AddAfter(first);
            first = link;
            return;
        }

        Link current = first, next = current.GetNext();
        while (next != null) {
            // Stops at the first strictly greater priority; adding 2 to 1,2,2,5 lands between the
            // second 2 and the 5, and it goes at the end if nothing is greater.
            if (next.GetItem().GetPriority() > priority) {
                break;
            }
            current = next;
            next = current.GetNext();
        }

        current.AddAfter(new Link(item));
    }
    public void Remove(T item) {
        if (first == null) {
            return;
        }
        // A loop rather than an if, so a run of matching items at the head is all removed;
        // Link.Remove also clears the new head's back pointer.
        while (first.GetItem().Equals(item)) {
            Link link = first;
            first = link.GetNext();

            link.Remove();
            if (first == null) {
                return;
            }
        }

        Link current = first, next = current.GetNext();
        while (next != null) {
            // After a removal current stays where it is and its next is read again, so adjacent
            // matches are caught too.
            if (next.GetItem().Equals(item)) {
                next.Remove();
            } else {
                current = next;
            }
            next = current.GetNext();
        }
    }

    #region Enumerator

    public IEnumerator<T> GetEnumerator() {
        Link current = first;
        while (current != null) {
            yield return current.GetItem();
            current = current.GetNext();
        }
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    #endregion

}
