namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	
	/// <summary>
	/// Defines the TickLabels Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_TickLabels : ISupportSetProperty
	{
		/// <summary>
		/// ExtLst is created in the constructor so SetProperty can add to it without a null check.
		/// </summary>
		public CT_TickLabels()
		{
			this.ExtLst = new List<CT_Extension>();
		}

		public List<CT_Extension> ExtLst
		{
			get;
			private set;
		}

		#region ISupportSetProperty Members

			/// <summary>
			/// Only ExtLst entries are stored; any other property id is ignored. A value that is
			/// not a CT_Extension is added as null.
			/// </summary>
			public void SetProperty(ElementPropertyIds propId, object value)
			{
				switch (propId)
				{
					case ElementPropertyIds.ExtLst:
					{
						this.ExtLst.Add(value as CT_Extension);
						break;
					}

				}
			}

		#endregion

		/// <summary>
		/// Returns the string representation of this type.
		/// </summary>
		/// <returns>The string represenatoion</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}

	}
}
