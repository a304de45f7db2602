using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The CT_TableGrid complex type specifies the grid columns that define the
	///            available layout width of the table.
	/// </summary>
	internal class CT_TableGrid : ISupportSetProperty
	{
		
		
		#region Private Members
		
		private System.Collections.Generic.List<CT_TableCol> gridColField;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableGrid"/> class.
		/// </summary>
		public CT_TableGrid()
		{
		}
		#endregion // Constructors
		#region Properties
		
		/// <summary>
		/// Gets or sets the GridCol.
		/// </summary>
		/// <value>The GridCol.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "gridCol" with type "CT_TableCol"</para>
		/// </remarks>
		public System.Collections.Generic.List<CT_TableCol> GridCol
		{
			get
			{
				return this.gridColField;
			}
			set
			{
				this.gridColField = value;
			}
		}
		#endregion // Properties
		#region Methods
		#region ISupportSetProperty Members
		/// <summary>
		/// Grid columns are appended in document order; the order sets the column positions that
		/// cell grid spans count across.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.GridCol:
					// GridCol is never created here, so a list must be assigned before loading, or
					// adding the first gridCol throws on null.
					this.GridCol.Add(value as CT_TableCol);
					break;
			}
		}
		#endregion // ISupportSetProperty Members
		#region Overrides
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion // Overrides
		#endregion // Methods
	}
}
