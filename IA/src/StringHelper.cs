/*
 * Lowercases the first letter of a string; null stays null, and strings of length 0 or 1 are
 * lowercased whole.
 */
using UnityEngine;
using System;
public static class StringHelper
{
	public static string FirstLetterToLower(this string text)
	{
		if(text == null)
			return null;
		else if (text.Length > 1)
			return Char.ToLower(text[0]) + text.Substring(1);
		else
			return text.ToLower();
	}
}
