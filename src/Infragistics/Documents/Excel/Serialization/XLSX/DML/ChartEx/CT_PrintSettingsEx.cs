namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using DML_Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
	
	/// <summary>
	/// Defines the PrintSettingsEx Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_PrintSettingsEx : DML_Chart.CT_PrintSettings
	{
		#region Public Properties

		/// <summary>
		/// Gets/Sets the value of the PageSetupEx element.
		/// </summary>
		/// <remarks>
		/// <para>This element specifies the page setup requirements to be used for this chart.</para>
		/// </remarks>
		public CT_PageSetup PageSetupEx
		{
			// Holds the chart-extension page setup alongside the members inherited from the base
			// print settings.
			get;
			set;
		}


		#endregion
	

	}
}
