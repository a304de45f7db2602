/*
 * Holds the page-setup values of one sheet: margins, header and footer text, paper size,
 * orientation, resolutions, copy count, page numbering and how errors and notes print, checking
 * limits on numeric and enum values as they are set. Each setter either writes its field directly,
 * when the instance belongs to a custom view, or hands the change to a static table of ChangeInfo
 * entries indexed by the private ID constants, each pairing a property name with getter and setter
 * delegates. The sheet given to the constructor serves as the workbook and sheet source for the
 * provider interfaces and as the change context source. Reset and InitializeFrom write fields
 * directly, skipping both the checks and the table.
 */
using Ig = Infragistics.Documents.Excel;
namespace Infragistics.Documents.Excel
{
    public abstract class PrintOptionsBase : IChangeInfoContext, IWorkbookProvider, ISheetProvider, System.ComponentModel.INotifyPropertyChanged, IRaisePropChangeEvent
    {
        /// <summary>
        /// Indexes into _ChangeInfos, one per property that goes through UpdateField. NextID is the
        /// array length, so a new tracked property needs its own unused index below NextID, and
        /// NextID must rise to stay one past the highest index.
        /// </summary>
        private const
int BottomMarginID=                 0,
DraftQualityID=                     1,
FooterID=                           2,
FooterMarginID=                     3,
HeaderID=                           4,
HeaderMarginID=                     5,
LeftMarginID=                       6,
NumberOfCopiesID=                   7,
OrientationID=                      8,
PageNumberingID=                    9,
PaperSizeID=                        10,
PrintErrorsID=                      11,
PrintInBlackAndWhiteID=             12,
PrintNotesID=                       13,
ResolutionID=                       14,
RightMarginID=                      15,
StartPageNumberID=                  16,
TopMarginID=                        17,
VerticalResolutionID=               18,
NextID=                             19;

        #region Internal Methods

        /// <summary>
        /// Can be null only if a null sheet was passed to the constructor. NumberOfCopies and the
        /// provider interfaces dereference it.
        /// </summary>
        internal Sheet AssociatedSheet { get { return this.associatedSheet; } }

        /// <summary>
        /// Returns true as soon as any listed value differs from its default. For example,
        /// numberOfCopies of 2, or a non-null PrinterSettings, makes it true. Margins, header and
        /// footer text and the two header and footer flags are not checked here, so changing only
        /// those still yields false. Subclasses may override it to add their own conditions.
        /// </summary>
        internal virtual bool ShouldSerializePageSetupInfo()
        {
            // The literals Letter, 1, 600, 600 and 1 match the default constants declared further
            // down. If a default constant changes, this comparison has to change with it, or a
            // sheet at its new defaults would still report that it needs serializing.
            return !(
                this.paperSize == Ig.PaperSize.Letter &&
                this.startPageNumber == 1 &&
                this.orientation == Ig.Orientation.Default &&
                !this.printInBlackAndWhite &&
                !this.draftQuality &&
                this.printNotes == Ig.PrintNotes.DontPrint &&
                this.pageNumbering == Ig.PageNumbering.Automatic &&
                this.printErrors == Ig.PrintErrors.PrintAsDisplayed &&
                this.resolution == 600 &&
                this.verticalResolution == 600 &&
                this.numberOfCopies == 1 &&
                this.PrinterSettings == null
            );
        }

