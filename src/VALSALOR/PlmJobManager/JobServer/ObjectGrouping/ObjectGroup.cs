/*
 * Holds one group's identity, text fields and three object counts, and defines when two groups are
 * equal. The Id is fixed at construction, either a new Guid or a given one, and CopyValuesFrom
 * moves every other value except CreationTime. The text properties store trimmed values and never
 * return null, and the counts are summed into a checked total. Equality compares the Id, the texts
 * and the counts, while hashing uses only the Id, which keeps equal groups hashing alike.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer.ObjectGrouping
{
    // An object group defines a group of SAP PLM objects that are to be processed together.
    public class ObjectGroup : IEquatable<ObjectGroup>
    {
        private readonly Guid id_lp;
        private string key_lp;
        private string name_lp;
        private string description_lp;
        private int _ReferencedObjectCount_ITEM = 0;
        private int _ReferencedObjectCount_IR = 0;
        private int _ReferencedObjectCount_DS = 0;

        public ObjectGroup()
        {
            id_lp = Guid.NewGuid();
        }

        public ObjectGroup(Guid id_p)
        {
            id_lp = id_p;
        }

        #region "Properties"

        public virtual Guid Id
        {
            get { return id_lp; }
        }

        public virtual string Key
        {
            get
            {
                if (!string.IsNullOrEmpty(key_lp))
                    return key_lp;
                else
                    return string.Empty;
            }
            // Whitespace-only input is trimmed to an empty string, so the getter's null check is a
            // guard for a field that was never set.
            set { key_lp = !string.IsNullOrEmpty(value) ? value.Trim() : string.Empty; }
        }

        public virtual string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(name_lp))
                    return name_lp;
                else
                    return string.Empty;
            }
            set { name_lp = !string.IsNullOrEmpty(value) ? value.Trim() : string.Empty; }
        }

        public virtual string Description
        {
            get
            {
                if (!string.IsNullOrEmpty(description_lp))
                    return description_lp;
                else
                    return string.Empty;
            }
            set { description_lp = !string.IsNullOrEmpty(value) ? value.Trim() : string.Empty; }
        }

        /// <summary>
        /// When the group was created in the database (set when groups are loaded from it).
        /// </summary>
        public virtual DateTime CreationTime { get; set; }

        public virtual int ReferencedObjectCount
        {
            // Checked addition throws OverflowException if the three counts together pass
            // int.MaxValue.
            get { return checked(ReferencedObjectCount_ITEM + ReferencedObjectCount_IR + ReferencedObjectCount_DS); }
        }

        public virtual int ReferencedObjectCount_ITEM
        {
            get { return _ReferencedObjectCount_ITEM; }
            set { _ReferencedObjectCount_ITEM = value; }
        }

        public virtual int ReferencedObjectCount_IR
        {
            get { return _ReferencedObjectCount_IR; }
            set { _ReferencedObjectCount_IR = value; }
        }

        public virtual int ReferencedObjectCount_DS
        {
            get { return _ReferencedObjectCount_DS; }
            set { _ReferencedObjectCount_DS = value; }
        }

        #endregion

        /// <summary>
        /// Goes through the virtual setters, so a derived class that raises change events does so
        /// here too. Id and CreationTime are not copied.
        /// </summary>
        public void CopyValuesFrom(ObjectGroup objectGroup_p)
        {
            Key = objectGroup_p.Key;
            Name = objectGroup_p.Name;
            Description = objectGroup_p.Description;
            ReferencedObjectCount_ITEM = objectGroup_p.ReferencedObjectCount_ITEM;
            ReferencedObjectCount_IR = objectGroup_p.ReferencedObjectCount_IR;
            ReferencedObjectCount_DS = objectGroup_p.ReferencedObjectCount_DS;
        }

        public override string ToString()
        {
            // For example "Gr01 (" then the Guid then ")"; an empty key leaves only the Guid in
            // brackets.
            return $"{Key} ({Id})";
        }

        #region "IEquatable<ObjectGroup> Members"

        public bool Equals(ObjectGroup other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // CreationTime is left out, so groups loaded at different times can still be equal.
            return id_lp.Equals(other.id_lp) &&
                   StringsAreEqual(key_lp, other.key_lp) &&
                   StringsAreEqual(name_lp, other.name_lp) &&
                   StringsAreEqual(description_lp, other.description_lp) &&
                   ReferencedObjectCount_ITEM == other.ReferencedObjectCount_ITEM &&
                   ReferencedObjectCount_IR == other.ReferencedObjectCount_IR &&
                   ReferencedObjectCount_DS == other.ReferencedObjectCount_DS;
        }

        private bool StringsAreEqual(string string1, string string2)
        {
            // Treats null and empty as the same, matching the getters, which return empty for
            // both; other texts are compared by ordinal and case-sensitively.
            if (string.IsNullOrEmpty(string1))
                return string.IsNullOrEmpty(string2);
            else
                return string1.Equals(string2, StringComparison.Ordinal);
        }

        #endregion

        #region "System.Object Members"

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // A non-ObjectGroup becomes null through the cast, so the typed Equals returns false.
            return Equals(obj as ObjectGroup);
        }

        public override int GetHashCode()
        {
            // Only the Id is hashed; groups that are equal always share an Id, so their hashes
            // match even though unequal groups may collide.
            return id_lp.GetHashCode();
        }

        public static bool operator ==(ObjectGroup left, ObjectGroup right)
        {
            // Calls the static object.Equals, which handles null on either side before using the
            // overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(ObjectGroup left, ObjectGroup right)
        {
            return !Equals(left, right);
        }

        #endregion

    }
}
