/*
 * Keeps a fixed set of ten object-attribute definitions, reads and writes them as XML, and shows
 * each slot as its own property-grid entry. GetFromXmlData is the main way in: it deserializes the
 * XML, or falls back to a new instance if parsing fails, then pads or trims the list to exactly
 * ObjectAttrMaxN and fills empty slots with numbered defaults. The ObjectAttrDef01 to
 * ObjectAttrDef10 properties reach the slots through ObjectAttrDefGet with 1-based numbers.
 * HasAnyActivObjectDef stores its answer in a nullable field that HasAnyActivObjectDef_Fast
 * returns; that field changes only when HasAnyActivObjectDef is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectAttrDefs_cls
    {
        public const string ObjectAttrPropertyGridCategory = "Obj.Attribute Settings";

        /// <summary>
        /// The name of the object type column (Datasets_and_Irs_cls's ObjectType indexer takes it as the relation).
        /// </summary>
        public const string DatsetObjectType_AttrCN = "ObjectType";

        /// <summary>
        /// Backing list; after GetFromXmlData, index 0 to 9 holds attribute numbers 1 to 10.
        /// </summary>
        private List<ObjectAttrDef_cls> _ObjectAttrDefs;

        public ObjectAttrDefs_cls()
        {
            ObjectAttrDefs = new List<ObjectAttrDef_cls>();

            // Starts unset, so the first read of HasAnyActivObjectDef_Fast runs the full scan.
            HasAnyActivObjectDef_l = null;
        }

        [Browsable(false)]
        public List<ObjectAttrDef_cls> ObjectAttrDefs { get => _ObjectAttrDefs; set => _ObjectAttrDefs = value; }

        /// <summary>
        /// Builds a new list on every read, with the active entries in their stored order; adding
        /// to or removing from it leaves ObjectAttrDefs unchanged.
        /// </summary>
        [Browsable(false)]
        public List<ObjectAttrDef_cls> ObjectAttrDefsActive
        {
            get
            {
                var xList = new List<ObjectAttrDef_cls>();
                foreach (var oAttrDef in ObjectAttrDefs)
                {
                    if (oAttrDef.Activ)
                    {
                        xList.Add(oAttrDef);
                    }
                }
                return xList;
            }
        }

        /// <summary>
        /// Gives false for a null or empty list; otherwise it stops at the first active entry.
        /// </summary>
        public Boolean HasAnyActivObjectDef
        {
            get
            {
                Boolean xRes;
                if (ObjectAttrDefs == null)
                {
                    xRes = false;
                }
                else if (ObjectAttrDefs.Count == 0)
                {
                    xRes = false;
                }
                else
                {
                    xRes = false;
                    foreach (var oAttr in ObjectAttrDefs)
                    {
                        if (oAttr.Activ)
                        {
                            xRes = true;
                            break;
                        }
                    }
                }

                // Every read refreshes the cached value used by HasAnyActivObjectDef_Fast.
                HasAnyActivObjectDef_l = xRes;

                return xRes;
            }
        }

        private Boolean? HasAnyActivObjectDef_l;

        /// <summary>
        /// The first branch fills the cache through HasAnyActivObjectDef, so this getter never
        /// actually yields null.
        /// </summary>
        public Boolean? HasAnyActivObjectDef_Fast
        {
            get
            {
                if (HasAnyActivObjectDef_l == null)
                {
                    return HasAnyActivObjectDef;
                }
                else
                {
                    return HasAnyActivObjectDef_l;
                }
            }
        }

        /// <summary>
        /// An empty string skips parsing, so the result is ten new definitions numbered 1 to 10.
        /// </summary>
        public static ObjectAttrDefs_cls GetDefaultData()
        {
            return GetFromXmlData(string.Empty);
        }

        public static ObjectAttrDefs_cls GetFromXmlData(string xmlData_p)
        {
            ObjectAttrDefs_cls xObjAttrDefs = null;

            if (!string.IsNullOrEmpty(xmlData_p))
            {
                try
                {
                    xObjAttrDefs = JF_Tools.ObjectFromXml<ObjectAttrDefs_cls>(xmlData_p);
                }
                catch (Exception ex)
                {
                    // A deserialization exception is recorded and then cleared, so malformed XML
                    // gives the same result as empty input.
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            if (xObjAttrDefs == null)
            {
                xObjAttrDefs = new ObjectAttrDefs_cls();
            }

            // Sets the count to exactly ObjectAttrMaxN: seven loaded entries get three null slots
            // appended, and twelve lose the last two.
            while (xObjAttrDefs.ObjectAttrDefs.Count < ObjectAttrMaxN)
            {
                xObjAttrDefs.ObjectAttrDefs.Add(null);
            }

            while (xObjAttrDefs.ObjectAttrDefs.Count > ObjectAttrMaxN)
            {
                xObjAttrDefs.ObjectAttrDefs.RemoveAt(xObjAttrDefs.ObjectAttrDefs.Count - 1);
            }

            int loopTo = ObjectAttrMaxN;
            // The loop counter is 1-based, so slot 0 gets Number 1 and slot 9 gets Number 10;
            // entries loaded from XML keep their own Number.
            for (int ix = 1; ix <= loopTo; ix++)
            {
                if (xObjAttrDefs.ObjectAttrDefs[ix - 1] == null) xObjAttrDefs.ObjectAttrDefs[ix - 1] = new ObjectAttrDef_cls { Number = ix };
            }

            return xObjAttrDefs;
        }

        public string GetAsXml()
        {
            // The ObjectAttrDefNN properties are marked XmlIgnore, so the slots are written only
            // through the ObjectAttrDefs list.
            return JF_Tools.ObjectToXml<ObjectAttrDefs_cls>(this);
        }

        public static int ObjectAttrMaxN => AttrMaxNConst;
        private const int AttrMaxNConst = 10;

        /// <summary>
        /// attrDefNumber must be at least 1. A short list is extended: with Count 0 and number 3,
        /// the loop runs from 0 to 3 and adds four entries, then index 2 is returned. Entries added
        /// here keep the default Number.
        /// </summary>
        public ObjectAttrDef_cls ObjectAttrDefGet(int attrDefNumber)  // start with index 1 !!!
        {
            if (ObjectAttrDefs == null)
            {
                ObjectAttrDefs = new List<ObjectAttrDef_cls>();
            }

            if (ObjectAttrDefs.Count < attrDefNumber)
            {
                int xIx1 = ObjectAttrDefs.Count;
                int xIx2 = attrDefNumber;

                int loopTo = xIx2;
                for (int ix = xIx1; ix <= loopTo; ix++)
                {
                    ObjectAttrDefs.Add(new ObjectAttrDef_cls());
                }
            }

            return ObjectAttrDefs[attrDefNumber - 1];
        }

        /// <summary>
        /// First of ten read-only grid properties; each edits its slot in place through
        /// ObjectAttrDefConverter under the shared category.
        /// </summary>
        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-01")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef01 => ObjectAttrDefGet(1);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-02")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef02 => ObjectAttrDefGet(2);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-03")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef03 => ObjectAttrDefGet(3);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-04")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef04 => ObjectAttrDefGet(4);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-05")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef05 => ObjectAttrDefGet(5);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-06")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef06 => ObjectAttrDefGet(6);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-07")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef07 => ObjectAttrDefGet(7);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-08")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef08 => ObjectAttrDefGet(8);

        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-09")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef09 => ObjectAttrDefGet(9);

        /// <summary>
        /// AttrMaxNConst is 10, so this reads the last slot.
        /// </summary>
        [Category(ObjectAttrPropertyGridCategory)]
        [Description("Settings Object Attr-10")]
        [TypeConverter(typeof(ObjectAttrDefConverter))]
        [XmlIgnore()]
        public ObjectAttrDef_cls ObjectAttrDef10 => ObjectAttrDefGet(AttrMaxNConst);

        /// <summary>
        /// Joins the ToString text of the active entries, each followed by " // ".
        /// </summary>
        public string ActiveDefList
        {
            get
            {
                string xRes = "";
                if (HasAnyActivObjectDef)
                {
                    foreach (var oAttr in ObjectAttrDefs)
                    {
                        if (oAttr.Activ)
                        {
                            xRes += oAttr.ToString() + " // ";
                        }
                    }
                    // 4 is the length of the trailing " // " separator after the last entry.
                    xRes = JF_ToolsString.StringTrimRNChars(xRes, 4);
                }
                else
                {
                    // Also returned when the list is null or empty, because HasAnyActivObjectDef
                    // is false in those cases.
                    xRes = "No Object Attribute def avilable";
                }

                return xRes;
            }
        }

        /// <summary>
        /// Shows the active-definition summary wherever the object is shown as text, such as its
        /// collapsed grid row.
        /// </summary>
        public override string ToString()
        {
            return ActiveDefList;
        }
    }
}
