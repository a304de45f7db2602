/*
 * Builds and compares a value key for an object record, made of source site, CLI name, puid and
 * object class. FromObjectData maps an ObjectData_cls into this key, filling the puid from the
 * first non-empty of several sources and turning the class string into an ObjectClass_enum value.
 * Equals and GetHashCode use the same four members, so keys can be used in hashed collections and
 * XML-serialized through their public properties.
 */
using System;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectDataUniqueIdentifier_cls : IEquatable<ObjectDataUniqueIdentifier_cls>
    {
        private string _FromSiteID;
        private ObjectCliName_cls _CLIName;
        private ObjectClass_enum _ObjectClass;
        private string _ObjectPuid;

        public ObjectDataUniqueIdentifier_cls()
        {
        }

        public string FromSiteID
        {
            get { return _FromSiteID; }
            set { _FromSiteID = value; }
        }

        public ObjectCliName_cls CLIName
        {
            get { return _CLIName; }
            set { _CLIName = value; }
        }

        public ObjectClass_enum ObjectClass
        {
            get { return _ObjectClass; }
            set { _ObjectClass = value; }
        }

        public string ObjectPuid
        {
            get { return _ObjectPuid; }
            set { _ObjectPuid = value; }
        }

        public static ObjectDataUniqueIdentifier_cls FromObjectData(ObjectData_cls ObjectData_p)
        {
            var odUniqueId = new ObjectDataUniqueIdentifier_cls();

            odUniqueId.FromSiteID = ObjectData_p.ObjectFromSiteID;
            if (!string.IsNullOrEmpty(ObjectData_p.ObjectPuid))
            {
                odUniqueId.ObjectPuid = ObjectData_p.ObjectPuid;
            }
            else
            {
                odUniqueId.ObjectPuid = ObjectData_p.Objects_tbl_ID.ToString();
                if (string.IsNullOrEmpty(odUniqueId.ObjectPuid))
                {
                    odUniqueId.ObjectPuid = ObjectData_p.ObjectCliName;
                    if (string.IsNullOrEmpty(odUniqueId.ObjectPuid))
                    {
                        string obCLI = ObjectData_p.ObjectCliName;
                        ObjectCliName_cls tryIdentifier = odUniqueId.CLIName;
                        // TryParse receives the current CLIName by ref and its result is written
                        // back, so CLIName changes only on this innermost path.
                        ObjectCliName_cls.TryParse(obCLI, ref tryIdentifier);
                        odUniqueId.CLIName = tryIdentifier;
                    }
                }
            }

            // The class text is compared case-insensitively with each enum member's name, so "ds"
            // or "DS" both give DS; null or any other text falls through to unknown.
            switch (ObjectData_p.ObjectClass)
            {
                case var className when string.Equals(className, ObjectClass_enum.I.ToString(), StringComparison.CurrentCultureIgnoreCase):
                    {
                        odUniqueId.ObjectClass = ObjectClass_enum.I;
                        break;
                    }

                case var className when string.Equals(className, ObjectClass_enum.IR.ToString(), StringComparison.CurrentCultureIgnoreCase):
                    {
                        odUniqueId.ObjectClass = ObjectClass_enum.IR;
                        break;
                    }

                case var className when string.Equals(className, ObjectClass_enum.DS.ToString(), StringComparison.CurrentCultureIgnoreCase):
                    {
                        odUniqueId.ObjectClass = ObjectClass_enum.DS;
                        break;
                    }

                case var className when string.Equals(className, ObjectClass_enum.Nativ.ToString(), StringComparison.CurrentCultureIgnoreCase):
                    {
                        odUniqueId.ObjectClass = ObjectClass_enum.Nativ;
                        break;
                    }

                default:
                    {
                        odUniqueId.ObjectClass = ObjectClass_enum.unknown;
                        break;
                    }
            }

            return odUniqueId;
        }


        /// <summary>
        /// Reads CLIName without a null check, so CLIName must be set before this is used.
        /// </summary>
        [XmlIgnore]
        public bool CLINameIsIROnly
        {
            get
            {
                return string.IsNullOrEmpty(CLIName.ObjectId);
            }
        }

        /// <summary>
        /// Joins the IR name, the split character and the enum member name master, e.g. an IR name,
        /// SplitChar and "master" in that order.
        /// </summary>
        [XmlIgnore]
        public string CLINameForMasterSearch
        {
            get
            {
                return CLIName.IrNameCLI + CLIName.SplitChar + NameMapping.UgDataSetTypeNamesCLI_Enum.master;
            }
        }

        /// <summary>
        /// ObjectPuid is not part of this text, so two keys that differ only in puid print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2}", FromSiteID, CLIName, ObjectClass);
        }


        /// <summary>
        /// Strings and CLIName go through the static object.Equals, which treats two nulls as equal
        /// and otherwise calls the instance Equals.
        /// </summary>
        public bool Equals(ObjectDataUniqueIdentifier_cls ObjectDataUniqueIdentifier_p)
        {
            // 1st try: check pointer equality
            // 2nd try: check object values

            if (ReferenceEquals(null, ObjectDataUniqueIdentifier_p)) return false;
            if (ReferenceEquals(this, ObjectDataUniqueIdentifier_p)) return true;

            return Equals(ObjectDataUniqueIdentifier_p.FromSiteID, FromSiteID) && 
                    Equals(ObjectDataUniqueIdentifier_p.CLIName, CLIName) && 
                    Equals(ObjectDataUniqueIdentifier_p.ObjectPuid, ObjectPuid) && 
                    ObjectDataUniqueIdentifier_p.ObjectClass.Equals(ObjectClass);
        }

        public override bool Equals(object obj)
        {
            // 1st try: check pointer equality
            // 2nd try: check object type
            // 3rd try: check object values

            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so an instance of a derived type never equals this one.
            if (!Equals(obj.GetType(), typeof(ObjectDataUniqueIdentifier_cls))) return false;

            return Equals((ObjectDataUniqueIdentifier_cls)obj);
        }

        /// <summary>
        /// Mixes the same four members that Equals compares, so equal keys give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            long hashCode = 0L;

            AddHashCode(FromSiteID, ref hashCode);
            AddHashCode(CLIName, ref hashCode);
            AddHashCode(ObjectPuid, ref hashCode);
            AddHashCode(ObjectClass, ref hashCode);

            // The running value is kept within 32 bits by AddHashCode; clearing the top bit makes
            // the result non-negative.
            return (int)(hashCode & 0x7FFFFFFF);
        }

        /// <summary>
        /// Null members are skipped and leave the running value unchanged. Step example: with the
        /// running value at 0 and a member hash of 5, the new value is (0*397 ^ 5) masked, which is
        /// 5; the next step starts from 5*397.
        /// </summary>
        static void AddHashCode(object ofObject, ref long toHashCode)
        {
            if (ofObject != null)
                toHashCode = ((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xffffffffL;
        }

        /// <summary>
        /// Chosen for ObjectClass, because for an enum argument the generic overload needs no
        /// boxing and wins overload resolution.
        /// </summary>
        static void AddHashCode<T>(T ofObject, ref long toHashCode) where T : struct
        {
            toHashCode = ((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xffffffffL;
        }


    }
}
