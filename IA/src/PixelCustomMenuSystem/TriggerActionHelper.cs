/*
 * Maps each TriggerAction.TriggerActionTypes value to a UnityEvent held in a field of
 * TriggerAction. The static constructor walks every enum value and looks up a public field named
 * by FirstLetterToLower applied to the value's name. When such a field exists, the constructor
 * caches its value. ToEvent only reads that cache, so asking for a value with no matching field
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
	/// <summary>
	/// Helper class for TriggerAction
	/// </summary>
	public static class TriggerActionHelper
	{
		/// <summary>
		/// Click your TriggerAction and returns the associated UnityEvent.
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="type">Type.</param>
		public static UnityEvent ToEvent( this TriggerAction.TriggerActionTypes type )
		{
			return cachedDictionary[ type ];
		}

		public static Dictionary<TriggerAction.TriggerActionTypes, UnityEvent> cachedDictionary;

		static TriggerActionHelper()
		{
			cachedDictionary = new Dictionary<TriggerAction.TriggerActionTypes, UnityEvent>();

			foreach ( var type in Enum.GetValues( typeof( TriggerAction.TriggerActionTypes ) ) )
			{
				FieldInfo field = typeof( TriggerAction ).GetField( type.ToString().FirstLetterToLower() );

				if ( field != null )
				{
					cachedDictionary.Add( (TriggerAction.TriggerActionTypes)type, (UnityEvent)field.GetValue( typeof( TriggerAction ) ) );
				}
			}
		}

	}



}
