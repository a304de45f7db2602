/*
 * Turns chart-group and axis option elements of a chart XML part into the matching CT_ objects,
 * attaching each one to the parent object that is open on the manager. Options owned by one kind
 * of parent use Get<T> and set a typed property. Options shared by several parent kinds use
 * GetISupportSetPropertyImpl with a list of candidate types and pass the value through SetProperty
 * with an ElementPropertyIds key. Leaf elements are read at once through a CT_ type's Read call
 * and wrapped in a new object. Container elements get an empty object that is attached first and
 * then given to Push, so handlers for their nested elements, such as LoadBandFmt and
 * LoadSecondPiePt, can find it with Get.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System;

    internal partial class ChartDeserializer
    {
        public static void LoadScatterStyle(XmlPartManagerBase partManager)
        {
            // The as cast gives null for any manager that is not an ObjectModelChartPartManager.
            // Every handler in this file starts with the same cast.
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ScatterChart ctRoot = Get<CT_ScatterChart>(manager, false);
            // Scatter style is read only when the lookup finds a CT_ScatterChart; otherwise this
            // handler skips the element without reading it.
            if (ctRoot != null)
            {
                ST_ScatterStyle parentVal;
                // Read fills parentVal through an out parameter, and the enum value is then
                // wrapped in a new CT_ScatterStyle, replacing any style already set on the chart.
                CT_ScatterStyle.Read(manager, out parentVal);
                ctRoot.ScatterStyle = new CT_ScatterStyle { Val = parentVal };
            }
        }

        public static void LoadXVal(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // XVal can sit under either a scatter series or a bubble series, so the lookup tries
            // both types and sets the value through the shared ISupportSetProperty interface
            // rather than a concrete property.
            Type[] parentTypesToTry = new Type[] { typeof(CT_ScatterSer), typeof(CT_BubbleSer) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                CT_AxDataSource ctChild = new CT_AxDataSource();
                // The data source is attached before Push, so it is already reachable from the
                // series while the handlers for its nested elements fill in its contents.
                isp.SetProperty(ElementPropertyIds.XVal, ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadYVal(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            Type[] parentTypesToTry = new Type[] { typeof(CT_ScatterSer), typeof(CT_BubbleSer) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                // XVal is held as a CT_AxDataSource, but YVal is held as a CT_NumDataSource, the
                // same type LoadBubbleSize uses for bubble sizes.
                CT_NumDataSource ctChild = new CT_NumDataSource();
                isp.SetProperty(ElementPropertyIds.YVal, ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadFirstSliceAng(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // First slice angle is shared by pie and doughnut charts, so both are offered as
            // candidate parents.
            Type[] parentTypesToTry = new Type[] { typeof(CT_PieChart), typeof(CT_DoughnutChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                // The angle is stored as a ushort, so its type limits the value to 0 through
                // 65535.
                ushort val;
                CT_FirstSliceAng.Read(manager, out val);
                isp.SetProperty(ElementPropertyIds.FirstSliceAng, new CT_FirstSliceAng { Val = val });
            }
        }

        public static void LoadHoleSize(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Hole size applies only to doughnut charts, so a single Get lookup is enough here.
            CT_DoughnutChart parentCT = Get<CT_DoughnutChart>(manager, false);
            if (parentCT != null)
            {
                // Stored as a byte, which bounds the hole size to 0 through 255.
                byte val;
                CT_HoleSize.Read(manager, out val);
                parentCT.HoleSize = new CT_HoleSize { Val = val };
            }
        }

        public static void LoadBarDir(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Bar direction is accepted from both 2D and 3D bar charts.
            Type[] parentTypesToTry = new Type[] { typeof(CT_BarChart), typeof(CT_Bar3DChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                ST_BarDir val;
                CT_BarDir.Read(manager, out val);
                isp.SetProperty(ElementPropertyIds.BarDir, new CT_BarDir { Val = val });
            }
        }

        public static void LoadOverlap(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Overlap is looked up on CT_BarChart alone, so a 3D bar chart does not match in this
            // handler.
            CT_BarChart parentCT = Get<CT_BarChart>(manager, false);
            if (parentCT != null)
            {
                // The value is a signed byte, so negative overlaps can be held, across the range
                // -128 through 127.
                sbyte val;
                CT_Overlap.Read(manager, out val);
                parentCT.Overlap = new CT_Overlap { Val = val };
            }
        }

        public static void LoadSerLines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Series lines are shared by bar charts and of-pie charts. The empty CT_ChartLines is
            // pushed so that its nested formatting elements have a target.
            Type[] parentTypesToTry = new Type[] { typeof(CT_BarChart), typeof(CT_OfPieChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                CT_ChartLines ctChild = new CT_ChartLines();
                isp.SetProperty(ElementPropertyIds.SerLines, ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadShape(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Shape is accepted both on a single bar series and on a 3D bar chart, so the same
            // element can be stored at either level, depending on which candidate the lookup
            // finds.
            Type[] parentTypesToTry = new Type[] { typeof(CT_BarSer), typeof(CT_Bar3DChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                ST_Shape val;
                CT_Shape_Chart.Read(manager, out val);
                isp.SetProperty(ElementPropertyIds.Shape, new CT_Shape_Chart { Val = val });
            }
        }

        public static void LoadOfPieType(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Of-pie type, split type, split position, custom split and second pie size all need
            // an open CT_OfPieChart.
            CT_OfPieChart parentCT = Get<CT_OfPieChart>(manager, false);
            if (parentCT != null)
            {
                ST_OfPieType val;
                CT_OfPieType.Read(manager, out val);
                parentCT.OfPieType = new CT_OfPieType { Val = val };
            }
        }

        public static void LoadSplitType(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_OfPieChart parentCT = Get<CT_OfPieChart>(manager, false);
            if (parentCT != null)
            {
                ST_SplitType val;
                CT_SplitType.Read(manager, out val);
                parentCT.SplitType = new CT_SplitType { Val = val };
            }
        }

        public static void LoadSplitPos(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_OfPieChart parentCT = Get<CT_OfPieChart>(manager, false);
            if (parentCT != null)
            {
                // CT_Double.Read returns the wrapper object itself, so this handler needs no out
                // variable, unlike the handlers around it.
                parentCT.SplitPos = CT_Double.Read(manager);
            }
        }

        public static void LoadCustSplit(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_OfPieChart parentCT = Get<CT_OfPieChart>(manager, false);
            if (parentCT != null)
            {
                // The list is created here, and the same List instance is assigned to
                // parentCT.CustSplit. Points that LoadSecondPiePt later adds to
                // ctChild.SecondPiePt therefore also appear on the chart. For example, two
                // secondPiePt elements leave CustSplit with two entries.
                CT_CustSplit ctChild = new CT_CustSplit { SecondPiePt = new System.Collections.Generic.List<CT_UnsignedInt>() };
                parentCT.CustSplit = ctChild.SecondPiePt;
                Push(manager, ctChild);
            }
        }

        public static void LoadSecondPieSize(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_OfPieChart parentCT = Get<CT_OfPieChart>(manager, false);
            if (parentCT != null)
            {
                // Second pie size is read as a ushort and wrapped in a new CT_SecondPieSize.
                ushort val;
                CT_SecondPieSize.Read(manager, out val);
                parentCT.SecondPieSize = new CT_SecondPieSize { Val = val };
            }
        }

        public static void LoadSecondPiePt(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // This handler works only inside a custom split that LoadCustSplit has pushed.
            CT_CustSplit parentCT = Get<CT_CustSplit>(manager, false);
            if (parentCT != null)
            {
                CT_UnsignedInt secondPiePt = CT_UnsignedInt.Read(manager, false);
                // The null check lets points be added to a CT_CustSplit whose list was not set up
                // when it was created.
                if (parentCT.SecondPiePt == null)
                {
                    parentCT.SecondPiePt = new System.Collections.Generic.List<CT_UnsignedInt>();
                }
                // Points are appended in document order, one entry per element.
                parentCT.SecondPiePt.Add(secondPiePt);
            }
        }

        public static void LoadWireframe(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Wireframe is shared by surface and 3D surface charts. The Boolean is read in the
            // chart namespace context and attached unchanged.
            Type[] parentTypesToTry = new Type[] { typeof(CT_SurfaceChart), typeof(CT_Surface3DChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                CT_Boolean ctChild = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
                isp.SetProperty(ElementPropertyIds.Wireframe, ctChild);
            }
        }

        public static void LoadBandFmts(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            Type[] parentTypesToTry = new Type[] { typeof(CT_SurfaceChart), typeof(CT_Surface3DChart) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                // The BandFmt list is created up front because LoadBandFmt adds to it without a
                // null check.
                CT_BandFmts ctChild = new CT_BandFmts { BandFmt = new System.Collections.Generic.List<CT_BandFmt>() };
                isp.SetProperty(ElementPropertyIds.BandFmts, ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadBandFmt(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_BandFmts parentCT = Get<CT_BandFmts>(manager, false);
            if (parentCT != null)
            {
                CT_BandFmt ctChild = new CT_BandFmt();
                // Each band format is added in document order and then pushed, so its own nested
                // elements can fill it.
                parentCT.BandFmt.Add(ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadBubbleScale(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Bubble scale, negative bubble display and size meaning are options of CT_BubbleChart
            // itself, not of a series.
            CT_BubbleChart parentCT = Get<CT_BubbleChart>(manager, false);
            if (parentCT != null)
            {
                // Stored as a uint, so its type allows 0 through 4294967295.
                uint val;
                CT_BubbleScale.Read(manager, out val);
                parentCT.BubbleScale = new CT_BubbleScale { Val = val };
            }
        }

        public static void LoadShowNegBubbles(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_BubbleChart parentCT = Get<CT_BubbleChart>(manager, false);
            if (parentCT != null)
            {
                parentCT.ShowNegBubbles = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            }
        }

        public static void LoadSizeRepresents(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_BubbleChart parentCT = Get<CT_BubbleChart>(manager, false);
            if (parentCT != null)
            {
                ST_SizeRepresents val;
                CT_SizeRepresents.Read(manager, out val);
                parentCT.SizeRepresents = new CT_SizeRepresents { Val = val };
            }
        }

        public static void LoadBubbleSize(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Bubble size belongs to a CT_BubbleSer series, unlike the bubble chart options above
            // it.
            CT_BubbleSer parentCT = Get<CT_BubbleSer>(manager, false);
            if (parentCT != null)
            {
                CT_NumDataSource ctChild = new CT_NumDataSource();
                parentCT.BubbleSize = ctChild;
                Push(manager, ctChild);
            }
        }

        public static void LoadScaling(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // All four axis kinds can carry scaling, so each is offered as a candidate parent.
            Type[] parentTypesToTry = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            if (isp != null)
            {
                CT_Scaling ctChild = new CT_Scaling();
                isp.SetProperty(ElementPropertyIds.Scaling, ctChild);
                Push(manager, ctChild);
            }
        }

        public static void LoadAxPos(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            Type[] parentTypesToTry = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            // The axis position read through the out parameter is wrapped in a new CT_AxPos and
            // then attached with SetProperty.
            ST_AxPos val;
            CT_AxPos.Read(manager, out val);
            isp.SetProperty(ElementPropertyIds.AxPos, new CT_AxPos { Val = val });
        }

        public static void LoadMajorGridlines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            Type[] parentTypesToTry = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypesToTry, false);
            // Major gridlines are attached to the axis first and then pushed, so nested formatting
            // elements can fill the CT_ChartLines.
            CT_ChartLines ctChild = new CT_ChartLines();
            isp.SetProperty(ElementPropertyIds.MajorGridlines, ctChild);
            Push(manager, ctChild);
        }
    }
}
