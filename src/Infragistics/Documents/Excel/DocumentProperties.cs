/*
 * Holds nine workbook metadata strings, fills them from the summary and document-summary property
 * sets when a file is loaded, and writes them back to those two streams when saving. Public
 * setters do not assign fields themselves: each one hands its backing field by reference to an
 * entry in a static ChangeInfo table, using a fixed index from 0 to 8. Load assigns the fields
 * directly and does not go through that table. The class also exposes its owning workbook, a null
 * sheet and itself as change source, and it forwards IRaisePropChangeEvent calls to its
 * PropertyChanged event.
 */
namespace Infragistics.Documents.Excel {
    using Infragistics.Documents.Core.StructuredStorage;
    using System;
    using System.ComponentModel;
    using System.IO;

    public class DocumentProperties : IChangeInfoContext, IWorkbookProvider, ISheetProvider, INotifyPropertyChanged, IRaisePropChangeEvent {
        /// <summary>
        /// The values 0 to 8 match the literal indexes used in CreateChangeInfos and in the
        /// property setters. NextID is 9, which equals the table length.
        /// </summary>
        private const int AuthorID = 0;
        private const int CategoryID = 1;
        private const int CommentsID = 2;
        private const int CompanyID = 3;
        private const int KeywordsID = 4;
        private const int ManagerID = 5;
        private const int NextID = 9;
        private const int StatusID = 6;
        private const int SubjectID = 7;
        private const int TitleID = 8;
        private string _author;
        /// <summary>
        /// Built once for the type and shared by every instance. Each entry's getter and setter
        /// take the target instance as a parameter, so one table serves all workbooks.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
        private string _category;
        private string _comments;
        private string _company;
        private string _keywords;
        private string _manager;
        private string _status;
        private string _subject;
        private string _title;
        /// <summary>
        /// The owning workbook, set only by the constructor and returned through
        /// IWorkbookProvider.Workbook.
        /// </summary>
        private Workbook workbook;

        internal DocumentProperties(Workbook owner) {
            this.workbook = owner;
        }

        /// <summary>
        /// Every entry built here uses ExcelChangeAction.DocumentProperties and
        /// WorksheetPermissions.None. Only the name, getter and setter differ between entries.
        /// </summary>
        private static ChangeInfo<DocumentProperties, TValue> CreateChangeInfo<TValue>(string name, Func<DocumentProperties, TValue> getter, Action<DocumentProperties, TValue> setter) {
            return new ChangeInfo<DocumentProperties, TValue>(name, ExcelChangeAction.DocumentProperties, getter, setter, null, true, WorksheetPermissions.None, false, null, null);
        }

        /// <summary>
        /// The slot for each entry must be the index its property setter passes. For example,
        /// Manager sits in slot 5 and the Manager setter uses _ChangeInfos[5]. Moving an entry
        /// would pair a setter's field with another property's name, getter and setter.
        /// </summary>
        private static ChangeInfo[] CreateChangeInfos() {
            ChangeInfo[] infoArray = new ChangeInfo[9];
            ChangeInfo.PopulateArray(infoArray, 0, CreateChangeInfo<string>("Author", d => d.Author, ((d, v) => d.Author = v)));
            ChangeInfo.PopulateArray(infoArray, 1, CreateChangeInfo<string>("Category", d => d.Category, ((d, v) => d.Category = v)));
            ChangeInfo.PopulateArray(infoArray, 2, CreateChangeInfo<string>("Comments", d => d.Comments, ((d, v) => d.Comments = v)));
            ChangeInfo.PopulateArray(infoArray, 3, CreateChangeInfo<string>("Company", d => d.Company, ((d, v) => d.Company = v)));
            ChangeInfo.PopulateArray(infoArray, 4, CreateChangeInfo<string>("Keywords", d => d.Keywords, ((d, v) => d.Keywords = v)));
            ChangeInfo.PopulateArray(infoArray, 5, CreateChangeInfo<string>("Manager", d => d.Manager, ((d, v) => d.Manager = v)));
            ChangeInfo.PopulateArray(infoArray, 6, CreateChangeInfo<string>("Status", d => d.Status, ((d, v) => d.Status = v)));
            ChangeInfo.PopulateArray(infoArray, 7, CreateChangeInfo<string>("Subject", d => d.Subject, ((d, v) => d.Subject = v)));
            ChangeInfo.PopulateArray(infoArray, 8, CreateChangeInfo<string>("Title", d => d.Title, ((d, v) => d.Title = v)));
            return infoArray;
        }

