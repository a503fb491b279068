// Stand-in for the host library SPT.Utilities (SPT.Utilities.Serialization, see README): typed XML deserialisation.
using System.IO;
using System.Xml.Serialization;

namespace SPT.Utilities.Serialization
{
    public class StrongTypedSerializer<T>
    {
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        public T FromReader(TextReader reader)
        {
            return (T)_serializer.Deserialize(reader);
        }
    }
}
