// Stand-ins for two editor packages: NaughtyAttributes' Button attribute (an inspector button) and
// AYellowpaper's Serialized Collections (SerializedDictionary, a Dictionary the engine can serialize).
using System;
using System.Collections.Generic;

namespace NaughtyAttributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute { }
}

namespace AYellowpaper.SerializedCollections
{
    [Serializable]
    public class SerializedDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}
