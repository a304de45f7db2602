/*
 * Represents a reference that failed: it keeps the reference text and reason it was made with, has
 * no parent, answers every lookup with itself and yields a #REF! error value carrying the reason.
 */
namespace Infragistics.Win.CalcEngine
{
	using System;

	/// <summary>
	/// A reference that could not be created or resolved. It carries the reference text and the
	/// reason, and its value is a #REF! error.
	/// </summary>
	public class UltraCalcReferenceError : RefBase
	{
		private string reference;
		private string message;

		public UltraCalcReferenceError(string reference) : this(reference, (string)null)
		{
		}

		/// <summary>
		/// A null exception gives a null message, which Message then reports as empty.
		/// </summary>
		public UltraCalcReferenceError(string reference, Exception exception) : this(reference, exception != null ? exception.Message : null)
		{
		}

		public UltraCalcReferenceError(string reference, string message)
		{
			this.reference = reference;
			this.message = message;
		}

		/// <summary>The reason the reference is in error.</summary>
		public string Message
		{
			get { return this.message != null ? this.message : string.Empty; }
		}

		public override RefBase BaseParent
		{
			get { return null; }
		}

		public override string ElementName
		{
			// Falls back to empty text when the reference is null; AbsoluteName,
			// NormalizedAbsoluteName and ToString all return this same text.
			get { return this.reference != null ? this.reference : string.Empty; }
		}

		public override string AbsoluteName
		{
			get { return this.ElementName; }
		}

		public override string NormalizedAbsoluteName
		{
			get { return this.ElementName; }
		}

		public override UltraCalcValue Value
		{
			// A new error value is built on each read, so a value passed to the setter never
			// changes what this getter returns.
			get { return new UltraCalcValue(new UltraCalcErrorValue(UltraCalcErrorCode.Reference, this.Message)); }
			set { base.Value = value; }
		}

		/// <summary>
		/// Every lookup overload returns this same error, so chained lookups on it keep ending at
		/// it.
		/// </summary>
		public override IUltraCalcReference FindItem(string name)
		{
			return this;
		}

		public override IUltraCalcReference FindAll(string name)
		{
			return this;
		}

		public override IUltraCalcReference FindSummaryItem(string name)
		{
			return this;
		}

		public override IUltraCalcReference FindItem(string name, string index)
		{
			return this;
		}

		public override IUltraCalcReference FindItem(string name, int index, bool isRelative)
		{
			return this;
		}

		public override string ToString()
		{
			return this.ElementName;
		}
	}
}
