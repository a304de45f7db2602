/*
 * Reads and writes the worksheet comments part. On load, LoadCore pushes a list of comment data
 * onto the context stack, and the registered element callbacks fill it. The comments element
 * pushes an author list and each author element appends a name. Each comment element resolves its
 * author id against that list, parses the cell address, and pushes the new comment and its text
 * element so the shared formatted-string callbacks fill the text. On save, SaveCore builds a
 * sorted, duplicate-free author list from the worksheet's comment shapes, then writes the authors
 * followed by a commentList entry for each comment.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the comments part instances for the Excel OM.
    /// </summary>
    internal sealed class ObjectModelCommentsPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.CommentsPartManager
    {
        /// <summary>
        /// The singleton of the class.
        /// </summary>
        public static readonly ObjectModelCommentsPartManager Instance = new ObjectModelCommentsPartManager();



        private ObjectModelCommentsPartManager()
        {
            #region xl/comments*.xml

            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/author", LoadAuthorElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/authors", LoadAuthorsElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/comment", LoadCommentElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/commentList", LoadCommentListElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/comments", LoadCommentsElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/text", LoadTextElement, true);

            #endregion //xl/comments*.xml
            #region Common

            // Adds the shared formatted-string callbacks that fill whatever text element
            // LoadCommentElement pushed.
            ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks(this);

            #endregion //Common
        }

        /// <summary>
        /// Deserializes the xl/comments*.xml part.
        /// </summary>
        protected override Infragistics.Documents.Core.WorkItem<object> LoadCore()
        {
            List<WorksheetCellCommentData> commentsList = new List<WorksheetCellCommentData>();
            // Pushed before parsing so LoadCommentElement can find it through ContextStack.Get.
            // The same list is the load result once the base parse finishes.
            this.ContextStack.Push(commentsList);

            return base.LoadCore()
                .Then<object>(delegate
                {
                    return commentsList;
                });
        }

        /// <summary>
        /// Serializes the xl/comments*.xml part.
        /// </summary>
        /// <param name="context"></param>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(Object context)
        {
            Worksheet worksheet = context as Worksheet;
            // A context that is not a Worksheet produces no output.
            if (worksheet == null)
                return null;

            WorkbookSaveManagerExcel2007 saveManager = this.ExcelDocumentManager.SaveManager;
            WorksheetSerializationCache serializationCache = saveManager.GetSerializationCache(worksheet);
            List<WorksheetCellCommentData> comments = new List<WorksheetCellCommentData>();
            List<String> authors = new List<String>();

            foreach (WorksheetCellComment comment in serializationCache.CommentShapes)
            {
                // BinarySearch keeps the authors sorted and unique. A miss returns the complement
                // of the insertion point: searching "b" in ["a","c"] returns -2, ~(-2) is 1, and
                // "b" is inserted there.
                int authorIndex = authors.BinarySearch(comment.Author);
                if (authorIndex < 0)
                {
                    authorIndex = ~authorIndex;
                    authors.Insert(authorIndex, comment.Author);
                }

                // One comment whose cell has no worksheet stops the whole save before any XML is
                // written.
                if (comment.Cell.Worksheet == null)
                    return null;

                // authorIndex is the position in the author list so far; the index written for each
                // comment is looked up again once all authors are known.
                WorksheetCellCommentData commentData = new WorksheetCellCommentData(comment, (uint)authorIndex, comment.Cell.RowIndex, (short)comment.Cell.ColumnIndex);
                comments.Add(commentData);
            }

            // This element stays open until the final WriteEndElement, with authors and
            // commentList written inside it.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteCommentsElement(this); // <comments>

            #region Authors

            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteAuthorsElement(this); // <authors>
            // Authors are written in sorted order. A reader indexes them by position, so this
            // order defines the author ids.
            foreach (String author in authors)
            {
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteAuthorElement(this, author);
                
                this.XmlWriteManager.WriteEndElement();
            }
            this.XmlWriteManager.WriteEndElement();

            #endregion //Authors
            #region Comments

            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteCommentListElement(this); // <commentList>   
            foreach (WorksheetCellCommentData commentData in comments)
            {
                // <comment>
                WorksheetCell dataCell = commentData.Comment.Cell;
                string cellReferenceValue = Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(dataCell.RowIndex,
                                              dataCell.ColumnIndex, saveManager.Workbook.CurrentFormat,
                                              true, true, -1, -1, false, Infragistics.Documents.Excel.CellReferenceMode.A1);
                // The author id is looked up again in the final list, because later insertions
                // shift earlier indexes. If "c" comments first, it gets 0 while the list is ["c"];
                // once "a" is added the list is ["a","c"] and the id written for "c" is 1.
                Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteCommentElement(this,
                                                           cellReferenceValue,
                                                           (uint)authors.BinarySearch(commentData.Comment.Author), null, null);
                
              
                // Writes the comment's formatted text inside a text element through the shared
                // helper.
                ObjectModelCommonPartHelpers.SaveFormattedStringElement(this, saveManager, commentData.Comment.Text.Element, Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.WriteTextElement);
             
                this.XmlWriteManager.WriteEndElement();// </comment>
            }
            this.XmlWriteManager.WriteEndElement();

            #endregion //Comments
            this.XmlWriteManager.WriteEndElement();// </comments>

            return null;
        }

        private static void LoadAuthorElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Looks up the list pushed by LoadCommentsElement; an author element found without one
            // is ignored.
            List<String> authors = partManager.ContextStack.Get<List<String>>();
            if (authors == null)
                return;

            string name;
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadAuthorElement(partManager, out name);

            // Names are appended in document order, so each list index equals the author id used
            // by the comment elements.
            authors.Add(name);
        }

        private static void LoadAuthorsElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        private static void LoadCommentElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            List<String> authors = partManager.ContextStack.Get<List<String>>();
            List<WorksheetCellCommentData> comments = partManager.ContextStack.Get<List<WorksheetCellCommentData>>();
            // A comment is skipped unless both the author list and the comment list are on the
            // stack.
            if (authors == null || comments == null)
                return;

            string referenceValue;
            uint authorId;
            Infragistics.Documents.OfficeOpenXml.Excel.ST_Guid? guid;
            uint? floatingShapeId;
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadCommentElement(partManager, out referenceValue, out authorId, out guid, out floatingShapeId);

            Int16 columnIndex;
            Int32 rowIndex;
            // The reference is parsed as an A1 address with the Excel2007 format and invariant
            // culture, giving the column and row indexes.
            Utilities.ParseA1CellAddress(referenceValue, WorkbookFormat.Excel2007, System.Globalization.CultureInfo.InvariantCulture, out columnIndex, out rowIndex);

            // authorId indexes straight into the list; an id beyond the authors read so far throws
            // ArgumentOutOfRangeException.
            string authorName = authors[(int)authorId];

            WorksheetCellComment comment = new WorksheetCellComment();
            // The text is converted to a formatted string element first, so there is an element
            // for the text callbacks to fill.
            comment.Text.ConvertToFormattedStringElement();
            comment.Author = authorName;
            WorksheetCellCommentData commentData = new WorksheetCellCommentData(comment, authorId, rowIndex, columnIndex);
            
            comments.Add(commentData);

            partManager.ContextStack.Push(comment);
            // The text element is pushed last, so it is the top of the stack when the nested text
            // runs are read.
            partManager.ContextStack.Push(comment.Text.Element);
        }

        private static void LoadCommentListElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        private static void LoadCommentsElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // Each comments element starts a new author list for its author and comment callbacks.
            partManager.ContextStack.Push(new List<string>());
        }

        private static void LoadTextElement(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Got the manager for the Excel document.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return ObjectModelCommentsPartManager.GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// The document management object to use to get context specific data.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
