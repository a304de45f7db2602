/*
 * Collects item and revision attributes as strings and nullable dates, set either one at a time
 * through setters or all at once from a SolidEdgeProperties_cls. That constructor first applies
 * the same defaults as the parameterless one, then overwrites them with values read from the
 * source. It derives ItemPartNature from the file name's text before its first hyphen.
 * ItemIDWithPrefix is the only computed member: it joins ItemIDPrefix and ItemID each time it is
 * read, so a change to either shows at once.
 */
using System;
using System.Linq;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class SolidEdge_IR_Properties_cls
    {
        private string _ItemPUID;
        private string _ItemRevPUID;
        private string _ItemIDPrefix;
        private string _ItemID;
        private string _ItemID_lp;
        private string _ItemType;
        private string _ItemPartNature;
        private string _ItemVersionType;
        private string _ItemVersionSequence;
        private string _ItemObjectName;
        private string _ItemOwningUser;
        private DateTime? _ItemCreationDate;
        private string _RevOwningUser;
        private DateTime? _RevCreationDate;
        private DateTime? _RevModDate;
        private string _RevID;

        /// <summary>
        /// Strings start empty and dates start null, so an unset date is detected with HasValue,
        /// not a sentinel value; ItemType is the only field with a non-empty default.
        /// </summary>
        public SolidEdge_IR_Properties_cls()
        {
            this.ItemPUID = "";
            this.ItemRevPUID = "";
            this.ItemIDPrefix = "";
            this.ItemID = "";
            this.ItemType = "AS4BEngPart";
            this.ItemPartNature = "";
            this.ItemVersionType = "";
            this.ItemVersionSequence = "";
            this.ItemObjectName = "";
            this.ItemOwningUser = "";
            this.ItemCreationDate = null;
            this.RevOwningUser = "";
            this.RevCreationDate = null;
            this.RevModDate = null;
            this.RevID = "";
        }

        /// <summary>
        /// The source is passed by ref but only read, so the caller's reference is never replaced.
        /// Its File_NE must not be null, because Contains is called on it.
        /// </summary>
        public SolidEdge_IR_Properties_cls(ref SolidEdgeProperties_cls SolidEdgeProps_p)
        {
            this.ItemPUID = "";
            this.ItemRevPUID = "";
            this.ItemIDPrefix = "";
            this.ItemID = "";
            this.ItemType = "AS4BEngPart";
            this.ItemPartNature = "";
            this.ItemVersionType = "";
            this.ItemVersionSequence = "";
            this.ItemObjectName = "";
            this.ItemOwningUser = "";
            this.ItemCreationDate = null;
            this.RevOwningUser = "";
            this.RevCreationDate = null;
            this.RevModDate = null;
            this.RevID = "";

            // ItemIDPrefix is not taken from the source, so it stays empty here, and
            // ItemIDWithPrefix returns ItemID unchanged unless a caller sets a prefix later.
            this.ItemID = SolidEdgeProps_p.DocumentNumber;
            // With no hyphen, ItemPartNature stays empty. With one, it takes everything before the
            // first hyphen: "AB-1002.par" gives "AB", "A-B-C" gives "A", and "-x" gives an empty
            // string.
            if (SolidEdgeProps_p.File_NE.Contains("-"))
            {
                this.ItemPartNature = SolidEdgeProps_p.File_NE.Substring(0, SolidEdgeProps_p.File_NE.IndexOf('-'));
            }
            this.ItemVersionSequence = SolidEdgeProps_p.VersionSequence;
            this.ItemVersionType = SolidEdgeProps_p.VersionType;
            this.ItemObjectName = SolidEdgeProps_p.Title;
            // One owning user and one creation date feed both the item and the revision fields,
            // and the revision's modification date also starts at the creation date, so both
            // levels begin with matching values. ItemType keeps its default because the source
            // supplies none.
            this.ItemOwningUser = SolidEdgeProps_p.OwningUser;
            this.RevOwningUser = SolidEdgeProps_p.OwningUser;
            this.ItemCreationDate = SolidEdgeProps_p.CreationDate;
            this.RevCreationDate = SolidEdgeProps_p.CreationDate;
            this.RevModDate = SolidEdgeProps_p.CreationDate;
            this.RevID = SolidEdgeProps_p.RevisionID;
            this.ItemPUID = SolidEdgeProps_p.ItemPUID;
            this.ItemRevPUID = SolidEdgeProps_p.ItemRevPUID;
        }

        public string ItemPUID
        {
            get
            {
                return _ItemPUID;
            }
            set
            {
                _ItemPUID = value;
            }
        }

        public string ItemRevPUID
        {
            get
            {
                return _ItemRevPUID;
            }
            set
            {
                _ItemRevPUID = value;
            }
        }

        public string ItemIDPrefix
        {
            get
            {
                return _ItemIDPrefix;
            }
            set
            {
                _ItemIDPrefix = value;
            }
        }

        public string ItemID
        {
            get
            {
                return _ItemID;
            }
            set
            {
                _ItemID = value;
            }
        }

        /// <summary>
        /// Read-only and recomputed on each access: a null or empty prefix returns ItemID as is;
        /// otherwise the two are joined with no separator, so prefix "E" and ID "1002" give
        /// "E1002".
        /// </summary>
        public string ItemIDWithPrefix
        {
            get
            {
                if (string.IsNullOrEmpty(this.ItemIDPrefix))
                {
                    return this.ItemID;
                }
                return this.ItemIDPrefix + this.ItemID;
            }
        }

        private string ItemID_lp
        {
            get
            {
                return _ItemID_lp;
            }
            set
            {
                _ItemID_lp = value;
            }
        }

        /// <summary>
        /// ItemType starts as "AS4BEngPart" in both constructors, and this setter is the only way
        /// to change it.
        /// </summary>
        public string ItemType
        {
            get
            {
                return _ItemType;
            }
            set
            {
                _ItemType = value;
            }
        }

        public string ItemPartNature
        {
            get
            {
                return _ItemPartNature;
            }
            set
            {
                _ItemPartNature = value;
            }
        }

        public string ItemVersionType
        {
            get
            {
                return _ItemVersionType;
            }
            set
            {
                _ItemVersionType = value;
            }
        }

        public string ItemVersionSequence
        {
            get
            {
                return _ItemVersionSequence;
            }
            set
            {
                _ItemVersionSequence = value;
            }
        }

        public string ItemObjectName
        {
            get
            {
                return _ItemObjectName;
            }
            set
            {
                _ItemObjectName = value;
            }
        }

        public string ItemOwningUser
        {
            get
            {
                return _ItemOwningUser;
            }
            set
            {
                _ItemOwningUser = value;
            }
        }

        /// <summary>
        /// The three dates are nullable so that an unknown date stays distinct from any real
        /// DateTime value.
        /// </summary>
        public DateTime? ItemCreationDate
        {
            get
            {
                return _ItemCreationDate;
            }
            set
            {
                _ItemCreationDate = value;
            }
        }

        public string RevOwningUser
        {
            get
            {
                return _RevOwningUser;
            }
            set
            {
                _RevOwningUser = value;
            }
        }

        public DateTime? RevCreationDate
        {
            get
            {
                return _RevCreationDate;
            }
            set
            {
                _RevCreationDate = value;
            }
        }

        public DateTime? RevModDate
        {
            get
            {
                return _RevModDate;
            }
            set
            {
                _RevModDate = value;
            }
        }

        /// <summary>
        /// RevID is copied from the source's RevisionID and is independent of ItemVersionSequence
        /// and ItemVersionType, which come from separate source fields.
        /// </summary>
        public string RevID
        {
            get
            {
                return _RevID;
            }
            set
            {
                _RevID = value;
            }
        }
    }
}
