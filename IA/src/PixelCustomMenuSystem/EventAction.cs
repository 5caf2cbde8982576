/*
 * Generic holders that pair a UnityEvent of zero to four arguments with a UnityAction of the same
 * signature, so a handler and the event it belongs with can be stored as one object, as the
 * subscription lists in WindowController do.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem {
	public class EventAction {
		public UnityEvent myEvent;
		public UnityAction action;

		/// <summary>
		/// The action comes first and the event second; the constructor only stores both and binds
		/// nothing itself.
		/// </summary>
		public EventAction(UnityAction action, UnityEvent myEvent) {
			this.myEvent = myEvent;
			this.action = action;
		}
	}

	public class EventAction<T> {
		public UnityEvent<T> myEvent;
		public UnityAction<T> action;

		public EventAction(UnityAction<T> action, UnityEvent<T> myEvent) {
			this.myEvent = myEvent;
			this.action = action;
		}
	}

	public class EventAction<T1, T2> {
		public UnityEvent<T1, T2> myEvent;
		public UnityAction<T1, T2> action;

		public EventAction(UnityAction<T1, T2> action, UnityEvent<T1, T2> myEvent) {
			this.myEvent = myEvent;
			this.action = action;
		}
	}

	public class EventAction<T1, T2, T3> {
		public UnityEvent<T1, T2, T3> myEvent;
		public UnityAction<T1, T2, T3> action;

		public EventAction(UnityAction<T1, T2, T3> action, UnityEvent<T1, T2, T3> myEvent) {
			this.myEvent = myEvent;
			this.action = action;
		}
	}

	public class EventAction<T1, T2, T3, T4> {
		public UnityEvent<T1, T2, T3, T4> myEvent;
		public UnityAction<T1, T2, T3, T4> action;

		public EventAction(UnityAction<T1, T2, T3, T4> action, UnityEvent<T1, T2, T3, T4> myEvent) {
			this.myEvent = myEvent;
			this.action = action;
		}
	}
}
