/*
 * Holds a chart-style reference made of an unsigned index, an optional modifier list, an optional
 * style color and a color-choice group that is created on first use. The static Read and Write
 * methods work only on attribute values passed as parameters, so a caller moves them into Idx and
 * Mods itself. Child elements reach an instance through SetProperty, which stores a style color or
 * hands the id to the group.
 */
using System;
using System.Globalization;

#region Infragistics Source Cleanup (Region)
using Infragistics;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Infragistics Source Cleanup (Region)

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    internal class CT_StyleReference : ISupportSetProperty
    {
        public CT_StyleReference()
        {
        }

        #region Properties

        public CT_StyleColor StyleClr
        {
            get { return this.styleClrField; }
            set { this.styleClrField = value; }
        }

        public uint Idx
        {
            get { return this.idxField; }
            set { this.idxField = value; }
        }

        public ST_StyleReferenceModifierList Mods
        {
            get { return this.modsField; }
            set { this.modsField = value; }
        }

        #region Group
        /// <summary>
        /// Backing field for Group, filled on first read, so Group never returns null and
        /// SetProperty can query it without a null check.
        /// </summary>
        private EG_ColorChoice_DML _group;
        public EG_ColorChoice_DML Group
        {
            get
            {
                if ( this._group == null )
                {
                    this._group = new EG_ColorChoice_DML();
                }
                return this._group;
            }
        }
        #endregion

        #endregion

        #region Methods

        #region Static
        /// <summary>
        /// Both outputs start at their defaults, so a missing attribute yields idx 0 and mods null.
        /// Attribute names are compared by strict qualified name, unknown attributes are skipped,
        /// and a repeated attribute overwrites the earlier value.
        /// </summary>
        internal static void Read( XmlPartManagerBase partManager,
            out uint idx, out ST_StyleReferenceModifierList mods )
        {
            idx = default(uint);
            mods = null;
            foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
            {
                string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
                switch ( attrName )
                {
                    case "idx":
                        // With the invariant culture, a value such as "-1" or "4294967296" throws
                        // instead of falling back to 0.
                        idx = uint.Parse( attrVal.Value, CultureInfo.InvariantCulture );

                        break;

                    case "mods":
                        mods = ST_StyleReferenceModifierList.Parse( attrVal.Value );

                        break;
                }
            }
        }


        /// <summary>
        /// Opens the element under the "cs" prefix but does not close it, so the caller writes any
        /// children and the end tag. mods is written only when non-null, and it comes before idx.
        /// idx is always written, even when it is 0.
        /// </summary>
        internal static void Write( XmlPartManagerBase partManager, string elementName, ST_StyleReferenceModifierList mods, uint idx )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName, "cs" );

            string attrVal = null;
            string attrName = null;
            if ( mods != null )
            {
                attrName = "mods";
                attrVal = mods.ToXLSX();
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }

            {
                attrName = "idx";
                attrVal = idx.ToString( CultureInfo.InvariantCulture );
                partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
            }
        }
        #endregion //Static


        #region ISupportSetProperty interface implementation

        /// <summary>
        /// StyleClr is checked first. Any other id goes to the group only if the group's
        /// HasProperty accepts it, and everything else is ignored. A value of the wrong type
        /// becomes null through the as cast and clears the slot.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            if ( propId == ElementPropertyIds.StyleClr )
            {
                this.StyleClr = value as CT_StyleColor;
                return;
            }
            else if ( this.Group.HasProperty( propId ) )
            {
                this.Group.SetProperty( propId, value );
                return;
            }
        }
        #endregion //ISupportSetProperty interface implementation

        /// <summary>
        /// Returns the runtime type name, for example "CT_StyleReference"; the base call runs only
        /// if GetType yields null.
        /// </summary>
        public override string ToString()
        {
            Type thisType = this.GetType();
            if ( thisType != null )
                return thisType.Name;

            return base.ToString();
        }
        #endregion

        #region Variables
        private CT_StyleColor styleClrField;

        private uint idxField;

        private ST_StyleReferenceModifierList modsField;
        #endregion
    }
}
