/*
 * Deep-copies an object graph by binary-serializing it into memory and reading it back; every type
 * in the graph must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace KwlInbetriebnahme.ViewModel
{
    public static class ExtensionMethods
    {
        public static T DeepClone<T>(this T a)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);
                // Rewind so deserialization starts at the beginning.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
