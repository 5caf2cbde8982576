/*
 * Encodes bytes reversibly by XOR-chaining them with random salt bytes and returning Base64 text
 * as UTF-8. Decrypt undoes the chain.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;

public static class CryptoHelper {
	public static byte[] Encrypt(byte[] data)
	{
		// Two bytes longer than the input: byte 0 seeds the chain, and the last byte stays random.
		byte[] salt = new byte[data.Length + 2];

		RandomNumberGenerator rg = RandomNumberGenerator.Create();
		rg.GetBytes(salt);

		for (int i = 0; i < data.Length; i++)
			salt [i + 1] = (byte)(data [i] ^ salt [i]);
		
		for (int i = salt.Length - 1; i > 0; i--)
			salt [i - 1] = (byte)(salt[i] ^ salt[i - 1]);
		
		return System.Text.Encoding.UTF8.GetBytes (Convert.ToBase64String (salt));
	}
	
	public static byte[] Decrypt(byte[] data)
	{
		byte[] result;
		try {
			data = System.Convert.FromBase64String(System.Text.Encoding.UTF8.GetString (data));
		} catch (System.Exception) {
			result = new byte[0];
			return result;
		}

		// Bad Base64 or fewer than two decoded bytes yields an empty array, not an exception.
		if (data.Length < 2)
			return new byte[0];

		byte[] unsalted = new byte[data.Length - 2];
		
		for (int i = data.Length-1; i > 0; i--)
			data [i] = (byte)(data[i] ^ data[i-1]);
		
		for (int i = 0; i < unsalted.Length; i++)
			unsalted [i] = (byte)(data [i + 1] ^ data [i + 2]);
		
		return unsalted;
	}
}
