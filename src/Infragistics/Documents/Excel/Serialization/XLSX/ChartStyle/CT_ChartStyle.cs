/*
 * Models one chart style element: an optional numeric id, thirty style entries (one per chart
 * element), a marker layout and an extension list. When reading, the static Read takes only the id
 * from the element's attributes. SetProperty files each parsed child object in its matching slot.
 * When writing, Write opens the element and adds the id, and the caller emits the children and
 * closes it. CreateDefault builds a complete style from the helpers ToMods, FromSchemeColor and
 * To_CT_SolidColorFillProperties; SetDataLabelTextFill can then recolor data label text for
 * sunburst and treemap charts.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;


using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	/// <summary>
	/// Holds parsed or generated chart style data and no behavior beyond filling and exposing its
	/// slots. ISupportSetProperty lets each child object be handed in through SetProperty. The id
	/// is the one value that is not set that way: Read returns it through an out parameter, and the
	/// caller assigns it.
	/// </summary>
	internal class CT_ChartStyle:ISupportSetProperty
	{
		#region Infragistics Source Cleanup (Region)

		#region Fields

        /// <summary>
        /// Null means the id attribute was absent or was never set. Write then leaves the attribute
        /// out, so a null stays null after a round trip.
        /// </summary>
        private Nullable<uint> _id;
		/// <summary>
		/// Every entry field starts null. A plain new instance has all thirty slots empty until
		/// SetProperty or CreateDefault fills them.
		/// </summary>
		CT_StyleEntry _axisTitle;
		CT_StyleEntry _categoryAxis;
		CT_StyleEntry _chartArea;
		CT_StyleEntry _dataLabel;
		CT_StyleEntry _dataLabelCallout;
		CT_StyleEntry _dataPoint;
		CT_StyleEntry _dataPoint3D;
		CT_StyleEntry _dataPointLine;
		CT_StyleEntry _dataPointMarker;
		/// <summary>
		/// This is the only slot of type CT_MarkerLayout, so SetProperty casts to that type for it
		/// alone. StyleEntries leaves it out.
		/// </summary>
		CT_MarkerLayout _dataPointMarkerLayout;
		CT_StyleEntry _dataPointWireframe;
		CT_StyleEntry _dataTable;
		CT_StyleEntry _downBar;
		CT_StyleEntry _dropLine;
		CT_StyleEntry _errorBar;
		CT_StyleEntry _floor;
		CT_StyleEntry _gridlineMajor;
		CT_StyleEntry _gridlineMinor;
		CT_StyleEntry _hiLoLine;
		CT_StyleEntry _leaderLine;
		CT_StyleEntry _legend;
		CT_StyleEntry _plotArea;
		CT_StyleEntry _plotArea3D;
		CT_StyleEntry _seriesAxis;
		CT_StyleEntry _seriesLine;
		CT_StyleEntry _title;
		CT_StyleEntry _trendline;
		CT_StyleEntry _trendlineLabel;
		CT_StyleEntry _upBar;
		CT_StyleEntry _valueAxis;
		CT_StyleEntry _wall;
		/// <summary>
		/// The extension list is kept next to the style entries and can be set through SetProperty.
		/// CreateDefault leaves it null, and StyleEntries does not include it.
		/// </summary>
		CT_OfficeArtExtensionList _extLst;
		#endregion //Fields

		#region reader
        /// <summary>
        /// Reads only the id attribute of the current element and ignores every other attribute.
        /// When id is absent, it stays null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<uint> id)
        {
            // C# requires every out parameter to be assigned before return. This assignment also
            // covers an element whose attribute collection is empty or has no id, so the result is
            // null in those cases.
            id = default(Nullable<uint>);

            // Attributes whose names match no case fall out of the switch without effect, because
            // it has no default branch.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {

                QualifiedNameInfo attributeName = attribute.AttributeName;
                // The switch compares the string returned here, so only a name that comes back
                // exactly as "id" is read.
                string attributeNameValue = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeNameValue)
                {

                    // Uses uint.Parse with the invariant culture, so the text "10" gives 10.
                    // Non-numeric text throws FormatException, and a negative value or one above
                    // 4294967295 throws OverflowException. A bad id therefore ends the read with
                    // an exception; it is not skipped.
                    case"id":
                    id = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                }
            }
        }
		#endregion //reader

		#region writer
        /// <summary>
        /// Static, and it takes the id as an argument instead of reading an instance, so the caller
        /// passes the Id property itself. The default of null lets a caller write the bare element
        /// with no id.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<uint> id = default(Nullable<uint>))
        {
            // Opens the element in the "cs" namespace and never closes it here, so the caller
            // writes the child elements and then closes it.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cs");

            // Both locals stay null unless the id branch runs. Outside that branch, nothing reads
            // them.
            string attributeValue = null;
            string attributeName = null;


            // The id attribute is written only when a value exists. A null id gives the element
            // with no attributes.
            if ((id.HasValue == true))
            {
                attributeName = "id";



                // Formats with the invariant culture to match the parse in Read, so the value
                // round-trips unchanged.
                attributeValue = id.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

                // The attribute is written before Write returns, so it is on the open element
                // before the caller adds any child content.
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

		}
		#endregion //writer

		#region Setter

		/// <summary>
		/// Gets one parsed child element at a time. The value is cast with "as", so a value of the
		/// wrong type stores null in the slot and does not throw.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each id maps to exactly one slot. If a child of the same id arrives twice, the later
			// value replaces the earlier one. Id is not handled here because it is an attribute,
			// not a child.
			switch (propId)
			{
				case ElementPropertyIds.AxisTitle:
					this.AxisTitle = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.CategoryAxis:
					this.CategoryAxis = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.ChartArea:
					this.ChartArea = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataLabel:
					this.DataLabel = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataLabelCallout:
					this.DataLabelCallout = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataPoint:
					this.DataPoint = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataPoint3D:
					this.DataPoint3D = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataPointLine:
					this.DataPointLine = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataPointMarker:
					this.DataPointMarker = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataPointMarkerLayout:
					// Unlike the other cases, this one expects a CT_MarkerLayout. A CT_StyleEntry
					// passed with this id would be stored as null.
					this.DataPointMarkerLayout = value as CT_MarkerLayout;
					break;
				case ElementPropertyIds.DataPointWireframe:
					this.DataPointWireframe = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DataTable:
					this.DataTable = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DownBar:
					this.DownBar = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.DropLine:
					this.DropLine = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.ErrorBar:
					this.ErrorBar = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.Floor:
					this.Floor = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.GridlineMajor:
					this.GridlineMajor = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.GridlineMinor:
					this.GridlineMinor = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.HiLoLine:
					this.HiLoLine = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.LeaderLine:
					this.LeaderLine = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.Legend:
					this.Legend = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.PlotArea:
					this.PlotArea = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.PlotArea3D:
					this.PlotArea3D = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.SeriesAxis:
					this.SeriesAxis = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.SeriesLine:
					this.SeriesLine = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.Title:
					this.Title = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.Trendline:
					this.Trendline = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.TrendlineLabel:
					this.TrendlineLabel = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.UpBar:
					this.UpBar = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.ValueAxis:
					this.ValueAxis = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.Wall:
					this.Wall = value as CT_StyleEntry;
					break;
				case ElementPropertyIds.ExtLst:
					// The extension list is stored whole. This class does not look at its
					// contents.
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
				// Ids this class does not keep are ignored without error, so unknown child
				// elements are dropped.
				default:
					break;
			}
		}

		#endregion Setter

		#endregion Infragistics Source Cleanup (Region)




		#region Constructors

		/// <summary>
		/// Leaves every slot and the id null. Use CreateDefault for a fully populated style;
		/// SetDataLabelTextFill needs DataLabel and its FontRef to be set.
		/// </summary>
		public CT_ChartStyle()
		{
		}

		#endregion // Constructors

		#region Base Class Overrides

		/// <summary>
		/// Returns the type name of this class.
		/// </summary>
		/// <returns>The name of this class.</returns>
		public override string ToString()
		{
			// GetType never returns null for an instance, so the fallback to base.ToString is
			// never reached.
			Type type = this.GetType();
			if (type == null) return base.ToString();
			// Returns "CT_ChartStyle" for this class, or the name of the derived type if this
			// class is subclassed.
			return type.Name;
		}

		#endregion // Base Class Overrides

		#region Properties


		#region Properties - Public

		#region Id

		/// <summary>
		/// No range check: any uint or null is accepted, and Write emits whatever is here.
		/// </summary>
		public Nullable<uint> Id
		{
			get { return _id; }
			set { _id = value; }
		}

		#endregion

		#region AxisTitle

		public CT_StyleEntry AxisTitle
		{
			get { return _axisTitle; }
			set { _axisTitle = value; }
		}

		#endregion

		#region CategoryAxis

		public CT_StyleEntry CategoryAxis
		{
			get { return _categoryAxis; }
			set { _categoryAxis = value; }
		}

		#endregion

		#region ChartArea

		public CT_StyleEntry ChartArea
		{
			get { return _chartArea; }
			set { _chartArea = value; }
		}

		#endregion

		#region DataLabel

		public CT_StyleEntry DataLabel
		{
			get { return _dataLabel; }
			set { _dataLabel = value; }
		}

		#endregion

		#region DataLabelCallout

		public CT_StyleEntry DataLabelCallout
		{
			get { return _dataLabelCallout; }
			set { _dataLabelCallout = value; }
		}

		#endregion

		#region DataPoint

		public CT_StyleEntry DataPoint
		{
			get { return _dataPoint; }
			set { _dataPoint = value; }
		}

		#endregion

		#region DataPoint3D

		public CT_StyleEntry DataPoint3D
		{
			get { return _dataPoint3D; }
			set { _dataPoint3D = value; }
		}

		#endregion

		#region DataPointLine

		public CT_StyleEntry DataPointLine
		{
			get { return _dataPointLine; }
			set { _dataPointLine = value; }
		}

		#endregion

		#region DataPointMarker

		public CT_StyleEntry DataPointMarker
		{
			get { return _dataPointMarker; }
			set { _dataPointMarker = value; }
		}

		#endregion

		#region DataPointMarkerLayout

		/// <summary>
		/// The marker symbol and size live here, apart from the style entries, so code that walks
		/// StyleEntries does not see them.
		/// </summary>
		public CT_MarkerLayout DataPointMarkerLayout
		{
			get { return _dataPointMarkerLayout; }
			set { _dataPointMarkerLayout = value; }
		}

		#endregion

		#region DataPointWireframe

		public CT_StyleEntry DataPointWireframe
		{
			get { return _dataPointWireframe; }
			set { _dataPointWireframe = value; }
		}

		#endregion

		#region DataTable

		public CT_StyleEntry DataTable
		{
			get { return _dataTable; }
			set { _dataTable = value; }
		}

		#endregion

		#region DownBar

		public CT_StyleEntry DownBar
		{
			get { return _downBar; }
			set { _downBar = value; }
		}

		#endregion

		#region DropLine

		public CT_StyleEntry DropLine
		{
			get { return _dropLine; }
			set { _dropLine = value; }
		}

		#endregion

		#region ErrorBar

		public CT_StyleEntry ErrorBar
		{
			get { return _errorBar; }
			set { _errorBar = value; }
		}

		#endregion

		#region Floor

		public CT_StyleEntry Floor
		{
			get { return _floor; }
			set { _floor = value; }
		}

		#endregion

		#region GridlineMajor

		public CT_StyleEntry GridlineMajor
		{
			get { return _gridlineMajor; }
			set { _gridlineMajor = value; }
		}

		#endregion

		#region GridlineMinor

		public CT_StyleEntry GridlineMinor
		{
			get { return _gridlineMinor; }
			set { _gridlineMinor = value; }
		}

		#endregion

		#region HiLoLine

		public CT_StyleEntry HiLoLine
		{
			get { return _hiLoLine; }
			set { _hiLoLine = value; }
		}

		#endregion

		#region LeaderLine

		public CT_StyleEntry LeaderLine
		{
			get { return _leaderLine; }
			set { _leaderLine = value; }
		}

		#endregion

		#region Legend

		public CT_StyleEntry Legend
		{
			get { return _legend; }
			set { _legend = value; }
		}

		#endregion

		#region PlotArea

		public CT_StyleEntry PlotArea
		{
			get { return _plotArea; }
			set { _plotArea = value; }
		}

		#endregion

		#region PlotArea3D

		public CT_StyleEntry PlotArea3D
		{
			get { return _plotArea3D; }
			set { _plotArea3D = value; }
		}

		#endregion

		#region SeriesAxis

		public CT_StyleEntry SeriesAxis
		{
			get { return _seriesAxis; }
			set { _seriesAxis = value; }
		}

		#endregion

		#region SeriesLine

		public CT_StyleEntry SeriesLine
		{
			get { return _seriesLine; }
			set { _seriesLine = value; }
		}

		#endregion

		#region Title

		public CT_StyleEntry Title
		{
			get { return _title; }
			set { _title = value; }
		}

		#endregion

		#region Trendline

		public CT_StyleEntry Trendline
		{
			get { return _trendline; }
			set { _trendline = value; }
		}

		#endregion

		#region TrendlineLabel

		public CT_StyleEntry TrendlineLabel
		{
			get { return _trendlineLabel; }
			set { _trendlineLabel = value; }
		}

		#endregion

		#region UpBar

		public CT_StyleEntry UpBar
		{
			get { return _upBar; }
			set { _upBar = value; }
		}

		#endregion

		#region ValueAxis

		public CT_StyleEntry ValueAxis
		{
			get { return _valueAxis; }
			set { _valueAxis = value; }
		}

		#endregion

		#region Wall

		public CT_StyleEntry Wall
		{
			get { return _wall; }
			set { _wall = value; }
		}

		#endregion

		#region ExtLst

		/// <summary>
		/// Stored and returned as is. Nothing in this class fills it or reads it.
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst
		{
			get { return _extLst; }
			set { _extLst = value; }
		}

		#endregion

		#endregion //Properties - Public

		#region Properties - Non-Public

		#region StyleEntries
        /// <summary>
        /// Hidden from designers. The array is rebuilt on each get, so changes to the array do not
        /// change the style; only the entry objects inside it are shared.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
		public CT_StyleEntry[] StyleEntries
		{
			// Allocates a new array of length 30 on each call, so two calls never return the same
			// array. Code that indexes it depends on this exact order: index 0 is AxisTitle, index
			// 9 is DataPointWireframe and index 29 is Wall.
			get
			{
				// Holds the thirty CT_StyleEntry slots in alphabetical order.
				// DataPointMarkerLayout and ExtLst are not style entries and are left out. Slots
				// that are unset appear as null entries, not as gaps.
				CT_StyleEntry[] ret = new CT_StyleEntry[]
				{
					AxisTitle,
					CategoryAxis,
					ChartArea,
					DataLabel,
					DataLabelCallout,
					DataPoint,
					DataPoint3D,
					DataPointLine,
					DataPointMarker,
					DataPointWireframe,
					DataTable,
					DownBar,
					DropLine,
					ErrorBar,
					Floor,
					GridlineMajor,
					GridlineMinor,
					HiLoLine,
					LeaderLine,
					Legend,
					PlotArea,
					PlotArea3D,
					SeriesAxis,
					SeriesLine,
					Title,
					Trendline,
					TrendlineLabel,
					UpBar,
					ValueAxis,
					Wall
				};
				// Null slots stay in place, so the length is always 30 no matter how many entries
				// are set.
				return ret;
			}
		}
        #endregion

        /// <summary>
        /// Builds a full style with every element entry filled in. Each entry starts with line,
        /// fill and effect references at index 0, and the font reference uses the minor theme font.
        /// Callers then adjust the result, for example with SetDataLabelTextFill.
        /// </summary>
        public static CT_ChartStyle CreateDefault()
        {
            // Starts from an empty instance. Every one of the thirty entries and the marker layout
            // is then assigned below; only ExtLst stays null.
            CT_ChartStyle style = new CT_ChartStyle();

            // Sets the default style id to 10. Write emits it as id="10".
            style.Id = 10;


            #region axis title

            // Every entry repeats this pattern: fresh line, fill and effect references with Idx 0.
            // Each entry gets its own reference objects, so changing one entry's FillRef, as
            // DataPoint does below, does not touch any other entry.
            style.AxisTitle = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            // The two numbers are a luminance modifier and offset of 65 and 35, the same pair most
            // text entries use here. Entries such as DataPoint omit them and keep the plain tx1
            // color.
            style.AxisTitle.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);

            // Sz is in hundredths of a point, so 900 is 9 pt. ChartArea uses 1000 (10 pt) and
            // Title uses 1400 (14 pt).
            style.AxisTitle.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900
            };
            #endregion

            #region category axis
            style.CategoryAxis = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.CategoryAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);
            // Line widths are in EMUs at 12700 per point, so 9525 is 0.75 pt. The line is
            // flat-capped, single (not compound) and centered on its path.
            style.CategoryAxis.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = new ST_LineWidth(9525),
                    Cap = ST_LineCap.flat,
                    Cmpd = ST_CompoundLine.sng,
                    Algn = ST_PenAlignment.ctr
                }
            };
            // The order matters: SpPr and its Ln must exist before Group_Fill is reached, so these
            // lines must follow the object initializer above.
            style.CategoryAxis.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            // Group_Join holds one join choice. Setting Round picks round corners where line
            // segments meet.
            style.CategoryAxis.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            // Kern is in hundredths of a point: text of 12 pt or more is kerned. At the 9 pt size
            // set here, the axis labels fall below that threshold.
            style.CategoryAxis.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
                Kern = 1200,
            };
            #endregion

            #region Chart area
            // The chart area is the only entry with a background fill as well as an outline. The
            // rest of this block builds both.
            style.ChartArea = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // Allows the chart to override this entry with no fill and no line, through the
            // two-flag list built by ToMods.
            style.ChartArea.Mods = ToMods();
            style.ChartArea.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);

            // FromSchemeColor creates a new SpPr with a fill but no line. Ln is added on the next
            // line, before its fill and join are set.
            style.ChartArea.SpPr = FromSchemeColor(ST_SchemeColorVal.bg1);
            // A fresh line object is needed here because FromSchemeColor sets only the fill.
            // Assigning Group_Fill on a null Ln would throw.
            style.ChartArea.SpPr.Ln = new CT_LineProperties_DML();
            // Uses the same tx1 15/85 outline as the category axis and major gridlines, so the
            // chart border and those lines share one color.
            style.ChartArea.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            style.ChartArea.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();
            // 1000 is 10 pt, one point larger than the 9 pt axis and label text. The 12 pt kerning
            // threshold matches the axes.
            style.ChartArea.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 1000,
                Kern = 1200
            };


            #endregion

            #region Data label

            // The plain data label has text settings only and no SpPr. The callout variant below
            // adds a shape, an outline and body layout.
            style.DataLabel = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataLabel.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);
            style.DataLabel.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };

            #endregion

            #region Data Label callout
            style.DataLabelCallout = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataLabelCallout.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);

            // lt1 fill with a dk1 25/75 outline gives the callout a light box with a darker
            // border.
            style.DataLabelCallout.SpPr = FromSchemeColor(ST_SchemeColorVal.lt1);
            style.DataLabelCallout.SpPr.Ln = new CT_LineProperties_DML();
            style.DataLabelCallout.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.dk1, 25, 75);
            style.DataLabelCallout.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };
            // Insets are in EMUs at 914400 per inch: 36576 is 0.04 inch left and right, and 18288
            // is 0.02 inch top and bottom. Text is horizontal, unrotated, wrapped in a square,
            // clipped on both axes, and anchored to the center both ways.
            style.DataLabelCallout.BodyPr = new CT_TextBodyProperties_DML()
            {
                Rot = 0,
                SpcFirstLastPara = true,
                VertOverflow = ST_TextVertOverflowType.clip,
                HorzOverflow = ST_TextHorzOverflowType.clip,
                Vert = ST_TextVerticalType.horz,
                Wrap = ST_TextWrappingType.square,
                LIns = 36576,
                TIns = 18288,
                RIns = 36576,
                BIns = 18288,
                Anchor = ST_TextAnchoringType.ctr,
                AnchorCtr = true
            };
            // Makes the callout shape resize to fit its text. It can only be set after BodyPr
            // exists.
            style.DataLabelCallout.BodyPr.Group1.SpAutoFit = new CT_TextShapeAutofit();
            #endregion

            #region Data Point
            
            // The reference is created first in the initializer, so FillRef is non-null when its
            // StyleClr is set on the next line.
            style.DataPoint = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // An auto style color lets each series or point take its own palette color. That is
            // why the fill below uses the phClr placeholder, not a fixed color.
            style.DataPoint.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto }};
            style.DataPoint.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            style.DataPoint.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);
            #endregion

            #region Data Point 3D

            // Set up the same way as DataPoint: auto fill color, plain tx1 font and a phClr fill
            // with no line.
            style.DataPoint3D = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataPoint3D.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            style.DataPoint3D.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            style.DataPoint3D.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);
            #endregion

            #region Data Point Line

            // The line entry has no fill of its own in SpPr, only a line. Its auto color is on
            // LnRef.
            style.DataPointLine = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // Line-type points vary the line color, not the fill. So here the auto color sits on
            // LnRef, and the line fill is phClr.
            style.DataPointLine.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
             
            style.DataPointLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            // 28575 EMU is 2.25 pt, three times the 0.75 pt axis width. The cap is round rather
            // than flat.
            style.DataPointLine.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = new ST_LineWidth(28575),
                    Cap = ST_LineCap.rnd
                }
            };

            // A phClr line fill with no luminance values. The actual color comes from the auto
            // StyleClr on LnRef, set above.
            style.DataPointLine.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);
            style.DataPointLine.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();
            #endregion

            #region Data Point Marker

            // Markers take their auto color on FillRef, like DataPoint. The marker's outline is
            // handled separately below.
            style.DataPointMarker = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataPointMarker.FillRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            style.DataPointMarker.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            // Creates the fill first, then a fresh Ln on the next line, because FromSchemeColor
            // leaves the line unset.
            style.DataPointMarker.SpPr = FromSchemeColor(ST_SchemeColorVal.phClr);
            style.DataPointMarker.SpPr.Ln = new CT_LineProperties_DML();
            // The marker line is lt1, so the outline contrasts with the marker's phClr fill.
            style.DataPointMarker.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.lt1);

            #endregion

            #region Data Point Marker Layout
            // Markers default to circles of size 5.
            style.DataPointMarkerLayout = new CT_MarkerLayout()
            {
                Symbol = ST_MarkerStyle.circle,
                Size = 5
            };
            #endregion

            #region Data Point WireFrame
            // The wireframe uses the auto color on LnRef, like DataPointLine. It sets no width or
            // cap, only a phClr line fill and a round join.
            style.DataPointWireframe = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataPointWireframe.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };
            style.DataPointWireframe.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            // SpPr and Ln are created in two steps and not in an initializer. Both must exist
            // before Group_Fill and Group_Join are reached.
            style.DataPointWireframe.SpPr = new CT_ShapeProperties_DML();
            style.DataPointWireframe.SpPr.Ln = new CT_LineProperties_DML();
            style.DataPointWireframe.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);
            style.DataPointWireframe.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();
            #endregion

            #region data table

            // The data table border is 0.75 pt with the tx1 15/85 color. Unlike the axes, it sets
            // no cap, compound type, alignment or join.
            style.DataTable = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DataTable.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);
            style.DataTable.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = new ST_LineWidth(9525)
                }
            };
            style.DataTable.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 15, 85);
            style.DataTable.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };


            #endregion

            #region down bar

            // Down bars get a dk1 fill and up bars an lt1 fill, so the two kinds differ by a dark
            // versus light fill.
            style.DownBar = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // Only the two-argument Create is used here, so the font is plain dk1 with no
            // luminance pair. UpBar gets the same result by passing explicit nulls.
            style.DownBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.dk1);

            style.DownBar.SpPr = FromSchemeColor(ST_SchemeColorVal.dk1);
            #endregion

            #region drop lin

            // DropLine, ErrorBar, Floor, HiLoLine, LeaderLine and Wall get only the three
            // references and a plain tx1 font. They set no SpPr and no DefRPr.
            style.DropLine = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.DropLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            #endregion

            #region error bar

            style.ErrorBar = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.ErrorBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            #endregion

            #region Floor 

            style.Floor = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.Floor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            #endregion

            #region gridline major

            // The major gridline line settings repeat the category axis exactly: 0.75 pt, flat
            // cap, single line, centered, tx1 15/85, round join.
            style.GridlineMajor = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.GridlineMajor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            style.GridlineMajor.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = new ST_LineWidth(9525),
                    Cap = ST_LineCap.flat,
                    Cmpd = ST_CompoundLine.sng,
                    Algn = ST_PenAlignment.ctr
                }
            };
            style.GridlineMajor.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1,15,85);
            style.GridlineMajor.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();
            #endregion

            #region gridline minor

            // This has the same geometry as the major gridlines. Only the luminance pair set below
            // differs.
            style.GridlineMinor = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.GridlineMinor.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            style.GridlineMinor.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    W = new ST_LineWidth(9525),
                    Cap = ST_LineCap.flat,
                    Cmpd = ST_CompoundLine.sng,
                    Algn = ST_PenAlignment.ctr
                }
            };
            // Minor gridlines use 5/95, against 15/85 for the major ones, so their luminance
            // differs from the major gridlines.
            style.GridlineMinor.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 5, 95);
            style.GridlineMinor.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            #endregion

            #region Hi Loo Line

            style.HiLoLine = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.HiLoLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            #endregion

            #region leader line

            style.LeaderLine = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.LeaderLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            #endregion

            #region legend

            // The legend sets text at 9 pt but gives no Kern value, unlike the axes, the chart
            // area and the title.
            style.Legend = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.Legend.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);

            style.Legend.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };
            #endregion

            #region plot area
            // PlotArea takes the same two-flag modifier list as ChartArea but sets no SpPr. Each
            // call to ToMods builds a separate list, so the entries do not share one.
            style.PlotArea = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.PlotArea.Mods = ToMods();
            style.PlotArea.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);
            #endregion

            #region plot area 3D
            // Built the same way as PlotArea: modifiers plus a plain tx1 font, with no shape or
            // text properties.
            style.PlotArea3D = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            style.PlotArea3D.Mods = ToMods();
            style.PlotArea3D.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            #endregion

            #region Series axis

            style.SeriesAxis = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.SeriesAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);
            // The properties are listed in a different order than in the category axis, but the
            // values are the same: centered, flat, single, 0.75 pt.
            style.SeriesAxis.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    Algn = ST_PenAlignment.ctr,
                    Cap = ST_LineCap.flat,
                    Cmpd = ST_CompoundLine.sng,
                    W = new ST_LineWidth(9525)
                }
            };
            // This uses the pair 85/15, unlike the 15/85 used by the category axis and the
            // gridlines. The series axis line therefore gets a different luminance from theirs.
            style.SeriesAxis.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.tx1, 85, 15);
            style.SeriesAxis.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();

            style.SeriesAxis.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };
            #endregion

            #region Series line

            // The series line has no luminance-based color. Its line fill is the fixed RGB color
            // below, and its width is 0.75 pt with a flat cap.
            style.SeriesLine = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.SeriesLine.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);
            style.SeriesLine.SpPr = new CT_ShapeProperties_DML()
            {
                Ln = new CT_LineProperties_DML()
                {
                    Cap = ST_LineCap.flat,
                    W = new ST_LineWidth(9525)
            }
            };

            // The fill is a fixed RGB color of 217,217,217, not a scheme color, so it does not
            // follow a theme change.
            style.SeriesLine.SpPr.Ln.Group_Fill.SolidFill = new CT_SolidColorFillProperties();
            // All three channels are 217 out of 255, which gives a neutral light gray. Group must
            // be reachable on the new fill before SrgbClr is set on it.
            style.SeriesLine.SpPr.Ln.Group_Fill.SolidFill.Group.SrgbClr = new CT_SRgbColor_DML()
            {
                Val = new ST_HexColorRGB(217, 217, 217)
            };

            style.SeriesLine.SpPr.Ln.Group_Join.Round = new CT_LineJoinRound();


            #endregion

            #region Title

            // The title has the largest text in the style, and it is the only entry that sets
            // bold, spacing and baseline.
            style.Title = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.Title.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);


            // 1400 is 14 pt. B false makes the text explicitly not bold. Spc 0 adds no extra
            // character spacing, and Baseline 0 means neither superscript nor subscript.
            style.Title.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 1400,
                B = false,
                Kern = 1200,
                Spc = 0,
                Baseline = 0d
            };


            #endregion

            #region Trendline
            
            style.Trendline = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // Like DataPointLine, the trendline takes its auto color from LnRef, not FillRef,
            // because it is drawn as a line only.
            style.Trendline.LnRef.StyleClr = new CT_StyleColor() { Val = new ST_StyleColorVal() { Value2 = ST_StyleColorEnum.auto } };

            style.Trendline.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);

            // Ln is created inline with no width or cap, so only the fill and dash set below
            // define the trendline.
            style.Trendline.SpPr = new CT_ShapeProperties_DML() { Ln = new CT_LineProperties_DML() };
            style.Trendline.SpPr.Ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties(ST_SchemeColorVal.phClr);

            // Trendlines are drawn with the system dash preset over an auto-colored phClr line.
            style.Trendline.SpPr.Ln.Group_Dash.PrstDash = new CT_PresetLineDashProperties()
            {
                Val = ST_PresetLineDashVal.sysDash
            };

            #endregion

            #region trend line label

            // The trendline label gets the same 65/35 tx1 font and 9 pt size as the data labels.
            style.TrendlineLabel = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.TrendlineLabel.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);


            style.TrendlineLabel.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
            };
            #endregion

            #region up bar
            style.UpBar = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };
            // Passing null for both luminance values means the font color is plain dk1 with no
            // modification.
            style.UpBar.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.dk1, null, null);
            // The light up-bar fill is set against the dk1 fill of DownBar. No line is added to
            // either bar.
            style.UpBar.SpPr = FromSchemeColor(ST_SchemeColorVal.lt1);
            #endregion

            #region value axis

            style.ValueAxis = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.ValueAxis.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1, 65, 35);

            // The value axis gets the same 9 pt size and 12 pt kerning threshold as the category
            // axis, but unlike it, no SpPr line.
            style.ValueAxis.DefRPr = new CT_TextCharacterProperties_DML()
            {
                Sz = 900,
                Kern = 1200
            };


            #endregion

            #region Wall
            // The wall is the last of the thirty entries. Like Floor, it gets only references and
            // a plain tx1 font.
            style.Wall = new CT_StyleEntry()
            {
                LnRef = new CT_StyleReference() { Idx = 0 },
                FillRef = new CT_StyleReference() { Idx = 0 },
                EffectRef = new CT_StyleReference() { Idx = 0 }
            };

            style.Wall.FontRef = CT_FontReference_ChartStyle.Create(ST_FontCollectionIndex.minor, ST_SchemeColorVal.tx1);



            #endregion

            // Each call returns a new graph of objects, so a caller may change the result, for
            // example through SetDataLabelTextFill, without affecting any other style.
            return style;
        }

        /*  
           Description:  This static method returns a modifier list that allows no-fill and no-line overrides.
        */
        public static ST_StyleEntryModifierList ToMods()
        {
            // Exactly two flags, in this order. Every entry that calls this overload gets the same
            // pair.
            ST_StyleEntryModifierEnum[] values = new ST_StyleEntryModifierEnum[]
        {
            ST_StyleEntryModifierEnum.allowNoFillOverride, ST_StyleEntryModifierEnum.allowNoLineOverride
        };

            return ToMods(values);
        }

        /*  
          Description:  This static method returns a modifier list built from the given array.
       */
        public static ST_StyleEntryModifierList ToMods(ST_StyleEntryModifierEnum[] values)
        {
            // List is created in the initializer so the loop can add to it at once. An empty array
            // gives an empty list, while a null array throws NullReferenceException in the
            // foreach.
            ST_StyleEntryModifierList ret = new ST_StyleEntryModifierList()
            {
                List = new List<ST_StyleEntryModifier>()
            };

            // Keeps the input order and does not remove duplicates. Passing the same flag twice
            // adds two modifiers.
            foreach (ST_StyleEntryModifierEnum value in values)
                ret.List.Add(new ST_StyleEntryModifier() { Value1 = value });

            return ret;
        }

        /// <summary>
        /// Creates shape properties with a solid fill of the given scheme color.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="lumMod"></param>
        /// <param name="lumOff"></param>
        public static CT_ShapeProperties_DML FromSchemeColor
            (
            ST_SchemeColorVal val,
            double? lumMod = null,
            double? lumOff = null
            )
        {
            // Only the fill group is set. Ln stays unset, which is why callers create Ln
            // themselves before setting its fill or join.
            CT_ShapeProperties_DML spPr = new CT_ShapeProperties_DML();
            // The luminance arguments are passed through unchanged. For example,
            // FromSchemeColor(ST_SchemeColorVal.bg1) passes bg1 with two nulls.
            spPr.Group2.SolidFill = To_CT_SolidColorFillProperties(val, lumMod, lumOff);
            return spPr;
        }

        /// <summary>
        /// Creates a solid fill of the given scheme color.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="lumMod"></param>
        /// <param name="lumOff"></param>
        /// <returns></returns>
        public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties
            (
            ST_SchemeColorVal val,
            double? lumMod = null,
            double? lumOff = null
            )
        {
            // Creates a fresh fill on each call, so no two entries share one fill object.
            CT_SolidColorFillProperties solidFill = new CT_SolidColorFillProperties();
            // The scheme color is the only member set on the fill. The call (tx1, 15, 85) used for
            // gridlines passes 15 and 85 straight into this Create.
            solidFill.Group.SchemeClr = CT_SchemeColor_DML.Create(val, lumMod, lumOff);
            return solidFill;
        }


        /// <summary>
        /// Only sunburst and treemap charts change, and only the data label text color. For every
        /// other chart type the entry keeps the default tx1 font color from CreateDefault.
        /// </summary>
        public void SetDataLabelTextFill(ChartType chartType)
        {
            // Precondition: DataLabel and its FontRef must not be null, as is the case after
            // CreateDefault. On a style from the empty constructor, these two chart types throw
            // NullReferenceException.
            if (chartType == ChartType.Sunburst ||
                chartType == ChartType.Treemap)
            {
                // Replaces the whole scheme color object rather than editing it. The tx1 color and
                // its 65/35 luminance pair from CreateDefault are dropped, and plain lt1 is left
                // in their place.
                DataLabel.FontRef.Group.SchemeClr = new CT_SchemeColor_DML() { Val = ST_SchemeColorVal.lt1 };
                // The new color object starts empty, so these nulls only make sure no luminance
                // change comes with lt1. Because of them, lt1 is written as the plain scheme
                // color.
                DataLabel.FontRef.Group.SchemeClr.Group.LumMod = null;
                // The other chart types skip this block, so calling this method for them changes
                // nothing.
                DataLabel.FontRef.Group.SchemeClr.Group.LumOff = null;
            }
        }
		#endregion //Properties - Non-Public
		#endregion //Properties
	}
}
