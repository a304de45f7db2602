/*
 * Holds a tab stop's optional position and alignment, and reads or writes them as attributes of an
 * element in the a namespace. Read scans the current element's attributes, matches each one by its
 * strict qualified name, and fills only the out values it finds. Write takes the two values as
 * optional parameters and emits only those that have a value. Write opens the element but does not
 * close it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_TextTabStop
	{
		/// <summary>
		/// Nullable, so a missing pos attribute can be told apart from a position of 0.
		/// </summary>
		private System.Nullable<int> posField;
		private System.Nullable<ST_TextTabAlignType> algnField;

		/// <summary>
		/// Gets/sets the pos attribute
		/// </summary>
		public System.Nullable<int> Pos
		{
			get
			{
				return this.posField;
			}
			set
			{
				this.posField = value;
			}
		}
		/// <summary>
		/// Gets/sets the algn attribute
		/// </summary>
		public System.Nullable<ST_TextTabAlignType> Algn
		{
			get
			{
				return this.algnField;
			}
			set
			{
				this.algnField = value;
			}
		}
		// The `pos` attribute is required.
		#region Element Reader

		/// <summary>
		/// read the attributes of this element and store them in the specfied variables.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out System.Nullable<int> pos, out System.Nullable<ST_TextTabAlignType> algn)
		{

			// Both outputs start without a value, so an attribute absent from the element stays
			// unset, and if an attribute repeats, the last one read wins.
			pos = new System.Nullable<int>();
			algn = new System.Nullable<ST_TextTabAlignType>();
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.pos:
						// Parsed with the invariant culture, so a value such as "1.5" or one
						// beyond the int range throws instead of being skipped.
						pos = new System.Nullable<int>(int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture));
						break;

					case DMLAttributes.algn:
						// l is handed to the enum parser as its default value for this attribute.
						algn = new System.Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_TextTabAlignType>(Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<Infragistics.Documents.OfficeOpenXml.Core.ST_TextTabAlignType>(attribute.Value, Infragistics.Documents.OfficeOpenXml.Core.ST_TextTabAlignType.l));
						break;
				}
			}
		}

		#endregion

		#region Element Writer

		/// <summary>
		/// write the element for this group of properties using the specified element name.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<ST_TextTabAlignType> algn = new System.Nullable<ST_TextTabAlignType>(), System.Nullable<int> pos = new System.Nullable<int>())
		{
			// start the element
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLAttributes.a);

			string attrValue = null;
			string attrName = null;
			
			// algn is written before pos, and if neither has a value the element is written with
			// no attributes.
			if (algn.HasValue)
			{
				attrName = DMLAttributes.algn;
				attrValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString(algn.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
			if (pos.HasValue)
			{
				attrName = DMLAttributes.pos;
				// For example, a pos of 914400 is written as "914400", with no group separators
				// under the invariant culture.
				int value = pos.Value;
				attrValue = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}
		}
		#endregion


        /// <summary>
        /// Returns the name of the type
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            if (null != type)
                return type.Name;
            else
                return base.ToString();
        }
	}
}
