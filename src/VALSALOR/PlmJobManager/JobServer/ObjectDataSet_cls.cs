/*
 * Holds object data in a serializable dictionary whose add methods derive each key from the stored
 * object through ObjectDataUniqueIdentifier_cls.FromObjectData. Lookups try an exact key first
 * and, for DS identifiers flagged CLINameIsIROnly, fall back to a prefix scan over all keys. Two
 * sets are equal when they hold the same keys with equal values.
 */
using System;
using System.Linq;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectDataSet_cls : SerializableDictionary<ObjectDataUniqueIdentifier_cls, ObjectData_cls>, IEquatable<ObjectDataSet_cls>
    {

        public ObjectDataSet_cls()
        {
        }


        /// <summary>
        /// On a duplicate identifier the existing entry is kept and the new object is discarded,
        /// not merged.
        /// </summary>
        public bool AddObjectTry(ObjectData_cls objectData)
        {
            var uniqueIdentifier = ObjectDataUniqueIdentifier_cls.FromObjectData(objectData);

            if (!ContainsKey(uniqueIdentifier))
            {
                Add(uniqueIdentifier, objectData);
                return true;
            }
            return false;
        }


        public void AddOrUpdateObject(ObjectData_cls objectData)
        {
            var uniqueIdentifier = ObjectDataUniqueIdentifier_cls.FromObjectData(objectData);

            if (!ContainsKey(uniqueIdentifier))
            {
                Add(uniqueIdentifier, objectData);
            }
            else
            {
                this[uniqueIdentifier] = objectData;
            }
        }

        /// <summary>
        /// Returns true and sets objectData only when a non-null object is found; on false the
        /// caller's variable keeps its value.
        /// </summary>
        public bool ObjectDataTryGet(ObjectDataUniqueIdentifier_cls uniqueIdentifier, ref ObjectData_cls objectData)
        {
            ObjectData_cls od = null;
            if (!TryGetValue(uniqueIdentifier, out od) &&
                uniqueIdentifier.ObjectClass == ObjectClass_enum.DS &&
                uniqueIdentifier.CLINameIsIROnly == true)
            {
                // UG Master Object names are always combined with <<Revision>>-Rule, 
                // as we dont know if the object exists 
                // nor with what revision ID when we prepare them as AutoCad Drawing DataTables,
                // all Ur Master Objects get "UseIR"(Use Item Revision Or Create Item Revision) enabled.
                // As we don't know the Index/Name of the Object we simply go through all
                // paris.
                var searchFor = uniqueIdentifier.CLINameForMasterSearch;
                // Linear scan that takes the first key, in enumeration order, whose CLIName text
                // starts with CLINameForMasterSearch; if several keys share the prefix, that order
                // decides which one is returned.
                foreach (var udi in Keys)
                {
                    if (udi.CLIName.ToString().StartsWith(searchFor))
                    {
                        od = this[udi];
                        break;
                    }
                }
            }
            if (od != null)
            {
                objectData = od;
                return true;
            }
            return false;
        }

        public bool Equals(ObjectDataSet_cls other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            if (Count != other.Count) return false;

            // Equal counts plus every key of this set found in the other with an equal value means
            // both hold the same entries, so the reverse direction needs no check.
            foreach (var key in Keys)
            {
                ObjectData_cls odOther = null;
                if (other.TryGetValue(key, out odOther))
                {
                    if (!(this[key].Equals(odOther))) return false;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance of a derived class never compares
            // equal.
            if (obj.GetType() != typeof(ObjectDataSet_cls)) return false;
            return Equals((ObjectDataSet_cls)obj);
        }

        public override int GetHashCode()
        {
            long hashCode = 0;
            // Only values feed the hash, combined in enumeration order; e.g. value hashes 5 then 3
            // give (0*397)^5 = 5, then (5*397)^3 = 1985^3 = 1986.
            foreach (var key in Values)
            {
                AddHashCode(key, ref hashCode);
            }

            return (int)(hashCode & 0x7fffffff);
        }

        static private void AddHashCode(object ofObject, ref long toHashCode)
        {
            // Null values leave the running hash unchanged; the mask also clears the high bits
            // that a negative hash code sets when sign-extended into the long.
            if (ofObject != null)
            {
                // hashcode goes beyond int bounderies, so we truncate:
                toHashCode = ((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xFFFFFFFF;
            }
        }

        static private void AddHashCode<T>(T ofObject, ref long toHashCode) where T : struct
        {
            // hashcode goes beyond int bounderies, so we truncate:
            toHashCode = ((toHashCode * 397) ^ ofObject.GetHashCode()) & 0xFFFFFFFF;
        }

    }
}
