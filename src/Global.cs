/*
 * Computes the server's device id once, as the SHA-256 of the device's unique identifier written
 * as 64 lowercase hex characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Global
{
	/// <summary>
	/// 端末ID ハッシュ化済み
	/// </summary>
	public static readonly string deviceId = Hash(SystemInfo.deviceUniqueIdentifier);

	static string Hash(string text)
	{
		using (var sha = SHA256.Create()) {
			return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty).ToLowerInvariant();
		}
	}
}
