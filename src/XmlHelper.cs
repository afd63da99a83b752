/*
 * Saves and loads through an XmlSerializer built for typeof(T), under the .xml extension. It
 * writes public fields and properties and needs a public parameterless constructor.
 */
using System.IO;
using System.Xml.Serialization;

namespace FitIt2D
{
    /// <summary>
    /// XML through XmlSerializer.
    /// </summary>
    public class XmlHelper : FileSerializeHelper
    {
        protected override string Extension => ".xml";

        protected override void Serialize<T>(Stream stream, T param)
        {
            new XmlSerializer(typeof(T)).Serialize(stream, param);
        }

        protected override T Deserialize<T>(Stream stream)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
