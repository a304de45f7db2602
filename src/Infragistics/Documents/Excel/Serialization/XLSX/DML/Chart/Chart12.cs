/*
 * Holds the DrawingML chart model types that the XLSX reader fills and the writer emits: the plot
 * area with its chart groups, axes, data table, shape properties and extension list; multi-level
 * string data; and two 2012 chart extensions for data labels. Each type implements
 * ISupportSetProperty, so a loader passes it one parsed child at a time with an ElementPropertyIds
 * key, and SetProperty stores it in the matching member through an "as" cast, which yields null
 * when the object is of another type. Repeated chart groups of one kind fill numbered slots in
 * arrival order, while axes and levels collect in lists that are created on first access. Each
 * extension class is built by TryCreate only when an ext uri matches its GUID, and its Save writes
 * its children in the c15 namespace.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// One slot per chart-group kind, plus numbered overflow slots for kinds that may repeat: two
	/// slots each for area, line, bar, pie, doughnut and of-pie groups, and four each for radar and
	/// scatter groups.
	/// </summary>
	internal class CT_PlotArea : ISupportSetProperty
	{
		#region Properties

		#region Layout

		public CT_Layout Layout
		{
			get;
			set;
		}

		#endregion // Layout

		#region AreaChart

		public CT_AreaChart AreaChart
		{
			get;
			set;
		}

		#endregion // AreaChart

		#region Area3DChart

		public CT_Area3DChart Area3DChart
		{
			get;
			set;
		}

		#endregion // Area3DChart

		#region LineChart

		public CT_LineChart LineChart
		{
			get;
			set;
		}

		#endregion // LineChart

		#region Line3DChart

		public CT_Line3DChart Line3DChart
		{
			get;
			set;
		}

		#endregion // Line3DChart

		#region StockChart

		public CT_StockChart StockChart
		{
			get;
			set;
		}

		#endregion // StockChart

		#region RadarChart

		public CT_RadarChart RadarChart
		{
			get;
			set;
		}

		#endregion // RadarChart

		#region ScatterChart

		public CT_ScatterChart ScatterChart
		{
			get;
			set;
		}

		#endregion // ScatterChart

		#region PieChart

		public CT_PieChart PieChart
		{
			get;
			set;
		}

		#endregion // PieChart

		#region Pie3DChart

		public CT_Pie3DChart Pie3DChart
		{
			get;
			set;
		}

		#endregion // Pie3DChart

		#region DoughnutChart

		public CT_DoughnutChart DoughnutChart
		{
			get;
			set;
		}

		#endregion // DoughnutChart

		#region BarChart

		public CT_BarChart BarChart
		{
			get;
			set;
		}

		#endregion // BarChart

		#region Bar3DChart

		public CT_Bar3DChart Bar3DChart
		{
			get;
			set;
		}

		#endregion // Bar3DChart

		#region OfPieChart

		public CT_OfPieChart OfPieChart
		{
			get;
			set;
		}

		#endregion // OfPieChart

		#region SurfaceChart

		public CT_SurfaceChart SurfaceChart
		{
			get;
			set;
		}

		#endregion // SurfaceChart

		#region Surface3DChart

		public CT_Surface3DChart Surface3DChart
		{
			get;
			set;
		}

		#endregion // Surface3DChart

		#region BubbleChart

		public CT_BubbleChart BubbleChart
		{
			get;
			set;
		}

		#endregion // BubbleChart

		#region AreaChart2

		/// <summary>
		/// SetProperty fills this second area slot only when AreaChart is already non-null; the
		/// other numbered slots below follow the same rule in ascending order.
		/// </summary>
		public CT_AreaChart AreaChart2
		{
			get;
			set;
		}

		#endregion // AreaChart2

		#region LineChart2

		public CT_LineChart LineChart2
		{
			get;
			set;
		}

		#endregion // LineChart2

		#region RadarChart2

		public CT_RadarChart RadarChart2
		{
			get;
			set;
		}

		#endregion // RadarChart2

		#region RadarChart3

		public CT_RadarChart RadarChart3
		{
			get;
			set;
		}

		#endregion // RadarChart3

		#region RadarChart4

		public CT_RadarChart RadarChart4
		{
			get;
			set;
		}

		#endregion // RadarChart4

		#region ScatterChart2

		public CT_ScatterChart ScatterChart2
		{
			get;
			set;
		}

		#endregion // ScatterChart2

		#region ScatterChart3

		public CT_ScatterChart ScatterChart3
		{
			get;
			set;
		}

		#endregion // ScatterChart3

		#region ScatterChart4

		public CT_ScatterChart ScatterChart4
		{
			get;
			set;
		}

		#endregion // ScatterChart4

		#region BarChart2

		public CT_BarChart BarChart2
		{
			get;
			set;
		}

		#endregion // BarChart2

		#region PieChart2

		public CT_PieChart PieChart2
		{
			get;
			set;
		}

		#endregion // PieChart2

		#region DoughnutChart2
		public CT_DoughnutChart DoughnutChart2
		{
			get;
			set;
		}
		#endregion // DoughnutChart2

		#region OfPieChart2

		public CT_OfPieChart OfPieChart2
		{
			get;
			set;
		}

		#endregion // OfPieChart2

		#region Axes

		/// <summary>
		/// Created on first read with room for four axes, so the getter never returns null; reading
		/// it to check for axes allocates the list, so test Count rather than null.
		/// </summary>
		public List<IAxis> Axes
		{
			get
			{
				if (this.axes == null)
					this.axes = new List<IAxis>(4);

				return this.axes;
			}
		}

		#endregion // Axes

		#region Charts

		/// <summary>
		/// SetProperty never adds to this list; like Axes, it is created on first read and never
		/// null.
		/// </summary>
		public List<IChart> Charts
		{
			get
			{
				if (this.charts == null)
					this.charts = new List<IChart>();

				return this.charts;
			}
		}

		#endregion // Charts

		private List<IAxis> axes;
		private List<IChart> charts;

		#region DTable

		public CT_DTable DTable
		{
			get;
			set;
		}

		#endregion // DTable

		#region SpPr

		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}

		#endregion // SpPr

		#region ExtLst

		public CT_ExtensionList ExtLst
		{
			get;
			set;
		}

		#endregion // ExtLst

		#endregion // Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Called once per parsed child element, in document order, so element order decides which
		/// numbered slot a repeated chart group lands in. Keys not listed in the switch are
		/// ignored.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Layout:
					this.Layout = value as CT_Layout;
					break;
				case ElementPropertyIds.AreaChart:
					// Example: three areaChart elements arrive; the first goes to AreaChart, the
					// second to AreaChart2, and the third finds both slots full and is silently
					// dropped. A value of the wrong type casts to null and leaves the slot empty,
					// so the next area group reuses it.
					if (this.AreaChart == null)
						this.AreaChart = value as CT_AreaChart;
					else
						if (this.AreaChart2 == null)
							this.AreaChart2 = value as CT_AreaChart;
					break;
				case ElementPropertyIds.Area3DChart:
					this.Area3DChart = value as CT_Area3DChart;
					break;
				case ElementPropertyIds.LineChart:
					if (this.LineChart == null)
						this.LineChart = value as CT_LineChart;
					else
						if (this.LineChart2 == null)
							this.LineChart2 = value as CT_LineChart;
					break;
				case ElementPropertyIds.Line3DChart:
					this.Line3DChart = value as CT_Line3DChart;
					break;
				case ElementPropertyIds.StockChart:
					this.StockChart = value as CT_StockChart;
					break;
				case ElementPropertyIds.RadarChart:
					// Radar groups walk four slots; a fifth radar group is discarded with no
					// error.
					if (this.RadarChart == null)
						this.RadarChart = value as CT_RadarChart;
					else if (this.RadarChart2 == null)
						this.RadarChart2 = value as CT_RadarChart;
					else if (this.RadarChart3 == null)
						this.RadarChart3 = value as CT_RadarChart;
					else if (this.RadarChart4 == null)
						this.RadarChart4 = value as CT_RadarChart;
					break;
				case ElementPropertyIds.ScatterChart:
					if (this.ScatterChart == null)
						this.ScatterChart = value as CT_ScatterChart;
					else if (this.ScatterChart2 == null)
						this.ScatterChart2 = value as CT_ScatterChart;
					else if (this.ScatterChart3 == null)
						this.ScatterChart3 = value as CT_ScatterChart;
					else if (this.ScatterChart4 == null)
						this.ScatterChart4 = value as CT_ScatterChart;
					break;
				case ElementPropertyIds.PieChart:
					if (this.PieChart == null)
						this.PieChart = value as CT_PieChart;
					else if (this.PieChart2 == null)
						this.PieChart2 = value as CT_PieChart;
					break;
				case ElementPropertyIds.Pie3DChart:
					this.Pie3DChart = value as CT_Pie3DChart;
					break;
				case ElementPropertyIds.DoughnutChart:
					if (this.DoughnutChart == null)
						this.DoughnutChart = value as CT_DoughnutChart;
					else if (this.DoughnutChart2 == null)
						this.DoughnutChart2 = value as CT_DoughnutChart;
					break;
				case ElementPropertyIds.BarChart:
					if (this.BarChart == null)
						this.BarChart = value as CT_BarChart;
					else if(this.BarChart2 == null)
						this.BarChart2 = value as CT_BarChart;
					break;
				case ElementPropertyIds.Bar3DChart:
					this.Bar3DChart = value as CT_Bar3DChart;
					break;
				case ElementPropertyIds.OfPieChart:
					if (this.OfPieChart == null)
						this.OfPieChart = value as CT_OfPieChart;
					else if (this.OfPieChart2 == null)
						this.OfPieChart2 = value as CT_OfPieChart;
					break;
				case ElementPropertyIds.SurfaceChart:
					this.SurfaceChart = value as CT_SurfaceChart;
					break;
				case ElementPropertyIds.Surface3DChart:
					this.Surface3DChart = value as CT_Surface3DChart;
					break;
				case ElementPropertyIds.BubbleChart:
					this.BubbleChart = value as CT_BubbleChart;
					break;
				// Each axis kind is cast to its own concrete type before being appended, so axes
				// keep their file order across kinds; a value of another type appends a null
				// entry.
				case ElementPropertyIds.CatAx:
					this.Axes.Add(value as CT_CatAx);
					break;
				case ElementPropertyIds.DateAx:
					this.Axes.Add(value as CT_DateAx);
					break;
				case ElementPropertyIds.ValAx:
					this.Axes.Add(value as CT_ValAx);
					break;
				case ElementPropertyIds.SerAx:
					this.Axes.Add(value as CT_SerAx);
					break;
				case ElementPropertyIds.DTable:
					this.DTable = value as CT_DTable;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		#endregion

		/// <summary>
		/// Returns the runtime type's short name, e.g. "CT_PlotArea", or the subclass name when
		/// called on a derived instance.
		/// </summary>
		public override string ToString()
		{
			var t = this.GetType();
			if (t != null)
				return t.Name;
			return base.ToString();
		}
	}

	/// <summary>
	/// Multi-level string cache: a point count plus one CT_Lvl entry per level.
	/// </summary>
	internal class CT_MultiLvlStrData : ISupportSetProperty
	{
		List<CT_Lvl> _lvl;

		#region PtCount

		public CT_UnsignedInt PtCount
		{
			get;
			set;
		}

		#endregion // PtCount

		#region Lvl

		/// <summary>
		/// Created on first read and never null; level order is the order in which SetProperty
		/// received them.
		/// </summary>
		public List<CT_Lvl> Lvl
		{
			get
			{
				if (_lvl == null)
				{
					_lvl = new List<CT_Lvl>();
				}

				return _lvl;
			}
		}

		#endregion // Lvl

		#region ExtLst

		public CT_ExtensionList ExtLst
		{
			get;
			set;
		}

		#endregion // ExtLst

		#region ISupportSetValue
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.PtCount:
					this.PtCount = value as CT_UnsignedInt;
					break;
				// Levels are appended, not replaced, and nothing here checks the level count or
				// the entries against PtCount.
				case ElementPropertyIds.Lvl:
					CT_Lvl lvl = value as CT_Lvl;
					this.Lvl.Add(lvl);
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represents the complex type data labels extension
	/// </summary>
	internal class CT_Extension_DataLabels : CT_Extension, ISupportSetProperty
	{
		/// <summary>
		/// Matched by TryCreate ignoring case, so a lower- or upper-case GUID in the file still
		/// selects this class.
		/// </summary>
		public const string ExtensionUri = "{CE6537A1-D6FC-4f65-9D91-7224C49458BB}";

		/// <summary>
		/// Returns a new instance holding the uri exactly as passed, keeping the file's casing, or
		/// null when the uri is for another extension so the caller can try other candidate types.
		/// </summary>
		public static CT_Extension_DataLabels TryCreate(string uri)
		{
			if (string.Equals(uri, CT_Extension_DataLabels.ExtensionUri, StringComparison.InvariantCultureIgnoreCase))
			{
				CT_Extension_DataLabels retVal = new CT_Extension_DataLabels();
				retVal.Uri = uri;
				return retVal;
			}
			return null;
		}
		#region ISupportSetProperty Members

		/// <summary>
		/// Keys other than the six handled here are ignored, leaving the matching property
		/// unchanged.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ShowLeaderLines:
					this.ShowLeaderLines = value as CT_Boolean;
					break;
				case ElementPropertyIds.ShowDataLabelsRange:
					this.ShowDataLabelsRange = value as CT_Boolean;
					break;
				case ElementPropertyIds.LeaderLines:
					this.LeaderLines = value as CT_ChartLines;
					break;
				case ElementPropertyIds.Layout:
					this.Layout = value as CT_Layout;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.Tx:
					this.Tx = value as CT_Tx;
					break;
				
			}
		}

		#endregion

		public CT_Boolean ShowLeaderLines { get; set; }

		public CT_Boolean ShowDataLabelsRange { get; set; }

		public CT_ChartLines LeaderLines { get; set; }
		
		public CT_ShapeProperties_DML SpPr { get; set; }

		public CT_Tx Tx { get; set; }

		public CT_Layout Layout { get; set; }

		/// <summary>
		/// Writes children in a fixed order: the c15 layout element, then, only for data-label
		/// collections, the leader-line flag and lines, then the data-labels-range flag.
		/// </summary>
		public override void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, Type context)
		{
			string uri = "http://purl.oclc.org/ooxml/drawingml/chart/ext";
			CT_Extension.Write(partManager, uri, CT_Extension_DataLabels.ExtensionUri);
			writer.WriteNamespaceDeclaration(DrawingMLChart2012.Instance, false);

			// The leader-line elements are written only when this extension belongs to a CT_DLbls
			// owner; for any other context they are skipped even if set.
			bool isDataLabels = context == typeof(CT_DLbls);
			// The c15 layout element is always written, and stays empty unless both Layout and its
			// ManualLayout are set.
			writer.WriteStartElement("http://schemas.microsoft.com/office/drawing/2012/chart/layout", "c15");
			if (this.Layout != null && this.Layout.ManualLayout != null)
				DMLChartExtensions.Save(this.Layout.ManualLayout, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/manualLayout");
			writer.WriteEndElement();

			if (isDataLabels)
			{
				// The flag is written when leader lines exist or when the flag is true, and it
				// carries ShowLeaderLines' own value, so LeaderLines set with the flag false
				// yields a showLeaderLines element of false followed by the lines.
				if ((LeaderLines != null) || ShowLeaderLines)
				{
					CT_Boolean col = new CT_Boolean(ElementNamespaceContext.Chart);
					col.Val = (bool)ShowLeaderLines;
					col.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/showLeaderLines", "c15");

					if (this.LeaderLines != null)
						DMLChartExtensions.Save(this.LeaderLines, partManager, saveManager, writer,
								"http://schemas.microsoft.com/office/drawing/2012/chart/leaderLines");
				}
			}

			// Unlike showLeaderLines, this flag is only ever written as true; a false value is
			// expressed by leaving the element out.
			if (ShowDataLabelsRange)
			{
				CT_Boolean col = new CT_Boolean(ElementNamespaceContext.Chart);
				col.Val = true;
				col.Save(partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2012/chart/showDataLabelsRange", "c15");
			}

			// Closes an element that this method did not start itself, so it relies on one being
			// open before the c15 children, as after the CT_Extension.Write call.
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Extension that holds the worksheet range reference used for a series' data-label text.
	/// </summary>
	internal class CT_Extension_DataLabelsRange : CT_Extension, ISupportSetProperty
	{
		/// <summary>
		/// Compared ignoring case by TryCreate, as with the data labels extension.
		/// </summary>
		public const string ExtensionUri = "{02D57815-91ED-43cb-92C2-25804820EDAC}";

		/// <summary>
		/// Returns a new instance keeping the uri as passed, or null when the uri belongs to
		/// another extension.
		/// </summary>
		public static CT_Extension_DataLabelsRange TryCreate(string uri)
		{
			if (string.Equals(uri, CT_Extension_DataLabelsRange.ExtensionUri, StringComparison.InvariantCultureIgnoreCase))
			{
				CT_Extension_DataLabelsRange retVal = new CT_Extension_DataLabelsRange();
				retVal.Uri = uri;
				return retVal;
			}
			return null;
		}
		#region ISupportSetProperty Members

		/// <summary>
		/// Only the DataLabelsRange key is handled; every other key is ignored.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.DataLabelsRange:
					this.DataLabelsRange = value as CT_SeriesDataLabelsRange;
					break;
				
			}
		}

		#endregion

		public CT_SeriesDataLabelsRange DataLabelsRange { get; set; }

		/// <summary>
		/// Returns the first CT_Extension_DataLabelsRange in list order, ignoring other extension
		/// types; returns null for a null list, an empty list, or a list with no such entry.
		/// </summary>
		public static CT_Extension_DataLabelsRange GetDataLabelsRangeExtension(CT_ExtensionList extLst)
		{
			if (extLst == null || extLst.List == null || extLst.List.Count == 0)
				return null;

			CT_Extension_DataLabelsRange rangeExtension = null;
			foreach (CT_Extension ext in extLst.List)
			{
				CT_Extension_DataLabelsRange tmp = ext as CT_Extension_DataLabelsRange;
				if (tmp != null)
				{
					rangeExtension = tmp;
					break;
				}
			}

			return rangeExtension;
		}

		/// <summary>
		/// With DataLabelsRange null, only the namespace declaration is written inside the
		/// extension, leaving it without a datalabelsRange child.
		/// </summary>
		public override void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer, Type context)
		{
			string uri = "http://purl.oclc.org/ooxml/drawingml/chart/ext";
			CT_Extension.Write(partManager, uri, CT_Extension_DataLabelsRange.ExtensionUri);
			writer.WriteNamespaceDeclaration(DrawingMLChart2012.Instance, false);

			if (this.DataLabelsRange != null)
				DMLChartExtensions.Save(this.DataLabelsRange, partManager, saveManager, writer,
						"http://schemas.microsoft.com/office/drawing/2012/chart/datalabelsRange");

			// Like the data labels Save, this closes an element that was open before this method's
			// own writes.
			writer.WriteEndElement();
		}
	}
}
