/*
 * Holds the formatting overrides for one point of a chart series and works out the values that
 * apply to it. Each public setter stores its value locally and passes the change to SetProperty
 * along with an ID constant. That ID indexes a static ChangeInfo table whose getter and setter
 * delegates call back into the same public properties. The internal *Resolved properties return
 * the point's own value when it is set. Otherwise they fall back to the Series reached through the
 * owning DataPointCollection, and then to a fixed default. Child objects (borders, fills, data
 * label) are adopted through VerifyOwner and Initialize, and the formula and shift operations are
 * forwarded only to the data label.
 */
using System;
using Infragistics;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Charts
{
  /// <summary>
  /// Represents a Chart DataPoint
  /// </summary>
  /// <remarks>
  /// <p class="body">
  /// A <b>DataPoint</b> object represents one data point in a data series in a chart sheet.
  /// </p>
  /// </remarks>
  public class DataPoint : ChartObject
  {
    /// <summary>
    /// Each ID is both the value passed to SetProperty and the slot in _ChangeInfos that
    /// CreateChangeInfos fills for that property. For example, ExplosionID 5 must match slot 5,
    /// "Explosion", or GetChangeInfo would hand back another property's entry.
    /// </summary>
    private const int ApplyPicToEndID = 0;
    private const int ApplyPicToFrontID = 1;
    private const int ApplyPicToSidesID = 2;
    private const int BorderID = 3;
    private const int DataLabelID = 4;
    private const int ExplosionID = 5;
    private const int FillID = 6;
    private const int InvertIfNegativeID = 7;
    private const int MarkerBorderID = 8;
    private const int MarkerFillID = 9;
    private const int MarkerSizeID = 10;
    private const int MarkerStyleID = 11;
    private const int SetAsTotalID = 12;
    /// <summary>
    /// Equals the number of IDs above (0 through 12), which is also the length of the array
    /// CreateChangeInfos allocates.
    /// </summary>
    private const int NextID = 13;
    /// <summary>
    /// Built once for the type and shared by every DataPoint; GetChangeInfo reads it by ID.
    /// </summary>
    private static readonly ChangeInfo[] _ChangeInfos;
    /// <summary>
    /// ExcelDefaultableBoolean.Default here means the point sets nothing of its own, and the
    /// matching *Resolved property asks the series instead.
    /// </summary>
    private ExcelDefaultableBoolean     _applyPicToEnd;
    private ExcelDefaultableBoolean     _applyPicToFront;
    private ExcelDefaultableBoolean     _applyPicToSides;
    private ChartBorder                 _border;
    private DataLabel                   _dataLabel;
    /// <summary>
    /// A null value means no override, so ExplosionResolved falls back to the series value or 0.
    /// </summary>
    private int?                        _explosion;
    private ChartFillBase               _fill;
    private ExcelDefaultableBoolean     _invertIfNegative;
    private ChartBorder                 _markerBorder;
    private ChartFillBase               _markerFill;
    private int?                        _markerSize;
    private MarkerStyle?                _markerStyle;
    /// <summary>
    /// Unlike the other settings, this is a plain bool with no unset state and no series fallback.
    /// </summary>
    private bool                        _setAsTotal;

    /// <summary>
    /// The static constructor runs before any instance is used, so _ChangeInfos is filled before
    /// the first GetChangeInfo call.
    /// </summary>
    static DataPoint()
    {
      _ChangeInfos = CreateChangeInfos();
    }

    /// <summary>
    /// Series only resolves when the owner is a DataPointCollection; with any other owner every
    /// *Resolved property uses its fixed default.
    /// </summary>
    internal DataPoint(IChartObject owner) : base(owner)
    {
    }

    /// <summary>
    /// The index is one of the ID constants; a value of 13 or more is outside the 13-entry array
    /// and throws.
    /// </summary>
    internal override ChangeInfo GetChangeInfo(int index)
    {
      return _ChangeInfos[index];
    }

    /// <summary>
    /// Of this point's children, only the data label is checked for cell references, so a point
    /// without a label always reports false.
    /// </summary>
    internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
    {
      if (this._dataLabel != null && this._dataLabel.IsReferencingAnythingInRegionImpl(ws, region))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Formulas are reached only through the data label; with no label the callback is never
    /// invoked.
    /// </summary>
    internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
    {
      if (this._dataLabel != null)
      {
        this._dataLabel.IterateFormulasImpl(callback);
      }
    }

    /// <summary>
    /// A cell shift is passed only to the data label, the one child here that is asked about cell
    /// references.
    /// </summary>
    internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
    {
      if (this._dataLabel != null)
      {
        this._dataLabel.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
      }
    }

    /// <summary>
    /// When a worksheet is removed, the check is delegated to the data label if there is one.
    /// </summary>
    internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
    {
      if (this._dataLabel != null)
      {
        this._dataLabel.VerifyFormulasImpl(removedWorksheet);
      }
    }

    /// <summary>
    /// If true, show plot-clinging graphic (picture or texture) on the trailing edge (top or right) of the data point.
    /// </summary>
    public ExcelDefaultableBoolean ApplyPicToEnd
    {
      get
      {
        return this._applyPicToEnd;
      }
      set
      {
        // Assigning the current value is a no-op and never reaches SetProperty.
        if (value != this._applyPicToEnd)
        {
          this.SetProperty(this, ApplyPicToEndID, ref this._applyPicToEnd, value, null);
        }
      }
    }

    /// <summary>
    /// Order of resolution: the point's own true or false, then the owning series' value, then
    /// false. For example, Default on the point with a series set to true gives true.
    /// </summary>
    internal bool ApplyPicToEndResolved
    {
      get
      {
        bool? value = Utilities.ToBoolean(this._applyPicToEnd);
        if (value != null)
        {
          return value.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return false;
        }
        return series.ApplyPicToEnd;
      }
    }

    /// <summary>
    /// If true, show plot-clinging graphic (picture or texture) on the front of the data point.
    /// </summary>
    public ExcelDefaultableBoolean ApplyPicToFront
    {
      get
      {
        return this._applyPicToFront;
      }
      set
      {
        if (value != this._applyPicToFront)
        {
          this.SetProperty(this, ApplyPicToFrontID, ref this._applyPicToFront, value, null);
        }
      }
    }

    /// <summary>
    /// Same fallback as ApplyPicToEndResolved, using the series' ApplyPicToFront.
    /// </summary>
    internal bool ApplyPicToFrontResolved
    {
      get
      {
        bool? value = Utilities.ToBoolean(this._applyPicToFront);
        if (value != null)
        {
          return value.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return false;
        }
        return series.ApplyPicToFront;
      }
    }

    /// <summary>
    /// If true, show plot-clinging graphic (picture or texture) on the leading and sideways faces of the data point.
    /// </summary>
    public ExcelDefaultableBoolean ApplyPicToSides
    {
      get
      {
        return this._applyPicToSides;
      }
      set
      {
        if (value != this._applyPicToSides)
        {
          this.SetProperty(this, ApplyPicToSidesID, ref this._applyPicToSides, value, null);
        }
      }
    }

    /// <summary>
    /// Same fallback as ApplyPicToEndResolved, using the series' ApplyPicToSides.
    /// </summary>
    internal bool ApplyPicToSidesResolved
    {
      get
      {
        bool? value = Utilities.ToBoolean(this._applyPicToSides);
        if (value != null)
        {
          return value.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return false;
        }
        return series.ApplyPicToSides;
      }
    }

    /// <summary>
    /// Data point border.
    /// </summary>
    public ChartBorder Border
    {
      get
      {
        return this._border;
      }
      set
      {
        // Adoption order matters. The new border is checked against this point's owner and
        // initialized with this point as parent before the old one is detached with
        // Initialize(null). Only then is the field replaced. Assigning null just detaches the old
        // border.
        if (value != this._border)
        {
          if (value != null)
          {
            ChartObject.VerifyOwner(value.Owner, this.Owner);
            value.Initialize(this);
          }
          if (this._border != null)
          {
            this._border.Initialize(null);
          }
          this.SetProperty(this, BorderID, ref this._border, value, null);
        }
      }
    }

    /// <summary>
    /// Returns the point's own border, otherwise the series border, and null when the point has no
    /// series.
    /// </summary>
    internal ChartBorder BorderResolved
    {
      get
      {
        if (this._border != null)
        {
          return this._border;
        }
        Series series = this.Series;
        if (series == null)
        {
          return null;
        }
        return series.Border;
      }
    }

    /// <summary>
    /// Data point label.
    /// </summary>
    public DataLabel DataLabel
    {
      get
      {
        return this._dataLabel;
      }
      set
      {
        // Same adoption steps as Border; the label stored here is the one the formula, region and
        // shift methods delegate to.
        if (value != this._dataLabel)
        {
          if (value != null)
          {
            ChartObject.VerifyOwner(value.Owner, this.Owner);
            value.Initialize(this);
          }
          if (this._dataLabel != null)
          {
            this._dataLabel.Initialize(null);
          }
          this.SetProperty(this, DataLabelID, ref this._dataLabel, value, null);
        }
      }
    }

    /// <summary>
    /// Distance, as percentage, that this data point should be moved out from the center of the pie, if pie chart type.
    /// </summary>
    public int? Explosion
    {
      get
      {
        return this._explosion;
      }
      set
      {
        if (value != this._explosion)
        {
          // The lambda is a validator handed to SetProperty. It accepts 0 through 400 inclusive,
          // so 400 passes and 401 throws ArgumentOutOfRangeException. A null value passes, because
          // lifted comparisons with null are false.
          this.SetProperty(this, ExplosionID, ref this._explosion, value, v =>
          {
            if (v < 0 || v > 400)
            {
              throw new ArgumentOutOfRangeException("value", Utilities.GetString("LE_Series_Explosion_OutOfRange"));
            }
          });
        }
      }
    }

    /// <summary>
    /// No own value gives the series explosion; with no series the result is 0.
    /// </summary>
    internal int ExplosionResolved
    {
      get
      {
        if (this._explosion.HasValue)
        {
          return this._explosion.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return 0;
        }
        return series.Explosion;
      }
    }

    /// <summary>
    /// Data point fill. Can be null.
    /// </summary>
    public ChartFillBase Fill
    {
      get
      {
        return this._fill;
      }
      set
      {
        // Same adoption steps as Border: verify and attach the new fill, detach the old one, then
        // store.
        if (value != this._fill)
        {
          if (value != null)
          {
            ChartObject.VerifyOwner(value.Owner, this.Owner);
            value.Initialize(this);
          }
          if (this._fill != null)
          {
            this._fill.Initialize(null);
          }
          this.SetProperty(this, FillID, ref this._fill, value, null);
        }
      }
    }

    /// <summary>
    /// Uses only the series' Fill property and ignores VaryColors, unlike GetResolvedFill below.
    /// </summary>
    internal ChartFillBase FillResolved
    {
      get
      {
        if (this._fill != null)
        {
          return this._fill;
        }
        Series series = this.Series;
        if (series == null)
        {
          return null;
        }
        return series.Fill;
      }
    }

    /// <summary>
    /// True if this data point should have its fill inverted when its value is negative.
    /// </summary>
    public ExcelDefaultableBoolean InvertIfNegative
    {
      get
      {
        return this._invertIfNegative;
      }
      set
      {
        if (value != this._invertIfNegative)
        {
          this.SetProperty(this, InvertIfNegativeID, ref this._invertIfNegative, value, null);
        }
      }
    }

    /// <summary>
    /// Same fallback as ApplyPicToEndResolved, using the series' InvertIfNegative.
    /// </summary>
    internal bool InvertIfNegativeResolved
    {
      get
      {
        bool? value = Utilities.ToBoolean(this._invertIfNegative);
        if (value != null)
        {
          return value.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return false;
        }
        return series.InvertIfNegative;
      }
    }

    /// <summary>
    /// Border of the data point marker.
    /// </summary>
    public ChartBorder MarkerBorder
    {
      get
      {
        return this._markerBorder;
      }
      set
      {
        // Same adoption steps as Border, applied to the marker border.
        if (value != this._markerBorder)
        {
          if (value != null)
          {
            ChartObject.VerifyOwner(value.Owner, this.Owner);
            value.Initialize(this);
          }
          if (this._markerBorder != null)
          {
            this._markerBorder.Initialize(null);
          }
          this.SetProperty(this, MarkerBorderID, ref this._markerBorder, value, null);
        }
      }
    }

    internal ChartBorder MarkerBorderResolved
    {
      get
      {
        if (this._markerBorder != null)
        {
          return this._markerBorder;
        }
        Series series = this.Series;
        if (series == null)
        {
          return null;
        }
        return series.MarkerBorder;
      }
    }

    /// <summary>
    /// Fill of the data point marker. Can be null.
    /// </summary>
    public ChartFillBase MarkerFill
    {
      get
      {
        return this._markerFill;
      }
      set
      {
        // Same adoption steps as Border, applied to the marker fill.
        if (value != this._markerFill)
        {
          if (value != null)
          {
            ChartObject.VerifyOwner(value.Owner, this.Owner);
            value.Initialize(this);
          }
          if (this._markerFill != null)
          {
            this._markerFill.Initialize(null);
          }
          this.SetProperty(this, MarkerFillID, ref this._markerFill, value, null);
        }
      }
    }

    internal ChartFillBase MarkerFillResolved
    {
      get
      {
        if (this._markerFill != null)
        {
          return this._markerFill;
        }
        Series series = this.Series;
        if (series == null)
        {
          return null;
        }
        return series.MarkerFill;
      }
    }

    /// <summary>
    /// Point size of the data point marker.
    /// </summary>
    public int? MarkerSize
    {
      get
      {
        return this._markerSize;
      }
      set
      {
        // No range check is applied to marker size here, unlike Explosion.
        if (value != this._markerSize)
        {
          this.SetProperty(this, MarkerSizeID, ref this._markerSize, value, null);
        }
      }
    }

    /// <summary>
    /// Falls back to the series marker size, or to 5 when the point has no series.
    /// </summary>
    internal int MarkerSizeResolved
    {
      get
      {
        if (this._markerSize != null)
        {
          return this._markerSize.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return 5;
        }
        return series.MarkerSize;
      }
    }

    /// <summary>
    /// Style of the data point marker.
    /// </summary>
    public MarkerStyle? MarkerStyle
    {
      get
      {
        return this._markerStyle;
      }
      set
      {
        if (value != this._markerStyle)
        {
          this.SetProperty(this, MarkerStyleID, ref this._markerStyle, value, null);
        }
      }
    }

    /// <summary>
    /// Falls back to the series marker style, or to Automatic when the point has no series.
    /// </summary>
    internal MarkerStyle MarkerStyleResolved
    {
      get
      {
        if (this._markerStyle != null)
        {
          return this._markerStyle.Value;
        }
        Series series = this.Series;
        if (series == null)
        {
          return Infragistics.Documents.Excel.Charts.MarkerStyle.Automatic;
        }
        return series.MarkerStyle;
      }
    }

    /// <summary>
    /// If true, this data point is a total/subtotal bar.
    /// </summary>
    public bool SetAsTotal
    {
      get
      {
        return this._setAsTotal;
      }
      set
      {
        if (value != this._setAsTotal)
        {
          this.SetProperty(this, SetAsTotalID, ref this._setAsTotal, value, null);
        }
      }
    }

    /// <summary>
    /// Derived from the owner each time rather than stored, so the point follows whatever
    /// collection currently owns it.
    /// </summary>
    internal Series Series
    {
      get
      {
        DataPointCollection dataPointCollection = this.Owner as DataPointCollection;
        if (dataPointCollection == null)
        {
          return null;
        }
        return dataPointCollection.Series;
      }
    }

    /// <summary>
    /// Returns true as soon as any local override is present. The data label counts only when
    /// includeDataLabel is true. For example, a point whose only setting is a label returns false
    /// when called with false.
    /// </summary>
    internal bool ShouldSerialize(bool includeDataLabel)
    {
      ExcelDefaultableBoolean[] patterns = new ExcelDefaultableBoolean[]
      {
        this._applyPicToEnd,
        this._applyPicToFront,
        this._applyPicToSides,
        this._invertIfNegative
      };
      ExcelDefaultableBoolean[] array = patterns;
      for (int i = 0; i < array.Length; i++)
      {
        ExcelDefaultableBoolean excelDefaultableBoolean = array[i];
        // Default is the only value treated as unset; an explicit False still counts as an
        // override.
        if (excelDefaultableBoolean != ExcelDefaultableBoolean.Default)
        {
          return true;
        }
      }
      if (this._markerBorder != null || this._markerFill != null || this._markerSize != null || this._markerStyle != null)
      {
        return true;
      }
      if (this._border != null || this._fill != null)
      {
        return true;
      }
      if (this._explosion != null)
      {
        return true;
      }
      return includeDataLabel && this._dataLabel != null;
    }

    /// <summary>
    /// The point's own fill comes first. For a chart without VaryColors, the
    /// series' fill for this index is used, so all points match. Otherwise, or with no series or
    /// chart, a contrasting fill is chosen for the index so each point looks different.
    /// </summary>
    internal ChartFillBase GetResolvedFill(int index)
    {
      if (this._fill != null)
      {
        return this._fill;
      }
      Series series = this.Series;
      WorksheetChart chart = base.Chart;
      // Example: index 2, no own fill, and a chart with VaryColors off gives
      // series.GetResolvedFill(2).
      if (series != null && chart != null)
      {
        if (!chart.VaryColors)
        {
          return series.GetResolvedFill(index);
        }
      }
      return Utilities.GetContrastingFill(this, index);
    }

    /// <summary>
    /// Wraps the generic ChangeInfo so the table entries can be declared briefly. Entries default
    /// to undoable and to requiring FormatCells permission, and pass fixed values for the remaining
    /// constructor arguments.
    /// </summary>
    private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<DataPoint, TValue> getter, Action<DataPoint, TValue> setter, Action<DataPoint, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
    {
      return new ChangeInfo<DataPoint, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
    }

    private static ChangeInfo[] CreateChangeInfos()
    {
      // The length 13 matches IDs 0 through 12, and each slot index passed to PopulateArray below
      // equals the ID constant of the property it describes.
      ChangeInfo[] changeInfos = new ChangeInfo[13];
      // The setter delegates assign through the public properties, so a change applied from this
      // table goes through the same equality check, validation and child adoption as direct code.
      ChangeInfo.PopulateArray(changeInfos, 0, DataPoint.CreateChangeInfo("ApplyPicToEnd", ExcelChangeAction.FormatChart, (DataPoint d) => d.ApplyPicToEnd, delegate(DataPoint d, ExcelDefaultableBoolean v)
      {
        d.ApplyPicToEnd = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 1, DataPoint.CreateChangeInfo("ApplyPicToFront", ExcelChangeAction.FormatChart, (DataPoint d) => d.ApplyPicToFront, delegate(DataPoint d, ExcelDefaultableBoolean v)
      {
        d.ApplyPicToFront = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 2, DataPoint.CreateChangeInfo("ApplyPicToSides", ExcelChangeAction.FormatChart, (DataPoint d) => d.ApplyPicToSides, delegate(DataPoint d, ExcelDefaultableBoolean v)
      {
        d.ApplyPicToSides = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 3, DataPoint.CreateChangeInfo("Border", ExcelChangeAction.FormatChart, (DataPoint d) => d.Border, delegate(DataPoint d, ChartBorder v)
      {
        d.Border = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 4, DataPoint.CreateChangeInfo("DataLabel", ExcelChangeAction.FormatChart, (DataPoint d) => d.DataLabel, delegate(DataPoint d, DataLabel v)
      {
        d.DataLabel = v;
      }));
      // Assigning through this delegate still runs the 0 to 400 range check in the Explosion
      // setter.
      ChangeInfo.PopulateArray(changeInfos, 5, DataPoint.CreateChangeInfo("Explosion", ExcelChangeAction.FormatChart, (DataPoint d) => d.Explosion, delegate(DataPoint d, int? v)
      {
        d.Explosion = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 6, DataPoint.CreateChangeInfo("Fill", ExcelChangeAction.FormatChart, (DataPoint d) => d.Fill, delegate(DataPoint d, ChartFillBase v)
      {
        d.Fill = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 7, DataPoint.CreateChangeInfo("InvertIfNegative", ExcelChangeAction.FormatChart, (DataPoint d) => d.InvertIfNegative, delegate(DataPoint d, ExcelDefaultableBoolean v)
      {
        d.InvertIfNegative = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 8, DataPoint.CreateChangeInfo("MarkerBorder", ExcelChangeAction.FormatChart, (DataPoint d) => d.MarkerBorder, delegate(DataPoint d, ChartBorder v)
      {
        d.MarkerBorder = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 9, DataPoint.CreateChangeInfo("MarkerFill", ExcelChangeAction.FormatChart, (DataPoint d) => d.MarkerFill, delegate(DataPoint d, ChartFillBase v)
      {
        d.MarkerFill = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 10, DataPoint.CreateChangeInfo("MarkerSize", ExcelChangeAction.FormatChart, (DataPoint d) => d.MarkerSize, delegate(DataPoint d, int? v)
      {
        d.MarkerSize = v;
      }));
      ChangeInfo.PopulateArray(changeInfos, 11, DataPoint.CreateChangeInfo("MarkerStyle", ExcelChangeAction.FormatChart, (DataPoint d) => d.MarkerStyle, delegate(DataPoint d, MarkerStyle? v)
      {
        d.MarkerStyle = v;
      }));
      // SetAsTotal fills the last slot, 12, which completes the 13-entry array.
      ChangeInfo.PopulateArray(changeInfos, 12, DataPoint.CreateChangeInfo("SetAsTotal", ExcelChangeAction.FormatChart, (DataPoint d) => d.SetAsTotal, delegate(DataPoint d, bool v)
      {
        d.SetAsTotal = v;
      }));
      return changeInfos;
    }
  }
}
