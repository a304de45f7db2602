namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Base class for all cell reference token classes.
    /// </summary>
    internal abstract class CellReferenceToken : ReferenceToken
    {
        public CellReferenceToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #region Methods

        public abstract CellReferenceToken CreateEquivalentRefErrorToken();

        /// <summary>
        /// Returns the <see cref="Worksheet"/> that contains the reference described by this token.
        /// </summary>
        /// <param name="context">The context in which this token is being evaluated.</param>
        /// <remarks>
        /// <p class="body">When the reference described by this token is not a 3D reference this method
        /// will return the context's <see cref="FormulaContext.Worksheet"/>. If the reference is a 3D one
        /// this method will return the <see cref="Worksheet"/> referenced if it can be resolved. If it's a
        /// reference to an external workbook it will return <b>null</b> as well as if the reference is a
        /// multi-sheet reference meaning that it's describing a range of worksheets with some starting worksheet
        /// and some ending worksheet.
        /// </p>
        /// </remarks>
        public Worksheet GetWorksheetContainingReference(FormulaContext context)
        {
            // A reference without a sheet part resolves against the sheet being evaluated.
            if (false == this.Is3DReference)
                return context.Worksheet;

            // External or multi-sheet references have no single worksheet in this workbook to
            // return.
            if (this.WorksheetReference.IsExternal ||
                this.WorksheetReference.IsMultiSheet)
                return null;

            // Any other worksheet reference kind that is not local also yields null.
            Serialization.WorksheetReferenceLocal localReference = this.WorksheetReference as Serialization.WorksheetReferenceLocal;

            if (localReference == null)
                return null;

            return localReference.Worksheet;
        }

        #endregion //Methods

        #region Properties

        #region AreRelativeAddressesOffsets

        public abstract bool AreRelativeAddressesOffsets { get; }

        #endregion //AreRelativeAddressesOffsets

        #region IsReferenceError

        /// <summary>
        /// Defaults to false. Only subclasses that override it report a reference error.
        /// </summary>
        public virtual bool IsReferenceError
        { 
            get { return false; }
        }

        #endregion //IsReferenceError

        #endregion //Properties
    }
}
