/*
 * Stores a linked video file reference for DrawingML. The static Read extracts the
 * relationships-namespace link attribute from the current element, and the static Write opens an
 * element and writes that attribute. SetProperty receives the extension-list child while parsing.
 * Read and Write work on plain strings, so the caller copies values between them and the Link
 * property.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_VideoFile</summary>
	internal class CT_VideoFile : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        ///<summary> ctor. </summary>
		public CT_VideoFile()
		{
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

		private string linkField;

        /// <summary>
        /// the Link property 
        /// </summary>
        public string Link 
		{
			get { return this.linkField; }
			set { this.linkField = value; }
		}
		
		
		/// <summary>
		/// link stays null if no attribute matches. Unrelated attributes are skipped, and a
		/// repeated match overwrites the earlier value.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string link)
		{
			link = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				// The compared string is the namespace URI and the local name joined by a colon,
				// so only a link attribute in that namespace is taken.
				if (qualifiedName == "http://schemas.openxmlformats.org/officeDocument/2006/relationships:link")
				{
					link = newAttributeValue.Value;
				}
			}
		}

		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string link)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			 // write element attributes:
            string attrValue = null;
            string localName = null;

            // When link is null, no attribute is written and the element stays bare. Otherwise the
            // same namespace-qualified name that Read matches is used.
            if (link != null)
            {
                localName = "http://schemas.openxmlformats.org/officeDocument/2006/relationships:link";
                attrValue = link;
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }
		}

		#region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Only the ExtLst id is stored; any other id is ignored, and a value of the wrong
                // type becomes null through the as cast.
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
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
