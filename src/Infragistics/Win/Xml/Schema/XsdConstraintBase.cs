/*
 * Base for types that read constraints of a value set, or of one value inside it, from an XML
 * Schema held in an XPathDocument. The constructor stores the document and names and then calls
 * ExtractConstraints on the subclass. Queries are built as XPath strings that use the prefix the
 * schema element binds to the XSD namespace. They are run against the whole document through
 * SelectNodeSet. Helpers follow "ref" attributes to global declarations and sort referenced types
 * as primitive or complex. A type counts as primitive when no element in the document has that
 * name.
 */
using System;
using System.Xml.XPath;

namespace Infragistics.Win.Xml.Schema {
	public abstract class XsdConstraintBase {
		protected readonly string targetValueName;
		private readonly string targetValueSetName;
		protected readonly ValueConstraint valueConstraint;
		private readonly XPathDocument xpathDoc;
		private XPathNavigator xpathNavigatorToValueSetDefinition;
		private string xsdNamespacePrefix;
		protected abstract void ExtractConstraints();
		/// <summary>
		/// ExtractConstraints runs last, after every field is set, so an override can use the
		/// document, the names, the navigator and valueConstraint.
		/// </summary>
		internal XsdConstraintBase(string valueSetName, string valueName, XPathDocument xpathDoc, XPathNavigator xpathNavigatorToValueSetDefinition) : base() {
			this.targetValueSetName = valueSetName;
			this.targetValueName = valueName;
			this.xpathDoc = xpathDoc;
			this.xpathNavigatorToValueSetDefinition = xpathNavigatorToValueSetDefinition;
			this.valueConstraint = new ValueConstraint();
			this.ExtractConstraints();
		}
		/// <summary>
		/// Used at the value-set level, with no value name and no navigator to a definition.
		/// </summary>
		public XsdConstraintBase(string valueSetName, XPathDocument xpathDoc) : this(valueSetName, null, xpathDoc, null) {
		}
		/// <summary>
		/// Used for a value inside an existing value set; it takes that set's name, document and
		/// definition navigator.
		/// </summary>
		public XsdConstraintBase(string valueName, XsdValueSetConstraint valueSetConstraint) : this(valueSetConstraint.ValueSetName, valueName, valueSetConstraint.XPathDocument, valueSetConstraint.XPathNavigatorToValueSetDefinition) {
		}
		public string ValueSetName {
			get {
				return this.targetValueSetName;
			}
		}
		/// <summary>
		/// Searches depth-first through children and then siblings, moving nav as it goes; on
		/// success nav stays on the schema element. Siblings are also reached by recursion, so the
		/// call depth grows with the sibling count.
		/// </summary>
		private bool FindSchemaNode(XPathNavigator nav) {
			if (nav.LocalName == "schema") {
				return true;
			} else {
				if (nav.MoveToFirstChild()) {
					if (this.FindSchemaNode(nav)) {
						return true;
					}
					nav.MoveToParent();
				}
				if (nav.MoveToNext()) {
					if (this.FindSchemaNode(nav)) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Any name that is not listed, including "attribute" itself, maps to Attribute, so callers
		/// cannot tell an unknown node from an attribute.
		/// </summary>
		internal static XsdNodeType GetNodeType(XPathNavigator nav) {
			string nodeName = nav.LocalName;
			XsdNodeType returnValue;
			switch (nodeName) {
				case "attribute":
					returnValue = XsdNodeType.Attribute;
					break;
				case "attributeGroup":
					returnValue = XsdNodeType.AttributeGroup;
					break;
				case "complexType":
					returnValue = XsdNodeType.ComplexType;
					break;
				case "element":
					returnValue = XsdNodeType.Element;
					break;
				case "extension":
					returnValue = XsdNodeType.Extension;
					break;
				case "group":
					returnValue = XsdNodeType.Group;
					break;
				case "restriction":
					returnValue = XsdNodeType.Restriction;
					break;
				case "simpleType":
					returnValue = XsdNodeType.SimpleType;
					break;
				default:
					returnValue = XsdNodeType.Attribute;
					break;
			}
			return returnValue;
		}
		private static string GetReferencedTypeName(XPathNavigator nav) {
			string typeName;
			if (HasAttribute("type", nav)) {
				typeName = nav.GetAttribute("type", "");
			} else {
				// Extension and Restriction nodes use a 'base' attribute instead
				typeName = nav.GetAttribute("base", "");
			}
			// A built-in type keeps the XSD namespace's prefix, so it never matches a name in the
			// document and stays primitive; any other prefix is removed.
			int colon = typeName.IndexOf(':');
			// Example: with xmlns:xs bound to the XSD namespace, "xs:string" comes back unchanged,
			// while "tns:Address" becomes "Address".
			if (colon > 0 && nav.LookupNamespace(typeName.Substring(0, colon)) == XsdUri) {
				return typeName;
			}
			return XsdConstraintBase.RemoveNamespacePrefix(typeName);
		}
		/// <summary>
		/// Acts only when the node has a non-empty "ref" attribute and the target type is one of
		/// the four global kinds. On a match, navToMove is replaced by a clone of the first
		/// matching declaration; otherwise it is left where it was.
		/// </summary>
		internal bool MoveToReferencedObject(ref XPathNavigator navToMove, XsdNodeType targetType) {
			if (HasAttribute("ref", navToMove)) {
				string referencedObjectName = navToMove.GetAttribute("ref", "");
				string xpathQuery = null;
				switch (targetType) {
					case XsdNodeType.Attribute:
						xpathQuery = this.CreateXPathToGlobalAttribute(referencedObjectName);
						break;
					case XsdNodeType.AttributeGroup:
						xpathQuery = this.CreateXPathToGlobalAttributeGroup(referencedObjectName);
						break;
					case XsdNodeType.Element:
						xpathQuery = this.CreateXPathToGlobalElement(referencedObjectName);
						break;
					case XsdNodeType.Group:
						xpathQuery = this.CreateXPathToGlobalGroup(referencedObjectName);
						break;
					default:
						return false;
				}
				XPathNodeIterator nodes = this.SelectNodeSet(xpathQuery);
				bool ret = nodes.MoveNext();
				if (ret) {
					navToMove = nodes.Current.Clone();
				}
				return ret;
			}
			return false;
		}
		internal static bool HasAttribute(string attributeName, XPathNavigator nav) {
			if (attributeName == null || nav == null) {
				return false;
			}
			// An attribute that is missing and one set to an empty string both count as absent.
			string attrValue = nav.GetAttribute(attributeName, "");
			return XsdConstraintBase.HasText(attrValue);
		}
		internal static bool HasInlineComplexTypeDefinition(XPathNavigator nav) {
			// Looks only at direct children in the XSD namespace, so deeper definitions are not
			// seen.
			int count = nav.SelectChildren("complexType", XsdConstraintBase.XsdUri).Count;
			return count > 0;
		}
		internal static bool HasInlineDefinition(XPathNavigator nav) {
			return XsdConstraintBase.HasInlineComplexTypeDefinition(nav) || XsdConstraintBase.HasInlineSimpleTypeDefinition(nav);
		}
		internal static bool HasInlineSimpleTypeDefinition(XPathNavigator nav) {
			int count = nav.SelectChildren("simpleType", XsdConstraintBase.XsdUri).Count;
			return count > 0;
		}
		internal static bool HasNonDefaultMaxOccurs(XPathNavigator nav) {
			string maxOccurs = nav.GetAttribute("maxOccurs", "");
			return XsdConstraintBase.IsMaxOccursGreaterThanOne(maxOccurs);
		}
		internal static bool HasText(string s) {
			return s != null && s.Length > 0;
		}
		/// <summary>
		/// With no type or base, only an inline complexType child makes the type complex. Otherwise
		/// the first named definition found decides, simpleType giving false and complexType true;
		/// if no definition decides, the inline check is used.
		/// </summary>
		internal bool IsDataTypeComplex(XPathNavigator nav) {
			if (nav == null) {
				return false;
			}
			bool hasTypeAttribute = XsdConstraintBase.HasAttribute("type", nav);
			bool hasBaseAttribute = XsdConstraintBase.HasAttribute("base", nav);
			if (!hasTypeAttribute && !hasBaseAttribute) {
				return XsdConstraintBase.HasInlineComplexTypeDefinition(nav);
			}
			if (this.IsDataTypePrimitive(nav)) {
				return false;
			}
			string parentTypeName = XsdConstraintBase.GetReferencedTypeName(nav);
			string xpathQuery = this.CreateXPathToDataTypeDefinition(parentTypeName);
			XPathNodeIterator dataTypeNodes = this.SelectNodeSet(xpathQuery);
			while (dataTypeNodes.MoveNext()) {
				string typeDefinitionName = XsdConstraintBase.RemoveNamespacePrefix(dataTypeNodes.Current.Name);
				if (typeDefinitionName == "simpleType") {
					return false;
				}
				if (typeDefinitionName == "complexType") {
					return true;
				}
			}
			return XsdConstraintBase.HasInlineComplexTypeDefinition(nav);
		}
		internal bool IsDataTypePrimitive(XPathNavigator nav) {
			string parentTypeName = XsdConstraintBase.GetReferencedTypeName(nav);
			// With no referenced name, a node is primitive only when it has no inline simple or
			// complex type.
			if (!XsdConstraintBase.HasText(parentTypeName)) {
				return !XsdConstraintBase.HasInlineDefinition(nav);
			}
			return this.IsDataTypePrimitive(parentTypeName);
		}
		internal bool IsDataTypePrimitive(string typeName) {
			string xpathQuery = this.CreateXPathToDataTypeDefinition(typeName);
			// Any element anywhere with a matching @name makes the type non-primitive, not only
			// type definitions.
			return this.SelectNodeSet(xpathQuery).Count == 0;
		}
		/// <summary>
		/// "unbounded" gives true; "2" gives true and "1" false; text that is not a number or that
		/// overflows an int is caught and gives false.
		/// </summary>
		internal static bool IsMaxOccursGreaterThanOne(string maxOccurs) {
			if (!XsdConstraintBase.HasText(maxOccurs)) {
				return false;
			}
			try {
				if (maxOccurs == "unbounded") {
					return true;
				}
				int count = System.Convert.ToInt32(maxOccurs);
				return count > 1;
			} catch (Exception) {
			}
			return false;
		}
		internal static string RemoveNamespacePrefix(string qname) {
			if (!XsdConstraintBase.HasText(qname)) {
				return qname;
			}
			string value = qname;
			// Only a name with exactly one colon is changed: "a:b:c" is returned as it is, and
			// null or empty input comes back unchanged.
			string[] strings = value.Split(':');
			if (strings.Length == 2) {
				value = strings[1];
			}
			return value;
		}
		internal XPathNodeIterator SelectNodeSet(string xpathQuery) {
			// A new navigator on the document root makes every query absolute, so a navigator's
			// current position does not change the result.
			XPathNavigator navToQuery = this.xpathDoc.CreateNavigator();
			XPathExpression nodesToFindExpression = navToQuery.Compile(xpathQuery);
			System.Xml.XmlNamespaceManager namespaces = new System.Xml.XmlNamespaceManager(navToQuery.NameTable);
			// The prefix is registered so that the "{0}:" steps in the global queries resolve to
			// the XSD namespace.
			namespaces.AddNamespace(this.XsdNamespacePrefix, XsdUri);
			nodesToFindExpression.SetContext(namespaces);
			XPathNodeIterator nodesToFind = navToQuery.Select(nodesToFindExpression);
			return nodesToFind;
		}
		private string CreateXPathToDataTypeDefinition(string typeName) {
			return string.Format("//*[@name=\"{0}\"]", typeName);
		}
		private string CreateXPathToGlobalAttribute(string attributeName) {
			// Matches only top-level declarations, meaning direct children of a schema element;
			// the same holds for the three queries below.
			return string.Format("//{0}:schema/{0}:attribute[@name=\"{1}\"]", this.XsdNamespacePrefix, attributeName);
		}
		private string CreateXPathToGlobalAttributeGroup(string attributeGroupName) {
			return string.Format("//{0}:schema/{0}:attributeGroup[@name=\"{1}\"]", this.XsdNamespacePrefix, attributeGroupName);
		}
		private string CreateXPathToGlobalElement(string elementName) {
			return string.Format("//{0}:schema/{0}:element[@name=\"{1}\"]", this.XsdNamespacePrefix, elementName);
		}
		private string CreateXPathToGlobalGroup(string groupName) {
			return string.Format("//{0}:schema/{0}:group[@name=\"{1}\"]", this.XsdNamespacePrefix, groupName);
		}
		internal XPathNavigator XPathNavigatorToValueSetDefinition {
			get {
				return this.xpathNavigatorToValueSetDefinition;
			}
			set {
				this.xpathNavigatorToValueSetDefinition = value;
			}
		}
		internal XPathDocument XPathDocument {
			get {
				return this.xpathDoc;
			}
		}
		internal string XsdNamespacePrefix {
			get {
				// The lookup runs once and the result is cached. For example, xmlns:xs bound to
				// the XSD URI on the schema element gives "xs".
				if (this.xsdNamespacePrefix == null) {
					XPathNavigator nav = this.xpathDoc.CreateNavigator();
					this.FindSchemaNode(nav);
					if (nav.MoveToFirstNamespace(XPathNamespaceScope.All)) {
						do {
							if (nav.Value == XsdConstraintBase.XsdUri) {
								this.xsdNamespacePrefix = nav.Name;
								break;
							}
						} while (nav.MoveToNextNamespace(XPathNamespaceScope.All));
					}
				}
				// When no prefix is found, empty is stored, so the document is not searched again
				// on the next call.
				if (this.xsdNamespacePrefix == null) {
					this.xsdNamespacePrefix = string.Empty;
				}
				return this.xsdNamespacePrefix;
			}
		}
		internal static string XsdUri {
			get {
				return "http://www.w3.org/2001/XMLSchema";
			}
		}
	}
}
