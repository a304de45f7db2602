using Infragistics.Documents.Core;
using System;
using System.Diagnostics;
using System.Linq;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a style found in the Styles collection of a <see cref="T:Workbook"/>.
    /// </summary>
    public abstract class WorkbookStyle
    {
        #region Constants

        internal const int MaxNameLength = 255;

        private const int CellFormatValueChangedID = 0;
        private const int NextID = 1;

        #endregion //Constants

        #region Static

        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        private static ChangeInfo
            CreateChangeInfo<TValue>(string name, Func<StyleChangeContext, TValue> getter, Action<StyleChangeContext, TValue> setter, Action<StyleChangeContext, TValue> setterCore = null, bool isUndoable = false, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            return new ChangeInfo<StyleChangeContext, TValue>(name, ExcelChangeAction.WorkbookStyleCellFormat,
                getter, setter, setterCore: setterCore, isUndoable: isUndoable, permissionsRequired: permissionsRequired, isTransactional: isTransactional);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            // One slot per change ID, so the size is NextID. A new change needs its own constant
            // below NextID, and NextID must grow with it.
            var result = new ChangeInfo[NextID - 0];

            // The getter reads the style back from the context Source. The setter is null, so this
            // entry is used only to report changes.
            ChangeInfo.PopulateArray(result, CellFormatValueChangedID, CreateChangeInfo("CellFormatValueChanged", d => d.Source as WorkbookStyle, null, null));

            return result;
        }

        #endregion //Static

        #region Member Variables

        private bool _isHidden;
        private int _referenceCount;
        private WorksheetCellFormatData _styleFormat;
        private Workbook _workbook;

        #endregion Member Variables

        /// <summary>
        /// The format ends up as a WorksheetCellFormatData in one of three ways: used directly,
        /// taken from a proxy's Element, or applied with SetFormatting onto a copy of
        /// CellFormats.DefaultElement.
        /// </summary>
        internal WorkbookStyle(Workbook workbook, IWorksheetCellFormat styleFormat)
        {
            _workbook = workbook;
            WorksheetCellFormatData styleFormatEle = styleFormat as WorksheetCellFormatData;

            if (null == styleFormatEle)
            {
                WorksheetCellFormatProxy styleFormatProxy = styleFormat as WorksheetCellFormatProxy;

                if (null != styleFormatProxy)
                    styleFormatEle = styleFormatProxy.Element;
                else
                {
                    styleFormatEle = workbook.CellFormats.DefaultElement.CloneInternal(workbook, false);
                    styleFormatEle.SetFormatting(styleFormat);
                }
            }

            // It is assumed that all the WorksheetCellFormats being used
            // as styles will come from the CellFormats collection. So, if this format is in use, then it 
            // should not be reused for a style. It can, however, be used to create a new style; thus the 
            // clone. The same applies if the incoming element belongs to a different workbook.
            if (   styleFormatEle.ReferenceCount != 0
                || this._workbook != styleFormatEle.Workbook )
                styleFormatEle = styleFormatEle.CloneInternal(workbook, false);

            this._styleFormat = styleFormatEle;
            // The element is marked as a style format before the callback is attached.
            this._styleFormat.Type = WorksheetCellFormatType.StyleFormat;

            // From here on, every value change on the style format calls OnCellFormatValueChanged.
            this._styleFormat.ValueChangeCallback = new Action<WorksheetCellFormatOptions>(this.OnCellFormatValueChanged);
        }
        /// <summary>
        /// Must be paired with OnRemovedFromCollection so the format's reference count stays
        /// balanced.
        /// </summary>
        internal void OnAddedToCollection()
        {
            this._styleFormat.IncrementReferenceCount();
        }

        /// <summary>
        /// Runs only while the style has a workbook. Border changes update row thickness state
        /// first, and then a change notification is raised for any option.
        /// </summary>
        internal virtual void OnCellFormatValueChanged(WorksheetCellFormatOptions associatedStyleOption)
        {
            Workbook workbook = this.Workbook;

            if (workbook != null )
            {
                if ((associatedStyleOption & WorksheetCellFormatOptions.ApplyBorderFormatting) != 0)
                {
                    if (this.IsNormalStyle)
                    {
                        BorderThickness defaultTopThickness = StyleFormat.TopBorderStyle.GetThickness();
                        BorderThickness defaultBottomThickness = StyleFormat.BottomBorderStyle.GetThickness();

                        bool hasThickTop, hasThickBottom;

                        // Thick on either edge sets both flags. Medium on either edge sets only
                        // bottom. For example, Medium top with Thin bottom gives hasThickTop false
                        // and hasThickBottom true.
                        if (defaultTopThickness == BorderThickness.Thick || defaultBottomThickness == BorderThickness.Thick)
                        {
                            hasThickBottom = hasThickTop = true;
                        }
                        else if (defaultTopThickness == BorderThickness.Medium || defaultBottomThickness == BorderThickness.Medium)
                        {
                            hasThickTop = false;
                            hasThickBottom = true;
                        }
                        else
                        {
                            hasThickBottom = hasThickTop = false;
                        }

                        foreach (Worksheet worksheet in workbook.Worksheets)
                        {
                            worksheet.DefaultRowHasThickTop = hasThickTop;
                            worksheet.DefaultRowHasThickBottom = hasThickBottom;
                        }
                    }

                    // Runs for any style whose border option changed, not only Normal. It runs
                    // after the default flags are set and visits every row of every worksheet.
                    foreach (Worksheet worksheet in workbook.Worksheets)
                    {
                        foreach (WorksheetRow row in worksheet.Rows)
                        {
                            row.DirtyThicknesses(false, true);
                        }
                    }
                }

                // Raised for every option change, including those that have nothing to do with
                // borders.
                ChangeInfo cellFormatValueChanged = _ChangeInfos[CellFormatValueChangedID];
                cellFormatValueChanged.OnChangeProcessed(new StyleChangeContext(this), this, this);
            }
        }
        /// <summary>
        /// Child format attachments are counted so the base ShouldSaveIn2003 and ShouldSaveIn2007
        /// know whether the style is referenced. Must be paired with OnChildFormatDetached.
        /// </summary>
        internal void OnChildFormatAttached()
        {
            this._referenceCount++;
        }
        internal void OnChildFormatDetached()
        {
            this._referenceCount--;
        }
        internal void OnRemovedFromCollection()
        {
            this._styleFormat.DecrementReferenceCount();
        }

        #region Properties

        /// <summary>
        /// Indicates whether the Workbook display name of this style should be the localized version of the style name. 
        /// </summary>
        public abstract bool IsBuiltIn { get; }

        /// <summary>
        /// Returns or sets the name of the style. This property must be set before the style has been added to the 
        /// Styles collection in the parent <see cref="T:Workbook"/>.
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// Returns an <see cref="IWorksheetCellFormat"/> representing the format properties of the style.
        /// </summary>
        public IWorksheetCellFormat StyleFormat
        {
            get
            {
                return this.StyleFormatInternal;
            }
        }

        internal abstract StyleCategory Category { get; }
        internal virtual bool IsAutomatic { get { return false; } }
        internal bool IsHidden { get { return this._isHidden; } set { this._isHidden = value; } }
        /// <summary>
        /// A base style is saved only while at least one child format is attached.
        /// </summary>
        internal virtual bool ShouldSaveIn2003 { get { return this._referenceCount > 0; } }
        internal virtual bool ShouldSaveIn2007 { get { return this._referenceCount > 0; } }        
        internal WorksheetCellFormatData StyleFormatInternal
        {
            get
            {
                return this._styleFormat;
            }
        }
        internal Workbook Workbook
        {
            get
            {
                return this._workbook;
            }
        } 

        #endregion
        
        #region StyleChangeContext structure

        /// <summary>
        /// The context handed to change notifications. Sheet is always null because a style belongs
        /// to the workbook, not to a sheet.
        /// </summary>
        private struct StyleChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
        {
            #region Member Variables

            private readonly WorkbookStyle _style;

            #endregion //Member Variables

            #region Constructor

            internal StyleChangeContext(WorkbookStyle style)
            {
                this._style = style;
            }

            #endregion //Constructor

            public Workbook Workbook { get { return this._style.Workbook; } }
            public Sheet Sheet { get { return null; } }
            public object Source { get { return this._style; } }
        }

        #endregion StyleChangeContext structure

        public abstract void Reset();

        internal abstract bool IsNormalStyle { get; }
    }

    /// <summary>
    /// Represents a style created by a developer.
    /// </summary>
    /// <seealso cref="T:WorkbookStyle"/>
    /// <seealso cref="T:BuiltInWorkbookStyle"/>
    [DebuggerDisplay("User defined style: {Name,nq}")]
    internal class WorkbookUserDefinedStyle : WorkbookStyle
    {
        private string _name;

        internal WorkbookUserDefinedStyle(Workbook workbook, IWorksheetCellFormat styleFormat, string name)
            : base(workbook, styleFormat)
        {
            this._name = name;
        }

        #region Base class overrides

        internal override StyleCategory Category
        {
            get { return StyleCategory.Custom; }
        }

        /// <summary>
        /// Indicates whether the Excel display name of this style should be the localized version of the style name. 
        /// </summary>
        public override bool IsBuiltIn
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the name of the style. This property must be set before the style has been added to the 
        /// <see cref="P:Workbook.Styles"/> collection of a <see cref="T:Workbook"/>.
        /// </summary>
        public override string Name
        {
            get { return this._name; }
            set
            {
                // An exact match returns early, so no rename notification is raised.
                if (this._name == value)
                    return;

                // Validation runs only when the name differs ignoring case under the workbook
                // culture. A change of case alone skips validation but still raises the rename.
                // This setter needs a non-null Workbook.
                if (StringUtilities.StringCompare(this._name, value, this.Workbook.CultureResolved, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    this.Workbook.Styles.ValidateNewStyleName(value, "value");

                // The old name is kept so the collection can find the entry stored under it.
                string oldName = this._name;
                this._name = value;

                // notify that the style has been renamed so the styles collection can update its dictionary lookup
                this.Workbook.Styles.OnStyleRenamed(this, oldName);
            }
        }

        /// <summary>
        /// Sets the StyleFormat property to a value where <see cref="IWorksheetCellFormat.FormatOptions"/> is set to None.
        /// </summary>
        public override void Reset()
        {
            this.StyleFormatInternal.FormatOptions = WorksheetCellFormatOptions.None;
        }

        /// <summary>
        /// User-defined styles are always saved, whatever their reference count.
        /// </summary>
        internal override bool ShouldSaveIn2003 { get { return true; } }
        internal override bool ShouldSaveIn2007 { get { return true; } }

        #endregion Base class overrides

        internal override bool IsNormalStyle { get { return false; } }
    }
}
