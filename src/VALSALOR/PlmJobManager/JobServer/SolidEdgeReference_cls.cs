/*
 * Holds one reference from a parent file to a child file, with GUIDs for the two linked records.
 * The three-argument constructor sets the parent ID and both file strings, and chooses NatureLink
 * from the child's extension. ID and ChildJMObjectTbl_ID are left for callers to set.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class SolidEdgeReference_cls
    {
        private Guid _ID;
        private Guid _ParentJMObjectTbl_ID;
        private Guid _ChildJMObjectTbl_ID;
        private string _ParentFile_DPNE;
        private string _ChildFile_DPNE;
        private SENatureLinkEnum _NatureLink;

        /// <summary>
        /// Both file strings start empty rather than null; the IDs and NatureLink keep their type
        /// defaults until assigned.
        /// </summary>
        public SolidEdgeReference_cls()
        {
            this.ParentFile_DPNE = string.Empty;
            this.ChildFile_DPNE = string.Empty;
        }

        /// <summary>
        /// ChildFile_DPNE_p must not be null, since ToLower is called on it. The parent file string
        /// is stored but plays no part in choosing NatureLink.
        /// </summary>
        public SolidEdgeReference_cls(Guid ParentJMObjectTbl_ID_p, string ParentFile_DPNE_p, string ChildFile_DPNE_p)
        {
            this.ParentFile_DPNE = string.Empty;
            this.ChildFile_DPNE = string.Empty;

            this.ParentJMObjectTbl_ID = ParentJMObjectTbl_ID_p;
            this.ParentFile_DPNE = ParentFile_DPNE_p;
            this.ChildFile_DPNE = ChildFile_DPNE_p;

            // The test ignores case because the name is lowered first: "Frame.PAR" ends in ".par"
            // and gives BOM, while "notes.txt" matches none of the four suffixes and gives LINK.
            // The non-short-circuit | runs every EndsWith, but the result is the same as with ||.
            if (ChildFile_DPNE_p.ToLower().EndsWith(".cyretix")
                | ChildFile_DPNE_p.ToLower().EndsWith(".par")
                | ChildFile_DPNE_p.ToLower().EndsWith(".psm")
                | ChildFile_DPNE_p.ToLower().EndsWith(".dft"))
            {
                this.NatureLink = SENatureLinkEnum.BOM;
            }
            else
            {
                this.NatureLink = SENatureLinkEnum.LINK;
            }
        }

        public Guid ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        public Guid ParentJMObjectTbl_ID
        {
            get
            {
                return this._ParentJMObjectTbl_ID;
            }
            set
            {
                this._ParentJMObjectTbl_ID = value;
            }
        }

        public Guid ChildJMObjectTbl_ID
        {
            get
            {
                return this._ChildJMObjectTbl_ID;
            }
            set
            {
                this._ChildJMObjectTbl_ID = value;
            }
        }

        public string ParentFile_DPNE
        {
            get
            {
                return this._ParentFile_DPNE;
            }
            set
            {
                this._ParentFile_DPNE = value;
            }
        }

        public string ChildFile_DPNE
        {
            get
            {
                return this._ChildFile_DPNE;
            }
            set
            {
                this._ChildFile_DPNE = value;
            }
        }

        public SENatureLinkEnum NatureLink
        {
            get
            {
                return this._NatureLink;
            }
            set
            {
                this._NatureLink = value;
            }
        }
    }
}
