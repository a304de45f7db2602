/*
 * Static handlers that build the in-memory chart object model as the chart XML is read, one
 * handler per element, covering trendline labels, error bars, numeric and string data sources,
 * multi-level string caches, data label leader lines, line and bar chart options and radar style.
 * Each handler casts the part manager to ObjectModelChartPartManager, looks up the parent object
 * it should write into, and returns quietly when no such parent is found. Leaf handlers read a
 * value from the current element and store it on that parent. Container handlers instead create an
 * empty child, attach it and push it on the manager, so later handlers for nested elements can
 * fetch it. The handlers therefore must be called in document order: LoadNumRef before
 * LoadNumCache, and LoadNumCache before LoadFormatCode, because each fetches the object its
 * predecessor pushed. Warning 108 about hidden inherited members is disabled for the whole file
 * and restored at its end.
 */
#pragma warning disable 108 // new keyword hiding 
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using ElementManagedValues = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
    using SerializationUtils   = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    /// <summary>
    /// Provides methods used for the deserialization of the Chart XMLPart
    /// </summary>
    internal partial class ChartDeserializer
    {
        #region Public methods

        #region LoadDispRSqr
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadDispRSqr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // The as-cast yields null for any other manager type, and the Get call that follows
            // would then throw a NullReferenceException, so callers must pass an
            // ObjectModelChartPartManager; the same cast opens every handler below.
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Fetches the CT_Trendline available on the manager; when there is none the lookup
            // gives null and the element is dropped without an error.
            CT_Trendline element = manager.Get<CT_Trendline>(false);
            if (element == null) { return; }
		
            // Reads the boolean from the current element, resolved in the chart namespace context;
            // DispEq, NoEndCap, Smooth and ShowLeaderLines use the same call.
            Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
		

			// Plain assignment replaces any earlier value, so if the element occurs twice the last
			// one read is kept.
			element.DispRSqr = val;

        }
        #endregion LoadDispRSqr

        #region LoadDispEq
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadDispEq(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Trendline element = manager.Get<CT_Trendline>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
		

			element.DispEq = val;

        }
        #endregion LoadDispEq

        #region LoadTrendlineLbl
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadTrendlineLbl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Trendline element = manager.Get<CT_Trendline>(false);
            if (element == null) { return; }
		
            // The label starts empty; its content comes from the handlers of its child elements,
            // which reach it through the push below.
            CT_TrendlineLbl val = new CT_TrendlineLbl();

			element.TrendlineLbl = val;
			// The label is linked to the trendline before it is pushed, so it stays attached even
			// if no child element follows.
			manager.Push(val);

        }
        #endregion LoadTrendlineLbl

        #region LoadErrDir
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadErrDir(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ErrDir out_v;
            // CT_ErrDir.Read only yields the enumeration value through its out parameter, and a
            // fresh CT_ErrDir is then built to hold it; ErrBarType, ErrValType, GapDepth, GapWidth
            // and RadarStyle use the same two-step pattern.
            CT_ErrDir.Read(manager, out out_v);
			CT_ErrDir val = new CT_ErrDir();
			val.Val = out_v;
		

			element.ErrDir = val;

        }
        #endregion LoadErrDir

        #region LoadErrBarType
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadErrBarType(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ErrBarType out_v;
            CT_ErrBarType.Read(manager, out out_v);
			CT_ErrBarType val = new CT_ErrBarType();
			val.Val = out_v;
		

			element.ErrBarType = val;

        }
        #endregion LoadErrBarType

        #region LoadErrValType
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadErrValType(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_ErrValType out_v;
            CT_ErrValType.Read(manager, out out_v);
			CT_ErrValType val = new CT_ErrValType();
			val.Val = out_v;
		

			element.ErrValType = val;

        }
        #endregion LoadErrValType

        #region LoadNoEndCap
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadNoEndCap(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            // NoEndCap is read the same way as the trendline flags but is stored on the error bars
            // object.
            Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
		

			element.NoEndCap = val;

        }
        #endregion LoadNoEndCap

        #region LoadPlus
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadPlus(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            // Plus and Minus each get their own CT_NumDataSource; pushing it lets LoadNumRef or
            // LoadNumLit, which look for CT_NumDataSource, attach the reference or literal values
            // to it.
            CT_NumDataSource val = new CT_NumDataSource();

			element.Plus = val;
			manager.Push(val);
        }
        #endregion LoadPlus

        #region LoadMinus
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadMinus(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_ErrBars element = manager.Get<CT_ErrBars>(false);
            if (element == null) { return; }
		
            CT_NumDataSource val = new CT_NumDataSource();

			element.Minus = val;
			manager.Push(val);
        }
        #endregion LoadMinus

        #region LoadNumRef
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadNumRef(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // A numRef element may sit under a CT_NumDataSource or a CT_AxDataSource, so both
            // types are offered and the helper returns whichever it finds, as ISupportSetProperty.
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_NumDataSource),typeof(CT_AxDataSource)};
			// Working through ISupportSetProperty lets one handler serve both parent types without
			// knowing which concrete class it received.
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            // The reference starts empty; LoadNumCache later fetches it with Get<CT_NumRef> and
            // fills in its cache.
            CT_NumRef val = new CT_NumRef();//Assign the object

                        
			// The value is set through the NumRef property id rather than a typed property,
			// because the concrete parent type is only known at run time.
			element.SetProperty(ElementManagedValues.NumRef, val);
                        manager.Push(val);

        }
        #endregion LoadNumRef

        #region LoadNumLit
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadNumLit(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_NumDataSource),typeof(CT_AxDataSource)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            // Both lists are created up front, so a literal never carries null point or extension
            // lists; LoadNumCache builds its CT_NumData the same way, so a literal and a cache
            // start in the same shape.
            CT_NumData val = new CT_NumData() { ExtLst = new System.Collections.Generic.List<CT_Extension>()
,Pt = new System.Collections.Generic.List<CT_NumVal>()
};//Assign the object

                        
			element.SetProperty(ElementManagedValues.NumLit, val);
                        manager.Push(val);

        }
        #endregion LoadNumLit

        #region LoadNumCache
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadNumCache(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_NumRef element = manager.Get<CT_NumRef>(false);
            if (element == null) { return; }
		
            CT_NumData val = new CT_NumData() { ExtLst = new System.Collections.Generic.List<CT_Extension>()
,Pt = new System.Collections.Generic.List<CT_NumVal>()
};

			// This cache becomes the CT_NumData that LoadFormatCode fetches, so a following
			// formatCode element is stored on the cache of this reference.
			element.NumCache = val;
			manager.Push(val);
        }
        #endregion LoadNumCache

        #region LoadFormatCode
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadFormatCode(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_NumData element = manager.Get<CT_NumData>(false);
            if (element == null) { return; }
		
            // The element text is stored as read, with no parsing or checking of the format code.
            string val = manager.XmlReadManager.CurrentElementValue;

			element.FormatCode = val;

        }
        #endregion LoadFormatCode

        #region LoadMultiLvlStrRef
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadMultiLvlStrRef(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Multi-level string references are accepted only under CT_AxDataSource, whereas
            // numRef and numLit also accept CT_NumDataSource.
            CT_AxDataSource element = manager.Get<CT_AxDataSource>(false);
            if (element == null) { return; }
		
            CT_MultiLvlStrRef val = new CT_MultiLvlStrRef();

			element.MultiLvlStrRef = val;
			manager.Push(val);
        }
        #endregion LoadMultiLvlStrRef

        #region LoadStrLit
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadStrLit(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_AxDataSource element = manager.Get<CT_AxDataSource>(false);
            if (element == null) { return; }
		
            // Only the point list is initialised here; unlike CT_NumData, CT_StrData is given no
            // extension list.
            CT_StrData val = new CT_StrData() { Pt = new System.Collections.Generic.List<CT_StrVal>()
};

			element.StrLit = val;
			manager.Push(val);
        }
        #endregion LoadStrLit

        #region LoadMultiLvlStrCache
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadMultiLvlStrCache(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_MultiLvlStrRef element = manager.Get<CT_MultiLvlStrRef>(false);
            if (element == null) { return; }
		
            // CT_MultiLvlStrData is created without an initialiser, so the Lvl list that LoadLvl
            // appends to has to be provided by the class itself.
            CT_MultiLvlStrData val = new CT_MultiLvlStrData();

			element.MultiLvlStrCache = val;
			manager.Push(val);
        }
        #endregion LoadMultiLvlStrCache

        #region LoadLvl
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadLvl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_MultiLvlStrData element = manager.Get<CT_MultiLvlStrData>(false);
            if (element == null) { return; }
		
            // Each level starts with an empty point list for the string values it will receive.
            CT_Lvl val = new CT_Lvl() { Pt = new System.Collections.Generic.List<CT_StrVal>()
};

			// Levels are appended, not assigned, so several lvl elements pile up in the order they
			// are read; two lvl children give Lvl.Count of 2, with the first one read at index 0.
			element.Lvl.Add(val);
			
			// Pushing the level makes it the CT_Lvl that handlers of its nested elements can
			// fetch.
			manager.Push(val);
        }
        #endregion LoadLvl

        #region LoadShowLeaderLines
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadShowLeaderLines(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_DLbls element = manager.Get<CT_DLbls>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(manager, ElementNamespaceContext.Chart);

			// CT_DLbls is written through SetProperty with an ElementPropertyIds key rather than
			// through a typed property.
			element.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ShowLeaderLines, val);
			manager.Push(val);
        }
        #endregion LoadShowLeaderLines

        #region LoadLeaderLines
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadLeaderLines(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_DLbls element = manager.Get<CT_DLbls>(false);
            if (element == null) { return; }
		
            // Leader lines use CT_ChartLines, the same type that LoadHiLowLines creates for
            // high-low lines.
            CT_ChartLines val = new CT_ChartLines();

			element.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LeaderLines, val);
			manager.Push(val);
        }
        #endregion LoadLeaderLines

        #region LoadGapDepth
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadGapDepth(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Gap depth is accepted only under the three 3D chart types listed; under any other
            // parent the helper returns null and the value is ignored.
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_Area3DChart),typeof(CT_Line3DChart),typeof(CT_Bar3DChart)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            ushort out_v;
            // The gap amount comes back as a ushort, so it cannot be negative; it is wrapped in a
            // CT_GapAmount exactly as LoadGapWidth does below.
            CT_GapAmount.Read(manager, out out_v);
			CT_GapAmount val = new CT_GapAmount();
			val.Val = out_v;
		

			element.SetProperty(ElementManagedValues.GapDepth, val);

        }
        #endregion LoadGapDepth

        #region LoadHiLowLines
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadHiLowLines(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // High-low lines, like up-down bars below, are accepted only under CT_LineChart and
            // CT_StockChart.
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_LineChart),typeof(CT_StockChart)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            CT_ChartLines val = new CT_ChartLines();

                        
			element.SetProperty(ElementManagedValues.HiLowLines, val);
                        manager.Push(val);

        }
        #endregion LoadHiLowLines

        #region LoadUpDownBars
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadUpDownBars(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_LineChart),typeof(CT_StockChart)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            // The pushed CT_UpDownBars serves as a SetProperty target for LoadGapWidth and as the
            // Get target for LoadUpBars and LoadDownBars.
            CT_UpDownBars val = new CT_UpDownBars();

                        
			element.SetProperty(ElementManagedValues.UpDownBars, val);
                        manager.Push(val);

        }
        #endregion LoadUpDownBars

        #region LoadSmooth
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadSmooth(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Smooth can be set on the line chart as a whole or on a single line or scatter
            // series; the helper returns whichever of the three it finds.
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_LineChart),typeof(CT_LineSer),typeof(CT_ScatterSer)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean val = Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean.Read(manager, ElementNamespaceContext.Chart);

                        
			// Nothing is pushed here, because the boolean is a leaf value with no nested elements.
			element.SetProperty(ElementManagedValues.Smooth, val);

        }
        #endregion LoadSmooth

        #region LoadGapWidth
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadGapWidth(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
		   
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Gap width is shared by up-down bars, bar charts, 3D bar charts and CT_OfPieChart;
            // listing CT_UpDownBars lets a gapWidth nested inside the up-down bars land on that
            // object.
            System.Type[] elementTypes = new System.Type[]{ typeof(CT_UpDownBars),typeof(CT_BarChart),typeof(CT_Bar3DChart),typeof(CT_OfPieChart)};
			Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty element = SerializationUtils.GetISupportSetPropertyImpl(manager, elementTypes, false);

           
        
           
            if (element == null) { return; }
		
            ushort out_v;
            CT_GapAmount.Read(manager, out out_v);
			CT_GapAmount val = new CT_GapAmount();
			val.Val = out_v;
		

			element.SetProperty(ElementManagedValues.GapWidth, val);

        }
        #endregion LoadGapWidth

        #region LoadUpBars
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadUpBars(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_UpDownBars element = manager.Get<CT_UpDownBars>(false);
            if (element == null) { return; }
		
            // Up bars and down bars are separate CT_UpDownBar instances, each pushed so that its
            // own nested elements attach to it.
            CT_UpDownBar val = new CT_UpDownBar();

			element.UpBars = val;
			manager.Push(val);
        }
        #endregion LoadUpBars

        #region LoadDownBars
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadDownBars(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_UpDownBars element = manager.Get<CT_UpDownBars>(false);
            if (element == null) { return; }
		
            CT_UpDownBar val = new CT_UpDownBar();

			element.DownBars = val;
			manager.Push(val);
        }
        #endregion LoadDownBars

        #region LoadRadarStyle
        /// <summary>
        /// Instantiates the object
        /// </summary>
        public static void LoadRadarStyle(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_RadarChart element = manager.Get<CT_RadarChart>(false);
            if (element == null) { return; }
		
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_RadarStyle out_v;
            // The radar style is read only as a value and needs no push, since it holds no nested
            // content.
            CT_RadarStyle.Read(manager, out out_v);
			CT_RadarStyle val = new CT_RadarStyle();
			val.Val = out_v;
		

			element.RadarStyle = val;

        }
        #endregion LoadRadarStyle

        #endregion
    }
}
#pragma warning restore 108