        /// <summary>
        /// Empty in the base class. An override adds entries to limitErrors for settings that
        /// testFormat cannot hold.
        /// </summary>
        internal virtual void VerifyFormatLimits(Ig.FormatLimitErrors limitErrors, WorkbookFormat testFormat)
        {
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Every call in CreateChangeInfos passes only name, getter and setter. So each entry gets
        /// no setterCore, is neither undoable nor transactional, requires no worksheet permissions,
        /// and is tagged with the PrintOptions change action.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(
            string name,
            System.Func<Ig.PrintOptionsBase, TValue> getter,
            System.Action<Ig.PrintOptionsBase, TValue> setter,
            System.Action<Ig.PrintOptionsBase, TValue> setterCore = null,
            bool isUndoable = false,
            bool isTransactional = false,
            WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            return new ChangeInfo<Ig.PrintOptionsBase, TValue>(name, ExcelChangeAction.PrintOptions, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
        }

        /// <summary>
        /// Runs once, from the static field initializer of _ChangeInfos, and fills one slot per ID.
        /// The setter lambdas call the public properties, so applying a stored value reruns that
        /// property's validation and custom-view check.
        /// </summary>
        private static ChangeInfo[] CreateChangeInfos()
        {

            // Sized by NextID (19), one slot for each of indexes 0 to 18.
            ChangeInfo[] changeInfos = new ChangeInfo[NextID];

            // The ID and the property name in each line must agree. A mismatch would make the
            // setter for one property fetch the descriptor of another.
            ChangeInfo.PopulateArray(changeInfos, BottomMarginID, CreateChangeInfo("BottomMargin", (d) => d.BottomMargin, (d, v) => d.BottomMargin = v));
            ChangeInfo.PopulateArray(changeInfos, DraftQualityID, CreateChangeInfo("DraftQuality", (d) => d.DraftQuality, (d, v) => d.DraftQuality = v));
            ChangeInfo.PopulateArray(changeInfos, FooterID, CreateChangeInfo("Footer", (d) => d.Footer, (d, v) => d.Footer = v));
            ChangeInfo.PopulateArray(changeInfos, FooterMarginID, CreateChangeInfo("FooterMargin", (d) => d.FooterMargin, (d, v) => d.FooterMargin = v));
            ChangeInfo.PopulateArray(changeInfos, HeaderID, CreateChangeInfo("Header", (d) => d.Header, (d, v) => d.Header = v));
            ChangeInfo.PopulateArray(changeInfos, HeaderMarginID, CreateChangeInfo("HeaderMargin", (d) => d.HeaderMargin, (d, v) => d.HeaderMargin = v));
            ChangeInfo.PopulateArray(changeInfos, LeftMarginID, CreateChangeInfo("LeftMargin", (d) => d.LeftMargin, (d, v) => d.LeftMargin = v));
            ChangeInfo.PopulateArray(changeInfos, NumberOfCopiesID, CreateChangeInfo("NumberOfCopies", (d) => d.NumberOfCopies, (d, v) => d.NumberOfCopies = v));
            ChangeInfo.PopulateArray(changeInfos, OrientationID, CreateChangeInfo("Orientation", (d) => d.Orientation, (d, v) => d.Orientation = v));
            ChangeInfo.PopulateArray(changeInfos, PageNumberingID, CreateChangeInfo("PageNumbering", (d) => d.PageNumbering, (d, v) => d.PageNumbering = v));
            ChangeInfo.PopulateArray(changeInfos, PaperSizeID, CreateChangeInfo("PaperSize", (d) => d.PaperSize, (d, v) => d.PaperSize = v));
            ChangeInfo.PopulateArray(changeInfos, PrintErrorsID, CreateChangeInfo("PrintErrors", (d) => d.PrintErrors, (d, v) => d.PrintErrors = v));
            ChangeInfo.PopulateArray(changeInfos, PrintInBlackAndWhiteID, CreateChangeInfo("PrintInBlackAndWhite", (d) => d.PrintInBlackAndWhite, (d, v) => d.PrintInBlackAndWhite = v));
            ChangeInfo.PopulateArray(changeInfos, PrintNotesID, CreateChangeInfo("PrintNotes", (d) => d.PrintNotes, (d, v) => d.PrintNotes = v));
            ChangeInfo.PopulateArray(changeInfos, ResolutionID, CreateChangeInfo("Resolution", (d) => d.Resolution, (d, v) => d.Resolution = v));
            ChangeInfo.PopulateArray(changeInfos, RightMarginID, CreateChangeInfo("RightMargin", (d) => d.RightMargin, (d, v) => d.RightMargin = v));
            ChangeInfo.PopulateArray(changeInfos, StartPageNumberID, CreateChangeInfo("StartPageNumber", (d) => d.StartPageNumber, (d, v) => d.StartPageNumber = v));
            ChangeInfo.PopulateArray(changeInfos, TopMarginID, CreateChangeInfo("TopMargin", (d) => d.TopMargin, (d, v) => d.TopMargin = v));
            ChangeInfo.PopulateArray(changeInfos, VerticalResolutionID, CreateChangeInfo("VerticalResolution", (d) => d.VerticalResolution, (d, v) => d.VerticalResolution = v));

            return changeInfos;
        }

        /// <summary>
        /// Raises PropertyChanged with the given name. It does nothing when no handler is attached.
        /// Reset calls it directly, and other code reaches it through IRaisePropChangeEvent.
        /// </summary>
        internal void RaisePropertyChanged(string propname)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
        }
        #endregion Private Methods

