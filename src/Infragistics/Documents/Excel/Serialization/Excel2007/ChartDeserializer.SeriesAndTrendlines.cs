/*
 * Builds the chart object model from series-level and trendline-level chart XML elements, one
 * handler per element name. Each handler first asks the part manager for an enclosing object of
 * one of a listed set of types, and does nothing when none is found (the TryLoad variants return
 * false instead). It then creates or reads the element's object and attaches it to that parent,
 * either through a typed property or through SetProperty with an ElementPropertyIds key. Container
 * elements are passed to Push so that handlers for their children can find them as a parent, while
 * leaf values are only read and assigned. Handlers therefore depend on the XML nesting order: a
 * series must already be pushed before its data points, trendlines, error bars or data sources can
 * attach.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {
        #region TryLoad_CT_ScatterSer
        /// <summary>
        /// Handles a scatter series, which is accepted only under a scatter chart and is added
        /// straight to the chart's Ser list rather than going through SetProperty. Returns false
        /// when no scatter chart is found, so the caller knows the element was not taken.
        /// </summary>
        private static bool TryLoad_CT_ScatterSer(XmlPartManagerBase pm)
        {
            var parent = Get<CT_ScatterChart>(pm, false);
            if (null == parent)
                return false;

            // The four lists are created here so the new series starts with empty, non-null
            // collections before any child element is loaded into it.
            var item = new CT_ScatterSer();
            // initialize the collections
            item.DPt = new System.Collections.Generic.List<CT_DPt>();
            item.ExtLst = new System.Collections.Generic.List<CT_Extension>();
            item.ErrBars = new System.Collections.Generic.List<CT_ErrBars>();
            item.Trendline = new System.Collections.Generic.List<CT_Trendline>();

            item.ParentChart = parent;
            // The series is linked both ways: it points to its chart, and the chart's list holds
            // it.
            parent.Ser.Add(item);
            // Pushing the series makes it the parent for the data points, trendlines and error
            // bars that follow inside it.
            Push(pm, item);
            return true;
        }
        #endregion //TryLoad_CT_ScatterSer

        #region TryLoad_CT_SurfaceSer
        /// <summary>
        /// Handles a surface series, which may sit under either a 2D or a 3D surface chart. Because
        /// the parent type varies, the series is attached through SetProperty instead of a typed
        /// list. Only ExtLst is pre-created here, unlike the four lists of the scatter series.
        /// </summary>
        private static bool TryLoad_CT_SurfaceSer(XmlPartManagerBase pm)
        {
            System.Type[] retValNames = { typeof(CT_SurfaceChart), typeof(CT_Surface3DChart) };

            var parent = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == parent)
                return false;

            var item = new CT_SurfaceSer();
            // initialize the collections
            item.ExtLst = new System.Collections.Generic.List<CT_Extension>();

            // The parent is found as an ISupportSetProperty, so it is cast to IChart to fill the
            // back-reference.
            item.ParentChart = parent as IChart;
            parent.SetProperty(ElementPropertyIds.Ser, item);
            Push(pm, item);
            return true;
        }
        #endregion //TryLoad_CT_SurfaceSer

        #region LoadDLbls

        /// <summary>
        /// Data labels can belong to a whole chart group or to a single series, so the allowed
        /// parents mix chart types and series types. The new CT_DLbls is pushed so that its own
        /// child elements attach to it.
        /// </summary>
        public static void LoadDLbls(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaChart),
                    typeof(CT_AreaSer),
					typeof(CT_Area3DChart),
					typeof(CT_LineChart),
                    typeof(CT_LineSer),
					typeof(CT_Line3DChart),
					typeof(CT_StockChart),
                    typeof(CT_RadarChart),
                    typeof(CT_RadarSer),
                    typeof(CT_ScatterChart),
                    typeof(CT_ScatterSer ),
                    typeof(CT_PieChart),
                    typeof(CT_PieSer  ),
                    typeof(CT_Pie3DChart),
                    typeof(CT_DoughnutChart),
                    typeof(CT_BarChart),
                    typeof(CT_BarSer),
                    typeof(CT_Bar3DChart),
                    typeof(CT_OfPieChart),
                    typeof(CT_BubbleChart),
                    typeof(CT_BubbleSer),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_DLbls item = new CT_DLbls();

            isp.SetProperty(ElementPropertyIds.DLbls, item);
            Push(pm, item);
        }
        #endregion //LoadDLbls

        #region LoadDropLines

        /// <summary>
        /// Drop lines are accepted only under area, line and stock chart groups, in 2D or 3D where
        /// listed. The CT_ChartLines object is pushed so that its child elements can attach to it.
        /// </summary>
        public static void LoadDropLines(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaChart),
					typeof(CT_Area3DChart),
					typeof(CT_LineChart),
					typeof(CT_Line3DChart),
					typeof(CT_StockChart),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_ChartLines item = new CT_ChartLines();

            isp.SetProperty(ElementPropertyIds.DropLines, item);
            Push(pm, item);
        }
        #endregion //LoadDropLines

        #region LoadAxId

        /// <summary>
        /// Axis ids appear both in chart groups, which reference their axes, and in axis elements,
        /// which carry their own id, so both kinds are allowed parents. The id is a leaf value, so
        /// it is read at once and not pushed.
        /// </summary>
        public static void LoadAxId(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaChart),
					typeof(CT_Area3DChart),
					typeof(CT_LineChart),
					typeof(CT_Line3DChart),
					typeof(CT_StockChart),
                    typeof(CT_RadarChart),
                    typeof(CT_ScatterChart),
                    typeof(CT_BarChart),
                    typeof(CT_Bar3DChart),
                    typeof(CT_SurfaceChart),
                    typeof(CT_Surface3DChart),
                    typeof(CT_BubbleChart),
                    typeof(CT_ValAx  ),
                    typeof(CT_CatAx  ),
                    typeof(CT_DateAx  ),
                    typeof(CT_SerAx  ),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }
            CT_UnsignedInt item = CT_UnsignedInt.Read(pm, true);

            isp.SetProperty(ElementPropertyIds.AxId, item);
        }
        #endregion //LoadAxId

        #region LoadOrder

        /// <summary>
        /// The same element name carries two different shapes: a byte-valued CT_Order under a
        /// trendline, and an unsigned integer under a series. The found parent's type decides which
        /// reader runs.
        /// </summary>
        public static void LoadOrder(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_Trendline),
                    typeof(CT_AreaSer),
					typeof(CT_LineSer ),
                    typeof(CT_RadarSer ),
                    typeof(CT_ScatterSer ),
                    typeof(CT_PieSer  ),
                    typeof(CT_BarSer),
                    typeof(CT_SurfaceSer),
                    typeof(CT_BubbleSer ),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            // Only the trendline branch builds a wrapper and pushes it, while the series branch
            // stores the read value through SetProperty and pushes nothing. For example, under a
            // trendline the byte goes into Order.Val; under a bar series a CT_UnsignedInt is
            // stored under the Order key.
            CT_Trendline trendline = isp as CT_Trendline;
            if (null != trendline)
            {
                byte val;
                CT_Order.Read(pm, out val);
                CT_Order item = new CT_Order { Val = val };

                trendline.Order = item;
                Push(pm, item);
            }
            else
            {
                CT_UnsignedInt item = CT_UnsignedInt.Read(pm, false);

                isp.SetProperty(ElementPropertyIds.Order, item);
            }

        }
        #endregion //LoadOrder

        #region LoadDPt

        /// <summary>
        /// Data point overrides are accepted under most series types, but not under a surface
        /// series. The new CT_DPt is pushed so that later handlers such as LoadInvertIfNegative,
        /// LoadBubble3D and LoadExplosion can target the data point itself.
        /// </summary>
        public static void LoadDPt(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaSer),
					typeof(CT_LineSer ),
                    typeof(CT_RadarSer ),
                    typeof(CT_ScatterSer ),
                    typeof(CT_PieSer  ),
                    typeof(CT_BarSer),
                    typeof(CT_BubbleSer ),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_DPt item = new CT_DPt();

            isp.SetProperty(ElementPropertyIds.DPt, item);
            Push(pm, item);
        }
        #endregion //LoadDPt

        #region LoadTrendline

        /// <summary>
        /// Trendlines are accepted only under area, line, scatter, bar and bubble series. The
        /// pushed CT_Trendline becomes the parent that LoadOrder and the trendline value handlers
        /// below look for.
        /// </summary>
        public static void LoadTrendline(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaSer),
					typeof(CT_LineSer),
                    typeof(CT_ScatterSer),
                    typeof(CT_BarSer),
                    typeof(CT_BubbleSer),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_Trendline item = new CT_Trendline();

            isp.SetProperty(ElementPropertyIds.Trendline, item);
            Push(pm, item);
        }
        #endregion //LoadTrendline

        #region LoadErrBars

        /// <summary>
        /// Error bars use the same five series types as trendlines. Once pushed, the CT_ErrBars
        /// object is what LoadVal checks for first.
        /// </summary>
        public static void LoadErrBars(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaSer),
					typeof(CT_LineSer),
                    typeof(CT_ScatterSer),
                    typeof(CT_BarSer),
                    typeof(CT_BubbleSer)
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_ErrBars item = new CT_ErrBars();

            isp.SetProperty(ElementPropertyIds.ErrBars, item);
            Push(pm, item);
        }
        #endregion //LoadErrBars

        #region LoadCat

        /// <summary>
        /// Category data is accepted under six series types, but not under scatter or bubble
        /// series. The CT_AxDataSource object is pushed so that its child data elements attach to
        /// it.
        /// </summary>
        public static void LoadCat(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_AreaSer),
					typeof(CT_LineSer),
                    typeof(CT_RadarSer),
                    typeof(CT_PieSer),
                    typeof(CT_BarSer),
                    typeof(CT_SurfaceSer),
                };

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_AxDataSource item = new CT_AxDataSource();

            isp.SetProperty(ElementPropertyIds.Cat, item);
            Push(pm, item);
        }
        #endregion //LoadCat

        #region LoadVal

        /// <summary>
        /// The same element name means a plain double under error bars and a numeric data source
        /// under a series.
        /// </summary>
        public static void LoadVal(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            // The error-bar check runs first and returns early, so a val nested in errBars is
            // stored on the error bars and never reaches the series lookup below.
            var parent = Get<CT_ErrBars>(pm, false);

            if (null != parent)
            {
                parent.Val = CT_Double.Read(pm);
                return;
            }



            // Same series list as LoadCat. The CT_NumDataSource created below is pushed so its
            // numeric data children attach to it.
            System.Type[] retValNames =
				{ 
					typeof(CT_AreaSer),
					typeof(CT_LineSer),
                    typeof(CT_RadarSer),
                    typeof(CT_PieSer),
                    typeof(CT_BarSer),
                    typeof(CT_SurfaceSer),
                };

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_NumDataSource item = new CT_NumDataSource();

            isp.SetProperty(ElementPropertyIds.Val, item);
            Push(pm, item);
        }
        #endregion //LoadVal

        #region LoadInvertIfNegative

        /// <summary>
        /// Accepted on a single data point or on a bar or bubble series, so the flag can be set for
        /// one point or for the whole series. It is a leaf boolean read in the chart namespace, so
        /// nothing is pushed.
        /// </summary>
        public static void LoadInvertIfNegative(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_DPt),
                    typeof(CT_BarSer),
					typeof(CT_BubbleSer)
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_Boolean item = CT_Boolean.Read(pm, ElementNamespaceContext.Chart);

            isp.SetProperty(ElementPropertyIds.InvertIfNegative, item);
        }

        #endregion //LoadInvertIfNegative

        #region LoadBubble3D

        /// <summary>
        /// Bubble3D can be set at three levels, on the bubble chart group, a bubble series or one
        /// data point. Whichever listed parent is found receives the boolean.
        /// </summary>
        public static void LoadBubble3D(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_DPt),
                    typeof(CT_BubbleChart),
					typeof(CT_BubbleSer)
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_Boolean item = CT_Boolean.Read(pm, ElementNamespaceContext.Chart);

            isp.SetProperty(ElementPropertyIds.Bubble3D, item);
        }

        #endregion //LoadBubble3D

        #region LoadExplosion

        /// <summary>
        /// Explosion applies to a pie series as a whole or to one data point within it. The
        /// unsigned value is read and stored without being pushed.
        /// </summary>
        public static void LoadExplosion(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            System.Type[] retValNames =
				{ 
					typeof(CT_DPt),
                    typeof(CT_PieSer),
				};

            ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(pm, retValNames, false);

            if (null == isp)
            {
                return;
            }

            CT_UnsignedInt item = CT_UnsignedInt.Read(pm, false);

            isp.SetProperty(ElementPropertyIds.Explosion, item);
        }

        #endregion //LoadExplosion

        #region LoadTrendlineType

        /// <summary>
        /// This and the four handlers after it accept only a trendline parent and assign their
        /// value to a typed property of it. None of them push anything, because each element is a
        /// leaf.
        /// </summary>
        public static void LoadTrendlineType(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            var parent = Get<CT_Trendline>(pm, false);

            if (null == parent)
                return;

            // The type is read into a local through the out parameter and then wrapped in a new
            // CT_TrendlineType.
            ST_TrendlineType val;
            CT_TrendlineType.Read(pm, out val);
            var item = new CT_TrendlineType { Val = val };

            parent.TrendlineType = item;
        }
        #endregion //LoadTrendlineType

        #region LoadPeriod

        public static void LoadPeriod(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            var parent = Get<CT_Trendline>(pm, false);

            if (null == parent)
                return;

            // Same read-then-wrap pattern as the trendline type, here with a byte value stored in
            // Period.Val.
            byte val;
            CT_Period.Read(pm, out val);
            var item = new CT_Period { Val = val };

            parent.Period = item;
        }
        #endregion //LoadPeriod

        #region LoadForward

        public static void LoadForward(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            var parent = Get<CT_Trendline>(pm, false);

            if (null == parent)
                return;

            // Forward, Backward and Intercept all store a CT_Double taken directly from
            // CT_Double.Read, with no intermediate local value.
            CT_Double item = CT_Double.Read(pm);

            parent.Forward = item;
        }
        #endregion //LoadForward

        #region LoadBackward

        public static void LoadBackward(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            var parent = Get<CT_Trendline>(pm, false);

            if (null == parent)
                return;

            CT_Double item = CT_Double.Read(pm);

            parent.Backward = item;
        }
        #endregion //LoadBackward

        #region LoadIntercept

        public static void LoadIntercept(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;

            var parent = Get<CT_Trendline>(pm, false);

            if (null == parent)
                return;

            CT_Double item = CT_Double.Read(pm);

            parent.Intercept = item;
        }
        #endregion //LoadIntercept
    }
}
