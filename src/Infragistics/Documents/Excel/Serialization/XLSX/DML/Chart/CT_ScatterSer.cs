using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	

		/// <summary>
		/// One series of a scatter chart; X values come from XVal and Y values from YVal.
		/// </summary>
		internal  class CT_ScatterSer : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, ISeries
	{
		private  CT_Marker_Chart markerField;
		private  System.Collections.Generic.List<CT_DPt> dPtField;
		private  CT_DLbls dLblsField;
		private  System.Collections.Generic.List<CT_Trendline> trendlineField;
		private  System.Collections.Generic.List<CT_ErrBars> errBarsField;
		private  CT_AxDataSource xValField;
		private  CT_NumDataSource yValField;
		private  CT_Boolean smoothField;
		private  System.Collections.Generic.List<CT_Extension> extLstField;
		private  EG_SerShared _group;
		public CT_ScatterSer() {}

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
		/// Gets the value of the trendline property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_Trendline> Trendline
		{
			get {
				return this.trendlineField;
			}
			set {
				this.trendlineField = value;
			}
		}
		/// <summary>
		/// Gets the value of the errBars property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_ErrBars> ErrBars
		{
			get {
				return this.errBarsField;
			}
			set {
				this.errBarsField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the xVal property.
		/// </summary>
		
		public CT_AxDataSource XVal
		{
			get {
				return this.xValField;
			}
			set {
				this.xValField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the yVal property.
		/// </summary>
		
		public CT_NumDataSource YVal
		{
			get {
				return this.yValField;
			}
			set {
				this.yValField = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the smooth property.
		/// </summary>
		
		public CT_Boolean Smooth
		{
			get {
				return this.smoothField;
			}
			set {
				this.smoothField = value;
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
					// DPt, Trendline and ErrBars are appended to, not replaced, so each must be
					// assigned a list before the first such property arrives or Add throws on
					// null.
					this.DPt.Add(value as CT_DPt);
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Trendline:
					this.Trendline.Add(value as CT_Trendline);
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ErrBars:
					this.ErrBars.Add(value as CT_ErrBars);
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.XVal:
					this.XVal = value as CT_AxDataSource;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.YVal:
					this.YVal = value as CT_NumDataSource;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Smooth:
					this.Smooth = value as CT_Boolean;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					// The extension list is stored through an explicit conversion to a plain list;
					// a value of another type yields null.
					this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
					return;
				default:
					break;
			}

			// Unhandled ids fall to the shared series group, and ids it does not know are dropped.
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
		/// Must be set by whoever builds the chart; combo charts call back into it when resolving
		/// the series type.
		/// </summary>
		internal IChart ParentChart { get; set; }

		IChart ISeries.Chart
		{
			get { return this.ParentChart; }
		}

		Charts.SeriesType ISeries.SeriesType { get { return Charts.SeriesType.Scatter; } }

		EG_SerShared ISeries.SharedProps { get { return this.Group; } }

		Charts.SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager) { return null; }

		CT_ErrBars ISeries.CT_ErrBars
		{
			get
			{
				// Only the first error-bar set is exposed; null when the list is absent or empty.
				return this.ErrBars != null && this.ErrBars.Count > 0 ? this.ErrBars[0] : null;
			}
		}

		bool ISeries.InvertIfNegativeValue { get { return false; } }

		CT_NumDataSource ISeries.CT_NumDataSource
		{
			get { return this.YVal; }
		}

		CT_AxDataSource ISeries.CT_AxDataSource
		{
			get { return this.XVal; }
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
		CT_Boolean ISeries.GetSmooth() { return this.Smooth; }

		int ISeries.Index
		{
			// Reading Index forces Group into being and needs Idx set, or it fails on null.
			get { return (int)this.Group.Idx.Val; }
		}

		List<CT_Trendline> ISeries.GetTrendlines() { return this.Trendline; }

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
			// In a combo chart each series resolves its own kind from its parent, passing itself
			// so its marker and line fill count.
			if (parentChartType == Charts.ChartType.Combo)
				return this.ParentChart.GetChartType(null, this);

			// Parent kinds with a special series type map by series type; all others inherit the
			// parent kind.
			if (WorksheetChart.HasSpecialSeriesType(parentChartType))
				return WorksheetChart.ToChartType(seriesType);
			return parentChartType;
		}
	}
}
