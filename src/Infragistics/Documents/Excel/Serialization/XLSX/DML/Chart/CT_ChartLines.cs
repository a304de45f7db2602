namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Wraps only the shape properties of a set of chart lines.
	/// </summary>
	internal class CT_ChartLines : ISupportSetProperty
	{
		private CT_ShapeProperties_DML spPrField;


		public CT_ChartLines()
		{
		}


		public CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this.spPrField;
			}
			set
			{
				this.spPrField = value;
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// A value that is not CT_ShapeProperties_DML leaves SpPr null through `as`. Other
				// ids are ignored.
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}

}
