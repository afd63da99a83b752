/*
 * Shares the file handling among formats. Subclasses give an extension and the stream serializers,
 * while TrySave and the two loads open the stream, catch every exception, log it and report
 * success as a bool. Both loads go through TryRead, which hands back a new T on failure; that is
 * why T needs the new() constraint.
 */
using System;
using System.IO;
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// Saves to and loads from a file named saveName plus the format's extension, and loads the
    /// TextAsset of a name from Resources. Each format only writes and reads a stream.
    /// </summary>
    public abstract class FileSerializeHelper : ISerializeHelper
    {
        protected abstract string Extension { get; }

        protected abstract void Serialize<T>(Stream stream, T param);

        protected abstract T Deserialize<T>(Stream stream);

        public bool TrySave<T>(string savePath, string saveName, T param) where T : new()
        {
            try
            {
                // Creates the folder if it is missing and does nothing if it exists.
                Directory.CreateDirectory(savePath);
                // File.Create replaces an existing file of the same name.
                using (var stream = File.Create(Path.Combine(savePath, saveName + Extension)))
                    Serialize(stream, param);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Couldn't save " + saveName + ": " + e.Message);
                return false;
            }
        }

        public bool TryResourcesLoad<T>(string loadPath, out T param) where T : new()
        {
            // Resources.Load gives null for a missing asset. That null is turned into an
            // exception, which TryRead logs under loadPath.
            return TryRead(() => new MemoryStream((Resources.Load<TextAsset>(loadPath) ??
                throw new FileNotFoundException("No TextAsset in Resources.")).bytes), loadPath, out param);
        }

        public bool TryLoad<T>(string loadPath, string saveName, out T param) where T : new()
        {
            return TryRead(() => File.OpenRead(Path.Combine(loadPath, saveName + Extension)), saveName, out param);
        }

        private bool TryRead<T>(Func<Stream> open, string name, out T param) where T : new()
        {
            try
            {
                using (var stream = open())
                    param = Deserialize<T>(stream);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Couldn't load " + name + ": " + e.Message);
                param = new T();
                return false;
            }
        }
    }
}
