// Stand-in for the outside EncryptedPlayerPrefs script: an int kept in PlayerPrefs beside a check
// made from the value, its key and the keys, so that a value changed by hand reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    /// <summary>
    /// The keys the checks are made with; GameManagerScript sets them.
    /// </summary>
    public static string[] keys = new string[0];

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + "_check", Check(key, value));
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue);
        if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key + "_check") != Check(key, value))
        {
            return defaultValue;
        }
        return value;
    }

    private static string Check(string key, int value)
    {
        string text = key + ":" + value + ":" + string.Join(",", keys);
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
