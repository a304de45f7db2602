namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the single integer val attribute of a bullet-size element; the value is kept and
	/// written exactly as read, with no scaling or range check here.
	/// </summary>
	internal class CT_TextBulletSizePoint
	{
		private int valField;

		/// <summary>
		/// Gets/sets the val attribute
		/// </summary>
		public int Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}
		// The `val` attribute is required.
		#region Element Reader

		/// <summary>
		/// read the attributes of this element and store them in the specfied variables.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out int val)
		{

			// A missing val attribute leaves 0, because the loop below only overwrites it when the
			// attribute is present.
			val = 0;
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.val:
						// Parsing uses the invariant culture so the file reads the same on any
						// machine; a non-numeric or out-of-range value throws instead of being
						// skipped.
						val = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion

		#region Element Writer

		/// <summary>
		/// write the element for this group of properties using the specified element name.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,  int val)
		{
			// start the element
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLAttributes.a);

			// Only the start tag is written here; the caller must close the element after writing
			// any content.
			string attrValue = null;
			string attrName = null;
			
			attrName = DMLAttributes.val;
			// The invariant culture keeps the digits free of locale group separators, so 1500 is
			// written as "1500".
			attrValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
		}
		#endregion


        /// <summary>
        /// Returns the name of the type
        /// </summary>
        public override string ToString()
        {
            // GetType never returns null, so in practice this always returns the short class name.
            Type type = this.GetType();
            if (null != type)
                return type.Name;
            else
                return base.ToString();
        }
	}
}
