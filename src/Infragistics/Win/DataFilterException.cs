using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Thrown by an editor's data filter when it refuses a value in a conversion; the owners pass it on rather than
	/// treat it as a value that failed validation.
	/// </summary>
	public class DataFilterException : Exception
	{
		/// <summary>
		/// Creates the exception with its message.
		/// </summary>
		public DataFilterException( string message ) : base( message )
		{
		}

		/// <summary>
		/// Creates the exception with its message and the exception that caused it.
		/// </summary>
		public DataFilterException( string message, Exception innerException ) : base( message, innerException )
		{
		}
	}
}
