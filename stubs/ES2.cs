// Stand-in for Easy Save 2: bools, ints, floats, dates and lists of them, kept in PlayerPrefs.
// Loading a key never saved throws, as the save system does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static string Key(string key) => "ES2." + key;

    public static bool Exists(string key) => PlayerPrefs.HasKey(Key(key));
    public static void Save<T>(T value, string key) => PlayerPrefs.SetString(Key(key), Write(value));
    public static void Save<T>(List<T> value, string key) => PlayerPrefs.SetString(Key(key), string.Join(";", value.Select(Write)));
    public static T Load<T>(string key) => Read<T>(Stored(key));
    public static List<T> LoadList<T>(string key) => Stored(key).Split(';').Select(Read<T>).ToList();

    static string Stored(string key) => Exists(key) ? PlayerPrefs.GetString(Key(key)) : throw new KeyNotFoundException("ES2: nothing saved under " + key);
    static string Write<T>(T value) => Convert.ToString(value, CultureInfo.InvariantCulture);
    static T Read<T>(string text) => (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
}
