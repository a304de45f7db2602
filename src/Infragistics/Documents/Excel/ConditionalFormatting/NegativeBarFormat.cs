/*
 * Describes how a data bar draws negative values: a fill color and a border color. Each color is
 * paired with a type that either uses the stored color or follows the owning data bar's positive
 * bar. Public setters route every change through a shared static table of ChangeInfo entries
 * indexed by the ID constants, created undoable with the ConditionalFormat action and FormatCells
 * permission. Change notices go first to the owner's callback, then to PropertyChanged
 * subscribers. The Resolved properties turn each type-and-color pair into the color actually used,
 * and ShouldSerialize reports whether anything differs from the defaults.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Documents.Excel.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Describes the formatting of the bar when the value is negative
    /// </summary>
    public class NegativeBarFormat : IChangeInfoContext, IWorkbookProvider, ISheetProvider, INotifyPropertyChanged, IRaisePropChangeEvent
    {
		#region Constructor

        /// <summary>
        /// The owner must be non-null, since the resolved colors, Clone, and the workbook and sheet
        /// providers all read it. The starting types equal the Default constants and both colors
        /// start null, so a new instance's ShouldSerialize returns false.
        /// </summary>
        internal NegativeBarFormat(DataBarConditionalFormat dataBar, Action<string> propChangeCallback)
        {
            _owner = dataBar;
            _propChangeCallback = propChangeCallback;

            _barColorType = DataBarNegativeBarColorType.Color;
            _barBorderColorType = DataBarNegativeBarColorType.SameAsPositive;
        }

		#endregion // Constructor

		#region Constants

        /// <summary>
        /// Names given to the ChangeInfo entries built in CreateChangeInfos.
        /// </summary>
        internal const string
            BarColorPropertyName = "BarColor",
            BorderColorPropertyName = "BarBorderColor",
            BarColorTypePropertyName = "BarColorType",
            BorderColorTypePropertyName = "BarBorderColorType";

        /// <summary>
        /// Defaults that the constructor sets and that ShouldSerialize compares against.
        /// </summary>
        internal const DataBarNegativeBarColorType
            DefaultBarColorTypeValue = DataBarNegativeBarColorType.Color,
            DefaultBorderColorTypeValue = DataBarNegativeBarColorType.SameAsPositive;

        /// <summary>
        /// Slot indexes into _ChangeInfos, with NextID as the slot count. A new property needs its
        /// own ID below NextID, and NextID raised to match.
        /// </summary>
        private const int
            BarColorID = 0,
            BarColorTypeID = 1,
            BarBorderColorID = 2,
            BarBorderColorTypeID = 3,
            NextID = 4;

		#endregion // Constants

        #region Static Members

        /// <summary>
        /// Built once per type and shared by all instances; each entry's getter and setter
        /// delegates take the instance as a parameter.
        /// </summary>
        static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        /// <summary>
        /// Fallback fill color for negative bars whose type is Color but whose BarColor is null.
        /// </summary>
        static readonly WorkbookColorInfo _defaultBarColor = new WorkbookColorInfo(Utilities.ColorFromArgb(255, 0, 0));

        #endregion //Static Members

		#region Member Variables

        private DataBarConditionalFormat _owner;
        /// <summary>
        /// Supplied by the owner (Clone passes the target owner's
        /// OnNegativeBarFormatPropertyChanged) and invoked before PropertyChanged is raised.
        /// </summary>
        private Action<string> _propChangeCallback;
        private DataBarNegativeBarColorType _barBorderColorType;
        private DataBarNegativeBarColorType _barColorType;
        /// <summary>
        /// Null means no explicit color; when the matching type is Color, the Resolved property
        /// falls back to a default.
        /// </summary>
        private WorkbookColorInfo _barBorderColor;
        private WorkbookColorInfo _barColor;

		#endregion // Member Variables

		#region Properties
        #region Public Properties

			#region BarBorderColorType

		/// <summary>
        /// Determines the source of the bar border color when the value is negative.
        /// </summary>
        public DataBarNegativeBarColorType BarBorderColorType
        {
            get { return _barBorderColorType; }
            set
            {
                // An equal value skips the change entry entirely; a different value is stored by
                // UpdateField through the entry at this property's ID.
                if (value != _barBorderColorType)
                    _ChangeInfos[BarBorderColorTypeID].UpdateField(this, ref _barBorderColorType, value);
            }
        }

		#endregion //BarBorderColorType
            #region BarColorType

        /// <summary>
        /// Determines the source of the bar color when the value is negative.
        /// </summary>
        public DataBarNegativeBarColorType BarColorType
        {
            get { return _barColorType; }
            set
            {
                if (value != _barColorType)
                    _ChangeInfos[BarColorTypeID].UpdateField(this, ref _barColorType, value);
            }
        }

            #endregion //BarColorType

        #endregion //Public Proeprties

        #region Internal/Private Properties

            #region BarBorderColor

        /// <summary>
        /// Gets/sets the border color of the data bar when the value is negative.
        /// </summary>
        public WorkbookColorInfo BarBorderColor
        {
            get { return _barBorderColor; }
            set
            {
                if (value != _barBorderColor)
                    _ChangeInfos[BarBorderColorID].UpdateField(this, ref _barBorderColor, value);
            }
        }

        internal WorkbookColorInfo BarBorderColorResolved
        {
            get
            {
                WorkbookColorInfo resolved = null;

                // SameAsPositive follows the owner's resolved border color. Color uses
                // BarBorderColor, or DataBarConditionalFormat.DefaultBarBorderColor when that is
                // null. For example, type Color with no border color set yields the data bar's
                // default border, not a negative-specific one.
                switch ( this.BarBorderColorType )
                {
                    case DataBarNegativeBarColorType.SameAsPositive:
                        resolved = _owner.BarBorderColorResolved;
                        break;

                    default:
                        // Any other type value also reaches this branch; the assert flags it only
                        // in debug builds, and it is then treated like Color.
                        Debug.Assert(this.BarBorderColorType == DataBarNegativeBarColorType.Color);
                        resolved = _barBorderColor != null ? _barBorderColor : DataBarConditionalFormat.DefaultBarBorderColor;
                        break;
                }

                return resolved;
            }
        }

            #endregion //BarBorderColor

            #region BarColor

        /// <summary>
        /// Gets/sets the bar color when the value is negative.
        /// </summary>
        public WorkbookColorInfo BarColor
        {
            get { return _barColor; }
            set
            {
                if (value != _barColor)
                    _ChangeInfos[BarColorID].UpdateField(this, ref _barColor, value);
            }
        }

        internal WorkbookColorInfo BarColorResolved
        {
            get
            {
                WorkbookColorInfo resolved = null;

                // Same scheme as the border, except that a null BarColor with type Color falls
                // back to this class's own DefaultBarColor rather than a data bar default.
                switch ( this.BarColorType )
                {
                    case DataBarNegativeBarColorType.SameAsPositive:
                        resolved = _owner.BarColorResolved;
                        break;

                    default:
                        Debug.Assert(this.BarColorType == DataBarNegativeBarColorType.Color);
                        resolved = _barColor != null ? _barColor : NegativeBarFormat.DefaultBarColor;
                        break;
                }

                return resolved;
            }
        }

        internal static WorkbookColorInfo DefaultBarColor
        {
            get { return NegativeBarFormat._defaultBarColor; }
        }

            #endregion //BarColor

        #endregion //Internal/Private Properties

		#endregion // Properties

        #region Methods

            #region Internal Methods

                #region Clone

        internal NegativeBarFormat Clone(DataBarConditionalFormat targetOwner, bool keepSourceFormatting)
        {
            // The copy gets the target owner, with that owner's change handler as its callback.
            // Its fields are then written directly, bypassing the setters, so no change entries or
            // notifications run for the copy.
            NegativeBarFormat newNegativeBarFormat = new NegativeBarFormat(targetOwner, new Action<string>(targetOwner.OnNegativeBarFormatPropertyChanged));

            // With keepSourceFormatting, each color is resolved against the source owner's
            // workbook before being stored; otherwise the stored value is assigned as is,
            // including null.
            newNegativeBarFormat._barBorderColor = keepSourceFormatting
                ? Utilities.ToResolved(_barBorderColor, _owner.Workbook)
                : _barBorderColor;
            newNegativeBarFormat._barBorderColorType = _barBorderColorType;

            newNegativeBarFormat._barColor = keepSourceFormatting
                ? Utilities.ToResolved(_barColor, _owner.Workbook)
                : _barColor;
            newNegativeBarFormat._barColorType = _barColorType;

            return newNegativeBarFormat;
        }

                #endregion //Clone	
    
            #endregion //Internal Methods	

            #region Private Methods

                #region CreateChangeInfo

        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<NegativeBarFormat, TValue> getter, Action<NegativeBarFormat, TValue> setter, Action<NegativeBarFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            // All four entries rely on the optional defaults: no core setter, undoable, and
            // FormatCells permission.
            return new ChangeInfo<NegativeBarFormat, TValue>(name, ExcelChangeAction.ConditionalFormat,
                getter, setter, setterCore, isUndoable, permissionsRequired);
        }

                #endregion //CreateChangeInfo	
        
                #region CreateChangeInfos

        private static ChangeInfo[] CreateChangeInfos()
        {
            // Each entry's setter lambda goes through the public property setter, so the same
            // equality check applies whenever an entry's setter is invoked.
            ChangeInfo[] changeInfos = new ChangeInfo[NextID];

            ChangeInfo.PopulateArray(changeInfos, BarColorID,
                CreateChangeInfo<WorkbookColorInfo>(BarColorPropertyName,
                    d => d.BarColor,
                    (d, v) => d.BarColor = v));

            ChangeInfo.PopulateArray(changeInfos, BarColorTypeID,
                CreateChangeInfo<DataBarNegativeBarColorType>(BarColorTypePropertyName,
                    d => d.BarColorType,
                    (d, v) => d.BarColorType = v));

            ChangeInfo.PopulateArray(changeInfos, BarBorderColorID,
                CreateChangeInfo<WorkbookColorInfo>(BorderColorPropertyName,
                    d => d.BarBorderColor,
                    (d, v) => d.BarBorderColor = v));

            ChangeInfo.PopulateArray(changeInfos, BarBorderColorTypeID,
                CreateChangeInfo<DataBarNegativeBarColorType>(BorderColorTypePropertyName,
                    d => d.BarBorderColorType,
                    (d, v) => d.BarBorderColorType = v));

            return changeInfos;
        }

                #endregion //CreateChangeInfos	
    
                #region RaisePropertyChangedNotification

        /// <summary>
        /// Reached through IRaisePropChangeEvent.RaisePropertyChanged. The owning data bar is told
        /// before any outside PropertyChanged handlers, and either target may be absent.
        /// </summary>
        private void RaisePropertyChangedNotification(string propName)
        {
            // notify the data bar
            if (_propChangeCallback != null)
                _propChangeCallback(propName);

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

                #endregion //RaisePropertyChangedNotification	
    
                #region ShouldSerialize

        internal bool ShouldSerialize()
        {
			// Returns false only when both types are at their defaults and both colors are null.
			// For example, default types with no BarColor but a BarBorderColor set gives true, and
			// any non-default type gives true regardless of the colors.
			if (_barColorType == DefaultBarColorTypeValue)
			{
                if (_barBorderColorType == DefaultBorderColorTypeValue)
                {
                    if (_barColor == null)
                    {
                        return (_barBorderColor != null);
                    }
                }
			}

			return true;
        }

                #endregion //ShouldSerialize	

            #endregion //Private Methods	

        #endregion // Methods

		#region Interfaces

		#region INotifyPropertyChanged Members

        /// <summary>
        /// Event that occurs when a property value has changed
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "<Pending>")]
		public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IRaisePropChangeEvent Members

        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChangedNotification(property);
        }

        #endregion

		#region IChangeInfoContext Members

		object IChangeInfoContext.Source
		{
			get { return this; }
		}

		#endregion IChangeInfoContext Members

		#region IWorkbookProvider Members

		/// <summary>
		/// Both providers read from the owning data bar, so this object reports the owner's
		/// workbook and worksheet.
		/// </summary>
		Workbook IWorkbookProvider.Workbook
		{
			get { return _owner.Workbook; }
		}

		#endregion

		#region ISheetProvider Members

		Sheet ISheetProvider.Sheet
		{
			get { return _owner.Worksheet; }
		}

		#endregion
		#endregion //Interfaces
    }
}
