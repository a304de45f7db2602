/*
 * Extends Dictionary with IXmlSerializable so XmlSerializer can store it as a sequence of item
 * elements. Each item holds a key element and a value element, whose contents use a default
 * XmlSerializer for TKey and TValue.
 */
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// IsEmptyElement must be read before Read(), which moves past the wrapper element. An
        /// empty wrapper has no end tag to consume, so the method returns there. Entries are added
        /// to whatever the dictionary already holds, and Add throws on a repeated key.
        /// MoveToContent skips whitespace so the loop test sees the next item or the wrapper's end
        /// tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            bool wasEmpty = reader.IsEmptyElement;

            reader.Read();

            if (wasEmpty)
                return;

            while (!(reader.NodeType == XmlNodeType.EndElement))
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the item elements; the enclosing element is written and closed by the
        /// caller, as IXmlSerializable expects.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (TKey key in Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
