using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// A string of the shared string table with formatting runs (rich text).

	/// <summary>
	/// A string element with formatting runs.
	/// </summary>
	internal class FormattedStringElement : StringElement
	{
		#region Member Variables

		private readonly List<FormattingRunBase> formattingRuns = new List<FormattingRunBase>();

		#endregion // Member Variables

		#region Constructors

		public FormattedStringElement()
			: base( StringElement.EmptyStringUTF8 )
		{
		}

		public FormattedStringElement( string unformattedString )
			: base( unformattedString )
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The formatting runs of the string, in the order of their first characters.
		/// </summary>
		/// <summary>
		/// Creates a formatted element with the text of the element, whose runs are added after.
		/// </summary>
		internal static FormattedStringElement Create( StringElement element )
		{
			return new FormattedStringElement( element.UnformattedString );
		}

		internal List<FormattingRunBase> FormattingRuns
		{
			get { return this.formattingRuns; }
		}

		/// <summary>
		/// Whether any portion of the text has formatting: the string has at least one formatting run.
		/// </summary>
		public override bool HasFormatting
		{
			get { return this.formattingRuns.Count > 0; }
		}

		#endregion // Properties

		#region Methods

		internal override TResult Accept<TArg, TResult>( IStringElementVisitor<TArg, TResult> visitor, TArg argument = default( TArg ) )
		{
			return visitor.VisitFormattedStringElement( this, argument );
		}

		#endregion // Methods
	}
}
