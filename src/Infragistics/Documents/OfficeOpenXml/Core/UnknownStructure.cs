/*
 * Keeps a tree of XML elements as read: each UnknownElementCache holds its name, text value,
 * attributes, child elements and an opaque round-trip tag, and UnknownStructure wraps the root
 * element. The lookup methods convert each stored name with GetStrictQualifiedName and compare it
 * by string equality with the name the caller passes. The caller must therefore pass that joined
 * form, for example "uri/local", or just the local name when there is no namespace.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	#region Using directives

	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;

	#endregion // Using directives
	[DebuggerDisplay( "UnknownElementCache: {_elementName}" )]
	internal class UnknownElementCache
	{
		#region Private Vars

		private List<AttributeValue> _attributes;
		private List<UnknownElementCache> _children;
		private readonly QualifiedNameInfo _elementName;
		private object _roundTripTag;		// cached round trip object		

		private string _value;

		#endregion // Private Vars

		#region Constructor

		public UnknownElementCache( QualifiedNameInfo elementName, string value )
		{
			_elementName = elementName;
			_value = value;
		}
		#endregion
		#region GetAttribute
		/// <summary>
		/// Returns the first attribute whose converted name matches, or null when none does.
		/// Reading Attributes here creates an empty list if there was none.
		/// </summary>
		public AttributeValue? GetAttribute( string strictAttributeName, OfficeDocumentManager documentManager )
		{
			foreach ( AttributeValue attributeValue in this.Attributes )
			{
				QualifiedNameInfo attributeName = attributeValue.AttributeName;
				if ( attributeName.GetStrictQualifiedName( documentManager ) == strictAttributeName )
					return attributeValue;
			}
			return null;
		}
		#endregion //GetAttribute

		#region GetChild

		public UnknownElementCache GetChild( string strictElementName, OfficeDocumentManager documentManager )
		{
			// Returns null when no child matches. Going through Children allocates the list even
			// for a pure lookup.
			return Children.FirstOrDefault( e => { var elementName = e.ElementName; return elementName.GetStrictQualifiedName( documentManager ) == strictElementName; } );
		}

		#endregion		// GetChild

		#region GetChildren

		public IEnumerable<UnknownElementCache> GetChildren( string strictElementName, OfficeDocumentManager documentManager )
		{
			return Children.Where( e => { var elementName = e.ElementName; return elementName.GetStrictQualifiedName( documentManager ) == strictElementName; } );
		}

		#endregion		// GetChildren

		#region GetDescendants

		/// <summary>
		/// Walks the tree depth-first and yields a match before its own descendants. The walk still
		/// descends into matching children, so nested matches are all returned. Evaluation is lazy,
		/// and each level adds a nested iterator.
		/// </summary>
		public IEnumerable<UnknownElementCache> GetDescendants( string strictElementName, OfficeDocumentManager documentManager )
		{
			foreach ( UnknownElementCache child in Children )
			{
				var elementName = child.ElementName;
				if ( elementName.GetStrictQualifiedName( documentManager ) == strictElementName )
					yield return child;

				foreach ( UnknownElementCache descendant in child.GetDescendants( strictElementName, documentManager ) )
					yield return descendant;
			}
		}

		#endregion		// GetDescendants

		#region Attributes

		public List<AttributeValue> Attributes
		{
			get
			{
				if ( _attributes == null )
					_attributes = new List<AttributeValue>( );
				return _attributes;
			}
		}

		/// <summary>
		/// Reads the field directly so that the check does not allocate a list the way the
		/// Attributes getter would.
		/// </summary>
		public bool HasAttributes { get { return _attributes != null && _attributes.Count > 0; } }

		#endregion // Attributes

		#region Children

		public List<UnknownElementCache> Children
		{
			get
			{
				if ( _children == null )
					_children = new List<UnknownElementCache>( );
				return _children;
			}
		}

		/// <summary>
		/// Like HasAttributes, this avoids creating the list just to test for children.
		/// </summary>
		public bool HasChildren { get { return _children != null && _children.Count > 0; } }

		#endregion // Children

		#region Name

		public QualifiedNameInfo ElementName { get { return _elementName; } }

		#endregion //Name

		#region RoundTripTag

		public object RoundTripTag
		{
			get { return _roundTripTag; }
			set { _roundTripTag = value; }
		}

		#endregion //RoundTripTag

		#region Value

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion // Value

	}
	/// <summary>
	/// Only holds the root element; the constructor accepts any value, null included.
	/// </summary>
	internal class UnknownStructure
	{
		#region Private Vars

		private readonly UnknownElementCache _rootElement;

		#endregion // Private Vars

		#region Constructor

		public UnknownStructure( UnknownElementCache rootElement )
		{
			_rootElement = rootElement;
		}

		#endregion // Constructor

		#region Properties

		public UnknownElementCache RootElement { get { return _rootElement; } }

		#endregion // Properties
	}
}
