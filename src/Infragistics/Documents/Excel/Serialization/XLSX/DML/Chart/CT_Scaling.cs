namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// Axis scaling: log base, orientation and explicit bounds. Each part is null until it is set.
	/// </summary>
	internal class CT_Scaling : ISupportSetProperty
	{
		private CT_LogBase logBaseField;
		private CT_Orientation orientationField;
		private CT_Double maxField;
		private CT_Double minField;
		private List<CT_Extension> extLstField;

		public CT_Scaling()
		{
		}

		
		
		
		public CT_LogBase LogBase
		{
			get
			{
				return this.logBaseField;
			}
			set
			{
				this.logBaseField = value;
			}
		}

		

		public CT_Orientation Orientation
		{
			get
			{
				return this.orientationField;
			}
			set
			{
				this.orientationField = value;
			}
		}

	
		
		
		public CT_Double Max
		{
			get
			{
				return this.maxField;
			}
			set
			{
				this.maxField = value;
			}
		}

		
		
		
		public CT_Double Min
		{
			get
			{
				return this.minField;
			}
			set
			{
				this.minField = value;
			}
		}


		public System.Collections.Generic.List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.LogBase:
					this.LogBase = value as CT_LogBase;
					break;
				case ElementPropertyIds.Orientation:
					this.Orientation = value as CT_Orientation;
					break;
				// Max and Min share the CT_Double type and are told apart only by the property id.
				// Swapping these cases would swap the bounds.
				case ElementPropertyIds.Max:
					this.Max = value as CT_Double;
					break;
				case ElementPropertyIds.Min:
					this.Min = value as CT_Double;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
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
