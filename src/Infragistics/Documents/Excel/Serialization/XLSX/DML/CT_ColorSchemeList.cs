/*
 * Holds extra color scheme and mapping entries, which a reader adds one entry per SetProperty
 * call.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_ColorSchemeList.
	/// </summary>
	internal class CT_ColorSchemeList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Private Member Variables

		private List<CT_ColorSchemeAndMapping> extraClrSchemeField;

        #endregion //Private Member Variables

        #region Properties

		/// <summary>
		/// Null until assigned; the class never creates the list itself.
		/// </summary>
		public List<CT_ColorSchemeAndMapping> ExtraClrScheme
		{
			get
			{
				return this.extraClrSchemeField;
			}
			set
			{
				this.extraClrSchemeField = value;
			}
		}
        #endregion //Properties		

		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtraClrScheme:
					#region ExtraClrScheme

					// This appends rather than replaces, so the list must be assigned before the
					// first call. A value of the wrong type is appended as a null entry, and
					// passing the same object twice adds it twice.
					this.ExtraClrScheme.Add(value as CT_ColorSchemeAndMapping);
					break;
					#endregion ExtraClrScheme
			}
		}

		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	}
}
