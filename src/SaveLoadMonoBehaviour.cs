/*
 * Subclasses supply Save and Load. SetData and GetData are typed PlayerPrefs helpers for them, and
 * SaveData writes pending changes to disk through PlayerPrefs.Save.
 */
using System;
using LitJson;
using UnityEngine;

// Values live in PlayerPrefs: bools as int 1/0, ints, floats and strings as themselves, other
// objects as JSON text. GetData converts back to the type asked for.
public abstract class SaveLoadMonoBehaviour : MonoBehaviour
{
    public abstract void Save(bool commit);

    public abstract void Load();

    /// <summary>
    /// Types are checked in order. Null is stored as an empty string, a double is narrowed to
    /// float, and a type with no branch, such as long, goes to JSON, so 3L is stored as the text 3.
    /// </summary>
    public void SetData(string key, object value)
    {
        if (value is bool)
        {
            PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
        }
        else if (value is int)
        {
            PlayerPrefs.SetInt(key, (int)value);
        }
        else if (value is float || value is double)
        {
            PlayerPrefs.SetFloat(key, Convert.ToSingle(value));
        }
        else if (value == null || value is string)
        {
            PlayerPrefs.SetString(key, (string)value ?? string.Empty);
        }
        else
        {
            PlayerPrefs.SetString(key, JsonMapper.ToJson(value));
        }
    }

    public T GetData<T>(string key, T defaultValue = default(T))
    {
        object value;
        if (typeof(T) == typeof(int))
        {
            value = PlayerPrefs.GetInt(key, (int)(object)defaultValue);
        }
        else if (typeof(T) == typeof(bool))
        {
            value = PlayerPrefs.GetInt(key, (bool)(object)defaultValue ? 1 : 0) != 0;
        }
        else if (typeof(T) == typeof(float))
        {
            value = PlayerPrefs.GetFloat(key, (float)(object)defaultValue);
        }
        else
        {
            string text = PlayerPrefs.GetString(key, string.Empty);
            // A missing key and a stored empty string both give defaultValue, so a null saved
            // through SetData reads back as the default.
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            value = typeof(T) == typeof(string) ? (object)text : JsonMapper.ToObject<T>(text);
        }
        return (T)value;
    }

    public void SaveData()
    {
        PlayerPrefs.Save();
    }
}
