/*
 * Reads an XSD schema through XPath navigators to find the constraints on one named value that
 * sits inside a named element, the value set. XsdValueSetConstraint finds elements matching the
 * set name by name or ref, records their minOccurs and maxOccurs, and keeps a navigator to the
 * set's definition. GetConstraintsOnXsdValue then builds an XsdValueConstraint for a value name.
 * That class walks the schema with a chain of four filters that share and move one navigator.
 * Along the way they gather default, fixed, nullability and facet values into its Constraint until
 * a built-in base type is reached, and the gathered strings are then converted to the CLR type
 * mapped from that XSD type name.
 */
using System;
using System.Collections;
using System.Xml.XPath;
using System.Xml;

namespace Infragistics.Win.Xml.Schema
{
	/// <summary>
	/// Holds the constraints found for one value; all results are written to the Constraint object
	/// and the defaultValue, foundValue and xsdTypeName fields while the filters run.
	/// </summary>
	public class XsdValueConstraint : XsdConstraintBase
	{
		/// <summary>
		/// The string from a default attribute, replaced by its converted form in
		/// ApplyTypeMappings; null means no default, which HasDefaultValue relies on.
		/// </summary>
		private object defaultValue;
		/// <summary>
		/// Set by a filter once a built-in type is reached, or once a node named like the target
		/// has no further type to follow; DoExtraction stops its filter loop on it.
		/// </summary>
		private bool foundValue;
		/// <summary>
		/// The raw type or base attribute text, prefix included; XsdTypeName removes the prefix on
		/// read and substitutes "string" when this is empty.
		/// </summary>
		private string xsdTypeName;
        /// <summary>
        /// Created on first use and kept for the life of the instance; the order of the four
        /// delegates decides which filter sees a moved navigator first.
        /// </summary>
        private ExtractionFilter[] extractionFilters;
        /// <summary>
        /// Maps XSD built-in type names, without prefix, to CLR types; a name missing from the
        /// table makes ManagedType null, so no value conversion happens.
        /// </summary>
        private static readonly Hashtable typeMap;

		#region Constructor

		internal XsdValueConstraint(string valueName, XsdValueSetConstraint valueSetConstraint)
			: base(valueName, valueSetConstraint)
		{
		}

		#endregion 
        
        #region TypeMap

        /// <summary>
        /// Fills the shared table once per AppDomain with 43 entries, matching the initial
        /// capacity; Hashtable.Add throws on a duplicate key, so each name may appear only once,
        /// and the default comparer makes lookups case-sensitive.
        /// </summary>
        static XsdValueConstraint()
        {
            typeMap = new Hashtable(43);

            typeMap.Add("anyURI", typeof(Uri));
            typeMap.Add("base64Binary", typeof(byte[]));
            typeMap.Add("boolean", typeof(bool));
            // XSD byte is signed, range -128 to 127, so it maps to sbyte, while unsignedByte maps
            // to byte.
            typeMap.Add("byte", typeof(sbyte));
            typeMap.Add("date", typeof(DateTime));
            typeMap.Add("dateTime", typeof(DateTime));
            typeMap.Add("decimal", typeof(decimal));
            typeMap.Add("double", typeof(double));
            typeMap.Add("duration", typeof(TimeSpan));
            typeMap.Add("ENTITIES", typeof(string));
            typeMap.Add("ENTITY", typeof(string));
            typeMap.Add("float", typeof(float));
            typeMap.Add("ID", typeof(string));
            typeMap.Add("IDREF", typeof(string));
            typeMap.Add("IDREFS", typeof(string));
            typeMap.Add("gDay", typeof(DateTime));
            typeMap.Add("gMonth", typeof(DateTime));
            typeMap.Add("gMonthDay", typeof(DateTime));
            typeMap.Add("gYear", typeof(DateTime));
            typeMap.Add("gYearMonth", typeof(DateTime));
            typeMap.Add("hexBinary", typeof(byte[]));
            typeMap.Add("int", typeof(int));
            // The unbounded XSD integer family maps to long, so a facet or default beyond the long
            // range fails in Convert.ChangeType.
            typeMap.Add("integer", typeof(long));
            typeMap.Add("language", typeof(string));
            typeMap.Add("long", typeof(long));
            typeMap.Add("Name", typeof(string));
            typeMap.Add("NCName", typeof(string));
            typeMap.Add("negativeInteger", typeof(long));
            typeMap.Add("NMTOKEN", typeof(string));
            typeMap.Add("NMTOKENS", typeof(string));
            typeMap.Add("nonNegativeInteger", typeof(long));
            typeMap.Add("nonPositiveInteger", typeof(long));
            typeMap.Add("normalizedString", typeof(string));
            typeMap.Add("NOTATION", typeof(string));
            typeMap.Add("positiveInteger", typeof(long));
            typeMap.Add("short", typeof(short));
            typeMap.Add("string", typeof(string));
            typeMap.Add("time", typeof(DateTime));
            typeMap.Add("unsignedByte", typeof(byte));
            typeMap.Add("unsignedInt", typeof(uint));
            typeMap.Add("unsignedLong", typeof(ulong));
            typeMap.Add("unsignedShort", typeof(ushort));
            typeMap.Add("QName", typeof(string)); 
        }
        
        #endregion //TypeMap

		#region Properties

