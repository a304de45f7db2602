/*
 * Holds a scatter chart's parsed chart XML content and exposes it to chart loading through IChart.
 * SetProperty is the fill path: each recognised child element is stored or appended, and anything
 * else is ignored, with no shared group to forward to. GetChartType then turns the scatter style
 * plus one series' marker and line fill into a concrete XY scatter chart type. The other IChart
 * members mostly return null, because hole size, slice angle, overlap, gap and series lines do not
 * apply to scatter charts.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
		internal  class CT_ScatterChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart
	{
		private  CT_ScatterStyle scatterStyleField;
		private  CT_Boolean varyColorsField;
		private  System.Collections.Generic.List<CT_ScatterSer> serField;
		private  CT_DLbls dLblsField;
		private  System.Collections.Generic.List<CT_UnsignedInt> axIdField;
		private  System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_ScatterChart() {}

		/// <summary>
		/// Gets or sets the value of the scatterStyle property.
		/// </summary>
		
		public CT_ScatterStyle ScatterStyle
		{
			get {
				return this.scatterStyleField;
			}
			set {
				this.scatterStyleField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the varyColors property.
		/// </summary>
		
		public CT_Boolean VaryColors
		{
			get {
				return this.varyColorsField;
			}
			set {
				this.varyColorsField = value;
			}
		}
		/// <summary>
		/// Gets the value of the ser property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_ScatterSer> Ser
		{
			get {
				return this.serField;
			}
			set {
				this.serField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the dLbls property.
		/// </summary>
		
		public CT_DLbls DLbls
		{
			get {
				return this.dLblsField;
			}
			set {
				this.dLblsField = value;
			}
		}
		/// <summary>
		/// Gets the value of the axId property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_UnsignedInt> AxId
		{
			get {
				return this.axIdField;
			}
			set {
				this.axIdField = value;
			}
		}
		/// <summary>
		/// Gets the value of the extLst property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_Extension> ExtLst
		{
			get {
				return this.extLstField;
			}
			set {
				this.extLstField = value;
			}
		}
		/// <summary>
		/// This api supports the product infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Ser and AxId repeat in the XML, so their cases append to the existing lists.
				// Those lists must already be set, because the constructor leaves them null.
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ScatterStyle:
					this.ScatterStyle = value as CT_ScatterStyle;
					break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.VaryColors:
					this.VaryColors = value as CT_Boolean;
					break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Ser:
					this.Ser.Add(value as CT_ScatterSer);
					break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AxId:
					this.AxId.Add(value as CT_UnsignedInt);
					break;
				// A value that is not a CT_ExtensionList becomes null here, which clears any
				// earlier extension list.
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// This API supports the product infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			var type = this.GetType();
			return (type != null) ? type.Name : base.ToString();
		}

		/// <summary>
		/// Works in three passes: the scatter style picks a base type, the series line fill can
		/// switch between plain scatter and lines, and the series marker symbol can switch between
		/// the with-markers and no-markers variants.
		/// </summary>
		Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// A missing scatterStyle element is treated as none, which gives plain XYScatter.
			var groupingVal = this.ScatterStyle == null ? ST_ScatterStyle.none : this.ScatterStyle.Val;

			// Both stay null when no series is passed or the series has no marker symbol. A null
			// value skips the matching adjustment pass below.
			bool? hasMarkers = null;
			bool? hasLineFill = null;
			if (ser != null)
			{
				var marker = ser.CT_Marker;
				var symbol = marker != null ? marker.Symbol : null;
				if (symbol != null)
					hasMarkers = (symbol.Val != ST_MarkerStyle.none);

				hasLineFill = DMLChartUtils.HasLineFill(ser.SharedProps);
			}

			var type = Charts.ChartType.XYScatter;
			// The none and marker styles keep the XYScatter default.
			switch (groupingVal)
			{
				case ST_ScatterStyle.none:
					break;

				case ST_ScatterStyle.line:
					if (hasMarkers == true)
						type = Charts.ChartType.XYScatterLines;
					else
						type = Charts.ChartType.XYScatterLinesNoMarkers;
					break;

				case ST_ScatterStyle.lineMarker:
					type = Charts.ChartType.XYScatterLines;
					break;

				case ST_ScatterStyle.marker:
					break;

				case ST_ScatterStyle.smooth:
					type = Charts.ChartType.XYScatterSmoothNoMarkers;
					break;

				case ST_ScatterStyle.smoothMarker:
					var allSeriesHaveMarkers = this.AllSeriesHaveMarkers();
					type = allSeriesHaveMarkers ? Charts.ChartType.XYScatterSmooth : Charts.ChartType.XYScatterSmoothNoMarkers;
					break;
			}

			// For example, the marker style with a line fill of true becomes XYScatterLines here.
			// A lineMarker style whose line fill is false drops back to XYScatter.
			if (hasLineFill != null)
			{
				switch (type)
				{
					case Charts.ChartType.XYScatter:
						if (hasLineFill.Value == true)
							type = Charts.ChartType.XYScatterLines;
						break;
					case Charts.ChartType.XYScatterLines:
						if (hasLineFill.Value == false)
							type = Charts.ChartType.XYScatter;
						break;
				}
			}

			// XYScatter is left alone, so a series whose markers are known never moves a plain
			// scatter type. For example, lineMarker with a line fill of true and a symbol of none
			// goes from XYScatterLines to XYScatterLinesNoMarkers.
			if (hasMarkers != null)
			{
				if (type != Charts.ChartType.XYScatter)
				{
					switch (type)
					{
						case Charts.ChartType.XYScatterSmooth:
							if (hasMarkers != null && hasMarkers.Value == false)
								type = Charts.ChartType.XYScatterSmoothNoMarkers;
							break;
						case Charts.ChartType.XYScatterSmoothNoMarkers:
							if (hasMarkers != null && hasMarkers.Value == true)
								type = Charts.ChartType.XYScatterSmooth;
							break;
						case Charts.ChartType.XYScatterLinesNoMarkers:
							if (hasMarkers != null && hasMarkers.Value == true)
								type = Charts.ChartType.XYScatterLines;
							break;
						case Charts.ChartType.XYScatterLines:
							if (hasMarkers != null && hasMarkers.Value == false)
								type = Charts.ChartType.XYScatterLinesNoMarkers;
							break;
					}
				}
			}
			return type;
		}

		Charts.SeriesType IChart.SeriesType { get { return Charts.SeriesType.Scatter; } }

		ST_Shape? IChart.ST_Shape { get { return null; } }

		List<ISeries> IChart.GetSeries()
		{
			// Series order is kept, so list positions match the ser elements in reading order.
			var list = this.Ser;
			return list.ToISeriesList();
		}

		int? IChart.GetHoleSize()
		{
			return null;
		}

		int? IChart.GetFirstSliceAngle() { return null; }


		CT_ChartLines IChart.GetSerLines() { return null; }
		int? IChart.GetOverlap() { return null; }

		/// <summary>
		/// Null means the varyColors element was absent, so callers can apply their own default.
		/// </summary>
		bool? IChart.GetVaryColors() { return this.VaryColors == null ? (bool?)null : this.VaryColors; }

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			depth = null;
			width = null;
		}

		/// <summary>
		/// This returns the stored list itself, so changes made by a caller show up in this chart.
		/// </summary>
		List<CT_UnsignedInt> IChart.AxisIds { get { return this.AxId; } }
	}
}
