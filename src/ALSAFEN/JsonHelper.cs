using System;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// JsonUtility reads and writes objects only, so an array goes in a wrapper
    /// </summary>
    public static class JsonHelper
    {
        public static T[] FromJson<T>(string json)
        {
            return JsonUtility.FromJson<Wrapper<T>>(json).Items;
        }

        public static string ToJson<T>(T[] array)
        {
            return JsonUtility.ToJson(new Wrapper<T> { Items = array });
        }

        [Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }
}