        #region Initialization


        /// <summary>
        /// Shared by every instance and built before any instance exists, so setters can index it
        /// without any per-object setup.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        /// <summary>
        /// Fixed at construction. When true, every validated setter stores its value straight into
        /// the field instead of calling UpdateField. When false, each change goes through the
        /// matching ChangeInfo entry.
        /// </summary>
        internal readonly bool _isOwnedByCustomView;


        /// <summary>
        /// Only the two auto-properties are set here. The other settings get their starting values
        /// from the field initializers below. The sheet is kept as given, with no null check.
        /// </summary>
        internal PrintOptionsBase(Sheet associatedSheet, bool isOwnedByCustomView)
        {
            this.associatedSheet = associatedSheet;
            this.AlignHeadersAndFootersWithMargins = Ig.PrintOptionsBase.defaultAlignHeadersAndFootersWithMargins;
            this.ScaleHeadersAndFootersWithDocument = Ig.PrintOptionsBase.defaultScaleHeadersAndFootersWithDocument;
            this._isOwnedByCustomView = isOwnedByCustomView;
        }
        #endregion Initialization

        #region Data Members

        /// <summary>
        /// Margin defaults, in the same units as the margin properties. Each margin setter accepts
        /// values from 0 to 100 inclusive.
        /// </summary>
        internal const double
            defaultLeftMargin = 0.7,
            defaultTopMargin = 0.75,
            defaultRightMargin = 0.7,
            defaultBottomMargin = 0.75,
            defaultHeaderMargin = 0.3,
            defaultFooterMargin = 0.3;
        internal const PaperSize defaultPaperSize = PaperSize.Letter;
        internal const int defaultStartPageNumber = 1;
        internal const bool defaultPrintInBlackAndWhite = false;
        internal const bool defaultDraftQuality = false;
        internal const PrintNotes defaultPrintNotes = PrintNotes.DontPrint;
        internal const PageNumbering defaultPageNumbering = PageNumbering.Automatic;
        internal const PrintErrors defaultPrintErrors = PrintErrors.PrintAsDisplayed;
        internal const int defaultResolution = 600;
        internal const int defaultVerticalResolution = 600;
        internal const int defaultNumberOfCopies = 1;
        internal const bool defaultAlignHeadersAndFootersWithMargins = true;
        internal const bool defaultScaleHeadersAndFootersWithDocument = true;

        /// <summary>
        /// Set once in the constructor. Used as the change-context source and for IsLoading checks,
        /// and reached through the provider interfaces.
        /// </summary>
        private Sheet associatedSheet;

        /// <summary>
        /// These initializers, and those that follow, give a new instance the same values that
        /// Reset assigns. The exceptions are the three enum fields without initializers, which
        /// start at their types' zero values.
        /// </summary>
        private double
            leftMargin = defaultLeftMargin,
            topMargin = defaultTopMargin,
            rightMargin = defaultRightMargin,
            bottomMargin = defaultBottomMargin,
            headerMargin = defaultHeaderMargin,
            footerMargin = defaultFooterMargin;

        private int
            resolution = defaultResolution,
            verticalResolution = defaultVerticalResolution,
            startPageNumber = defaultStartPageNumber,
            numberOfCopies = defaultNumberOfCopies;

        private string
            footer = string.Empty,
            header = string.Empty;

        private Orientation orientation = Orientation.Default;

        private PaperSize paperSize = defaultPaperSize;

