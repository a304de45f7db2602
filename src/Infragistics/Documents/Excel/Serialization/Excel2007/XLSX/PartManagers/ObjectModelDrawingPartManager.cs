/*
 * Reads and writes the drawing part that holds a sheet's shapes, pictures, charts, groups and
 * slicers, converting between DrawingML elements and worksheet shape objects. On load, the wsDr
 * callback pushes the host sheet. Each top-level graphical element raises a nesting counter, and
 * when the outermost one closes, the ShapeLoader visitor turns its parsed content into shapes in a
 * list registered under the part's URI; the enclosing anchor's end then copies its clientData
 * flags onto that shape. On save, shape ids are numbered first and images are saved to get
 * relationship ids. Each resolved shape is then written inside an absolute or two-cell anchor
 * whose content is built per shape type and merged with content kept from loading.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

using CoreNamespaces = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using ExcelNamespaces = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using ChartDml = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using ChartEx = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using SerializationUtils = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// The constructor is private, so Instance is the only object of this class; its fields carry
    /// load and save state between callbacks, and each pass depends on LoadCore,
    /// InitializeForSerialization or CacheShapeIdentityInfo having set them up first.
    /// </summary>
    internal sealed class ObjectModelDrawingPartManager : DrawingPartManager
    {

        #region Constants

        /// <summary>
        /// Baseline percentages written for superscript and subscript runs. On load, RunCreator
        /// reads any baseline at or above 30 as superscript and any at or below -25 as subscript,
        /// so the values written here read back as the same style.
        /// </summary>
        private const double SuperscriptBaseline = 30;
        private const double SubscriptBaseline = -25;

        /// <summary>
        /// Fill reference indices that ApplyStyle treats as no background; a style fillRef with
        /// index 0 or 1000 leaves the shape's fill unset.
        /// </summary>
        private const int StyleMatrixIndexNoBackground = 0;
        private const int StyleMatrixIndexNoBackground2 = 1000;

        #endregion Constants
        #region Member Variables

        /// <summary>
        /// Raised when a graphical content element starts and lowered when its children finish. A
        /// shape is built only when the counter falls back to zero, so content nested inside a
        /// group is left to the group's own visitor.
        /// </summary>
        int _currentObjectNestingLevel;
        /// <summary>
        /// Shape built from the most recent root-level content element, or null when that content
        /// produced none; LoadAnchorEndElement copies the enclosing anchor's clientData flags onto
        /// it.
        /// </summary>
        WorksheetShape _previouslyLoadedShape;
        /// <summary>
        /// Root-level shapes of the drawing being loaded. LoadCore creates the list and hands the
        /// same instance to the load manager, so shapes the loader adds later are visible there
        /// without a second registration.
        /// </summary>
        List<WorksheetShape> _rootLevelShapes;
        /// <summary>
        /// Drawing id and name for every resolved shape of the sheet being saved, filled by
        /// CacheShapeIdentityInfo. The Create methods index it directly, so a shape absent from it
        /// makes the lookup throw KeyNotFoundException.
        /// </summary>
        Dictionary<WorksheetShape, ShapeIdentity> _shapeIds;
        /// <summary>
        /// Visitor that turns parsed content into shapes; it is created in
        /// InitializeForSerialization because its constructor reads the load manager from the
        /// current document manager.
        /// </summary>
        ShapeLoader _shapeLoader;

        /// <summary>
        /// The single shared instance; the private constructor allows no other.
        /// </summary>
        public static readonly ObjectModelDrawingPartManager Instance = new ObjectModelDrawingPartManager();

        #endregion Member Variables
        #region Constructor

        /// <summary>
        /// Registers callbacks with initialRegistration set for the wsDr root, the custom color
        /// elements and the anchor elements shared with the chart part manager; the content and
        /// anchor-end callbacks are added later in InitializeForSerialization.
        /// </summary>
        private ObjectModelDrawingPartManager()
        {
            // The wsDr callback pushes the host sheet onto the context stack, and
            // LoadGraphicalObjectContentEndElement builds no shape without it.
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/wsDr", LoadWsDrElement, initialRegistration: true);

            // set up user-defined color callbacks
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custClr", LoadCustClrElement, initialRegistration: true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custClrLst", LoadCustClrLstElement, initialRegistration: true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extraClrScheme", LoadExtraClrSchemeElement, initialRegistration: true);
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extraClrSchemeLst", LoadExtraClrSchemeLstElement, initialRegistration: true);

            // set up anchor callbacks (shared with Chart part manager)
            ObjectModelCommonPartHelpers.RegisterShapeAnchorElementCallbacks(this);
        }

        #endregion Constructor

        #region Base Class Overrides

        #region GetUnknownElementAction

        /// <summary>
        /// Returns the action that should be taken when an unknown element is encountered.
        /// </summary>
        /// <param name="strictElementName">The full element name.</param>
        public override UnknownElementAction GetUnknownElementAction(string strictElementName)
        {
            // Only custom geometry gets special handling; every other unknown element falls
            // through to the base class's action.
            switch (strictElementName)
            {
                case "http://purl.oclc.org/ooxml/drawingml/main/custGeom":
                    // Custom geometry is cached as raw XML instead of being parsed;
                    // OnUnknownXmlLoaded wraps that XML so the geometry can be written back from
                    // the cache.
                    return UnknownElementAction.CacheXml;
            }

            return base.GetUnknownElementAction(strictElementName);
        }

        #endregion //GetUnknownElementAction

        #region InitializeForSerialization

        protected override void InitializeForSerialization()
        {
            base.InitializeForSerialization();

            // The loader captures the load manager when it is constructed, so it is built here,
            // when serialization starts, rather than in the constructor of the shared instance.
            this._shapeLoader = new ShapeLoader(this);

            // The wrappers registered below read the element-loaded callback already present for
            // each content element and call it, so they must come after the registration that
            // supplies those callbacks.
            DrawingPartManagerHelpers.RegisterLoadCallbacks<ObjectModelDrawingPartManager>(this);

            // register load callbacks for the graphical object content elements
            this.RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cxnSp");
            // Each of the five top-level content elements gets a wrapper that raises the nesting
            // counter and a children-loaded callback that lowers it and builds the shape.
            this.RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/graphicFrame");
            this.RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/grpSp");
            this.RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/pic");
            this.RegisterGraphicalObjectContentLoadCallbacks("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/sp");

            // First element can be one of these
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/absoluteAnchor", LoadAnchorEndElement, true);
            // When an anchor's children finish, its content has already been turned into a shape,
            // so the anchor's clientData flags can be copied onto _previouslyLoadedShape.
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/oneCellAnchor", LoadAnchorEndElement, true);
            this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/twoCellAnchor", LoadAnchorEndElement, true);
        }

        #endregion //InitializeForSerialization

        #region LoadCore

        protected override WorkItem<object> LoadCore()
        {
            // A new list per drawing part, so shapes from different drawings are never mixed
            // together.
            this._rootLevelShapes = new List<WorksheetShape>();

            // this is the earliest we can get to know the Part URI
            // we need that in the shapes deserialization process
            var wmodel = this.ExcelDocumentManager;
            var loadManager = wmodel.LoadManager;
            // Registered under the active part's URI string before any element is read; the loader
            // fills the same list afterwards.
            loadManager.RootLevelShapesByDrawingPartName.Add(wmodel.ActivePart.Uri.ToString(), this._rootLevelShapes);

            return base.LoadCore();
        }

        #endregion //LoadCore

        #region OnUnknownXmlLoaded

        public override void OnUnknownXmlLoaded(string strictElementName, string xml)
        {
            switch (strictElementName)
            {
                case "http://purl.oclc.org/ooxml/drawingml/main/custGeom":
                    {
                        // Custom geometry is only attached inside shape properties; anywhere else
                        // the cached XML is not attached and only the base handling runs.
                        var shapeProperties = this.ContextStack.Get<CT_ShapeProperties>();
                        if (shapeProperties == null)
                            return;

                        // The XML is stored as loaded; ShapeTypeCreator later wraps this object in
                        // an UnknownShape, and CreateCT_Shape reuses it on save so the geometry
                        // comes from the cache.
                        var geom = new CT_CustomGeometry2D { XmlCache = xml };
                        shapeProperties.Geom = geom;
                        // Pushed so handlers of the enclosing elements can find the geometry on
                        // the context stack.
                        this.ContextStack.Push(geom);

                        break;
                    }
            }

            base.OnUnknownXmlLoaded(strictElementName, xml);
        }

        #endregion //OnUnknownXmlLoaded

        #region SaveCore

        protected override WorkItem SaveCore(object context)
        {
            // Only sheets are handled; for any other context nothing is written and null is
            // returned instead of a work item.
            var sheet = context as Sheet;

            // we have nothing to do if no sheet was provided - apparently this part is not
            // about worksheet
            if (sheet == null)
                return null;

            var saveManager = this.ExcelDocumentManager.SaveManager;
            // Ids must exist before any content is built, because every Create method looks the
            // shape up in _shapeIds.
            CacheShapeIdentityInfo(saveManager, sheet);

            // SaveAllImages fills this with one relationship id per image object, so every picture
            // that uses the same image object reads the same id.
            var imageRelationshipIds = new Dictionary<System.Drawing.Image, string>();

            return saveManager.SaveAllImages(sheet.ShapesInternal, imageRelationshipIds).Then(
                () =>
                    {
                        // Pushed so CreateCT_Picture can read it from the context stack; without
                        // it pictures produce no content.
                        this.ContextStack.Push(imageRelationshipIds);

                        var shapesInternal = sheet.ShapesInternal;
                        var resolvedShapes = new List<WorksheetShape>(shapesInternal.Count);
                        for (int i = 0; i < shapesInternal.Count; i++)
                        {
                            // Shapes the save manager resolves to null are left out of the
                            // drawing, just as CacheShapeIdentityInfo skipped them when numbering.
                            var resolvedShape = saveManager.GetResolvedShape(shapesInternal[i]);
                            if (resolvedShape != null)
                                resolvedShapes.Add(resolvedShape);
                        }

                        // Opens the wsDr root; it stays open until the continuation after the last
                        // anchor runs WriteEndElement.
                        ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteWsDrElement(this);

                        // for chartsheet, the shape will be fit to the client area.
                        // this matches Excel’s behavior.
                        if (sheet.Type == SheetType.Chartsheet)
                        {
                            // A chartsheet's shape is written with an absolute position and size,
                            // and the root is closed in the continuation that runs once ForEach
                            // has finished.
                            return Async.ForEach(resolvedShapes, shape => this.SaveAbsoluteAnchorElement(saveManager, shape)).Then(() => this.XmlWriteManager.WriteEndElement());
                        }
                        else
                        {
                            // Worksheet shapes are anchored to the cells under their top-left and
                            // bottom-right corners.
                            return Async.ForEach(resolvedShapes, shape => this.SaveTwoCellAnchorElement(saveManager, shape)).Then(() => this.XmlWriteManager.WriteEndElement());
                        }
                    });
        }

        #endregion SaveCore

        #endregion //Base Class Overrides
        #region Methods

        #region Private

        #region CacheShapeIdentityInfo

        private void CacheShapeIdentityInfo(WorkbookSaveManagerExcel2007 saveManager, Sheet sheet)
        {
            // A fresh map for each sheet saved, with numbering starting at 1 every time.
            _shapeIds = new Dictionary<WorksheetShape, ShapeIdentity>();
            uint currentId = 1;
            this.CacheShapeIdentityInfo(saveManager, sheet.ShapesInternal, ref currentId);
        }

        /// <summary>
        /// Numbers resolved shapes depth first, giving a group its id before its children. For
        /// shapes A, group G holding B and C, then D, the ids are A=1, G=2, B=3, C=4, D=5.
        /// </summary>
        private void CacheShapeIdentityInfo(WorkbookSaveManager saveManager, WorksheetShapeCollection shapes, ref uint currentId)
        {
            for (int i = 0; i < shapes.Count; i++)
            {
                WorksheetShape shape = saveManager.GetResolvedShape(shapes[i]);
                if (shape != null)
                {
                    // Dictionary.Add throws on a duplicate key, so each resolved shape must occur
                    // only once in the shape tree.
                    _shapeIds.Add(shape, new ShapeIdentity(shape, currentId++));
                    WorksheetShapeGroupBase groupBase = shape as WorksheetShapeGroupBase;
                    if (groupBase != null)
                        this.CacheShapeIdentityInfo(saveManager, groupBase.Shapes, ref currentId);
                }
            }
        }
        #endregion //CacheShapeIdentityInfo

        #region CreateCT_Connector

        private CT_Connector CreateCT_Connector(WorksheetShape shape)
        {
            // Connector content needs a preset type; without one no connector is produced.
            if (shape.Type2007 == null)
                return null;

            var shapeIdentity = this._shapeIds[shape];

            // Hidden is the inverse of Visible, fill and line come from visitors over the resolved
            // fill and outline, and the style is the default connector style from
            // CreateDefaultCT_ShapeStyle.
            return new CT_Connector
            {
                Macro = shape.Macro,
                FPublished = shape.FPublished,
                NvCxnSpPr = new CT_ConnectorNonVisual
                {
                    CNvPr = new CT_NonVisualDrawingProps
                    {
                        Id = (ST_DrawingElementId)shapeIdentity.Id,
                        Name = shapeIdentity.Name,
                        Hidden = !shape.Visible,
                    },
                    CNvCxnSpPr = new CT_NonVisualConnectorProperties(),
                },
                SpPr = new CT_ShapeProperties
                {
                    Geom = new CT_PresetGeometry2D
                    {
                        Prst = shape.Type2007.Value,
                        AvLst = new CT_GeomGuideList(),
                    },
                    Fill = shape.FillResolved.Accept<ObjectModelExcelDocumentManager, IEG_FillProperties>(IEG_ShapeFillVisitor.Instance, this.ExcelDocumentManager),
                    Ln = shape.OutlineResolved.Accept<ObjectModelExcelDocumentManager, CT_LineProperties>(CT_ShapeOutlineVisitor.Instance, this.ExcelDocumentManager),
                    Xfrm = XlsxUtilities.GetCT_Transform2D(shape),
                },
                Style = CreateDefaultCT_ShapeStyle(shape),
            };
        }

        #endregion CreateCT_Connector

        #region CreateCT_GraphicalObjectFrame

        private WorkItem<IGraphicalObjectContent> CreateCT_GraphicalObjectFrame(WorksheetChart chart)
        {
            // When the chart has no loaded content and its round-trip data exists but holds no
            // data, the method returns a null work item rather than one that yields null.
            if (chart.Excel2007GraphicalObjectContent == null && 
                chart.Excel2007RoundTripData != null && 
                chart.Excel2007RoundTripData.Data == null)
                return null;

            // create a new chart part authored by ObjectModel
            var manager = this.ExcelDocumentManager;

            // Extended chart types are saved as a chartEx part referenced through the chartEx
            // chart element; all other types use a standard chart part.
            if (WorksheetChart.IsChartEx(chart.ChartType))
            {
                // CreatePart writes the chart part and yields its URI and the relationship id from
                // this drawing to it; the frame is built in the continuation once that id is
                // known.
                return manager.CreatePart(ObjectModelChartExPartManager.Instance, chart)
                    .Then(t => 
                    {
                        var realChart = chart;
                        var data = t.GetResult();
                        var chartUri = data.Item1;
                        var relationshipId = data.Item2;
                        var shapeIdentity = this._shapeIds[realChart];

                        // The number inside the relationship id serves as the frame's drawing id
                        // and default name: "rId3" gives id 3 and the name "Chart 3". If it does
                        // not parse, the non-visual properties are left out.
                        var relId = ParseRelId(relationshipId);

                        // An explicit chart name wins; with no name and no parsed id the name
                        // stays null, but it is then never used because NvGraphicFramePr is also
                        // null.
                        var name = string.IsNullOrEmpty(realChart.Name)
                            ? relId != null ? string.Format("Chart {0}", relId.Value) : null
                            : realChart.Name;

                        // create encapsulating graphical frame object
                        var result = new CT_GraphicalObjectFrame
                        {
                            Graphic = new CT_GraphicalObject
                            {
                                GraphicData = new CT_GraphicalObjectData
                                {
                                    ContentByStrictElementName = new List<Tuple<string, object>>
                                    {
                                        Tuple.Create<string, object>("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", new CT_RelId { Id = relationshipId })
                                    },
                                    Uri = CoreNamespaces.DrawingMLChart2014.Instance.GetNamespaceUri(manager.Conformance),
                                },
                            },
                            Macro = realChart.Macro,
                            FPublished = realChart.FPublished,
                            Xfrm = XlsxUtilities.GetCT_Transform2D(realChart),
                            NvGraphicFramePr = relId == null
                                ? null
                                : new CT_GraphicalObjectFrameNonVisual
                                {
                                    CNvPr = new CT_NonVisualDrawingProps
                                    {
                                        Id = new ST_DrawingElementId((uint)relId.Value),
                                        Name = name,
                                    },
                                    CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties(),
                                },
                        };

                        // Cast so both branches yield the same work-item type.
                        return (IGraphicalObjectContent)result;
                    });
            }
            else
            {
                // Same frame layout as the chartEx branch, but pointing at a standard chart part
                // through the chart element and the DrawingMLChart graphic data URI.
                return manager.CreatePart(ObjectModelChartPartManager.Instance, chart)
                    .Then(t =>
                    {
                        var realChart = chart;
                        var data = t.GetResult();
                        var chartUri = data.Item1;
                        var relationshipId = data.Item2;
                        var shapeIdentity = _shapeIds[realChart];

                        // The same parsing as the chartEx branch: "rId5" gives drawing id 5 and,
                        // for an unnamed chart, the name "Chart 5".
                        var relId = ParseRelId(relationshipId);

                        var name = string.IsNullOrEmpty(realChart.Name) 
                            ? relId != null ? string.Format("Chart {0}", relId.Value) : null
                            : realChart.Name;

                        // create encapsulating graphical frame object
                        var result = new CT_GraphicalObjectFrame
                        {
                            Graphic = new CT_GraphicalObject
                            {
                                GraphicData = new CT_GraphicalObjectData
                                {
                                    Uri = CoreNamespaces.DrawingMLChart.Instance.GetNamespaceUri(manager.Conformance),
                                    ContentByStrictElementName = new List<Tuple<string, object>>
                                    {
                                        Tuple.Create<string, object>("http://purl.oclc.org/ooxml/drawingml/chart/chart", new CT_RelId { Id = relationshipId })
                                    }
                                },
                            },
                            Macro = realChart.Macro,
                            FPublished = realChart.FPublished,
                            Xfrm = XlsxUtilities.GetCT_Transform2D(realChart),
                            NvGraphicFramePr = relId == null
                                ? null                                 
                                : new CT_GraphicalObjectFrameNonVisual
                                {
                                    CNvPr = new CT_NonVisualDrawingProps
                                    {
                                        Id = new ST_DrawingElementId((uint)relId.Value),
                                        Name = name,
                                    },
                                    CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties(),
                                },
                        };

                        return (IGraphicalObjectContent)result;
                    });
            }
        }

        /// <summary>
        /// Removes every "rId" from the string and parses what is left: "rId12" gives 12, "rId"
        /// alone gives null because an empty string does not parse, and "rel5" gives null.
        /// </summary>
        private static int? ParseRelId(string relId)
        {
            if (string.IsNullOrEmpty(relId))
                return null;

            var minusId = relId.Replace("rId", string.Empty);
            var numericPositiveValue = default(int);
            if (int.TryParse(minusId, out numericPositiveValue))
                return numericPositiveValue;

            return null;
        }

        #endregion //CreateCT_GraphicalObjectFrame
        #region CreateCT_GraphicalObjectFrameForSlicer

        private IGraphicalObjectContent CreateCT_GraphicalObjectFrameForSlicer(WorksheetShape shape)
        {
            // Only shapes that carry a slicer name get a slicer frame; for all others the caller
            // writes the plain content alone.
            if (shape.SlicerName2007 == null)
                return null;

            var manager = this.ExcelDocumentManager;
            // The slicer frame takes the shape's cached id but uses the slicer name as its drawing
            // name instead of the cached one.
            var shapeIdentity = _shapeIds[shape];

            // create encapsulating graphical frame object
            var result = new CT_GraphicalObjectFrame
            {
                Graphic = new CT_GraphicalObject
                {
                    GraphicData = new CT_GraphicalObjectData
                    {
                        Uri = CoreNamespaces.Drawing2010Slicer.Instance.GetNamespaceUri(manager.Conformance),
                        ContentByStrictElementName = new List<Tuple<string, object>>
                        {
                            Tuple.Create<string, object>("http://schemas.microsoft.com/office/drawing/2010/slicer/slicer", new CT_Slicer {  Name = shape.SlicerName2007 })
                        }
                    },
                },
                Macro = shape.Macro,
                FPublished = shape.FPublished,
                Xfrm = XlsxUtilities.GetCT_Transform2D(shape),
                NvGraphicFramePr = new CT_GraphicalObjectFrameNonVisual
                {
                    CNvPr = new CT_NonVisualDrawingProps
                    {
                        Id = (ST_DrawingElementId)shapeIdentity.Id,
                        Name = shape.SlicerName2007,
                    },
                    CNvGraphicFramePr = new CT_NonVisualGraphicFrameProperties(),
                },
            };

            // we are going to merge both elements in order to keep content that may be
            // there from roundtripping
            return Utilities.MergeObject<IGraphicalObjectContent>(result, shape.Slicer2007GraphicalObjectContent);
        }

        #endregion //CreateCT_GraphicalObjectFrameForSlicer
        #region CreateCT_GroupShape

        /// <summary>
        /// Builds a group frame with the group transform, then converts each child through
        /// CreateRootGraphicalObjectContent, so nested groups, charts and slicer wrappers are
        /// handled exactly as at the top level.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateCT_GroupShape(WorkbookSaveManagerExcel2007 saveManager, WorksheetShapeGroup group)
        {
            // The group's own id was assigned before its children's, matching the depth-first
            // numbering.
            var shapeIdentity = this._shapeIds[group];

            var groupShape = new CT_GroupShape
            {
                NvGrpSpPr = new CT_GroupShapeNonVisual
                {
                    CNvPr = new CT_NonVisualDrawingProps
                    {
                        Id = (ST_DrawingElementId)shapeIdentity.Id,
                        Name = shapeIdentity.Name,
                        Hidden = !group.Visible,
                    },
                    CNvGrpSpPr = new CT_NonVisualGroupDrawingShapeProps(),
                },
                GrpSpPr = new CT_GroupShapeProperties
                {
                    Xfrm = XlsxUtilities.GetCT_GroupTransform2D(group)
                },
            };

            // For each child index the child is resolved; children that resolve to null are
            // skipped, as they were when ids were numbered.
            var worksharingShape = Async.For(0, group.Shapes.Count, 1, (i) => 
                {
                    var resolvedShape = saveManager.GetResolvedShape(group.Shapes[i]);

                    return 
                        Async.If(resolvedShape != null, () =>
                         {
                            // Recursion: a child group builds its own CT_GroupShape here, and each
                            // child's content is added to this group's Shapes once its work item
                            // completes.
                            return this.CreateRootGraphicalObjectContent(saveManager, resolvedShape)
                                .Then(t => groupShape.Shapes.Add(t.GetResult()));
                         }, null);
                });

            // The group content is yielded only after the work items for all children have run.
            return worksharingShape.Then<IGraphicalObjectContent>(() => groupShape);           
        }

        #endregion //CreateCT_GroupShape

        #region CreateCT_Picture

        private CT_Picture CreateCT_Picture(WorksheetImage image)
        {
            // Relies on the dictionary SaveCore pushed after saving images; called outside that
            // flow, it yields no picture.
            var imageRelationshipIds = this.ContextStack.Get<Dictionary<System.Drawing.Image, string>>();
            if (imageRelationshipIds == null)
                return null;

            var shapeIdentity = this._shapeIds[image];
            // image.Image must have received an id from SaveAllImages; the dictionary indexer
            // throws KeyNotFoundException otherwise. The name doubles as the description, and the
            // aspect ratio is locked.
            return new CT_Picture
            {
                Macro = image.Macro,
                FPublished = image.FPublished,
                NvPicPr = new CT_PictureNonVisual
                {
                    CNvPr = new CT_NonVisualDrawingProps
                    {
                        Id = (ST_DrawingElementId)shapeIdentity.Id,
                        Name = shapeIdentity.Name,
                        Descr = shapeIdentity.Name,
                        Hidden = !image.Visible,
                    },
                    CNvPicPr = new CT_NonVisualPictureProperties
                    {
                        PicLocks = new CT_PictureLocking
                        {
                            NoChangeAspect = true,
                        }
                    },
                },
                BlipFill = new CT_BlipFillProperties
                {
                    Blip = new CT_Blip
                    {
                        Embed = imageRelationshipIds[image.Image]
                    },
                    FillMode = new CT_StretchInfoProperties { FillRect = new CT_RelativeRect() },
                },
                SpPr = new CT_ShapeProperties
                {
                    Geom = new CT_PresetGeometry2D
                    {
                        Prst = ST_ShapeType.rect,
                        AvLst = new CT_GeomGuideList(),
                    },
                    Xfrm = XlsxUtilities.GetCT_Transform2D(image),
                },
            };
        }

        #endregion //CreateCT_Picture

        #region CreateCT_Shape

        private CT_Shape CreateCT_Shape(WorksheetShape shape)
        {
            IEG_Geometry geometry = null;
            // Custom geometry read from the file takes precedence over a preset, so an
            // UnknownShape loaded with custGeom is written back with that same geometry.
            if (shape is UnknownShape && ((UnknownShape)shape).CustomGeometry2D is CT_CustomGeometry2D)
                geometry = (CT_CustomGeometry2D)((UnknownShape)shape).CustomGeometry2D;
            else if (shape.Type2007 != null)
            {
                geometry = new CT_PresetGeometry2D
                {
                    Prst = shape.Type2007.Value,
                    AvLst = new CT_GeomGuideList(),
                };
            }

            // Shapes with neither custom nor preset geometry produce no shape content.
            if (geometry == null)
                return null;

            var shapeIdentity = this._shapeIds[shape];

            // TxBody is null for shapes without text; Textlink, FLocksText and FPublished are
            // copied back as they were loaded.
            return new CT_Shape
            {
                Macro = shape.Macro,
                NvSpPr = new CT_ShapeNonVisual
                {
                    CNvPr = new CT_NonVisualDrawingProps
                    {
                        Id = (ST_DrawingElementId)shapeIdentity.Id,
                        Name = shapeIdentity.Name,
                        Hidden = !shape.Visible,
                    },
                    CNvSpPr = new CT_NonVisualDrawingShapeProps(),
                },
                SpPr = new CT_ShapeProperties
                {
                    Geom = geometry,
                    Fill = shape.FillResolved.Accept<ObjectModelExcelDocumentManager, IEG_FillProperties>(IEG_ShapeFillVisitor.Instance, this.ExcelDocumentManager),
                    Ln = shape.OutlineResolved.Accept<ObjectModelExcelDocumentManager, CT_LineProperties>(CT_ShapeOutlineVisitor.Instance, this.ExcelDocumentManager),
                    Xfrm = XlsxUtilities.GetCT_Transform2D(shape),
                },
                Style = CreateDefaultCT_ShapeStyle(shape),
                TxBody = CreateCT_TextBody(shape),
                Textlink = shape.Textlink,
                FLocksText = shape.FLocksText,
                FPublished = shape.FPublished,
            };
        }

        #endregion //CreateCT_Shape

        #region CreateCT_SolidFillProperties

        /// <summary>
        /// Converts a workbook color into a DrawingML solid fill. It tries, in order: automatic
        /// becomes the system window color, a theme color becomes a scheme color, an explicit color
        /// becomes a system color when it matches one and sRGB otherwise, and anything else becomes
        /// the resolved color as sRGB. A tint then adds luminance transforms to any non-automatic
        /// choice.
        /// </summary>
        public static CT_SolidFillProperties CreateCT_SolidFillProperties(WorkbookColorInfo solidFillColor)
        {
            EG_ColorChoice colorChoice;
            if (solidFillColor.IsAutomatic)
            {
                // LastColor carries the actual window color alongside the system color reference.
                colorChoice = new CT_SysColor
                {
                    Value = ST_SystemColorVal.window,
                    LastColor = SystemColorsInternal.WindowColor,
                };
            }
            else
            {
                if (solidFillColor.ThemeColorType != null)
                {
                    // Theme colors stay theme references, so they follow the document's theme
                    // instead of being frozen to RGB.
                    colorChoice = new CT_SchemeColor { Value = solidFillColor.ThemeColorType.Value.ToST_SchemeColorVal() };
                }
                else if (solidFillColor.Color != null)
                {
                    var color = solidFillColor.Color.Value;
                    // A color that maps to a named system color is written as that system color,
                    // with the concrete color kept as LastColor.
                    var systemColor = color.ToST_SystemColorVal();
                    if (systemColor != null)
                    {
                        colorChoice = new CT_SysColor
                        {
                            Value = systemColor.Value,
                            LastColor = color,
                        };
                    }
                    else
                    {
                        var srgbColor = new CT_SRgbColor
                        {
                            Value = color,
                        };
                        colorChoice = srgbColor;

                        // Partly transparent colors get an alpha transform: A=128 gives
                        // 128/255*100, about 50.2 percent. Fully opaque colors get none.
                        if (color.A != 255)
                        {
                            srgbColor.ColorTransforms.Add(new ColorTransform_Alpha { Value = (new ST_Percentage(color.A / 255.0 * 100)) });
                        }
                    }
                }
                else
                {
                    // With neither a theme type nor an explicit color, the color is resolved and
                    // converted to a native color before being written as sRGB.
                    colorChoice = new CT_SRgbColor { Value = Utilities.ToNative(solidFillColor.GetResolvedColorInternal(null, false, true)) };
                }

                // Applies after any of the three non-automatic choices and adds its transforms to
                // whichever color element was picked.
                var tintAmount = solidFillColor.Tint;
                if (tintAmount != null)
                {
                    // A negative tint darkens: lumMod is (1+t)*100, so t=-0.25 gives 75. A
                    // positive tint lightens with lumMod (1-t)*100 and lumOff t*100, so t=0.4
                    // gives 60 and 40.
                    var t = tintAmount.Value;
                    if (t < 0)
                    {
                        colorChoice.ColorTransforms.Add(new ColorTransform_LumMod { Value = ((1.0 + t) * 100) });
                    }
                    else
                    {
                        colorChoice.ColorTransforms.Add(new ColorTransform_LumMod { Value = ((1.0 - t) * 100) });
                        colorChoice.ColorTransforms.Add(new ColorTransform_LumOff { Value = (t * 100) });
                    }
                }
            }

            return new CT_SolidFillProperties
            {
                Value = colorChoice,
            };
        }

        #endregion //CreateCT_SolidFillProperties

        #region CreateCT_TextBody

        /// <summary>
        /// Builds the text body for shapes that carry text, returning null for every other shape
        /// and for a text-capable shape whose Text is null.
        /// </summary>
        private CT_TextBody CreateCT_TextBody(WorksheetShape shape)
        {
            var shapeIdentity = this._shapeIds[shape];
            var workbook = this.ExcelDocumentManager.Workbook;

            var withText = shape as WorksheetShapeWithText;
            if (withText == null || withText.Text == null)
                return null;

            // Body properties loaded from the file are reused through GetOrCreate, so attributes
            // not modeled here survive; the anchor and anchorCtr values are then set on top of
            // them.
            var result = new CT_TextBody
            {
                BodyProperties = CT_TextBodyProperties.GetOrCreate(withText.Text.RoundTrip2007Properties),
                LstStyle = new CT_TextListStyle(),
            };

            result.BodyProperties.Anchor = withText.Text.VerticalAlignment.ToST_TextAnchoringType();

            var horizAlignment = withText.Text.HorizontalAlignment;
            // Only centered horizontal text sets anchorCtr; any other alignment leaves the value
            // the reused properties already held.
            if (horizAlignment != null && horizAlignment == HorizontalTextAlignment.Center)
            {
                result.BodyProperties.AnchorCenter = true;
            }
            
            foreach (var p in withText.Text.Paragraphs)
            {
                // One DrawingML paragraph per paragraph, carrying only its alignment; list style
                // stays empty.
                var newP = new CT_TextParagraph
                {
                    PPr = new CT_TextParagraphProperties
                    {
                        Algn = p.Alignment.ToST_TextAlignType()
                    }
                };

                // Runs come from GetFormattingRuns; each is cast to FormattedTextRun, and a run of
                // any other type would throw InvalidCastException.
                foreach (var r in p.GetFormattingRuns(workbook))
                {
                    var run = (FormattedTextRun)r;
                    // RPr reuses the run's loaded properties when present, so the settings below
                    // are written onto that same object and attributes they do not touch stay as
                    // loaded.
                    var newR = new CT_RegularTextRun
                    {
                        RPr = (CT_TextCharacterProperties)run.RoundTrip2007Properties ?? new CT_TextCharacterProperties(),
                        T = run.UnformattedString,
                    };

                    // A run without a font of its own keeps only its reused or empty character
                    // properties.
                    var font = !run.HasFont ? null : run.GetFontInternal(workbook);

                    if (font != null)
                    {
                        // Only positive heights are written. The load side reverses this: sz 1100
                        // becomes 1100/100*20 = 220 twips.
                        if (font.Height > 0)
                            newR.RPr.Sz = SerializationUtils.TwipsToHundredthPoints(font.Height);
                        if (font.Bold == ExcelDefaultableBoolean.True)
                            newR.RPr.B = Utilities.ToBoolean(font.Bold);
                        if (font.Italic == ExcelDefaultableBoolean.True)
                            newR.RPr.I = Utilities.ToBoolean(font.Italic);

                        var fontUnderline = font.UnderlineStyle;
                        // The default underline style writes nothing; any other style is converted
                        // to its DrawingML underline type.
                        if (fontUnderline != FontUnderlineStyle.Default)
                            newR.RPr.U = fontUnderline.ToST_TextUnderlineType();

                        // Only a True strikeout writes a single strike.
                        if (font.Strikeout == ExcelDefaultableBoolean.True)
                            newR.RPr.Strike = ST_TextStrikeType.sngStrike;

                        // Superscript writes baseline 30 and subscript writes -25; any other style
                        // leaves the baseline untouched.
                        switch (font.SuperscriptSubscriptStyle)
                        {
                            case FontSuperscriptSubscriptStyle.Superscript:
                                newR.RPr.Baseline = new ST_Percentage(SuperscriptBaseline);
                                break;
                            case FontSuperscriptSubscriptStyle.Subscript:
                                newR.RPr.Baseline = new ST_Percentage(SubscriptBaseline);
                                break;
                        }
                        
                        // The run color becomes a solid fill through the same conversion used for
                        // shape fills, tint included.
                        if (font.ColorInfo != null)
                            newR.RPr.Fill = CreateCT_SolidFillProperties(font.ColorInfo);

                        // The typeface is written as the Latin font only when a name is set.
                        if (!string.IsNullOrEmpty(font.Name))
                        {
                            newR.RPr.Latin = new CT_TextFont
                            {
                                Typeface = font.Name,
                            };
                        }
                    }

                    newP.R.Add(newR);
                }

                result.P.Add(newP);
            }
            
            return result;
        }

        #endregion //CreateCT_TextBody
        #region CreateDefaultCT_ShapeStyle

        /// <summary>
        /// Connectors reference line style 1, fill style 0 and text color tx1; other shapes
        /// reference line style 2, fill style 1 and text color lt1, with accent1 as the color
        /// everywhere else. On load, ApplyStyle ignores fill index 0, so a connector written here
        /// reads back without a style fill.
        /// </summary>
        private static CT_ShapeStyle CreateDefaultCT_ShapeStyle(WorksheetShape shape)
        {
            // creating a default shape style, that works well with the default theme
            var result = new CT_ShapeStyle
            {
                LnRef = new CT_StyleMatrixReference
                {
                    Idx = (uint)(shape.IsConnector ? 1 : 2),
                    Color = new CT_SchemeColor { Value = ST_SchemeColorVal.accent1 },
                },
                FillRef = new CT_StyleMatrixReference
                {
                    Idx = (uint)(shape.IsConnector ? 0 : 1),
                    Color = new CT_SchemeColor { Value = ST_SchemeColorVal.accent1 },
                },
                EffectRef = new CT_StyleMatrixReference
                {
                    Idx = 0,
                    Color = new CT_SchemeColor { Value = ST_SchemeColorVal.accent1 },
                },
                FontRef = new CT_FontReference
                {
                    Idx = ST_FontCollectionIndex.minor,
                    Color = new CT_SchemeColor { Value = shape.IsConnector ? ST_SchemeColorVal.tx1 : ST_SchemeColorVal.lt1 },
                },
            };

            // Only non-connectors darken the line color with a 50 percent shade; each call builds
            // new scheme color objects, so the transform affects only this LnRef.
            if (!shape.IsConnector)
                result.LnRef.Color.ColorTransforms.Add(new ColorTransform_Shade { Value = new ST_Percentage(50) });

            return result;
        }

        #endregion //CreateDefaultCT_ShapeStyle

        #region CreateRootGraphicalObjectContent (Helper)

        /// <summary>
        /// Builds the content for one shape, merges in the content kept from loading, and, if the
        /// shape is a slicer, wraps the result in alternate content.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateRootGraphicalObjectContent(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            return this.CreateRootGraphicalObjectContentHelper(saveManager, shape)
                    .Then(workItem =>
                        {
                            var content = workItem.GetResult();
                            // Merge the round-tripped content into the result
                            content = Utilities.MergeObject<IGraphicalObjectContent>(content, (IGraphicalObjectContent)shape.Excel2007GraphicalObjectContent);

                            // check to see if there is a slicer to serialize - slicers need the mc:AlternateContent block
                            var slicerContent = this.CreateCT_GraphicalObjectFrameForSlicer(shape);
                            // A slicer cannot be read everywhere, so it goes into an
                            // mc:AlternateContent block.
                            if (slicerContent != null)
                            {
                                // we are dealing with a slicer
                                var ac = new AlternateGraphicalObjectContent();

                                // Readers that support the Drawing2010Main namespace take this
                                // choice with the slicer frame; all others use FallbackContent,
                                // the ordinary merged content.
                                ac.ChoicesByRequiredNamespaces = new List<Tuple<CoreNamespaces.XmlNamespaceDefinitionBase[], IGraphicalObjectContent>>
                                {
                                    Tuple.Create<CoreNamespaces.XmlNamespaceDefinitionBase[], IGraphicalObjectContent>(
                                        new CoreNamespaces.XmlNamespaceDefinitionBase[] { CoreNamespaces.Drawing2010Main.Instance },
                                        slicerContent)
                                };

                                ac.FallbackContent = content;

                                return ac;
                            }
                            else
                            {
                                // normal shape, wrapped shape or chart without slicers
                                return content;
                            }
                        });            
        }

        /// <summary>
        /// Dispatches on shape type in a fixed order: groups, images and charts are recognized by
        /// type before the connector flag is checked, so only the remaining shapes can be written
        /// as connectors, and everything else as a plain shape.
        /// </summary>
        private WorkItem<IGraphicalObjectContent> CreateRootGraphicalObjectContentHelper(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            var group = shape as WorksheetShapeGroup;
            if (group != null)
                return this.CreateCT_GroupShape(saveManager, group);

            var image = shape as WorksheetImage;
            if (image != null)
                return WorkItem.FromResult<IGraphicalObjectContent>(this.CreateCT_Picture(image));

            var chart = shape as WorksheetChart;
            if (chart != null)
                return this.CreateCT_GraphicalObjectFrame(chart);

            if (shape.UseCxnShapePropertiesElement)
                return WorkItem.FromResult<IGraphicalObjectContent>(this.CreateCT_Connector(shape));

            return WorkItem.FromResult<IGraphicalObjectContent>(this.CreateCT_Shape(shape));
        }

        #endregion //CreateRootGraphicalObjectContent (Helper)

        #region GetOffsetsInCell

        /// <summary>
        /// Converts a position inside a cell, given as percentages of the cell's width and height,
        /// into EMU offsets from the cell's top-left corner.
        /// </summary>
        private static void GetOffsetsInCell(WorksheetCell cell, System.Drawing.PointF position, out long colOffsetEmus, out long rowOffsetEmus)
        {
            Worksheet worksheet = cell.Worksheet;
            int colWidth = worksheet.GetColumnWidthInTwips(cell.ColumnIndex, false);
            float rowHeightInTwips = worksheet.GetRowHeightInTwips(cell.RowIndex, false);

            System.Drawing.SizeF curDpi = worksheet.Workbook.ScreenDpiResolved;
            // Only the row height is scaled by screen DPI over process DPI; column width is not.
            // At 120 against 96 DPI, a 300-twip row counts as 375 twips.
            float screenDpiRowHeightRatio = curDpi.Height / Workbook.ProcessDpi.Height;
            float screenDpiRowHeightInTwips = rowHeightInTwips * screenDpiRowHeightRatio;

            // the positions are percentages of the cell's size
            float colOffset = position.X / 100f;
            // X=50 over a 1000-twip column gives 0.5*1000 = 500 twips; Y=20 over the scaled
            // 375-twip row gives 75 twips.
            float rowOffset = position.Y / 100f;

            // Rounded to whole twips, with halves away from zero (12.5 becomes 13), before
            // conversion to EMU.
            colOffsetEmus = Utilities.TwipsToEMU(MathUtilities.MidpointRoundingAwayFromZero(colOffset * colWidth));
            rowOffsetEmus = Utilities.TwipsToEMU(MathUtilities.MidpointRoundingAwayFromZero(rowOffset * screenDpiRowHeightInTwips));
        }

        #endregion //GetOffsetsInCell

        #region LoadAnchorEndElement
        
        /// <summary>
        /// Runs when an anchor's children finish, after the anchor's content has already been
        /// turned into a shape, and copies the clientData lock and print flags onto that shape.
        /// </summary>
        private void LoadAnchorEndElement(XmlPartManagerBase partManager)
        {
            // Null when the anchor's content produced no shape; the flags are then dropped.
            if (_previouslyLoadedShape == null)
                return;

            var anchor = partManager.ContextStack.Get<EG_Anchor>();
            if (anchor == null)
                return;

            var clientData = anchor.ClientData;
            if (clientData == null)
                return;

            _previouslyLoadedShape.FLocksWithSheet = clientData.FLocksWithSheet;
            _previouslyLoadedShape.FPrintsWithSheet = clientData.FPrintsWithSheet;
        }

        #endregion LoadAnchorEndElement
        #region LoadCustClrElement
        private static void LoadCustClrElement(XmlPartManagerBase partManager)
        {
            string xml;
            CoreNamespaces.DrawingMLMain.ReadCustClrElement(partManager, out xml);
        }

        #endregion // LoadCustClrElement
        #region LoadCustClrLstElement
        private static void LoadCustClrLstElement(XmlPartManagerBase partManager)
        {
        }

        #endregion // LoadCustClrLstElement
        #region LoadExtraClrSchemeElement
        private static void LoadExtraClrSchemeElement(XmlPartManagerBase partManager)
        {
        }

        #endregion // LoadExtraClrSchemeElement
        #region LoadExtraClrSchemeLstElement
        private static void LoadExtraClrSchemeLstElement(XmlPartManagerBase partManager)
        {
        }

        #endregion // LoadExtraClrSchemeLstElement
        #region LoadGraphicalObjectContentEndElement

        /// <summary>
        /// Children-loaded callback for each of the five content elements. It builds a shape only
        /// for the outermost element, and only when content, sheet and anchor are all on the
        /// context stack.
        /// </summary>
        private void LoadGraphicalObjectContentEndElement(XmlPartManagerBase partManager)
        {
            var content = partManager.ContextStack.Get<IGraphicalObjectContent>();
            var sheet = partManager.ContextStack.Get<Sheet>();
            var anchor = partManager.ContextStack.Get<EG_Anchor>();
            // If any of the three is missing, for example because wsDr found no host sheet to
            // push, no shape is built.
            if (content == null || sheet == null || anchor == null)
                return;

            // For a grpSp holding an sp: grpSp start gives 1, sp start gives 2, sp end gives 1 and
            // returns, and grpSp end gives 0 and builds the group, whose visitor reads the child
            // sp itself.
            this._currentObjectNestingLevel--;
            if (0 < this._currentObjectNestingLevel)
                return;

            // Root-level shapes go into _rootLevelShapes; the visitor adds each shape to the
            // context's collection itself.
            var shape = content.Accept(this._shapeLoader, new ShapeLoadContext { Sheet = sheet, Shapes = this._rootLevelShapes });
            // Stored even when null, so the anchor end never applies its flags to a shape from an
            // earlier anchor.
            this._previouslyLoadedShape = shape;
            if (shape != null)
            {
                // The anchor is handed to the load manager, which positions the shape from it.
                this.ExcelDocumentManager.LoadManager.SetShapeAnchor(shape, anchor);
            }
            else
            {
                var xmlReadManager = this.XmlReadManager;
                // Inside an mc:AlternateContent choice, content that produced no shape marks the
                // current choice as unsupported.
                if (xmlReadManager.IsInAlternateContentChoice)
                    xmlReadManager.MarkCurrentAlternateContentChoiceUnsupported();
            }
        }

        #endregion //LoadGraphicalObjectContentEndElement

        #region LoadWsDrElement

        /// <summary>
        /// Static because it is registered from the constructor; it reaches the document manager
        /// through the part manager passed in.
        /// </summary>
        private static void LoadWsDrElement(XmlPartManagerBase partManager)
        {
            var legacyDocumentManager = GetExcelDocumentManager(partManager);
            var activePart = legacyDocumentManager.ActivePart;
            if (activePart == null)
                return;

            Sheet sheet = null;

            // the host sheet is the parent part of the drawing
            if (legacyDocumentManager.ParentPartStack.Count > 0)
            {
                // The top of ParentPartStack is the part that refers to this drawing; its URI is
                // used to find the sheet.
                var parentPart = legacyDocumentManager.ParentPartStack.Peek();
                sheet = legacyDocumentManager.LoadManager.GetSheet(parentPart.Uri.ToString());
            }

            if (sheet == null)
                return;

            // Pushed for LoadGraphicalObjectContentEndElement, which needs the sheet to build
            // shapes.
            partManager.ContextStack.Push(sheet);
        }

        #endregion //LoadWsDrElement

        #region RegisterGraphicalObjectContentLoadCallbacks

        /// <summary>
        /// Wraps the existing element-loaded callback so the nesting counter rises for every start
        /// of this element, and adds the end callback that builds shapes.
        /// </summary>
        private void RegisterGraphicalObjectContentLoadCallbacks(string strictElementName)
        {
            // The existing callback is captured at registration time and called from the wrapper
            // after the counter is raised.
            var originalCallback = GetElementLoadCallbacks(strictElementName).OnElementLoaded;

            this.RegisterOnElementLoadedCallback(strictElementName, p =>
            {
                // The counter rises before the original callback runs, so nested starts triggered
                // during loading see the deeper level.
                this._currentObjectNestingLevel++;
                originalCallback(p);
            }, initialRegistration: false);

            this.RegisterOnChildrenLoadedCallback(strictElementName, this.LoadGraphicalObjectContentEndElement, initialRegistration: true);
        }

        #endregion //RegisterGraphicalObjectContentLoadCallbacks

        #region SaveAbsoluteAnchorElement

        /// <summary>
        /// Chartsheet anchor: the shape is placed by its bounds in twips converted to EMU, with no
        /// reference to cells.
        /// </summary>
        private WorkItem SaveAbsoluteAnchorElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            //<absoluteAnchor>
            //	<pos x = "" y= "" />
            //	<ext cx="" cy=""/>
            //	<drawing content>
            //	<clientData fLocksWithSheet = "false" fPrintsWithSheet="false">
            //</absoluteAnchor>

            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteAbsoluteAnchorElement(this);
            // The anchor's children are written in order: position, extent, content, then
            // clientData.
            this.SavePosElement(shape);
            this.SaveExtElement(shape);

            // The content is built as a work item; the anchor stays open until the continuation
            // writes the content and clientData and closes it.
            return this.CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
                    {
                        DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                        this.SaveClientDataElement(shape);

                        // End absoluteAnchor
                        this.XmlWriteManager.WriteEndElement();
                    });
        }

        #endregion //SaveAbsoluteAnchorElement

        #region SaveClientDataElement

        /// <summary>
        /// Writes clientData as an empty element carrying the lock and print flags that were loaded
        /// into the shape.
        /// </summary>
        private void SaveClientDataElement(WorksheetShape shape)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteClientDataElement(this, shape.FLocksWithSheet, shape.FPrintsWithSheet);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveClientDataElement

        #region SaveColElement

        /// <summary>
        /// Like the other small element writers, it opens the element with its value and closes it
        /// at once.
        /// </summary>
        private void SaveColElement(int colValue)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteColElement(this, colValue);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveColElement

        #region SaveColOffElement

        private void SaveColOffElement(long colOffset)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteColOffElement(this, colOffset);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveColOffElement

        #region SaveExtElement

        private void SaveExtElement(WorksheetShape shape)
        {
            // The width and height of the twip bounds become the extent, converted to EMU.
            System.Drawing.Rectangle bounds = shape.GetBoundsInTwips();

            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteExtElement(this, new ST_PositiveCoordinate(Utilities.TwipsToEMU(bounds.Width)), new ST_PositiveCoordinate(Utilities.TwipsToEMU(bounds.Height)));
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveExtElement

        #region SaveFromElement
        
        /// <summary>
        /// The from marker uses the top-left cell and the position within it.
        /// </summary>
        private void SaveFromElement(WorksheetShape shape)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteFromElement(this);
            this.SaveToOrFromChildElements(shape.TopLeftCornerCell, shape.TopLeftCornerPosition);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveFromElement

        #region SaveOneCellAnchorElement

        /// <summary>
        /// Writes a oneCellAnchor: a from marker and a fixed extent, followed by content and
        /// clientData in the continuation.
        /// </summary>
        private WorkItem SaveOneCellAnchorElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            //<oneCellAnchor>
            //	<from>
            //	<ext cx="" cy=""/>
            //	<drawing content>
            //	<clientData fLocksWithSheet = "false" fPrintsWithSheet="false">
            //</oneCellAnchor>

            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteOneCellAnchorElement(this);
            this.SaveFromElement(shape);
            this.SaveExtElement(shape);

            return this.CreateRootGraphicalObjectContent(saveManager, shape)
                .Then(t =>
                    {
                        DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                        this.SaveClientDataElement(shape);

                        // End oneCellAnchor
                        this.XmlWriteManager.WriteEndElement();
                    });
        }

        #endregion //SaveOneCellAnchorElement

        #region SavePosElement

        /// <summary>
        /// The X and Y of the twip bounds become the absolute position, converted to EMU.
        /// </summary>
        private void SavePosElement(WorksheetShape shape)
        {
            System.Drawing.Rectangle bounds = shape.GetBoundsInTwips();
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WritePosElement(this,
                new ST_Coordinate(Utilities.TwipsToEMU(bounds.X)),
                new ST_Coordinate(Utilities.TwipsToEMU(bounds.Y)));
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SavePosElement

        #region SaveRowElement

        private void SaveRowElement(int rowValue)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteRowElement(this, rowValue);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveRowElement

        #region SaveRowOffElement

        private void SaveRowOffElement(long rowOffset)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteRowOffElement(this, rowOffset);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveRowOffElement
        #region SaveToElement

        /// <summary>
        /// The to marker uses the bottom-right cell and the position within it.
        /// </summary>
        private void SaveToElement(WorksheetShape shape)
        {
            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteToElement(this);
            this.SaveToOrFromChildElements(shape.BottomRightCornerCell, shape.BottomRightCornerPosition);
            this.XmlWriteManager.WriteEndElement();
        }

        #endregion //SaveToElement
        #region SaveToOrFromChildElements

        /// <summary>
        /// Writes the marker children col, colOff, row, rowOff in that order, the sequence
        /// DrawingML markers require.
        /// </summary>
        private void SaveToOrFromChildElements(WorksheetCell cell, System.Drawing.PointF position)
        {
            long colOffsetEmus, rowOffsetEmus;
            GetOffsetsInCell(cell, position, out colOffsetEmus, out rowOffsetEmus);

            this.SaveColElement(cell.ColumnIndex);
            this.SaveColOffElement(colOffsetEmus);

            this.SaveRowElement(cell.RowIndex);
            this.SaveRowOffElement(rowOffsetEmus);
        }

        #endregion //SaveToOrFromChildElements
        #region SaveTwoCellAnchorElement

        /// <summary>
        /// Writes a twoCellAnchor whose editAs comes from the shape's PositioningMode, then the
        /// from and to markers, then the content.
        /// </summary>
        private WorkItem SaveTwoCellAnchorElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetShape shape)
        {
            //<twoCellAnchor>
            //	<from>
            //	<to>
            //	<drawing content>
            //	<clientData fLocksWithSheet = "false" fPrintsWithSheet="false">
            //</twoCellAnchor>

            ExcelNamespaces.DrawingMLSpreadsheetDrawing.WriteTwoCellAnchorElement(this, shape.PositioningMode.ToST_EditAs());
            this.SaveFromElement(shape);
            this.SaveToElement(shape);

            var chart = shape as WorksheetChart;
            // Only charts whose type is an extended chart type take the alternate-content path.
            bool isChartEx = chart != null ? (WorksheetChart.IsChartEx(chart.ChartType)) : false;

            if (isChartEx)
            {
                // The namespace name depends on the chart type and decides which prefix the
                // mc:Choice requires.
                string namespaceName = ChartEx.ChartExUtils.GetNamespaceName(chart.ChartType);
                WriteAlternateContentElement_ChartEx(namespaceName);

                // The content is written inside mc:Choice; the continuation then closes Choice,
                // writes the fallback, closes AlternateContent, and only then writes clientData
                // and closes the anchor.
                return CreateRootGraphicalObjectContent(saveManager, shape)
                    .Then(t =>
                        {
                            DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());

                            // End the Choice element
                            XmlWriteManager.WriteEndElement();
                            
                            // Readers that do not understand chartEx show this placeholder shape
                            // instead.
                            WriteFallbackElement_ChartEx();

                            // End the Alternate Content element
                            XmlWriteManager.WriteEndElement();

                            this.SaveClientDataElement(shape);

                            // End twoCellAnchor
                            XmlWriteManager.WriteEndElement();
                        });
            }
            else
            {
                // Ordinary shapes write their content directly followed by clientData, with no
                // alternate-content wrapper.
                return CreateRootGraphicalObjectContent(saveManager, shape)
                    .Then(t =>
                        {
                            DrawingPartManagerHelpers.SaveGraphicalObjectContent(this, t.GetResult());
                            this.SaveClientDataElement(shape);

                            // End twoCellAnchor
                            XmlWriteManager.WriteEndElement();
                        });
            }

            
        }

        /// <summary>
        /// Writes the namespace-qualified start element to mc:AlternateContent and the xmlns:[ns] declaration
        /// </summary>
        private void WriteAlternateContentElement_ChartEx(string namespaceName)
        {
            // Opens mc:AlternateContent, then a Choice whose Requires names the prefix, and
            // declares that prefix on the Choice itself so it is in scope.
            CoreNamespaces.MarkupCompatibility2006.WriteAlternateContentElement(this);

            CoreNamespaces.XmlNamespaceDefinitionBase ns = null;
            string predefinedPrefix = null;

            // Maps each chartEx namespace name to its definition and prefix: cx1, cx2 or cx4. Any
            // other name leaves both null.
            if (string.Equals(namespaceName, "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex", StringComparison.Ordinal))
            {
                ns = CoreNamespaces.DrawingMLChartEx2015_9_8.Instance;
                predefinedPrefix = "cx1";
            }
            else if (string.Equals(namespaceName, "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex", StringComparison.Ordinal))
            {
                ns = CoreNamespaces.DrawingMLChartEx2015_10_21.Instance;
                predefinedPrefix = "cx2";
            }
            else if (string.Equals(namespaceName, "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex", StringComparison.Ordinal))
            {
                ns = CoreNamespaces.DrawingMLChartEx2016_5_10.Instance;
                predefinedPrefix = "cx4";
            }

            // The Choice requires the prefix, and the declaration written right after binds it on
            // the same element.
            CoreNamespaces.MarkupCompatibility2006.WriteChoiceElement(this, predefinedPrefix);
            XmlWriteManager.WriteNamespaceDeclaration(ns, false);
        }

        /// <summary>
        /// Writes the mc:Fallback content: a white rectangle with a green outline and two localized
        /// lines of text, written element by element.
        /// </summary>
        private void WriteFallbackElement_ChartEx()
        {
            var writer = this.XmlWriteManager;

            CoreNamespaces.MarkupCompatibility2006.WriteFallbackElement(this);
            
            // The fallback shape carries empty macro and textlink attributes like a regular sp.
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/sp", "xdr");
            writer.WriteAttribute("macro", string.Empty);
            writer.WriteAttribute("textlink", string.Empty);
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/nvSpPr", "xdr");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cNvPr", "xdr");
            // Id 0 and an empty name.
            writer.WriteAttribute("id", "0");
            writer.WriteAttribute("name", string.Empty);
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/cNvSpPr", "xdr");
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/spLocks", "a");
            // noTextEdit prevents editing the placeholder text.
            writer.WriteAttribute("noTextEdit", "1");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/spPr", "xdr");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", "a");
            writer.WriteAttribute("prst", "rect");

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/avLst", "a");
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/solidFill", "a");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstClr", "a");
            writer.WriteAttribute("val", "white");
            writer.WriteEndElement();
            
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/ln", "a");
            // The line width is 1 EMU, the unit DrawingML uses for line widths.
            writer.WriteAttribute("w", "1");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/solidFill", "a");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstClr", "a");
            writer.WriteAttribute("val", "green");
            writer.WriteEndElement();
            
            writer.WriteEndElement();

            // end a:ln
            writer.WriteEndElement();

            // end xdr:spPr
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/txBody", "xdr");
            
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", "a");
            // Text that does not fit is clipped in both directions.
            writer.WriteAttribute("vertOverflow", "clip");
            writer.WriteAttribute("horzOverflow", "clip");

            // end bodyPr
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", "a");

            // end lstStyle
            writer.WriteEndElement();

            // Optional: A sequence of paragraphs to be displayed as a text body in this shape
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/p", "a");

            // Writes one run with lang en-US and sz 1100, which is 11 points since sz is in
            // hundredths of a point.
            Action<string> writeText = text =>
                {
                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/r", "a");
                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/rPr", "a");
                    writer.WriteAttribute("lang", "en-US");
                    writer.WriteAttribute("sz", "1100");
                    writer.WriteEndElement();

                    writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/t", "a");
                    writer.WriteValue(text);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                };

            // The messages are looked up by resource key.
            var shortMessage = Utilities.GetString("LD_Fallback_ChartEx_Line1");
            writeText.Invoke(shortMessage);

            // Two breaks put a blank line between the short and long messages.
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/br");
            writer.WriteEndElement();

            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/br");
            writer.WriteEndElement();

            var longMessage = Utilities.GetString("LD_Fallback_ChartEx_Line2");
            writeText.Invoke(longMessage);

            // end a:p
            writer.WriteEndElement();

            // end xdr:txBody
            writer.WriteEndElement();

            // end xdr:sp
            writer.WriteEndElement();

            // end mc:Fallback
            writer.WriteEndElement();
        }

        #endregion // SaveTwoCellAnchorElement

        #endregion Private

        #region Public
        /// <summary>
        /// Casts the generic document manager, so this manager only works under an
        /// ObjectModelExcelDocumentManager; any other type throws InvalidCastException.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return GetExcelDocumentManager(this);
            }
        }

        /// <summary>
        /// Returns the <see cref="ObjectModelExcelDocumentManager"/> instance.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion //Public
        #endregion //Methods
        #region Nested Types

        #region ShapeIdentityHolder

        /// <summary>
        /// Id and drawing name assigned to one shape for a single save.
        /// </summary>
        private class ShapeIdentity
        {
            public readonly uint Id;
            public readonly string Name;

            public ShapeIdentity(WorksheetShape shape, uint id)
            {
                this.Id = id;
                // A shape without a name gets a generated one built from its id.
                this.Name = shape.Name ?? NameFromId(shape, id);
            }

            private static string NameFromId(WorksheetShape shape, uint id)
            {
                string nameKey;
                if (shape is WorksheetImage)
                    nameKey = "WorksheetShapeSerialization_ImageName";
                else if (shape is WorksheetShapeGroup)
                    nameKey = "WorksheetShapeSerialization_GroupName";
                else
                    nameKey = "WorksheetShapeSerialization_ShapeName";

                // For example, an unnamed group with id 2 gets the localized group label followed
                // by " 2".
                return string.Format("{0} {1}", Utilities.GetString(nameKey), id);
            }
        }

        #endregion //ShapeIdentityHolder

        #region ShapeLoadContext

        /// <summary>
        /// The collection the visitor adds shapes to, plus the sheet for workbook access; groups
        /// swap in their own Shapes collection for their children.
        /// </summary>
        class ShapeLoadContext
        {
            public ICollection<WorksheetShape> Shapes;
            public Sheet Sheet;
        }

        #endregion //ShapeLoadContext
        #region ShapeLoader

        /// <summary>
        /// Each visit builds a shape, copies its non-visual properties, applies the style before
        /// any explicit fill and line so those override it, applies the transform, and adds the
        /// shape to the context's collection.
        /// </summary>
        private class ShapeLoader : IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>
        {
            private readonly WorkbookLoadManagerExcel2007 _loadManager;
            private readonly ObjectModelDrawingPartManager _partManager;
            private readonly ShapeFillCreator _fillCreator;

            public ShapeLoader(ObjectModelDrawingPartManager partManager)
            {
                // The fill creator keeps its owner and reads _loadManager only while visiting,
                // after construction has finished.
                this._fillCreator = new ShapeFillCreator(this);

                this._loadManager = partManager.ExcelDocumentManager.LoadManager;
                this._partManager = partManager;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, ShapeLoadContext argument)
            {
                // Alternate content yields no shape from this visitor.
                return null;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Connector(CT_Connector value, ShapeLoadContext context)
            {
                // The shape type comes from the geometry; without geometry the result is an
                // UnknownShape.
                var result = value.SpPr != null && value.SpPr.Geom != null
                    ? value.SpPr.Geom.Accept(ShapeTypeCreator.Instance, false)
                    : new UnknownShape();

                // Kept so that saving can merge new content with what was loaded.
                result.Excel2007GraphicalObjectContent = value;

                result.Macro = value.Macro;
                result.FPublished = value.FPublished;
                result.Name = GetNameValue(value.NvCxnSpPr);
                // A missing id becomes 0.
                result.ShapeId = (uint)GetIdValue(value.NvCxnSpPr).GetValueOrDefault();
                result.Visible = !GetHiddenValue(value.NvCxnSpPr);
                // Makes saving write this shape back as a cxnSp.
                result.UseCxnShapePropertiesElement = true;

                // Style first, so the fill and line from SpPr below replace the style-derived
                // ones.
                ApplyStyle(result, value.Style, context);

                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                        result.Fill = value.SpPr.Fill.Accept(this._fillCreator, context.Sheet.Workbook);

                    if (value.SpPr.Ln != null)
                        result.Outline = this.UpdateShapeOutline(result.Outline, value.SpPr.Ln, context);

                    this.ApplyXfrm(result, value.SpPr.Xfrm);
                }

                context.Shapes.Add(result);
                return result;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, ShapeLoadContext context)
            {
                // Frames without graphic data produce no shape.
                if (value.Graphic == null || value.Graphic.GraphicData == null)
                    return null;

                // Check for alternate chartex namespaces
                var chartReferencedInChartExNamespace = false;
                // The standard chart element is tried first; the chartEx element only when there
                // is none.
                var chartRef = value.Graphic.GraphicData.ContentByStrictElementName
                    .FirstOrDefault(t => t.Item1 == "http://purl.oclc.org/ooxml/drawingml/chart/chart");

                if (chartRef == null)
                {
                    chartRef = value.Graphic.GraphicData.ContentByStrictElementName
                        .FirstOrDefault(t => t.Item1 == "http://schemas.microsoft.com/office/drawing/2014/chartex/chart");
                    chartReferencedInChartExNamespace = chartRef != null;
                }

                if (chartRef != null)
                {
                    var chartId = chartRef.Item2 as CT_RelId;
                    // Without a relationship id the chart part cannot be found, so no shape is
                    // built.
                    if (chartId == null || chartId.Id == null)
                        return null;

                    ChartDml.CT_ChartSpace deserializedChart = null;
                    ChartEx.CT_ChartSpaceEx deserializedChartEx = null;

                    var documentManager = this._partManager.ExcelDocumentManager;
                    var worksheetPart = documentManager.ActivePart;

                    // This is a key ID that identifies the specific instance of the chart in the input. 
                    // It allows multiple charts of the same name (which get the same PartManager) to be 
                    // distinguished from one another, as the key includes the workbook, worksheet, and chart.
                    // RelationshipId is only unique per part.
                    var worksheetPartRelationships = worksheetPart.GetRelationships();
                    // The relationship types used to find the chart part, in strict and
                    // transitional form.
                    string strictTypeUri, transitionalTypeUri;
                    if (chartReferencedInChartExNamespace)
                    {
                        strictTypeUri = "http://purl.oclc.org/ooxml/office/2014/relationships/chartEx";
                        transitionalTypeUri = "http://schemas.microsoft.com/office/2014/relationships/chartEx";

                        // fall back to the standard chart relationship when the part has no chartEx relationship
                        var hasChartExReference = false;
                        // If the drawing has no chartEx relationship, the search below falls back
                        // to the standard chart relationship types.
                        foreach (var rel in worksheetPartRelationships)
                        {
                            if (rel.RelationshipType == transitionalTypeUri || rel.RelationshipType == strictTypeUri)
                            {
                                hasChartExReference = true;
                                break;
                            }
                        }

                        if (!hasChartExReference)
                        {
                            strictTypeUri = "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
                            transitionalTypeUri = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
                        }
                    }
                    else
                    {
                        strictTypeUri = "http://purl.oclc.org/ooxml/officeDocument/relationships/chart";
                        transitionalTypeUri = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
                    }

                    // Looks for the relationship of the chosen type whose id matches the one the
                    // frame refers to.
                    foreach (var rel in worksheetPartRelationships)
                    {
                        if (rel.RelationshipType == strictTypeUri ||
                            rel.RelationshipType == transitionalTypeUri)
                        {
                            var relationId = rel.Id;
                            if (relationId == chartId.Id)
                            {
                                if (documentManager.ProcessedChartPartRelIds == null)
                                    documentManager.ProcessedChartPartRelIds = new HashSet<string>();

                                // Example key: part URI "/xl/drawings/drawing1.xml" with "rId2"
                                // gives "/xl/drawings/drawing1.xml/rId2".
                                var relKey = string.Format("{0}/{1}", worksheetPart.Uri.ToString(), relationId);
                                // HashSet.Add returns false for a key already processed; that
                                // relationship then contributes no deserialized chart data.
                                if (documentManager.ProcessedChartPartRelIds.Add(relKey))
                                {
                                    // Assign it
                                    var targetUri = rel.TargetUri;
                                    // Deserialized charts are looked up by the short name of the
                                    // target part: standard charts first, then chartEx.
                                    var shortPartName = SerializationUtils.GetShortPartName(targetUri);
                                    var deserializedChartInfo = documentManager.GetDeserializedChartInfo();
                                    if (deserializedChartInfo != null)
                                    {
                                        // try to resolve a standard chart first
                                        if (!deserializedChartInfo.Charts.TryGetValue(shortPartName, out deserializedChart))
                                        {
                                            // if not - resolve a chartEx
                                            deserializedChartInfo.ChartsEx.TryGetValue(shortPartName, out deserializedChartEx);
                                        }
                                    }

                                    // The search stops at the first relationship that yields a
                                    // chart.
                                    if (deserializedChart != null)
                                        break;
                                    else if (deserializedChartEx != null)
                                        break;
                                }
                            }
                        }
                    }

                    // A chart is created whenever a reference was found, even when no deserialized
                    // data was found; round-trip data comes from whichever chart was found.
                    var chart = new WorksheetChart
                    {
                        Excel2007GraphicalObjectContent = value,
                        Excel2007RoundTripData = deserializedChart != null ? deserializedChart.Excel2007ChartData : (deserializedChartEx != null ? deserializedChartEx.Excel2007ChartData : null),
                        FPublished = value.FPublished,
                        Macro = value.Macro,
                        Name = GetNameValue(value.NvGraphicFramePr),
                        ShapeId = (uint)GetIdValue(value.NvGraphicFramePr).GetValueOrDefault(),
                        Visible = !GetHiddenValue(value.NvGraphicFramePr),
                    };

                    // Initializes the chart model from the deserialized chart or chartEx, if
                    // either was found.
                    if (deserializedChart != null)
                        chart.InitializeFrom(deserializedChart, context.Sheet, this._loadManager);
                    else if (deserializedChartEx != null)
                        chart.InitializeFrom(deserializedChartEx, context.Sheet, this._loadManager);

                    this.ApplyXfrm(chart, value.Xfrm);

                    context.Shapes.Add(chart);
                    return chart;
                }
                else
                {
                    // We only care about slicers, so check for slicer data.
                    var slicerContent = value.Graphic.GraphicData.ContentByStrictElementName
                        .FirstOrDefault(t => t.Item1 == "http://schemas.microsoft.com/office/drawing/2010/slicer/slicer");
                    // Frames that are neither charts nor slicers produce no shape.
                    if (slicerContent != null)
                    {
                        var ctSlicer = slicerContent.Item2 as CT_Slicer;
                        if (ctSlicer == null || ctSlicer.Name == null)
                            return null;
                        
                        // A slicer is loaded as a placeholder rectangle. Keeping its name and
                        // frame lets saving rebuild the slicer frame and wrap it in alternate
                        // content.
                        var result = new Excel.PredefinedShapes.RectangleShape
                        {
                            SlicerName2007 = ctSlicer.Name,
                            Slicer2007GraphicalObjectContent = value,
                            ShapeId = (uint)GetIdValue(value.NvGraphicFramePr).GetValueOrDefault(),

                            // Add a filler rectangle to look like the Excel surface rectangle
                            Fill = ShapeFill.FromColor(ColorsInternal.White),
                            Outline = ShapeOutline.FromColor(ColorsInternal.Green),
                            Text = new FormattedText("This shape represents a slicer. Slicers can be used in at least Excel 2010.\r\n\r\nIf the shape was modified in an earlier version of Excel, or if the workbook was saved in Excel 2003 or earlier, the slicer cannot be used.")
                        };
                        this.ApplyXfrm(result, value.Xfrm);

                        context.Shapes.Add(result);
                        return result;
                    }
                }

                return null;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_GroupShape(CT_GroupShape value, ShapeLoadContext context)
            {
                // The group stores its loaded content so saving can merge it; a missing id becomes
                // 0.
                var result = new WorksheetShapeGroup(true)
                {
                    Excel2007GraphicalObjectContent = value,
                    ShapeId = (uint)GetIdValue(value.NvGrpSpPr).GetValueOrDefault(),
                    Name = GetNameValue(value.NvGrpSpPr),
                    Visible = !GetHiddenValue(value.NvGrpSpPr),
                };

                if (value.GrpSpPr != null)
                {
                    if (value.GrpSpPr.Fill != null)
                        result.Fill = value.GrpSpPr.Fill.Accept(this._fillCreator, context.Sheet.Workbook);

                    this.ApplyXfrm(result, value.GrpSpPr.Xfrm);
                }

                // recurse to read shapes
                var childContext = new ShapeLoadContext { Sheet = context.Sheet, Shapes = result.Shapes };
                // Children are visited with the group's own collection, so they are added to the
                // group and not to the root list.
                value.Shapes.ForEach(s => s.Accept(this, childContext));

                // The group itself is added to the parent's collection after its children.
                context.Shapes.Add(result);
                return result;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Picture(CT_Picture value, ShapeLoadContext context)
            {
                ImageData imageData = null;

                if (value.BlipFill != null)
                {
                    var blip = value.BlipFill.Blip;
                    if (blip != null)
                    {
                        var manager = this._partManager.ExcelDocumentManager;
                        if (blip.Link != null)
                        {
                            // A linked blip resolves to a URI through the active part's
                            // relationships, which is passed to LoadImageFromUri.
                            var uri = manager.GetRelationshipDataFromActivePart(blip.Link) as Uri;
                            if (uri != null)
                                Utilities.LoadImageFromUri(manager.LoadManager.Workbook, uri);
                        }

                        // An embedded blip resolves to image data through the active part's
                        // relationships.
                        if (imageData == null && blip.Embed != null)
                            imageData = manager.GetRelationshipDataFromActivePart(blip.Embed) as ImageData;

                        // Cleared so the CT_Picture kept as round-trip content carries no
                        // relationship ids from the loaded package into the merge at save time.
                        blip.Embed = null;
                        blip.Link = null;
                    }
                }

                // Pictures without image data produce no shape.
                if (imageData == null)
                    return null;

                var result = new WorksheetImage(false)
                {
                    Excel2007GraphicalObjectContent = value,
                    FPublished = value.FPublished,
                    Macro = value.Macro,
                    Name = GetNameValue(value.NvPicPr),
                    ShapeId = (uint)GetIdValue(value.NvPicPr).GetValueOrDefault(),
                    Visible = !GetHiddenValue(value.NvPicPr),
                };

                // The holder supplies both the image and the format it should be saved in.
                var imageHolder = XlsxUtilities.GetImageHolder(imageData);
                result.Image = imageHolder.Image;
                ((IWorksheetImage)result).PreferredFormat = imageHolder.PreferredFormat;
                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                        result.Fill = value.SpPr.Fill.Accept(this._fillCreator, context.Sheet.Workbook);

                    if (value.SpPr.Ln != null)
                        result.Outline = this.UpdateShapeOutline(result.Outline, value.SpPr.Ln, context);

                    this.ApplyXfrm(result, value.SpPr.Xfrm);
                }

                context.Shapes.Add(result);
                return result;
            }

            WorksheetShape IGraphicalObjectContentVisitor<ShapeLoadContext, WorksheetShape>.VisitCT_Shape(CT_Shape value, ShapeLoadContext context)
            {
                var result = value.SpPr != null && value.SpPr.Geom != null
                    ? value.SpPr.Geom.Accept(ShapeTypeCreator.Instance, false)
                    : new UnknownShape();

                result.Excel2007GraphicalObjectContent = value;
                result.Macro = value.Macro;
                result.Textlink = value.Textlink;
                result.FLocksText = value.FLocksText;
                result.FPublished = value.FPublished;
                result.Name = GetNameValue(value.NvSpPr);
                result.ShapeId = (uint)GetIdValue(value.NvSpPr).GetValueOrDefault();
                result.Visible = !GetHiddenValue(value.NvSpPr);

                // Text-capable shapes get their text, with the style font color as the default run
                // color.
                var shapeWithText = result as WorksheetShapeWithText;
                if (shapeWithText != null)
                    shapeWithText.Text = this.CreateFormattedText(value.TxBody, this.GetStyleFontColor(value));

                // Makes saving write this shape back as an sp.
                result.UseCxnShapePropertiesElement = false;
                ApplyStyle(result, value.Style, context);

                if (value.SpPr != null)
                {
                    if (value.SpPr.Fill != null)
                        result.Fill = value.SpPr.Fill.Accept(this._fillCreator, context.Sheet.Workbook);

                    if (value.SpPr.Ln != null)
                        result.Outline = this.UpdateShapeOutline(result.Outline, value.SpPr.Ln, context);

                    this.ApplyXfrm(result, value.SpPr.Xfrm);
                }

                context.Shapes.Add(result);
                return result;
            }

            /// <summary>
            /// Sets fill and outline from style references. A fill reference with index 0 or 1000
            /// is skipped; the line reference is applied whatever its index.
            /// </summary>
            private void ApplyStyle(WorksheetShape shape, CT_ShapeStyle style, ShapeLoadContext context)
            {
                if (style == null)
                    return;

                if (style.FillRef != null && style.FillRef.Color != null)
                {
                    // Only add the fill if it doesn’t resolve to no background (or is style matrix reference 1000).
                    if (style.FillRef.Idx != ObjectModelDrawingPartManager.StyleMatrixIndexNoBackground && style.FillRef.Idx != ObjectModelDrawingPartManager.StyleMatrixIndexNoBackground2)
                        shape.Fill = new ShapeFillSolid(style.FillRef.Color.ToWorkbookColorInfo(context.Sheet.Workbook));
                }

                if (style.LnRef != null && style.LnRef.Color != null)
                    shape.Outline = new ShapeOutlineSolid(style.LnRef.Color.ToWorkbookColorInfo(context.Sheet.Workbook));
            }

            /// <summary>
            /// Copies rotation in degrees and the flips to the shape, and hands the full transform
            /// to the load manager.
            /// </summary>
            private void ApplyXfrm(WorksheetShape shape, CT_Transform2D transform)
            {
                if (transform == null)
                    return;

                shape.Rotation = transform.GetRotationResolved().ToDegrees();
                shape.FlippedHorizontally = transform.GetHorizontalFlipResolved();
                shape.FlippedVertically = transform.GetVerticalFlipResolved();

                this._loadManager.SetShapeTransform(shape, transform);
            }

            /// <summary>
            /// The same steps for group transforms.
            /// </summary>
            private void ApplyXfrm(WorksheetShapeGroup shape, CT_GroupTransform2D transform)
            {
                if (transform == null)
                    return;

                shape.Rotation = transform.GetRotationResolved().ToDegrees();
                shape.FlippedHorizontally = transform.GetHorizontalFlipResolved();
                shape.FlippedVertically = transform.GetVerticalFlipResolved();

                this._loadManager.SetShapeTransform(shape, transform);
            }
            /// <summary>
            /// Converts a DrawingML text body into formatted text; a null body or one without
            /// paragraphs gives null.
            /// </summary>
            private FormattedText CreateFormattedText(CT_TextBody textBody, WorkbookColorInfo styleFontColor)
            {
                if (textBody == null || textBody.P.Count == 0)
                    return null;

                var manager = this._partManager.ExcelDocumentManager;
                var workbook = manager.Workbook;

                var runCreator = new RunCreator(this._partManager, styleFontColor);
                var result = new FormattedText
                {
                    RoundTrip2007Properties = textBody.BodyProperties,
                };

                // The body anchor sets vertical alignment; lstStyle level 1 sets horizontal
                // alignment.
                if (textBody.BodyProperties != null && textBody.BodyProperties.Anchor != null)
                    result.VerticalAlignment = textBody.BodyProperties.Anchor.Value.ToVerticalTextAlignment();

                var lstStyleChild = textBody.LstStyle != null ? textBody.LstStyle.Lvl1pPr : null;
                var lstStyleDefRPr = lstStyleChild != null ? lstStyleChild.DefRPr : null;

                if (lstStyleChild != null && lstStyleChild.Algn != null)
                    result.HorizontalAlignment = lstStyleChild.Algn.Value.ToHorizontalTextAlignment();

                // The paragraphs we will be creating, should obtain their font styles from the default RPr style
                // only in case there is an RPr style present and there are no ancestors preserving such a style (by CT_TextCharacterProperties)
                IWorkbookFontDefaultsResolver defRprResolver = null;
                // A defRPr resolver is pushed only when none is already on the context stack, so
                // an outer one wins; it is removed after the paragraphs are read.
                if (lstStyleDefRPr != null) // there is defRPr style
                {
                    var currentDefRPr = this._partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>();
                    if (currentDefRPr == null) // no ancestors preserving
                    {
                        defRprResolver = new DefRprFontResolver(lstStyleDefRPr, workbook);
                        this._partManager.ContextStack.Push(defRprResolver);
                    }
                }

                foreach (var p in textBody.P)
                {
                    // Each paragraph starts empty, and runs append their text to it.
                    var paragraph = result.Paragraphs.Add(string.Empty);

                    if (p.PPr != null)
                    {
                        if (p.PPr.Algn != null)
                            paragraph.Alignment = p.PPr.Algn.Value.ToHorizontalTextAlignment();
                    }

                    // Each run is visited with RunCreator, which appends the run and sets its
                    // font.
                    p.R.ForEach(r => r.Accept(runCreator, paragraph));
                }

                if (defRprResolver != null)
                    this._partManager.ContextStack.Remove(defRprResolver);

                return result;
            }

            /// <summary>
            /// Null-safe: a missing non-visual element or cNvPr reads as not hidden.
            /// </summary>
            public static bool GetHiddenValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                    return false;

                if (nonVisual.CNvPr == null)
                    return false;

                return nonVisual.CNvPr.Hidden;
            }

            /// <summary>
            /// Null-safe: returns null when the non-visual element or cNvPr is missing.
            /// </summary>
            public static ST_DrawingElementId? GetIdValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                    return null;

                if (nonVisual.CNvPr == null)
                    return null;

                return nonVisual.CNvPr.Id;
            }

            /// <summary>
            /// Null-safe: returns null when the non-visual element or cNvPr is missing.
            /// </summary>
            public static string GetNameValue(CT_NonVisualBase nonVisual)
            {
                if (nonVisual == null)
                    return null;

                if (nonVisual.CNvPr == null)
                    return null;

                return nonVisual.CNvPr.Name;
            }
            /// <summary>
            /// The style's font reference color, used as the default color of every run; null
            /// without a style or font reference.
            /// </summary>
            private WorkbookColorInfo GetStyleFontColor(CT_Shape shape)
            {
                var shapeStyle = shape.Style;
                if (shapeStyle == null)
                    return null;

                var fontRef = shapeStyle.FontRef;
                if (fontRef == null)
                    return null;

                return fontRef.Color.ToWorkbookColorInfo(this._partManager.ExcelDocumentManager.Workbook);
            }

            /// <summary>
            /// A line fill replaces the incoming outline: no fill gives null and the outline is
            /// dropped. Without a line fill, the style-derived outline is kept and only its width
            /// and end properties change.
            /// </summary>
            private ShapeOutline UpdateShapeOutline(ShapeOutline outline, CT_LineProperties lineProperties, ShapeLoadContext context)
            {
                if (lineProperties != null)
                {
                    if (lineProperties.Fill != null)
                        outline = lineProperties.Fill.Accept(ShapeOutlineCreator.Instance, context.Sheet.Workbook);

                    if (outline == null)
                        return null;

                    // The width is copied as an int.
                    if (lineProperties.W != null)
                        outline.WidthInternal = (int)lineProperties.W.Value;

                    outline.HeadEndProperties = lineProperties.HeadEnd;
                    outline.TailEndProperties = lineProperties.TailEnd;
                }

                return outline;
            }

            /// <summary>
            /// Appends each text run to a paragraph and builds its font from the run properties.
            /// </summary>
            private class RunCreator : IEG_TextRunVisitor<FormattedTextParagraph, FormattedTextRun>
            {
                private readonly ObjectModelDrawingPartManager _partManager;
                private readonly WorkbookColorInfo _styleFontColor;
                private readonly Workbook _workbook;

                public RunCreator(ObjectModelDrawingPartManager partManager, WorkbookColorInfo styleFontColor)
                {
                    this._partManager = partManager;
                    this._styleFontColor = styleFontColor;
                    _workbook = _partManager.ExcelDocumentManager.Workbook;
                }

                FormattedTextRun IEG_TextRunVisitor<FormattedTextParagraph, FormattedTextRun>.VisitCT_RegularTextRun(CT_RegularTextRun value, FormattedTextParagraph paragraph)
                {
                    // The run starts at the paragraph's current length. With "Hello" already
                    // present, a run with T " world" starts at index 5.
                    var run = new FormattedTextRun(paragraph, paragraph.UnformattedString.Length)
                    {
                        RoundTrip2007Properties = value.RPr
                    };
                    paragraph.AddFormattingRun(run);
                    paragraph.UnformattedString += value.T;                    

                    // now, set font attributes
                    var currentDefRPr = this._partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>();

                    // The style font color is applied first, so a fill in the run properties
                    // overrides it below.
                    var font = run.GetFontInternal(this._workbook);
                    if (_styleFontColor != null)
                        font.ColorInfo = _styleFontColor;

                    // Font data is resolved against the defRPr resolver on the context stack, if
                    // any.
                    var fontData = font.Element.ResolvedFontData(currentDefRPr);

                    if (value.RPr != null)
                    {
                        // sz is in hundredths of a point; twips are 20 per point, so sz 1033 gives
                        // 10.33*20 = 206.6, rounded up to 207.
                        if (value.RPr.Sz != null)
                            fontData.Height = (int)Math.Ceiling(value.RPr.Sz.Value / 100f * 20f);

                        if (value.RPr.B != null)
                            fontData.Bold = value.RPr.B.Value.ToExcelDefaultableBoolean();

                        if (value.RPr.Baseline != null)
                        {
                            // Baselines of 30 or more read as superscript and -25 or less as
                            // subscript; anything between reads as none.
                            if ((double)value.RPr.Baseline.Value >= SuperscriptBaseline)
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Superscript;
                            else if ((double)value.RPr.Baseline.Value <= SubscriptBaseline)
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Subscript;
                            else
                                fontData.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None;
                        }

                        if (value.RPr.Fill != null)
                            fontData.ColorInfo = value.RPr.Fill.ToWorkbookColorInfo(this._workbook);

                        if (value.RPr.I != null)
                            fontData.Italic = value.RPr.I.Value.ToExcelDefaultableBoolean();

                        if (value.RPr.U != null)
                            fontData.UnderlineStyle = value.RPr.U.Value.ToFontUnderlineStyle();

                        // Any strike type other than noStrike reads as True.
                        if (value.RPr.Strike != null)
                            fontData.Strikeout = value.RPr.Strike.Value != ST_TextStrikeType.noStrike ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

                        if (value.RPr.Latin != null && value.RPr.Latin.Typeface != null)
                            fontData.Name = value.RPr.Latin.Typeface;
                    }

                    // Applies the combined font data to the run.
                    font.SetFontFormatting(fontData);

                    return run;
                }
            }

            /// <summary>
            /// Turns a shape fill into a ShapeFill; only solid fills and embedded image fills
            /// produce one, and group and no-fill give null.
            /// </summary>
            private class ShapeFillCreator : IEG_FillPropertiesVisitor<Workbook, ShapeFill>
            {
                private readonly ShapeLoader _owner;

                public ShapeFillCreator(ShapeLoader owner)
                {
                    this._owner = owner;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, Workbook workbook)
                {
                    if (value.Blip != null && value.Blip.Embed != null)
                    {
                        var image = this._owner._loadManager.DocumentManager.GetRelationshipDataFromActivePart(value.Blip.Embed) as ImageData;
                        if (image != null)
                            return new ShapeFillImage(image);
                    }

                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeFill IEG_FillPropertiesVisitor<Workbook, ShapeFill>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
                {
                    if (value.Value == null)
                        return null;

                    return new ShapeFillSolid(value.Value.ToWorkbookColorInfo(workbook));
                }
            }

            /// <summary>
            /// Turns a line fill into an outline; noFill and a solid fill without a color give
            /// null.
            /// </summary>
            private class ShapeOutlineCreator : IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>
            {
                private ShapeOutlineCreator()
                {
                }

                ShapeOutline IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>.VisitCT_NoFillProperties(CT_NoFillProperties value, Workbook workbook)
                {
                    return null;
                }

                ShapeOutline IEG_LineFillPropertiesVisitor<Workbook, ShapeOutline>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, Workbook workbook)
                {
                    if (value.Value == null)
                        return null;

                    return new ShapeOutlineSolid(value.Value.ToWorkbookColorInfo(workbook));
                }

                public static readonly ShapeOutlineCreator Instance = new ShapeOutlineCreator();
            }

            /// <summary>
            /// Maps geometry to a shape object: known presets become predefined shapes, and unknown
            /// presets and custom geometry become UnknownShape.
            /// </summary>
            private class ShapeTypeCreator : IEG_GeometryVisitor<bool, WorksheetShape>
            {
                private ShapeTypeCreator()
                {
                }

                WorksheetShape IEG_GeometryVisitor<bool, WorksheetShape>.VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, bool argument)
                {
                    // A preset that converts to a defined PredefinedShapeType value becomes the
                    // matching predefined shape.
                    var stType = WorksheetShape.ConvertShapeType(value.Prst);
                    if (stType != null)
                    {
                        var type = (PredefinedShapeType)stType.Value;
                        if (Enum.IsDefined(typeof(PredefinedShapeType), type))
                            return WorksheetShape.CreatePredefinedShape(type, false);
                    }

                    // Otherwise the shape keeps the converted type, if any, and the raw preset so
                    // it can be written back.
                    var result = new UnknownShape();
                    result.SetType(stType, value.Prst);
                    return result;
                }

                WorksheetShape IEG_GeometryVisitor<bool, WorksheetShape>.VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, bool argument)
                {
                    // Custom geometry is stored on the UnknownShape so CreateCT_Shape can write it
                    // back.
                    return new UnknownShape { CustomGeometry2D = value };
                }

                public static readonly ShapeTypeCreator Instance = new ShapeTypeCreator();
            }
        }
        #endregion ShapeLoader

        #endregion //Nested Types
    }

}
