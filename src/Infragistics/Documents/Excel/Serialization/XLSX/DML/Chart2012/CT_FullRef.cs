/*
 * Provides property holders for chart markup types: three reference types carrying a Sqref string,
 * wrappers that each hold one series of a specific chart series type, a filtered category title
 * and series title, a data label range with its cached strings, category filter exceptions, and a
 * data label field table. Every class implements ISupportSetProperty and is filled element by
 * element through SetProperty, which takes an ElementPropertyIds key and an object. Each value is
 * assigned through an as cast, so a value of the wrong type is stored as null, and an unrecognized
 * key is ignored. Every ToString override returns the runtime type name, which helps when
 * inspecting parsed trees.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

using ex = Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012
{
    /// <summary>
    /// Carries one reference string in Sqref. It is stored exactly as given, with no parsing or
    /// validation.
    /// </summary>
    internal class CT_FullRef : ISupportSetProperty
    {
        #region Members

        private string sqrefField;

        #endregion Members

        #region Properties

        public string Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }

        #endregion Properties

        #region Methods

        #region Interface Methods

        /// <summary>
        /// Only the Sqref id is honored. A non-string value stores null, and a repeated call
        /// replaces the earlier string.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Sqref)
                this.Sqref = value as System.String;
        }

        #endregion Interface Methods

        /// <summary>
        /// Reports the runtime type name. For example, new CT_FullRef().ToString() returns
        /// "CT_FullRef", and a derived class would report its own name because GetType is the
        /// runtime type.
        /// </summary>
        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #endregion Methods
    }

    /// <summary>
    /// Same shape as CT_FullRef: a single Sqref string set only through the Sqref id.
    /// </summary>
    internal class CT_LevelRef : ISupportSetProperty
    {
        #region Members

        private string sqrefField;

        #endregion Members

        #region Properties

        public string Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }

        #endregion Properties

        #region Methods

        #region Interface Methods

        /// <summary>
        /// Ignores every id except Sqref. A value that is not a string clears the field to null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Sqref)
                this.Sqref = value as System.String;
        }

        #endregion Interface Methods

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #endregion Methods
    }

    /// <summary>
    /// Same shape as CT_FullRef and CT_LevelRef. The three are kept as distinct types so each
    /// element maps to its own class.
    /// </summary>
    internal class CT_FormulaRef : ISupportSetProperty
    {
        #region Members

        private string sqrefField;

        #endregion Members

        #region Properties

        public string Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }

        #endregion Properties

        #region Methods

        #region Interface Methods

        /// <summary>
        /// Accepts only the Sqref id, and a later call overwrites the earlier value.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Sqref)
                this.Sqref = value as System.String;
        }

        #endregion Interface Methods

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #endregion Methods
    }

    /// <summary>
    /// Wraps a single axis data source in Cat.
    /// </summary>
    internal class CT_FilteredCategoryTitle : ISupportSetProperty
    {
        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource Cat
        {
            get
            {
                return this.catField;
            }
            set
            {
                catField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Cat id is handled. A value that is not a CT_AxDataSource sets Cat to null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Cat)
                this.Cat = value as Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables

        private Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource catField;

        #endregion // Member Variables


    }

    /// <summary>
    /// Wraps one area series in Ser. The sibling Filtered*Ser classes follow the same pattern, each
    /// typed to a different series class.
    /// </summary>
    internal class CT_FilteredAreaSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_AreaSer serField;

        private Excel.Serialization.XLSX.DML.Chart.CT_AreaSer _ser;


        #endregion Fields

        #region Properties

        /// <summary>
        /// Reads and writes serField. This is the field SetProperty fills.
        /// </summary>
        public Excel.Serialization.XLSX.DML.Chart.CT_AreaSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Accepts only the Ser id. A value of another series type, such as a CT_BarSer, does not
        /// match the as cast and leaves Ser null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_AreaSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one bar series in Ser, with the same single-id SetProperty as the other filtered
    /// series wrappers.
    /// </summary>
    internal class CT_FilteredBarSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_BarSer serField;

        private Excel.Serialization.XLSX.DML.Chart.CT_BarSer _ser;
        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_BarSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_BarSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_BarSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one bubble series in Ser.
    /// </summary>
    internal class CT_FilteredBubbleSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer serField;

        private Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer _ser;
        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_BubbleSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one line series in Ser.
    /// </summary>
    internal class CT_FilteredLineSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_LineSer serField;

        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_LineSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_LineSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_LineSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one pie series in Ser.
    /// </summary>
    internal class CT_FilteredPieSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_PieSer serField;

        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_PieSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_PieSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_PieSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one radar series in Ser.
    /// </summary>
    internal class CT_FilteredRadarSer : ISupportSetProperty
    {
        #region Fields
        private Excel.Serialization.XLSX.DML.Chart.CT_RadarSer serField;

        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_RadarSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_RadarSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_RadarSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one scatter series in Ser.
    /// </summary>
    internal class CT_FilteredScatterSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer serField;

        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_ScatterSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Wraps one surface series in Ser.
    /// </summary>
    internal class CT_FilteredSurfaceSer : ISupportSetProperty
    {
        #region Fields

        private Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer serField;

        #endregion Fields

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Ser id is honored, and a non-CT_SurfaceSer value stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Ser)
                this.Ser = value as Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer;
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }

    /// <summary>
    /// Pairs a string F with a CT_StrData cache in DlblRangeCache. The two are set independently,
    /// so either may be null while the other is set.
    /// </summary>
    internal class CT_SeriesDataLabelsRange : ISupportSetProperty
    {
        #region Properties

        /// <summary>
        /// Stored as the raw string, with no parsing.
        /// </summary>
        public string F
        {
            get
            {
                return this.fField;
            }
            set
            {
                this.fField = value;
            }
        }

        /// <summary>
        /// Holds the cached string data. Nothing here checks it against F.
        /// </summary>
        public Excel.Serialization.XLSX.DML.Chart.CT_StrData DlblRangeCache
        {
            get
            {
                return this.dlblRangeCacheField;
            }
            set
            {
                this.dlblRangeCacheField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Two ids are handled, DlblRangeCache and F, each assigned through an as cast. Other ids
        /// fall through without effect.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DlblRangeCache:
                    this.DlblRangeCache = value as Excel.Serialization.XLSX.DML.Chart.CT_StrData;
                    break;

                case ElementPropertyIds.F:
                    this.F = value as System.String;
                    break;
            }
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables

        private System.String fField;
        private Excel.Serialization.XLSX.DML.Chart.CT_StrData dlblRangeCacheField;


        #endregion // Member Variables
    }

    /// <summary>
    /// Collects CT_CategoryFilterException items in a list that this class never creates itself.
    /// </summary>
    internal class CT_CategoryFilterExceptions : ISupportSetProperty
    {
        #region Properties

        /// <summary>
        /// Must be assigned a list before SetProperty is called, because SetProperty appends to
        /// this list without creating it.
        /// </summary>
        public List<CT_CategoryFilterException> CategoryFilterException
        {
            get
            {
                return this.categoryFilterExceptionField;
            }
            set
            {
                this.categoryFilterExceptionField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Appends one item per call with the CategoryFilterException id, so duplicates are kept in
        /// order. A value of another type is appended as null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.CategoryFilterException)
                this.CategoryFilterException.Add(value as CT_CategoryFilterException);
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables

        /// <summary>
        /// Starts as null. Only the CategoryFilterException property setter assigns it.
        /// </summary>
        private System.Collections.Generic.List<CT_CategoryFilterException> categoryFilterExceptionField;


        #endregion // Member Variables
    }

    /// <summary>
    /// Holds the optional overrides for one filter exception: a Sqref string plus shape properties,
    /// explosion, invert-if-negative, 3D bubble, marker and data label. Each one is independently
    /// nullable.
    /// </summary>
    internal class CT_CategoryFilterException : ISupportSetProperty
    {
        #region Properties

        /// <summary>
        /// Stored as given. It is set only through the Sqref id or this setter.
        /// </summary>
        public string Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }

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

        public Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart Marker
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

        public Excel.Serialization.XLSX.DML.Chart.CT_DLbl DLbl
        {
            get
            {
                return this.dLblField;
            }
            set
            {
                this.dLblField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Handles seven ids, each assigning one property through an as cast. A mismatched type
        /// leaves that property null, a repeated id keeps the last value, and unlisted ids are
        /// ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Bubble3D:
                    this.Bubble3D = value as CT_Boolean;
                    break;

                case ElementPropertyIds.DLbl:
                    this.DLbl = value as Excel.Serialization.XLSX.DML.Chart.CT_DLbl;
                    break;

                case ElementPropertyIds.Explosion:
                    this.Explosion = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.InvertIfNegative:
                    this.InvertIfNegative = value as CT_Boolean;
                    break;

                case ElementPropertyIds.Marker:
                    this.Marker = value as Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart;
                    break;

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.Sqref:
                    this.Sqref = value as System.String;
                    break;
            }
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables


        /// <summary>
        /// All seven fields start null and are filled only through SetProperty or the matching
        /// property setters.
        /// </summary>
        private string sqrefField;
        private CT_ShapeProperties_DML spPrField;
        private CT_UnsignedInt explosionField;
        private CT_Boolean invertIfNegativeField;
        private CT_Boolean bubble3DField;
        private Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart markerField;
        private Excel.Serialization.XLSX.DML.Chart.CT_DLbl dLblField;


        #endregion // Member Variables
    }

    /// <summary>
    /// Collects CT_DataLabelFieldTableEntry items. As with CT_CategoryFilterExceptions, the list is
    /// never created here.
    /// </summary>
    internal class CT_DataLabelFieldTable : ISupportSetProperty
    {
        #region Properties

        public List<CT_DataLabelFieldTableEntry> DlblFTEntry
        {
            get
            {
                return this.dlblFTEntryField;
            }
            set
            {
                this.dlblFTEntryField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Appends to DlblFTEntry, which must already hold a list. Each call adds one entry,
        /// including a null entry when the value is not a CT_DataLabelFieldTableEntry.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.DlblFTEntry)
                this.DlblFTEntry.Add(value as CT_DataLabelFieldTableEntry);
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables

        /// <summary>
        /// Null until the DlblFTEntry setter assigns a list.
        /// </summary>
        private System.Collections.Generic.List<CT_DataLabelFieldTableEntry> dlblFTEntryField;


        #endregion // Member Variables
    }

    /// <summary>
    /// Holds one field table entry: the TxfldGUID string, the F string and a CT_StrData cache. All
    /// three are optional and independent.
    /// </summary>
    internal class CT_DataLabelFieldTableEntry : ISupportSetProperty
    {
        #region Properties

        /// <summary>
        /// Kept as the raw string, with no format check.
        /// </summary>
        public string TxfldGUID
        {
            get
            {
                return this.txfldGUIDField;
            }
            set
            {
                this.txfldGUIDField = value;
            }
        }

        public string F
        {
            get
            {
                return this.fField;
            }
            set
            {
                this.fField = value;
            }
        }

        public Excel.Serialization.XLSX.DML.Chart.CT_StrData DlblFieldTableCache
        {
            get
            {
                return this.dlblFieldTableCacheField;
            }
            set
            {
                this.dlblFieldTableCacheField = value;
            }
        }

        #endregion Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Handles three ids, assigning each through an as cast. A non-string value for F or
        /// TxfldGUID stores null, and other ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DlblFieldTableCache:
                    this.DlblFieldTableCache = value as Excel.Serialization.XLSX.DML.Chart.CT_StrData;
                    break;

                case ElementPropertyIds.F:
                    this.F = value as System.String;
                    break;

                case ElementPropertyIds.TxfldGUID:
                    this.TxfldGUID = value as System.String;
                    break;
            }
        }

        #endregion

        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #region Member Variables

        private System.String txfldGUIDField;
        private System.String fField;
        private Excel.Serialization.XLSX.DML.Chart.CT_StrData dlblFieldTableCacheField;


        #endregion // Member Variables
    }

    /// <summary>
    /// Wraps a single CT_Tx in Tx, stored in the _tx field.
    /// </summary>
    internal class CT_FilteredSeriesTitle : ISupportSetProperty
    {
        #region Member Variables

        private Excel.Serialization.XLSX.DML.Chart.CT_Tx _tx;

        #endregion // Member Variables

        #region Properties

        public Excel.Serialization.XLSX.DML.Chart.CT_Tx Tx
        {
            get
            {
                return this._tx;
            }
            set
            {
                _tx = value;
            }
        }
        #endregion
        #region ISupportSetProperty Members

        /// <summary>
        /// Only the Tx id is handled. A value of another type sets Tx to null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == ElementPropertyIds.Tx)
                this.Tx = value as Excel.Serialization.XLSX.DML.Chart.CT_Tx;
        }

        #endregion

        /// <summary>
        /// Returns "CT_FilteredSeriesTitle" for this class, as the other ToString overrides here
        /// return their own type names.
        /// </summary>
        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }
    }
}
