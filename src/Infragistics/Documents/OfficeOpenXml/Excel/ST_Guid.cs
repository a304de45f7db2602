using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// A custom case-insensitive representation of <see cref="T:System.Guid"></see>
	/// </summary>
	internal struct ST_Guid
	{
		/// <summary>
		/// Stored as a plain Guid; ToString controls the text form.
		/// </summary>
		private readonly Guid _value;

		/// <summary>
		/// Initializes a new instance of ST_Guid with the given <see cref="T:System.Guid"></see>
		/// </summary>
		/// <param name="value"></param>
		public ST_Guid( Guid value )
		{
			_value = value;
		}

		/// <summary>
		/// Parses the guid text into an <see cref="ST_Guid"/> structure
		/// </summary>
		public static ST_Guid Parse( string value )
		{
			// Throws through the Guid constructor when the text is not a valid guid.
			return ( ST_Guid )new Guid( value );
		}

		/// <summary>
		/// Overrides <see cref="M:System.Object.ToString()"/>
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Braced, uppercase form with the invariant culture, so output never depends on the
			// current culture.
			return _value.ToString( "B" ).ToUpper( CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Implements &lt;&lt;Conversion Operators&gt;&gt;
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator ST_Guid( Guid value )
		{
			// Conversions both ways let the struct stand in for a Guid without extra calls.
			return new ST_Guid( value );
		}

		/// <summary>
		/// Implements &lt;&lt;Conversion Operators&gt;&gt;
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator Guid( ST_Guid value )
		{
			return value._value;
		} 
	}
}
