namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A shape that shows text (the predefined shapes but lines).
	/// </summary>
	// Written from its callers (the worksheet detaching the text of its shapes, the .xlsx drawing part reading and
	// writing the text body of a shape).
	public abstract class WorksheetShapeWithText : WorksheetShape
	{
		private FormattedText text;

		internal WorksheetShapeWithText()
		{
		}

		/// <summary>
		/// The text shown in the shape, or null.
		/// </summary>
		public FormattedText Text
		{
			get { return this.text; }
			set { this.text = value; }
		}
	}
}
