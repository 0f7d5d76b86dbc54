/*
 * Provides a static store keyed by name, shared across the process, plus OutputJson, which ignores
 * its argument and returns a fixed message.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public static class Utils
{
    public static string OutputJson(object obj)
    {
        return "See last line of Application Output window ";
    }

    // term dictionary
    static Dictionary<string, object> _store = new Dictionary<string, object>();
    
    public static T GetProperty<T>(string name)
    {
        // An unknown name throws KeyNotFoundException; a stored value of another type throws
        // InvalidCastException.
        return (T)_store[name];
    }
    public static void SetProperty<T>(string name, T value)
    {
        _store[name] = value;
    }
}
