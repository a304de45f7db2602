using System;

namespace Infragistics.Win.UltraWinDataSource
{
	/// <summary>
	/// A bound column that tells whether its data source takes null values (a database null).
	/// </summary>
	public interface IUltraDataColumn
	{
		/// <summary>True when the column takes null values.</summary>
		bool AllowDBNull { get; }
	}
}
