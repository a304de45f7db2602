/*
 * These static handlers each process one chart XML element: the manual layout fields, pivot
 * formats, index, markers, data labels and their flags. Each one first finds the object currently
 * being built, using Get<T> for a single parent type or
 * SerializationUtils.GetISupportSetPropertyImpl for a list of allowed parent types. If no suitable
 * parent is current, it returns without reading anything. Otherwise it reads the value through the
 * matching CT_ type's Read and stores it on the parent, either directly or by ElementPropertyIds
 * key. Elements that have children of their own (pivotFmt, marker, dLbl) get a new empty object
 * that is attached and then passed to Push, so the handlers for the nested elements find it as
 * their parent.
 */
using System;

using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using

 Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
internal partial class ChartDeserializer  
{
	/// <summary>
	/// Reads a layout mode enum from the current element and stores it, wrapped in a new
	/// CT_LayoutMode, as XMode of the CT_ManualLayout being built; the Y, W and H mode handlers
	/// below repeat this pattern for their own property.
	/// </summary>
	public static void LoadXMode( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		// The as cast gives null instead of throwing when some other part manager type is passed
		// in.
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		// A misplaced element, one whose current parent is not a manual layout, is skipped without
		// being read.
		if ( resultObject == null ) { return; }
		ST_LayoutMode val;
		// The enum arrives through an out parameter, and the wrapper object is built afterwards
		// from that single value.
		CT_LayoutMode.Read( typedPartManager, out val );
		
		CT_LayoutMode finalObject = new CT_LayoutMode
		{
			Val = val
		};
		
		resultObject.XMode = finalObject;
#endregion //Infragistics Auto-Generated Code

	}

	
	/// <summary>
	/// Same steps as LoadXMode, but the result goes to YMode.
	/// </summary>
	public static void LoadYMode( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		ST_LayoutMode val;
		CT_LayoutMode.Read( typedPartManager, out val );
		
		CT_LayoutMode finalObject = new CT_LayoutMode
		{
			Val = val
		};
		
		resultObject.YMode = finalObject;
#endregion //Infragistics Auto-Generated Code

	}

	
	/// <summary>
	/// Same steps as LoadXMode, but the result goes to WMode.
	/// </summary>
	public static void LoadWMode( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		ST_LayoutMode val;
		CT_LayoutMode.Read( typedPartManager, out val );
		
		CT_LayoutMode finalObject = new CT_LayoutMode
		{
			Val = val
		};
		
		resultObject.WMode = finalObject;
#endregion //Infragistics Auto-Generated Code

	}

	
	/// <summary>
	/// Same steps as LoadXMode, but the result goes to HMode.
	/// </summary>
	public static void LoadHMode( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		ST_LayoutMode val;
		CT_LayoutMode.Read( typedPartManager, out val );
		
		CT_LayoutMode finalObject = new CT_LayoutMode
		{
			Val = val
		};
		
		resultObject.HMode = finalObject;
#endregion //Infragistics Auto-Generated Code

	}

	
	/// <summary>
	/// Unlike the mode handlers, CT_Double.Read returns the finished wrapper, so it is assigned
	/// straight to X of the current manual layout.
	/// </summary>
	public static void LoadX( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		CT_Double finalObject = CT_Double.Read( typedPartManager );
#endregion //Infragistics Auto-Generated Code
		resultObject.X = finalObject;
	}

	/// <summary>
	/// Same as LoadX, storing the value in Y.
	/// </summary>
	public static void LoadY( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		CT_Double finalObject = CT_Double.Read( typedPartManager );
#endregion //Infragistics Auto-Generated Code
		resultObject.Y = finalObject;
	}

	/// <summary>
	/// Same as LoadX, storing the value in W.
	/// </summary>
	public static void LoadW( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		CT_Double finalObject = CT_Double.Read( typedPartManager );
#endregion //Infragistics Auto-Generated Code
		resultObject.W = finalObject;
	}

	/// <summary>
	/// Same as LoadX, storing the value in H.
	/// </summary>
	public static void LoadH( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_ManualLayout resultObject = Get<CT_ManualLayout>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		CT_Double finalObject = CT_Double.Read( typedPartManager );
#endregion //Infragistics Auto-Generated Code
		resultObject.H = finalObject;
	}

