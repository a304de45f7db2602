using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	

		/// <summary>
		/// One series of a radar chart; category values come from Cat and numbers from Val.
		/// </summary>
		internal  class CT_RadarSer : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, ISeries
	{
		private  CT_Marker_Chart markerField;
		private  System.Collections.Generic.List<CT_DPt> dPtField;
		private  CT_DLbls dLblsField;
		private  CT_AxDataSource catField;
		private  CT_NumDataSource valField;
		private  System.Collections.Generic.List<CT_Extension> extLstField;
		private  EG_SerShared _group;
		public CT_RadarSer() {}

		/// <summary>
		/// Gets or sets the value of the marker property.
		/// </summary>
		
		public CT_Marker_Chart Marker
		{
			get {
				return this.markerField;
			}
			set {
				this.markerField = value;
			}
		}
		/// <summary>
		/// Gets the value of the dPt property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_DPt> DPt
		{
			get {
				return this.dPtField;
			}
			set {
				this.dPtField = value;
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
		/// Gets or sets the value of the cat property.
		/// </summary>
		
		public CT_AxDataSource Cat
		{
			get {
				return this.catField;
			}
			set {
				this.catField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the val property.
		/// </summary>
		
		public CT_NumDataSource Val
		{
			get {
				return this.valField;
			}
			set {
				this.valField = value;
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
		public EG_SerShared Group
		{
			get
			{
				if((this._group == null))
				{
					this._group = new EG_SerShared();
				}
				return this._group;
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
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Marker:
					this.Marker = value as CT_Marker_Chart;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DPt:
					// DPt is appended to, so it must hold a list before the first data point
					// arrives.
					this.DPt.Add(value as CT_DPt);
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cat:
					this.Cat = value as CT_AxDataSource;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Val:
					this.Val = value as CT_NumDataSource;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					// The extension list is stored through an explicit conversion to a plain list;
					// a value of another type yields null.
					this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
					return;
				default:
					break;
			}

			// Unhandled ids go to the shared series group; ids it does not know are dropped.
			if (this.Group.HasProperty(propId))
			{
				this.Group.SetProperty(propId, value);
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
		/// Must be set when the chart is built; combo charts call back into it.
		/// </summary>
		internal IChart ParentChart { get; set; }

		IChart ISeries.Chart
		{
			get { return this.ParentChart; }
		}

		Charts.SeriesType ISeries.SeriesType { get { return Charts.SeriesType.Radar; } }

		EG_SerShared ISeries.SharedProps { get { return this.Group; } }

		Charts.SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager) { return null; }

		/// <summary>
		/// Radar series carry no error bars, explosion, smoothing or trendlines, so these always
		/// return null.
		/// </summary>
		CT_ErrBars ISeries.CT_ErrBars { get { return null; } }

		bool ISeries.InvertIfNegativeValue { get { return false; } }

		CT_NumDataSource ISeries.CT_NumDataSource
		{
			get { return this.Val; }
		}

		CT_AxDataSource ISeries.CT_AxDataSource
		{
			get { return this.Cat; }
		}

		CT_Marker_Chart ISeries.CT_Marker
		{
			get { return this.Marker; }
		}

		CT_PictureOptions ISeries.CT_PictureOptions
		{
			get { return null; }
		}

		CT_UnsignedInt ISeries.GetExplosion() { return null; }
		CT_Boolean ISeries.GetSmooth() { return null; }

		int ISeries.Index
		{
			// Reading Index forces Group into being and needs Idx set, or it fails on null.
			get { return (int)this.Group.Idx.Val; }
		}

		List<CT_Trendline> ISeries.GetTrendlines() { return null; }

		CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
		{
			// The data-label range extension is taken from ExtLst on every call, even when DLbls
			// is null.
			dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
			return this.DLbls;
		}

		List<CT_DPt> ISeries.GetDataPoints() { return this.DPt; }

		bool ISeries.IsExplicitlyNoFill
		{
			get { return this.Group.IsExplicitlyNoFill(); }
		}

		bool ISeries.IsBubble3D { get { return false; } }

		Charts.ChartType ISeries.GetSeriesChartType(Charts.ChartType parentChartType, Charts.SeriesType seriesType)
		{
			// In a combo chart the series asks its parent chart, passing itself as the series.
			if (parentChartType == Charts.ChartType.Combo)
				return this.ParentChart.GetChartType(null, this);
			if (WorksheetChart.HasSpecialSeriesType(parentChartType))
				return WorksheetChart.ToChartType(seriesType);
			return parentChartType;
		}
	}
}
