namespace Infragistics.Documents.Excel
{
	// What a cell keeps when its value is a FormattedString - a reference to that string, whose text (and formatting)
	// stays in the string itself.

	/// <summary>
	/// The value of a cell that holds a <see cref="FormattedString"/>.
	/// </summary>
	internal sealed class FormattedStringValueReference
	{
		#region Member Variables

		private readonly FormattedString value;

		#endregion // Member Variables

		#region Constructor

		internal FormattedStringValueReference( FormattedString value )
		{
			this.value = value;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the formatted string the cell holds.
		/// </summary>
		public FormattedString Value
		{
			get { return this.value; }
		}

		#endregion // Properties
	}
}
