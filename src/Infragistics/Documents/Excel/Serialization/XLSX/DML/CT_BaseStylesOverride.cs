/*
 * Holds the optional color scheme, font scheme and format scheme that override a base style set,
 * and lets a reader fill them by property id. A parser can call SetProperty once for each child it
 * has built. Each handled id sets one field, and ToString reports the runtime type name.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_BaseStylesOverride.
	/// </summary>
	internal class CT_BaseStylesOverride : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Private Member Variables

		private CT_ColorScheme clrSchemeField;		

		private CT_FontScheme fontSchemeField;		

		private CT_StyleMatrix fmtSchemeField;

        #endregion //Private Member Variables

		#region Properties

		public CT_ColorScheme ClrScheme
		{
			get
			{
				return this.clrSchemeField;
			}
			set
			{
				this.clrSchemeField = value;
			}
		}
		
		public CT_FontScheme FontScheme
		{
			get
			{
				return this.fontSchemeField;
			}
			set
			{
				this.fontSchemeField = value;
			}
		}
		
		public CT_StyleMatrix FmtScheme
		{
			get
			{
				return this.fmtSchemeField;
			}
			set
			{
				this.fmtSchemeField = value;
			}
		}
        #endregion //Properties		


		/// <summary>
		/// Ids other than the three scheme ids are ignored. Each value goes through an as-cast, so
		/// a value of the wrong type becomes null and clears that field instead of throwing.
		/// </summary>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrScheme:
					#region ClrScheme

					this.ClrScheme = value as CT_ColorScheme;
					break;
					#endregion ClrScheme
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FmtScheme:
					#region FmtScheme

					this.FmtScheme = value as CT_StyleMatrix;
					break;
					#endregion FmtScheme
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FontScheme:
					#region FontScheme

					this.FontScheme = value as CT_FontScheme;
					break;
					#endregion FontScheme
			}
		}

		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	}
}
