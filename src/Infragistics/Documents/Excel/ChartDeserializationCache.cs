/*
 * Holds three string-keyed tables of untyped objects and one format scheme object; the constructor
 * creates all three tables, and their setters are private, so callers fill the existing instances
 * rather than replacing them.
 */
namespace Infragistics.Documents.Excel
{
	using System.Collections.Generic;

	using Infragistics.Documents;

	/// <summary>
	/// State object used to deserialize charts.
	/// </summary>
	internal class ChartDeserializationCache
	{
		#region Constructor

		public ChartDeserializationCache()
		{
			_Charts = new Dictionary<string, object>();

			_ChartStyles = new Dictionary<string, object>();

			_ColorStyles = new Dictionary<string, object>();
		}

		#endregion Constructor 

		#region Properties

		public Dictionary<string, object> _Charts { get; private set; }

		public Dictionary<string, object> _ChartStyles { get; private set; }

		/// <summary>
		/// Unlike the tables, this starts null and stays null until a caller assigns it.
		/// </summary>
		public object _FormatScheme { get; set; }

		public Dictionary<string, object> _ColorStyles { get; private set; }

		#endregion Properties 
	}
}
