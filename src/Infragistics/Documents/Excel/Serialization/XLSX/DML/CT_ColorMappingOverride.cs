/*
 * Holds a single untyped item for a color mapping override. Item is declared as object, so any
 * value is accepted, and code that reads it must check its runtime type first.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_ColorMappingOverride.
	/// </summary>
	internal partial class CT_ColorMappingOverride : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{

        #region Private Member Variables

		private object itemField;

        #endregion //Private Member Variables

        #region Properties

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
        #endregion //Properties		
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	}
}
