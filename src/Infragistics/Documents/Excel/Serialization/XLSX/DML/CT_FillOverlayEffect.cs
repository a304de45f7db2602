/*
 * Holds a DrawingML fill-overlay effect: a blend mode plus one fill choice kept in a lazily
 * created EG_FillProperties group, and writes it back as XML. Read takes only the blend attribute
 * from the current element. The fill children arrive through SetProperty, which forwards only the
 * ids the group recognises. Save calls Write to open the element with its blend attribute, lets
 * each non-null fill in the group write itself as a child, and then closes the element, so any
 * other caller of Write must also write the matching end element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Xml.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// The following element shall be used with FillOverlay if it is defined by this object type. This element specifies the fill that shall be overlaid on the existing fill after all fill settings have been applied in the document, such that only the alpha value of the color is applied to the existing fill.
	/// </summary>
    internal class CT_FillOverlayEffect : ISupportSetProperty
	{
		
		/// <summary>
		/// Blend mode. Being a non-nullable enum, it holds the enum's zero value until it is set,
		/// and Write always emits it.
		/// </summary>
		private ST_BlendMode blendField;
		private EG_FillProperties _group;

        #region Methods
        #region Public

        #region Properties
		public ST_BlendMode Blend
		{
			get
			{
				return this.blendField;
			}
			set
			{
				this.blendField = value;
			}
		}

        /// <summary>
        /// Created on first access and then kept, so the getter never returns null. Even reading
        /// it, as SetProperty and Save do, allocates the group.
        /// </summary>
        public EG_FillProperties Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_FillProperties();
                return _group;
            }
        }
        #endregion //Properties

        #region Static
        internal static void Read(XmlPartManagerBase partManager, out ST_BlendMode blend)
        {
            // Starts at over, so an element without a blend attribute reads as over. A blend
            // attribute overwrites it, and all other attributes are ignored.
            blend = ST_BlendMode.over;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                // Attributes are matched by their strict qualified name as resolved through the
                // document manager, so only a name that resolves to plain blend is taken.
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "blend":
                        // over is passed as the default for the enum parse.
                        blend = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(aVal.Value, ST_BlendMode.over);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BlendMode blend)
        {
            // Opens the element with the a prefix but leaves it open, so the caller must write any
            // children and then the end element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            qName = "blend";
            // The blend attribute is written every time, even when the value is over.
            value = XmlNamespaceDefinitionBase.GetEnumAttributeString(blend);
            partManager.XmlWriteManager.WriteAttribute(qName, value);
        }
        #endregion //Static
        #endregion // Public

        #region ISupportSetProperty Members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids that the group does not report through HasProperty are dropped without error.
            if (this.Group.HasProperty(propId) == true)
                this.Group.SetProperty(propId, value);
        }
        #endregion //ISupportSetProperty Members

        #region Object Overrides
        /// <summary>
        /// Returns the name of the class
        /// </summary>
        public override string ToString()
        {
            Type objType = this.GetType();
            if (objType != null)
                return objType.Name;
            else
                return base.ToString();
        }
        #endregion //Object Overrides

        #region ISaveToXLSX Members
        #region Base Class Overrides
        /// <summary>
        /// Writes the overlay element, then each fill child that is set, in the order blip,
        /// gradient, group, none, pattern, solid, and finally closes the element Write opened.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_FillOverlayEffect.Write(partManager, elementName, this.Blend);

            CT_BlipFillProperties_DML blipFill = this.Group.BlipFill;
            if (blipFill != null)
            {
                blipFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blipFill");
            }

            CT_GradientFillProperties gradientFill = this.Group.GradFill;
            if (gradientFill != null)
            {
                gradientFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gradFill");
            }

            CT_GroupFillProperties grpFill = this.Group.GrpFill;
            if (grpFill != null)
            {
                // The group and no-fill choices carry no data here, so each is written as an empty
                // element.
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/grpFill", "a");
                writer.WriteEndElement();
            }

            CT_NoFillProperties noFill = this.Group.NoFill;
            if (noFill != null)
            {
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/noFill", "a");
                writer.WriteEndElement();
            }

            CT_PatternFillProperties pattFill = this.Group.PattFill;
            if (pattFill != null)
            {
                pattFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/pattFill");
            }

            var solidFill = this.Group.SolidFill;
            if (solidFill != null)
            {
                solidFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/solidFill");
            }

            // Closes the element opened by Write above.
            writer.WriteEndElement();
        }
        #endregion //Base Class Overrides
        #endregion //ISaveToXLSX Members


        #endregion // Methods
    }
}
