/*
 * Caches PlayerPrefs values in one static Hashtable, so reads and writes hit memory and only Flush
 * copies them back. The static constructor reloads the cache from a "KeysInfo" index in which each
 * key carries a two-character type suffix. Set methods, and Get methods with defaults, mark the
 * cache as changed. Flush then rewrites every value as a string, rewrites the index, and calls
 * PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections;

using System;
//PlayerPrefbs.SetHint()してsaveするまでFlashされないのを解決するやつ

public static class MyPlayerPrefs {

    /// <summary>保存用のHashtable</summary>
    static Hashtable playerPrefsHashtable;

    static MyPlayerPrefs() {
        playerPrefsHashtable = new Hashtable();

        // The index is a comma-separated list such as "coins_i,name_s". Each value is stored as a
        // string under the bare key.
        string keysInfo = PlayerPrefs.GetString("KeysInfo", string.Empty);
        if (keysInfo != string.Empty) {
            string[] keys = keysInfo.Split(',');
            foreach (string key in keys) {
                //キータイプ
                string keyType = key.Substring(key.Length - 2);
                //キー
                string org = key.Substring(0, key.Length - 2);
                // The suffix fields are declared below, but static field initializers run before
                // the static constructor body, so they are already set here. A key with an unknown
                // suffix is skipped.
                if (keyType == Integer) {
                    string v = PlayerPrefs.GetString(org, "0");
                    playerPrefsHashtable.Add(org, Convert.ToInt32(v));
                } else if (keyType == Float) {
                    string v = PlayerPrefs.GetString(org, "0.0");
                    playerPrefsHashtable.Add(org, Convert.ToSingle(v));
                } else if (keyType == Boolean) {
                    string v = PlayerPrefs.GetString(org, "False");
                    // Any text other than exactly "True" loads as false.
                    if (v == "True")
                        playerPrefsHashtable.Add(org, true);
                    else
                        playerPrefsHashtable.Add(org, false);
                } else if (keyType == String) {
                    string v = PlayerPrefs.GetString(org, string.Empty);
                    playerPrefsHashtable.Add(org, v);
                }
            }
        }

    }//~STATIC

        /// <summary>Hashtableが変更されたか</summary>
    static bool hashTableChanged = false;

    /// <summary>
    /// Suffixes appended to keys in the index. Each must stay two characters long, because the
    /// loader cuts off the last two characters.
    /// </summary>
    static string Integer = "_i";
    static string Float   = "_f";
    static string Boolean = "_b";
    static string String  = "_s";
    

    public static bool HasKey(string key) {
        return playerPrefsHashtable.ContainsKey(key);
    }

    public static void SetString(string key, string value) {
        // Adds or overwrites the entry in the cache only; nothing reaches PlayerPrefs until Flush.
        if (!playerPrefsHashtable.ContainsKey(key))
            playerPrefsHashtable.Add(key, value);
        else
            playerPrefsHashtable[key] = value;

        hashTableChanged = true;
    }

    public static void SetInt(string key, int value) {
        if (!playerPrefsHashtable.ContainsKey(key))
            playerPrefsHashtable.Add(key, value);
        else
            playerPrefsHashtable[key] = value;

        hashTableChanged = true;

    }

    public static void SetFloat(string key, float value) {
        if (!playerPrefsHashtable.ContainsKey(key))
            playerPrefsHashtable.Add(key, value);
        else
            playerPrefsHashtable[key] = value;

        hashTableChanged = true;

    }

    public static void SetBoolean(string key, bool value) {
        if (!playerPrefsHashtable.ContainsKey(key))
            playerPrefsHashtable.Add(key, value);
        else
            playerPrefsHashtable[key] = value;

        hashTableChanged = true;

    }
    // *0 ================ 0 get系

    public static string GetString(string key) {
        // Any stored type is converted to text. An absent key gives null and leaves the cache
        // unchanged.
        if (playerPrefsHashtable.ContainsKey(key))
            return Convert.ToString(playerPrefsHashtable[key]);

        return null;
    }

    public static string GetString(string key, string defaultValue) {
        if (playerPrefsHashtable.ContainsKey(key))
            return Convert.ToString(playerPrefsHashtable[key]);

        // An absent key is stored with the default and marks the cache as changed, so the default
        // is written on the next Flush.
        playerPrefsHashtable.Add(key, defaultValue);
        hashTableChanged = true;
        return defaultValue;
    }

    public static int GetInt(string key) {
        // Unboxing requires the stored value to be an int. A value of another type, such as a
        // float set under the same key, throws InvalidCastException.
        if (playerPrefsHashtable.ContainsKey(key))
            return (int)playerPrefsHashtable[key];

        return 0;
    }

    public static int GetInt(string key, int defaultValue) {
        if (playerPrefsHashtable.ContainsKey(key))
            return (int)playerPrefsHashtable[key];

        playerPrefsHashtable.Add(key, defaultValue);
        hashTableChanged = true;
        return defaultValue;
    }

    public static float GetFloat(string key) {
        if (playerPrefsHashtable.ContainsKey(key))
            return (float)playerPrefsHashtable[key];

        return 0;
    }

    public static float GetFloat(string key, float defaultValue) {
        if (playerPrefsHashtable.ContainsKey(key))
            return (float)playerPrefsHashtable[key];

        playerPrefsHashtable.Add(key, defaultValue);
        hashTableChanged = true;
        return defaultValue;
    }

    public static bool GetBoolean(string key) {

        // An absent key reads as false and is not added.
        return playerPrefsHashtable.ContainsKey(key) && (bool)playerPrefsHashtable[key];
        
    }

    public static bool GetBoolean(string key, bool defaultValue) {
        if (playerPrefsHashtable.ContainsKey(key))
            return (bool)playerPrefsHashtable[key];

        playerPrefsHashtable.Add(key, defaultValue);
        hashTableChanged = true;
        return defaultValue;
    }
    // *1 ======================== 1 総称系 汎用

    public static void SetValue<Type>(string arg_key, Type arg_value) {
        // Any type can be cached, but Flush keeps only int, float and bool under their own
        // suffixes. Anything else, such as a long, is written with ToString and reloads as a
        // string.
        if (!playerPrefsHashtable.ContainsKey(arg_key))
            playerPrefsHashtable.Add(arg_key, arg_value);
        else
            playerPrefsHashtable[arg_key] = arg_value;

        hashTableChanged = true;
    }
    public static Type GetValue<Type>(string arg_key, Type arg_default_value) {
        if (playerPrefsHashtable.ContainsKey(arg_key))
            return (Type)playerPrefsHashtable[arg_key];

        playerPrefsHashtable.Add(arg_key, arg_default_value);
        hashTableChanged = true;

        return arg_default_value;
    }

    public static Type GetValue<Type>(string arg_key) {
        if (playerPrefsHashtable.ContainsKey(arg_key))
            return (Type)playerPrefsHashtable[arg_key];

        // An absent key gives default(Type) and is not added.
        return default(Type);
    }
    //-------------------------------------

    public static void DeleteKey(string key) {
        // Removes the key from the cache and from PlayerPrefs at once. The next Flush rewrites the
        // index without it.
        playerPrefsHashtable.Remove(key);
        PlayerPrefs.DeleteKey(key);
        hashTableChanged = true;

    }

    public static void DeleteAll() {
        Debug.LogWarning("PlayerPrefs::DeleteAll()");
        // Clears the cache and every PlayerPrefs entry, including the index.
        playerPrefsHashtable.Clear();
        PlayerPrefs.DeleteAll();
    }

    public static void Flush() {

        // When nothing has changed, only Save runs, so stored values and the index stay as they
        // were.
        if (hashTableChanged) {
            
            string keysInfo = string.Empty;

                //実データの保存
            foreach (var key in playerPrefsHashtable.Keys) {

                string type = string.Empty;
                
                // A null value is replaced by an empty string and saved with the string suffix.
                object instance = playerPrefsHashtable[key] ?? string.Empty;
                if (instance.GetType() == typeof(int)) {
                    PlayerPrefs.SetString(key.ToString(), instance.ToString());
                    type = Integer;
                } else if (instance.GetType() == typeof(float)) {
                    PlayerPrefs.SetString(key.ToString(), instance.ToString());
                    type = Float;
                } else if (instance.GetType() == typeof(bool)) {
                    PlayerPrefs.SetString(key.ToString(), instance.ToString());
                    type = Boolean;
                } else {
                    PlayerPrefs.SetString(key.ToString(), instance.ToString());
                    type = String;
                }

                //キーの保存
                if (keysInfo == string.Empty)
                    keysInfo += key + type;
                else
                    keysInfo += "," + key + type;
            }

            // The index is rebuilt from scratch each time, so it lists exactly the keys in the
            // cache.
            PlayerPrefs.SetString("KeysInfo", keysInfo);

        }
        PlayerPrefs.Save();

    }

    public static void ShowTable() {
        foreach (var item in playerPrefsHashtable.Keys) {
            Debug.Log(item + " -> " + playerPrefsHashtable[item]);
        }
    }
}//~MyPlayerPrefbs