		/// <summary>
		/// Exposes the base class's valueConstraint; every extraction step writes into this same
		/// object.
		/// </summary>
		public ValueConstraint Constraint
		{
			get
			{
				return this.valueConstraint;
			}
		}

		public object DefaultValue
		{
			set
			{
				this.defaultValue = value;
			}

			get
			{
				return this.defaultValue;
			}
		}

		/// <summary>
		/// An attribute value is stored only after HasText accepts it, so an absent default
		/// attribute leaves this false.
		/// </summary>
		public bool HasDefaultValue
		{
			get
			{
				return (this.defaultValue != null);
			}
		}

		public bool FoundValue
		{
			get
			{
				return this.foundValue;
			}
		}

		public string ValueName
		{
			get
			{
				return this.targetValueName;
			}
		}

		#endregion // Properties

		#region Base Class Overrides

		/// <summary>
		/// Does nothing without a definition navigator or when TargetValueMightExist finds no
		/// declaration of the name. Type mapping runs only after a value is found, so otherwise the
		/// gathered facet values stay as strings.
		/// </summary>
		protected override void ExtractConstraints()
		{
			XPathNavigator nav = this.XPathNavigatorToValueSetDefinition;
			if (nav == null)
				return;

			if (this.TargetValueMightExist)
			{
				this.DoExtraction(nav);
				if (this.FoundValue)
					this.ApplyTypeMappings();
			}
		}

		#endregion 

        #region Object Model Helper Methods

        #region DoExtraction

        /// <summary>
        /// Passes the navigator through the filters in order, each of which may move it by ref, so
        /// a later filter in the same pass works on the node an earlier one moved to. For example,
        /// an element with ref="Price" is moved by the first filter to the global Price
        /// declaration; if that has type="xs:int", the second filter marks it found and the loop
        /// breaks. A filter returning true restarts the whole chain at the new node by recursion.
        /// </summary>
        private void DoExtraction(XPathNavigator nav)
		{
            if (this.extractionFilters == null)
				{
                this.extractionFilters = new ExtractionFilter[]{
                    new ExtractionFilter(this.FilterNodeWithRefAttribute),
					new ExtractionFilter(this.FilterNodeWithTypeAttribute),
					new ExtractionFilter(this.FilterNodeWithoutTypeAttribute),
					new ExtractionFilter(this.FilterRestrictionOrExtensionNode)};
				}

            ExtractionFilter[] extractionFilterArray = this.extractionFilters;
            int count = extractionFilterArray.Length;
            for (int i = 0; i < count; i++)
			{
                ExtractionFilter filter = extractionFilterArray[i];
            
                // Recomputed before each filter because the previous filter may have moved the
                // navigator to a different kind of node.
                XsdNodeType nodeType = XsdConstraintBase.GetNodeType(nav);
				// True means the filter jumped to a new definition that needs the full chain again
				// from the first filter.
				if (filter(ref nav, nodeType))
				{
					this.DoExtraction(nav);
					return;
				}

				// Stops the pass once a base type is known, so later filters cannot move away from
				// it.
				if (this.FoundValue)
					break;
			}
		}

		#endregion // DoExtraction

		#region CreateXPathToGloballyDefinedType

		private string CreateXPathToGloballyDefinedType(string typeName, bool isSimpleType)
		{
			string xpathStringFormat = "//{0}:schema/{0}:{1}[@name=\"{2}\"]";
			string prefix = this.XsdNamespacePrefix;
			string typeLocalName = isSimpleType ? "simpleType" : "complexType";

			return string.Format(xpathStringFormat, prefix, typeLocalName, XsdConstraintBase.RemoveNamespacePrefix(typeName));
		}

		#endregion // CreateXPathToGloballyDefinedType

        #region ExtractConstraintAttributes

        /// <summary>
        /// Reads an attribute declaration: default and fixed are stored as strings, and
        /// use="optional" or "default" makes the value nullable while use="required" makes it not
        /// nullable. Any other use value leaves Nullable unchanged.
        /// </summary>
        private void ExtractAttributeConstraintAttributes(XPathNavigator nav)
		{
            string arbitraryString                  = nav.GetAttribute("default", ""),
                   helperString                     = nav.GetAttribute("fixed", ""),
                   attributeUsageString             = nav.GetAttribute("use", "");
                   

            if (HasText(arbitraryString))
				this.DefaultValue = arbitraryString;

            if (HasText(helperString))
                this.Constraint.FixedValue = helperString;

            if (HasText(attributeUsageString))
			{
                if (attributeUsageString == "optional" ||
                    attributeUsageString == "default")
					this.Constraint.Nullable = DefaultableBoolean.True;

                else if (attributeUsageString == "required")
					this.Constraint.Nullable = DefaultableBoolean.False;
			}
		}

        /// <summary>
        /// Only element and attribute nodes carry these attributes; any other node type is ignored.
        /// </summary>
        private void ExtractConstraintAttributes(XPathNavigator nav, XsdNodeType nodeType)
        {
            if (nodeType == XsdNodeType.Element)
            {
                this.ExtractElementConstraintAttributes(nav);
            }
            else if (nodeType == XsdNodeType.Attribute)
            {
                this.ExtractAttributeConstraintAttributes(nav);
            }
        }

