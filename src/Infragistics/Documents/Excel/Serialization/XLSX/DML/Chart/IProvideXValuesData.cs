namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// The cached values of a category or x-value source (numCache/numLit, strCache/strLit) as the series' x values
	/// take them.
	/// </summary>
	internal interface IProvideXValuesData
	{
		/// <summary>
		/// The index (idx) and value of a point of the cache.
		/// </summary>
		void GetIndexAndValue( object item, out int index, out object value );

		object[] GetValues();
	}
}
