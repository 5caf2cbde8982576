using System.Collections.Generic;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
	/// <summary>
	/// This static class is responsible for managing a bunch of UnityEvents handling
	/// adding, removing actions and also clearing the list.
	/// </summary>
	public static class EventActionListHelper
	{
		/// <summary>
		/// This soft-removes all the actions bound to the UnityEvent.
		/// </summary>
		/// <param name="list">List.</param>
		public static void UnsuscribeAndClear( this List<EventAction> list )
		{
			// Each listener is removed from the event it was stored with, so entries bound to
			// different events are each unbound from their own event.
			for ( int i = 0; i < list.Count; i++ )
				list[ i ].myEvent.RemoveListener( list[ i ].action );

			// Clearing after unbinding leaves the list empty and reusable; calling this again on
			// an empty list does nothing.
			list.Clear();
		}

		/// <summary>
		/// This soft-removes all the actions bound to the UnityEvent.
		/// </summary>
		/// <param name="list">List.</param>
		public static void UnsuscribeAndClear<T>( this List<EventAction<T>> list )
		{
			for ( int i = 0; i < list.Count; i++ )
				list[ i ].myEvent.RemoveListener( list[ i ].action );

			list.Clear();
		}

		/// <summary>
		/// This soft-removes all the actions bound to the UnityEvent.
		/// </summary>
		/// <param name="list">List.</param>
		public static void UnsuscribeAndClear<T1, T2>( this List<EventAction<T1, T2>> list )
		{
			for ( int i = 0; i < list.Count; i++ )
				list[ i ].myEvent.RemoveListener( list[ i ].action );

			list.Clear();
		}

		/// <summary>
		/// This soft-removes all the actions bound to the UnityEvent.
		/// </summary>
		/// <param name="list">List.</param>
		public static void UnsuscribeAndClear<T1, T2, T3>( this List<EventAction<T1, T2, T3>> list )
		{
			for ( int i = 0; i < list.Count; i++ )
				list[ i ].myEvent.RemoveListener( list[ i ].action );

			list.Clear();
		}

		/// <summary>
		/// Same as the other overloads, for events with four arguments.
		/// </summary>
		public static void UnsuscribeAndClear<T1, T2, T3, T4>( this List<EventAction<T1, T2, T3, T4>> list )
		{
			for ( int i = 0; i < list.Count; i++ )
				list[ i ].myEvent.RemoveListener( list[ i ].action );

			list.Clear();
		}

		/// <summary>
		/// This adds a bunch of action to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="action">Action.</param>
		/// <param name="myEvent">My event.</param>
		public static void AddAndBindToAction( this List<EventAction> list, UnityAction action, UnityEvent myEvent )
		{
			// The delegate stored in the list is the same instance passed to AddListener, so
			// UnsuscribeAndClear removes exactly what was bound here.
			UnityAction temporalAction = action;

			// Every call adds its own entry, so binding the same action twice stores two entries
			// and adds the listener twice.
			list.Add( new EventAction( temporalAction, myEvent ) );
			myEvent.AddListener( temporalAction );
		}

		/// <summary>
		/// This adds a bunch of action to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="action">Action.</param>
		/// <param name="myEvent">My event.</param>
		public static void AddAndBindToAction<T>( this List<EventAction<T>> list, UnityAction<T> action, UnityEvent<T> myEvent )
		{
			UnityAction<T> temporalAction = action;

			list.Add( new EventAction<T>( temporalAction, myEvent ) );
			myEvent.AddListener( temporalAction );
		}

		/// <summary>
		/// This adds a bunch of action to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="action">Action.</param>
		/// <param name="myEvent">My event.</param>
		public static void AddAndBindToAction<T1, T2>( this List<EventAction<T1, T2>> list, UnityAction<T1, T2> action, UnityEvent<T1, T2> myEvent )
		{
			UnityAction<T1, T2> temporalAction = action;

			list.Add( new EventAction<T1, T2>( temporalAction, myEvent ) );
			myEvent.AddListener( temporalAction );
		}

		/// <summary>
		/// This adds a bunch of action to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="action">Action.</param>
		/// <param name="myEvent">My event.</param>
		public static void AddAndBindToAction<T1, T2, T3>( this List<EventAction<T1, T2, T3>> list, UnityAction<T1, T2, T3> action, UnityEvent<T1, T2, T3> myEvent )
		{
			UnityAction<T1, T2, T3> temporalAction = action;

			list.Add( new EventAction<T1, T2, T3>( temporalAction, myEvent ) );
			myEvent.AddListener( temporalAction );
		}

		/// <summary>
		/// This adds a bunch of action to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="action">Action.</param>
		/// <param name="myEvent">My event.</param>
		public static void AddAndBindToAction<T1, T2, T3, T4>( this List<EventAction<T1, T2, T3, T4>> list, UnityAction<T1, T2, T3, T4> action, UnityEvent<T1, T2, T3, T4> myEvent )
		{
			UnityAction<T1, T2, T3, T4> temporalAction = action;

			list.Add( new EventAction<T1, T2, T3, T4>( temporalAction, myEvent ) );
			myEvent.AddListener( temporalAction );
		}




		/// <summary>
		/// This adds a bunch of actions to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="actions">Actions.</param>
		/// <param name="events">Events.</param>
		public static void AddAndBindToAction( this List<EventAction> list, UnityAction[] actions, UnityEvent[] events )
		{
			// The loop runs over events.Length; actions must have at least as many entries or
			// indexing throws IndexOutOfRangeException, and any extra actions are ignored.
			for ( int i = 0; i < events.Length; i++ )
			{
				list.AddAndBindToAction( actions[ i ], events[ i ] );
			}
		}

		/// <summary>
		/// This adds a bunch of actions to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list"></param>
		/// <param name="actions"></param>
		/// <param name="events"></param>
		public static void AddAndBindToAction<T>( this List<EventAction<T>> list, UnityAction<T>[] actions, UnityEvent<T>[] events )
		{
			// Pairs actions[i] with events[i]; actions must be at least as long as events.
			for ( int i = 0; i < events.Length; i++ )
			{
				list.AddAndBindToAction( actions[ i ], events[ i ] );
			}
		}

		/// <summary>
		/// This adds a bunch of actions to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list"></param>
		/// <param name="actions"></param>
		/// <param name="events"></param>
		public static void AddAndBindToAction<T1, T2>( this List<EventAction<T1, T2>> list, UnityAction<T1, T2>[] actions, UnityEvent<T1, T2>[] events )
		{
			// Pairs actions[i] with events[i]; actions must be at least as long as events.
			for ( int i = 0; i < events.Length; i++ )
			{
				list.AddAndBindToAction( actions[ i ], events[ i ] );
			}
		}

		/// <summary>
		/// This adds a bunch of actions to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list"></param>
		/// <param name="actions"></param>
		/// <param name="events"></param>
		public static void AddAndBindToAction<T1, T2, T3>( this List<EventAction<T1, T2, T3>> list, UnityAction<T1, T2, T3>[] actions, UnityEvent<T1, T2, T3>[] events )
		{
			// Pairs actions[i] with events[i]; actions must be at least as long as events.
			for ( int i = 0; i < events.Length; i++ )
			{
				list.AddAndBindToAction( actions[ i ], events[ i ] );
			}
		}

		/// <summary>
		/// This adds a bunch of actions to be executed and bounds them to an Event
		/// </summary>
		/// <param name="list"></param>
		/// <param name="actions"></param>
		/// <param name="events"></param>
		public static void AddAndBindToAction<T1, T2, T3, T4>( this List<EventAction<T1, T2, T3, T4>> list, UnityAction<T1, T2, T3, T4>[] actions, UnityEvent<T1, T2, T3, T4>[] events )
		{
			// Pairs actions[i] with events[i]; actions must be at least as long as events.
			for ( int i = 0; i < events.Length; i++ )
			{
				list.AddAndBindToAction( actions[ i ], events[ i ] );
			}
		}




	}
}
