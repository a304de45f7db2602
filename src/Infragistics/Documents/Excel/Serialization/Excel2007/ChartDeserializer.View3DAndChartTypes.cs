/*
 * Deserializes chart XML elements into the chart object model: 3-D view settings, data label
 * options, picture fill options and the plot area's chart-type groups. Each public static loader
 * receives the part manager and casts it to ObjectModelChartPartManager. It then finds its parent
 * object with Get<T> or with SerializationUtils.GetISupportSetPropertyImpl over a list of
 * candidate owner types, and returns without reading when no parent is found. Leaf loaders read
 * one value and store it on that parent. Container loaders (picture options and every chart type)
 * create a new object, attach it and Push it, so loaders for nested elements can find it through
 * Get<T>.
 */
using System;
using System.Collections.Generic;

#region Using Statements

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

#endregion // Using Statements


namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region ChartDeserializer Class
	/// <summary>
	/// A class used for deserialization of a <see cref="T:XLSXFileFormat"/>.
	/// </summary>
	internal partial class ChartDeserializer
	{
			#region LoadShowBubbleSize

		/// <summary>
		/// Stores a boolean on whichever data label owner the lookup finds, either a single label
		/// (CT_DLbl) or the label collection (CT_DLbls); going through SetProperty with
		/// ElementPropertyIds.ShowBubbleSize lets one loader serve both owner types without knowing
		/// which one it got.
		/// </summary>
		public static void LoadShowBubbleSize( XmlPartManagerBase partManager )
		{
			// The as cast yields null for any manager that is not an ObjectModelChartPartManager,
			// and that result is what every later call in this method receives.
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var types = new Type[] { typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl ), typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls ) };
			var isupl = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( omManager, types, false );

			// With no matching owner the element is skipped: nothing is read from it and nothing
			// is set.
			if ( isupl == null )
				return;

			// CT_Boolean.Read interprets the current element in the chart namespace context; its
			// result is handed to SetProperty as is.
			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read( omManager, Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart );
			isupl.SetProperty( Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ShowBubbleSize, val );
		}
		#endregion // LoadShowBubbleSize

			#region LoadSeparator

		/// <summary>
		/// Uses the same owner lookup as LoadShowBubbleSize, but the value is the current element's
		/// text, stored as a string without any parsing.
		/// </summary>
		public static void LoadSeparator( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var types = new Type[] { typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl ), typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls ) };
			var isupl = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( omManager, types, false );

			if ( isupl == null )
				return;

			string separator = omManager.XmlReadManager.CurrentElementValue;
			isupl.SetProperty( Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Separator, separator );
		}
		#endregion // LoadSeparator

			#region LoadRotX

		/// <summary>
		/// Reads the element's value as an sbyte, so by its C# type it holds -128 to 127, and wraps
		/// it in a new CT_RotX set on the 3-D view; a second RotX element for the same view
		/// replaces the first.
		/// </summary>
		public static void LoadRotX( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			// Get<CT_View3D> supplies the view object made available by an enclosing loader; if
			// there is none, the element is ignored and its value is never read.
			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			sbyte val;
			// Read delivers the raw value through the out parameter rather than returning a
			// wrapper object, so a fresh CT_RotX is built here to carry it.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotX.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotX( )
			{
				Val = val
			};

			view3D.RotX = deserValueType;
		}
		#endregion // LoadRotX

			#region LoadHPercent

		/// <summary>
		/// Follows the same read-wrap-assign pattern as LoadRotX, but the value is an unsigned
		/// 16-bit number (0 to 65535 by its C# type) wrapped in CT_HPercent.
		/// </summary>
		public static void LoadHPercent( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			ushort val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_HPercent.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_HPercent( )
			{
				Val = val
			};

			view3D.HPercent = deserValueType;
		}
		#endregion // LoadHPercent

			#region LoadRotY

		/// <summary>
		/// Unlike RotX, which is signed, RotY is read as a ushort, so a negative value cannot be
		/// represented in the wrapper built here.
		/// </summary>
		public static void LoadRotY( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			ushort val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotY.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RotY( )
			{
				Val = val
			};

			view3D.RotY = deserValueType;
		}
		#endregion // LoadRotY

			#region LoadDepthPercent

		/// <summary>
		/// Same pattern as LoadHPercent; the ushort value is wrapped in CT_DepthPercent and
		/// replaces any depth already set on the view.
		/// </summary>
		public static void LoadDepthPercent( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			ushort val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DepthPercent.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DepthPercent( )
			{
				Val = val
			};

			view3D.DepthPercent = deserValueType;
		}
		#endregion // LoadDepthPercent

			#region LoadRAngAx

		/// <summary>
		/// The boolean object returned by CT_Boolean.Read is assigned directly to RAngAx, with no
		/// extra wrapper, unlike the numeric view settings above.
		/// </summary>
		public static void LoadRAngAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read( omManager, Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart );
			view3D.RAngAx = val;
		}
		#endregion // LoadRAngAx

			#region LoadPerspective

		/// <summary>
		/// Perspective is read as a byte, so by its C# type it holds 0 to 255, before being wrapped
		/// in CT_Perspective.
		/// </summary>
		public static void LoadPerspective( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var view3D = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D>( omManager, false );
			if ( view3D == null )
				return;

			byte val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Perspective.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Perspective( )
			{
				Val = val
			};

			view3D.Perspective = deserValueType;
		}
		#endregion // LoadPerspective

			#region LoadThickness

		/// <summary>
		/// The parent here is the chart surface (CT_Surface), not the 3-D view; the CT_UnsignedInt
		/// object returned by Read is stored as the thickness without further wrapping.
		/// </summary>
		public static void LoadThickness( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var surface = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface>( omManager, false );
			if ( surface == null )
				return;

			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt.Read( omManager, false );
			surface.Thickness = val;
		}
		#endregion // LoadThickness

			#region LoadPictureOptions

		/// <summary>
		/// Creates the picture options container for any of four owners (surface, area series, data
		/// point or bar series) and pushes it. The ApplyTo*, PictureFormat and PictureStackUnit
		/// loaders below then fill it from its child elements.
		/// </summary>
		public static void LoadPictureOptions( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var types = new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarSer ) };
			var isupl = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl( omManager, types, false );

			if ( isupl == null )
				return;

			// The object starts empty and is attached before any child is read, so the owner holds
			// it even if the element has no children.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions deser = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions( );
			isupl.SetProperty( Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PictureOptions, deser );
			// Pushing makes this object the target of Get<CT_PictureOptions> in the child loaders;
			// without it they find no parent and drop their values.
			Push( omManager, deser );
		}
		#endregion // LoadPictureOptions

			#region LoadApplyToFront

		/// <summary>
		/// Sets the ApplyToFront flag on the picture options pushed by LoadPictureOptions; when no
		/// such object is available the element is ignored.
		/// </summary>
		public static void LoadApplyToFront( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var pictOptionsType = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions>( omManager, false );
			if ( pictOptionsType == null )
				return;

			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read( omManager, Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart );
			pictOptionsType.ApplyToFront = val;
		}
		#endregion // LoadApplyToFront

			#region LoadApplyToSides

		/// <summary>
		/// Same as LoadApplyToFront, but for the ApplyToSides flag.
		/// </summary>
		public static void LoadApplyToSides( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var pictOptionsType = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions>( omManager, false );
			if ( pictOptionsType == null )
				return;

			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read( omManager, Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart );
			pictOptionsType.ApplyToSides = val;
		}
		#endregion // LoadApplyToSides

			#region LoadApplyToEnd

		/// <summary>
		/// Same as LoadApplyToFront, but for the ApplyToEnd flag.
		/// </summary>
		public static void LoadApplyToEnd( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var pictOptionsType = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions>( omManager, false );
			if ( pictOptionsType == null )
				return;

			var val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read( omManager, Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart );
			pictOptionsType.ApplyToEnd = val;
		}
		#endregion // LoadApplyToEnd

			#region LoadPictureFormat

		/// <summary>
		/// Reads the format as an ST_PictureFormat enumeration value and wraps it in
		/// CT_PictureFormat, following the same out-parameter pattern as the numeric loaders.
		/// </summary>
		public static void LoadPictureFormat( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var pictOptionsType = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions>( omManager, false );
			if ( pictOptionsType == null )
				return;

			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_PictureFormat val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureFormat.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureFormat( )
			{
				Val = val
			};

			pictOptionsType.PictureFormat = deserValueType;
		}
		#endregion // LoadPictureFormat

			#region LoadPictureStackUnit

		/// <summary>
		/// The stack unit is read as a double and wrapped in CT_PictureStackUnit on the pushed
		/// picture options.
		/// </summary>
		public static void LoadPictureStackUnit( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var pictOptionsType = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureOptions>( omManager, false );
			if ( pictOptionsType == null )
				return;

			double val;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureStackUnit.Read( omManager, out val );
			var deserValueType = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureStackUnit( )
			{
				Val = val
			};

			pictOptionsType.PictureStackUnit = deserValueType;
		}
		#endregion // LoadPictureStackUnit

			#region LoadAreaChart

		/// <summary>
		/// Creates an area chart group whose AxId and ExtLst lists start empty, so nested loaders
		/// can append axis ids and extensions. It then places the group in the plot area and pushes
		/// it as the parent for nested elements.
		/// </summary>
		public static void LoadAreaChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var areaChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			// The first area chart goes to AreaChart and every later one to AreaChart2. With three
			// area charts, the third replaces the second in that slot, while Charts still lists
			// all three.
			if ( plotArea.AreaChart == null )
				plotArea.AreaChart = areaChart;
			else
				plotArea.AreaChart2 = areaChart;

			// Charts collects every chart group in the order the loaders run, independent of which
			// named slot, if any, also holds it.
			plotArea.Charts.Add( areaChart );
			Push( omManager, areaChart );
		}
		#endregion // LoadAreaChart

			#region LoadArea3DChart

		/// <summary>
		/// There is only one Area3DChart slot, so a later 3-D area chart replaces the earlier one
		/// there; both remain in Charts.
		/// </summary>
		public static void LoadArea3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var areaChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Area3DChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			plotArea.Area3DChart = areaChart;
			plotArea.Charts.Add( areaChart );
			Push( omManager, areaChart );
		}
		#endregion // LoadArea3DChart

			#region LoadLineChart

		/// <summary>
		/// Same slot rule as LoadAreaChart: LineChart first, then LineChart2 for every later line
		/// chart.
		/// </summary>
		public static void LoadLineChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var lineChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			if ( plotArea.LineChart == null )
				plotArea.LineChart = lineChart;
			else
				plotArea.LineChart2 = lineChart;

			plotArea.Charts.Add( lineChart );
			Push( omManager, lineChart );
		}
		#endregion // LoadLineChart

			#region LoadLine3DChart

		/// <summary>
		/// Single slot like LoadArea3DChart; AxId and ExtLst are created empty for nested loaders
		/// to fill.
		/// </summary>
		public static void LoadLine3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var line3DChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Line3DChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			plotArea.Line3DChart = line3DChart;
			plotArea.Charts.Add( line3DChart );
			Push( omManager, line3DChart );
		}
		#endregion // LoadLine3DChart

			#region LoadStockChart

		/// <summary>
		/// Besides AxId and ExtLst, the stock chart also starts with an empty Ser list of
		/// CT_LineSer, so its series elements have a list to be added to.
		/// </summary>
		public static void LoadStockChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var stockChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				Ser = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			plotArea.StockChart = stockChart;
			plotArea.Charts.Add( stockChart );
			Push( omManager, stockChart );
		}
		#endregion // LoadStockChart

			#region LoadRadarChart

		/// <summary>
		/// Radar charts have four slots filled in order. For example, with RadarChart and
		/// RadarChart2 already set, the next one lands in RadarChart3. A fifth matches no branch
		/// and is kept only in Charts.
		/// </summary>
		public static void LoadRadarChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var radarChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarChart( )
			{
				Ser = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer>( ),
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			if ( plotArea.RadarChart == null )
				plotArea.RadarChart = radarChart;
			else if ( plotArea.RadarChart2 == null )
				plotArea.RadarChart2 = radarChart;
			else if ( plotArea.RadarChart3 == null )
				plotArea.RadarChart3 = radarChart;
			else if ( plotArea.RadarChart4 == null )
				plotArea.RadarChart4 = radarChart;

			plotArea.Charts.Add( radarChart );
			Push( omManager, radarChart );
		}
		#endregion // LoadRadarChart

			#region LoadScatterChart

		/// <summary>
		/// Same four-slot rule as LoadRadarChart. The Ser list of CT_ScatterSer starts empty
		/// together with AxId and ExtLst.
		/// </summary>
		public static void LoadScatterChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var scatterChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterChart( )
			{
				AxId = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( ),
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( ),
				Ser = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer>( )
			};

			if ( plotArea.ScatterChart == null )
				plotArea.ScatterChart = scatterChart;
			else if ( plotArea.ScatterChart2 == null )
				plotArea.ScatterChart2 = scatterChart;
			else if ( plotArea.ScatterChart3 == null )
				plotArea.ScatterChart3 = scatterChart;
			else if ( plotArea.ScatterChart4 == null )
				plotArea.ScatterChart4 = scatterChart;

			plotArea.Charts.Add( scatterChart );
			Push( omManager, scatterChart );
		}
		#endregion // LoadScatterChart

			#region LoadPieChart

		/// <summary>
		/// Only ExtLst is created up front here. Pie charts have two slots, so a third pie chart
		/// fills neither and appears only in Charts.
		/// </summary>
		public static void LoadPieChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var pieChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieChart( )
			{
				ExtLst = new List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>( )
			};

			if ( plotArea.PieChart == null )
				plotArea.PieChart = pieChart;
			else if ( plotArea.PieChart2 == null )
				plotArea.PieChart2 = pieChart;

			plotArea.Charts.Add( pieChart );
			Push( omManager, pieChart );
		}
		#endregion // LoadPieChart

			#region LoadPie3DChart

		/// <summary>
		/// No lists are created for the 3-D pie chart. Its single slot is replaced by any later 3-D
		/// pie chart, while Charts keeps every one.
		/// </summary>
		public static void LoadPie3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager omManager = partManager as ObjectModelChartPartManager;

			var plotArea = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea>( omManager, false );
			if ( plotArea == null )
				return;

			var pie3DChart = new Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Pie3DChart( );

			plotArea.Pie3DChart = pie3DChart;
			plotArea.Charts.Add( pie3DChart );
			Push( omManager, pie3DChart );
		}
		#endregion // LoadPie3DChart
	}
	#endregion // ChartDeserializer Class
}
