/*
 * Holds the label settings for one chart data point and works out the values actually in effect
 * from the owning series' SeriesDataLabels. Each public setter hands SetProperty a numeric ID, the
 * backing field by reference, the new value and, for the sizes, a check that rejects negatives.
 * IDs 17 to 28 map to a static ChangeInfo table, built once in the static constructor, and
 * GetChangeInfo hands lower IDs to the base class. The internal Resolved properties fall back to
 * the series-level settings, found by walking Owner from DataPoint to DataPointCollection to
 * Series, whenever this label leaves a value unset.
 */
using System;
using System.ComponentModel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents labels on a data point.
	/// </summary>
	public class DataLabel : ChartLabelBase
	{
		#region Private Variables

		/// <summary>
		/// The IDs continue the numbering after the base class range and must stay contiguous,
		/// because GetChangeInfo and CreateChangeInfos subtract HeightID to index the table.
		/// </summary>
		private const int HeightID = 17;
		private const int IsDeletedID = 18;
		private const int LabelPositionID = 19;
		private const int SeparatorID = 20;
		private const int ShowBubbleSizeID = 21;
		private const int ShowCategoryNameID = 22;
		private const int ShowLegendKeyID = 23;
		private const int ShowPercentageID = 24;
		private const int ShowRangeID = 25;
		private const int ShowSeriesNameID = 26;
		private const int ShowValueID = 27;
		private const int WidthID = 28;
		/// <summary>
		/// One past the last ID declared here, so NextDataLabelID minus HeightID gives the table
		/// length of 12.
		/// </summary>
		internal const int NextDataLabelID = 29;

		/// <summary>
		/// Indexed by ID minus HeightID; for example, ShowValueID 27 maps to slot 10 and WidthID 28
		/// maps to slot 11.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;

		private double _height = 0;
		private bool _isDeleted = false;
		/// <summary>
		/// Has no initializer, so it starts as the enum's zero value.
		/// </summary>
		private DataLabelPosition _labelPosition;
		private string _separator = null;
		/// <summary>
		/// Default means no local choice; the matching Resolved property then consults the
		/// series-level labels.
		/// </summary>
		private ExcelDefaultableBoolean _showBubbleSize = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showCategoryName = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showLegendKey = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showPercentage = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showRange = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showSeriesName = ExcelDefaultableBoolean.Default;
		private ExcelDefaultableBoolean _showValue = ExcelDefaultableBoolean.Default;
		private double _width = 0;


		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Builds the shared ChangeInfo table once for all instances before any GetChangeInfo call
		/// can read it.
		/// </summary>
		static DataLabel()
		{
			_ChangeInfos = CreateChangeInfos();

		}
		/// <summary>
		/// Initializes a new instance of <see cref="DataLabel"/>.
		/// </summary>
		public DataLabel()
			: base(null)
		{
		}

		/// <summary>
		/// The owner decides what DataLabels can find; only an owner that is a DataPoint inside a
		/// series' collection lets the Resolved properties reach series-level settings.
		/// </summary>
		internal DataLabel(IChartObject owner)
			: base(owner)
		{
		}

		#endregion Constructor

		#region Base Class Overrides

		/// <summary>
		/// IDs below HeightID belong to the base class; for example, index 20 returns
		/// _ChangeInfos[3], the Separator entry.
		/// </summary>
		internal override ChangeInfo GetChangeInfo(int index)
		{
			if (index < DataLabel.HeightID)
				return base.GetChangeInfo(index);

			return _ChangeInfos[index - DataLabel.HeightID];
		}

		#endregion // Base Class Overrides

		#region Public Properties

		#region Formula
		/// <summary>
		/// This is always null and setting the value has no effect.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Formula Formula
		{
			get { return null; }
		}
		#endregion Formula

		#region Height

		/// <summary>
		/// Gets/sets the height of the data label in points.
		/// </summary>
		public virtual double Height
		{
			get { return this._height; }
			set
			{
				// Unchanged values skip SetProperty entirely; the lambda rejects negative heights
				// with ArgumentOutOfRangeException, and zero is allowed.
				if (value != this._height)
					this.SetProperty(
						HeightID, 
						ref this._height, 
						value,
						v => 
						{
							if (v < 0d)
								throw new ArgumentOutOfRangeException();
						} );
			}
		}

		#endregion // Height

		#region IsDeleted

		/// <summary>
		/// Returns <b>true</b> if the data label has been deleted; otherwise returns <b>false</b>.
		/// </summary>
		public virtual bool IsDeleted
		{
			get { return this._isDeleted; }
			// Like Height, an unchanged value never reaches SetProperty.
			set { if (value != this._isDeleted) this.SetProperty(IsDeletedID, ref this._isDeleted, value); }
		}

		#endregion // IsDeleted

		#region LabelPosition

		/// <summary>
		/// Gets/sets the position of the data label around the data point marker.
		/// </summary>
		public DataLabelPosition LabelPosition
		{
			get { return this._labelPosition; }
			set
			{
				if (value != this._labelPosition)
					this.SetProperty(LabelPositionID, ref this._labelPosition, value);
			}
		}

		#endregion // LabelPosition

		#region Position
		/// <summary>
		/// This is always <see cref="Charts.ElementPosition.Automatic"/> when setting and has no effect.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override ElementPosition Position
		{
			// The getter always reports Automatic and the setter discards its value.
			get { return ElementPosition.Automatic; ; }
			set {  }
		}
		#endregion Position

		#region Separator

		/// <summary>
		/// Gets/sets the separator used when more than one type of data is displayed in a data label. 
		/// </summary>
		public string Separator
		{
			get { return this._separator; }
			// Unlike Height and Width, there is no equality guard, so SetProperty runs even when
			// the same string is assigned again.
			set { this.SetProperty(SeparatorID, ref this._separator, value); }
		}

		#endregion // Separator

		#region ShowBubbleSize

		/// <summary>
		/// Gets/sets whether the bubble size should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowBubbleSize
		{
			get { return this._showBubbleSize; }
			set { this.SetProperty(ShowBubbleSizeID, ref this._showBubbleSize, value); }
		}
		/// <summary>
		/// True or False set here wins; Default defers to the series, and a missing series or a
		/// series value of Default or False yields false. For example, Default here with series
		/// True gives true, and Default here with series Default gives false.
		/// </summary>
		internal virtual bool ShowBubbleSizeResolved
		{
			get
			{
				if (this.ShowBubbleSize == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels seriesDataLabels = this.DataLabels;
					return seriesDataLabels != null && seriesDataLabels.ShowBubbleSize == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowBubbleSize == ExcelDefaultableBoolean.True;
			}
		}
		#endregion ShowBubbleSize

		#region ShowCategoryName

		/// <summary>
		/// Gets/sets whether the category name should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowCategoryName
		{
			get { return this._showCategoryName; }
			set { this.SetProperty(ShowCategoryNameID, ref this._showCategoryName, value); }
		}

		/// <summary>
		/// Resolves the same way as ShowBubbleSizeResolved, with a missing series counting as
		/// false.
		/// </summary>
		internal bool ShowCategoryNameResolved
		{
			get
			{
				if (this.ShowCategoryName == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels seriesDataLabels = this.DataLabels;
					return seriesDataLabels != null && seriesDataLabels.ShowCategoryName == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowCategoryName == ExcelDefaultableBoolean.True;
			}
		}
		#endregion ShowCategoryName

		#region ShowLegendKey

		/// <summary>
		/// Gets/sets whether the legend key should be displayed when displaying data labels.
		/// </summary>
		public ExcelDefaultableBoolean ShowLegendKey
		{
			get { return this._showLegendKey; }
			set { this.SetProperty(ShowLegendKeyID, ref this._showLegendKey, value); }
		}

		/// <summary>
		/// Resolves the same way, with an unset value at both levels giving false.
		/// </summary>
		internal bool ShowLegendKeyResolved
		{
			get
			{
				if (this.ShowLegendKey == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels dataLabels = this.DataLabels;
					return dataLabels != null && dataLabels.ShowLegendKey == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowLegendKey == ExcelDefaultableBoolean.True;
			}
		}
		#endregion ShowLegendKey

		#region ShowPercentage

		/// <summary>
		/// Gets/sets whether the percentage should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowPercentage
		{
			get { return this._showPercentage; }
			set { this.SetProperty(ShowPercentageID, ref this._showPercentage, value); }
		}
		/// <summary>
		/// Resolves the same way, with an unset value at both levels giving false.
		/// </summary>
		internal bool ShowPercentageResolved
		{
			get
			{
				if (this.ShowPercentage == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels dataLabels = this.DataLabels;
					return dataLabels != null && dataLabels.ShowPercentage == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowPercentage == ExcelDefaultableBoolean.True;
			}
		}
		#endregion ShowPercentage

		#region ShowSeriesName

		/// <summary>
		/// Gets/sets whether the series name should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowSeriesName
		{
			get { return this._showSeriesName; }
			set { this.SetProperty(ShowSeriesNameID, ref this._showSeriesName, value); }
		}
		/// <summary>
		/// Resolves the same way, with an unset value at both levels giving false.
		/// </summary>
		internal bool ShowSeriesNameResolved
		{
			get
			{
				if (this.ShowSeriesName == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels seriesDataLabels = this.DataLabels;
					return seriesDataLabels != null && seriesDataLabels.ShowSeriesName == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowSeriesName == ExcelDefaultableBoolean.True;
			}
		}
		#endregion ShowSeriesName

		#region ShowRange

		/// <summary>
		/// Gets/sets whether the range should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowRange
		{
			get { return this._showRange; }
			set { this.SetProperty(ShowRangeID, ref this._showRange, value); }
		}
		/// <summary>
		/// Resolves the same way, with an unset value at both levels giving false.
		/// </summary>
		internal bool ShowRangeResolved
		{
			get
			{
				if (this.ShowRange == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels seriesDataLabels = this.DataLabels;
					return seriesDataLabels != null && seriesDataLabels.ShowRange == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowRange == ExcelDefaultableBoolean.True;
			}
		}

		#endregion // ShowRange

		#region ShowValue

		/// <summary>
		/// Gets/sets whether the value should be displayed in the data label.
		/// </summary>
		public ExcelDefaultableBoolean ShowValue
		{
			get { return this._showValue; }
			set { this.SetProperty(ShowValueID, ref this._showValue, value); }
		}

		/// <summary>
		/// Differs from the other Show resolvers: when this label is Default and no series labels
		/// are found, the value is shown. For example, Default with no series gives true, and
		/// Default with series Default gives false.
		/// </summary>
		internal bool ShowValueResolved
		{
			get
			{
				if (this.ShowValue == ExcelDefaultableBoolean.Default)
				{
					SeriesDataLabels seriesDataLabels = this.DataLabels;
					return seriesDataLabels == null || seriesDataLabels.ShowValue == ExcelDefaultableBoolean.True;
				}
				else
					return this.ShowValue == ExcelDefaultableBoolean.True;
			}
		}

		#endregion // ShowValue

		#region Width

		/// <summary>
		/// Gets/sets the width of the data label in points.
		/// </summary>
		public virtual double Width
		{
			get { return this._width; }
			set
			{
				// Same guard and rule as Height: negative widths throw and zero is accepted.
				if (value != this._width)
					this.SetProperty(WidthID, ref this._width, value,
						v =>
						{
							if (v < 0d)
								throw new ArgumentOutOfRangeException();
						} );
			}
		}

		#endregion // Width

		#endregion // Public Properties

		#region Internal Properties

		#region FillResolved
		/// <summary>
		/// The label's own Fill wins; otherwise the series' resolved fill is used, and with no
		/// series a new ChartEmptyFill is returned on each call.
		/// </summary>
		internal override ChartFillBase FillResolved
		{
			get
			{
				if (this.Fill != null)
					return this.Fill;

				SeriesDataLabels seriesDataLabels = this.DataLabels;
				return seriesDataLabels != null ? seriesDataLabels.FillResolved : new ChartEmptyFill();
			}
		}
		#endregion FillResolved

		#region BorderResolved
		/// <summary>
		/// Unlike FillResolved, this takes the series Border as stored rather than a resolved
		/// value, so the result can be null when neither level sets a border.
		/// </summary>
		internal ChartBorder BorderResolved
		{
			get
			{
				if (this.Border != null)
					return this.Border;

				SeriesDataLabels seriesDataLabels = this.DataLabels;
				return seriesDataLabels != null ? seriesDataLabels.Border : null;
			}
		}
		#endregion BorderResolved

		#region DefaultFontResolved
		/// <summary>
		/// Without series labels, only this label's DefaultFont is returned; otherwise it is merged
		/// with the series font through Utilities.MergeWorkbookFont, and this label's font comes
		/// first in the array.
		/// </summary>
		internal IWorkbookFont DefaultFontResolved
		{
			get
			{
				SeriesDataLabels seriesDataLabels = this.DataLabels;
				return seriesDataLabels == null
					? this.DefaultFont
					: Utilities.MergeWorkbookFont(new IWorkbookFont[] { this.DefaultFont, seriesDataLabels.DefaultFont }, this.Workbook);
			}
		}
		#endregion DefaultFontResolved

		#region DataLabels
		internal virtual SeriesDataLabels DataLabels
		{
			get
			{
				// Each step uses a type test and null propagation, so any break in the chain from
				// DataPoint to DataPointCollection to Series yields null rather than an exception.
				DataPointCollection dataPointCollection = (this.Owner as DataPoint)?.Owner as DataPointCollection;
				Series series = dataPointCollection?.Owner as Series;

				return series?.DataLabels;
			}
		}
		#endregion DataLabels

		#endregion // Internal Properties

		#region Public Methods
		
		/// <summary>
		/// This does nothing and has no effect.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
		{
			// Forwards the arguments unchanged to the base implementation.
			base.SetFormula(formula, cellReferenceMode);
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Assigns the same value to all seven Show properties through their setters, so each
		/// change goes through SetProperty. The default of False stops every Resolved getter from
		/// deferring to the series.
		/// </summary>
		internal void InitializeAllShowProperties(ExcelDefaultableBoolean value = ExcelDefaultableBoolean.False)
		{
			this.ShowBubbleSize = value;
			this.ShowCategoryName = value;
			this.ShowLegendKey = value;
			this.ShowPercentage = value;
			this.ShowRange = value;
			this.ShowSeriesName = value;
			this.ShowValue = value;
		}

		#endregion // Internal Methods

		#region CreateChangeInfos

		/// <summary>
		/// Wraps the typed getter and setter in a ChangeInfo; unless told otherwise, entries have
		/// no setterCore, are undoable and require FormatCells permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<DataLabel, TValue> getter, Action<DataLabel, TValue> setter, Action<DataLabel, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<DataLabel, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			// Every slot is offset by HeightID, so the array covers IDs 17 through 28 exactly.
			int srcOffset = DataLabel.HeightID;
			ChangeInfo[] changeInfos = new ChangeInfo[DataLabel.NextDataLabelID - srcOffset];

			// Each entry's slot comes from its index argument, not from call order, so IsDeleted
			// may be placed before Height.
			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.IsDeletedID - srcOffset,
				CreateChangeInfo<bool>("IsDeleted", ExcelChangeAction.DataLabel, d => d.IsDeleted, (d, v) => d.IsDeleted = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.HeightID - srcOffset,
				CreateChangeInfo<double>("Height", ExcelChangeAction.DataLabel, d => d.Height, (d, v) => d.Height = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.LabelPositionID - srcOffset,
				CreateChangeInfo<DataLabelPosition>("LabelPosition", ExcelChangeAction.DataLabel, d => d.LabelPosition, (d, v) => d.LabelPosition = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.SeparatorID - srcOffset,
				CreateChangeInfo<string>("Separator", ExcelChangeAction.DataLabel, d => d.Separator, (d, v) => d.Separator = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowBubbleSizeID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowBubbleSize", ExcelChangeAction.DataLabel, d => d.ShowBubbleSize, (d, v) => d.ShowBubbleSize = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowCategoryNameID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowCategoryName", ExcelChangeAction.DataLabel, d => d.ShowCategoryName, (d, v) => d.ShowCategoryName = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowLegendKeyID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowLegendKey", ExcelChangeAction.DataLabel, d => d.ShowLegendKey, (d, v) => d.ShowLegendKey = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowPercentageID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowPercentage", ExcelChangeAction.DataLabel, d => d.ShowPercentage, (d, v) => d.ShowPercentage = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowRangeID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowRange", ExcelChangeAction.DataLabel, d => d.ShowRange, (d, v) => d.ShowRange = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowSeriesNameID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowSeriesName", ExcelChangeAction.DataLabel, d => d.ShowSeriesName, (d, v) => d.ShowSeriesName = v));

			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.ShowValueID - srcOffset,
				CreateChangeInfo<ExcelDefaultableBoolean>("ShowValue", ExcelChangeAction.DataLabel, d => d.ShowValue, (d, v) => d.ShowValue = v));

			// This last call fills slot 11, so all twelve slots from Height to Width now hold an
			// entry.
			ChangeInfo.PopulateArray(changeInfos,
				DataLabel.WidthID - srcOffset,
				CreateChangeInfo<double>("Width", ExcelChangeAction.DataLabel, d => d.Width, (d, v) => d.Width = v));

			// The returned array is stored once in _ChangeInfos by the static constructor.
			return changeInfos;
		}

		#endregion // CreateChangeInfos
	}
}
