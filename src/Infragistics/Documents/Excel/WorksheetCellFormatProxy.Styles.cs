namespace Infragistics.Documents.Excel
{
	// The style part of an owner's cell format (with the style model, WorkbookStyle.cs: the style the format is based
	// on, changed as the values are (the element leaves the cache, changes and goes back).
	internal abstract partial class WorksheetCellFormatProxy
	{
		/// <summary>
		/// The style the format is based on.
		/// </summary>
		internal WorkbookStyle Style
		{
			get { return this.Element.Style; }
			set
			{
				if ( this.Element.Style == value )
					return;

				GenericCachedCollection<WorksheetCellFormatData> oldCollection = this.BeforeSet( true );
				this.element.Style = value;
				this.AfterSet( oldCollection );
			}
		}
	}
}
