using System;
using System.IO;
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// JSON through JsonUtility, which can't take a bare list at the top, so the value is wrapped.
    /// </summary>
    public class JsonCollectionHelper : FileSerializeHelper
    {
        [Serializable]
        private class Wrapper<T>
        {
            public T items;
        }

        protected override string Extension => ".json";

        protected override void Serialize<T>(Stream stream, T param)
        {
            using (var writer = new StreamWriter(stream))
                writer.Write(JsonUtility.ToJson(new Wrapper<T> { items = param }));
        }

        protected override T Deserialize<T>(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return JsonUtility.FromJson<Wrapper<T>>(reader.ReadToEnd()).items;
        }
    }
}