	/// <summary>
	/// Starts a new pivot format entry: an empty CT_PivotFmt is appended to the current
	/// CT_PivotFmts list and then pushed, because idx, marker and dLbl all list CT_PivotFmt as an
	/// allowed parent and fill it in afterwards.
	/// </summary>
	public static void LoadPivotFmt( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_PivotFmts resultObject = Get<CT_PivotFmts>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		CT_PivotFmt tempObject = new CT_PivotFmt();
		// The entry goes into the list before any of its children are read, so entries stay in
		// document order and an element with no children still yields an empty entry.
		resultObject.PivotFmt.Add( tempObject );
		Push( typedPartManager, tempObject );
#endregion //Infragistics Auto-Generated Code
	}

	/// <summary>
	/// The idx element can belong to many parent kinds, and the type array lists each of them. The
	/// helper returns the current object only if it matches one of these types, otherwise null. The
	/// value is then stored through SetProperty keyed by ElementPropertyIds.Idx, so each parent
	/// type decides where the index lands.
	/// </summary>
	public static void LoadIdx( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_PivotFmt)
			, typeof(CT_DLbl)
			, typeof(CT_AreaSer)
			, typeof(CT_DPt)
			, typeof(CT_LineSer)
			, typeof(CT_RadarSer)
			, typeof(CT_ScatterSer)
			, typeof(CT_PieSer)
			, typeof(CT_BarSer)
			, typeof(CT_SurfaceSer)
			, typeof(CT_BandFmt)
			, typeof(CT_BubbleSer)
			, typeof(CT_LegendEntry)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		// Reads the element's unsigned integer value into a CT_UnsignedInt.
		CT_UnsignedInt finalObject = CT_UnsignedInt.Read( typedPartManager, false );
#endregion //Infragistics Auto-Generated Code
		// The property id, not the parent's concrete type, selects the target field; this lets one
		// handler serve all thirteen parent types.
		resultObject.SetProperty( ElementPropertyIds.Idx, finalObject );
	}

	/// <summary>
	/// A marker element is read in one of two ways. Under a CT_LineChart it may be a simple
	/// boolean, which is stored as MarkerAsBoolean. Everywhere else, it becomes a CT_Marker_Chart
	/// that is filled by the symbol and size handlers.
	/// </summary>
	public static void LoadMarker( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_PivotFmt)
			, typeof(CT_DPt)
			, typeof(CT_LineSer)
			, typeof(CT_LineChart)
			, typeof(CT_RadarSer)
			, typeof(CT_ScatterSer)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }

		// The braces limit typedResultObject to the line-chart check, so the marker path below
		// works only with the general interface.
		bool tempResult;
		{
			CT_LineChart typedResultObject = resultObject as CT_LineChart;
			if ( typedResultObject != null )
			{
				tempResult = false;
				// When ReadBoolean succeeds for a line chart, for example with a value of true,
				// MarkerAsBoolean becomes true and the method returns, so nothing is pushed. When
				// it fails, control falls through and the line chart gets a full marker object
				// instead.
				if ( CT_Marker_Chart.ReadBoolean( typedPartManager, out tempResult ) )
				{
					typedResultObject.MarkerAsBoolean = tempResult;
					return;
				}
			}
		}

		// Series, data points, pivot formats and line charts whose marker was not read as a
		// boolean all receive an empty marker here.
		CT_Marker_Chart finalObject = new CT_Marker_Chart();
		resultObject.SetProperty( ElementPropertyIds.Marker, finalObject );
#endregion //Infragistics Auto-Generated Code
		// Pushing only after SetProperty means the marker is already attached to its parent when
		// LoadSymbol and LoadSize fill it.
		Push( typedPartManager, finalObject );
	}

	/// <summary>
	/// Creates an empty CT_DLbl under a pivot format or a data label collection and pushes it, so
	/// the delete, numFmt, dLblPos and show-flag handlers below can fill it, since each of them
	/// accepts CT_DLbl as a parent.
	/// </summary>
	public static void LoadDLbl( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_PivotFmt)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_DLbl finalObject = new CT_DLbl();
		resultObject.SetProperty( ElementPropertyIds.DLbl, finalObject );
