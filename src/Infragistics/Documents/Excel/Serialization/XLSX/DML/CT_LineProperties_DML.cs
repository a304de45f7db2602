/*
 * Models a DrawingML line definition. Read fills the width, cap, compound and alignment attributes
 * from the current element. SetProperty takes child values by property id: it stores the head end,
 * tail end and extension list directly and hands any other id to the first of the dash, fill and
 * join groups that claims it. Save writes the start tag and attributes through Write, then the
 * fill, dash and join groups, head and tail ends and extension list in that order, and closes the
 * element itself. The three groups are created on first access, and Save and SetProperty share
 * them through those getters.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// CT_LineProperties - This element specifies the appearance of a lined/stroked object.
    /// <para>Contained within file Part drawings/drawing#.xml</para>
    /// </summary>
    internal class CT_LineProperties_DML : CT_LinePropertiesBase, ISupportSetProperty
    {
        #region Member variables

        #region groupFilll
        /// <summary>
        /// Backing store for Group_Fill. It stays null until the getter first runs, and after that
        /// the getter returns the same instance every time.
        /// </summary>
        private EG_LineFillProperties _fill;
        #endregion // groupFill 

        #region groupDash

        /// <summary>
        /// Backing store for Group_Dash, created lazily by its getter in the same way as the fill
        /// group.
        /// </summary>
        private EG_LineDashProperties _dash;
        #endregion // groupDash

        #region groupJoin

        /// <summary>
        /// Backing store for Group_Join, created lazily by its getter.
        /// </summary>
        private EG_LineJoinProperties _join;
        #endregion // groupJoin
        #endregion // Member variables


        #region Public Properties


        #region Group_Fill
        /// <summary>
        /// [Read/Write] Grouped properties that describe the fill type that is applied to a line.
        /// <para>Element name: Group_Fill</para>
        /// </summary>
        public EG_LineFillProperties Group_Fill
        {
            get
            {
                // Because the group is created here on first read, callers never see null. Any
                // read, including the null checks in Save and SetProperty, allocates an empty
                // group if none exists yet.
                if (_fill == null)
                {
                    _fill = new EG_LineFillProperties();
                }
                return _fill;
            }
        }
        #endregion // Group_Fill

        #region Group_Dash
        /// <summary>
        /// [Read/Write] Grouped properties that describes the line dash for this line.
        /// <para>Element name: Group_Dash</para>
        /// </summary>
        public EG_LineDashProperties Group_Dash
        {
            get
            {
                if (_dash == null)
                {
                    _dash = new EG_LineDashProperties();
                }
                return _dash;
            }
        } 
        #endregion // Group_Dash

        #region Group_Join
        /// <summary>
        /// [Read/Write] Grouped properties that describe the join for a line.
        /// <para>Element name: Group_Join</para>
        /// </summary>
        public EG_LineJoinProperties Group_Join
        {
            get
            {
                if (_join == null)
                {
                    _join = new EG_LineJoinProperties();
                }
                return _join;
            }
        } 
        #endregion // Group_Join

        #region WidthInEMUs
        /// <summary>
        /// Gets or sets width of the line in EMU
        /// </summary>
        public int? WidthInEMUs
        {
            // Read never sets this. Write uses it for the w attribute only when W is null.
            get;
            set;
        }
        #endregion // WidthInEMUs

        #region ExtLst
        /// <summary>
        /// [Read/Write] Extension list with any extensions for the line definition. 
        /// <para>Element name: ExtLst, Zero or One</para>
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst { get; set; } 

        #endregion // ExtLst

        #endregion // Public Properties
        #region Public Methods

        #region Read
        /// <summary>
        /// Reads <see cref="CT_LineProperties_DML"/>
        /// </summary>
        /// <param name="pm">Part</param>
        /// <returns>Value of <see cref="CT_LineProperties_DML"/></returns>
        public static CT_LineProperties_DML Read(XmlPartManagerBase pm)
        {
            // Only attributes are read here. Child elements such as fill, dash or head end are not
            // set by Read; SetProperty is the member that accepts them by id.
            ST_LineWidth? width;
            ST_LineCap? cap;
            ST_CompoundLine? cmpd;
            ST_PenAlignment? algn;

            DrawingMLMain.ReadLnElement(pm, out width, out cap, out cmpd, out algn);

            return new CT_LineProperties_DML
            {
                W = width,
                Cap = cap,
                Cmpd = cmpd,
                Algn = algn,
            };
        }
        #endregion // Read

        #endregion // Public Methods

        #region Internal Methods

        #region Save

        /// <summary>
        /// Writes the start tag with the "a" prefix and its attributes but leaves the element open;
        /// Save then writes the children and the end tag. A null instance writes nothing.
        /// Attributes go out in the order algn, cap, cmpd, w.
        /// </summary>
        private static void Write(XmlPartManagerBase partManager, CT_LineProperties_DML instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager xmlMgr = partManager.XmlWriteManager;

            xmlMgr.WriteStartElement(elementName, "a");

            string attributeName = null;
            string attributeValue = null;

            // These attribute values are converted with their own type's ToString, not through
            // GetEnumAttributeString as the text property writer does.
            if (instance.Algn != null)
            {
                attributeName = "algn";
                attributeValue = ((ST_PenAlignment)instance.Algn).ToString();
                xmlMgr.WriteAttribute(attributeName, attributeValue);
            }
            if (instance.Cap != null)
            {
                attributeName = "cap";
                attributeValue = ((ST_LineCap)instance.Cap).ToString();
                xmlMgr.WriteAttribute(attributeName, attributeValue);
            }
            if (instance.Cmpd != null)
            {
                attributeName = "cmpd";
                attributeValue = ((ST_CompoundLine)instance.Cmpd).ToString();
                xmlMgr.WriteAttribute(attributeName, attributeValue);
            }
            // W takes precedence. If W is set, WidthInEMUs is ignored even when it also has a
            // value, so only one w attribute is written.
            if (instance.W != null)
            {
                attributeName = "w";
                attributeValue = ((ST_LineWidth)instance.W).ToString();
                xmlMgr.WriteAttribute(attributeName, attributeValue);
            }
            else if (instance.WidthInEMUs != null)
            {
                attributeName = "w";
                // For example, WidthInEMUs 12700 with W null is written as w="12700". The
                // invariant culture keeps the digits free of culture-specific formatting.
                attributeValue = ((int)instance.WidthInEMUs).ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlMgr.WriteAttribute(attributeName, attributeValue);
            }
        }

        /// <summary>
        /// The start tag is written through partManager.XmlWriteManager, but the end tag goes
        /// through writer. Callers must pass the same writer for both, or the element is not closed
        /// where it was opened.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            Write(partManager, this, elementName);

            // Write Child Nodes
            if (this.Group_Fill != null)
            {
                // The three groups are given a null element name, unlike the head end, tail end
                // and extension list below, which get a namespace URI plus local name.
                this.Group_Fill.Save(partManager, saveManager, writer, null);
            }


            if (this.Group_Dash != null)
            {
                this.Group_Dash.Save(partManager, saveManager, writer, null);
            }


            if (this.Group_Join != null)
            {
                this.Group_Join.Save(partManager, saveManager, writer, null);
            }



            // Head end, tail end and extension list are written after the three groups, in this
            // fixed order.
            if (this.HeadEnd != null)
            {
                this.HeadEnd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/headEnd");
            }


            if (this.TailEnd != null)
            {
                this.TailEnd.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tailEnd");
            }


            if (this.ExtLst != null)
            {
                this.ExtLst.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/extLst");
            }

            // Closes the element opened by Write, after all children.
            writer.WriteEndElement();
        }

        #endregion // Save

        #region SetProperty
        /// <summary>
        /// Each value is assigned through an as cast, so a value of the wrong runtime type is
        /// stored as null instead of throwing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;

                case ElementPropertyIds.HeadEnd:
                    this.HeadEnd = value as CT_LineEndProperties;
                    break;

                case ElementPropertyIds.TailEnd:
                    this.TailEnd = value as CT_LineEndProperties;
                    break;

                // Ids not handled above go to the first group whose HasProperty accepts them,
                // checked in the order dash, fill, join. An id that no group accepts is dropped
                // without error. Reading each getter here also creates that group if it did not
                // exist yet.
                default:
                    //look in groupDash
                    if (this.Group_Dash != null && this.Group_Dash.HasProperty(propId))
                    {
                        this.Group_Dash.SetProperty(propId, value);
                    }

                    //look in groupFill
                    else if (this.Group_Fill != null && this.Group_Fill.HasProperty(propId))
                    {
                        this.Group_Fill.SetProperty(propId, value);
                    }

                        //look in groupJoin
                    else if (this.Group_Join != null && this.Group_Join.HasProperty(propId))
                    {
                        this.Group_Join.SetProperty(propId, value);
                    }

                    break;
            }

        } // SetProperty
        #endregion // SetProperty



        #endregion // Internal Methods
    }
}
