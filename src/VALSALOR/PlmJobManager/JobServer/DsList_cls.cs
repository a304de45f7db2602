/*
 * Provides two containers for DS_cls. DsCollection_cls wraps a private list, offering enumeration
 * and lookup by the Ir ir_puid. DsList_cls is a plain List of DS_cls that reads and writes itself
 * as an XML file through JF_ObjectSerialization_cls. The example class shows a round trip through
 * file.xml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class DsCollection_cls : IEnumerable<DS_cls>
    {

        List<DS_cls> dsList_obj;

        public DsCollection_cls()
        {
            dsList_obj = new List<DS_cls>();
        }

        /// <summary>
        /// Hands out the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<DS_cls> GetAll()
        {
            return this.dsList_obj;
        }

        public void AddDs(DS_cls ds_p)
        {
            // Duplicates and nulls are accepted without checks; AddDsCollection below behaves the
            // same way.
            dsList_obj.Add(ds_p);
        }

        /// <summary>
        /// Case-insensitive match on Ir.ir_puid, returning the first match in insertion order, or
        /// null when none matches.
        /// </summary>
        public DS_cls GetByDsId(string dsId)
        {
            foreach (DS_cls item in this.dsList_obj)
            {
                if (string.Compare(item.Ir.ir_puid, dsId, true) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        public void AddDsCollection(IEnumerable<DS_cls> DsCollection_p)
        {
            this.dsList_obj.AddRange(DsCollection_p);
        }

        public IEnumerator<DS_cls> GetEnumerator()
        {
            return this.dsList_obj.GetEnumerator();
        }

        /// <summary>
        /// The non-generic IEnumerable path goes through this virtual method, so a subclass
        /// override changes only non-generic enumeration.
        /// </summary>
        public virtual IEnumerator GetEnumerator1()
        {
            return this.dsList_obj.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator1();
        }
    }

    [Serializable()]
    public class DsList_cls : List<DS_cls>
    {

        public DsList_cls()
        {
        }

        /// <summary>
        /// fileXml is passed to the serializer helper as the file to read.
        /// </summary>
        public static DsList_cls Deserialize(string fileXml)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls JF_Serialize = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            DsList_cls ret;
            ret = JF_Serialize.ReadFromXML_DPNE<DsList_cls>(fileXml);
            return ret;
        }

        public void Serialize(string fileXml)
        {
            VALSALOR.Tools.JF_ObjectSerialization_cls JF_Serialize = new VALSALOR.Tools.JF_ObjectSerialization_cls();
            JF_Serialize.WriteToXML_DPNE(this, fileXml);
        }
    }

    #region example

    [Obsolete("nur als HowTo")]
    class DsListUsageExample
    {
        public DsListUsageExample()
        {
        }

        /// <summary>
        /// Writes a two-item list to file.xml, reads it back and takes the count of the loaded
        /// list.
        /// </summary>
        private void SerializeAndDeserialize()
        {
            DS_cls DS1 = new DS_cls();
            DS_cls DS2 = new DS_cls();

            DsList_cls DsList = new DsList_cls();
            DsList.Add(DS1);
            DsList.Add(DS2);

            DsList.Serialize("file.xml");


            int dscount = DsList_cls.Deserialize("file.xml").Count;
            object listCount = DsList.Count;
        }


    }
    #endregion

}