#endregion //Infragistics Auto-Generated Code
		Push( typedPartManager, finalObject );
	}

	/// <summary>
	/// Reads the marker style enum into a new CT_MarkerStyle and stores it as Symbol on the current
	/// marker; nothing happens if the current object is not a CT_Marker_Chart.
	/// </summary>
	public static void LoadSymbol( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_Marker_Chart resultObject = Get<CT_Marker_Chart>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		ST_MarkerStyle val;
		CT_MarkerStyle.Read( typedPartManager, out val );
		
		CT_MarkerStyle finalObject = new CT_MarkerStyle
		{
			Val = val
		};
		
		resultObject.Symbol = finalObject;
#endregion //Infragistics Auto-Generated Code
	}

	/// <summary>
	/// Reads the marker size and stores it as Size on the current marker, following the same
	/// pattern as LoadSymbol.
	/// </summary>
	public static void LoadSize( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		CT_Marker_Chart resultObject = Get<CT_Marker_Chart>( typedPartManager, false );
		if ( resultObject == null ) { return; }
		// The size is held in a byte, so it can only range from 0 to 255.
		byte val;
		CT_MarkerSize.Read( typedPartManager, out val );
		
		CT_MarkerSize finalObject = new CT_MarkerSize
		{
			Val = val
		};
		
		resultObject.Size = finalObject;
#endregion //Infragistics Auto-Generated Code
	}

	/// <summary>
	/// The delete flag is shared by single labels, label collections, all four axis types and
	/// legend entries, and is stored under the Delete property id.
	/// </summary>
	public static void LoadDelete( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
			, typeof(CT_ValAx)
			, typeof(CT_CatAx)
			, typeof(CT_DateAx)
			, typeof(CT_SerAx)
			, typeof(CT_LegendEntry)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		// The boolean is read with the chart namespace context passed to CT_Boolean.Read.
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.Delete, finalObject );
	}

	/// <summary>
	/// Reads a number format into a CT_NumFmt_Chart for a label, trendline label, label collection
	/// or any of the four axis types.
	/// </summary>
	public static void LoadNumFmt( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_TrendlineLbl)
			, typeof(CT_DLbls)
			, typeof(CT_ValAx)
			, typeof(CT_CatAx)
			, typeof(CT_DateAx)
			, typeof(CT_SerAx)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		string val_FormatCode;
		bool val_SourceLinked;
		// Both attributes come back through out parameters, the format code as a string and the
		// source-linked flag as a bool, and are copied into the new object below.
		CT_NumFmt_Chart.Read( partManager, out val_FormatCode, out val_SourceLinked );
		
		CT_NumFmt_Chart finalObject = new CT_NumFmt_Chart
		{
			FormatCode = val_FormatCode
			, SourceLinked = val_SourceLinked
		};
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.NumFmt, finalObject );
	}

	/// <summary>
	/// Reads a label position enum into a CT_DLblPos for a single label or a label collection, and
	/// stores it under DLblPos.
	/// </summary>
	public static void LoadDLblPos( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		ST_DLblPos val;
		CT_DLblPos.Read( typedPartManager, out val );
		
		CT_DLblPos finalObject = new CT_DLblPos
		{
			Val = val
		};
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.DLblPos, finalObject );
	}

	/// <summary>
	/// Reads the show-legend-key flag. This handler and the four show handlers after it are
	/// identical apart from the property id, and each accepts only a single label or a label
	/// collection as parent.
	/// </summary>
	public static void LoadShowLegendKey( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.ShowLegendKey, finalObject );
	}

	/// <summary>
	/// Reads the show-value flag as a chart-namespace boolean for the current label or collection.
	/// </summary>
	public static void LoadShowVal( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.ShowVal, finalObject );
	}

	/// <summary>
	/// Reads the show-category-name flag the same way, storing it under ShowCatName.
	/// </summary>
	public static void LoadShowCatName( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.ShowCatName, finalObject );
	}

	/// <summary>
	/// Reads the show-series-name flag the same way, storing it under ShowSerName.
	/// </summary>
	public static void LoadShowSerName( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.ShowSerName, finalObject );
	}

	/// <summary>
	/// Reads the show-percent flag the same way, storing it under ShowPercent.
	/// </summary>
	public static void LoadShowPercent( XmlPartManagerBase partManager )
	{   
#region Infragistics Auto-Generated Code
		ObjectModelChartPartManager typedPartManager = partManager as ObjectModelChartPartManager;


		ISupportSetProperty resultObject = 
		SerializationUtils.GetISupportSetPropertyImpl(
		typedPartManager,
		new Type[]
		{
			typeof(CT_DLbl)
			, typeof(CT_DLbls)
		}
		, false
		);
		
		if ( resultObject == null ) { return; }
		CT_Boolean finalObject = CT_Boolean.Read( typedPartManager, ElementNamespaceContext.Chart );
#endregion //Infragistics Auto-Generated Code
		resultObject.SetProperty( ElementPropertyIds.ShowPercent, finalObject );
	}
}
		

}
