/*
 * Holds one data-point override from a chart series. It pairs the point's index with optional
 * per-point settings: invert-if-negative, marker, 3-D bubble, explosion, shape properties, picture
 * options and extensions. A reader that knows only element ids fills it through SetProperty. Each
 * property stays null when its element is absent, so consumers can tell an explicit setting from
 * one inherited from the series.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

/// <summary>
/// CT_DPt
///<para />(Data Point)
///</summary>
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_DPt
    // Data Point
    internal class CT_DPt : ISupportSetProperty
    {
        /// <summary>
        /// Identifies which point in the series these settings override, for example idx 0 for the
        /// first point.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt idxField;

        /// <summary>
        /// Per-point counterpart of the series-level setting; null leaves the series value in
        /// force.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean invertIfNegativeField;

        /// <summary>
        /// Marker settings for this point only.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart markerField;

        private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean bubble3DField;

        /// <summary>
        /// Per-point explosion; null when the element was not present.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt explosionField;

        /// <summary>
        /// Shape properties (fill, line) for this point.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML spPrField;

        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions pictureOptionsField;

        /// <summary>
        /// Holds the inner list unwrapped from a CT_ExtensionList by SetProperty.
        /// </summary>
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> extLstField;
       
        public CT_DPt()
        {            
        }
        
        /// <summary>
        /// Data Point Index
        ///<para />(Data Point Index)
        ///</summary>
        public CT_UnsignedInt Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }
        
        /// <summary>
        /// Invert If Negative
        ///<para />(Invert If Negative)
        ///</summary>
        public CT_Boolean InvertIfNegative
        {
            get
            {
                return this.invertIfNegativeField;
            }
            set
            {
                this.invertIfNegativeField = value;
            }
        }
        
        /// <summary>
        /// Marker
        ///<para />(Marker)
        ///</summary>
        public CT_Marker_Chart Marker
        {
            get
            {
                return this.markerField;
            }
            set
            {
                this.markerField = value;
            }
        }
        
        /// <summary>
        /// Bubble 3D
        ///<para />(Bubble 3-D)
        ///</summary>
        public CT_Boolean Bubble3D
        {
            get
            {
                return this.bubble3DField;
            }
            set
            {
                this.bubble3DField = value;
            }
        }
        
        /// <summary>
        /// Explosion
        ///<para />(Explosion)
        ///</summary>
        public CT_UnsignedInt Explosion
        {
            get
            {
                return this.explosionField;
            }
            set
            {
                this.explosionField = value;
            }
        }

        /// <summary>
        /// SpPr
        ///<para />(Shape Properties)
        ///</summary>
        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }

        /// <summary>
        /// pictureOptions
        /// <para />(Picture Options)
        /// </summary>
        public CT_PictureOptions PictureOptions
        {
            get
            {
                return this.pictureOptionsField;
            }
            set
            {
                this.pictureOptionsField = value;
            }
        }

        /// <summary>
        /// Extension List
        ///<para />(Extension List)
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }        
        
        /// <summary>
        /// Used to set a property value on this object, (caller will not know the name of the property being set.)
        /// </summary>
        /// <param name="propId">Element/Attribute identifier</param>
        /// <param name="value">Property value</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Every case returns at once and unrecognised ids fall through to the default, which
            // does nothing. Each assignment uses "as", so a value of the wrong type clears the
            // property to null instead of throwing. A repeated element overwrites the earlier one,
            // because none of these children are kept in lists.
            switch(propId)
            {
                case ElementPropertyIds.Idx:
                // The index is replaced, not accumulated.
                this.Idx = value as CT_UnsignedInt;
                return;

                case ElementPropertyIds.InvertIfNegative:
                    this.InvertIfNegative = value as CT_Boolean;
                    return;

                case ElementPropertyIds.Marker:
                    this.Marker = value as CT_Marker_Chart;
                    return;

                case ElementPropertyIds.Bubble3D:
                    this.Bubble3D = value as CT_Boolean;
                    return;

                case ElementPropertyIds.Explosion:
                    this.Explosion = value as CT_UnsignedInt;
                    return;                

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    return; 

                case ElementPropertyIds.PictureOptions:
                    this.PictureOptions = value as CT_PictureOptions;
                    return;

                case ElementPropertyIds.ExtLst:
                    // Takes the wrapper's List. If value is not a CT_ExtensionList, ExtLst becomes
                    // null.
                    this.ExtLst = (value as CT_ExtensionList)?.List;
                    return;

                default:
                    break;
            
            }
        }

		#region Object overrides

        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            System.Type t = this.GetType();
            // Reports the runtime type name, falling back to the base implementation when the type
            // cannot be obtained.
            return t == null ? base.ToString() : t.Name;
        }
        #endregion // Object overrides
    }
}
