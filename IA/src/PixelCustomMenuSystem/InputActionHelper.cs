using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
	/// <summary>
	/// Helper class for InputActions
	/// </summary>
	public static class InputActionHelper
	{

		/// <summary>
		/// It returns the event associated with the type.
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="type">Type.</param>
		public static UnityEvent ToEvent( this InputAction.InputActionTypes type )
		{
			// Throws KeyNotFoundException for enum values that had no matching field when the
			// dictionary was built.
			return cachedDictionary[ type ];
		}

		public static Dictionary<InputAction.InputActionTypes, UnityEvent> cachedDictionary;

		static InputActionHelper()
		{
			cachedDictionary = new Dictionary<InputAction.InputActionTypes, UnityEvent>();

			// A value is registered only if its name, passed through FirstLetterToLower, names a
			// public static UnityEvent field on InputAction; values without one are skipped.
			foreach ( InputAction.InputActionTypes type in Enum.GetValues( typeof( InputAction.InputActionTypes ) ) )
			{
				FieldInfo field = typeof( InputAction ).GetField( type.ToString().FirstLetterToLower() );

				if ( field != null )
				{
					cachedDictionary.Add( type, (UnityEvent)field.GetValue( typeof( InputAction ) ) );
				}
			}
		}


	}
}
