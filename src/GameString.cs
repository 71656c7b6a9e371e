/*
 * Holds a static string table keyed first by a string and then by SystemLanguage, shared by every
 * GameString instance, and an event-argument type carrying a property name with optional old and
 * new values.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameString : MonoBehaviour {

    static Dictionary<string, Dictionary<SystemLanguage, string>> sStringMap;
}

public class PropertyChangedEventArgs
{

    private string _propertyName;

    // :アクセサ
    public string PropertyName
    {
        get { return _propertyName; }
    }

    private object _oldValue;

    // :アクセサ
    public object OldValue
    {
        get { return _oldValue; }
    }

    private object _newValue;

    // :アクセサ
    public T GetNewValue<T>() where T : struct
    {
        return (T) _newValue;
    }
    public object NewValue
    {
        get { return _newValue; }
    }

    // :コンストラクタ
    public PropertyChangedEventArgs(string propertyName)
    {
        _propertyName = propertyName;
    }

    public PropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
    {
        _propertyName = propertyName;
        _oldValue = oldValue;
        _newValue = newValue;
    }
}
