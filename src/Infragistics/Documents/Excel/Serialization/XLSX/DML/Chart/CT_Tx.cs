namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// Title text. SetProperty fills StrRef or Rich and never touches Item.
	/// </summary>
	internal class CT_Tx : ISupportSetProperty
	{
		private object itemField;

		
		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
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

		public CT_StrRef StrRef { get; set; }

		public CT_TextBody_DML Rich { get; set; }

		/// <summary>
		/// Implemented explicitly, so it is reachable only through ISupportSetProperty.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case OfficeOpenXml.Core.ElementPropertyIds.StrRef:
					this.StrRef = value as CT_StrRef;
					break;
				case OfficeOpenXml.Core.ElementPropertyIds.Rich:
					this.Rich = value as CT_TextBody_DML;
					break;
			}
		} 

	}
}
