/*
 * Holds the theme elements and color mapping of a clipboard style sheet, filled one child at a
 * time through SetProperty by id; a field that is never set stays null.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_ClipboardStyleSheet.
	/// </summary>
	internal class CT_ClipboardStyleSheet : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Private Member Variables

		private CT_BaseStyles themeElementsField;		

		private CT_ColorMapping clrMapField;

        #endregion //Private Member Variables

        #region Properties

		public CT_BaseStyles ThemeElements
		{
			get
			{
				return this.themeElementsField;
			}
			set
			{
				this.themeElementsField = value;
			}
		}

		public CT_ColorMapping ClrMap
		{
			get
			{
				return this.clrMapField;
			}
			set
			{
				this.clrMapField = value;
			}
		}
        #endregion //Properties		


		/// <summary>
		/// Only the ClrMap and ThemeElements ids are handled. A value that is not the expected type
		/// is stored as null because of the as-cast.
		/// </summary>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrMap:
					#region ClrMap

					this.ClrMap = value as CT_ColorMapping;
					break;
					#endregion ClrMap
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ThemeElements:
					#region ThemeElements

					this.ThemeElements = value as CT_BaseStyles;
					break;
					#endregion ThemeElements
			}
		}
		
		
		
		
		
		
		/// <summary>
		/// Returns the runtime type name, so a subclass reports its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}
		
		
		
		
		

	}
}
