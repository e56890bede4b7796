/*
 * Persists generic lists and dictionaries in Unity PlayerPrefs by running them through
 * BinaryFormatter and storing the bytes as a Base64 string under the given key. The load methods
 * return a new empty collection when the key is absent, so a missing entry yields an empty
 * collection rather than null. Element types must be serializable by BinaryFormatter for saving to
 * succeed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


public static class PlayerPrefsUtility
{
    /// <summary>
    /// Listを保存する
    /// </summary>
    public static void SaveList<T>(string key, List<T> value)
    {
        string result = Serialize<List<T>>(value);
        PlayerPrefs.SetString(key, result);
    }

    /// <summary>
    /// Dictionaryを保存する
    /// </summary>
    public static void SaveDict<Key, Value>(string key, Dictionary<Key, Value> value)
    {
        string result = Serialize<Dictionary<Key, Value>>(value);
        PlayerPrefs.SetString(key, result);
    }

    /// <summary>
    /// Listを読み込む
    /// </summary>
    public static List<T> LoadList<T>(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            return Deserialize<List<T>>(str);
        }
        else
        {
            return new List<T>();
        }
    }

    /// <summary>
    /// Dictionaryを読み込む
    /// </summary>
    public static Dictionary<Key, Value> LoadDict<Key, Value>(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            return Deserialize<Dictionary<Key, Value>>(str);
        }
        else
        {
            return new Dictionary<Key, Value>();
        }
    }

    /// <summary>
    /// string型にシリアライズ
    /// </summary>
    static string Serialize<T>(T obj)
    {
        BinaryFormatter bf = new BinaryFormatter();

        var ms = new MemoryStream();
        bf.Serialize(ms, obj);

        var buf = ms.GetBuffer();
        return Convert.ToBase64String(buf);
    }

    /// <summary>
    /// string型からデシリアライズ
    /// </summary>
    static T Deserialize<T>(string str)
    {
        BinaryFormatter bf = new BinaryFormatter();

        // Reverses Serialize by turning the Base64 text back into bytes and letting
        // BinaryFormatter rebuild the object; the cast throws InvalidCastException if the stored
        // type differs from T.
        var buf = Convert.FromBase64String(str);
        var ms = new MemoryStream(buf);

        object obj = bf.Deserialize(ms);
        return (T)obj;
    }
}
