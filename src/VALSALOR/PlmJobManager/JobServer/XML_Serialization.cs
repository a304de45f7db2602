/*
 * Converts an object to XML in a memory stream and back using XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer
{
    internal class XML_Serialization
    {
        public XML_Serialization()
        {
        }

        public MemoryStream serialize(object obj)
        {
            var xmlStream = new MemoryStream();
            var xmlSerializer = new XmlSerializer(obj.GetType());

            xmlSerializer.Serialize(xmlStream, obj);

            return xmlStream;
        }

        /// <summary>
        /// Reads from the stream's current position, so a stream from serialize must be rewound to
        /// Position 0 first. Closing the StreamReader also closes that stream.
        /// </summary>
        public object deserialize(MemoryStream xmlStream, System.Type objectType)
        {
            var xmlSerializer = new XmlSerializer(objectType);
            var streamReader = new StreamReader(xmlStream);
            object o = xmlSerializer.Deserialize(streamReader);

            streamReader.Close();

            return o;
        }
    }
}