        /// <summary>
        /// Reads an element declaration's default and fixed values and derives Nullable from
        /// nillable and minOccurs.
        /// </summary>
        private void ExtractElementConstraintAttributes(XPathNavigator nav)
        {
            string arbitraryString                   = nav.GetAttribute("default", ""),
                   helperString                       = nav.GetAttribute("fixed", ""),
                   elementRequirementString            = nav.GetAttribute("nillable", ""),
                   minOccurrString                     = nav.GetAttribute("minOccurs", "");


            if (HasText(arbitraryString))
				this.DefaultValue = arbitraryString;

            if (HasText(helperString))
                this.Constraint.FixedValue = helperString;

            // Nullable is touched only when at least one of the two attributes exists.
            // nillable="true" in any case, or minOccurs="0", gives True; for example minOccurs="1"
            // with no nillable gives False.
            if (HasText(elementRequirementString) || HasText(minOccurrString))
			{
                bool isRequired = string.Equals(elementRequirementString, "TRUE", StringComparison.InvariantCultureIgnoreCase) ||
                    minOccurrString == "0";

				this.Constraint.Nullable = isRequired ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

		#endregion // ExtractConstraintAttributes

		#region ExtractPrimitiveXsdBaseType

        /// <summary>
        /// Prefers type and falls back to base, so it serves both declarations and restriction or
        /// extension nodes.
        /// </summary>
        private void ExtractPrimitiveXsdBaseType(XPathNavigator nav)
		{
            this.xsdTypeName = HasAttribute("type", nav) ? nav.GetAttribute("type", "") : nav.GetAttribute("base", "");
		}

		#endregion // ExtractPrimitiveXsdBaseType

		#region ExtractFacets

        /// <summary>
        /// Reads the facet children of a restriction node. Enumeration and pattern use flags taken
        /// before the loop, so several of them in one restriction accumulate while those of a later
        /// visited restriction are skipped. Each other facet is kept from the first restriction
        /// that sets it; since the walk goes from the use site toward base types, the most derived
        /// value wins.
        /// </summary>
        private void ExtractFacets(XPathNavigator nav)
		{
			XPathNodeIterator nodeIter = nav.SelectChildren(XPathNodeType.Element);
			// Captured once, so enumeration and pattern entries added inside this loop do not
			// block the next sibling of the same kind.
			bool regexPatternAlreadyFound = this.Constraint.HasRegexPattern;
			bool enumerationAlreadyFound = this.Constraint.HasEnumeration;

            while (nodeIter.MoveNext())
            {
                string constraintName = nodeIter.Current.LocalName;
                string     constraintValue = nodeIter.Current.GetAttribute("value", "");

                if (constraintName == "enumeration")
                {
                    if (enumerationAlreadyFound)
                        continue;

                    // The list is created on the first enumeration child, and the following
                    // children append to it.
                    if (!this.Constraint.HasEnumeration)
                        this.Constraint.Enumeration = new ValueList();

                    // If Enumeration holds something other than a ValueList, the value is dropped
                    // without error.
                    ValueList valueList = this.Constraint.Enumeration as ValueList;

                    if (valueList != null)
						valueList.ValueListItems.Add(constraintValue);
					
                    continue;
				}

                if (constraintName == "fractionDigits")
                {
                    if (this.Constraint.HasFractionDigits)
                        continue;

                    // Convert.ToInt32 throws on a non-integer value, and nothing in this method
                    // catches it.
                    this.Constraint.FractionDigits = Convert.ToInt32(constraintValue);

					continue;
				}

                // length fixes both bounds to one number, so it is skipped if either bound was
                // already set by a more derived restriction.
                if (constraintName == "length")
                {
                    if (this.Constraint.HasMaxLength ||
                        this.Constraint.HasMinLength)
                        continue;

                    int lengthValue = Convert.ToInt32(constraintValue);

					this.Constraint.MaxLength = lengthValue;
					this.Constraint.MinLength = lengthValue;
					continue;
				}

                if (constraintName == "maxExclusive")
                {
                    if (this.Constraint.HasMaxExclusive)
                        continue;

                    // Range bounds are stored as strings here and converted to the mapped type
                    // later in ApplyTypeMappings.
                    this.Constraint.MaxExclusive = constraintValue;

					continue;
				}

                if (constraintName == "maxInclusive")
                {
                    if (this.Constraint.HasMaxInclusive)
                        continue;

                    this.Constraint.MaxInclusive = constraintValue;
					
                    continue;
				}

                if (constraintName == "maxLength")
                {
                    if (this.Constraint.HasMaxLength)
                        continue;

                    this.Constraint.MaxLength = Convert.ToInt32(constraintValue);

					continue;
				}

                if (constraintName == "minExclusive")
                {
                    if (this.Constraint.HasMinExclusive)
                        continue;

                    this.Constraint.MinExclusive = constraintValue;

					continue;
				}

                if (constraintName == "minInclusive")
                {
                    if (this.Constraint.HasMinInclusive)
                        continue;

                    this.Constraint.MinInclusive = constraintValue;

					continue;
				}

                if (constraintName == "minLength")
                {
                    if (this.Constraint.HasMinLength)
                        continue;

                    this.Constraint.MinLength = Convert.ToInt32(constraintValue);

					continue;
				}

                // Each pattern is wrapped in parentheses and joined to earlier ones with "|", so
                // patterns "\d{3}" and "[A-Z]+" become "(\d{3})|([A-Z]+)".
                if (constraintName == "pattern")
                {
                    if (regexPatternAlreadyFound)
                        continue;

                    //"|" signifies an "OR"
                    string delimiter = String.Empty;

					if (HasText(this.Constraint.RegexPattern))
						delimiter = "|";

					this.Constraint.RegexPattern += string.Format("{0}({1})", delimiter, constraintValue);

					continue;
				}

                if (constraintName == "totalDigits")
				{
                    if (this.Constraint.HasTotalDigits)
                        continue;

                    this.Constraint.TotalDigits = Convert.ToInt32(constraintValue);

					
					continue;
				}
            }
		}

		#endregion // ExtractFacets

		#region ApplyTypeMappings

		/// <summary>
		/// Converts the default, enumeration, fixed and the four range bound values from strings to
		/// the mapped CLR type. For string types they already have the right type, so only
		/// ValidateAsType is set. If the type name is not in typeMap, nothing is changed, not even
		/// ValidateAsType.
		/// </summary>
		private void ApplyTypeMappings()
		{
			Type mappedType = this.ManagedType;

			if (mappedType == null)
				return;

			if (mappedType != typeof(string))
			{
				if (this.HasDefaultValue)
				{
					this.DefaultValue = ChangeType(this.DefaultValue, mappedType);
				}

				if (this.Constraint.HasEnumeration)
				{
					this.ConvertEnumerationValuesToMappedType(mappedType);
				}

				if (this.Constraint.HasFixedValue)
				{
					this.Constraint.FixedValue = ChangeType(this.Constraint.FixedValue, mappedType);
				}

				if (this.Constraint.HasMaxExclusive)
				{
					this.Constraint.MaxExclusive = ChangeType(this.Constraint.MaxExclusive, mappedType);
				}

				if (this.Constraint.HasMaxInclusive)
				{
					this.Constraint.MaxInclusive = ChangeType(this.Constraint.MaxInclusive, mappedType);
				}

				if (this.Constraint.HasMinExclusive)
				{
					this.Constraint.MinExclusive = ChangeType(this.Constraint.MinExclusive, mappedType);
				}

				if (this.Constraint.HasMinInclusive)
				{
					this.Constraint.MinInclusive = ChangeType(this.Constraint.MinInclusive, mappedType);
				}
			}

			ValidateAsType validationType = ValueConstraint.GetValidateAsTypeFromType(mappedType);
			this.Constraint.ValidateAsType = validationType;
		}

		/// <summary>
		/// Uri needs its constructor, so it is built from the value's text; everything else goes
		/// through Convert.ChangeType, which parses with the current culture and throws when the
		/// conversion is not possible.
		/// </summary>
		private static object ChangeType(object objectToCast, Type targetType)
		{
			object result = null;

			if (targetType == typeof(Uri))
			{
				string objString = (objectToCast != null) ? objectToCast.ToString() : "";
				result = new Uri(objString);
			}
			else
				result = Convert.ChangeType(objectToCast, targetType);

			return result;
		}

		/// <summary>
		/// Replaces each item's DataValue in place with its converted form, reading the current
		/// value as a string.
		/// </summary>
		private void ConvertEnumerationValuesToMappedType(Type targetType)
		{
			ValueList enumerationList = this.Constraint.Enumeration as ValueList;

            if (enumerationList != null)
			{
                ValueListItemsCollection valueListItems = enumerationList.ValueListItems;
                int itemCount = valueListItems.Count;
                for (int i = 0; i < itemCount; i++)
				{
                    string stringValue = valueListItems[i].DataValue as string;
                    object finalValue = ChangeType(stringValue, targetType);
                    valueListItems[i].DataValue = finalValue;
				}
			}
		}

		#endregion // ApplyTypeMappings

		#region ExtractionFilters

		/// <summary>
		/// The navigator is passed by ref so a filter can move the one the loop shares; returning
		/// true asks DoExtraction to restart the chain at the new node.
		/// </summary>
		private delegate bool ExtractionFilter(ref XPathNavigator nav, XsdNodeType nodeType);

		#region NodeWithRefAttributeFilter

		/// <summary>
		/// When the node references the target value, the use-site attributes such as minOccurs or
		/// use are read before moving to the referenced declaration, since those live on the
		/// referencing node. Group and attribute group references are followed without reading
		/// anything. It returns false, so the following filters in the same pass handle the
		/// declaration it moved to.
		/// </summary>
		private bool FilterNodeWithRefAttribute(ref XPathNavigator nav, XsdNodeType nodeType)
		{
			if (this.HasReferenceToTargetValue(nav))
			{
				switch (nodeType)
				{
				case XsdNodeType.Attribute:
					this.ExtractAttributeConstraintAttributes(nav);
					MoveToReferencedObject(ref nav, XsdNodeType.Attribute);
					break;

				case XsdNodeType.AttributeGroup:
					MoveToReferencedObject(ref nav, XsdNodeType.AttributeGroup);
					break;

				case XsdNodeType.Element:
					this.ExtractElementConstraintAttributes(nav);
					MoveToReferencedObject(ref nav, XsdNodeType.Element);
					break;

				case XsdNodeType.Group:
					MoveToReferencedObject(ref nav, XsdNodeType.Group);
					break;
				}
			}

			return false;
		}

		#endregion // NodeWithRefAttributeFilter

		#region NodeWithTypeAttributeFilter

        /// <summary>
        /// A named match has its attributes read first. A built-in type ends the search, and a
        /// complex type moves to the global complexType; any other type moves to the global
        /// simpleType. If no global definition is found the navigator stays put.
        /// </summary>
        private bool FilterNodeWithTypeAttribute(ref XPathNavigator nav, XsdNodeType nodeType)
		{
            if (HasAttribute("type", nav))
			{
				if (this.HasSameNameAsTargetValue(nav))
					this.ExtractConstraintAttributes(nav, nodeType);

				if (this.IsDataTypePrimitive(nav))
				{
					this.ExtractPrimitiveXsdBaseType(nav);
					this.foundValue = true;
				}
				else if (this.IsDataTypeComplex(nav))
				{
					this.MoveToGloballyDefinedComplexType(ref nav);
				}
				else
				{
					this.MoveToGloballyDefinedSimpleType(ref nav);
				}
			}

			return false;
		}

		#endregion // NodeWithTypeAttributeFilter

		#region NodeWithoutTypeAttributeFilter

		private bool FilterNodeWithoutTypeAttribute(ref XPathNavigator nav, XsdNodeType nodeType)
		{
            // If the node doesn't have a 'type' attribute...
            if (!HasAttribute("type", nav))
			{
				// Remembers a name match so a node with no type at all can still count as found,
				// with XsdTypeName then falling back to "string".
				bool valueIsLocatedInThisNode = false;

				if (this.HasSameNameAsTargetValue(nav))
				{
					this.ExtractConstraintAttributes(nav, nodeType);
					valueIsLocatedInThisNode = true;
				}

				// A simpleType node skips the search for inline types and goes straight to its
				// restriction child below.
				if (nodeType != XsdNodeType.SimpleType)
				{
                    // If the node has a simpleType child, move to it...
                    if (HasInlineSimpleTypeDefinition(nav))
					{
						MoveToInlineSimpleType(ref nav);
						nodeType = XsdNodeType.SimpleType;
					}
					else
					{
						// If the node type is a complexType, or the node has a complexType child...
                        if (nodeType == XsdNodeType.ComplexType || HasInlineComplexTypeDefinition(nav))
						{
							// Only a single extension descendant is followed;
							// HasExtensionDescendant is false for none or for several.
							if (HasExtensionDescendant(nav))
							{
								MoveToExtensionDescendant(ref nav);
								nodeType = XsdNodeType.Extension;
							}

							// Try within this node first
							if (this.MoveToInlineValueDeclaration(ref nav))
								return true;

							// Since we can't find it here, it's likely defined elsewhere.
							return this.MoveToValueDeclarationInGroupOrAttributeGroup(ref nav);
						}
						else
						{
							// A matching declaration with no type attribute and no inline type is
							// treated as a string value.
							if (valueIsLocatedInThisNode)
								this.foundValue = true;
						}
					}
				}

				if (nodeType == XsdNodeType.SimpleType)
				{
                    // We wish to move the nav pointer to the restriction child so that we're in the correct
                    // place in the heirarchy for the top of the loop.  In the XSD document below (taken from
                    // the product XSD), we wish to move the nav pointer to the <restriction> node, so that we
                    // can do our helper checks there for attributes that may exist in <restriction> but not
                    // in <simpleType>.  For instance, our first loop filter keys off of the presence of the
                    // 'type' attribute, which is possibly in the <restriction> node and not the parent
                    // <simpleType> node.

                    // <xsd:simpleType name="ProductDescriptionIDEnum">
                    //     <xsd:restriction base="xsd:int">
                    //         <xsd:enumeration value="115"/>
                    //         <xsd:enumeration value="143"/>
                    //     </xsd:restriction>
                    // </xsd:simpleType>

                    if (HasRestrictionChild(nav))
						MoveToRestrictionChild(ref nav);
				}
			}
			
			// False even after moving into a restriction, so the last filter in the same pass
			// reads that restriction.
			return false;
		}
		
		#endregion // NodeWithoutTypeAttributeFilter

		#region RestrictionOrExtensionNode

		/// <summary>
		/// Reads facets from a restriction, then looks at the base. A built-in base ends the
		/// search; otherwise it moves to the base's global definition and returns whether that move
		/// worked, which restarts the chain in DoExtraction. As the last filter, a false return
		/// ends the pass.
		/// </summary>
		private bool FilterRestrictionOrExtensionNode(ref XPathNavigator nav, XsdNodeType nodeType)
		{
			if (nodeType == XsdNodeType.Restriction || nodeType == XsdNodeType.Extension)
			{
				if (nodeType == XsdNodeType.Restriction)
					this.ExtractFacets(nav);

                string basestring = nav.GetAttribute("base", "");

				if (this.IsDataTypePrimitive(basestring))
				{
					this.ExtractPrimitiveXsdBaseType(nav);
					this.foundValue = true;
				}
				else
				{
					bool moved;
					if (this.IsDataTypeComplex(nav))
						moved = this.MoveToGloballyDefinedComplexType(ref nav);
					else
						moved = this.MoveToGloballyDefinedSimpleType(ref nav);

					return moved;
				}
			}

			return false;
		}

		#endregion // RestrictionOrExtensionNode

		#endregion ExtractionFilters

		#region NavigationMethods
		
		#region MoveToExtensionDescendant

		/// <summary>
		/// Moves to the first extension found at any depth below the node and leaves the navigator
		/// unchanged if there is none.
		/// </summary>
		private static bool MoveToExtensionDescendant(ref XPathNavigator navToMove)
		{
			XPathNodeIterator iter = navToMove.SelectDescendants("extension", XsdConstraintBase.XsdUri, false);

			bool success = iter.MoveNext();

			if (success)
				navToMove = iter.Current.Clone();

			return success;
		}

		#endregion // MoveToExtensionDescendant

		#region MoveToGloballyDefinedComplexType

		/// <summary>
		/// Reads type first and base second, then moves to the first top-level complexType of that
		/// name; it returns false and leaves the navigator alone when neither attribute exists or
		/// no definition matches.
		/// </summary>
		private bool MoveToGloballyDefinedComplexType(ref XPathNavigator navToMove)
		{
            if (HasAttribute("type", navToMove) || HasAttribute("base", navToMove))
			{
				string typeName = navToMove.GetAttribute("type", "");

				if (typeName.Length == 0)
					typeName = navToMove.GetAttribute("base", "");

				string xpath = this.CreateXPathToGloballyDefinedType(typeName, false);

				XPathNodeIterator iter = this.SelectNodeSet(xpath);

				bool success = iter.MoveNext();

				if (success)
					navToMove = iter.Current.Clone();

				return success;
			}

			return false;
		}

		#endregion // MoveToGloballyDefinedComplexType

		#region MoveToGloballyDefinedSimpleType

		/// <summary>
		/// Same as the complex-type move but searches top-level simpleType definitions.
		/// </summary>
		private bool MoveToGloballyDefinedSimpleType(ref XPathNavigator navToMove)
		{
            if (HasAttribute("type", navToMove) || HasAttribute("base", navToMove))
			{
				string typeName = navToMove.GetAttribute("type", "");

				if (typeName.Length == 0)
					typeName = navToMove.GetAttribute("base", "");

				string xpath = this.CreateXPathToGloballyDefinedType(typeName, true);

				XPathNodeIterator iter = this.SelectNodeSet(xpath);

				bool success = iter.MoveNext();

				if (success)
					navToMove = iter.Current.Clone();

				return success;
			}

			return false;
		}

		#endregion // MoveToGloballyDefinedSimpleType

		#region MoveToInlineSimpleType

		private static bool MoveToInlineSimpleType(ref XPathNavigator navToMove)
		{
			XPathNodeIterator iter = navToMove.SelectChildren("simpleType", XsdConstraintBase.XsdUri);

			bool success = iter.MoveNext();

			if (success)
				navToMove = iter.Current.Clone();

			return success;
		}

		#endregion // MoveToInlineSimpleType

		#region MoveToInlineValueDeclaration

		/// <summary>
		/// Looks below the node for an element or attribute whose name or ref equals ValueName.
		/// Because || short-circuits, the attribute iterator only advances once the element
		/// iterator is exhausted, so element declarations are scanned before attribute ones.
		/// </summary>
		private bool MoveToInlineValueDeclaration(ref XPathNavigator navToMove)
		{
			XPathNodeIterator elementIter = navToMove.SelectDescendants("element", XsdConstraintBase.XsdUri, false),
							  attributeIter = navToMove.SelectDescendants("attribute", XsdConstraintBase.XsdUri, false);

			while (elementIter.MoveNext() || attributeIter.MoveNext())
			{
				if (elementIter.Current.GetAttribute("name", "") == this.ValueName ||
					elementIter.Current.GetAttribute("ref", "") == this.ValueName)
				{
					navToMove = elementIter.Current.Clone();
					return true;
				}
				else if (attributeIter.Current.GetAttribute("name", "") == this.ValueName ||
					     attributeIter.Current.GetAttribute("ref", "") == this.ValueName)
				{
					navToMove = attributeIter.Current.Clone();
					return true;
				}
			}

			return false;
		}

		#endregion // MoveToInlineValueDeclaration

		#region MoveToRestrictionChild

		private static bool MoveToRestrictionChild(ref XPathNavigator navToMove)
		{
			XPathNodeIterator iter = navToMove.SelectChildren("restriction", XsdConstraintBase.XsdUri);

			bool success = iter.MoveNext();

			if (success)
				navToMove = iter.Current.Clone();

			return success;
		}

		#endregion // MoveToRestrictionChild

		#region MoveToValueDeclarationInGroupOrAttributeGroup

		/// <summary>
		/// Tries a declaration directly below the node, then one reached through group descendants,
		/// then through attributeGroup descendants.
		/// </summary>
		private bool MoveToValueDeclarationInGroupOrAttributeGroup(ref XPathNavigator navToMove)
		{
			if (this.MoveToInlineValueDeclaration(ref navToMove))
				return true;

			if (this.MoveToValueDeclarationInGroupOrAttributeGroupHelper(ref navToMove, "group", XsdNodeType.Group))
				return true;

			if (this.MoveToValueDeclarationInGroupOrAttributeGroupHelper(ref navToMove, "attributeGroup", XsdNodeType.AttributeGroup))
				return true;
			
			return false;
		}

		/// <summary>
		/// For each grouping node, it first searches inside it, then follows its ref to the global
		/// group and searches there through the calling method, which makes the two methods
		/// mutually recursive. The recursive call's return value is not used; only the name of the
		/// node it ends on decides success, and nav changes only on success.
		/// </summary>
		private bool MoveToValueDeclarationInGroupOrAttributeGroupHelper(ref XPathNavigator nav, string groupingLocalName, XsdNodeType groupingNodeType)
		{
			XPathNodeIterator iter = nav.SelectDescendants(groupingLocalName, XsdConstraintBase.XsdUri, false);

			while (iter.MoveNext())
			{
				XPathNavigator result = iter.Current.Clone();
				if (MoveToInlineValueDeclaration(ref result))
				{
					nav = result;
					return true;
				}

				this.MoveToReferencedObject(ref result, groupingNodeType);

				this.MoveToValueDeclarationInGroupOrAttributeGroup(ref result);

				if (result.GetAttribute("name", "") == this.ValueName)
				{
					nav = result;
					return true;
				}
			}

			return false;
		}


		#endregion // MoveToValueDeclarationInGroupOrAttributeGroup

		#endregion NavigationMethods

		#region PredicateMethods

		#region HasExtensionDescendant

		/// <summary>
		/// Exactly one extension descendant counts; zero or several give false.
		/// </summary>
		private static bool HasExtensionDescendant(XPathNavigator nav)
		{
			int count = nav.SelectDescendants("extension", XsdConstraintBase.XsdUri, false).Count;

			return (count == 1);
		}

		#endregion // HasExtensionDescendant

		#region HasReferenceToTargetValue

		/// <summary>
		/// Compares the raw ref text, so a prefixed ref such as "tns:Price" does not equal a
		/// ValueName of "Price".
		/// </summary>
		private bool HasReferenceToTargetValue(XPathNavigator nav)
		{
            if (HasAttribute("ref", nav))
				return (nav.GetAttribute("ref", "") == this.ValueName);

			return false;
		}

		#endregion // HasReferenceToTargetValue

		#region HasRestrictionChild

		/// <summary>
		/// Exactly one restriction child counts; zero or several give false.
		/// </summary>
		private static bool HasRestrictionChild(XPathNavigator nav)
		{
			int count = nav.SelectChildren("restriction", XsdConstraintBase.XsdUri).Count;

			return (count == 1);
		}

		#endregion // HasRestrictionChild

		#region HasSameNameAsTargetValue

		private bool HasSameNameAsTargetValue(XPathNavigator nav)
		{
            if (HasAttribute("name", nav))
				return (nav.GetAttribute("name", "") == this.ValueName);

			return false;
		}

		#endregion // HasSameNameAsTargetValue

		#region TargetValueMightExist

		//General Note about this method: Because theoretically we could run into an unlimited
		//recursion problem if the targetValue was a 'false positive', we use this function to
		//help guard against that.  We actually aren't checking for its complete existence here, 
		//just to see if it even exists as an element or as an attribute.
		//If it doeesn't exist, we simply bail and the targetValue remains at the
		//default value
		private bool TargetValueMightExist
		{
			// Unions element and attribute declarations named after the target at any depth below
			// some parent. For target "Price" and prefix "xs" it matches <xs:element name="Price">
			// anywhere under the schema root.
			get
			{
				string xpath = string.Format("//*/{0}:element[@name=\"{1}\"] | //*/{0}:attribute[@name=\"{1}\"]", this.XsdNamespacePrefix, this.targetValueName);
				XPathNodeIterator valueIter = this.SelectNodeSet(xpath);

				return valueIter.Count > 0;
			}
		}

		#endregion // TargetValueMightExist

		#endregion // PredicateMethods

		#region ManagedType

        /// <summary>
        /// Null when the cleaned type name is not one of the built-in names in typeMap, for example
        /// a user-defined type name.
        /// </summary>
        private Type ManagedType
		{
			get 
			{
				Type mappedType = typeMap[this.XsdTypeName] as Type;

                return mappedType;
            }
		}

		#endregion // ManagedType

        #region XsdTypeName/XsdTypeRestriction

        /// <summary>
        /// Writes "string" back into the field when it is null or empty, so later reads see the
        /// same fallback; the prefixed form is what is stored, and the prefix is removed only on
        /// read.
        /// </summary>
        private string XsdTypeName
		{
			get 
			{	
				if (this.xsdTypeName == null || this.xsdTypeName.Length == 0)
					this.xsdTypeName = "string";

				return XsdConstraintBase.RemoveNamespacePrefix(this.xsdTypeName);
			}
		}

		#endregion // XsdTypeName/XsdTypeRestriction

		#endregion
	}

	#region XsdValueSetConstraint

	/// <summary>
	/// Locates the element that forms a set of values, records how often it may occur and keeps a
	/// navigator to its definition for the value constraints built from it.
	/// </summary>
	public class XsdValueSetConstraint : XsdConstraintBase
	{
		#region Constants and members
		/// <summary>
		/// -1 marks a bound that was never read from the schema; the public properties then report
		/// 1.
		/// </summary>
		private static int NotSet { get { return -1; } }
		/// <summary>
		/// "unbounded" is stored as int.MaxValue, which IsMaxOccurrencesUnbounded compares against.
		/// </summary>
		private static int Unbounded { get { return int.MaxValue; } }

		private bool foundValueSet;
		private int minOccurrences = NotSet;
		private int maxOccurrences = NotSet;
		#endregion // Constants and members
		
		#region Ctor

		public XsdValueSetConstraint(string valueSetName, XPathDocument xpathDoc) 
			: base(valueSetName, xpathDoc)
		{		
		}

		#endregion Ctor
        
        #region GetConstraintsOnXsdValue

        /// <summary>
        /// Returns null when no set was found or the name is null or empty; otherwise it returns a
        /// new constraint object on each call, with nothing cached.
        /// </summary>
        public XsdValueConstraint GetConstraintsOnXsdValue(string xsdValueName)
		{
			if (!this.FoundValueSet)
				return null;

			if (xsdValueName == null || xsdValueName.Length == 0)
				return null;

			XsdValueConstraint valueConstraint = new XsdValueConstraint(xsdValueName, this);

			return valueConstraint;
		}

		#endregion // GetConstraintsOnXsdValue

		#region Base Class Overrides

		/// <summary>
		/// Every element whose name or ref matches is checked, and each one that qualifies
		/// overwrites the min and max from earlier ones, so the last qualifying match in document
		/// order wins.
		/// </summary>
		protected override void ExtractConstraints()
		{
			XPathNodeIterator nodes = this.SelectNodeSet(this.XPathToValueSet);
			while (nodes.MoveNext())
			{
                // Matches that are not elements are skipped, and the scan goes on to the
                // matches listed after them in document order.
                if (XsdConstraintBase.GetNodeType(nodes.Current) != XsdNodeType.Element)
                    continue;

				XPathNavigator nav = nodes.Current.Clone();

				// A clone is passed because IsElementValueSet may move its argument to a
				// referenced declaration, while the occurrences must come from the matching node
				// itself.
				if (this.IsElementValueSet(nav.Clone()))
				{					
					// minOccurs and maxOccurs are read from the node that matched, such as the
					// element carrying the ref, not from the referenced global declaration.
					this.ExtractMinAndMaxOccurrences(nav.Clone());
					this.foundValueSet = true;
				}
			}
		}

		#endregion 
		
		#region Properties

		public bool FoundValueSet
		{
			get		  { return this.foundValueSet; }
		}

		/// <summary>
		/// An unset or unparsable minOccurs reports 1.
		/// </summary>
		public int MinOccurrences
		{
			get { return this.HasMinOccurrences ? minOccurrences : 1; }
		}

		public bool HasMinOccurrences
		{
			get { return minOccurrences != NotSet; }
		}

		public int MaxOccurrences
		{
			get { return this.HasMaxOccurrences ? maxOccurrences : 1; }
		}

		public bool HasMaxOccurrences
		{
			get { return maxOccurrences != NotSet; }
		}
		
		/// <summary>
		/// An unset maxOccurs reports 1, so this is true only after "unbounded" was read.
		/// </summary>
		public bool IsMaxOccurrencesUnbounded
		{
			get { return this.MaxOccurrences == Unbounded; }
		}

		#endregion // Properties
		
		#region Private Methods

		#region XPathToValueSet

		private string XPathToValueSet
		{
			get
			{
				const string xpathString = "//*[@name=\"{0}\"] | //*[@ref=\"{0}\"]";
				return string.Format(xpathString, this.ValueSetName);
			}
		}

		#endregion // XPathToValueSet

		#region ExtractMinAndMaxOccurrences

		/// <summary>
		/// maxOccurs="5" stores 5, "unbounded" stores int.MaxValue, and text that Convert.ToInt32
		/// rejects leaves the field at NotSet so the property reports 1. minOccurs follows the same
		/// rules, including "unbounded".
		/// </summary>
		private void ExtractMinAndMaxOccurrences(XPathNavigator nav)
		{
            string minOccursString = nav.GetAttribute("minOccurs", "");
            string maxOccursString = nav.GetAttribute("maxOccurs", "");
			
			// MinOccurrences...
            if (HasText(minOccursString))
			{
                if (minOccursString == "unbounded")
					this.minOccurrences = XsdValueSetConstraint.Unbounded;
				else
				{
					try
					{
                        this.minOccurrences = Convert.ToInt32(minOccursString);
					}
					catch
					{
						// Don't think a message or a fail should
						// kill it though because it will default to 
						// 1
					}
				}
			}

			// MaxOccurrences...
            if (HasText(maxOccursString))
			{
                if (maxOccursString == "unbounded")
				{
					this.maxOccurrences = XsdValueSetConstraint.Unbounded;
					return;
				}

				try
				{
                    this.maxOccurrences = Convert.ToInt32(maxOccursString);
				}
				catch
				{
					// Don't think a message or a fail should
					// kill it though because it will default to 
					// 1
				}
			}
		}

		#endregion // ExtractMinAndMaxOccurrences

		#region IsElementValueSet

		/// <summary>
		/// A ref with a non-default maxOccurs counts as a set at once, without storing a definition
		/// navigator. Otherwise any ref is followed to the global element, that node is stored as
		/// the definition even when it is not complex, and the result is whether its type is
		/// complex.
		/// </summary>
		private bool IsElementValueSet(XPathNavigator nav)
		{
            if (HasAttribute("ref", nav))
			{
				// maxOccurrences has been set on the ref'd object
                if (HasNonDefaultMaxOccurs(nav))
					return true;

				MoveToReferencedObject(ref nav, XsdNodeType.Element);
			}

			this.XPathNavigatorToValueSetDefinition = nav.Clone();

			return this.IsDataTypeComplex(nav);
		}

		#endregion // IsElementValueSet

		#endregion // Private Methods
	}
	#endregion // XsdValueSetConstraint
}
