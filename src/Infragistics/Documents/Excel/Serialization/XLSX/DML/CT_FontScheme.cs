/*
 * Represents a font scheme made of a major and a minor CT_FontCollection, an extension list and a
 * name. The collections and the extension list arrive through SetProperty as children are parsed.
 * The name moves through the static Read and Write, which touch only the current element's name
 * attribute and pass it as a plain string.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_FontScheme</summary>
	internal class CT_FontScheme : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        ///<summary> ctor. </summary>
		public CT_FontScheme()
		{
		}

        /// <summary>
        /// MajorFont and MinorFont are separate slots of the same type; which one is filled depends
        /// only on the property id passed to SetProperty.
        /// </summary>
        private CT_FontCollection majorFontField;

        /// <summary>
        /// the Major Font property 
        /// </summary>
        public CT_FontCollection MajorFont 
		{
			get { return this.majorFontField; }
			set { this.majorFontField = value; }
		}

        private CT_FontCollection minorFontField;

        /// <summary>
        /// the Minor Font property 
        /// </summary>
        public CT_FontCollection MinorFont 
		{
			get { return this.minorFontField; }
			set { this.minorFontField = value; }
		}

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// the Ext List property 
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		private string nameField;

        /// <summary>
        /// the Name property 
        /// </summary>
        public string Name 
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		
		/// <summary>
		/// Yields null when the current element has no name attribute. Other attributes are
		/// skipped, and a repeated name keeps the last value.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager , out string name)
		{
			name = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (qualifiedName == "name")
				{
					name = newAttributeValue.Value;
				}
			}
		}

		/// <summary>
		/// Begins elementName with "a" as its namespace argument and adds name only when it is not
		/// null. The collections, the extension list and an end element are not written here.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string name)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			 // write element attributes:
            string attrValue = null;
            string localName = null;

            if (name != null)
            {
                localName = "name";
                attrValue = name;
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }
		}

		#region ISupportSetProperty Members

        /// <summary>
        /// Each handled id replaces its slot. A value of the wrong type becomes null through as,
        /// and unknown ids are ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.MajorFont:
                    this.MajorFont = value as CT_FontCollection;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.MinorFont:
                    this.MinorFont = value as CT_FontCollection;
                    break;
                default:
                    break;
            }
        }

		#endregion

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

} 
