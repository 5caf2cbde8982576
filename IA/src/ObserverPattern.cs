// The game's observer helper: an Observable<T> calls back each Observer<T> added to it when
// notified (BallVisual notifies MatchObserver of the ball's moves).
using System;
using System.Collections.Generic;

namespace ObserverPattern
{
    public class Observer<T>
    {
        readonly Action<T> callback;

        public Observer(Action<T> callback) { this.callback = callback; }

        internal void OnNotify(T subject) { callback(subject); }
    }

    public class Observable<T>
    {
        readonly List<Observer<T>> observers = new List<Observer<T>>();

        public void AddObserver(Observer<T> observer)
        {
            if (!observers.Contains(observer))
                observers.Add(observer);
        }

        public void RemoveObserver(Observer<T> observer) { observers.Remove(observer); }

        public void Notify(T subject)
        {
            foreach (Observer<T> observer in observers.ToArray())
                observer.OnNotify(subject);
        }
    }
}
