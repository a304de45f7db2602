/*
 * Builds the in-memory model of a chart-extension XML part, one element at a time, as a set of
 * static load handlers on the part manager. Each handler casts the manager with `as`, which gives
 * null instead of throwing for another manager type. It then asks Get for the parent object of the
 * expected type and returns without changing anything when none comes back. Otherwise it attaches
 * a new or freshly read child to that parent. Children that can hold nested elements are passed to
 * Push, so the handlers for those nested elements later find them through Get; a parent's handler
 * must therefore run before its children's handlers.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using ChartEx = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

#pragma warning disable
namespace Infragistics.Documents.Excel.Serialization.Excel2007 {
    internal partial class ChartExDeserializer {
        /// <summary>
        /// Gap width comes back through an out parameter and is copied into a new scaling object.
        /// Nothing is pushed, so no later handler gets this scaling object as its parent through
        /// this call.
        /// </summary>
        public static void LoadCatScaling(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.ST_GapWidthRatio value;
            ChartEx.CT_CategoryAxisScaling.Read(oswPartManager, out value);
            ChartEx.CT_CategoryAxisScaling catScaling = new ChartEx.CT_CategoryAxisScaling() { GapWidth = value };
            parent.CatScaling = catScaling;
        }

        /// <summary>
        /// Unlike the category scaling, Read here returns the finished object directly, and the
        /// handler only attaches it to the axis. It is a leaf: it is assigned but not pushed.
        /// </summary>
        public static void LoadValScaling(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.CT_ValueAxisScaling valScaling = ChartEx.CT_ValueAxisScaling.Read(oswPartManager);
            parent.ValScaling = valScaling;
        }

        /// <summary>
        /// The unit is nullable and keeps whatever Read yields, null included. The units object is
        /// pushed so that LoadUnitsLabel, which looks for a CT_AxisUnits parent, can attach to it.
        /// </summary>
        public static void LoadUnits(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            // Declared without a value because Read fills it through the out parameter before it
            // is used in the initializer.
            ChartEx.ST_AxisUnit? unit;
            ChartEx.CT_AxisUnits.Read(oswPartManager, out unit);
            ChartEx.CT_AxisUnits units = new ChartEx.CT_AxisUnits() { Unit = unit };
            parent.Units = units;
            Push(oswPartManager, units);
        }

        /// <summary>
        /// Starts out empty and is pushed so that handlers for the gridlines' nested elements
        /// attach to it. Because this is a plain property assignment, a second majorGridlines
        /// element under the same axis replaces the first object.
        /// </summary>
        public static void LoadMajorGridlines(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.CT_Gridlines majorGridlines = new ChartEx.CT_Gridlines();
            parent.MajorGridlines = majorGridlines;
            Push(oswPartManager, majorGridlines);
        }

        /// <summary>
        /// Mirrors LoadMajorGridlines but fills MinorGridlines, so the two kinds of gridlines land
        /// in separate slots on the same axis.
        /// </summary>
        public static void LoadMinorGridlines(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.CT_Gridlines minorGridlines = new ChartEx.CT_Gridlines();
            parent.MinorGridlines = minorGridlines;
            Push(oswPartManager, minorGridlines);
        }

        /// <summary>
        /// In this method the tick-mark type is read before the parent axis is looked up. When no
        /// axis is found, the object built from it is simply discarded. The type is nullable and
        /// keeps whatever Read returns.
        /// </summary>
        public static void LoadMajorTickMarks(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.ST_TickMarksType? tickMarksType;
            ChartEx.CT_TickMarks.Read(oswPartManager, out tickMarksType);
            ChartEx.CT_TickMarks majorTickMarks = new ChartEx.CT_TickMarks() { Type = tickMarksType };
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            parent.MajorTickMarks = majorTickMarks;
            Push(oswPartManager, majorTickMarks);
        }

        /// <summary>
        /// Same shape as the major variant, but here the parent is checked first, so Read is
        /// reached only when an axis is present.
        /// </summary>
        public static void LoadMinorTickMarks(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.ST_TickMarksType? tickMarksType;
            ChartEx.CT_TickMarks.Read(oswPartManager, out tickMarksType);
            ChartEx.CT_TickMarks minorTickMarks = new ChartEx.CT_TickMarks() { Type = tickMarksType };
            parent.MinorTickMarks = minorTickMarks;
            Push(oswPartManager, minorTickMarks);
        }

        /// <summary>
        /// Empty container, pushed so that the handlers for its nested elements can find it as
        /// their parent.
        /// </summary>
        public static void LoadTickLabels(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_Axis parent = Get<ChartEx.CT_Axis>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.CT_TickLabels tickLabels = new ChartEx.CT_TickLabels();
            parent.TickLabels = tickLabels;
            Push(oswPartManager, tickLabels);
        }

        /// <summary>
        /// Depends on LoadUnits having run first and pushed its CT_AxisUnits. A units label outside
        /// a units element finds no such parent and is dropped.
        /// </summary>
        public static void LoadUnitsLabel(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_AxisUnits parent = Get<ChartEx.CT_AxisUnits>(oswPartManager, true);
            if (parent == null) return;
            // Empty at creation; the children pushed after it fill its content.
            ChartEx.CT_AxisUnitsLabel unitsLabel = new ChartEx.CT_AxisUnitsLabel();
            parent.UnitsLabel = unitsLabel;
            Push(oswPartManager, unitsLabel);
        }

        /// <summary>
        /// The custom geometry goes into the parent's Group1 slot through the CustGeom property. It
        /// is pushed so that LoadGdLst, LoadAhLst, LoadCxnLst, LoadRect and LoadPathLst, which all
        /// look for a CT_CustomGeometry2D, attach to it.
        /// </summary>
        public static void LoadCustGeom(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            DML.CT_ShapeProperties_DML parent = Get<DML.CT_ShapeProperties_DML>(oswPartManager, true);
            if (parent == null) return;
            CT_CustomGeometry2D custGeom = new CT_CustomGeometry2D();
            // Both geometry handlers write into Group1, so which geometry property ends up set
            // depends on which element the part contains.
            parent.Group1.CustGeom = custGeom;
            Push(oswPartManager, custGeom);
        }

        /// <summary>
        /// Preset geometry uses the same Group1 slot as LoadCustGeom but through PrstGeom. It is
        /// pushed for its nested elements.
        /// </summary>
        public static void LoadPrstGeom(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            DML.CT_ShapeProperties_DML parent = Get<DML.CT_ShapeProperties_DML>(oswPartManager, true);
            if (parent == null) return;
            CT_PresetGeometry2D prstGeom = new CT_PresetGeometry2D();
            parent.Group1.PrstGeom = prstGeom;
            Push(oswPartManager, prstGeom);
        }

        /// <summary>
        /// The whole point is read in one step by DMLUtils and stored as the transform's Offset. It
        /// has no children, so it is not pushed.
        /// </summary>
        public static void LoadOff(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Transform2D parent = Get<CT_Transform2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Point2D off = DMLUtils.Read_CT_Point2D(oswPartManager);
            parent.Offset = off;
        }

        /// <summary>
        /// Guide list container for the custom geometry. It is pushed so that the handlers for its
        /// guide entries can find it.
        /// </summary>
        public static void LoadGdLst(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_CustomGeometry2D parent = Get<CT_CustomGeometry2D>(oswPartManager, true);
            if (parent == null) return;
            CT_GeomGuideList gdLst = new CT_GeomGuideList();
            parent.GdLst = gdLst;
            Push(oswPartManager, gdLst);
        }

        /// <summary>
        /// Pushed so that LoadAhXY and LoadAhPolar find it as their CT_AdjustHandleList parent.
        /// </summary>
        public static void LoadAhLst(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_CustomGeometry2D parent = Get<CT_CustomGeometry2D>(oswPartManager, true);
            if (parent == null) return;
            CT_AdjustHandleList ahLst = new CT_AdjustHandleList();
            parent.AhLst = ahLst;
            Push(oswPartManager, ahLst);
        }

        /// <summary>
        /// Pushed so that LoadCxn finds it as its CT_ConnectionSiteList parent.
        /// </summary>
        public static void LoadCxnLst(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_CustomGeometry2D parent = Get<CT_CustomGeometry2D>(oswPartManager, true);
            if (parent == null) return;
            CT_ConnectionSiteList cxnLst = new CT_ConnectionSiteList();
            parent.CxnLst = cxnLst;
            Push(oswPartManager, cxnLst);
        }

        /// <summary>
        /// Read completely by DMLUtils in one call and assigned; a second rect element would
        /// overwrite the first.
        /// </summary>
        public static void LoadRect(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_CustomGeometry2D parent = Get<CT_CustomGeometry2D>(oswPartManager, true);
            if (parent == null) return;
            CT_GeomRect rect = DMLUtils.Read_CT_GeomRect(oswPartManager);
            parent.Rect = rect;
        }

        /// <summary>
        /// Pushed so that the handlers for its nested elements can find it as their parent.
        /// </summary>
        public static void LoadPathLst(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_CustomGeometry2D parent = Get<CT_CustomGeometry2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DList pathLst = new CT_Path2DList();
            parent.PathLst = pathLst;
            Push(oswPartManager, pathLst);
        }

        /// <summary>
        /// Handles are appended with Add, so XY and polar handles keep their document order in one
        /// shared list. The handle is pushed so that LoadPos can set its position.
        /// </summary>
        public static void LoadAhXY(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_AdjustHandleList parent = Get<CT_AdjustHandleList>(oswPartManager, true);
            if (parent == null) return;
            CT_XYAdjustHandle ahXY = new CT_XYAdjustHandle();
            parent.Handles.Add(ahXY);
            Push(oswPartManager, ahXY);
        }

        /// <summary>
        /// Shares the Handles list with LoadAhXY, so a polar handle keeps its position among the XY
        /// handles.
        /// </summary>
        public static void LoadAhPolar(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_AdjustHandleList parent = Get<CT_AdjustHandleList>(oswPartManager, true);
            if (parent == null) return;
            CT_PolarAdjustHandle ahPolar = new CT_PolarAdjustHandle();
            parent.Handles.Add(ahPolar);
            Push(oswPartManager, ahPolar);
        }

        /// <summary>
        /// A pos element may sit under any of three parent types. Instead of asking for one type,
        /// the handler asks SerializationUtils for an ISupportSetProperty among those types and
        /// hands it the new point under the Pos property id. Any of the three parents can take it
        /// that way without a separate branch for each.
        /// </summary>
        public static void LoadPos(XmlPartManagerBase partManager) {
            Type[] parentTypes = new Type[] {
            typeof(CT_XYAdjustHandle),
            typeof(CT_PolarAdjustHandle),
            typeof(CT_ConnectionSite),
        };
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_AdjPoint2D pos = new CT_AdjPoint2D();
            ISupportSetProperty setPropParent = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(oswPartManager, parentTypes, false);
            // When no matching parent comes back, the point is dropped. It is never pushed, so
            // this call gives nothing nested inside it a parent.
            if (setPropParent != null) setPropParent.SetProperty(ElementPropertyIds.Pos, pos);
        }

        /// <summary>
        /// Each connection site is appended in document order and pushed, which makes it one of the
        /// parent types LoadPos accepts.
        /// </summary>
        public static void LoadCxn(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_ConnectionSiteList parent = Get<CT_ConnectionSiteList>(oswPartManager, true);
            if (parent == null) return;
            CT_ConnectionSite cxn = new CT_ConnectionSite();
            parent.Cxn.Add(cxn);
            Push(oswPartManager, cxn);
        }

        /// <summary>
        /// Close carries no data, so it is appended to Commands without being pushed.
        /// </summary>
        public static void LoadClose(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DClose close = new CT_Path2DClose();
            // Commands is one ordered list shared by every path command handler. Appending keeps
            // the drawing steps in document order; for example, moveTo, lnTo, lnTo, close yields
            // four entries in that order.
            parent.Commands.Add(close);
        }

        /// <summary>
        /// Pushed so that LoadPt_DML can set the point this move goes to.
        /// </summary>
        public static void LoadMoveTo(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DMoveTo moveTo = new CT_Path2DMoveTo();
            parent.Commands.Add(moveTo);
            Push(oswPartManager, moveTo);
        }

        /// <summary>
        /// Appended in order like every other command and pushed so that LoadPt_DML can set its
        /// point.
        /// </summary>
        public static void LoadLnTo(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DLineTo lnTo = new CT_Path2DLineTo();
            parent.Commands.Add(lnTo);
            Push(oswPartManager, lnTo);
        }

        /// <summary>
        /// Appended to the command list but not pushed, so LoadPt_DML, whose parent types do not
        /// include arcs, never receives it as a parent from this call.
        /// </summary>
        public static void LoadArcTo(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DArcTo arcTo = new CT_Path2DArcTo();
            parent.Commands.Add(arcTo);
        }

        /// <summary>
        /// Pushed so that the point elements inside it reach LoadPt_DML with this command as their
        /// parent.
        /// </summary>
        public static void LoadQuadBezTo(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DQuadBezierTo quadBezTo = new CT_Path2DQuadBezierTo();
            parent.Commands.Add(quadBezTo);
            Push(oswPartManager, quadBezTo);
        }

        /// <summary>
        /// Pushed so that the point elements inside it reach LoadPt_DML with this command as their
        /// parent.
        /// </summary>
        public static void LoadCubicBezTo(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_Path2D parent = Get<CT_Path2D>(oswPartManager, true);
            if (parent == null) return;
            CT_Path2DCubicBezierTo cubicBezTo = new CT_Path2DCubicBezierTo();
            parent.Commands.Add(cubicBezTo);
            Push(oswPartManager, cubicBezTo);
        }

        /// <summary>
        /// Works like LoadPos but with the four path commands that are pushed in this file as the
        /// accepted parents. The new point is handed over under the Pt property id. Which slot it
        /// fills is left to the command's own SetProperty.
        /// </summary>
        public static void LoadPt_DML(XmlPartManagerBase partManager) {
            Type[] parentTypes = new Type[] {
            typeof(CT_Path2DMoveTo),
            typeof(CT_Path2DLineTo),
            typeof(CT_Path2DQuadBezierTo),
            typeof(CT_Path2DCubicBezierTo),
        };
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            CT_AdjPoint2D pt = new CT_AdjPoint2D();
            ISupportSetProperty setPropParent = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(oswPartManager, parentTypes, false);
            // If none of the four command types is found as a parent, the point is dropped without
            // error.
            if (setPropParent != null) setPropParent.SetProperty(ElementPropertyIds.Pt, pt);
        }

        /// <summary>
        /// Overrides are appended to the parent's FmtOvr list in document order. Each one is pushed
        /// so that its nested formatting elements attach to that override rather than to the list.
        /// </summary>
        public static void LoadFmtOvr(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            ChartEx.CT_FormatOverrides parent = Get<ChartEx.CT_FormatOverrides>(oswPartManager, true);
            if (parent == null) return;
            ChartEx.CT_FormatOverride fmtOvr = new ChartEx.CT_FormatOverride();
            parent.FmtOvr.Add(fmtOvr);
            Push(oswPartManager, fmtOvr);
        }

        /// <summary>
        /// The three flags come back from Read through out parameters and are copied into the new
        /// object. It is pushed so that the handlers for its nested elements can find it.
        /// </summary>
        public static void LoadHeaderFooter(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            Chart.CT_PrintSettings parent = Get<Chart.CT_PrintSettings>(oswPartManager, true);
            if (parent == null) return;
            bool alignWithMargins, differentOddEven, differentFirst;
            Chart.CT_HeaderFooter_Chart.Read(oswPartManager, out alignWithMargins, out differentOddEven, out differentFirst);
            Chart.CT_HeaderFooter_Chart headerFooter = new Chart.CT_HeaderFooter_Chart() {
                AlignWithMargins = alignWithMargins,
                DifferentOddEven = differentOddEven,
                DifferentFirst = differentFirst
            };
            parent.HeaderFooter = headerFooter;
            Push(oswPartManager, headerFooter);
        }

        /// <summary>
        /// Read builds the margins object in one call. It is assigned to the print settings and has
        /// no children, so it is not pushed.
        /// </summary>
        public static void LoadPageMargins(XmlPartManagerBase partManager) {
            Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager oswPartManager = partManager as Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager;
            Chart.CT_PrintSettings parent = Get<Chart.CT_PrintSettings>(oswPartManager, true);
            if (parent == null) return;
            Chart.CT_PageMargins_Chart pageMargins = Chart.CT_PageMargins_Chart.Read(oswPartManager);
            parent.PageMargins = pageMargins;
        }
    }
}
#pragma warning restore
