using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The CT_TableRow complex type specifies the table rows that make up
	///            a table.
	/// </summary>
	internal class CT_TableRow : ISupportSetProperty
	{
		
		
		#region Private Members
		
		private System.Collections.Generic.List<CT_TableCell> tcField;
		private CT_OfficeArtExtensionList extLstField;
		private long hField;
		#endregion
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableRow"/> class.
		/// </summary>
		public CT_TableRow()
		{
		}
		#endregion // Constructors
		#region Properties
		
		/// <summary>
		/// Gets or sets the Tc.
		/// </summary>
		/// <value>The Tc.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "Tc" with type "CT_TableCell"</para>
		/// </remarks>
		public System.Collections.Generic.List<CT_TableCell> Tc
		{
			get
			{
				return this.tcField;
			}
			set
			{
				this.tcField = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ExtLst.
		/// </summary>
		/// <value>The ExtLst.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD element "ExtLst" with type "CT_OfficeArtExtensionList"</para>
		/// </remarks>
		public CT_OfficeArtExtensionList ExtLst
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
		
		/// <summary>
		/// Gets or sets the H.
		/// </summary>
		/// <value>The H.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "h"</para>
		/// </remarks>
		public long H
		{
			get
			{
				return this.hField;
			}
			set
			{
				this.hField = value;
			}
		}
		#endregion // Properties
		#region Methods
		#region Static
		internal static void Read(XmlPartManagerBase partManager, out long h)
		{
			// Missing "h" reads as zero; a value that is not a whole number throws from
			// long.Parse.
			h = 0;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "h":
						h = long.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, string elementName, long h)
		{
			// The element is opened but not closed here, so the caller can write the cell children
			// before ending it.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			attrName = "h";
			// The height is always written, so a row read without "h" is written back with h="0".
			attrValue = h.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName,
				attrValue);
		}
		#endregion
		#region ISupportSetProperty Members
		/// <summary>
		/// Cells arrive one per child element and are appended in document order, which keeps them
		/// in column order for the row.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Tc:
					// Tc has no initializer in this class, so it must be assigned a list before
					// loading reaches a cell child, or Add throws on null.
					this.Tc.Add(value as CT_TableCell);
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_OfficeArtExtensionList;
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
