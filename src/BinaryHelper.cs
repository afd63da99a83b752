/*
 * Writes and reads values with BinaryFormatter under the .bytes extension. Serialize throws for a
 * type not marked [Serializable], and the base class logs that as a failed save.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FitIt2D
{
    /// <summary>
    /// Binary through BinaryFormatter, for [Serializable] types.
    /// </summary>
    public class BinaryHelper : FileSerializeHelper
    {
        protected override string Extension => ".bytes";

        protected override void Serialize<T>(Stream stream, T param)
        {
            new BinaryFormatter().Serialize(stream, param);
        }

        protected override T Deserialize<T>(Stream stream)
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }
}
