/*
 * Loads and saves chart parts for the Excel object model. Load first copies the raw chart bytes,
 * the related user-shape, color-style and style part data, and the image relationships into an
 * Excel2007ChartData stored on the document manager. It then parses the part through the base
 * class. If parsing fails on a chartex chartSpace root, it drops that data and reloads the active
 * part through ObjectModelChartExPartManager. On save, a chart flagged for round-tripping gets its
 * stored bytes written back, followed by its related parts in a fixed order; any other chart goes
 * to the base Save, and SaveCore serializes a WorksheetChart with ChartSerializer.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the xl/charts/chart#.xml parts for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelChartPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.ChartPartManager
    {
        /// <summary>
        /// Singleton instance of the class.
        /// </summary>
        public static readonly ObjectModelChartPartManager Instance = new ObjectModelChartPartManager();



        private ObjectModelChartPartManager()
        {
            // Registers the chart element callbacks on this singleton, once, when Instance is
            // created; the base parser then routes chart elements to them.
            ChartDeserializer.RegisterElementCallbacks(this);
        }

        /// <summary>
        /// Serializes the xl/charts/chart#.xml part.
        /// </summary>
        /// <param name="context"></param>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(Object context)
        {
            WorksheetChart chart = context as WorksheetChart;
            ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

            // A new serializer is built for each save, scoped to the sheet that owns the chart.
            ChartSerializer chartSerializer = new ChartSerializer(chart.Sheet);

            // Writes the chart XML through this part's XmlWriteManager, using the document's save
            // manager for shared save state.
            chartSerializer.Save(chart, this, this.ExcelDocumentManager.SaveManager, this.XmlWriteManager);

            return null;
        }

        /// <summary>
        /// Deserializes the xl/charts/chart#.xml part.
        /// </summary>
        protected override Infragistics.Documents.Core.WorkItem<object> LoadCore()
        {
            // Adds nothing before parsing; element handling comes from the callbacks registered in
            // the constructor.
            return base.LoadCore();
        }

        /// <summary>
        /// Asyncronously loads the part's data.
        /// </summary>
        /// <returns></returns>
        public override Infragistics.Documents.Core.WorkItem<object> Load()
        {
            ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

            byte[] bytes = null;
            // StreamToArray reads the part stream to its end, so the raw bytes are captured before
            // the base parser consumes the stream. They are also returned through the out
            // parameter so the stream can be rebuilt.
            docManager.Excel2007ChartData = ObjectModelChartPartManager.CreateExcel2007ChartData(this.PartStream, docManager, out bytes);

            // After the copy the stream sits at its end. A seekable stream is rewound; otherwise
            // it is replaced by a MemoryStream over the same bytes, so base.Load sees the whole
            // part.
            if (this.PartStream.CanSeek)
                this.PartStream.Position = 0;
            else
                this.PartStream = new System.IO.MemoryStream(bytes);

            // Set by the exception handler and read by the continuation, which is how the chartex
            // case passes from one delegate to the next.
            bool isChartEx = false;

            return Infragistics.Documents.Core.Async.Try<InvalidXLSXElementException, object>(delegate
                            {
                                return base.Load();
                            },
                            delegate(InvalidXLSXElementException ex)
                            {
                                // Any InvalidXLSXElementException discards the captured round-trip
                                // data, so a failed chart is not written back from it.
                                docManager.Excel2007ChartData = null;
                                var element = ex.ElementName;
                                // Only a chartex chartSpace root marks the part for the chartex
                                // loader; other invalid elements just clear the data.
                                if (element == "http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace")
                                    isChartEx = true;
                            },
                            null)
                       .Then(delegate(Infragistics.Documents.Core.WorkItem<object> r)
                             {
                                 if (isChartEx)
                                 {
                                     // A fresh read stream is opened on the active part, because
                                     // PartStream has already been read by the failed parse.
                                     var chartExStream = docManager.ActivePart.GetStream(System.IO.FileMode.Open, System.IO.FileAccess.Read);

                                     return Infragistics.Documents.Core.Async.Using<System.IO.Stream, object>(chartExStream, delegate(System.IO.Stream stream)
                                                                {
                                                                    // Uses a clone of the chartex manager bound to this
                                                                    // document manager and the new stream, rather than
                                                                    // the shared Instance itself.
                                                                    var part = ObjectModelChartExPartManager.Instance.CloneForSerialization(docManager, stream);
                                                                    return part.Load();
                                                                });
                                 }

                                 // For ordinary charts the base load result is passed through
                                 // unchanged.
                                 return Infragistics.Documents.Core.WorkItem.FromResult(r.GetResult());
                             });
        }

        /// <summary>
        /// Saves Excel specific xl/charts/chart#.xml part instance's data to the part's stream.
        /// </summary>
        /// <param name="context"></param>
        public override Infragistics.Documents.Core.WorkItem Save(Object context)
        {
            WorksheetChart chartData = context as WorksheetChart;
            if (chartData == null)
                return null;

            // If we loaded the chart from part, then use the RoundTripData, otherwise construct the chart part from
            // what we have available, which is Chart872.
            bool useRoundTripData = chartData.ShouldRoundTripChartPart;

            Excel2007ChartData data = chartData.Excel2007RoundTripData;

            // Round-tripping was requested but nothing was captured at load, so nothing is written
            // to the part.
            if (data == null && useRoundTripData)
            {
                return null;
            }

            if (data != null && data.Data == null && useRoundTripData)
                return null;

            ObjectModelExcelDocumentManager docManager = this.ExcelDocumentManager;

            if (useRoundTripData)
            {
                // The original chart bytes are written exactly as loaded.
                PartStream.Write(data.Data.Buffer, 0, data.Data.Buffer.Length);

                // Related parts are created one after another: user shapes, then color style, then
                // style, then images, each only when present. Each CreatePart passes the chart
                // data as context, so the related manager's Save writes the stored bytes, using
                // the relationship id (Item1) recorded at load.
                return Infragistics.Documents.Core.Async.If(data.UserShape != null, delegate
                             {
                                 return docManager
                                    .CreatePart(ObjectModelChartUserShapePartManager.Instance, data, data.UserShape.Item1);
                             }, null)
                    .Then(delegate
                    {
                        bool shouldSaveStyle = data.ColorStyle != null;

                        return Infragistics.Documents.Core.Async.If(shouldSaveStyle, delegate
                                 {
                                     return docManager.CreatePart(ObjectModelChartColorStylePartManager.Instance, data, data.ColorStyle.Item1);
                                 }, null);
                    })
                    .Then(delegate
                    {
                        bool shouldSaveStyle = data.Style != null;
                        return Infragistics.Documents.Core.Async.If(shouldSaveStyle, delegate
                                 {
                                     return docManager.CreatePart(ObjectModelChartStylePartManager.Instance, data, data.Style.Item1);
                                 }, null);
                    })
                    .Then(delegate
                                    {
                                        // ImageRels stays null when the loaded chart had no image
                                        // relationships, which ends the chain here.
                                        if (data.ImageRels == null)
                                            return null;

                                        return (Infragistics.Documents.Core.Async.ForEach(data.ImageRels,
                                            delegate(System.Tuple<IPackageRelationship, Infragistics.Documents.Core.ImageData> tuple)
                                                     {
                                                         // Each image part is recreated under the id of the
                                                         // relationship it came from, matching the ids inside
                                                         // the verbatim chart bytes.
                                                         return docManager
                                                                .CreateImagePart(tuple.Item2, tuple.Item1.Id);
                                                     }));
                                    }
                    );
            }
            else
                return base.Save(context);
        }

        /// <summary>
        /// Creates Excel2007 specific data for the chart.
        /// </summary>
        /// <param name="partStream"></param>
        /// <param name="docManager"></param>
        /// <returns></returns>
        internal static Excel2007ChartData CreateExcel2007ChartData(System.IO.Stream partStream, ObjectModelExcelDocumentManager docManager, out byte[] data)
        {
            data = Infragistics.Documents.Core.Utilities.StreamToArray(partStream);

            Excel2007ChartData excel2007ChartData = new Excel2007ChartData();
            excel2007ChartData.Data = new Infragistics.Documents.Core.BinaryData(data);
            // Each related part's data is fetched through its relationship from the active part,
            // as a tuple whose Item1 is later used as the relationship id on save and whose Item2
            // holds the bytes.
            excel2007ChartData.UserShape = docManager.GetRelationshipDataFromActivePart<Infragistics.Documents.Core.BinaryData>(ObjectModelChartUserShapePartManager.Instance);
            excel2007ChartData.ColorStyle = docManager.GetRelationshipDataFromActivePart<Infragistics.Documents.Core.BinaryData>(ObjectModelChartColorStylePartManager.Instance);
            excel2007ChartData.Style = docManager.GetRelationshipDataFromActivePart<Infragistics.Documents.Core.BinaryData>(ObjectModelChartStylePartManager.Instance);

            // The image relationship type depends on the document's conformance, so the same check
            // fits either conformance class.
            var imageRelType = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.ImagePartManagerBase.GetImageRelationshipType(docManager.Conformance);

            var rels = docManager.ActivePart.GetRelationships();

            // Only relationships of the image type whose loaded data is ImageData are kept. The
            // list is created on the first match, so charts without images keep ImageRels null.
            foreach (var rel in rels)
            {
                if (rel.RelationshipType == imageRelType)
                {
                    var imageData = docManager.GetPartData(rel) as Infragistics.Documents.Core.ImageData;

                    if (imageData != null)
                    {
                        if (excel2007ChartData.ImageRels == null)
                            excel2007ChartData.ImageRels = new System.Collections.Generic.List<Tuple<IPackageRelationship, Infragistics.Documents.Core.ImageData>>();
                            
                        excel2007ChartData.ImageRels.Add(Tuple.Create(rel, imageData));
                    }
                }
            }


            return excel2007ChartData;
        }

        /// <summary>
        /// Got the manager for the Excel document.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelChartPartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
        {
            // Casts the shared document manager; any other manager type raises
            // InvalidCastException.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        /// <summary>
        /// Gets the current chart style.
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle CurrentChartStyle
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current chart color style.
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle CurrentChartColorStyle
        {
            get;
            private set;
        }
    }
}
