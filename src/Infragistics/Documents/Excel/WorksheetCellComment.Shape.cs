namespace Infragistics.Documents.Excel
{
	// The shape side of a cell comment: its text and the double dispatch of the shape visitors.
	public partial class WorksheetCellComment
	{
		#region Member Variables

		// A comment read from a file fills its text as it is read, so a comment starts with an empty one.
		private FormattedString text = new FormattedString( string.Empty );

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets or sets the text of the comment.
		/// </summary>
		public FormattedString Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		#endregion // Properties

		#region Methods

		internal override TResult Accept<TArg, TResult>( IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default( TArg ) )
		{
			return visitor.VisitWorksheetCellComment( this, argument );
		}

		#endregion // Methods
	}
}
