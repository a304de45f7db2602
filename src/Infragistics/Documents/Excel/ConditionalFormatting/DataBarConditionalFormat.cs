using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region DataBarConditionalFormat Class

	/// <summary>
	/// Represents a data bar conditional format.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// The <b>DataBarConditionalFormat</b> formats cells as a 'barchart' where the value of
	/// the cell is represented by a bar where the length is relative to the value compared 
	/// to the other cells in range. The minimum and maximum values in the range are, by default,
	/// the minimum and maximum values contained in the range but can be specified 
	/// explicitly using the appropriate Value objects contained within this instance.
	/// Setting the <see cref="AxisPosition"/> property will 
	/// show or hide a vertical axis within the bar.
	/// </p>
	/// </remarks>
	/// <seealso cref="ColorScaleConditionalFormat"/>
	/// <seealso cref="IconSetConditionalFormat"/>
	public sealed class DataBarConditionalFormat : ThresholdConditionBase
	{
		#region Constants

		internal const string AxisColorPropertyName = "AxisColor";
		internal const string AxisPositionPropertyName = "AxisPosition";
		internal const string BarBorderColorPropertyName = "BarBorderColor";
		internal const string BarColorPropertyName = "BarColor";
		internal const string BarFillTypePropertyName = "BarFillType";
		internal const string DirectionPropertyName = "Direction";
		internal const string MinPointPropertyName = "MinPoint";
		internal const string MaxPointPropertyName = "MaxPoint";
		internal const string NegativeBarFormatPropertyName = "NegativeBarFormat";
		internal const string FillPercentMaxPropertyName = "FillPercentMax";
		internal const string FillPercentMinPropertyName = "FillPercentMin";
		internal const string ShowValuePropertyName = "ShowValue";
		internal const string ShowBorderPropertyName = "ShowBorder";

		internal const int FillPercentMinDefaultValue = 0;
		internal const int FillPercentMaxDefaultValue = 100;

		#endregion Constants
		
		#region Private/Internal Members

		static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		static readonly WorkbookColorInfo _defaultBarColor = new WorkbookColorInfo(Utilities.ColorFromArgb(0x63, 0x8E, 0xC6));
		static readonly WorkbookColorInfo _defaultBarBorderColor = new WorkbookColorInfo(Utilities.ColorFromArgb(0, 0, 0));

		/// <summary>
		/// These IDs index _ChangeInfos. NextID sizes the array, so a new property needs an ID
		/// below it and NextID raised by one.
		/// </summary>
		const int AxisColorID = 0;
		const int AxisPositionID = 1;
		const int BarColorID = 2;
		const int BarBorderColorID = 3;
		const int BarFillTypeID = 4;
		const int DirectionID = 5;
		const int FillPercentMaxID = 6;
		const int FillPercentMinID = 7;
		const int ShowBorderID = 8;
		const int ShowValueID = 9;
		const int NextID = 10;

		WorkbookColorInfo _axisColor;
		DataBarAxisPosition _axisPosition;
		WorkbookColorInfo _barBorderColor;
		WorkbookColorInfo _barColor;
		DataBarFillType _barFillType;
		DataBarDirection _direction;
		ConditionValue _maxPoint;
		ConditionValue _minPoint;
		NegativeBarFormat _negativeBarFormat;
		int _fillPercentMax;
		int _fillPercentMin;
		bool _showValue;
		bool _showBorder;

		#endregion Private/Internal Members

		#region Constructor

		/// <summary>
		/// Used by CreateInstance. The fields keep their language defaults (fill 0 and 0, ShowValue
		/// false) until something like InitializeFrom fills them.
		/// </summary>
		DataBarConditionalFormat()
		{
		}

		internal DataBarConditionalFormat(IList<WorksheetRegion> regions)
			: base(regions, FormatConditionType.DataBar)
		{
			// Set all properties at once since some of the properties interact with each other in their setter.
			this._fillPercentMin = DataBarConditionalFormat.FillPercentMinDefaultValue;
			this._fillPercentMax = DataBarConditionalFormat.FillPercentMaxDefaultValue;
			this._showValue = true;
			this._showBorder = false;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new DataBarConditionalFormat();
		}

		#endregion CreateInstance

		#region DirtyCachedValues

		/// <summary>
		/// Resets the resolved min and max values so the next evaluation computes them again.
		/// </summary>
		internal override void DirtyCachedValues()
		{
			this.ClearCache();
		}
		#endregion DirtyCachedValues

		#region InitializeFrom

		/// <summary>
		/// The source must be a DataBarConditionalFormat. The min and max point objects are
		/// cloned with this instance as owner, so an edit to one format's points leaves the
		/// other's alone. Colours are resolved against this workbook only when the source formatting
		/// is kept.
		/// </summary>
		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			DataBarConditionalFormat sourceDataBar = source as DataBarConditionalFormat;

			this._axisColor = keepSourceFormatting ? Utilities.ToResolved( sourceDataBar._axisColor, this.Workbook ) : sourceDataBar._axisColor;
			this._axisPosition = sourceDataBar._axisPosition;
			this._barBorderColor = keepSourceFormatting ? Utilities.ToResolved( sourceDataBar._barBorderColor, this.Workbook ) : sourceDataBar._barBorderColor;
			this._barColor = keepSourceFormatting ? Utilities.ToResolved( sourceDataBar._barColor, this.Workbook ) : sourceDataBar._barColor;
			this._barFillType = sourceDataBar._barFillType;
			this._direction = sourceDataBar._direction;
			this._fillPercentMax = sourceDataBar._fillPercentMax;
			this._fillPercentMin = sourceDataBar._fillPercentMin;
			this._maxPoint = sourceDataBar._maxPoint == null ? null : sourceDataBar._maxPoint.Clone( this, this.OnConditionValuePropertyChanged, this.ValidateValueType );
			this._minPoint = sourceDataBar._minPoint == null ? null : sourceDataBar._minPoint.Clone( this, this.OnConditionValuePropertyChanged, this.ValidateValueType );
			this._showBorder = sourceDataBar._showBorder;
			this._showValue = sourceDataBar._showValue;

			// Cloned with this instance as owner, so its change callbacks report here and not to
			// the source.
			if ( sourceDataBar._negativeBarFormat != null )
				this._negativeBarFormat = sourceDataBar._negativeBarFormat.Clone( this, keepSourceFormatting );
		}

		#endregion InitializeFrom

		#region IterateFormulas

		/// <summary>
		/// Reports only the point formulas that exist. Reading the properties here would create
		/// default points as a side effect, so the fields are used directly.
		/// </summary>
		internal override void IterateFormulas( Action<Worksheet, Formula> callback )
		{
			base.IterateFormulas( callback );

			if ( _maxPoint != null && _maxPoint.Formula != null )
				callback( this.Worksheet, _maxPoint.Formula );

			if ( _minPoint != null && _minPoint.Formula != null )
				callback( this.Worksheet, _minPoint.Formula );
		}

		#endregion IterateFormulas

		#region ShiftFormulasImpl

		/// <summary>
		/// Lets each point shift its own formula when cells move. A point never read stays null and
		/// has nothing to shift.
		/// </summary>
		internal override void ShiftFormulasImpl( Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			if ( _maxPoint != null )
				( (ISupportFormulaShifts)_maxPoint ).ShiftFormulas( callback, shiftOperation, operationOverride );

			if ( _minPoint != null )
				( (ISupportFormulaShifts)_minPoint ).ShiftFormulas( callback, shiftOperation, operationOverride );

			base.ShiftFormulasImpl( callback, shiftOperation, operationOverride );
		} 
		#endregion ShiftFormulasImpl

		#endregion Base Class Overrides

		#region Public Properties

		#region AxisColor

		/// <summary>
		/// Gets/sets the color of the axis when axis is shown. This setting will be ignored if the
		/// <see cref="AxisPosition"/> is not equal to <see cref="DataBarAxisPosition.Automatic"/> 
		/// or <see cref="DataBarAxisPosition.Midpoint"/>
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// <para class="body">
		/// A color representing the color of the axis if used.
		/// </para>
		/// <para class="body">
		/// A <b>null</b> value indicates color is determimed by Excel.
		/// </para>
		/// </value>
		/// <seealso cref="AxisPosition"/>
		public WorkbookColorInfo AxisColor
		{
			get { return this._axisColor; }
			set
			{
				// Setting the same value returns early, so no change record or notification is
				// produced. The other setters follow the same rule.
				if (value == this._axisColor)
					return;

				// Goes through the shared change info, which applies the FormatCells permission
				// check and records the change as undoable.
				_ChangeInfos[AxisColorID].UpdateField(this, ref this._axisColor, value);
			}
		}

		#endregion AxisColor

		#region AxisPosition

		/// <summary>
		/// Gets/sets the axis position within the bar.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// <para class="body">
		/// One of the <see cref="DataBarAxisPosition"/> enumeration constants that specifies the axis position within the bar. 
		/// </para>
		/// <para class="body">
		/// The default is <b>Automatic.</b>
		/// </para>
		/// </value>
		public DataBarAxisPosition AxisPosition
		{
			get { return this._axisPosition; }
			set
			{
				if (value == this._axisPosition)
					return;

				_ChangeInfos[AxisPositionID].UpdateField(this, ref this._axisPosition, value);
			}
		}

		#endregion AxisPosition

		#region BarColor

		/// <summary>
		/// Gets/sets the color of the bar.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// Bar color (as <b>WorkbookColorInfo</b>), or <b>null</b> to use the default bar color.
		/// </value>
		public WorkbookColorInfo BarColor
		{
			get { return this._barColor; }
			set
			{
				if (value == this._barColor)
					return;

				_ChangeInfos[BarColorID].UpdateField(this, ref this._barColor, value);
			}
		}

		/// <summary>
		/// Falls back to the class default when no colour is set, so rendering always has a colour.
		/// </summary>
		internal WorkbookColorInfo BarColorResolved
		{
			get
			{
				if ( this._barColor != null )
					return this._barColor;

				return DataBarConditionalFormat._defaultBarColor;
			}
		}

		#endregion BarColor

		#region BarBorderColor

		/// <summary>
		/// Gets/sets the color of the bar border.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// Bar Border color (as <b>WorkbookColorInfo</b>), or <b>null</b> to use the color default of 'Black'.
		/// </value>
		/// <seealso cref="ShowBorder"/>
		public WorkbookColorInfo BarBorderColor
		{
			get { return this._barBorderColor; }
			set
			{
				if (value == this._barBorderColor)
					return;

				_ChangeInfos[BarBorderColorID].UpdateField(this, ref this._barBorderColor, value);
			}
		}

		/// <summary>
		/// Falls back to DefaultBarBorderColor when unset. It is read only when ShowBorder is true.
		/// </summary>
		internal WorkbookColorInfo BarBorderColorResolved
		{
			get
			{
				if ( this._barBorderColor != null )
					return this._barBorderColor;

				return DataBarConditionalFormat.DefaultBarBorderColor;
			}
		}

		internal static WorkbookColorInfo DefaultBarBorderColor
		{
			get { return DataBarConditionalFormat._defaultBarBorderColor; }
		}
		#endregion BarBorderColor

		#region BarFillType

		/// <summary>
		/// Gets/sets the type of fill to use when rendering the cell bar.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// The type of fill to use with the Cell bar.
		/// </value>
		public DataBarFillType BarFillType
		{
			get { return this._barFillType; }
			set
			{
				if (value == this._barFillType)
					return;

				_ChangeInfos[BarFillTypeID].UpdateField(this, ref this._barFillType, value);
			}
		}

		#endregion BarFillType

		#region Direction

		/// <summary>
		/// Gets/sets the direction of the bar, whether left-to-right or right-to-left.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		/// <value>
		/// If the value is left-to-right then the data bar should start at the left of the cell and 
		/// grow to the right, whereas, if the value is right-to-left, then the data bar should start at the right of the 
		/// cell and grow to the left.
		/// </value>
		public DataBarDirection Direction
		{
			get { return this._direction; }
			set
			{
				if (value == this._direction)
					return;

				_ChangeInfos[DirectionID].UpdateField(this, ref this._direction, value);
			}
		}

		#endregion Direction

		#region MaxPoint

		/// <summary>
		/// Gets an object representing the maximum point in the range.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// <b>Note: </b>If value of the ValueType is unset, it is implicitly set to 
		/// 'AutomaticMaximum'.
		/// </p>
		/// </remarks>
		/// <exception cref="ArgumentException">Cannot set the given type as the Condition's value type.</exception>
		/// <value>ConditionValue object</value>
		public ConditionValue MaxPoint
		{
			get
			{
				if (this._maxPoint == null)
				{
					// Created on first read, so merely reading MaxPoint creates a point and later
					// serialization sees it.
					this._maxPoint = new ConditionValue( this, this.OnConditionValuePropertyChanged, this.ValidateValueType );
					this._maxPoint.InitializeValue( FormatConditionValueType.AutomaticMaximum );
				}

				return this._maxPoint;
			}
		}

		#endregion MaxPoint

		#region MinPoint

		/// <summary>
		/// Gets an object representing the minimum point in the range.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// <b>Note: </b>If value of the ValueType is unset, it is implicitly set to 
		/// 'AutomaticMinimum'.
		/// </p>
		/// </remarks>
		/// <exception cref="ArgumentException">Cannot set the given type as the Condition's value type.</exception>
		/// <value>ConditionValue object</value>
		public ConditionValue MinPoint
		{
			get
			{
				if (this._minPoint == null)
				{
					// Created on first read with an automatic-minimum type. Reading it makes
					// _minPoint non-null, which SerializeAsX14 then checks.
					this._minPoint = new ConditionValue( this, this.OnConditionValuePropertyChanged, this.ValidateValueType );
					this._minPoint.InitializeValue( FormatConditionValueType.AutomaticMinimum );
				}

				return this._minPoint;
			}
		}

		#endregion MinPoint

		#region NegativeBarFormat

		/// <summary>
		/// Gets settings used to indicate the negative border and fill colors to display in data bars.
		/// </summary>
		public NegativeBarFormat NegativeBarFormat
		{
			get
			{
				// Created on first read. An untouched format keeps it null, and InitializeFrom
				// then skips the clone.
				if (this._negativeBarFormat == null)
					this._negativeBarFormat = new NegativeBarFormat(this, this.OnNegativeBarFormatPropertyChanged);

				return this._negativeBarFormat;
			}
		}

		#endregion NegativeBarFormat

		#region FillPercentMax

		/// <summary>
		/// Gets/sets the maximum percentage of the cell that the bar fill can use. 
		/// </summary>
		/// <value>
		/// Maximum fill percentage for the bar. The default value is 100%.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The value is outside the valid percentage range.
		/// </exception>
		public int FillPercentMax
		{
			get { return this._fillPercentMax; }
			set
			{
				if (value == this._fillPercentMax)
					return;

				// Checked only when the value differs. Each percentage is validated alone; min may
				// exceed max, and evaluation swaps them.
				ValidatePercentValue(value, FillPercentMaxPropertyName);

				_ChangeInfos[FillPercentMaxID].UpdateField(this, ref this._fillPercentMax, value);
			}
		}

		#endregion FillPercentMax

		#region FillPercentMin

		/// <summary>
		/// Gets/sets the minimum percentage of the cell that the fill for the bar can use.
		/// </summary>
		/// <value>
		/// Minimum fill percentage for the bar. The default value is 0%.
		/// </value>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The value is outside the valid percentage range.
		/// </exception>
		public int FillPercentMin
		{
			get { return this._fillPercentMin; }
			set
			{
				if (value == this._fillPercentMin)
					return;

				ValidatePercentValue(value, FillPercentMinPropertyName);

				_ChangeInfos[FillPercentMinID].UpdateField(this, ref this._fillPercentMin, value);
			}
		}

		#endregion FillPercentMin

		#region ShowBorder

		/// <summary>
		/// Gets/sets whether to show a border on the bar. The default value is <b>false.</b>
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		public bool ShowBorder
		{
			get { return this._showBorder; }
			set
			{
				if (value == this._showBorder)
					return;

				_ChangeInfos[ShowBorderID].UpdateField(this, ref this._showBorder, value);
			}
		}

		#endregion ShowBorder

		#region ShowValue

		/// <summary>
		/// Gets/sets whether the value shown when the cell is rendered with the bar. The default value is <b>true.</b>
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown when this conditional format is set on a <see cref="Worksheet"/> which
		/// resides in a <see cref="Workbook.IsProtected"/> workbook and the <see cref="Worksheet.ProtectionOptions"/> does not
		/// have <see cref="WorksheetPermissions.FormatCells"/> permissions.
		/// </exception>
		public bool ShowValue
		{
			get { return this._showValue; }
			set
			{
				if (value == this._showValue)
					return;

				_ChangeInfos[ShowValueID].UpdateField(this, ref this._showValue, value);
			}
		}

		#endregion ShowValue

		#endregion Public Properties

		#region Internal Properties

		#region HasCrossSheetReference

		internal override bool HasCrossSheetReference
		{
			get
			{
				if (base.HasCrossSheetReference)
					return true;

				// An unset point has no formula and adds no cross-sheet reference.
				Formula minPointformula = _minPoint == null ? null : this._minPoint.Formula;
				Formula maxPointformula = _maxPoint == null ? null : this._maxPoint.Formula;
				
				return ConditionBase.HasCrossSheetReferenceHelper(minPointformula, this.Worksheet) ||
					ConditionBase.HasCrossSheetReferenceHelper(maxPointformula, this.Worksheet);
			}
		}

		#endregion HasCrossSheetReference

		/// <summary>
		/// True as soon as any setting goes beyond the basic form. The basic form has no formula or
		/// cross-sheet reference, LowestValue and HighestValue points, gradient fill, no border
		/// colour, an automatic axis, and a negative format with nothing to serialize. Unset points
		/// and an uncreated negative format count as basic.
		/// </summary>
		internal bool SerializeAsX14
		{
			get
			{
				// Either formula check alone is enough to force the extended form.
				if (this.HasCrossSheetReference || this.Formula != null)
					return true;

				if (this._minPoint != null &&
					this._minPoint.ValueType != FormatConditionValueType.LowestValue)
					return true;

				if (this._maxPoint != null &&
					this._maxPoint.ValueType != FormatConditionValueType.HighestValue)
					return true;

				if (this._barFillType != DataBarFillType.Gradient)
					return true;

				if (this._barBorderColor != null)
					return true;

				if (this._axisPosition != DataBarAxisPosition.Automatic)
					return true;

				if (this._negativeBarFormat != null && this._negativeBarFormat.ShouldSerialize())
					return true;

				return false;
			}
		}

		#endregion Internal Properties

		#region Private Methods

		#region CreateChangeInfo

		/// <summary>
		/// All properties share the conditional-format change action and by default require
		/// FormatCells permission and are undoable.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<DataBarConditionalFormat, TValue> getter, Action<DataBarConditionalFormat, TValue> setter, Action<DataBarConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<DataBarConditionalFormat, TValue>( 
				name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null );
		}
		#endregion CreateChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[DataBarConditionalFormat.NextID];

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.AxisColorID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.AxisColorPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.AxisColor; },
				delegate( DataBarConditionalFormat d, WorkbookColorInfo v ) { d.AxisColor = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.AxisPositionID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.AxisPositionPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.AxisPosition; },
				delegate( DataBarConditionalFormat d, DataBarAxisPosition v ) { d.AxisPosition = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.BarColorID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.BarColorPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.BarColor; },
				delegate( DataBarConditionalFormat d, WorkbookColorInfo v ) { d.BarColor = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.BarBorderColorID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.BarBorderColorPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.BarBorderColor; },
				delegate( DataBarConditionalFormat d, WorkbookColorInfo v ) { d.BarBorderColor = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.BarFillTypeID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.BarFillTypePropertyName,
				delegate( DataBarConditionalFormat d ) { return d.BarFillType; },
				delegate( DataBarConditionalFormat d, DataBarFillType v ) { d.BarFillType = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.DirectionID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.DirectionPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.Direction; },
				delegate( DataBarConditionalFormat d, DataBarDirection v ) { d.Direction = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.FillPercentMaxID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.FillPercentMaxPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.FillPercentMax; },
				delegate( DataBarConditionalFormat d, int v ) { d.FillPercentMax = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.FillPercentMinID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.FillPercentMinPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.FillPercentMin; },
				delegate( DataBarConditionalFormat d, int v ) { d.FillPercentMin = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.ShowBorderID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.ShowBorderPropertyName,
				delegate( DataBarConditionalFormat d ) { return d.ShowBorder; },
				delegate( DataBarConditionalFormat d, bool v ) { d.ShowBorder = v; }
				) );

			ChangeInfo.PopulateArray( changeInfos, DataBarConditionalFormat.ShowValueID,
				DataBarConditionalFormat.CreateChangeInfo( DataBarConditionalFormat.ShowValuePropertyName,
				delegate( DataBarConditionalFormat d ) { return d.ShowValue; },
				delegate( DataBarConditionalFormat d, bool v ) { d.ShowValue = v; }
				) );
			return changeInfos;
		}

		#endregion CreateChangeInfos

		#region ClearCache

		internal void ClearCache()
		{
			if (this._minPoint != null)
				this._minPoint.ClearCache();

			if (this._maxPoint != null)
				this._maxPoint.ClearCache();
		}
		#endregion ClearCache

		#region OnNegativeBarFormatPropertyChanged

		internal void OnNegativeBarFormatPropertyChanged(string propertyName)
		{
			// The nested property name is prefixed, for example "NegativeBarFormat.BarColor", so
			// listeners can tell it apart from this format's own properties.
			if (this.Workbook != null && this.Workbook.IsLoading == false)
			{
				string thisPropertyName = string.Format("{0}.{1}", NegativeBarFormatPropertyName, propertyName);
				this.RaisePropertyChangedNotification(thisPropertyName);
			}
		}
		#endregion OnNegativeBarFormatPropertyChanged

		#region OnConditionValuePropertyChanged

		internal void OnConditionValuePropertyChanged( ConditionValue sender, string propertyName )
		{
			// No notifications are raised while the workbook is loading or when the format is not
			// attached to one.
			if ( this.Workbook != null && this.Workbook.IsLoading == false )
			{
				string conditionValuePropertyName = null;

				// If the sender is neither point, the prefix stays null and the name starts with a
				// bare dot.
				if ( sender == this._maxPoint )
					conditionValuePropertyName = DataBarConditionalFormat.MaxPointPropertyName;
				else if ( sender == this._minPoint )
					conditionValuePropertyName = DataBarConditionalFormat.MinPointPropertyName;

				string thisPropertyName = string.Format( "{0}.{1}", conditionValuePropertyName, propertyName );
				this.RaisePropertyChangedNotification( thisPropertyName );
			}
		} 
		#endregion OnConditionValuePropertyChanged

		#region ValidateValueType

		private void ValidateValueType(ConditionValue sender,
			double              value,
			FormatConditionValueType valueType)
		{
			// MaxPoint assigns _maxPoint before calling InitializeValue, so validation during that
			// first call already sees the sender as the max point. Every other sender is checked
			// by the min-point rules.
			bool isMaxValue = sender == this._maxPoint;

			bool invalidNonSpecificValueType = false;

			// The max point may not take a lowest or automatic-minimum type, and the min point may
			// not take a highest or automatic-maximum type. Other types, including numbers,
			// percentages and formulas, pass.
			if (isMaxValue)
			{
				if (valueType == FormatConditionValueType.LowestValue ||
					valueType == FormatConditionValueType.AutomaticMinimum)
				{
					invalidNonSpecificValueType = true;
				}
			}
			else if (valueType == FormatConditionValueType.HighestValue ||
				valueType == FormatConditionValueType.AutomaticMaximum)
			{
				invalidNonSpecificValueType = true;
			}

			if (!invalidNonSpecificValueType)
				return;

			throw new ArgumentException(Utilities.GetString("LE_InvalidValueType", new object[] { valueType }));
		}

		#endregion ValidateValueType

		#region MeetsCriteria

		/// <summary>
		/// Computes the bar geometry for one cell as fractions of the cell width. barPosition is
		/// the axis, or NaN when there is none. calculatedLength is where the bar starts and
		/// barLength is where it ends.
		/// </summary>
		internal override
			ConditionMatchResult 
			MeetsCriteria	(
			object cellValue,
			int rowIndex,
			int columnIndex,
			Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef )
		{
			if ( !this.ShouldProcessCell( cellRef ) )
				return ConditionMatchResult.NoMatch;

			// A cell whose value cannot be compared comes back as NaN and gets no bar.
			double value = ConditionBase.GetCellValueForComparision(Workbook, cellValue, cellRef);

            if (double.IsNaN(value))
				return ConditionMatchResult.NoMatch;

			// Min and max are resolved per cell, because a point may be a formula or depend on the
			// range's values. A NaN from either one means no bar is drawn.
			double minPoint = this.GetResolvedConditionValue(rowIndex, columnIndex, this.MinPoint, cellRef);
			double maxPoint = this.GetResolvedConditionValue(rowIndex, columnIndex, this.MaxPoint, cellRef);

            if (double.IsNaN(minPoint) || double.IsNaN(maxPoint))
				return ConditionMatchResult.NoMatch;

			// Each fill percentage is clamped to 0..100 before use, so out-of-range stored values
			// cannot push a bar past the cell.
			int percentMin = Math.Max(0, Math.Min(100, this.FillPercentMin));
			int percentMax = Math.Min(100, Math.Max(0, this.FillPercentMax));

			// The Min and Max Fill Percent can be in any order in the settings, but the implementation
			// needs to know which is the largest percentage no matter what order they were assigned.
			//
			if (percentMin > percentMax)
			{
				// Order doesn't really matter, simply swap them.
				int oldMin = percentMin;
				percentMin = percentMax;
				percentMax = oldMin;
			}

			// Taken before the value is clamped to the min and max points, so the negative colours
			// follow the cell's own sign even when clamping moves the value. With a positive min
			// point, a value of -3 becomes the min point but still gets the negative bar and
			// border colours.
			bool negativeValue = value < 0;

			WorkbookColorInfo barColor = negativeValue ? this.NegativeBarFormat.BarColorResolved : BarColorResolved;
			WorkbookColorInfo barBorderColor = this.ShowBorder
				? (negativeValue ? this.NegativeBarFormat.BarBorderColorResolved : this.BarBorderColorResolved)
				: null;

			// Clamps the value into [minPoint, maxPoint], so a value outside the range draws the
			// same bar as the nearer end point.
			if (value < minPoint)
				value = minPoint;
			else
			if (value > maxPoint)
				value = maxPoint;

			double barPosition;
			double calculatedLength;
			double barLength;

			// Equal end points give a zero range, so the ratio formulas below would divide by
			// zero; this branch sets fixed proportions instead.
			if (minPoint == maxPoint)
			{
				if (this.AxisPosition == DataBarAxisPosition.None ||
					this.AxisPosition == DataBarAxisPosition.Automatic && minPoint > 0)
				{
					barPosition = double.NaN;
					calculatedLength = 0;
					// The halving is integer division before the conversion to double. With
					// percentMin 10 and percentMax 90 the length is (10 + 40) / 100 = 0.5; with 10
					// and 91 it is still 0.5.
					barLength = (percentMin + (percentMax - percentMin) / 2) / (double)100;
				}
				else if (minPoint == 0)
				{
					barPosition = 0.5;
					calculatedLength = 0.5;
					// The axis sits at the centre and the bar starts there. With percentMin 20 the
					// length is 0.5 + 20 / 200 = 0.6.
					barLength = (0.5 + percentMin / (double)200);
				}
				else if (this.AxisPosition == DataBarAxisPosition.Midpoint)
				{
					barPosition = 0.5;

					if (value < 0)
					{
						calculatedLength = (100 - percentMax) / (double)200;
						barLength = barPosition;
					}
					else
					{
						calculatedLength = barPosition;
						barLength = 1 - (100 - percentMax) / (double)200;
					}
				}
				else
				{
					barPosition = percentMax / (double)100;
					calculatedLength = (percentMax - percentMin) / (double)200;
					barLength = barPosition;
				}
			}
			else
			{
				switch (this.AxisPosition)
				{
					case DataBarAxisPosition.Automatic:
						if (minPoint >= 0)
						{
							barPosition = double.NaN;
							calculatedLength = 0;
							// Scales the value into the fill band. With min 0, max 10, value 5 and
							// fill 0 to 100, the length is 0.5 * 1 + 0 = 0.5.
							barLength = ((value - minPoint) / (double)(maxPoint - minPoint)) * 
								((percentMax - percentMin) / (double)100) +
								percentMin / (double)100;
						}
						else 
						{
							// The unused end margins are split in half. percentMaxWidth is half of
							// the share above the fill maximum, and percentMinWidth is half of the
							// minimum fill.
							double percentMaxWidth = (100 - percentMax) / (double)200;
							double percentMinWidth = percentMin / (double)200;

							// The share of the usable width that lies left of zero. With min -10,
							// max 10 and fill 0 to 100, this is 10 / 20 * 1 = 0.5, so the axis
							// lands at 0.5.
							double negativeWidthProportion = -minPoint / (double)(maxPoint - minPoint) * (1 - (percentMaxWidth + percentMinWidth) * 2);

							barPosition = negativeWidthProportion + percentMaxWidth + percentMinWidth;

							if (value < 0)
							{
								// In this branch minPoint is negative and the clamped value lies
								// between minPoint and 0, so the ratio stays in [0, 1]. With min
								// -10 and value -5 the ratio is 0.5, which gives calculatedLength
								// = 0.5 - 0.25 = 0.25 for a bar running from 0.25 to the axis.
								double valueWidthProportion = -value / -minPoint;
								calculatedLength = barPosition - (valueWidthProportion * negativeWidthProportion + percentMinWidth);
								barLength = barPosition;
							}
							else
							{
								// With max 10, value 5 and the example above, totalPositiveWidth
								// is 0.5, so barLength = 0.5 + 0.5 * 0.5 = 0.75.
								double positiveWidthProportion = value / maxPoint;
								double totalPositiveWidth = maxPoint / (double)(maxPoint - minPoint) * (1 - (percentMaxWidth + percentMinWidth) * 2);

								// For a positive bar the start is the axis and barLength is the
								// far end. For a negative bar calculatedLength is the far end and
								// barLength is the axis.
								calculatedLength = barPosition;
								barLength = barPosition + (positiveWidthProportion * totalPositiveWidth + percentMinWidth);
							}
						}
						break;
					case DataBarAxisPosition.Midpoint:
						barPosition = 0.5;

						if (value < 0)
						{
							// Both sides share one scale, the larger of |minPoint| and maxPoint,
							// so equal magnitudes give equal lengths either side of the centre.
							// With min -20, max 10, value -10 and fill 0 to 100, calculatedLength
							// = 0.5 - 0.5 * 0.5 = 0.25.
							double valueWidthProportion = -value / Math.Max(Math.Abs(minPoint), maxPoint);
							calculatedLength = barPosition - 
								(valueWidthProportion * barPosition * ((percentMax - percentMin) / (double)100) +
								percentMin / (double)100 * barPosition);
							barLength = barPosition;
						}
						else
						{
							// Uses the same shared scale as the negative side, so the bars stay
							// symmetric around the 0.5 axis.
							double positiveWidthProportion = value / Math.Max(Math.Max(Math.Abs(minPoint), maxPoint), 0d);
							calculatedLength = barPosition;
							barLength = barPosition + (positiveWidthProportion * barPosition * ((percentMax - percentMin) / (double)100) +
								percentMin / (double)100 * barPosition);
						}
						break;
					default:
						barPosition = double.NaN;
						calculatedLength = 0;

						// Never true here, because equal points are handled in the branch above;
						// only the ratio path runs.
						if (minPoint == maxPoint)
							barLength = (percentMin + (percentMax - percentMin) / 2) / (double)100;
						else
							barLength = ((value - minPoint) / (double)(maxPoint - minPoint)) * ((percentMax - percentMin) / (double)100) +
								percentMin / (double)100;
						break;
				}
			}

			// The axis colour is passed on only when a branch above placed an axis; every branch
			// that leaves barPosition as NaN draws no axis, so AxisColor is dropped there even if
			// set.
			WorkbookColorInfo barAxisColor = !double.IsNaN(barPosition) ? this.AxisColor : null;

			CellDataBarInfo dataBarInfo = new CellDataBarInfo(
				barPosition,
				calculatedLength,
				barLength,
				negativeValue,
				this.ShowValue,
				this.Direction,
				this.BarFillType,
				barAxisColor,
				barColor,
				barBorderColor );

			return new ConditionMatchResult( dataBarInfo );
		}
		#endregion MeetsCriteria

		#endregion Private Methods

		#region Private/Internal Static Methods

		#region ValidatePercentValue
		/// <summary>
		/// Rejects values outside the range accepted for percentages. The message names the
		/// property that was being set.
		/// </summary>
		private static void ValidatePercentValue(double value, string propertyName)
		{
			if ( ConditionBase.IsPercentageOrPercentileValueInRange(value) )
				return;

			string msg = Utilities.GetString("LE_FillPercentInvalid", new object[] { value, propertyName });
			throw new ArgumentOutOfRangeException(msg);
		}
		#endregion ValidatePercentValue

		#region ValidatePercentRange

		private void ValidatePercentRange()
		{
			if (false == (this.FillPercentMax > this.FillPercentMin))
			{
				string msg = Utilities.GetString("LE_FillPercentRangeInvalid", new object[] { FillPercentMinPropertyName, FillPercentMaxPropertyName });
				throw new ArgumentOutOfRangeException(msg);
			}
		}

		#endregion ValidatePercentRange

		#endregion Private/Internal Static Methods
	}

	#endregion DataBarConditionalFormat Class
}
