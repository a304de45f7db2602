namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the character used as a bullet, kept as a string exactly as it appears in the file.
	/// </summary>
	internal class CT_TextCharBullet
	{
		private string charField;

		/// <summary>
		/// Gets/sets the char attribute
		/// </summary>
		public string Char
		{
			get 
			{
				return this.charField;
			}
			set
			{
				this.charField = value;
			}
		}
		// The `char` attribute is required.
		#region Element Reader

		/// <summary>
		/// read the attributes of this element and store them in the specfied variables.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string @char)
		{

			// Stays null when the char attribute is absent.
			@char = null;
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.@char:
						// The value is stored unchanged, so an empty string stays empty and is not
						// treated as missing.
						@char = attribute.Value;
						break;
				}
			}
		}

		#endregion

		#region Element Writer

		/// <summary>
		/// write the element for this group of properties using the specified element name.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,  string @char)
		{
			// start the element
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLAttributes.a);

			// The element is left open; the caller has to write the end tag.
			string attrValue = null;
			string attrName = null;
			
			// A null char writes the element with no char attribute at all, while an empty string
			// still writes char="".
			if (@char != null)
			{
				attrName = DMLAttributes.@char;
				attrValue = @char;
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
