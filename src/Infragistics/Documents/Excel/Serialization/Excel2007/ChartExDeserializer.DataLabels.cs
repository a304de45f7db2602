/*
 * Builds the chart-extension object model while its XML is read: each static Load method handles
 * one element, looks up the model object of the enclosing element through Get or
 * SerializationUtils.GetISupportSetPropertyImpl, reads the element's attributes through the
 * matching CT_ or ST_ Read helper, and attaches a new object to that parent. Handlers for elements
 * with children (dataLabels, layoutPr, the color and position holders, dataLabel, binning,
 * geography, subtotals) Push their new object so that later child handlers can find it as their
 * parent. A child handler therefore only changes the model when its parent's handler ran earlier
 * and pushed. When no parent is found a handler returns without touching the model, so that
 * element is dropped. Single-valued properties are overwritten by a repeated element, while axis
 * ids, data labels and hidden labels are appended to lists in document order.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using CT_NumberColorPosition = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_NumberColorPosition;
using CT_PercentageColorPosition = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_PercentageColorPosition;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		#region Static Methods

		#region 'series' context

		#region LoadDataLabels

		/// <summary>
		/// Handles a series' data-labels element: reads its optional position, replaces the series'
		/// DataLabels with a new holder, and pushes it so that LoadDataLabel, LoadDataLabelHidden,
		/// LoadNumFmt, LoadVisibility and LoadSeparator can attach to it.
		/// </summary>
		public static void LoadDataLabels( XmlPartManagerBase partManager )
		{
			#region .retrieve values .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// Without an enclosing series there is nowhere to store the labels, so the element is
			// ignored.
			CT_Series ctSeries = Get<CT_Series>( objectModelPartManager, true );
			if ( ctSeries == null )
				return;

			// values here
			ST_DataLabelPos? pos;
			// pos stays null when the attribute is absent, and that null is stored as is.
			CT_DataLabels.Read( objectModelPartManager, out pos );

			// set object model
			CT_DataLabels ctDataLabels = new CT_DataLabels();
			ctDataLabels.Pos = pos;
			// A second data-labels element in the same series replaces the first, together with
			// any labels already added to it.
			ctSeries.DataLabels = ctDataLabels;

			// push
			Push( objectModelPartManager, ctDataLabels );

			#endregion // .retrieve values .push values
		}

		#endregion // LoadDataLabels

		#region LoadDataId

		/// <summary>
		/// Reads the series' data id attribute into a new CT_DataId on the current series; nothing
		/// is pushed because the element has no children handled here.
		/// </summary>
		public static void LoadDataId( XmlPartManagerBase partManager )
		{
			#region .retrieve values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Series ctSeries = Get<CT_Series>( objectModelPartManager, true );
			if ( ctSeries == null )
				return;

			// values here
			uint val;
			CT_DataId.Read( objectModelPartManager, out val );

			// set object model values
			CT_DataId ctDataId = new CT_DataId();
			ctDataId.Val = val;
			// Replaces any data id set by an earlier element in the same series.
			ctSeries.DataId = ctDataId;

			#endregion // .retrieve values
		}

		#endregion // LoadDataId

		#region LoadLayouPr

		/// <summary>
		/// Creates an empty layout-properties holder on the series and pushes it, which is what the
		/// 'layoutPr' handlers below, and the layout branch of LoadVisibility, look up as their
		/// parent.
		/// </summary>
		public static void LoadLayoutPr( XmlPartManagerBase partManager )
		{
			#region .create object model .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Series ctSeries = Get<CT_Series>( objectModelPartManager, true );
			if ( ctSeries == null )
				return;

			// create object model
			CT_SeriesLayoutProperties ctSeriesLayoutProperties = new CT_SeriesLayoutProperties();
			// Attributes of the element are not read; all content arrives through the child
			// handlers.
			ctSeries.LayoutPr = ctSeriesLayoutProperties;

			// push
			Push( objectModelPartManager, ctSeriesLayoutProperties );

			#endregion // .create object model .push values
		}

		#endregion // LoadLayouPr

		#region LoadAxisId

		/// <summary>
		/// Appends one axis id to the current series; a series with two axisId elements ends up
		/// with two entries in the order they appear.
		/// </summary>
		public static void LoadAxisId( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Series ctSeries = Get<CT_Series>( objectModelPartManager, true );
			if ( ctSeries == null )
				return;

			// values here
			ST_AxisId val = ST_AxisId.Read( objectModelPartManager );

			// Added rather than assigned, so repeated elements accumulate instead of overwriting.
			ctSeries.AxisIds.Add( val );

			#endregion // .retrieve values .set object model values
		}

		#endregion // LoadAxisId

		#endregion // 'series' context

		#region 'colors' context

		#region LoadMinColor

		/// <summary>
		/// Creates the fill for the lowest value color on the enclosing value-color set and pushes
		/// it, so the color's own child elements are read into it.
		/// </summary>
		public static void LoadMinColor( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColors ctValueColors = Get<CT_ValueColors>( objectModelPartManager, true );
			if ( ctValueColors == null )
				return;

			// create object model
			CT_SolidColorFillProperties ctSolidColorFillProperties = new CT_SolidColorFillProperties();
			// A repeated minColor element replaces the earlier fill.
			ctValueColors.MinColor = ctSolidColorFillProperties;

			// push
			Push( objectModelPartManager, ctSolidColorFillProperties );

			#endregion // .create object model .push
		}

		#endregion // LoadMinColor

		#region LoadMidColor

		/// <summary>
		/// Same pattern as LoadMinColor, but for the middle color slot.
		/// </summary>
		public static void LoadMidColor( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColors ctValueColors = Get<CT_ValueColors>( objectModelPartManager, true );
			if ( ctValueColors == null )
				return;

			// create object model
			CT_SolidColorFillProperties ctSolidColorFillProperties = new CT_SolidColorFillProperties();
			ctValueColors.MidColor = ctSolidColorFillProperties;

			// push
			Push( objectModelPartManager, ctSolidColorFillProperties );

			#endregion // .create object model .push
		}

		#endregion // LoadMidColor

		#region LoadMaxColor

		/// <summary>
		/// Same pattern as LoadMinColor, but for the highest color slot.
		/// </summary>
		public static void LoadMaxColor( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColors ctValueColors = Get<CT_ValueColors>( objectModelPartManager, true );
			if ( ctValueColors == null )
				return;

			// create object model
			CT_SolidColorFillProperties ctSolidColorFillProperties = new CT_SolidColorFillProperties();
			ctValueColors.MaxColor = ctSolidColorFillProperties;

			// push
			Push( objectModelPartManager, ctSolidColorFillProperties );

			#endregion // .create object model .push
		}

		#endregion // LoadMaxColor

		#region LoadMin

		/// <summary>
		/// Creates the lower end position of a value-color scale and pushes it; LoadExtremeValue,
		/// LoadNumber and LoadPercent then fill it in.
		/// </summary>
		public static void LoadMin( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColorPositions ctValueColorPositions = Get<CT_ValueColorPositions>( objectModelPartManager, true );
			if ( ctValueColorPositions == null )
				return;

			// create object model
			CT_ValueColorEndPosition ctValueColorEndPosition = new CT_ValueColorEndPosition();
			// The lower and upper ends share CT_ValueColorEndPosition, so LoadMax uses the same
			// type for the other end.
			ctValueColorPositions.Min = ctValueColorEndPosition;

			// push
			Push( objectModelPartManager, ctValueColorEndPosition );

			#endregion // .create object model .push
		}

		#endregion // LoadMin

		#region LoadMid

		/// <summary>
		/// Creates the middle position, a different type from the two ends; it is pushed so
		/// LoadNumber and LoadPercent can target it, but LoadExtremeValue looks only for an end
		/// position.
		/// </summary>
		public static void LoadMid( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColorPositions ctValueColorPositions = Get<CT_ValueColorPositions>( objectModelPartManager, true );
			if ( ctValueColorPositions == null )
				return;

			// create object model			
			CT_ValueColorMiddlePosition ctValueColorEndPosition = new CT_ValueColorMiddlePosition();
			// Replaces any middle position loaded earlier for this set.
			ctValueColorPositions.Mid = ctValueColorEndPosition;

			// push
			Push( objectModelPartManager, ctValueColorEndPosition );

			#endregion // .create object model .push
		}

		#endregion // LoadMid

		#region LoadMax

		/// <summary>
		/// Same pattern as LoadMin, stored in the Max slot.
		/// </summary>
		public static void LoadMax( XmlPartManagerBase partManager )
		{
			#region .create object model .push

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColorPositions ctValueColorPositions = Get<CT_ValueColorPositions>( objectModelPartManager, true );
			if ( ctValueColorPositions == null )
				return;

			// create object model
			CT_ValueColorEndPosition ctValueColorEndPosition = new CT_ValueColorEndPosition();
			ctValueColorPositions.Max = ctValueColorEndPosition;

			// push
			Push( objectModelPartManager, ctValueColorEndPosition );

			#endregion // .create object model .push
		}

		#endregion // LoadMax

		#region LoadExtremeValue

		/// <summary>
		/// Marks the enclosing end position as using the extreme value; the new object has no
		/// attributes read, so its presence is the only information kept.
		/// </summary>
		public static void LoadExtremeValue( XmlPartManagerBase partManager )
		{
			#region .create object model values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_ValueColorEndPosition ctValueColorEndPosition = Get<CT_ValueColorEndPosition>( objectModelPartManager, true );
			if ( ctValueColorEndPosition == null )
				return;

			// create object model values
			CT_ExtremeValueColorPosition ctExtremeValueColorPosition = new CT_ExtremeValueColorPosition();
			// Outside an end position, for example inside a middle position, the element is
			// ignored by the null check above.
			ctValueColorEndPosition.ExtremeValue = ctExtremeValueColorPosition;

			#endregion // .create object model values
		}

		#endregion // LoadExtremeValue

		#region LoadNumber

		/// <summary>
		/// Reads a numeric position value and hands it to whichever of an end position or middle
		/// position encloses it, through SetProperty with the Number id.
		/// </summary>
		public static void LoadNumber( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			// Only these two parent types are accepted; any other enclosing object leaves parent
			// null and the value is discarded.
			Type[] validChilds = { typeof( CT_ValueColorEndPosition ), typeof( CT_ValueColorMiddlePosition ) };
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// values here
			double val;
			CT_NumberColorPosition.Read( objectModelPartManager, out val );

			// set object model
			CT_NumberColorPosition ctNumberColorPosition = new CT_NumberColorPosition() { Val = val };

			// The value is read before the parent is checked, so a number with no valid parent is
			// parsed and then dropped.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( objectModelPartManager, validChilds, false );
			if ( parent != null )
				parent.SetProperty( ElementPropertyIds.Number, ctNumberColorPosition );

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadNumber

		#region LoadPercent

		/// <summary>
		/// Same flow as LoadNumber, but the value is wrapped as a percentage position and set under
		/// the Percent id.
		/// </summary>
		public static void LoadPercent( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			Type[] validChilds = { typeof( CT_ValueColorEndPosition ), typeof( CT_ValueColorMiddlePosition ) };
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// values here
			double val;
			CT_PercentageColorPosition.Read( objectModelPartManager, out val );

			// set object model
			CT_PercentageColorPosition ctPercentageColorPosition = new CT_PercentageColorPosition() { Val = val };

			// A missing parent discards the percentage without error.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( objectModelPartManager, validChilds, false );
			if ( parent != null )
				parent.SetProperty( ElementPropertyIds.Percent, ctPercentageColorPosition );

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadPercent

		#endregion // 'colors' context

		#region 'labels' context

		#region LoadNumFmt

		/// <summary>
		/// Reads a number format (format code and optional source-linked flag) and gives it to the
		/// nearest data-labels holder, single data label, or axis.
		/// </summary>
		public static void LoadNumFmt( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			// Three possible parents, so one handler serves number formats in all of these
			// contexts.
			Type[] validChilds = { typeof( CT_DataLabels ), typeof( CT_DataLabel ), typeof( CT_Axis ) };
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// values here
			string formatCode;
			bool? sourceLinked;
			// sourceLinked stays null when the attribute is missing, so the stored format keeps
			// that distinction.
			CT_NumberFormat.Read( objectModelPartManager, out formatCode, out sourceLinked );

			// set object model
			CT_NumberFormat ctNumberFormat = new CT_NumberFormat();
			ctNumberFormat.FormatCode = formatCode;
			ctNumberFormat.SourceLinked = sourceLinked;

			// Which of the three types receives the format is decided by the lookup, not by this
			// method; if none is found the format is dropped.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( objectModelPartManager, validChilds, false );
			if ( parent != null )
				parent.SetProperty( ElementPropertyIds.NumFmt, ctNumberFormat );

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadNumFmt

		#region LoadVisibility

		/// <summary>
		/// One element name, two meanings: inside layout properties it is read as series element
		/// visibilities, otherwise as data-label visibilities for a data-labels holder or single
		/// label.
		/// </summary>
		public static void LoadVisibility( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			Type[] validChilds = { typeof( CT_DataLabels ), typeof( CT_DataLabel ) };
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// Checked first, so when layout properties are found the label branch is never
			// reached.
			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, false );
			if ( ctSeriesLayoutProperties != null )
			{
				// Assigned directly, replacing any visibility set earlier on these layout
				// properties.
				CT_SeriesElementVisibilities fromDataLabel = CT_SeriesElementVisibilities.Read( objectModelPartManager );
				ctSeriesLayoutProperties.Visibility = fromDataLabel;
				return;
			}
			else
			{

				// Reached only when no layout properties were found; a label-less context drops
				// the element.
				ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( objectModelPartManager, validChilds, false );
				if ( parent == null )
					return;

				// values here
				bool? seriesName;
				bool? categoryName;
				bool? value;
				// Each of the three flags stays null when its attribute is absent, so unset and
				// false stay distinct.
				CT_DataLabelVisibilities.Read( objectModelPartManager, out seriesName, out categoryName, out value );

				// - create object model
				CT_DataLabelVisibilities ctDataLabelVisibilities = new CT_DataLabelVisibilities()
				{
					Value = value,
					CategoryName = categoryName,
					SeriesName = seriesName
				};

				// set object model value(s)
				parent.SetProperty( ElementPropertyIds.Visibility, ctDataLabelVisibilities );
			}

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadVisibility

		#region LoadSeparator

		/// <summary>
		/// Takes the element's text as the label separator and sets it on the enclosing data-labels
		/// holder or single data label.
		/// </summary>
		public static void LoadSeparator( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			Type[] validChilds = { typeof( CT_DataLabels ), typeof( CT_DataLabel ) };
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// values here
			string separator = partManager.XmlReadManager.CurrentElementValue;

			// Without a valid parent the separator text is read but discarded.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( objectModelPartManager, validChilds, false );
			if ( parent != null )
				parent.SetProperty( ElementPropertyIds.Separator, separator );

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadSeparator

		#region LoadDataLabel

		/// <summary>
		/// Adds one per-index label override to the enclosing data-labels holder and pushes it, so
		/// the label's own format, visibility and separator elements go to this label rather than
		/// the holder.
		/// </summary>
		public static void LoadDataLabel( XmlPartManagerBase partManager )
		{
			#region .retrieve values .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_DataLabels ctDataLabels = Get<CT_DataLabels>( objectModelPartManager, true );
			if ( ctDataLabels == null )
				return;

			// values here
			uint idx;
			ST_DataLabelPos? pos;
			// idx picks which data point the label applies to; pos stays null when no position
			// attribute is given.
			CT_DataLabel.Read( objectModelPartManager, out idx, out pos );

			// set object model
			CT_DataLabel ctDataLabel = new CT_DataLabel()
			{
				Idx = idx,
				Pos = pos
			};
			// Appended, so several dataLabel elements with the same idx all stay in the list.
			ctDataLabels.DataLabels.Add( ctDataLabel );

			// push
			Push( objectModelPartManager, ctDataLabel );

			#endregion // .retrieve values .push values
		}

		#endregion // LoadDataLabel

		#region LoadDataLabelHidden

		/// <summary>
		/// Records that the label for one data point index is hidden by appending it to the
		/// holder's hidden list.
		/// </summary>
		public static void LoadDataLabelHidden( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// values here
			uint idx;
			CT_DataLabelHidden.Read( objectModelPartManager, out idx );

			// set object model
			CT_DataLabelHidden ctDataLabelHidden = new CT_DataLabelHidden() { Idx = idx };

			// Unlike most handlers here, the attributes are read before the parent check, so a
			// missing holder only loses the already-built object.
			CT_DataLabels ctDataLabels = Get<CT_DataLabels>( objectModelPartManager, true );
			if ( ctDataLabels == null )
				return;
			ctDataLabels.HiddenDataLabels.Add( ctDataLabelHidden );

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadDataLabelHidden

		#endregion // 'labels' context

		#region 'layoutPr' context

		#region LoadParentLabelLayout

		/// <summary>
		/// Reads the parent-label layout choice into the pushed layout properties of the series.
		/// </summary>
		public static void LoadParentLabelLayout( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			ST_ParentLabelLayout val;
			// The enum is always read; the layout object is stored with whatever value Read
			// returns.
			CT_ParentLabelLayout.Read( objectModelPartManager, out val );

			// set object model
			CT_ParentLabelLayout ctParentLabelLayout = new CT_ParentLabelLayout() { Val = val };
			ctSeriesLayoutProperties.ParentLabelLayout = ctParentLabelLayout;

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadParentLabelLayout

		#region LoadRegionLabelLayout

		/// <summary>
		/// Same pattern as LoadParentLabelLayout, for the region-label layout.
		/// </summary>
		public static void LoadRegionLabelLayout( XmlPartManagerBase partManager )
		{
			#region .retrieve values .set object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			ST_RegionLabelLayout val;
			CT_RegionLabelLayout.Read( objectModelPartManager, out val );

			// set object model
			CT_RegionLabelLayout ctRegionLabelLayout = new CT_RegionLabelLayout() { Val = val };
			ctSeriesLayoutProperties.RegionLabelLayout = ctRegionLabelLayout;

			#endregion // .retrieve values .set object model
		}

		#endregion // LoadRegionLabelLayout

		#region LoadAggregation

		/// <summary>
		/// Marks the layout properties as aggregated by attaching an empty aggregation object; its
		/// presence is the only information kept.
		/// </summary>
		public static void LoadAggregation( XmlPartManagerBase partManager )
		{
			#region .create object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			// create object model
			CT_Aggregation ctAggregation = new CT_Aggregation();
			// Aggregation and binning are separate properties here, so loading one does not clear
			// the other.
			ctSeriesLayoutProperties.Aggregation = ctAggregation;

			#endregion // .create object model
		}

		#endregion // LoadAggregation

		#region LoadBinning

		/// <summary>
		/// Builds binning settings from the element's attributes, attaches them and pushes them so
		/// LoadBinSize can add the bin size.
		/// </summary>
		public static void LoadBinning( XmlPartManagerBase partManager )
		{
			#region .create object model .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			// create object model
			CT_Binning ctBinning = CT_Binning.Read( objectModelPartManager );
			// LoadBinSize finds this object only because it is pushed right after being stored.
			ctSeriesLayoutProperties.Binning = ctBinning;

			// push
			Push( objectModelPartManager, ctBinning );

			#endregion // .create object model .push values
		}

		#endregion // LoadBinning

		#region LoadGeography

		/// <summary>
		/// Reads geography settings from the element's attributes, attaches them to the layout
		/// properties and pushes them for their child elements.
		/// </summary>
		public static void LoadGeography( XmlPartManagerBase partManager )
		{
			#region .create object model .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			// create object model
			CT_Geography ctGeography = CT_Geography.Read( objectModelPartManager );
			ctSeriesLayoutProperties.Geography = ctGeography;

			// push
			Push( objectModelPartManager, ctGeography );

			#endregion // .create object model .push values
		}

		#endregion // LoadGeography

		#region LoadStatistics

		/// <summary>
		/// Reads the optional quartile method and stores it as the layout's statistics; null means
		/// the attribute was absent.
		/// </summary>
		public static void LoadStatistics( XmlPartManagerBase partManager )
		{
			#region .create object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			// create object model
			ST_QuartileMethod? val;
			CT_Statistics.Read( objectModelPartManager, out val );

			CT_Statistics ctStatistics = new CT_Statistics() { QuartileMethod = val };
			ctSeriesLayoutProperties.Statistics = ctStatistics;

			#endregion // .create object model
		}

		#endregion // LoadStatistics

		#region LoadSubtotals

		/// <summary>
		/// Creates an empty subtotals holder on the layout properties and pushes it so its child
		/// entries are read into it.
		/// </summary>
		public static void LoadSubtotals( XmlPartManagerBase partManager )
		{
			#region .create object model .push values

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_SeriesLayoutProperties ctSeriesLayoutProperties = Get<CT_SeriesLayoutProperties>( objectModelPartManager, true );
			if ( ctSeriesLayoutProperties == null )
				return;

			// create object model
			CT_Subtotals ctSubtotals = new CT_Subtotals();
			// A repeated subtotals element replaces the earlier holder and its entries.
			ctSeriesLayoutProperties.Subtotals = ctSubtotals;

			// push
			Push( objectModelPartManager, ctSubtotals );

			#endregion // .create object model .push values
		}

		#endregion // LoadSubtotals

		#region LoadBinSize

		/// <summary>
		/// Reads an optional bin size into the pushed binning object.
		/// </summary>
		public static void LoadBinSize( XmlPartManagerBase partManager )
		{
			#region .create object model

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// Works only after LoadBinning pushed a CT_Binning; a binSize outside binning is
			// ignored.
			CT_Binning ctBinning = Get<CT_Binning>( objectModelPartManager, true );
			if ( ctBinning == null )
				return;

			// create object model
			double? val = null;
			// val is null when no size could be read.
			CT_Binning.ReadBinSize( objectModelPartManager, out val );
			// Without a value the existing BinSize is left as it was, rather than being cleared.
			if ( val.HasValue )
				ctBinning.BinSize = new CT_Double() { Val = val.Value };

			#endregion // .create object model
		}

		#endregion // LoadBinSize

		#endregion // 'layoutPr' context

		#endregion // Static Methods
	}
}
