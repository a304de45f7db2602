/*
 * Two marker singletons whose display text comes from the band's filter-errors and
 * filter-non-errors strings. Equality is by type alone, so any instance, including one built apart
 * from Value such as by deserialization, equals the shared one.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Description for class UltraGridErrors.
	/// </summary>
	[Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ErrorsClass
	{
		private static ErrorsClass errors;

		internal ErrorsClass( )
		{
		}

		/// <summary>
		/// Created on first read and then reused.
		/// </summary>
		public static ErrorsClass Value
		{
			get
			{
				if ( errors == null )
					errors = new ErrorsClass( );

				return errors;
			}
		}

		public override string ToString()
		{
			return UltraGridBand.FilterErrors;
		}

		/// <summary>
		/// A constant hash keeps every instance consistent with the type-only Equals.
		/// </summary>
		public override int GetHashCode() { return -1; }

		public override bool Equals(object o) { return o is ErrorsClass; }
	}

	/// <summary>
	/// Description for class UltraGridNonErrors
	/// </summary>
	[Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class NonErrorsClass
	{
		private static NonErrorsClass nonErrors;

		internal NonErrorsClass( )
		{
		}

		public static NonErrorsClass Value
		{
			get
			{
				if ( nonErrors == null )
					nonErrors = new NonErrorsClass( );

				return nonErrors;
			}
		}

		public override string ToString()
		{
			return UltraGridBand.FilterNonErrors;
		}

		/// <summary>
		/// Same constant as ErrorsClass; Equals still tells the two types apart.
		/// </summary>
		public override int GetHashCode() { return -1; }

		public override bool Equals(object o) { return o is NonErrorsClass; }
	}
}
