/*
 * Stores a linked audio file reference for DrawingML. The static Read takes the
 * relationships-namespace link attribute of the current element as a string, and the static Write
 * starts an element and emits that attribute back. During parsing, SetProperty receives the
 * extension-list child. The caller moves values between these methods and the Link and ExtLst
 * properties.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_AudioFile</summary>
	internal class CT_AudioFile : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        ///<summary> ctor. </summary>
		public CT_AudioFile()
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
		/// link stays null when no attribute matches. Other attributes are skipped, and a repeated
		/// match keeps the last value.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string link)
		{
			link = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				// The compared string joins the namespace URI and the local name with a colon, so
				// only a link attribute in that namespace matches.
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

            // A null link leaves the element without attributes. The attribute name passed here is
            // the same namespace-qualified form that Read compares against.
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
                // This is the only handled id; others are dropped, and a value that is not a
                // CT_OfficeArtExtensionList stores null.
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
