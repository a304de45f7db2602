/*
 * Models a DrawingML gradient fill: gradient stops, an optional linear or path shade kept in a
 * lazily created EG_ShadeProperties group, a tile rectangle, and optional flip and
 * rotate-with-shape attributes. Read copies those two attributes from the current element into
 * nullable outputs and leaves any absent one null. Child elements arrive through SetProperty
 * instead. Save opens the element via Write, emits the children in the order gsLst, lin, path,
 * tileRect, and closes the element. The explicit ISaveToXLSX members let generic save code reach
 * the same Save under the gradFill element name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using System;
    using System.Collections.Generic;

    internal class CT_GradientFillProperties : ISupportSetProperty, ISaveToXLSX
    {

		/// <summary>
		/// When this is null, no gsLst element is written. An empty list still produces an empty
		/// gsLst wrapper.
		/// </summary>
		private List<CT_GradientStop> gsLstField;
		private CT_RelativeRect tileRectField;
		/// <summary>
		/// Nullable, so a missing attribute stays distinct from an explicit value. Write emits only
		/// the values that are set.
		/// </summary>
		private Nullable<ST_TileFlipMode> flipField;
		private Nullable<bool> rotWithShapeField;
		private EG_ShadeProperties _group;

        #region Methods
        #region Public

        #region Properties
		public List<CT_GradientStop> GsLst
		{
			get
			{
				return this.gsLstField;
			}
			set
			{
				this.gsLstField = value;
			}
		}
		
		public CT_RelativeRect TileRect
		{
			get
			{
				return this.tileRectField;
			}
			set
			{
				this.tileRectField = value;
			}
		}
		
		public Nullable<ST_TileFlipMode> Flip
		{
			get
			{
				return this.flipField;
			}
			set
			{
				this.flipField = value;
			}
		}
		
		public Nullable<bool> RotWithShape
		{
			get
			{
				return this.rotWithShapeField;
			}
			set
			{
				this.rotWithShapeField = value;
			}
		}

        /// <summary>
        /// Created on first access and then kept. Reading it, as SetProperty and Save do, allocates
        /// the shade group.
        /// </summary>
        public EG_ShadeProperties Group
        {
            get
            {
                if (this._group == null)
                    this._group = new EG_ShadeProperties();
                return _group;
            }
        }
        #endregion //Properties

        #region Static
        internal static void Read(XmlPartManagerBase partManager, out Nullable<ST_TileFlipMode> flip, out Nullable<bool> rotWithShape)
        {
            // Both start null, so an attribute absent from the element stays unset rather than
            // taking a default.
            flip = null;
            rotWithShape = null;

            XmlReadManager readManager = partManager.XmlReadManager;
            foreach (AttributeValue aVal in readManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qi = aVal.AttributeName;
                switch (qi.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "flip":
                        // none is passed as the default for the enum parse.
                        flip = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(aVal.Value, ST_TileFlipMode.none);
                        break;
                    case "rotWithShape":
                        // Parsed with the ST_OnOff helper, which is paired with ST_OnOff.ToString
                        // in Write.
                        rotWithShape = ST_OnOff.ParseBool(aVal.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// The optional parameters default to null, so a call with only a name opens a bare
        /// element. The element is left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<ST_TileFlipMode> flip = default(Nullable<ST_TileFlipMode>), Nullable<bool> rotWithShape = default(Nullable<bool>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string qName;
            string value;

            // Each attribute is written only when set, with flip before rotWithShape.
            if (flip.HasValue)
            {
                qName = "flip";
                value = XmlNamespaceDefinitionBase.GetEnumAttributeString(flip.Value);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }

            if (rotWithShape.HasValue)
            {
                qName = "rotWithShape";
                value = ST_OnOff.ToString(rotWithShape.Value);
                partManager.XmlWriteManager.WriteAttribute(qName, value);
            }
        }
        #endregion //Static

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

        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            CT_GradientFillProperties.Write(partManager, elementName, this.Flip, this.RotWithShape);

            List<CT_GradientStop> gsLst = this.GsLst;
            if (gsLst != null)
            {
                // All stops go inside one gsLst element in list order, and each stop writes itself
                // through its own Save.
                writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/gsLst", "a");
                foreach (CT_GradientStop gs in gsLst)
                {
                    gs.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gs");
                }
                writer.WriteEndElement();
            }

            CT_LinearShadeProperties lin = this.Group.Lin;
            if (lin != null)
            {
                //The lin element shall be semantically equivalent to the a:lin DrawingML
                CT_LinearShadeProperties.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/lin", lin.Ang, lin.Scaled);
                // CT_LinearShadeProperties.Write leaves its element open, so it is closed here
                // before the path shade is considered.
                writer.WriteEndElement();
            }

            CT_PathShadeProperties path = this.Group.Path;
            if (path != null)
            {
                //The path element shall be semantically equivalent to the a:path DrawingML
                CT_PathShadeProperties.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/path", path.Path);

                // The path element was opened by CT_PathShadeProperties.Write. fillToRect is
                // written inside it when present, and the path element is closed right after.
                if (path.FillToRect != null)
                {
                    DMLUtils.Write_CT_RelativeRect(partManager, path.FillToRect, "http://purl.oclc.org/ooxml/drawingml/main/fillToRect");
                }
                writer.WriteEndElement();
            }

            CT_RelativeRect tileRect = this.TileRect;
            if (tileRect != null)
            {
                //The tileRect element shall be semantically equivalent to the a:tileRect DrawingML elements
                DMLUtils.Write_CT_RelativeRect(partManager, tileRect, "http://purl.oclc.org/ooxml/drawingml/main/tileRect");
            }

            // Closes the element that Write opened under elementName.
            writer.WriteEndElement();
        }

        #region ISupportSetProperty Members
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GsLst:
                    // Because of the as cast, a value that is not a CT_GradientStopList sets GsLst
                    // to null instead of throwing. TileRect below behaves the same way.
                    this.GsLst = value as CT_GradientStopList;
                    break;
                case ElementPropertyIds.TileRect:
                    this.TileRect = value as CT_RelativeRect;
                    break;
                default:
                    // Every other id goes to the shade group, which is created here if it does not
                    // exist yet.
                    Group.SetProperty(propId, value);
                    break;
            }
        }
        #endregion //ISupportSetProperty Members

        #region ISaveToXLSX Members
        string ISaveToXLSX.ElementName { get { return "http://purl.oclc.org/ooxml/drawingml/main/gradFill"; } }

        void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
        {
            // A saveManager that is not a WorkbookSaveManagerExcel2007 is passed on as null.
            this.Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
        }

        #endregion
        #endregion // Public
        #endregion // Methods
    }
}
