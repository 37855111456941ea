// Small working replacement for the EncryptedPlayerPrefs script: each value is saved in
// PlayerPrefs beside a check made from the key, the value and the keys table, and a value whose
// check is missing or does not match reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	public static void SetInt(string a_key, int a_value)
	{
		PlayerPrefs.SetInt(a_key, a_value);
		PlayerPrefs.SetString(a_key + "_check", Check(a_key, a_value));
	}

	public static int GetInt(string a_key, int a_default = 0)
	{
		int value = PlayerPrefs.GetInt(a_key, a_default);

		if(!PlayerPrefs.HasKey(a_key) || PlayerPrefs.GetString(a_key + "_check") != Check(a_key, value))
			return a_default;

		return value;
	}

	static string Check(string a_key, int a_value)
	{
		byte[] text = Encoding.UTF8.GetBytes(a_key + "|" + a_value + "|" + string.Join("|", keys));
		return Convert.ToBase64String(SHA256.HashData(text));
	}
}
