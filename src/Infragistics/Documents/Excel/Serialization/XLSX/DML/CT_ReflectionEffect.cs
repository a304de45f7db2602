/*
 * Holds the attribute values of a reflection effect element and moves them between XML attributes
 * and nullable fields. The out-parameter Read scans the attributes of the reader's current element
 * and parses each recognised name into its typed value. The other Read wraps it and copies those
 * results into a new instance. Write takes each value as an optional argument rather than an
 * instance, opens the element, and emits an attribute only for arguments that have a value.
 * Throughout, null means the attribute was absent on read or is to be left out on write.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    
    #region [[CT_ReflectionEffect]]
    /// <summary>
    /// Every field and property is nullable, so an attribute missing from the XML can be told apart
    /// from one set explicitly to its default value. A new instance has every property null.
    /// </summary>
    internal class CT_ReflectionEffect
    {
        #region [[Default Values]]
        /// <summary>
        /// Read and Write never consult these constants. An absent attribute stays null on read and
        /// a null argument is omitted on write, so any effective value for a null has to be
        /// supplied outside these two methods.
        /// </summary>
        internal const bool DefaultRotWithShape = true;
        internal const int DefaultKy = 0;
        internal const int DefaultKx = 0;
        internal const int DefaultSy = 100000;
        internal const int DefaultSx = 100000;
        internal const int DefaultFadeDir = 5400000;
        internal const int DefaultDir = 0;
        /// <summary>
        /// Dist and BlurRad are the only long values in this class; every other numeric attribute
        /// is an int, which limits the range Read accepts for them.
        /// </summary>
        internal const long DefaultDist = 0;
        internal const int DefaultEndPos = 100000;
        internal const int DefaultEndA = 0;
        internal const int DefaultStPos = 0;
        internal const int DefaultStA = 100000;
        internal const long DefaultBlurRad = 0;
        #endregion [[Default Values]]

        #region [[Private Fields]]
        /// <summary>
        /// These fields are set only through the property setters. Nothing validates their range,
        /// so any int or long the parser accepts is stored as it is.
        /// </summary>
        private Nullable<long> blurRadField;
        private Nullable<int> stAField;
        private Nullable<int> stPosField;
        private Nullable<int> endAField;
        private Nullable<int> endPosField;
        private Nullable<long> distField;
        private Nullable<int> dirField;
        private Nullable<int> fadeDirField;
        private Nullable<int> sxField;
        private Nullable<int> syField;
        private Nullable<int> kxField;
        private Nullable<int> kyField;
        /// <summary>
        /// Algn holds the parsed enum value, or null when the element had no algn attribute.
        /// </summary>
        private Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment> algnField;
        private Nullable<bool> rotWithShapeField;
        #endregion [[Private Fields]]

        #region [[Constructor]]
        /// <summary>
        /// Leaves every field null; the instance-building Read fills them afterwards through the
        /// setters.
        /// </summary>
        public CT_ReflectionEffect()
            :
            base()
        {
        }
        #endregion [[Constructor]]

        #region [[Public Properties]]
        
        /// <summary>
        /// Each property passes straight through to its field, with no validation or conversion.
        /// </summary>
        public Nullable<long> BlurRad
        {
            get
            {
                return this.blurRadField;
            }
            set
            {
                this.blurRadField = value;
            }
        }

        public Nullable<int> StA
        {
            get
            {
                return this.stAField;
            }
            set
            {
                this.stAField = value;
            }
        }

        public Nullable<int> StPos
        {
            get
            {
                return this.stPosField;
            }
            set
            {
                this.stPosField = value;
            }
        }

        public Nullable<int> EndA
        {
            get
            {
                return this.endAField;
            }
            set
            {
                this.endAField = value;
            }
        }

        public Nullable<int> EndPos
        {
            get
            {
                return this.endPosField;
            }
            set
            {
                this.endPosField = value;
            }
        }

        public Nullable<long> Dist
        {
            get
            {
                return this.distField;
            }
            set
            {
                this.distField = value;
            }
        }

        public Nullable<int> Dir
        {
            get
            {
                return this.dirField;
            }
            set
            {
                this.dirField = value;
            }
        }

        public Nullable<int> FadeDir
        {
            get
            {
                return this.fadeDirField;
            }
            set
            {
                this.fadeDirField = value;
            }
        }

        public Nullable<int> Sx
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

        public Nullable<int> Sy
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

        public Nullable<int> Kx
        {
            get
            {
                return this.kxField;
            }
            set
            {
                this.kxField = value;
            }
        }

        public Nullable<int> Ky
        {
            get
            {
                return this.kyField;
            }
            set
            {
                this.kyField = value;
            }
        }

        public Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment> Algn
        {
            get
            {
                return this.algnField;
            }
            set
            {
                this.algnField = value;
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
        #endregion [[Public Properties]]

        #region [[Public Methods]]
        
        /// <summary>
        /// Builds an instance from the current element. All parsing is delegated to the
        /// out-parameter overload, and each result is then copied into a fresh object, so
        /// properties for absent attributes remain null. Only the current element's attributes are
        /// read, so child content is not handled here.
        /// </summary>
        internal static CT_ReflectionEffect Read(XmlPartManagerBase partManager)
        {
            // These null initialisations are overwritten by the out call below, because that
            // overload assigns every parameter before it returns.
            Nullable<long> blurRad;
            blurRad = null;
            Nullable<int> stA;
            stA = null;
            Nullable<int> stPos;
            stPos = null;
            Nullable<int> endA;
            endA = null;
            Nullable<int> endPos;
            endPos = null;
            Nullable<long> dist;
            dist = null;
            Nullable<int> dir;
            dir = null;
            Nullable<int> fadeDir;
            fadeDir = null;
            Nullable<int> sx;
            sx = null;
            Nullable<int> sy;
            sy = null;
            Nullable<int> kx;
            kx = null;
            Nullable<int> ky;
            ky = null;
            Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment> algn;
            algn = null;
            Nullable<bool> rotWithShape;
            rotWithShape = null;
            CT_ReflectionEffect.Read(partManager, out blurRad, out stA, out stPos, out endA, out endPos, out dist, out dir, out fadeDir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);
            CT_ReflectionEffect value;
            // The assignments below run in a different order from the out parameters. That order
            // has no effect, since each setter only stores its value.
            value = new CT_ReflectionEffect();
            value.Algn = algn;
            value.BlurRad = blurRad;
            value.Dir = dir;
            value.EndA = endA;
            value.Dist = dist;
            value.EndPos = endPos;
            value.FadeDir = fadeDir;
            value.Kx = kx;
            value.Ky = ky;
            value.RotWithShape = rotWithShape;
            value.StA = stA;
            value.StPos = stPos;
            value.Sx = sx;
            value.Sy = sy;
            return value;
        }

        /// <summary>
        /// Reads attributes only, taken from XmlReadManager's current element, and does not move
        /// the reader. A parse failure throws out of this method rather than being skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<long> blurRad, out Nullable<int> stA, out Nullable<int> stPos, out Nullable<int> endA, out Nullable<int> endPos, out Nullable<long> dist, out Nullable<int> dir, out Nullable<int> fadeDir, out Nullable<int> sx, out Nullable<int> sy, out Nullable<int> kx, out Nullable<int> ky, out Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment> algn, out Nullable<bool> rotWithShape)
        {
            // Every out parameter is reset to null first. C# requires them to be assigned on all
            // paths, and this also makes an attribute missing from the element come back as null.
            blurRad = null;
            stA = null;
            stPos = null;
            endA = null;
            endPos = null;
            dist = null;
            dir = null;
            fadeDir = null;
            sx = null;
            sy = null;
            kx = null;
            ky = null;
            algn = null;
            rotWithShape = null;
            // Each attribute is matched by the string GetStrictQualifiedName returns for its name.
            // A name matching none of the cases falls out of the switch and is skipped. If the
            // same name came twice, the later value would overwrite the earlier one.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName;
                attributeName = attribute.AttributeName;
                string qualifiedName;
                qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (qualifiedName)
                {
                    case "blurRad":
                        // Numbers are parsed with the invariant culture, so "6350" reads the same
                        // on any machine. Text that is not an integer throws FormatException, and
                        // a value outside the target type's range throws OverflowException. For
                        // example, "3000000000" fails for an int attribute such as stA but fits
                        // the long blurRad.
                        blurRad = new Nullable<long>(long.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "stA":
                        stA = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "stPos":
                        stPos = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "endA":
                        endA = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "endPos":
                        endPos = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "dist":
                        dist = new Nullable<long>(long.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "dir":
                        dir = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "fadeDir":
                        fadeDir = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "sx":
                        sx = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "sy":
                        sy = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "kx":
                        kx = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "ky":
                        ky = new Nullable<int>(int.Parse(attribute.Value, CultureInfo.InvariantCulture));
                        continue;
                    case "algn":
                        // The enum text is converted by ParseAttributeEnumValue, which also
                        // receives ST_RectAlignment.tl; how that second argument is used is
                        // decided inside that method.
                        algn = new Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment>(XmlNamespaceDefinitionBase.ParseAttributeEnumValue<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment>(attribute.Value, Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment.tl));
                        continue;
                    case "rotWithShape":
                        // The on/off text goes through ST_OnOff.ParseBool rather than bool.Parse,
                        // so the accepted spellings are the ones that method recognises.
                        rotWithShape = new Nullable<bool>(Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attribute.Value));
                        continue;
                }
            }
            return;
        }

        /// <summary>
        /// Writes directly from its arguments rather than from an instance, so callers pass the
        /// values they want written. Any argument left at its null default produces no attribute.
        /// The element is opened here and not closed in this method, so ending it is left to the
        /// caller after any child content.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment> algn = null, Nullable<long> blurRad = null, Nullable<int> dir = null, Nullable<long> dist = null, Nullable<int> endA = null, Nullable<int> endPos = null, Nullable<int> fadeDir = null, Nullable<int> kx = null, Nullable<int> ky = null, Nullable<bool> rotWithShape = null, Nullable<int> stA = null, Nullable<int> stPos = null, Nullable<int> sx = null, Nullable<int> sy = null)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			
			// __name and __value are scratch variables reused for each attribute in turn.
			string __value;
			string __name;

            // Attributes are emitted in alphabetical order of name, matching this method's
            // parameter order rather than Read's. For example, Write(pm, name, blurRad: 6350, stA:
            // 35000) writes blurRad="6350" and then stA="35000", and nothing else.
            if ((algn.HasValue == true))
            {

                __name = "algn";
                // GetEnumAttributeString turns the enum back into attribute text, as the
                // write-side counterpart of the ParseAttributeEnumValue call in Read.
                __value = XmlNamespaceDefinitionBase.GetEnumAttributeString<Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment>(algn.Value);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((blurRad.HasValue == true))
            {

                __name = "blurRad";
                // Numbers are formatted with the invariant culture, so the text is read back
                // unchanged by the invariant-culture parse in Read.
                __value = blurRad.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((dir.HasValue == true))
            {

                __name = "dir";
                __value = dir.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((dist.HasValue == true))
            {

                __name = "dist";
                __value = dist.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((endA.HasValue == true))
            {

                __name = "endA";
                __value = endA.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((endPos.HasValue == true))
            {

                __name = "endPos";
                __value = endPos.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((fadeDir.HasValue == true))
            {

                __name = "fadeDir";
                __value = fadeDir.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((kx.HasValue == true))
            {

                __name = "kx";
                __value = kx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((ky.HasValue == true))
            {

                __name = "ky";
                __value = ky.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((rotWithShape.HasValue == true))
            {

                __name = "rotWithShape";
                // Booleans are written through ST_OnOff.ToString, which is paired with
                // ST_OnOff.ParseBool in Read.
                __value = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(rotWithShape.Value);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((stA.HasValue == true))
            {

                __name = "stA";
                __value = stA.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((stPos.HasValue == true))
            {

                __name = "stPos";
                __value = stPos.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((sx.HasValue == true))
            {

                __name = "sx";
                __value = sx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }

            if ((sy.HasValue == true))
            {

                __name = "sy";
                __value = sy.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(__name, __value);
            }
        }
        #endregion [[Public Methods]]

        #region [[ToString]]
        /// <summary>
        /// Returns the runtime type name, for example "CT_ReflectionEffect", or a subclass's name
        /// for a derived instance.
        /// </summary>
        public override string ToString()
        {
            Type objectType;
            objectType = this.GetType();
            if ((objectType != null))
            {
                return objectType.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion [[ToString]]
    }
    #endregion [[CT_ReflectionEffect]]
}
