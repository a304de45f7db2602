/*
 * Holds a DrawingML color scheme: twelve color slots (Dk1, Lt1, Dk2, Lt2, Accent1 to Accent6,
 * Hlink, FolHlink), an extension list and a name. Parsing fills the slots through SetProperty,
 * with one call per child element identified by a property id. The name travels separately through
 * the static Read and Write, which deal only with the name attribute of the current element. Write
 * starts the element and writes that attribute, but it writes none of the color children.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_ColorScheme</summary>
	internal class CT_ColorScheme : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        ///<summary> ctor. </summary>
		public CT_ColorScheme()
		{
		}

        /// <summary>
        /// Each color slot starts null and is filled only by SetProperty or a direct set. No
        /// default color is supplied, so a scheme that lacks a child leaves that slot null.
        /// </summary>
        private CT_Color_DML dk1Field;

        /// <summary>
        /// the Dk1 property 
        /// </summary>
        public CT_Color_DML Dk1 
		{
			get { return this.dk1Field; }
			set { this.dk1Field = value; }
		}

        private CT_Color_DML lt1Field;

        /// <summary>
        /// the Lt1 property 
        /// </summary>
        public CT_Color_DML Lt1 
		{
			get { return this.lt1Field; }
			set { this.lt1Field = value; }
		}

        private CT_Color_DML dk2Field;

        /// <summary>
        /// the Dk2 property 
        /// </summary>
        public CT_Color_DML Dk2 
		{
			get { return this.dk2Field; }
			set { this.dk2Field = value; }
		}

        private CT_Color_DML lt2Field;

        /// <summary>
        /// the Lt2 property 
        /// </summary>
        public CT_Color_DML Lt2 
		{
			get { return this.lt2Field; }
			set { this.lt2Field = value; }
		}

        /// <summary>
        /// The six accent slots map one-to-one to the Accent1 to Accent6 property ids handled in
        /// SetProperty.
        /// </summary>
        private CT_Color_DML accent1Field;

        /// <summary>
        /// the Accent1 property 
        /// </summary>
        public CT_Color_DML Accent1 
		{
			get { return this.accent1Field; }
			set { this.accent1Field = value; }
		}

        private CT_Color_DML accent2Field;

        /// <summary>
        /// the Accent2 property 
        /// </summary>
        public CT_Color_DML Accent2 
		{
			get { return this.accent2Field; }
			set { this.accent2Field = value; }
		}

        private CT_Color_DML accent3Field;

        /// <summary>
        /// the Accent3 property 
        /// </summary>
        public CT_Color_DML Accent3 
		{
			get { return this.accent3Field; }
			set { this.accent3Field = value; }
		}

        private CT_Color_DML accent4Field;

        /// <summary>
        /// the Accent4 property 
        /// </summary>
        public CT_Color_DML Accent4 
		{
			get { return this.accent4Field; }
			set { this.accent4Field = value; }
		}

        private CT_Color_DML accent5Field;

        /// <summary>
        /// the Accent5 property 
        /// </summary>
        public CT_Color_DML Accent5 
		{
			get { return this.accent5Field; }
			set { this.accent5Field = value; }
		}

        private CT_Color_DML accent6Field;

        /// <summary>
        /// the Accent6 property 
        /// </summary>
        public CT_Color_DML Accent6 
		{
			get { return this.accent6Field; }
			set { this.accent6Field = value; }
		}

        private CT_Color_DML hlinkField;

        /// <summary>
        /// the Hlink property 
        /// </summary>
        public CT_Color_DML Hlink 
		{
			get { return this.hlinkField; }
			set { this.hlinkField = value; }
		}

        private CT_Color_DML folHlinkField;

        /// <summary>
        /// the Fol Hlink property 
        /// </summary>
        public CT_Color_DML FolHlink 
		{
			get { return this.folHlinkField; }
			set { this.folHlinkField = value; }
		}

        /// <summary>
        /// Set from the ExtLst property id; this class stores the object without interpreting it.
        /// </summary>
        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// the Ext List property 
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		/// <summary>
		/// Filled from the element's name attribute through Read, not through SetProperty, which
		/// has no case for a name.
		/// </summary>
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
		/// Looks at every attribute on the reader's current element. An element without a name
		/// attribute gives null, other attributes are ignored, and if name occurs more than once
		/// the last value wins.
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
		/// Opens elementName with "a" as its namespace argument, then writes name when it is not
		/// null. A null name yields an element with no attributes. No end element and no color
		/// children are written here.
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
        /// Stores a parsed child by property id: each of the twelve color ids sets its matching
        /// slot, and ExtLst sets the extension list. A repeated id replaces the earlier value
        /// rather than accumulating.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Example: a call with Dk1 and a CT_Color_DML stores that object in Dk1, while the
                // same id with a string stores null in Dk1 because of the as cast.
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Dk1:
                    this.Dk1 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lt1:
                    this.Lt1 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Dk2:
                    this.Dk2 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lt2:
                    this.Lt2 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent1:
                    this.Accent1 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent2:
                    this.Accent2 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent3:
                    this.Accent3 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent4:
                    this.Accent4 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent5:
                    this.Accent5 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Accent6:
                    this.Accent6 = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Hlink:
                    this.Hlink = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FolHlink:
                    this.FolHlink = value as CT_Color_DML;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                // Any other id is ignored without error and leaves every slot unchanged.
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
			// Reports only the runtime type name, for example CT_ColorScheme, or the subclass name
			// for a derived instance.
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

} 
