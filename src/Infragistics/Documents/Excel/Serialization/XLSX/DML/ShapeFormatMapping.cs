/*
 * Holds data for DrawingML-style elements: theme base styles, extension lists, ratios, 3D points
 * and vectors, sphere coordinates, colors and animation targets. Most classes keep values in plain
 * properties. Several also have a static Read that scans the reader's current element attributes
 * into out parameters, and a static Write that opens an element and writes the matching
 * attributes. Write leaves the element open, so the caller must call WriteEndElement after adding
 * any children. Child objects are routed into their parents through SetProperty, keyed by
 * ElementPropertyIds; container classes forward to a lazily created group object.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Xml;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Groups the color, font and format schemes and an extension list. Each slot is filled through
    /// SetProperty as the child elements are read.
    /// </summary>
    internal class CT_BaseStyles : ISupportSetProperty
    {
        private CT_ColorScheme clrSchemeField;

        private CT_FontScheme fontSchemeField;

        private CT_StyleMatrix fmtSchemeField;

        private CT_OfficeArtExtensionList extLstField;

        public CT_BaseStyles()
        {
        }

        public CT_ColorScheme ClrScheme
        {
            get
            {
                return this.clrSchemeField;
            }
            set
            {
                this.clrSchemeField = value;
            }
        }

        public CT_FontScheme FontScheme
        {
            get
            {
                return this.fontSchemeField;
            }
            set
            {
                this.fontSchemeField = value;
            }
        }

        public CT_StyleMatrix FmtScheme
        {
            get
            {
                return this.fmtSchemeField;
            }
            set
            {
                this.fmtSchemeField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        /// <summary>
        /// Assigns the child object that matches propId. The value is cast with "as", so a value of
        /// the wrong type stores null in that slot instead of throwing. Property ids not listed in
        /// the switch are ignored silently.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ClrScheme:
                    this.ClrScheme = value as CT_ColorScheme;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case ElementPropertyIds.FmtScheme:
                    this.FmtScheme = value as CT_StyleMatrix;
                    break;
                case ElementPropertyIds.FontScheme:
                    this.FontScheme = value as CT_FontScheme;
                    break;
            }
        }

        /// <summary>
        /// Returns the runtime type name, such as "CT_BaseStyles", rather than the default
        /// namespace-qualified name. The same override is repeated on every class in this file.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// One extension entry, identified by its uri attribute. Any is an XmlElement slot; the Save
    /// and Write methods shown here write only the uri, not its content.
    /// </summary>
    internal class CT_OfficeArtExtension
    {
        private XmlElement anyField;

        private string uriField;

        public XmlElement Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        /// <summary>
        /// Resets uri to null first, so an element with no uri attribute yields null. Any attribute
        /// other than "uri" is skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string uri)
        {
            uri = null;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                // Attribute names are compared in their strict qualified form, resolved through
                // the document manager, so only names that resolve exactly to "uri" match.
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "uri":
                        uri = av.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the element and adds uri only when it is non-null, so a null uri produces a bare
        /// start tag. The element is left open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string uri)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            if (uri != null)
            {
                attName = "uri";
                attValue = uri;
                writeManager.WriteAttribute(attName, attValue);
            }
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }

        /// <summary>
        /// Pairs Write with WriteEndElement so the element is always closed. The pairing assumes
        /// writer is the same object as partManager.XmlWriteManager, because Write opens the
        /// element through the part manager and this method closes it through writer.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            Write(partManager, elementName, Uri);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A numerator/denominator pair kept as two longs; no division is done here, so a zero D is
    /// stored as-is.
    /// </summary>
    internal class CT_Ratio
    {
        private long nField;

        private long dField;

        public long N
        {
            get
            {
                return this.nField;
            }
            set
            {
                this.nField = value;
            }
        }

        public long D
        {
            get
            {
                return this.dField;
            }
            set
            {
                this.dField = value;
            }
        }

        /// <summary>
        /// Both outputs start at 0, so a missing attribute reads as 0. Int64.Parse with the
        /// invariant culture throws FormatException on non-numeric text and OverflowException
        /// outside the long range.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out long n, out long d)
        {
            n = 0;
            d = 0;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "n":
                        // Parsing uses the invariant culture so digits are read the same way
                        // whatever the machine's locale is.
                        n = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "d":
                        d = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// The parameters run (d, n), the reverse of Read's (n, d) outputs, so a call must pass the
        /// denominator first. For example, Write(pm, name, 2, 1) writes d="2" n="1".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, long d, long n)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            // Both attributes are always written, with d before n, even when a value is 0.
            attName = "d";
            attValue = d.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "n";
            attValue = n.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// Carries no data; only its type is significant, and ToString reports the type name.
    /// </summary>
    internal class CT_GammaTransform
    {
        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// Carries no data, like CT_GammaTransform; ToString reports the type name.
    /// </summary>
    internal class CT_InverseGammaTransform
    {
        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// Wraps an extension group that is created on first use. Reading fills it through SetProperty,
    /// and Save writes it out.
    /// </summary>
    internal class CT_OfficeArtExtensionList : ISupportSetProperty
    {
        private EG_OfficeArtExtensionList _group;

        /// <summary>
        /// The getter never returns null: the first access allocates an empty group, and later
        /// accesses return that same instance.
        /// </summary>
        public EG_OfficeArtExtensionList Group
        {
            get
            {
                if (_group == null)
                    _group = new EG_OfficeArtExtensionList();

                return _group;
            }
        }

        /// <summary>
        /// Forwards the value only when the group says it handles propId; any other id is dropped
        /// without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }

        /// <summary>
        /// Writes nothing at all when there are no extensions, so an empty list produces no empty
        /// element. Otherwise it opens the list element, writes one child per extension, and closes
        /// the list.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Group.Ext == null || this.Group.Ext.Count == 0)
                return;

            writer.WriteStartElement(elementName, "a");

            // Each child is opened by CT_OfficeArtExtension.Write, which leaves it open, so the
            // WriteEndElement inside the loop is needed to close it before the next one starts.
            // Without it, the children would nest inside one another.
            foreach (CT_OfficeArtExtension ext in this.Group.Ext)
            {
                CT_OfficeArtExtension.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/ext", ext.Uri);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Holds separate horizontal and vertical scale ratios, each a CT_Ratio, set through
    /// SetProperty.
    /// </summary>
    internal class CT_Scale2D : ISupportSetProperty
    {
        private CT_Ratio sxField;

        private CT_Ratio syField;

        public CT_Scale2D()
        {
        }

        public CT_Ratio Sx
        {
            get
            {
                return this.sxField;
            }
            set
            {
                this.sxField = value;
            }
        }

        public CT_Ratio Sy
        {
            get
            {
                return this.syField;
            }
            set
            {
                this.syField = value;
            }
        }

        /// <summary>
        /// Sx and Sy are assigned with "as", so a non-CT_Ratio value clears the slot to null.
        /// Unknown ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Sx:
                    this.Sx = value as CT_Ratio;
                    break;
                case ElementPropertyIds.Sy:
                    this.Sy = value as CT_Ratio;
                    break;
            }
        }

        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// A 3D position as three longs. Read and Write handle the x, y and z attributes.
    /// </summary>
    internal class CT_Point3D
    {
        private long xField;

        private long yField;

        private long zField;

        public long X
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        public long Y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }

        public long Z
        {
            get
            {
                return this.zField;
            }
            set
            {
                this.zField = value;
            }
        }

        /// <summary>
        /// All three outputs start at 0, so each missing attribute reads as 0. Attributes are taken
        /// in whatever order they appear, and if one is repeated, the last occurrence wins.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out long x, out long y, out long z)
        {
            x = 0;
            y = 0;
            z = 0;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "x":
                        // Values outside the long range make Int64.Parse throw OverflowException,
                        // which stops the whole read.
                        x = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "y":
                        y = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "z":
                        z = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Always writes all three attributes, in the order x, y, z, and leaves the element open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, long x, long y, long z)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            attName = "x";
            attValue = x.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "y";
            attValue = y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "z";
            attValue = z.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// A 3D displacement as three longs. It has an extra Read overload that returns a populated
    /// instance.
    /// </summary>
    internal class CT_Vector3D
    {
        private long dxField;

        private long dyField;

        private long dzField;

        public long Dx
        {
            get
            {
                return this.dxField;
            }
            set
            {
                this.dxField = value;
            }
        }

        public long Dy
        {
            get
            {
                return this.dyField;
            }
            set
            {
                this.dyField = value;
            }
        }

        public long Dz
        {
            get
            {
                return this.dzField;
            }
            set
            {
                this.dzField = value;
            }
        }

        /// <summary>
        /// Convenience overload that runs the out-parameter Read and copies the three values into a
        /// new instance. Missing attributes therefore become 0 on the result.
        /// </summary>
        internal static CT_Vector3D Read(XmlPartManagerBase partManager)
        {
            long dx;
            long dy;
            long dz;
            Read(partManager, out dx, out dy, out dz);
            CT_Vector3D result = new CT_Vector3D();
            result.Dx = dx;
            result.Dy = dy;
            result.Dz = dz;
            return result;
        }

        /// <summary>
        /// Same scan as CT_Point3D.Read, matching the names dx, dy and dz; each value defaults to 0
        /// when its attribute is absent.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out long dx, out long dy, out long dz)
        {
            dx = 0;
            dy = 0;
            dz = 0;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "dx":
                        dx = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "dy":
                        dy = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "dz":
                        dz = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes dx, dy and dz unconditionally, so a zero vector still produces dx="0" dy="0"
        /// dz="0".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, long dx, long dy, long dz)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            attName = "dx";
            attValue = dx.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "dy";
            attValue = dy.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "dz";
            attValue = dz.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// Three int angles. Unlike the point and vector classes, these are parsed as Int32.
    /// </summary>
    internal class CT_SphereCoords
    {
        private int latField;

        private int lonField;

        private int revField;

        public int Lat
        {
            get
            {
                return this.latField;
            }
            set
            {
                this.latField = value;
            }
        }

        public int Lon
        {
            get
            {
                return this.lonField;
            }
            set
            {
                this.lonField = value;
            }
        }

        public int Rev
        {
            get
            {
                return this.revField;
            }
            set
            {
                this.revField = value;
            }
        }

        /// <summary>
        /// The outputs default to 0. Because parsing uses Int32.Parse, a value such as "3000000000"
        /// throws OverflowException even though it would fit the long fields used elsewhere in this
        /// file.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int lat, out int lon, out int rev)
        {
            lat = 0;
            lon = 0;
            rev = 0;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "lat":
                        lat = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "lon":
                        lon = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "rev":
                        rev = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes lat, lon and rev in that order, always all three, and leaves the element open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, int lat, int lon, int rev)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            attName = "lat";
            attValue = lat.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "lon";
            attValue = lon.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);

            attName = "rev";
            attValue = rev.ToString(System.Globalization.CultureInfo.InvariantCulture);
            writeManager.WriteAttribute(attName, attValue);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }


    /// <summary>
    /// A color holder whose actual color choice lives in a lazily created group. Save writes the
    /// wrapper element with the group's output inside it.
    /// </summary>
    internal class CT_Color_DML : ISupportSetProperty
    {
        private EG_ColorChoice_DML _group;

        /// <summary>
        /// The getter allocates the group on first access, so callers never see null here.
        /// </summary>
        public EG_ColorChoice_DML Group
        {
            get
            {
                if (_group == null)
                    _group = new EG_ColorChoice_DML();

                return _group;
            }
        }

        /// <summary>
        /// Only property ids that the color group reports as its own are forwarded; anything else
        /// is discarded.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }

        /// <summary>
        /// Opens the wrapper, lets the group write its chosen color as child content (passing a
        /// null element name), then closes the wrapper. The opens and closes stay balanced as long
        /// as the group's Save closes whatever it opens.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            writer.WriteStartElement(elementName, "a");
            if (this.Group != null)
                this.Group.Save(partManager, saveManager, writer, null);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same lazily created color group and SetProperty forwarding as CT_Color_DML, but this class
    /// has no Save.
    /// </summary>
    internal class CT_ColorMRU : ISupportSetProperty
    {
        private EG_ColorChoice_DML _group;

        public EG_ColorChoice_DML Group
        {
            get
            {
                if (_group == null)
                    _group = new EG_ColorChoice_DML();

                return _group;
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (this.Group.HasProperty(propId))
                this.Group.SetProperty(propId, value);
        }

        public override string ToString()
        {
            Type t = GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// An animation target in a diagram, identified by an id string and an optional build step.
    /// </summary>
    internal class CT_AnimationDgmElement
    {
        /// <summary>
        /// The build step that Read passes as the fallback when parsing the bldStep attribute.
        /// </summary>
        internal const ST_DgmBuildStep DefaultBldStep = ST_DgmBuildStep.sp;
        internal const string DefaultId = "{00000000-0000-0000-0000-000000000000}";

        private string idField;

        /// <summary>
        /// Nullable, so "attribute absent" (null) is kept apart from an explicit value, and Write
        /// can skip the attribute.
        /// </summary>
        private System.Nullable<ST_DgmBuildStep> bldStepField;

        public CT_AnimationDgmElement()
        {
        }

        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public System.Nullable<ST_DgmBuildStep> BldStep
        {
            get
            {
                return this.bldStepField;
            }
            set
            {
                this.bldStepField = value;
            }
        }

        /// <summary>
        /// Both outputs start as null, so missing attributes stay null rather than taking their
        /// defaults.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string id, out System.Nullable<ST_DgmBuildStep> bldStep)
        {
            id = null;
            bldStep = null;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "id":
                        id = av.Value;
                        break;
                    case "bldStep":
                        // ParseAttributeEnumValue is given sp as its fallback argument.
                        bldStep = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DgmBuildStep>(av.Value, ST_DgmBuildStep.sp);
                        break;
                }
            }
        }

        /// <summary>
        /// Each attribute is written only when its argument is non-null, so calling with only
        /// elementName writes an empty start tag. bldStep is written before id, and the element is
        /// left open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<ST_DgmBuildStep> bldStep = null, string id = null)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            if (bldStep != null)
            {
                attName = "bldStep";
                attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DgmBuildStep>(bldStep.Value);
                writeManager.WriteAttribute(attName, attValue);
            }

            if (id != null)
            {
                attName = "id";
                attValue = id;
                writeManager.WriteAttribute(attName, attValue);
            }
        }

        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// An animation target in a chart: optional series and category indices plus a build step that
    /// is always present.
    /// </summary>
    internal class CT_AnimationChartElement
    {
        /// <summary>
        /// The -1 index defaults are constants only; Read does not apply them, and a missing index
        /// stays null.
        /// </summary>
        internal const int DefaultCategoryIdx = -1;
        internal const int DefaultSeriesIdx = -1;

        private System.Nullable<int> seriesIdxField;

        private System.Nullable<int> categoryIdxField;

        /// <summary>
        /// Not nullable, unlike the two indices, so a build step always exists and is always
        /// written.
        /// </summary>
        private ST_ChartBuildStep bldStepField;

        public CT_AnimationChartElement()
        {
        }

        public System.Nullable<int> SeriesIdx
        {
            get
            {
                return this.seriesIdxField;
            }
            set
            {
                this.seriesIdxField = value;
            }
        }

        public System.Nullable<int> CategoryIdx
        {
            get
            {
                return this.categoryIdxField;
            }
            set
            {
                this.categoryIdxField = value;
            }
        }

        public ST_ChartBuildStep BldStep
        {
            get
            {
                return this.bldStepField;
            }
            set
            {
                this.bldStepField = value;
            }
        }

        /// <summary>
        /// The indices start at null and the build step starts at category, so an element with no
        /// attributes reads as (null, null, category). Int32.Parse throws on non-numeric or
        /// out-of-range index text.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int? seriesIdx, out int? categoryIdx, out ST_ChartBuildStep bldStep)
        {
            seriesIdx = null;
            categoryIdx = null;
            bldStep = ST_ChartBuildStep.category;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "seriesIdx":
                        seriesIdx = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "categoryIdx":
                        categoryIdx = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "bldStep":
                        // category is also the fallback given to the enum parser for the bldStep
                        // text.
                        bldStep = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ChartBuildStep>(av.Value, ST_ChartBuildStep.category);
                        break;
                }
            }
        }

        /// <summary>
        /// The parameters run (categoryIdx, seriesIdx), while Read's outputs run (seriesIdx,
        /// categoryIdx). Values copied straight from one call to the other must be swapped, or a
        /// series index of 2 would be written as categoryIdx="2".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, int? categoryIdx, int? seriesIdx, ST_ChartBuildStep bldStep)
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            // Indices are written only when present, so a null index leaves its attribute out
            // rather than writing -1.
            if (categoryIdx != null)
            {
                attName = "categoryIdx";
                attValue = categoryIdx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                writeManager.WriteAttribute(attName, attValue);
            }

            if (seriesIdx != null)
            {
                attName = "seriesIdx";
                attValue = seriesIdx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                writeManager.WriteAttribute(attName, attValue);
            }

            // bldStep is written every time, even when it equals category, so re-saved elements
            // always carry it explicitly.
            attName = "bldStep";
            attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ChartBuildStep>(bldStep);
            writeManager.WriteAttribute(attName, attValue);
        }

        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    internal partial class CT_AnimationElementChoice : ISupportSetProperty
    {
        /// <summary>
        /// Holds whichever animation target was chosen. It is typed as object, so callers must
        /// check the runtime type, for example CT_AnimationDgmElement or CT_AnimationChartElement.
        /// </summary>
        private object itemField;

        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <summary>
        /// Reports the type name, like the other classes here; the SetProperty required by
        /// ISupportSetProperty is not part of this declaration.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }

    /// <summary>
    /// Build options for diagram animation: a build type object and an optional reverse flag.
    /// </summary>
    internal class CT_AnimationDgmBuildProperties
    {
        /// <summary>
        /// Constant only; Read leaves Rev null when the attribute is missing and does not
        /// substitute false.
        /// </summary>
        internal const bool DefaultRev = false;

        private ST_AnimationDgmBuildType bldField;

        /// <summary>
        /// Nullable so that an absent rev attribute can be told apart from an explicit false and
        /// left out on write.
        /// </summary>
        private bool? revField;

        public CT_AnimationDgmBuildProperties()
        {
        }

        public ST_AnimationDgmBuildType Bld
        {
            get
            {
                return this.bldField;
            }
            set
            {
                this.bldField = value;
            }
        }

        public bool? Rev
        {
            get
            {
                return this.revField;
            }
            set
            {
                this.revField = value;
            }
        }

        /// <summary>
        /// Both outputs start as null, so if neither attribute appears the caller gets (null,
        /// null).
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_AnimationDgmBuildType bld, out bool? rev)
        {
            bld = null;
            rev = null;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = av.AttributeName;
                string attName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attName)
                {
                    case "bld":
                        // The bld text is turned into an object through the type's own Parse
                        // method, not through the generic enum parser used for the other build
                        // steps.
                        bld = ST_AnimationDgmBuildType.Parse(av.Value);
                        break;
                    case "rev":
                        // rev is parsed through the on/off helper rather than bool.Parse, and the
                        // write side uses the same helper to format it.
                        rev = ST_OnOff.ParseBool(av.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Both parameters are optional, and each attribute is written only when its value is
        /// non-null. Calling with just elementName writes a bare start tag; bld comes before rev,
        /// and the element is left open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_AnimationDgmBuildType bld = null, bool? rev = default(bool?))
        {
            XmlWriteManager writeManager = partManager.XmlWriteManager;
            writeManager.WriteStartElement(elementName, "a");
            string attValue = null, attName = null;
            if (bld != null)
            {
                attName = "bld";
                attValue = bld.ToXLSX();
                writeManager.WriteAttribute(attName, attValue);
            }

            // A false value is still written, since only null causes rev to be skipped.
            if (rev != null)
            {
                attName = "rev";
                attValue = ST_OnOff.ToString(rev.Value);
                writeManager.WriteAttribute(attName, attValue);
            }
        }

        public override string ToString()
        {
            Type t = this.GetType();
            return t == null ? base.ToString() : t.Name;
        }
    }
}
