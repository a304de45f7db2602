/*
 * Reads and writes the XML attributes of Excel conditional-format and pivot-area-reference
 * elements, and holds their values and child elements in object form. Each class pairs properties
 * with a static Read, which starts every output at its default and overrides it for each matching
 * attribute of the reader's current element, and a static Write, which opens an element and writes
 * attributes from the values passed in. Read and Write never touch an instance, so the caller
 * copies values between the out parameters or arguments and the properties. Child objects arrive
 * one at a time through SetProperty, keyed by ElementPropertyIds, and are either appended to a
 * list or assigned. The nesting is CT_ConditionalFormats holding CT_ConditionalFormat items, which
 * hold CT_PivotAreas, and CT_PivotAreaReferences holding CT_PivotAreaReference items, which hold
 * CT_Index entries.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using Infragistics;
    using Infragistics.Documents;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
	/// Represents a pivot table area reference.
	/// </summary>
	/// <see cref="CT_PivotAreas"/>
    /// <see cref="CT_ConditionalFormat"/>
	internal class CT_PivotAreaReference :
        ISupportSetProperty
	{
        #region Default Values
        /// <summary>
        /// These constants match what Read assigns when an attribute is absent: every flag is false
        /// except Selected, which is true.
        /// </summary>
        internal const Boolean DefaultVarPSubtotal = false;
        internal const Boolean DefaultVarSubtotal = false;
        internal const Boolean DefaultStdDevPSubtotal = false;
        internal const Boolean DefaultStdDevSubtotal = false;
        internal const Boolean DefaultCountSubtotal = false;
        internal const Boolean DefaultProductSubtotal = false;
        internal const Boolean DefaultMinSubtotal = false;
        internal const Boolean DefaultMaxSubtotal = false;
        internal const Boolean DefaultAvgSubtotal = false;
        internal const Boolean DefaultCountASubtotal = false;
        internal const Boolean DefaultSumSubtotal = false;
        internal const Boolean DefaultDefaultSubtotal = false;
        internal const Boolean DefaultRelative = false;
        internal const Boolean DefaultByPosition = false;
        internal const Boolean DefaultSelected = true;

        #endregion Default Values

		#region Constructor

		/// <summary>
		/// X is created here so that SetProperty can append to it without a null check.
		/// </summary>
		public CT_PivotAreaReference()
		{
			this.X = new List<CT_Index>();
		}

		#endregion Constructor

		#region XmlProperties

        /// <summary>
        /// The setter is private, so the list instance stays fixed for the object's life and
        /// callers add entries rather than replace the list; the order of SetProperty calls becomes
        /// the list order.
        /// </summary>
        public List<CT_Index> X { get; private set; }

        public CT_ExtensionList ExtLst { get; set; }

        /// <summary>
        /// Null means the field attribute was absent; Write omits the attribute only in that case.
        /// </summary>
        public uint? Field { get; set; }

        /// <summary>
        /// Count is stored independently of X; nothing in this class keeps it equal to X.Count.
        /// </summary>
        public uint Count { get; set; }

        public Boolean Selected { get; set; }

        public Boolean ByPosition { get; set; }

        public Boolean Relative { get; set; }

        public Boolean DefaultSubtotal { get; set; }

        public Boolean SumSubtotal { get; set; }

        public Boolean CountASubtotal { get; set; }

        public Boolean AvgSubtotal { get; set; }

        public Boolean MaxSubtotal { get; set; }

        public Boolean MinSubtotal { get; set; }

        public Boolean ProductSubtotal { get; set; }

        public Boolean CountSubtotal { get; set; }

        public Boolean StdDevSubtotal { get; set; }

        public Boolean StdDevPSubtotal { get; set; }

        public Boolean VarSubtotal { get; set; }

        public Boolean VarPSubtotal { get; set; }
		#endregion XmlProperties

        #region Element Triplet

        /// <summary>
        /// The out parameters are filled from the attributes of the reader's current element, so
        /// this must run while the reader is on the reference element itself. Attribute names are
        /// matched after GetStrictQualifiedName resolves them against the document manager, and
        /// names not in the switch are ignored.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint? field, out uint count, out Boolean selected, out Boolean byPosition, out Boolean relative, out Boolean defaultSubtotal, out Boolean sumSubtotal, out Boolean countASubtotal, out Boolean avgSubtotal, out Boolean maxSubtotal, out Boolean minSubtotal, out Boolean productSubtotal, out Boolean countSubtotal, out Boolean stdDevSubtotal, out Boolean stdDevPSubtotal, out Boolean varSubtotal, out Boolean varPSubtotal)
        {
            // Field stays null unless a field attribute is present, which lets a later Write leave
            // it out again instead of emitting a zero.
            field = null;
            count = 0;
            // Absent "selected" reads as DefaultSelected, so a caller that relies on the default
            // constant and one that relies on this method see the same value for the same markup.
            selected = DefaultSelected;
            byPosition = false;
            relative = false;
            defaultSubtotal = false;
            sumSubtotal = false;
            countASubtotal = false;
            avgSubtotal = false;
            maxSubtotal = false;
            minSubtotal = false;
            productSubtotal = false;
            countSubtotal = false;
            stdDevSubtotal = false;
            stdDevPSubtotal = false;
            varSubtotal = false;
            varPSubtotal = false;

            // Each attribute sets only its own output, so an element carrying just count="2"
            // yields count 2, selected true and every other flag false.
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                	case "field":
                        // Parsing uses the invariant culture and accepts only unsigned 32-bit
                        // values; text such as "-1" or "4294967296" makes UInt32.Parse throw
                        // instead of falling back to a default.
                        field = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                    case "count":
                        count = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                    case "selected":
                        selected = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "byPosition":
                        byPosition = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "relative":
                        relative = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "defaultSubtotal":
                        defaultSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "sumSubtotal":
                        sumSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "countASubtotal":
                        countASubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "avgSubtotal":
                        avgSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "maxSubtotal":
                        maxSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "minSubtotal":
                        minSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "productSubtotal":
                        productSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "countSubtotal":
                        countSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "stdDevSubtotal":
                        stdDevSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "stdDevPSubtotal":
                        stdDevPSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "varSubtotal":
                        varSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "varPSubtotal":
                        varPSubtotal = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// The parameter order differs from Read's out order: Read yields field, count, selected,
        /// byPosition and so on, while Write takes field, avgSubtotal, byPosition, count and so on.
        /// Because most parameters are Boolean, passing them in Read's order compiles and writes
        /// wrong flags.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? @field, Boolean avgSubtotal, Boolean byPosition, uint count, Boolean countASubtotal, Boolean countSubtotal, Boolean defaultSubtotal, Boolean maxSubtotal, Boolean minSubtotal, Boolean productSubtotal, Boolean relative, Boolean selected, Boolean stdDevPSubtotal, Boolean stdDevSubtotal, Boolean sumSubtotal, Boolean varPSubtotal, Boolean varSubtotal)
        {
            // Only the start tag and its attributes are written here; this method writes no end
            // element.
            partManager.XmlWriteManager.WriteStartElement(elementName, null) ;

            String val = null;
            String localName = null;

            // Field is the only optional attribute; every other attribute is written on each call
            // even when it equals its default, so selected="true" appears on output although Read
            // would supply true anyway.
            if (@field != null)
            {
                localName = "field";

                val = ((UInt32)@field).ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(localName, val);
            }
            // After field, attributes follow ordinal name order, which is why countASubtotal
            // precedes countSubtotal and stdDevPSubtotal precedes stdDevSubtotal: at the first
            // differing character 'A' and 'P' sort before 'S'.
            localName = "avgSubtotal";
            val = ST_OnOff.ToString(avgSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "byPosition";
            val = ST_OnOff.ToString(byPosition);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "count";

            // Count is written even when it is 0.
            val = count.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "countASubtotal";
            val = ST_OnOff.ToString(countASubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "countSubtotal";
            val = ST_OnOff.ToString(countSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "defaultSubtotal";
            val = ST_OnOff.ToString(defaultSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "maxSubtotal";
            val = ST_OnOff.ToString(maxSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "minSubtotal";
            val = ST_OnOff.ToString(minSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "productSubtotal";
            val = ST_OnOff.ToString(productSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "relative";
            val = ST_OnOff.ToString(relative);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "selected";
            val = ST_OnOff.ToString(selected);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "stdDevPSubtotal";
            val = ST_OnOff.ToString(stdDevPSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "stdDevSubtotal";
            val = ST_OnOff.ToString(stdDevSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "sumSubtotal";
            val = ST_OnOff.ToString(sumSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "varPSubtotal";
            val = ST_OnOff.ToString(varPSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "varSubtotal";
            val = ST_OnOff.ToString(varSubtotal);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

        }
        #endregion Element Triplet

		#region ISupportSetProperty Members

		/// <summary>
		/// Property ids other than the two handled are ignored without error.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ExtLst:
					// The as cast turns a value of any other type into null, which then replaces
					// any extension list already set.
					this.ExtLst = value as CT_ExtensionList;
					break;
				case ElementPropertyIds.X:
				   	// A value that is not a CT_Index is added as a null entry, so X can contain
				   	// nulls.
				   	this.X.Add(value as CT_Index);
				    break;
			}
		}

		#endregion ISupportSetProperty Members

		#region ToString

		/// <summary>
		/// GetType returns the runtime type, so this yields the class name, and a derived class
		/// reports its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();

			return type != null ? type.Name : base.ToString();
		}

		#endregion ToString
	}
    /// <summary>
	/// Represents a collection of pivot table area references.
	/// </summary>
	/// <see cref="CT_ConditionalFormat"/>
	internal class CT_PivotAreaReferences :
        ISupportSetProperty
	{
		#region Constructor

		/// <summary>
		/// The list is created up front so SetProperty can add to it directly.
		/// </summary>
		public CT_PivotAreaReferences()
		{
			this.Reference = new List<CT_PivotAreaReference>();
		}

		#endregion Constructor

		#region XmlProperties

		/// <summary>
		/// The private setter keeps one list per object; entries are added in the order SetProperty
		/// receives them.
		/// </summary>
		public List<CT_PivotAreaReference> Reference { get; private set; }

        /// <summary>
        /// Count is kept separately from Reference; Write emits the value passed in, not
        /// Reference.Count.
        /// </summary>
        public uint Count { get; set; }

		#endregion XmlProperties

        #region Element Triplet

        /// <summary>
        /// Only the count attribute is recognised; when it is absent the result is 0, and a value
        /// outside the unsigned 32-bit range makes the parse throw.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint count)
        {
            count = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "count":
                        count = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// The count attribute is written on every call, including when it is 0.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint count)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, null) ;

            String val = null;
            String localName = null;

            localName = "count";

            val = count.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

        }
        #endregion Element Triplet

		#region ISupportSetProperty Members

		/// <summary>
		/// Only Reference ids are handled; a value that is not a CT_PivotAreaReference is added as
		/// a null entry.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Reference:
				   	this.Reference.Add(value as CT_PivotAreaReference);
				    break;
			}
		}

		#endregion ISupportSetProperty Members

		#region ToString

		/// <summary>
		/// Returns the runtime type name, as in the other classes here.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();

			return type != null ? type.Name : base.ToString();
		}

		#endregion ToString
	}
    /// <summary>
	/// Represents an index into a pivot item of a pivot field or to an item of a pivot field.
	/// </summary>
	/// <see cref="CT_PivotAreaReference"/>
	internal class CT_Index
	{
		/// <summary>
		/// Holds the unsigned index read from the v attribute; it is 0 when the attribute is
		/// absent.
		/// </summary>
		public uint V { get; set; }

        #region Element Triplet

        /// <summary>
        /// Other attributes on the element are ignored, and a v value that is negative or too large
        /// for UInt32 makes the parse throw.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint v)
        {
            v = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "v":
                        v = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// V is always written, so a 0 read from an element without v is written back as v="0".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint v)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, null) ;

            String val = null;
            String localName = null;

            localName = "v";

            val = v.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

        }
        #endregion Element Triplet

        #region ToString

		public override string ToString()
		{
			Type type = this.GetType();

			return type != null ? type.Name : base.ToString();
		}

		#endregion ToString
	}
    /// <summary>
	/// Represents a collection of conditional formats.
	/// </summary>
	/// <see cref="CT_Worksheet"/>
	internal class CT_ConditionalFormats :
        ISupportSetProperty
	{
        #region Default Values
        /// <summary>
        /// Matches the 0 that Read returns when the count attribute is absent.
        /// </summary>
        internal const uint DefaultCount = 0;

        #endregion Default Values

		#region Constructor

		/// <summary>
		/// The list is created here so conditional formats can be appended by SetProperty as they
		/// are read.
		/// </summary>
		public CT_ConditionalFormats()
		{
			this.ConditionalFormat = new List<CT_ConditionalFormat>();
		}

		#endregion Constructor

		#region XmlProperties

        /// <summary>
        /// Fixed list instance; Count below is not derived from its length.
        /// </summary>
        public List<CT_ConditionalFormat> ConditionalFormat { get; private set; }

        public uint Count { get; set; }
		#endregion XmlProperties

        #region Element Triplet

        /// <summary>
        /// Reads only count from the current element and ignores everything else; 0 results when it
        /// is missing.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint count)
        {
            count = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "count":
                        count = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the start tag with a count attribute taken from the argument, whatever the list
        /// holds.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint count)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, null) ;

            String val = null;
            String localName = null;

            localName = "count";

            val = count.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

        }
        #endregion Element Triplet

		#region ISupportSetProperty Members

		/// <summary>
		/// Values that are not CT_ConditionalFormat are appended as null; other property ids are
		/// ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ConditionalFormat:
				   	this.ConditionalFormat.Add(value as CT_ConditionalFormat);
				    break;
			}
		}

		#endregion ISupportSetProperty Members

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();

			return type != null ? type.Name : base.ToString();
		}

		#endregion ToString
    }
        /// <summary>
    /// Represents a container for conditional formatting.
    /// </summary>
    /// <see cref="CT_ConditionalFormats"/>
    internal class CT_ConditionalFormat :
        ISupportSetProperty
    {
        #region Default Values
        /// <summary>
        /// These match the values Read starts with and the fallbacks it passes to
        /// ParseAttributeEnumValue.
        /// </summary>
        internal const ST_Type DefaultType = ST_Type.none;
        internal const ST_Scope DefaultScope = ST_Scope.selection;

        #endregion Default Values

        #region Constructor

        /// <summary>
        /// Unlike the list-holding classes, there is nothing to allocate here; PivotAreas and
        /// ExtLst stay null until SetProperty assigns them.
        /// </summary>
        public CT_ConditionalFormat()
        {
        }

        #endregion Constructor

        #region XmlProperties

        public CT_PivotAreas PivotAreas { get; set; }

        public CT_ExtensionList ExtLst { get; set; }

        public ST_Scope Scope { get; set; }

        public ST_Type Type { get; set; }

        /// <summary>
        /// Priority is 0 when Read finds no priority attribute.
        /// </summary>
        public uint Priority { get; set; }
        #endregion XmlProperties

        #region Element Triplet

        /// <summary>
        /// Outputs start at selection, none and 0; scope and type are parsed with those same values
        /// passed as the fallback argument, while priority uses UInt32.Parse and throws on text
        /// that is not an unsigned 32-bit number.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_Scope scope, out ST_Type type, out uint priority)
        {
            scope = ST_Scope.selection;
            type = ST_Type.none;
            priority = 0;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "scope":
                        scope = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Scope>(attr.Value, ST_Scope.selection);
                        break;
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Type>(attr.Value, ST_Type.none);
                        break;
                    case "priority":
                        priority = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Attributes are written in the order priority, scope, type, which differs from Read's out
        /// order of scope, type, priority; all three are written on every call, even at their
        /// defaults.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint priority, ST_Scope scope, ST_Type type)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, null) ;

            String val = null;
            String localName = null;

            localName = "priority";

            val = priority.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "scope";
            // The enum value is turned into attribute text by GetEnumAttributeString, the writing
            // counterpart of the parse used in Read.
            val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Scope>(scope);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

            localName = "type";
            val = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Type>(type);
            partManager.XmlWriteManager.WriteAttribute(localName, val);

        }
        #endregion Element Triplet

        #region ISupportSetProperty Members

        /// <summary>
        /// Each child is assigned, not collected, so a second PivotAreas or ExtLst replaces the
        /// first; a value of the wrong type is stored as null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, Object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                case ElementPropertyIds.PivotAreas:
                    this.PivotAreas = value as CT_PivotAreas;
                    break;
            }
        }

        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns the runtime type name, matching the other classes in this namespace.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }

        #endregion ToString
    }
}
