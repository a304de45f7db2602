/*
 * Base class that writes an instance to an XML file and reads one back as T. The serializer is
 * built for typeof(T) and serializes this, so the instance must be a T. Output is UTF-8 without a
 * byte order mark, indented with one tab per level.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
namespace JobManager.CmdTools.QuaneTo_2012_03
{
    public class XmlSerializableObject<T> : IXmlSerializableObject where T : new()
    {
        public XmlSerializableObject()
        { }

        public void SerializeTo(string xmlFileDPNE)
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding(false);
            // Creates the file, or overwrites an existing one, at the given path.
            System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(xmlFileDPNE, encoding);
            { textWriter.Formatting = System.Xml.Formatting.Indented; textWriter.Indentation = 1; textWriter.IndentChar = '\t'; }
            
            // Disposing the writer when the block ends flushes and closes the file.
            using (System.Xml.XmlTextWriter m_System_Xml_XmlTextWriter = textWriter)
            {
                xmlSerializer.Serialize(m_System_Xml_XmlTextWriter, this);
            }
        }

        /// <summary>
        /// Protected and static so derived types can offer their own load method. The file is
        /// opened read-only and must exist, and the deserialized object is converted to T.
        /// </summary>
        protected static T DeserializeFrom(string xmlFileDPNE)
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            T xmlSerializableObject_Obj;

            using (System.IO.FileStream reader = System.IO.File.Open(xmlFileDPNE, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                xmlSerializableObject_Obj = Conversions.ToGenericParameter<T>(RuntimeHelpers.GetObjectValue(xmlSerializer.Deserialize(reader)));
            }

            return xmlSerializableObject_Obj;
        }
    }
}
