/*
 * Reads and writes objects as XML files with XmlSerializer and records each call's outcome in a
 * shared JF_Return_cls instead of throwing. Reads open the file through JF_ToolsFile.FileStreamGet
 * with an optional timeout, clean the text with ReplaceInvalidCharsinXml, and deserialize from
 * that in-memory copy. Writes create or overwrite the target file, and toStringConvert serializes
 * to a string without touching the file system. ReturnValues is reused across calls, and only a
 * successful read or ResetToDefaultValues clears an earlier failure.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.Tools
{
    public class JF_ObjectSerialization_cls
    {
        /// <summary>
        /// Shared result holder: each read or write stores its error or exception details here, and
        /// the ref overload of ReadFromXML_DPNE returns it.
        /// </summary>
        private JF_Return_cls ReturnValues_Obj;
        public JF_ObjectSerialization_cls() : base()
        {
            ReturnValues_Obj = new JF_Return_cls();
        }

        public JF_Return_cls ReturnValues
        {
            get
            {
                return ReturnValues_Obj;
            }
            set
            {
                ReturnValues_Obj = value;
            }
        }

        public void ResetToDefaultValues()
        {
            ReturnValues.ResetToDefaultValues();
        }

        /// <summary>
        /// Returns the object and the status together: Obj_p receives the object, or default(t) on
        /// failure, and a null encoding falls back to Encoding.Default.
        /// </summary>
        public JF_Return_cls ReadFromXML_DPNE<t>(string XMLFile_DPNE_p, ref t Obj_p, System.Text.Encoding encoding_p = null, TimeSpan? timeout_p = null)
        {
            if (encoding_p is null)
                encoding_p = System.Text.Encoding.Default;
            Obj_p = ReadFromXML_DPNE<t>(XMLFile_DPNE_p, encoding_p, timeout_p);
            return ReturnValues;
        }

        public t ReadFromXML_DPNE<t>(string XMLFile_DPNE, TimeSpan? timeout = null)
        {
            return ReadFromXML_DPNE<t>(XMLFile_DPNE, System.Text.Encoding.Default, timeout);
        }
        public t ReadFromXML_DPNE<t>(string XMLFile_DPNE_p, System.Text.Encoding encoding, TimeSpan? timeout = null)
        {
            t ObjR = default;
            try
            {
                // A missing file is reported through ErrMsg_enum and an ErrMsg of "fnf:" plus the
                // path, without raising an exception.
                if (File.Exists(XMLFile_DPNE_p) == false)
                {
                    ReturnValues.ErrMsg_enum = JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0101_FileNotFound;
                    ReturnValues.ErrMsg = "fnf:" + XMLFile_DPNE_p;
                    return default;
                }

                var Serializer_Obj = new XmlSerializer(typeof(t));
                // The nested using blocks keep the file open until deserialization has finished
                // with the cleaned copy. Disposing the StreamReader also closes the FileStream.
                using (var XML_FileStream_Obj = JF_ToolsFile.FileStreamGet(XMLFile_DPNE_p, FileMode.Open, FileAccess.Read, FileShare.Read, timeout))
                {
                    using (var XML_SReader_Obj = new StreamReader(XML_FileStream_Obj, encoding))
                    {
                        using (var XML_ReplaceInvalidChars_MemStream_Obj = ReplaceInvalidCharsinXml(XML_SReader_Obj, encoding))
                        {
                            ObjR = (t)Serializer_Obj.Deserialize(XML_ReplaceInvalidChars_MemStream_Obj);
                        }
                    }
                }

                // Only a successful read resets earlier error state in ReturnValues.
                ReturnValues.ResetResultValuesToOk();
                return ObjR;
            }
            catch (Exception ex)
            {
                // Any exception, including malformed XML, is stored here. The caller gets
                // default(t) and has to check ReturnValues.Ex to tell a failure apart from a real
                // default value.
                ReturnValues.Ex = ex;
                ReturnValues.ExMsg = string.Format("reading XML File:{0}", XMLFile_DPNE_p);
            }

            return default;
        }

        /// <summary>
        /// Reads the whole input into a string and writes the cleaned text to a new MemoryStream,
        /// so memory use grows with the file size.
        /// </summary>
        public MemoryStream ReplaceInvalidCharsinXml(StreamReader orgFileStream_p, System.Text.Encoding encoding)
        {
            var ret = new MemoryStream(0);
            var writerRet = new StreamWriter(ret, encoding);


            // eine xml-Datei kann nicht mit ETX in der ersten Zeile beginnen etc. d.h. es dürfen keine ETX bzw. Whitespaces in die Datei geschrieben werden
            var contents_xml = orgFileStream_p.ReadToEnd().Replace((char)1, ' ');

            // Fehler in Serialisierung bzw. Desrialisierung: ==> Whitespaces, wenn dann erst am Ende des XMLs ...
            var i = 0;
            // Matching is literal: ToString("X") gives uppercase digits with no leading zero. For
            // example, i = 31 matches "&#x1F;" but not "&#x001F;".
            do
            {
                // Removes hex character references &#x0; to &#x20; written with uppercase hex digits,
                // except the valid whitespace references &#x9;, &#xA; and &#xD;.
                // Example: i = 11 removes "&#xB;".
                if (i != 0x9 && i != 0xA && i != 0xD)
                    contents_xml = contents_xml.Replace("&#x" + i.ToString("X") + ";", " ");
                i = i + 1;
            }
            while (i <= 0x20);
            writerRet.Write(contents_xml);

            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // ret. Rewinding to 0 lets the deserializer read from the first byte.
            writerRet.Flush();
            ret.Seek(0, SeekOrigin.Begin);
            return ret;
        }

        public void WriteToXML_DPNE(object ObjectToSerialize_p, string XMLFile_DPNE_p, TimeSpan? timeout = null)
        {
            // Writes default to code page 1252, while the read overloads default to
            // Encoding.Default. Pass matching encodings when these two differ.
            WriteToXML_DPNE(ObjectToSerialize_p, XMLFile_DPNE_p, System.Text.Encoding.GetEncoding(1252), timeout);
        }

        public void WriteToXML_DPNE(object ObjectToSerialize_p, string XMLFile_DPNE_p, System.Text.Encoding encoding_p, TimeSpan? timeout_p = null)
        {
            try
            {
                var Serializer_Obj = new XmlSerializer(ObjectToSerialize_p.GetType());
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // readers and writers out until the using block ends.
                using (var XMLFileStream_Obj = JF_ToolsFile.FileStreamGet(XMLFile_DPNE_p, FileMode.Create, FileAccess.Write, FileShare.None, timeout_p))
                {
                    using (var XML_SWriter_Obj = new StreamWriter(XMLFileStream_Obj, encoding_p))
                    {
                        Serializer_Obj.Serialize(XML_SWriter_Obj, ObjectToSerialize_p);
                        XML_SWriter_Obj.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures are recorded but not rethrown, and a successful write leaves
                // ReturnValues unchanged.
                ReturnValues.Ex = ex;
                ReturnValues.ExMsg = "writing XML_File:" + XMLFile_DPNE_p;
            }
        }

        // tools to convert Serialisze-Obj to
        public string toStringConvert(object ObjectToSerialize)
        {
            return toStringConvert(ObjectToSerialize, System.Text.Encoding.UTF8);
        }
        public string toStringConvert(object ObjectToSerialize, System.Text.Encoding encoding)
        {
            // Serialize leaves the MemoryStream positioned at its end, so it is rewound before
            // reading. The encoding argument only controls how the serialized bytes are decoded.
            var Serializer_Obj = new XmlSerializer(ObjectToSerialize.GetType());
            var ms_Obj = new MemoryStream();
            Serializer_Obj.Serialize(ms_Obj, ObjectToSerialize);
            var reader = new StreamReader(ms_Obj, encoding);
            reader.BaseStream.Seek(0L, SeekOrigin.Begin);
            return reader.ReadToEnd();
        }
    }
}
