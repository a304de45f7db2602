/*
 * Keeps a list of result records and saves it to, or loads it from, an XML file. WriteXML wraps
 * the list in a new instance and serializes it with XmlSerializer. ReadXML loads through the
 * JF_ObjectSerialization_cls helper and swaps in the loaded list.
 */
using VALSALOR.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace JobManager.CmdTools
{
    public class ObjectResults_cls
    {
        JF_ObjectSerialization_cls ObjectSerialization_Obj;

        /// <summary>
        /// The deserialized object also runs this constructor, so it builds its own helper and
        /// empty list first.
        /// </summary>
        public ObjectResults_cls()
        {
            ObjectSerialization_Obj = new JF_ObjectSerialization_cls();

            ObjectResultList = new List<ObjectResult_cls>();
        }

        private List<ObjectResult_cls> _ObjectResultList;
        public List<ObjectResult_cls> ObjectResultList
        {
            get { return _ObjectResultList; }
            set { _ObjectResultList = value; }
        }


        public void WriteXML(String xml_DPNE)
        {
            // The wrapper holds the same list reference, not a copy.
            ObjectResults_cls objectResult = new ObjectResults_cls();
            objectResult.ObjectResultList = ObjectResultList;

            try
            {
                //Define type of the Object.
                XmlSerializer serializer = new XmlSerializer(objectResult.GetType());
                
                //Create instance of FileStream.
                using (FileStream stream = new FileStream(xml_DPNE, FileMode.Create))
                {
                    //Serialize the Object 
                    serializer.Serialize(stream, objectResult);
                }

            }
            //Catch and print occurred exception
            catch (Exception ex)
            {
                // Failures are printed to the debug output and then passed on to the caller.
                System.Diagnostics.Debug.Print(ex.ToString());
                // throw with no operand keeps the original stack trace.
                throw;
            }
            
        }


        public void ReadXML(String xml_DPNE)
        {

            // This replaces the list object. References taken earlier still point to the old
            // contents.
            ObjectResultList= ObjectSerialization_Obj.ReadFromXML_DPNE<ObjectResults_cls>(xml_DPNE).ObjectResultList;
              
        }

        
    }





}
