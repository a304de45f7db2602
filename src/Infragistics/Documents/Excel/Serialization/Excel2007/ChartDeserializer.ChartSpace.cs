/*
 * Static handlers that build a CT_ChartSpace object model from a chart part's chartSpace element
 * and its direct children, each taking the part manager as its only argument. LoadChartSpace finds
 * or creates a ChartDeserializer through the part manager and pushes a fresh CT_ChartSpace onto
 * the context stack. The child handlers look that chart space up with Get, attach what they read,
 * and in most cases push the new child so that handlers for its nested elements can find it as
 * their parent. LoadChartSpace_End then stores the finished chart space in the workbook's
 * ChartDeserializationCache under the short part name. The spPr, txPr and extLst handlers do not
 * assume the chart space is their parent; they give their object to whichever enclosing object of
 * an accepted type the part manager returns as a property setter.
 */
using System;
using System.Diagnostics;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using S = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region ChartDeserializer

	internal partial class ChartDeserializer
	{
        #region Load Methods

        #region ChartSpace_ChartEx

        /// <summary>
        /// Always throws, naming the chartex chartSpace namespace URI, so this handler never reads
        /// the chart space from that schema.
        /// </summary>
        public static void LoadChartSpace_ChartEx(XmlPartManagerBase partManager)
        {
            throw new InvalidXLSXElementException("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace");
        }

        #endregion // ChartSpace_ChartEx

        #region ChartSpace

        public static void LoadChartSpace(XmlPartManagerBase partManager)
		{
			var chartPartManager = partManager as ObjectModelChartPartManager;
			// A ChartDeserializer already returned by Get is reused; a new one is created and
			// pushed only when none is found, and the chart space below is created either way.
			var deserializer = chartPartManager.Get<ChartDeserializer>(false);
			if (deserializer == null)
			{
				// The short name of the active part's URI becomes the deserializer's PartName,
				// which LoadChartSpace_End uses as the key when the chart space is stored in the
				// workbook's cache.
				string partName = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetShortPartName(chartPartManager.ExcelDocumentManager.ActivePart.Uri);
				deserializer = new ChartDeserializer() { Workbook = chartPartManager.ExcelDocumentManager.Workbook, PartName = partName };
				deserializer.Workbook = chartPartManager.ExcelDocumentManager.Workbook;
				chartPartManager.ContextStack.Push(deserializer);
			}


			// Pushed after the deserializer, so every child handler in this file can reach it with
			// Get<CT_ChartSpace> while the element's contents are read.
			var chart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace();
			chartPartManager.ContextStack.Push(chart);
		}

		/// <summary>
		/// Runs when the chartSpace element closes. It returns without doing anything if either the
		/// deserializer or the chart space cannot be found, so a part whose start handler did not
		/// run leaves nothing in the cache.
		/// </summary>
		public static void LoadChartSpace_End(XmlPartManagerBase partManager)
		{
			var chartPartManager = partManager as ObjectModelChartPartManager;

			var deserializer = chartPartManager.Get<ChartDeserializer>(false);
			if (deserializer == null)
				return;

			var chart = partManager.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			// The document manager's Excel2007ChartData is copied onto the chart space before it
			// is stored, so the cached entry carries it.
			chart.Excel2007ChartData = chartPartManager.ExcelDocumentManager.Excel2007ChartData;

			// register chart serialization in the cache
			if (deserializer.Workbook.ChartDeserializationCache == null)
				deserializer.Workbook.ChartDeserializationCache = new ChartDeserializationCache();

			// The cache is created on first use, so the first chart of a workbook allocates it and
			// later charts add to the same instance, each keyed by its part name.
			deserializer.Workbook.ChartDeserializationCache._Charts.Add(deserializer.PartName, chart);
		}

		/// <summary>
		/// Reads the date1904 value as a CT_Boolean in the Chart namespace context and stores it on
		/// the chart space; when no chart space is found the element is ignored and nothing is
		/// read.
		/// </summary>
		public static void LoadDate1904(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			var date1904 = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(pm, ElementNamespaceContext.Chart);
			chart.Date1904 = date1904;
		}

		/// <summary>
		/// The language id is read as a string and wrapped in a new CT_TextLanguageID object before
		/// being stored on the chart space as Lang.
		/// </summary>
		public static void LoadLang(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;

			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			string val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TextLanguageID.Read(pm, out val);
			var lang = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TextLanguageID() { Val = val };
			chart.Lang = lang;
		}

		/// <summary>
		/// Same pattern as LoadDate1904: a CT_Boolean is read in the Chart namespace context and
		/// stored as RoundedCorners only when a chart space exists.
		/// </summary>
		public static void LoadRoundedCorners(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			var roundedCorners = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(pm, ElementNamespaceContext.Chart);
			chart.RoundedCorners = roundedCorners;
		}

		/// <summary>
		/// The style number is read into a byte and stored in a new CT_Style on the chart space.
		/// </summary>
		public static void LoadStyle(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			byte val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Style.Read(pm, out val);
			var style = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Style { Val = val };
			chart.Style = style;
		}

		/// <summary>
		/// Reads a color map override and attaches it to the chart space; it is skipped when no
		/// chart space is found.
		/// </summary>
		public static void LoadClrMapOvr(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			ST_ColorSchemeIndex bg1 = ST_ColorSchemeIndex.dk1, tx1 = ST_ColorSchemeIndex.dk1, bg2 = ST_ColorSchemeIndex.dk1, tx2 = ST_ColorSchemeIndex.dk1, accent1 = ST_ColorSchemeIndex.dk1, accent2 = ST_ColorSchemeIndex.dk1, accent3 = ST_ColorSchemeIndex.dk1, accent4 = ST_ColorSchemeIndex.dk1, accent5 = ST_ColorSchemeIndex.dk1, accent6 = ST_ColorSchemeIndex.dk1, hLink = ST_ColorSchemeIndex.dk1, folHlink = ST_ColorSchemeIndex.dk1;
			// Twelve scheme-slot mappings are read in one call, from the two background slots
			// through the followed-hyperlink slot, and copied into a new CT_ColorMapping below.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorMapping.Read(partManager, out bg1, out tx1, out bg2, out tx2, out accent1, out accent2, out accent3, out accent4, out accent5, out accent6, out hLink, out folHlink);
			var clrMapOver = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorMapping { Accent1 = accent1, Accent2 = accent2, Accent3 = accent3, Accent4 = accent4, Accent5 = accent5, Accent6 = accent6, Bg1 = bg1, Bg2 = bg2, FolHlink = folHlink, Hlink = hLink, Tx1 = tx1, Tx2 = tx2 };
			chart.ClrMapOvr = clrMapOver;
			// Pushed so that elements nested inside the color map override can find it as their
			// enclosing object.
			pm.Push(clrMapOver);
		}

		/// <summary>
		/// The pivot source starts empty; it is attached to the chart space and pushed so handlers
		/// for its nested elements can fill it in.
		/// </summary>
		public static void LoadPivotSource(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			var pivSource = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotSource();
			chart.PivotSource = pivSource;
			pm.Push(pivSource);
		}

		/// <summary>
		/// Like the pivot source, an empty protection object is attached and pushed for its nested
		/// elements to populate.
		/// </summary>
		public static void LoadProtection(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			var protection = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Protection();
			chart.Protection = protection;
			pm.Push(protection);
		}

		/// <summary>
		/// Creates the chart element's object, attaches it as the chart space's Chart and pushes
		/// it, so the plot area, legend and other nested elements read later can find it.
		/// </summary>
		public static void LoadChart(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;
			var chart = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chart == null)
				return;

			var ch = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Chart();
			chart.Chart = ch;
			pm.Push(ch);
		}

		/// <summary>
		/// Every element type listed here can own a shape-properties child. Only the
		/// black-and-white mode attribute is read here; the rest is filled in by handlers for
		/// nested elements after the object is pushed.
		/// </summary>
		public static void LoadSpPr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			System.Type[] supportedHandlerTypes = { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartLines), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBar), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BandFmt), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnitsLbl), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend)
			};

			var pm = partManager as ObjectModelChartPartManager;

			ST_BlackWhiteMode? blackWhiteMode;
			Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeProperties.Read(pm, out blackWhiteMode);
			var spPr = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML { BwMode = blackWhiteMode };

			// The part manager is asked for an enclosing object of one of the listed types that
			// can set properties. If none is returned, the shape properties are still pushed but
			// are not attached to any parent.
			var isetter = pm.GetISupportSetPropertyImpl(supportedHandlerTypes, false);
			if (isetter != null)
				isetter.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SpPr, spPr);

			// The push happens whether or not an owner was found, so nested fill and line elements
			// always have an object to write into.
			pm.Push(spPr);
		}

		/// <summary>
		/// Attaches a text body to whichever listed element encloses it. This list is shorter than
		/// the spPr list: it leaves out the series and marker types and adds CT_LegendEntry.
		/// </summary>
		public static void LoadTxPr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			//CT_DLbls: c:txPr
			//CT_CatAx: c:txPr
			//CT_DateAx: c:txPr
			//CT_DTable: c:txPr
			//CT_DispUnitsLbl: c:txPr
			System.Type[] supportedHandlerTypes = { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnitsLbl), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendEntry)
			};

			var pm = partManager as ObjectModelChartPartManager;

			// No attributes are read here; the body is created empty and filled by handlers for
			// its nested elements after it is pushed.
			var txPr = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML();

			// As in LoadSpPr, a null result leaves the text body unattached, but it is still
			// pushed for its children.
			var isetter = pm.GetISupportSetPropertyImpl(supportedHandlerTypes, false);
			if (isetter != null)
				isetter.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.TxPr, txPr);

			pm.Push(txPr);
		}

		/// <summary>
		/// Unlike the other chart space children, the attributes are read before the chart space
		/// lookup, so the element's data is consumed even when there is no chart space to receive
		/// it.
		/// </summary>
		public static void LoadExternalData(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;

			bool? autoUpdate;
			string rId;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ExternalData.Read(pm, out autoUpdate, out rId);
			var exDat = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ExternalData { Id = rId };
			// AutoUpdate is assigned only when the attribute was present; otherwise the object
			// keeps its default value.
			if (autoUpdate.HasValue)
				exDat.AutoUpdate = autoUpdate.Value;

			var chartSpace = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			// Returning here also skips the push, so elements nested inside externalData have no
			// enclosing object from this handler.
			if (chartSpace == null)
				return;
			chartSpace.ExternalData = exDat;

			pm.Push(exDat);
		}

		/// <summary>
		/// An empty print settings object is attached to the chart space and pushed for its nested
		/// elements. Nothing is attached or pushed when no chart space is found.
		/// </summary>
		public static void LoadPrintSettings(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;

			var printSettings = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PrintSettings();

			var chartSpace = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chartSpace == null)
				return;
			chartSpace.PrintSettings = printSettings;

			pm.Push(printSettings);
		}

		public static void LoadUserShapes(XmlPartManagerBase partManager)
		{
			var pm = partManager as ObjectModelChartPartManager;

			// The relationship id reference is read by the shared DMLChartUtils helper, which
			// returns the object that is stored as UserShapes.
			var userShape = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.DMLChartUtils.Read_CT_RelId(pm);

			var chartSpace = pm.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace>(false);
			if (chartSpace == null)
				return;
			chartSpace.UserShapes = userShape;

			pm.Push(userShape);
		}

		/// <summary>
		/// Gives an extension list to whichever enclosing element of the listed types can accept
		/// it. This is the broadest list in the file, covering chart groups, series, axes, data
		/// references and layout types.
		/// </summary>
		public static void LoadExtLst_Chart(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
		{
			System.Type[] supportedHandlerTypes =
			{
			typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotSource), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Chart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrRef), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrData), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ManualLayout), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaChart), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumRef), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumData), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MultiLvlStrRef), typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MultiLvlStrData), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Area3DChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBars), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Line3DChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterChart), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Pie3DChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DoughnutChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer), 
			typeof (Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface3DChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleChart), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Scaling), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnits), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend), typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendEntry)
			};

			var pm = partManager as ObjectModelChartPartManager;
			var extLst = new Infragistics.Documents.Excel.Serialization.XLSX.CT_ExtensionList();
			// Unlike LoadSpPr and LoadTxPr, a missing owner stops this handler before anything is
			// pushed.
			var isetter = pm.GetISupportSetPropertyImpl(supportedHandlerTypes, false);
			if (isetter == null)
			{
				// In debug builds this assert reports an extLst found under an element not in the
				// list; release builds just return without attaching or pushing the list.
				Debug.Assert(false, "Illegal call with ExtLst");
				return;
			}

			// The owner receives the list under the ExtLst property id before the list is pushed,
			// so its nested extension elements are collected on an object already attached to its
			// parent.
			isetter.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst, extLst);
			pm.Push(extLst);
		}

        #endregion // ChartSpace

        #endregion
	}

	#endregion
}
