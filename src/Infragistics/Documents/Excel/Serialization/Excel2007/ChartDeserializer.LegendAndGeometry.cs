/*
 * Maps chart XML elements for category, series and date axes, data tables, legends and shape
 * geometry onto the chart object model, with one static loader per element. Every loader casts the
 * part manager to the chart part manager and looks up the parent object it should fill. If no such
 * parent is found, it returns and attaches nothing. Leaf values are read at once and stored on the
 * parent. Container elements get a new object that is attached and then pushed, so that later
 * loaders for their children can find it with Get, from custom geometry down to handles,
 * connection sites and path commands.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using System;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    using Infragistics.Documents.OfficeOpenXml.Core;
    using XLSX = Infragistics.Documents.Excel.Serialization.XLSX;
    using Excel2007_XLSX = Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
    using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using XLSX_Core = Infragistics.Documents.OfficeOpenXml.Core;
    using DMLUtils = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils;

    /// <summary>
    /// Types deserializer.
    /// </summary>
    internal partial class ChartDeserializer
    {
        #region Methods

        #region LoadTickMarkSkip

        /// <summary>
        /// Loads the t:CT_Skip.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadTickMarkSkip(XmlPartManagerBase partManager)
        {
            // The `as` cast yields null when the part manager is not the chart part manager, and
            // every loader below begins with this same cast.
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The skip value is valid on two axis kinds, so the target is looked up by a list of
            // types rather than through the typed Get used elsewhere.
            var targetTypes = new Type[] { typeof(DML.Chart.CT_CatAx), typeof(DML.Chart.CT_SerAx) };
            // The result is used only through SetProperty, which lets one loader serve both axis
            // types with a property id instead of a typed property.
            var target = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(xlsxPartManager, targetTypes, false);

            // A null target means neither axis type was found as the parent, so the value is
            // dropped without reading it.
            if (target == null)
            {
                return;
            }

            // Read returns the value through an out parameter rather than as an object, so it is
            // first collected in this local.
            ushort isValUInt16;
            DML.Chart.CT_Skip.Read(xlsxPartManager, out isValUInt16);
            // Wraps the raw number back into a CT_Skip, so that the axis holds the element object.
            // For example, a read value of 3 gives a CT_Skip whose Val is 3.
            var valuePart = new DML.Chart.CT_Skip { Val = isValUInt16 };
            // Stored by id through SetProperty, so it lands on whichever axis type was found.
            target.SetProperty(ElementPropertyIds.TickMarkSkip, valuePart);
        }

        #endregion

        #region LoadNoMultiLvlLbl

        /// <summary>
        /// Loads the t:CT_Boolean.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadNoMultiLvlLbl(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Only a category axis takes this flag, so the typed Get is enough here.
            var target = Get<DML.Chart.CT_CatAx>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // CT_Boolean.Read is given the Chart namespace context, so the boolean is read as a
            // chart element, as in the other boolean loaders of this file.
            var valuePart = Serialization.XLSX.CT_Boolean.Read(xlsxPartManager, Serialization.XLSX.ElementNamespaceContext.Chart);
            // Stores the CT_Boolean object as read, not a plain bool, so the parsed element is
            // kept as an object on the axis.
            target.NoMultiLvlLbl = valuePart;
        }

        #endregion

        #region LoadBaseTimeUnit

        /// <summary>
        /// Loads the t:CT_TimeUnit.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadBaseTimeUnit(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The three time-unit loaders differ only in the property they set. Which of
            // BaseTimeUnit, MajorTimeUnit or MinorTimeUnit gets the value depends solely on which
            // loader runs for the element.
            var target = Get<DML.Chart.CT_DateAx>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            DML.Chart.ST_TimeUnit isValST_TimeUnit;
            // As with the skip value, the unit comes back through an out parameter and is wrapped
            // afterwards.
            DML.Chart.CT_TimeUnit.Read(xlsxPartManager, out isValST_TimeUnit);
            // The enum value is copied into a fresh CT_TimeUnit, so each date-axis property gets
            // its own wrapper object.
            var valuePart = new DML.Chart.CT_TimeUnit { Val = isValST_TimeUnit };
            target.BaseTimeUnit = valuePart;
        }

        #endregion

        #region LoadMajorTimeUnit

        /// <summary>
        /// Loads the t:CT_TimeUnit.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadMajorTimeUnit(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same lookup as LoadBaseTimeUnit: without a date axis as parent, the unit is
            // discarded.
            var target = Get<DML.Chart.CT_DateAx>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            DML.Chart.ST_TimeUnit isValST_TimeUnit;
            DML.Chart.CT_TimeUnit.Read(xlsxPartManager, out isValST_TimeUnit);
            var valuePart = new DML.Chart.CT_TimeUnit { Val = isValST_TimeUnit };
            // Only this assignment differs from the base and minor loaders.
            target.MajorTimeUnit = valuePart;
        }

        #endregion

        #region LoadMinorTimeUnit

        /// <summary>
        /// Loads the t:CT_TimeUnit.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadMinorTimeUnit(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same lookup as the other time-unit loaders.
            var target = Get<DML.Chart.CT_DateAx>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            DML.Chart.ST_TimeUnit isValST_TimeUnit;
            DML.Chart.CT_TimeUnit.Read(xlsxPartManager, out isValST_TimeUnit);
            var valuePart = new DML.Chart.CT_TimeUnit { Val = isValST_TimeUnit };
            // Only this assignment differs from the base and major loaders.
            target.MinorTimeUnit = valuePart;
        }

        #endregion

        #region LoadShowHorzBorder

        /// <summary>
        /// Loads the t:CT_Boolean.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadShowHorzBorder(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The four border, outline and key flags all attach to a data table, so each one
            // returns early when no CT_DTable is the current parent.
            var target = Get<DML.Chart.CT_DTable>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // Read with the chart namespace context, like the other CT_Boolean loaders here.
            var valuePart = Serialization.XLSX.CT_Boolean.Read(xlsxPartManager, Serialization.XLSX.ElementNamespaceContext.Chart);
            target.ShowHorzBorder = valuePart;
        }

        #endregion

        #region LoadShowVertBorder

        /// <summary>
        /// Loads the t:CT_Boolean.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadShowVertBorder(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same data-table lookup as LoadShowHorzBorder.
            var target = Get<DML.Chart.CT_DTable>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = Serialization.XLSX.CT_Boolean.Read(xlsxPartManager, Serialization.XLSX.ElementNamespaceContext.Chart);
            target.ShowVertBorder = valuePart;
        }

        #endregion

        #region LoadShowOutline

        /// <summary>
        /// Loads the t:CT_Boolean.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadShowOutline(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same data-table lookup; only the stored property differs.
            var target = Get<DML.Chart.CT_DTable>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = Serialization.XLSX.CT_Boolean.Read(xlsxPartManager, Serialization.XLSX.ElementNamespaceContext.Chart);
            target.ShowOutline = valuePart;
        }

        #endregion

        #region LoadShowKeys

        /// <summary>
        /// Loads the t:CT_Boolean.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadShowKeys(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same data-table lookup; this flag goes to ShowKeys.
            var target = Get<DML.Chart.CT_DTable>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = Serialization.XLSX.CT_Boolean.Read(xlsxPartManager, Serialization.XLSX.ElementNamespaceContext.Chart);
            target.ShowKeys = valuePart;
        }

        #endregion

        #region LoadLegendPos

        /// <summary>
        /// Loads the t:CT_LegendPos.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadLegendPos(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Legend position and legend entries both need a CT_Legend parent.
            var target = Get<DML.Chart.CT_Legend>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            DML.Chart.ST_LegendPos isValST_LegendPos;
            // The position enum is read through an out parameter and then wrapped in a
            // CT_LegendPos for the legend.
            DML.Chart.CT_LegendPos.Read(xlsxPartManager, out isValST_LegendPos);
            var valuePart = new DML.Chart.CT_LegendPos { Val = isValST_LegendPos };
            target.LegendPos = valuePart;
        }

        #endregion

        #region LoadLegendEntry

        /// <summary>
        /// Loads the t:CT_LegendEntry.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadLegendEntry(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Entries are collected on the legend, so without a CT_Legend parent nothing is
            // created.
            var target = Get<DML.Chart.CT_Legend>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            DML.Chart.CT_LegendEntry valuePart = null;

            // Each entry element yields a new object. Repeated entries are appended, not merged,
            // so the list keeps document order.
            valuePart = new DML.Chart.CT_LegendEntry();
            // Added before Push, so the entry already belongs to the legend when its child loaders
            // fill it.
            target.LegendEntry.Add(valuePart);

            // Pushing makes this entry the parent that child loaders receive from Get.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadCustGeom

        /// <summary>
        /// Loads the t:CT_Geometry2D.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadCustGeom(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Custom and preset geometry both hang off DML shape properties.
            var target = Get<Serialization.XLSX.DML.CT_ShapeProperties_DML>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_CustomGeometry2D();
            // Set by property id, like the axis skip value. The same target also takes PrstGeom in
            // LoadPrstGeom.
            target.SetProperty(ElementPropertyIds.CustGeom, valuePart);

            // Pushed so that LoadGdLst, LoadAhLst, LoadCxnLst, LoadRect and LoadPathLst, which all
            // Get a CT_CustomGeometry2D, can attach to it.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadPrstGeom

        /// <summary>
        /// Loads the t:CT_PresetGeometry2D.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadPrstGeom(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same shape-properties lookup as LoadCustGeom.
            var target = Get<Serialization.XLSX.DML.CT_ShapeProperties_DML>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_PresetGeometry2D();
            // Stored under the PrstGeom id rather than CustGeom.
            target.SetProperty(ElementPropertyIds.PrstGeom, valuePart);

            // Pushed so that loaders for the preset's child elements can find it.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadOff

        /// <summary>
        /// Loads the t:CT_Point2D.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadOff(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The offset belongs to a 2D transform.
            var target = Get<XLSX_Core.CT_Transform2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // The point is read completely by DMLUtils and is not pushed, since nothing below it
            // is loaded here.
            var valuePart = DMLUtils.Read_CT_Point2D(xlsxPartManager);
            target.Offset = valuePart;
        }

        #endregion

        #region LoadGdLst

        /// <summary>
        /// Loads the t:CT_GeomGuideList.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadGdLst(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The guide, handle, connection-site, rectangle and path lists all need a custom
            // geometry parent, so each one returns when LoadCustGeom did not push one.
            var target = Get<CT_CustomGeometry2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_GeomGuideList();
            // The list starts empty and is filled by its child loaders after the push.
            target.GdLst = valuePart;

            // Makes the guide list the parent for its guide elements.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadAhLst

        /// <summary>
        /// Loads the t:CT_AdjustHandleList.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadAhLst(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same custom-geometry lookup as LoadGdLst.
            var target = Get<CT_CustomGeometry2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_AdjustHandleList();
            target.AhLst = valuePart;

            // Pushed so that LoadAhXY and LoadAhPolar, which Get a CT_AdjustHandleList, add their
            // handles to it.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadCxnLst

        /// <summary>
        /// Loads the t:CT_ConnectionSiteList.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadCxnLst(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same custom-geometry lookup.
            var target = Get<CT_CustomGeometry2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_ConnectionSiteList();
            target.CxnLst = valuePart;

            // Pushed so that LoadCxn, which Gets a CT_ConnectionSiteList, appends its sites here.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadRect

        /// <summary>
        /// Loads the t:CT_GeomRect.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadRect(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The text rectangle is a leaf of the custom geometry.
            var target = Get<CT_CustomGeometry2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // Read in full by DMLUtils and assigned without a push.
            var valuePart = DMLUtils.Read_CT_GeomRect(xlsxPartManager);
            target.Rect = valuePart;
        }

        #endregion

        #region LoadPathLst

        /// <summary>
        /// Loads the t:CT_Path2DList.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadPathLst(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same custom-geometry lookup.
            var target = Get<CT_CustomGeometry2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = new CT_Path2DList();
            target.PathLst = valuePart;

            // Pushes the empty path list for the path elements that follow.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadAhXY

        /// <summary>
        /// Loads the t:CT_XYAdjustHandle.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadAhXY(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // XY and polar handles share one Handles list, so both loaders Get the same list type.
            var target = Get<CT_AdjustHandleList>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // The handle's own values are read first, then it is appended.
            var valuePart = DMLUtils.Read_CT_XYAdjustHandle(xlsxPartManager);
            target.Handles.Add(valuePart);

            // Pushed so that LoadPos can set the handle's position. Its Pos element arrives after
            // this push, which is why the handle is pushed after it is added.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadAhPolar

        /// <summary>
        /// Loads the t:CT_PolarAdjustHandle.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadAhPolar(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Same handle-list lookup as LoadAhXY.
            var target = Get<CT_AdjustHandleList>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = DMLUtils.Read_CT_PolarAdjustHandle(xlsxPartManager);
            target.Handles.Add(valuePart);

            // Pushed for the same reason as the XY handle: LoadPos lists CT_PolarAdjustHandle
            // among its targets.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadPos

        /// <summary>
        /// Loads the t:CT_AdjPoint2D.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadPos(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Pos appears under XY handles, polar handles and connection sites, so all three types
            // are accepted and the value is set by id. For example, after LoadCxn pushes a
            // CT_ConnectionSite, the point read here becomes that site's Pos.
            var targetTypes = new Type[] { typeof(CT_XYAdjustHandle), typeof(CT_PolarAdjustHandle), typeof(CT_ConnectionSite) };
            var target = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(xlsxPartManager, targetTypes, false);

            if (target == null)
            {
                return;
            }

            // The adjustable point is read fully here. The same reader is used by LoadPt_DML.
            var valuePart = DMLUtils.Read_CT_AdjPoint2D(xlsxPartManager);
            target.SetProperty(ElementPropertyIds.Pos, valuePart);
        }

        #endregion

        #region LoadCxn

        /// <summary>
        /// Loads the t:CT_ConnectionSite.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadCxn(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Connection sites are appended to the list that LoadCxnLst pushed.
            var target = Get<CT_ConnectionSiteList>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            var valuePart = DMLUtils.Read_CT_ConnectionSite(xlsxPartManager);
            target.Cxn.Add(valuePart);

            // Pushed so that its Pos child reaches it through LoadPos.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadClose

        /// <summary>
        /// Loads the t:CT_Path2DClose.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadClose(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // Every path command loader needs a CT_Path2D as parent and adds to its Commands list.
            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // A close command carries no data, so it is added without any read and is not pushed.
            var valuePart = new CT_Path2DClose();
            // Commands are appended in the order loaders run. For example, moveTo, lnTo and close
            // yield Commands of MoveTo, LineTo and Close in that order.
            target.Commands.Add(valuePart);
        }

        #endregion

        #region LoadMoveTo

        /// <summary>
        /// Loads the t:CT_Path2DMoveTo.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadMoveTo(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // The move-to starts empty; its point arrives through LoadPt_DML.
            var valuePart = new CT_Path2DMoveTo();
            target.Commands.Add(valuePart);

            // Pushed so that LoadPt_DML can set its point.
            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadLnTo

        /// <summary>
        /// Loads the t:CT_Path2DLineTo.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadLnTo(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // Like the move-to, this is filled by LoadPt_DML after the push.
            var valuePart = new CT_Path2DLineTo();
            target.Commands.Add(valuePart);

            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadArcTo

        /// <summary>
        /// Loads the t:CT_Path2DArcTo.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadArcTo(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // An arc is read completely from its element by DMLUtils, so unlike the point-based
            // commands it is not pushed.
            var valuePart = DMLUtils.Read_CT_Path2DArcTo(xlsxPartManager);
            target.Commands.Add(valuePart);
        }

        #endregion

        #region LoadQuadBezTo

        /// <summary>
        /// Loads the t:CT_Path2DQuadBezierTo.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadQuadBezTo(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // Created empty and pushed; its control points come from later LoadPt_DML calls.
            var valuePart = new CT_Path2DQuadBezierTo();
            target.Commands.Add(valuePart);

            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadCubicBezTo

        /// <summary>
        /// Loads the t:CT_Path2DCubicBezierTo.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadCubicBezTo(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            var target = Get<CT_Path2D>(xlsxPartManager, false);

            if (target == null)
            {
                return;
            }

            // Same as the quadratic curve: an empty command whose points are set by LoadPt_DML
            // after the push.
            var valuePart = new CT_Path2DCubicBezierTo();
            target.Commands.Add(valuePart);

            Push(xlsxPartManager, valuePart);
        }

        #endregion

        #region LoadPt_DML

        /// <summary>
        /// Loads the t:CT_AdjPoint2D.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        public static void LoadPt_DML(XmlPartManagerBase partManager)
        {
            var xlsxPartManager = partManager as Excel2007_XLSX.PartManagers.ObjectModelChartPartManager;

            // The point elements belong to the four pushed point-based commands. Close and arc
            // commands are not listed, since neither is pushed.
            var targetTypes = new Type[] { typeof(CT_Path2DMoveTo), typeof(CT_Path2DLineTo), typeof(CT_Path2DQuadBezierTo), typeof(CT_Path2DCubicBezierTo) };
            var target = Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(xlsxPartManager, targetTypes, false);

            if (target == null)
            {
                return;
            }

            // Each point is passed to SetProperty under the Pt id. How a command with several
            // points stores repeated calls is up to that command's SetProperty.
            var valuePart = DMLUtils.Read_CT_AdjPoint2D(xlsxPartManager);
            target.SetProperty(ElementPropertyIds.Pt, valuePart);
        }

        #endregion

        #endregion
    }
}
