namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	/// <summary>
	/// String reference: formula F plus the cached values for it in StrCache.
	/// </summary>
	internal class CT_StrRef : ISupportSetProperty
	{
		private string fField;
		private CT_StrData strCacheField;
		private List<CT_Extension> extLstField;


		public CT_StrRef()
		{
		}


		public string F
		{
			get
			{
				return this.fField;
			}
			set
			{
				this.fField = value;
			}
		}


		public CT_StrData StrCache
		{
			get
			{
				return this.strCacheField;
			}
			set
			{
				this.strCacheField = value;
			}
		}


		public List<CT_Extension> ExtLst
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
				// F is stored as given, and a non-string value stores null. Ids not listed are
				// ignored.
				case ElementPropertyIds.F:
					this.F = value as string;
					break;
				case ElementPropertyIds.StrCache:
					this.StrCache = value as CT_StrData;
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
