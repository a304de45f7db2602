using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// The CT_TableCol complex type specifies a grid column of a
	///            table.
	/// </summary>
	internal class CT_TableCol : ISupportSetProperty
	{
		
		
		#region Private Members
		
		private CT_OfficeArtExtensionList extLstField;
		private long wField;
		
		#endregion
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TableCol"/> class.
		/// </summary>
		public CT_TableCol()
		{
		}
		#endregion // Constructors
		#region Properties
		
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
		/// Gets or sets the W.
		/// </summary>
		/// <value>The W.</value>
		/// <remarks>
		/// <para>Corresponds to the XSD attribute "w"</para>
		/// </remarks>
		public long W
		{
			get
			{
				return this.wField;
			}
			set
			{
				this.wField = value;
			}
		}
		#endregion // Properties
		#region Methods
		#region Static
		/// <summary>
		/// Attributes are matched by strict qualified name, so names other than "w" are ignored,
		/// and a repeated attribute leaves the last value read.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out long w)
		{
			// Missing "w" leaves the width at zero; a value that is not a whole number makes
			// long.Parse throw rather than fall back.
			w = 0;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrName)
				{
					case "w":
						// Invariant culture keeps parsing independent of the machine's locale,
						// matching how Write formats the value.
						w = long.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, string elementName, long w)
		{
			// Only the start element is written here; the caller writes any child elements and
			// closes the element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			string attrValue = null;
			string attrName = null;
			attrName = "w";
			// The width is always written, even when zero, since a long cannot signal that it is
			// absent.
			attrValue = w.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName,
				attrValue);
		}
		#endregion
		#region ISupportSetProperty Members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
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
