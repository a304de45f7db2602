/*
 * Reads and writes the typed values of the document-properties variant types namespace (prefix vt)
 * through a part manager, so that property values, variants and vectors can be loaded and saved.
 * On load, RegisterVariantElementCallbacks ties each element name to a Load method. Each Load
 * method takes the IVariantValueContainer that the context stack returns and stores the parsed
 * value at the element's index. Variant and vector elements instead push a new container for their
 * children. On save, SaveVector, SaveVariant and SaveValue pick the element from the value's
 * runtime type, write it, and close every element they open.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    internal sealed class OfficeDocumentDocPropsVTypes : XmlNamespaceDefinitionBase
    {
        /// <summary>
        /// Namespace URI returned for transitional conformance, and for any conformance value that
        /// is not strict.
        /// </summary>
        private const string NamespaceTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        private const string NamespaceStrict = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes";
        private const string _NamespacePrefix = "vt";

        /// <summary>
        /// Qualified element names, all in the strict namespace form. They serve as keys when load
        /// callbacks are registered and as element names passed to the write manager.
        /// </summary>
        public const string cy = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/cy";
        public const string _decimal = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/decimal";
        public const string i1 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/i1";
        public const string i2 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/i2";
        public const string i4 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/i4";
        public const string i8 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/i8";
        public const string _int = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/int";
        public const string r4 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/r4";
        public const string r8 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/r8";
        public const string ui1 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/ui1";
        public const string ui2 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/ui2";
        public const string ui4 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/ui4";
        public const string ui8 = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/ui8";
        public const string _uint = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/uint";
        public const string lpstr = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/lpstr";
        public const string lpwstr = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/lpwstr";
        public const string variant = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/variant";
        public const string vector = "http://purl.oclc.org/ooxml/officeDocument/docPropsVTypes/vector";

        /// <summary>
        /// Unprefixed attribute names of the vector element, compared against each attribute's
        /// strict qualified name on read.
        /// </summary>
        private const string baseType_Attribute = "baseType";
        private const string size_Attribute = "size";

        /// <summary>
        /// Single shared instance; the private constructor keeps other code from creating more.
        /// </summary>
        public static readonly OfficeDocumentDocPropsVTypes Instance = new OfficeDocumentDocPropsVTypes();

        private OfficeDocumentDocPropsVTypes()
        {
        }

        /// <summary>
        /// Only strict gets the strict URI; transitional and any unlisted value fall back to the
        /// transitional URI.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return NamespaceTransitional;
                case ST_ConformanceClass.strict:
                    return NamespaceStrict;
                default:
                    return NamespaceTransitional;
            }
        }

        public override string NamespacePrefix
        {
            get { return _NamespacePrefix; }
        }

        /// <summary>
        /// Each Read/Write pair below hands its element name, and on write the vt prefix, to the
        /// base-class helper for its CLR type. SaveValue writes the end tag itself after calling a
        /// Write method, so these Write methods are used as if they leave the element open.
        /// </summary>
        public static void ReadCyElement(XmlPartManagerBase partManager, out decimal value)
        {
            ReadXmlDecimalElement(partManager, cy, out value);
        }

        /// <summary>
        /// Currency is carried as a decimal in both directions.
        /// </summary>
        public static void WriteCyElement(XmlPartManagerBase partManager, decimal value)
        {
            WriteXmlDecimalElement(partManager, cy, _NamespacePrefix, value);
        }

        public static void ReadDecimalElement(XmlPartManagerBase partManager, out decimal value)
        {
            ReadXmlDecimalElement(partManager, _decimal, out value);
        }

        public static void WriteDecimalElement(XmlPartManagerBase partManager, decimal value)
        {
            WriteXmlDecimalElement(partManager, _decimal, _NamespacePrefix, value);
        }

        public static void ReadI1Element(XmlPartManagerBase partManager, out sbyte value)
        {
            ReadXmlByteElement(partManager, i1, out value);
        }

        public static void WriteI1Element(XmlPartManagerBase partManager, sbyte value)
        {
            WriteXmlByteElement(partManager, i1, _NamespacePrefix, value);
        }

        public static void ReadI2Element(XmlPartManagerBase partManager, out short value)
        {
            ReadXmlShortElement(partManager, i2, out value);
        }

        public static void WriteI2Element(XmlPartManagerBase partManager, short value)
        {
            WriteXmlShortElement(partManager, i2, _NamespacePrefix, value);
        }

        public static void ReadI4Element(XmlPartManagerBase partManager, out int value)
        {
            ReadXmlIntElement(partManager, i4, out value);
        }

        public static void WriteI4Element(XmlPartManagerBase partManager, int value)
        {
            WriteXmlIntElement(partManager, i4, _NamespacePrefix, value);
        }

        public static void ReadI8Element(XmlPartManagerBase partManager, out long value)
        {
            ReadXmlLongElement(partManager, i8, out value);
        }

        public static void WriteI8Element(XmlPartManagerBase partManager, long value)
        {
            WriteXmlLongElement(partManager, i8, _NamespacePrefix, value);
        }

        public static void ReadIntElement(XmlPartManagerBase partManager, out int value)
        {
            ReadXmlIntElement(partManager, _int, out value);
        }

        public static void WriteIntElement(XmlPartManagerBase partManager, int value)
        {
            WriteXmlIntElement(partManager, _int, _NamespacePrefix, value);
        }

        /// <summary>
        /// Strings are read and written with PreserveSpaceMode.None.
        /// </summary>
        public static void ReadLpstrElement(XmlPartManagerBase partManager, out string value)
        {
            ReadXmlStringElement(partManager, lpstr, out value, XmlNamespaceDefinitionBase.PreserveSpaceMode.None);
        }

        public static void WriteLpstrElement(XmlPartManagerBase partManager, string value)
        {
            WriteXmlStringElement(partManager, lpstr, _NamespacePrefix, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None);
        }

        public static void ReadLpwstrElement(XmlPartManagerBase partManager, out string value)
        {
            ReadXmlStringElement(partManager, lpwstr, out value, XmlNamespaceDefinitionBase.PreserveSpaceMode.None);
        }

        public static void WriteLpwstrElement(XmlPartManagerBase partManager, string value)
        {
            WriteXmlStringElement(partManager, lpwstr, _NamespacePrefix, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None);
        }

        public static void ReadR4Element(XmlPartManagerBase partManager, out float value)
        {
            ReadXmlFloatElement(partManager, r4, out value);
        }

        public static void WriteR4Element(XmlPartManagerBase partManager, float value)
        {
            WriteXmlFloatElement(partManager, r4, _NamespacePrefix, value);
        }

        public static void ReadR8Element(XmlPartManagerBase partManager, out double value)
        {
            ReadXmlDoubleElement(partManager, r8, out value);
        }

        public static void WriteR8Element(XmlPartManagerBase partManager, double value)
        {
            WriteXmlDoubleElement(partManager, r8, _NamespacePrefix, value);
        }

        public static void ReadUI1Element(XmlPartManagerBase partManager, out byte value)
        {
            ReadXmlUnsignedByteElement(partManager, ui1, out value);
        }

        public static void WriteUI1Element(XmlPartManagerBase partManager, byte value)
        {
            WriteXmlUnsignedByteElement(partManager, ui1, _NamespacePrefix, value);
        }

        public static void ReadUI2Element(XmlPartManagerBase partManager, out ushort value)
        {
            ReadXmlUnsignedShortElement(partManager, ui2, out value);
        }

        public static void WriteUI2Element(XmlPartManagerBase partManager, ushort value)
        {
            WriteXmlUnsignedShortElement(partManager, ui2, _NamespacePrefix, value);
        }

        public static void ReadUI4Element(XmlPartManagerBase partManager, out uint value)
        {
            ReadXmlUnsignedIntElement(partManager, ui4, out value);
        }

        public static void WriteUI4Element(XmlPartManagerBase partManager, uint value)
        {
            WriteXmlUnsignedIntElement(partManager, ui4, _NamespacePrefix, value);
        }

        public static void ReadUI8Element(XmlPartManagerBase partManager, out ulong value)
        {
            ReadXmlUnsignedLongElement(partManager, ui8, out value);
        }

        public static void WriteUI8Element(XmlPartManagerBase partManager, ulong value)
        {
            WriteXmlUnsignedLongElement(partManager, ui8, _NamespacePrefix, value);
        }

        public static void ReadUIntElement(XmlPartManagerBase partManager, out uint value)
        {
            ReadXmlUnsignedIntElement(partManager, ui4, out value);
        }

        public static void WriteUIntElement(XmlPartManagerBase partManager, uint value)
        {
            WriteXmlUnsignedIntElement(partManager, ui4, _NamespacePrefix, value);
        }

        /// <summary>
        /// The Conditional attribute makes the compiler drop calls to this method from builds that
        /// do not define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadVariantElement(XmlPartManagerBase partManager)
        {
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                attributeName.GetStrictQualifiedName(partManager.DocumentManager);
            }
        }

        /// <summary>
        /// Writes only the start tag of the variant element; SaveVariant writes the content and the
        /// end tag.
        /// </summary>
        public static void WriteVariantElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(variant, _NamespacePrefix);
        }

        /// <summary>
        /// If an attribute is absent, its default stays in place: base type variant and size 0.
        /// </summary>
        public static void ReadVectorElement(XmlPartManagerBase partManager, out ST_VectorBaseType baseTypeValue, out uint sizeValue)
        {
            baseTypeValue = ST_VectorBaseType.variant;
            sizeValue = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                string attributeName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);

                // The match is exact, case-sensitive string equality on the resolved name; other
                // attributes are skipped.
                if (attributeName == baseType_Attribute)
                    baseTypeValue = ParseAttributeEnumValue<ST_VectorBaseType>(attribute.Value, baseTypeValue);
                else if (attributeName == size_Attribute)
                    sizeValue = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Writes the start tag and then the baseType and size attributes, in that order, and
        /// leaves the element open so SaveVector can add the children. For a three-element vector
        /// the size attribute is "3".
        /// </summary>
        public static void WriteVectorElement(XmlPartManagerBase partManager, ST_VectorBaseType baseTypeValue, uint sizeValue)
        {
            partManager.XmlWriteManager.WriteStartElement(vector, _NamespacePrefix);
            string attributeValue = GetEnumAttributeString<ST_VectorBaseType>(baseTypeValue);
            partManager.XmlWriteManager.WriteAttribute(baseType_Attribute, attributeValue);
            attributeValue = sizeValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(size_Attribute, attributeValue);
        }

        /// <summary>
        /// Every Load method below has the same shape. With no container on the context stack, the
        /// element is ignored. Otherwise the typed value is read and stored at CurrentElementIndex.
        /// When the container is a CT_Vector, that index must be below the size the vector was
        /// created with.
        /// </summary>
        private static void LoadCyElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            decimal value;
            ReadDecimalElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadDecimalElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            decimal value;
            ReadDecimalElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadI1Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            sbyte value;
            ReadI1Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadI2Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            short value;
            ReadI2Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadI4Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            int value;
            ReadI4Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadI8Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            long value;
            ReadI8Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadIntElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            int value;
            ReadIntElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadLpstrElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            string value;
            ReadLpstrElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadLpwstrElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            string value;
            ReadLpwstrElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadR4Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            float value;
            ReadR4Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadR8Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            double value;
            ReadR8Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadUI1Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            byte value;
            ReadUI1Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadUI2Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            ushort value;
            ReadUI2Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadUI4Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            uint value;
            ReadUI4Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadUI8Element(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            ulong value;
            ReadUI8Element(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        private static void LoadUIntElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            uint value;
            ReadUIntElement(partManager, out value);
            container.SetValue(value, partManager.XmlReadManager.CurrentElementIndex);
        }

        /// <summary>
        /// A variant stores no value itself. It pushes a placeholder that remembers the variant's
        /// own index in the enclosing container, so the typed child inside it lands in the right
        /// slot. For example, with a size-2 vector whose second variant holds an i4, a child Load
        /// method that gets this placeholder stores the int into Elements[1], whatever index the
        /// child element reports.
        /// </summary>
        private static void LoadVariantElement(XmlPartManagerBase partManager)
        {
            IVariantValueContainer container = partManager.ContextStack.Get<IVariantValueContainer>();
            if (container == null)
                return;

            VariantPlaceholder placeholder = new VariantPlaceholder(container, partManager.XmlReadManager.CurrentElementIndex);
            partManager.ContextStack.Push(placeholder);
        }

        /// <summary>
        /// Unlike the other Load methods, no enclosing container is required. A new CT_Vector with
        /// size slots is pushed for the children to fill, and slots with no matching child stay
        /// null.
        /// </summary>
        private static void LoadVectorElement(XmlPartManagerBase partManager)
        {
            ST_VectorBaseType baseType;
            uint size;
            ReadVectorElement(partManager, out baseType, out size);
            // The size attribute is narrowed from uint to int to allocate the array.
            CT_Vector vectorValue = new CT_Vector((int)size, baseType);
            partManager.ContextStack.Push(vectorValue);
        }

        /// <summary>
        /// Must run before the part is read, so that each vt element reaches its Load method. Pairs
        /// of element names load into the same CLR type. cy and decimal both become decimal, lpstr
        /// and lpwstr both become string, and int and i4 both become int. SaveValue then writes
        /// these back as decimal, lpstr and i4, so the original element name is not kept through a
        /// round trip.
        /// </summary>
        public static void RegisterVariantElementCallbacks(XmlPartManagerBase partManager)
        {
            partManager.RegisterOnElementLoadedCallback(cy, LoadCyElement, true);
            partManager.RegisterOnElementLoadedCallback(_decimal, LoadDecimalElement, true);
            partManager.RegisterOnElementLoadedCallback(i1, LoadI1Element, true);
            partManager.RegisterOnElementLoadedCallback(i2, LoadI2Element, true);
            partManager.RegisterOnElementLoadedCallback(i4, LoadI4Element, true);
            partManager.RegisterOnElementLoadedCallback(i8, LoadI8Element, true);
            partManager.RegisterOnElementLoadedCallback(_int, LoadIntElement, true);
            partManager.RegisterOnElementLoadedCallback(lpstr, LoadLpstrElement, true);
            partManager.RegisterOnElementLoadedCallback(lpwstr, LoadLpwstrElement, true);
            partManager.RegisterOnElementLoadedCallback(r4, LoadR4Element, true);
            partManager.RegisterOnElementLoadedCallback(r8, LoadR8Element, true);
            partManager.RegisterOnElementLoadedCallback(ui1, LoadUI1Element, true);
            partManager.RegisterOnElementLoadedCallback(ui2, LoadUI2Element, true);
            partManager.RegisterOnElementLoadedCallback(ui4, LoadUI4Element, true);
            partManager.RegisterOnElementLoadedCallback(ui8, LoadUI8Element, true);
            partManager.RegisterOnElementLoadedCallback(_uint, LoadUIntElement, true);
            partManager.RegisterOnElementLoadedCallback(variant, LoadVariantElement, true);
            partManager.RegisterOnElementLoadedCallback(vector, LoadVectorElement, true);
        }

        /// <summary>
        /// Picks the element from the runtime type, testing string first. Each boxed value matches
        /// only its exact type, so a boxed (short)7 is written as i2 and never as i4. A uint is
        /// written as ui4, and an int is never written as the int element.
        /// </summary>
        public static void SaveValue(XmlPartManagerBase partManager, object value)
        {
            string text = value as string;
            if (text != null)
                WriteLpstrElement(partManager, text);
            else if (value is int)
                WriteI4Element(partManager, (int)value);
            else if (value is sbyte)
                WriteI1Element(partManager, (sbyte)value);
            else if (value is short)
                WriteI2Element(partManager, (short)value);
            else if (value is long)
                WriteI8Element(partManager, (long)value);
            else if (value is byte)
                WriteUI1Element(partManager, (byte)value);
            else if (value is ushort)
                WriteUI2Element(partManager, (ushort)value);
            else if (value is uint)
                WriteUI4Element(partManager, (uint)value);
            else if (value is ulong)
                WriteUI8Element(partManager, (ulong)value);
            else if (value is float)
                WriteR4Element(partManager, (float)value);
            else if (value is double)
                WriteR8Element(partManager, (double)value);
            else if (value is decimal)
                WriteDecimalElement(partManager, (decimal)value);
            else
                return;

            // Closes the typed element opened by the Write call above.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The variant wrapper is always opened and closed. When SaveValue writes nothing for the
        /// value, an empty variant element remains.
        /// </summary>
        public static void SaveVariant(XmlPartManagerBase partManager, object value)
        {
            WriteVariantElement(partManager);
            SaveValue(partManager, value);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The size attribute is the array length, so null or unsupported slots still count. In a
        /// variant vector they become empty variant elements. In a typed vector they are skipped,
        /// so fewer children than size may be written. For example, an i4 vector {1, null, 3} gets
        /// size "3" but only two i4 children.
        /// </summary>
        public static void SaveVector(XmlPartManagerBase partManager, CT_Vector vector)
        {
            WriteVectorElement(partManager, vector.BaseType, (uint)vector.Elements.Length);

            // Only a variant base type wraps each element in a variant. Any other base type writes
            // the elements bare, and each element's runtime type, not BaseType, still decides
            // which element SaveValue writes.
            if (vector.BaseType == ST_VectorBaseType.variant)
                global::Infragistics.Documents.Core.Utilities.ForEach<object>(vector.Elements, element => SaveVariant(partManager, element));
            else
                global::Infragistics.Documents.Core.Utilities.ForEach<object>(vector.Elements, element => SaveValue(partManager, element));

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Stands in for one slot of an outer container while a variant's child is loaded.
        /// </summary>
        private class VariantPlaceholder : IVariantValueContainer
        {
            private readonly IVariantValueContainer _container;
            private readonly int _indexInContainer;

            public VariantPlaceholder(IVariantValueContainer container, int indexInContainer)
            {
                _container = container;
                _indexInContainer = indexInContainer;
            }

            /// <summary>
            /// The index argument is ignored; the value always goes to the slot recorded when the
            /// variant element was loaded.
            /// </summary>
            void IVariantValueContainer.SetValue(object value, int index)
            {
                _container.SetValue(value, _indexInContainer);
            }
        }
    }
}