        /// <summary>
        /// No initializer, so until it is set it holds PageNumbering's zero value. Reset and
        /// ShouldSerializePageSetupInfo use defaultPageNumbering instead. The same applies to
        /// printErrors and printNotes below.
        /// </summary>
        private PageNumbering pageNumbering;

        private PrintErrors printErrors;

        private PrintNotes printNotes;

        private bool printInBlackAndWhite, draftQuality;
        #endregion Data Members

        #region Properties

        /// <summary>
        /// Plain auto-property. It is not in the ID table, so setting it never goes through
        /// UpdateField and raises no change notification here.
        /// </summary>
        public bool AlignHeadersAndFootersWithMargins { get; set; }
        public double BottomMargin
        {
            get
            {
                return this.bottomMargin;
            }
            set
            {
                // The equality test comes before validation, so assigning the current value
                // returns at once without a range check.
                if (this.bottomMargin != value)
                {
                    // Both ends are inclusive: 0 and 100 pass, while -0.1 or 100.5 throw. All six
                    // margin setters share this rule and message key.
                    if (value < 0 || 100 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));
					

                    // For a custom-view instance the value is stored directly, with no ChangeInfo
                    // handling for this change.
                    if (this._isOwnedByCustomView)
                    {
                        this.bottomMargin = value;
                    }
                    else
                    {
                        // The field is passed by ref together with the new value, so UpdateField
                        // receives the backing field itself rather than a copy.
                        _ChangeInfos[BottomMarginID].UpdateField(this, ref this.bottomMargin, value);
                    }
                }
            }
        }
        public bool DraftQuality
        {
            get
            {
                return this.draftQuality;
            }
            set
            {
                // The boolean setter has no validation. Only a real change reaches the custom-view
                // branch or UpdateField.
                if (value != this.draftQuality)
                {
                    if (this._isOwnedByCustomView)
                    {
                        this.draftQuality = value;
                    }
                    else
                    {
                        _ChangeInfos[DraftQualityID].UpdateField(this, ref this.draftQuality, value);
                    }
                }
            }
        }
        
