/*
 * Keeps a shape text's paragraphs in the order they were added. Add makes each paragraph with a
 * link to the owning FormattedText, which walks this same list to work out a paragraph's start
 * index and to join the paragraphs in ToString.
 */
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The paragraphs of a shape's text, in order.
	/// </summary>
	public class FormattedTextParagraphCollection : IEnumerable<FormattedTextParagraph>
	{
		private readonly FormattedText owner;
		private readonly List<FormattedTextParagraph> paragraphs = new List<FormattedTextParagraph>();

		internal FormattedTextParagraphCollection( FormattedText owner )
		{
			this.owner = owner;
		}

		public int Count
		{
			get { return this.paragraphs.Count; }
		}

		public FormattedTextParagraph this[ int index ]
		{
			get { return this.paragraphs[ index ]; }
		}

		/// <summary>
		/// Adds a paragraph with the text at the end.
		/// </summary>
		public FormattedTextParagraph Add( string unformattedString )
		{
			// With the owner set, StartIndex adds up the lengths of the paragraphs before this one
			// plus one separator for each, so a paragraph added after "ab" starts at 3. A null
			// text becomes an empty paragraph.
			FormattedTextParagraph paragraph = new FormattedTextParagraph( this.owner, unformattedString );
			this.paragraphs.Add( paragraph );
			return paragraph;
		}

		public IEnumerator<FormattedTextParagraph> GetEnumerator()
		{
			return this.paragraphs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
