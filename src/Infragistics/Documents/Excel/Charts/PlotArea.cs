using Infragistics;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Charts
{
  /// <summary>
  /// Represents a PlotArea.
  /// </summary>
  /// <remarks>
  /// <p class="body">
  /// A <b>PlotArea</b> object represents the plot area in a chart.
  /// </p>
  /// </remarks>
  public class PlotArea : ChartAreaBase
  {
    /// <summary>
    /// Left, Top, Width and Height only hold numbers; whether they place the plot area depends on
    /// Position, which starts as Automatic.
    /// </summary>
    private double _height;
    private double _left;
    private ElementPosition           _position = ElementPosition.Automatic;
    private double _top;
    private double _width;

    internal PlotArea(IChartObject owner) : base(owner)
    {
    }

    /// <summary>
    /// Height of the plot area.
    /// </summary>
    public double Height
    {
      get
      {
        return this._height;
      }
      set
      {
        if (value != this._height)
        {
          // The setter skips SetProperty when the value is unchanged, so assigning the same value
          // records no change. The number passed is this object's change descriptor index.
          this.SetProperty(this, 2, ref this._height, value, null);
        }
      }
    }

    /// <summary>
    /// Left x-position of the plot area.
    /// </summary>
    public double Left
    {
      get
      {
        return this._left;
      }
      set
      {
        if (value != this._left)
        {
          this.SetProperty(this, 3, ref this._left, value, null);
        }
      }
    }

    /// <summary>
    /// Top y-position of the plot area.
    /// </summary>
    public double Top
    {
      get
      {
        return this._top;
      }
      set
      {
        if (value != this._top)
        {
          this.SetProperty(this, 6, ref this._top, value, null);
        }
      }
    }

    /// <summary>
    /// Width of the plot area.
    /// </summary>
    public double Width
    {
      get
      {
        return this._width;
      }
      set
      {
        if (value != this._width)
        {
          this.SetProperty(this, 7, ref this._width, value, null);
        }
      }
    }

    /// <summary>
    /// Identifies the basic method that the location of the plot area is calculated.
    /// </summary>
    public ElementPosition Position
    {
      get
      {
        return this._position;
      }
      set
      {
        if (value != this._position)
        {
          // SetEnumProperty is used for the enum-valued Position; index 5 identifies it in this
          // object's change descriptors.
          this.SetEnumProperty(this, 5, ref this._position, value);
        }
      }
    }

    /// <summary>
    /// Falls back to the chart's empty fill when no fill is set, or to a fresh ChartEmptyFill when
    /// the plot area has no chart, so callers never get null.
    /// </summary>
    internal ChartFillBase FillResolved
    {
      get
      {
        if (this.Fill != null)
        {
          return this.Fill;
        }
        WorksheetChart chart = this.Chart;
        if (chart == null)
        {
          return new ChartEmptyFill();
        }
        return chart.EmptyFill;
      }
    }
  }
}