        public string Footer
        {
            get
            {
                return this.footer;
            }
            set
            {
                // Any string, null included, is accepted. A null assigned here differs from the
                // initial string.Empty, so it is stored. Header behaves the same way.
                if (value != this.footer)
                {
                    if (this._isOwnedByCustomView)
                    {
                        this.footer = value;
                    }
                    else
                    {
                        _ChangeInfos[FooterID].UpdateField(this, ref this.footer, value);
                    }
                }
            }
        }
        public double FooterMargin
        {
            get
            {
                return this.footerMargin;
            }
            set
            {
                if (this.footerMargin != value)
                {
                    if (value < 0 || 100 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));

                    if (this._isOwnedByCustomView)
                    {
                        this.footerMargin = value;
                    }
                    else
                    {
                        _ChangeInfos[FooterMarginID].UpdateField(this, ref this.footerMargin, value);
                    }
                }
            }
        }
        public string Header
        {
            get
            {
                return this.header;
            }
            set
            {
                if (this.header != value)
                {
                    if (this._isOwnedByCustomView)
                    {
                        this.header = value;
                    }
                    else
                    {
                        _ChangeInfos[HeaderID].UpdateField(this, ref this.header, value);
                    }
                }
            }
        }
        public double HeaderMargin
        {
            get
            {
                return this.headerMargin;
            }
            set
            {
                if (this.headerMargin != value)
                {
                    if (value < 0 || 100 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));


                    if (this._isOwnedByCustomView)
                    {
                        this.headerMargin = value;
                    }
                    else
                    {
                        _ChangeInfos[HeaderMarginID].UpdateField(this, ref this.headerMargin, value);
                    }
                }
            }
        }

        /// <summary>
        /// Not part of the ChangeInfo table. A non-null value alone makes
        /// ShouldSerializePageSetupInfo return true, and InitializeFrom assigns it from the source.
        /// </summary>
        internal Infragistics.Documents.Core.BinaryData PrinterSettings { get; set; }

        public double LeftMargin
        {
            get
            {
                return this.leftMargin;
            }
            set
            {
                if (this.leftMargin != value)
                {
                    if (value < 0 || 100 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));
					

                    if (this._isOwnedByCustomView)
                    {
                        this.leftMargin = value;
                    }
                    else
                    {
                        _ChangeInfos[LeftMarginID].UpdateField(this, ref this.leftMargin, value);
                    }
                }
            }
        }
        public int NumberOfCopies
        {
            get
            {
                return this.numberOfCopies;
            }
            set
            {
				// If the sheet is being loaded, and the value comes in as being out of the possible
				// range, just use the default since Excel does.
				if ( (value < 1 || 65535 < value) && this.associatedSheet.IsLoading == false )
				{
                    // Unlike the other setters, this validates before comparing with the current
                    // value, and it reads associatedSheet.IsLoading on every assignment. An
                    // out-of-range value such as 0 or 70000 throws unless the sheet is loading.
                    throw Utilities.CreateArgumentOutOfRangeException(
                        "value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_NumberOfCopies"));
				}

				// Use the default.
				if ((value < 1 || 65535 < value) && this.associatedSheet.IsLoading == true ) 
					value = 1;

                // After any clamping, only a real change is stored or routed through UpdateField.
                if (this.numberOfCopies != value)
                {
                    if (this._isOwnedByCustomView)
                    {
                        this.numberOfCopies = value;
                    }
                    else
                    {
                        _ChangeInfos[NumberOfCopiesID].UpdateField(this, ref this.numberOfCopies, value);
                    }
                }
            }
        }
        public Orientation Orientation
        {
            get
            {
                return this.orientation;
            }
            set
            {
                if (this.orientation != value)
                {
                    // Enum.IsDefined rejects integers cast to Orientation that name no member. The
                    // exception carries the raw integer value. The same check guards
                    // PageNumbering, PaperSize, PrintErrors and PrintNotes.
                    if (!System.Enum.IsDefined(typeof(Orientation), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(Orientation));

                    if (this._isOwnedByCustomView)
                    {
                        this.orientation = value;
                    }
                    else
                    {
                        _ChangeInfos[OrientationID].UpdateField(this, ref this.orientation, value);
                    }
                }
            }
        }
        /// <summary>
        /// Read-only and not tracked by ChangeInfo. Default maps to Portrait, and any other
        /// orientation is returned unchanged.
        /// </summary>
        public Orientation OrientationResolved
        {
            get
            {
                return this.orientation == Orientation.Default ? Orientation.Portrait : this.orientation;
            }
        }
        public PageNumbering PageNumbering
        {
            get
            {
                return this.pageNumbering;
            }
            set
            {
                if (this.pageNumbering != value)
                {
                    if (!System.Enum.IsDefined(typeof(PageNumbering), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(PageNumbering));

                    if (this._isOwnedByCustomView)
                    {
                        this.pageNumbering = value;
                    }
                    else
                    {
                        _ChangeInfos[PageNumberingID].UpdateField(this, ref this.pageNumbering, value);
                    }
                }
            }
        }
        public PaperSize PaperSize
        {
            get
            {
                return this.paperSize;
            }
            set
            {
                if (this.paperSize != value)
                {
                    // Each PaperSize value must be a declared member. Enum.IsDefined does not
                    // accept an unnamed combination of member values.
                    if (!System.Enum.IsDefined(typeof(PaperSize), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(PaperSize));

                    if (this._isOwnedByCustomView)
                    {
                        this.paperSize = value;
                    }
                    else
                    {
                        _ChangeInfos[PaperSizeID].UpdateField(this, ref this.paperSize, value);
                    }
                }
            }
        }
        public PrintErrors PrintErrors
        {
            get
            {
                return this.printErrors;
            }
            set
            {
                if (this.printErrors != value)
                {
                    if (!System.Enum.IsDefined(typeof(PrintErrors), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(PrintErrors));

                    if (this._isOwnedByCustomView)
                    {
                        this.printErrors = value;
                    }
                    else
                    {
                        _ChangeInfos[PrintErrorsID].UpdateField(this, ref this.printErrors, value);
                    }
                }
            }
        }
        public bool PrintInBlackAndWhite
        {
            get
            {
                return this.printInBlackAndWhite;
            }
            set
            {
                if (this.printInBlackAndWhite != value)
                {
                    if (this._isOwnedByCustomView)
                    {
                        this.printInBlackAndWhite = value;
                    }
                    else
                    {
                        _ChangeInfos[PrintInBlackAndWhiteID].UpdateField(this, ref this.printInBlackAndWhite, value);
                    }
                }
            }
        }
        public PrintNotes PrintNotes
        {
            get
            {
                return this.printNotes;
            }
            set
            {
                if (this.printNotes != value)
                {
                    if (!System.Enum.IsDefined(typeof(PrintNotes), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(PrintNotes));

                    if (this._isOwnedByCustomView)
                    {
                        this.printNotes = value;
                    }
                    else
                    {
                        _ChangeInfos[PrintNotesID].UpdateField(this, ref this.printNotes, value);
                    }
                }
            }
        }

        public int Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                if (this.resolution != value)
                {
                    // Allows 0 to 65535 inclusive, for example 600 or 0, while -1 or 65536 throw.
                    // VerticalResolution applies the same range and message key.
                    if (value < 0 || 65535 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value,
                            Utilities.GetString("LE_ArgumentOutOfRangeException_Resolution"));

                    if (this._isOwnedByCustomView)
                    {
                        this.resolution = value;
                    }
                    else
                    {
                        _ChangeInfos[ResolutionID].UpdateField(this, ref this.resolution, value);
                    }
                }
            }
        }
        public double RightMargin
        {
            get
            {
                return this.rightMargin;
            }
            set
            {
                if (this.rightMargin != value)
                {
                    if (value < 0 || 100 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value,
                            Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));

                    if (this._isOwnedByCustomView)
                    {
                        this.rightMargin = value;
                    }
                    else
                    {
                        _ChangeInfos[RightMarginID].UpdateField(this, ref this.rightMargin, value);
                    }
                }
            }
        }
        /// <summary>
        /// Like AlignHeadersAndFootersWithMargins, it is a plain auto-property, set to its default
        /// by the constructor and by Reset.
        /// </summary>
        public bool ScaleHeadersAndFootersWithDocument { get; set; }
        public int StartPageNumber
        {
            get
            {
                return this.startPageNumber;
            }
            set
            {
                if (this.startPageNumber != value)
                {
                    // The accepted range runs from -32765 to 32767 inclusive, so -32766 or 32768
                    // throw.
                    if (value < -32765 || 32767 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_StartPageNumber"));

					

                    if (this._isOwnedByCustomView)
                    {
                        this.startPageNumber = value;
                    }
                    else
                    {
                        _ChangeInfos[StartPageNumberID].UpdateField(this, ref this.startPageNumber, value);
                    }
                }
            }
        }
        public double TopMargin
        {
            get
            {
                return this.topMargin;
            }
            set
            {
                if (this.topMargin != value)
                {
                    // The same 0 to 100 inclusive check as the other margins, applied only when
                    // the value actually changes.
                    if ( value < 0 || 100 < value )
                        throw Utilities.CreateArgumentOutOfRangeException("value", value,
                            Utilities.GetString("LE_ArgumentOutOfRangeException_Margins"));

                    if (this._isOwnedByCustomView)
                    {
                        this.topMargin = value;
                    }
                    else
                    {
                        _ChangeInfos[TopMarginID].UpdateField(this, ref this.topMargin, value);
                    }
                }
            }
        }
        public int VerticalResolution
        {
            get
            {
                return this.verticalResolution;
            }
            set
            {
                if (this.verticalResolution != value)
                {
                    // Shares the message key of Resolution. Values from 0 to 65535 inclusive are
                    // accepted.
                    if (value < 0 || 65535 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_Resolution"));

                    if (this._isOwnedByCustomView)
                    {
                        this.verticalResolution = value;
                    }
                    else
                    {
                        _ChangeInfos[VerticalResolutionID].UpdateField(this, ref this.verticalResolution, value);
                    }
                }
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the page setup information for the worksheet
        /// </summary>
        public virtual void Reset()
        {
            // Assigns the fields directly, skipping property validation, the custom-view branch
            // and UpdateField. Unlike the field initializers, the three enum fields get their
            // named defaults here. PrinterSettings keeps whatever value it has.
            this.bottomMargin = defaultBottomMargin;
            this.draftQuality = defaultDraftQuality;
            this.footer = string.Empty;
            this.footerMargin = defaultFooterMargin;
            this.header = string.Empty;
            this.headerMargin = defaultHeaderMargin;
            this.leftMargin = defaultLeftMargin;
            this.numberOfCopies = defaultNumberOfCopies;
            this.orientation = Orientation.Default;
            this.pageNumbering = defaultPageNumbering;
            this.paperSize = defaultPaperSize;
            this.printErrors = defaultPrintErrors;
            this.printInBlackAndWhite = defaultPrintInBlackAndWhite;
            this.printNotes = defaultPrintNotes;
            this.resolution = defaultResolution;
            this.rightMargin = defaultRightMargin;
            this.startPageNumber = defaultStartPageNumber;
            this.topMargin = defaultTopMargin;
            this.verticalResolution = defaultVerticalResolution;
            this.AlignHeadersAndFootersWithMargins = defaultAlignHeadersAndFootersWithMargins;
            this.ScaleHeadersAndFootersWithDocument = defaultScaleHeadersAndFootersWithDocument;

            // A single notification, with an empty name, follows all the assignments instead of
            // one notification per property.
            RaisePropertyChanged("");

        }

        /// <summary>
        /// Copies every backing field from another instance directly, so no validation runs,
        /// nothing goes through ChangeInfo and no PropertyChanged is raised. The source must not be
        /// null. Overrides can copy extra subclass state.
        /// </summary>
        internal virtual void InitializeFrom(PrintOptionsBase printOptions)
        {
            this.bottomMargin = printOptions.bottomMargin;
            this.draftQuality = printOptions.draftQuality;
            this.footer = printOptions.footer;
            this.footerMargin = printOptions.footerMargin;
            this.header = printOptions.header;
            this.headerMargin = printOptions.headerMargin;
            this.leftMargin = printOptions.leftMargin;
            this.numberOfCopies = printOptions.numberOfCopies;
            this.orientation = printOptions.orientation;
            this.pageNumbering = printOptions.pageNumbering;
            this.paperSize = printOptions.paperSize;
            this.printErrors = printOptions.printErrors;
            this.printInBlackAndWhite = printOptions.printInBlackAndWhite;
            this.printNotes = printOptions.printNotes;
            this.resolution = printOptions.resolution;
            this.rightMargin = printOptions.rightMargin;
            this.startPageNumber = printOptions.startPageNumber;
            this.topMargin = printOptions.topMargin;
            this.verticalResolution = printOptions.verticalResolution;

            // The two auto-properties and PrinterSettings have no backing fields listed above, so
            // they are copied through their properties.
            this.AlignHeadersAndFootersWithMargins = printOptions.AlignHeadersAndFootersWithMargins;
            this.ScaleHeadersAndFootersWithDocument = printOptions.ScaleHeadersAndFootersWithDocument;
            this.PrinterSettings = printOptions.PrinterSettings;
        }
        #endregion Methods

        #region IWorkbookProvider Members

        /// <summary>
        /// Resolves through the associated sheet on every access. It would fail if the instance had
        /// been built with a null sheet.
        /// </summary>
        Workbook IWorkbookProvider.Workbook { get { return this.associatedSheet.Workbook; } }

        #endregion

        #region ISheetProvider Members

        /// <summary>
        /// Returns the same sheet that AssociatedSheet exposes.
        /// </summary>
        Sheet ISheetProvider.Sheet { get { return this.associatedSheet; } }

        #endregion

        /// <summary>
        /// Raised only by RaisePropertyChanged. The property setters shown here do not call it
        /// directly.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region IChangeInfoContext

        /// <summary>
        /// The change context reports the sheet, not this options object, as the source of a
        /// change.
        /// </summary>
        object IChangeInfoContext.Source { get { return this.associatedSheet; } }

        #endregion // IChangeInfoContext

        /// <summary>
        /// Explicit implementation that forwards to the internal RaisePropertyChanged, so that code
        /// holding only the interface can raise this object's PropertyChanged event.
        /// </summary>
        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChanged(property);
        }
    }
}
