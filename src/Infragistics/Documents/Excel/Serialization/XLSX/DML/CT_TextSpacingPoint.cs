namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds the integer val of a point spacing element, kept and written exactly as read.
	/// </summary>
	internal class CT_TextSpacingPoint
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

			// A missing val attribute leaves 0.
			val = 0;
			// read the attributes
			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attrName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case DMLAttributes.val:
						// A value that is not an integer throws instead of being skipped.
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

			// The element is left open; the caller is responsible for the end tag.
			string attrValue = null;
			string attrName = null;
			
			attrName = DMLAttributes.val;
			// The value is written without group separators, so 1200 becomes "1200".
			attrValue = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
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
