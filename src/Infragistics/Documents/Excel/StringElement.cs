using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Infragistics.Documents.Excel
{
	[DebuggerDisplay("StringElement: {UnformattedString}")]
	internal class StringElement
		: GenericCacheElement, IComparable<StringElement>
	{
		public static readonly byte[] EmptyStringUTF8 = new byte[0];

		uint key;
		byte[] unformattedStringUTF8;

		[ThreadStatic]
		static Dictionary<int, StringElement> _stringElementPool;

		/// <summary>
		/// Creates a new instance of the StringElement class.
		/// </summary>
		/// <param name="unformattedStringUTF8">The string.</param>
		public StringElement(byte[] unformattedStringUTF8)
		{
			this.unformattedStringUTF8 = unformattedStringUTF8;
		}

		/// <summary>
		/// Creates a new instance of the StringElement class.
		/// </summary>
		/// <param name="unformattedString">The string.</param>
		public StringElement(string unformattedString)
			: this(Encoding.UTF8.GetBytes(unformattedString))
		{ }

		public override object Clone(Workbook workbook)
		{
			return CloneAsUnformatted();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare. </param>
		/// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			return HasSameData(obj as GenericCacheElement);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use 
		/// in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// FNV-1a over the UTF-8 bytes, using the 32-bit offset basis and prime, followed by
			// extra shift-and-add mixing. Formatting is not hashed, so a formatted and an
			// unformatted string with the same text get equal hashes but are not equal. An empty
			// string hashes the mixed offset basis.
			int result = unchecked((int)2166136261);
			for (int i = 0; i < unformattedStringUTF8.Length; ++i)
				result = unchecked((result ^ unformattedStringUTF8[i]) * 16777619);
			result += (result << 13);
			result ^= (result >> 7);
			result += (result << 3);
			result ^= (result >> 17);
			result += (result << 5);
			return unchecked(result);
		}

		/// <summary>
		/// Determines whether the object has the same element data as another object.
		/// </summary>
		/// <param name="otherElement">The GenericCacheElement to compare</param>
		/// <returns>True if the GenericCacheElements contain the same element data; Otherwise, false.</returns>
		public override bool HasSameData(GenericCacheElement otherElement)
		{
			if (this == otherElement)
				return true;

			StringElement otherStringElement = otherElement as StringElement;
			if (otherStringElement == null)
				return false;

			// When both elements share one array, the byte loop is skipped.
			if (otherStringElement.unformattedStringUTF8 != this.unformattedStringUTF8)
			{
				if (otherStringElement.unformattedStringUTF8.Length != this.unformattedStringUTF8.Length)
					return false;

				for (int i = 0; i < unformattedStringUTF8.Length; ++i)
					if (otherStringElement.unformattedStringUTF8[i] != this.unformattedStringUTF8[i])
						return false;
			}

			// Equal text is not enough: a rich-text string never equals a plain one.
			if (otherStringElement.HasFormatting != this.HasFormatting)
				return false;

			return true;
		}

		/// <summary>
		/// Returns the UnformattedString.
		/// </summary>
		/// <returns>The unformattedString.</returns>
		public override string ToString()
		{
			return this.UnformattedString;
		}

		#region IComparable<StringElement> Members

		/// <summary>
		/// As defined in IComparable&lt;StringElement&gt;
		/// Compares StringElement to any other StringElement. 
		/// Performs a deep comparison.
		/// </summary>
		/// <param name="other">StringElement to compare with this.</param>
		public int CompareTo(StringElement other)
		{
			// Ordering is by ordinal text first, then plain before rich text, then fewer runs,
			// then earlier run starts. other must not be null.
			int result = String.Compare(UnformattedString,
				other.UnformattedString, StringComparison.Ordinal);
			if (result != 0)
				return result;

			FormattedStringElement otherFormatted = other as FormattedStringElement;
			int otherFormattingRunCount =
				(other.HasFormatting ? otherFormatted.FormattingRuns.Count : 0);

			if (!HasFormatting)
			{
				// neither string has any rich text/font formatting whatsoever
				if (otherFormattingRunCount == 0)
					return 0;

				// if the string being compared to has rich text formatting,
				// that means it has more information, hence this sorts first
				return -1;
			}

			FormattedStringElement thisFormatted = (FormattedStringElement)this;
			result = thisFormatted.FormattingRuns.Count - otherFormattingRunCount;
			if (result != 0)
				return result;

			for (int i = 0; i < thisFormatted.FormattingRuns.Count; i++)
			{
				result = thisFormatted.FormattingRuns[i].FirstFormattedCharInOwner -
					otherFormatted.FormattingRuns[i].FirstFormattedCharInOwner;
				if (result != 0)
					return result;

				result = thisFormatted.FormattingRuns[i].GetHashCode() -
					otherFormatted.FormattingRuns[i].GetHashCode();
				if (result != 0)
					return result;
			}

			return result;
		}

		#endregion

		internal virtual TResult Accept<TArg, TResult>(IStringElementVisitor<TArg, TResult> visitor,
			TArg argument = default(TArg))
		{
			return visitor.VisitStringElement(this, argument);
		}

		internal static StringElement GetOrCreate(string text)
		{
			// The pool is per thread because of ThreadStatic. It holds at most one element per
			// UTF-8 byte length. The element is removed before reuse so it cannot be handed out
			// twice.
			if (_stringElementPool != null)
			{
				int byteLength = System.Text.Encoding.UTF8.GetByteCount(text);
				StringElement stringElement;
				if (_stringElementPool.TryGetValue(byteLength, out stringElement))
				{
					_stringElementPool.Remove(byteLength);
					// The byte counts already match, so the text is written into the pooled
					// element's own buffer with no new allocation.
					System.Text.Encoding.UTF8.GetBytes(text, 0, text.Length, stringElement.unformattedStringUTF8, 0);
					return stringElement;
				}
			}

			return new StringElement(text);
		}

		internal virtual void Free()
		{
			if (_stringElementPool == null)
				_stringElementPool = new Dictionary<int, StringElement>();

			// A later freed element of the same byte length replaces the earlier one in the pool.
			_stringElementPool[unformattedStringUTF8.Length] = this;
		}

		/// <summary>
		/// Get a copy of this StringElement that has no formatting.
		/// </summary>
		/// <returns>The new, unformatted StringElement.</returns>
		public StringElement CloneAsUnformatted()
		{
			return new StringElement((byte[])this.unformattedStringUTF8.Clone());
		}

		/// <summary>
		/// Pseudo virtual handler of UnformattedString property sets.
		/// </summary>
		protected virtual void OnUnformattedStringChanged()
		{
		}

		internal StringElement RemoveCarriageReturns(Workbook workbook)
		{
			string unformattedString = this.UnformattedString;
			int index = unformattedString.IndexOf('\r');
			if (index < 0)
				return this;

			StringElement se = (StringElement)this.Clone(workbook);
			FormattedStringElement fse = se as FormattedStringElement;
			int j = 0;
			// A lone '\r' becomes '\n', which keeps the length and the run positions. A '\r'
			// before '\n' or at the end is dropped. Runs starting after it then shift back by one.
			// For example, "a\r\nb" becomes "a\nb", and a run starting at 3 moves to 2.
			while (index >= 0)
			{
				unformattedString = unformattedString.Remove(index, 1);
				if (index < unformattedString.Length && unformattedString[index] != '\n')
				{
					unformattedString = unformattedString.Insert(index, "\n");
				}
				else if (fse != null && fse.HasFormatting)
				{
					for (int k = j; k < fse.FormattingRuns.Count; k++)
					{
						FormattingRunBase fr = fse.FormattingRuns[k];
						if (fr.FirstFormattedCharInOwner <= index)
							j++;
						else
							fr.FirstFormattedCharInOwner--;
					}
				}
				// The search resumes at index, because the '\n' now at that position cannot match.
				index = unformattedString.IndexOf('\r', index);
			}
			se.UnformattedString = unformattedString;
			return se;
		}

		internal static void SetWorkbook(Workbook workbook, ref GenericCachedCollection<StringElement> sharedStringTable, ref StringElement element)
		{
			SetWorkbook(workbook, null, ref sharedStringTable, ref element);
		}

		internal static void SetWorkbook(Workbook workbook, IFormattedStringOwner owner, ref GenericCachedCollection<StringElement> sharedStringTable, ref StringElement element)
		{
			// Shape text is never placed in the workbook's shared string table. A null workbook
			// also gives null fonts.
			GenericCachedCollection<StringElement> collection =
				(workbook == null || owner is WorksheetShape) ? null : workbook.SharedStringTable;

			GenericCachedCollection<WorkbookFontData> fonts = (workbook == null) ? null : workbook.Fonts;

			if (element.HasFormatting)
			{
				// Run fonts are rooted before the element joins the collection.
				foreach (FormattingRunBase fr in ((FormattedStringElement)element).FormattingRuns)
				{
					if (fr.HasFont)
						fr.GetFontInternal(workbook).OnRooted(fonts);
				}
			}

			SetCollection<StringElement>(collection, ref sharedStringTable, ref element);
		}

		// formatting
		/// <summary>
		/// Whether any portion of the text has associated formatting data. Formatted strings are referred to as rich text.
		/// </summary>
		public virtual bool HasFormatting { get { return false; } }

		/// <summary>
		/// The key assigned to the string element in the SharedStringTable.
		/// </summary>
		public uint Key
		{
			get { return key; }
			set { key = value; }
		}

		/// <summary>
		/// Gets or sets the unformatted string.
		/// </summary>
		/// <value>The unformatted string.</value>
		public string UnformattedString
		{
			get
			{
				return Encoding.UTF8.GetString(this.unformattedStringUTF8);
			}
			set
			{
				int byteCount = System.Text.Encoding.UTF8.GetByteCount(value);
				// The existing buffer is reused when the encoded size is unchanged. Otherwise a
				// new array is allocated.
				if (byteCount == unformattedStringUTF8.Length)
				{
					System.Text.Encoding.UTF8.GetBytes(value, 0, value.Length, unformattedStringUTF8, 0);
				}
				else
				{
					this.unformattedStringUTF8 = Encoding.UTF8.GetBytes(value);
				}

				this.OnUnformattedStringChanged();
			}
		}

		/// <summary>
		/// Gets the length of the unformatted string.
		/// </summary>
		/// <value>The length of the unformatted string.</value>
		public int UnformattedStringLength
		{
			get
			{
				// The length is decoded from the bytes on every call, so it costs time
				// proportional to the byte length.
				return Encoding.UTF8.GetCharCount(this.unformattedStringUTF8);
			}
		}

		public byte[] UnformattedStringUTF8
		{
			get { return this.unformattedStringUTF8; }
		}
	}
}