        /// <summary>
        /// Five values come from SummaryInformation (Author, Comments, Keywords, Subject, Title)
        /// and four from DocumentSummaryInformation (Category, Company, Manager, Status). A stored
        /// value that is not a string makes its cast throw.
        /// </summary>
        internal void Load(SummaryInformation summaryInformation, DocumentSummaryInformation documentSummaryInformation) {
            string author = (string) summaryInformation.Properties[SummaryPropertyType.Author];
            string category = (string) documentSummaryInformation.Properties[DocumentSummaryPropertyType.Category];
            string comments = (string) summaryInformation.Properties[SummaryPropertyType.Comments];
            string company = (string) documentSummaryInformation.Properties[DocumentSummaryPropertyType.Company];
            string keywords = (string) summaryInformation.Properties[SummaryPropertyType.Keywords];
            string manager = (string) documentSummaryInformation.Properties[DocumentSummaryPropertyType.Manager];
            string subject = (string) summaryInformation.Properties[SummaryPropertyType.Subject];
            string status = (string) documentSummaryInformation.Properties[DocumentSummaryPropertyType.Status];
            string title = (string) summaryInformation.Properties[SummaryPropertyType.Title];
            // All nine reads and casts finish before any field is written, so a failing cast
            // leaves every previous value unchanged. Writing the fields directly skips the
            // ChangeInfo path that the setters use.
            this._author = author;
            this._category = category;
            this._comments = comments;
            this._company = company;
            this._keywords = keywords;
            this._manager = manager;
            this._subject = subject;
            this._status = status;
            this._title = title;
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void RaisePropertyChanged(string propname) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        /// <summary>
        /// Fresh property sets are built on each call. Author and Manager are trimmed on output, so
        /// "  Ann " is saved as "Ann", while the stored fields keep their spaces. The other seven
        /// values are written unchanged, nulls included.
        /// </summary>
        internal void Save(StructuredStorageManager manager) {
            SummaryInformation information = new SummaryInformation();
            DocumentSummaryInformation information2 = new DocumentSummaryInformation();
            information.Properties[SummaryPropertyType.Author] = (this._author != null) ? this._author.Trim() : null;
            information2.Properties[DocumentSummaryPropertyType.Category] = this._category;
            information.Properties[SummaryPropertyType.Comments] = this._comments;
            information2.Properties[DocumentSummaryPropertyType.Company] = this._company;
            information.Properties[SummaryPropertyType.Keywords] = this._keywords;
            information2.Properties[DocumentSummaryPropertyType.Manager] = (this._manager != null) ? this._manager.Trim() : null;
            information.Properties[SummaryPropertyType.Subject] = this._subject;
            information2.Properties[DocumentSummaryPropertyType.Status] = this._status;
            information.Properties[SummaryPropertyType.Title] = this._title;
            // Each stream name is the control character 0x05 followed by the set name, the
            // standard naming for OLE property-set streams. The document-summary stream is added
            // first. When AddFile returns null, that set is simply not written and the other set
            // is still attempted.
            Stream stream = manager.AddFile("\x0005" + "DocumentSummaryInformation");
            if (stream != null) {
                information2.Save(stream);
            }
            Stream stream2 = manager.AddFile("\x0005" + "SummaryInformation");
            if (stream2 != null) {
                information.Save(stream2);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Like the eight properties after it, this setter passes its own field by reference and
        /// its table index to UpdateField. The getter returns the field as it is, untrimmed.
        /// </summary>
        public string Author {
            get {
                return this._author;
            }
            set {
                _ChangeInfos[0].UpdateField<DocumentProperties, string>(this, ref this._author, value, false);
            }
        }

        public string Category {
            get {
                return this._category;
            }
            set {
                _ChangeInfos[1].UpdateField<DocumentProperties, string>(this, ref this._category, value, false);
            }
        }

        public string Comments {
            get {
                return this._comments;
            }
            set {
                _ChangeInfos[2].UpdateField<DocumentProperties, string>(this, ref this._comments, value, false);
            }
        }

        public string Company {
            get {
                return this._company;
            }
            set {
                _ChangeInfos[3].UpdateField<DocumentProperties, string>(this, ref this._company, value, false);
            }
        }

        public string Keywords {
            get {
                return this._keywords;
            }
            set {
                _ChangeInfos[4].UpdateField<DocumentProperties, string>(this, ref this._keywords, value, false);
            }
        }

        public string Manager {
            get {
                return this._manager;
            }
            set {
                _ChangeInfos[5].UpdateField<DocumentProperties, string>(this, ref this._manager, value, false);
            }
        }

        public string Status {
            get {
                return this._status;
            }
            set {
                _ChangeInfos[6].UpdateField<DocumentProperties, string>(this, ref this._status, value, false);
            }
        }

        public string Subject {
            get {
                return this._subject;
            }
            set {
                _ChangeInfos[7].UpdateField<DocumentProperties, string>(this, ref this._subject, value, false);
            }
        }

        public string Title {
            get {
                return this._title;
            }
            set {
                _ChangeInfos[8].UpdateField<DocumentProperties, string>(this, ref this._title, value, false);
            }
        }

        /// <summary>
        /// Returns null: these properties belong to the workbook as a whole, not to any sheet.
        /// </summary>
        Sheet ISheetProvider.Sheet {
            get {
                return null;
            }
        }

        /// <summary>
        /// The change source is this instance, the same object the table's getters and setters are
        /// called with.
        /// </summary>
        object IChangeInfoContext.Source {
            get {
                return this;
            }
        }

        Workbook IWorkbookProvider.Workbook {
            get {
                return this.workbook;
            }
        }

        /// <summary>
        /// The explicit implementation lets code that holds the object as IRaisePropChangeEvent
        /// raise PropertyChanged through the private helper.
        /// </summary>
        void IRaisePropChangeEvent.RaisePropertyChanged(string property) {
            this.RaisePropertyChanged(property);
        }
    }
}
