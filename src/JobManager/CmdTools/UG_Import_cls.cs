/*
 * Holds one item's import values as plain strings, with every field set to empty by the
 * constructor through setDefaultValues. Six text properties keep whatever value is assigned, but
 * each read passes it through CleanString, which turns non-breaking spaces into ordinary spaces,
 * strips carriage returns and line feeds, and turns null into an empty string. Callers therefore
 * get single-line text without the raw values being changed.
 */
using Microsoft.VisualBasic;
using System;

namespace JobManager.CmdTools
{
    public class UG_Import_cls
    {
        public string Mark;
        public string ItemType;
        public string ItemID;
        public string Revision;
        public string Group;
        public string Role;
        public string Owner;
        public string PTC_ManufactoringID;
        public string Filename;
        public string SourceCADFile;
        public string MaterialNumber;
        public string DIS_CA2;
        public string DIS_CA3;
        public string ref_prt;
        public string ChangeNumber;

        /// <summary>
        /// Backing stores for the six cleaned properties; they keep the text exactly as assigned,
        /// because cleaning happens on every read rather than on write.
        /// </summary>
        private string ItemNameGer_lp;
        private string ItemRevisionNameGer_lp;
        private string ItemRevisionDescriptionGer_lp;
        private string ItemName_lp;
        private string ItemRevisionName_lp;
        private string ItemRevisionDescription_lp;
        public string RawSize;
        public string Material;
        public string NxCadWeight;

        public UG_Import_cls()
        {
            // Starts every field at an empty string rather than null.
            setDefaultValues();
        }
        public string ItemNameGer
        {
            get
            {
                return CleanString(ItemNameGer_lp);
            }

            set
            {
                ItemNameGer_lp = value;
            }
        }

        public string ItemRevisionNameGer
        {
            get
            {
                return CleanString(ItemRevisionNameGer_lp);
            }

            set
            {
                ItemRevisionNameGer_lp = value;
            }
        }

        public string ItemRevisionDescriptionGer
        {
            get
            {
                return CleanString(ItemRevisionDescriptionGer_lp);
            }

            set
            {
                ItemRevisionDescriptionGer_lp = value;
            }
        }

        public string ItemName
        {
            get
            {
                return CleanString(ItemName_lp);
            }

            set
            {
                ItemName_lp = value;
            }
        }

        public string ItemRevisionName
        {
            get
            {
                return CleanString(ItemRevisionName_lp);
            }

            set
            {
                ItemRevisionName_lp = value;
            }
        }

        public string ItemRevisionDescription
        {
            get
            {
                return CleanString(ItemRevisionDescription_lp);
            }

            set
            {
                ItemRevisionDescription_lp = value;
            }
        }
        string CleanString(string value)
        {
            if (value != null)
            {
                value = value.Replace((char)160, ' ');
                value = value.Replace("\r", "").Replace("\n", "");
                // if we have missed anything
                value = value.Replace("\r", " ");
                value = value.Replace("\n", " ");
            }
            else
            {
                // Null becomes empty, so the property getters never return null.
                value = "";
            }

            return value;
        }
        /// <summary>
        /// Public, so it can also reset an existing instance; it sets all 24 values, the six
        /// cleaned properties included, to empty.
        /// </summary>
        public void setDefaultValues()
        {
            Mark = "";
            ItemType = "";
            ItemID = "";
            Revision = "";
            Group = "";
            Role = "";
            Owner = "";
            PTC_ManufactoringID = "";
            Filename = "";
            SourceCADFile = "";
            MaterialNumber = "";
            DIS_CA2 = "";
            DIS_CA3 = "";
            ref_prt = "";
            ChangeNumber = "";
            // These go through the property setters, so they fill the private backing fields.
            ItemNameGer = "";
            ItemRevisionNameGer = "";
            ItemRevisionDescriptionGer = "";
            ItemName = "";
            ItemRevisionName = "";
            ItemRevisionDescription = "";
            RawSize = "";
            Material = "";
            NxCadWeight = "";
        }

    }
}
