/*
 * Abstract part managers for five WordprocessingML package parts: the main document, the graphic
 * frame document, numbering, settings and styles. Each one fixes its content type and part name
 * and picks its relationship type from the conformance class. GetPartName returns the fixed path
 * only for the Word application and null for any other. Strict conformance selects the
 * purl.oclc.org URI, while transitional and any other value fall back to the
 * schemas.openxmlformats.org URI. Only the graphic frame manager defines a single relationship
 * type for every conformance class.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.PartManagers
{
	#region [Class: DocumentPartManager]

	/// <summary>
	/// Manager for the main document part; its two relationship type constants are also what
	/// WordDocumentManager.GetConformance matches to tell strict from transitional when loading.
	/// </summary>
	internal abstract class DocumentPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml";
		public const string DefaultPartName = "/word/document.xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument";

		protected DocumentPartManager()
		{
		}

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		/// <summary>
		/// Not sealed, unlike ContentType, GetPartName and GetRelationshipType, so derived managers
		/// may override it.
		/// </summary>
		public override bool IsNumbered
		{
			get { return false; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			// Any application other than Word gets null.
			if (application == OfficeApplication.Word)
				return DefaultPartName;

			return null;
		}

		/// <summary>
		/// Any value that is neither transitional nor strict, such as an undefined cast value,
		/// falls to the default branch and is treated as transitional.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;

				case ST_ConformanceClass.strict:
					return RelationshipTypeValueStrict;

				default:
					return RelationshipTypeValueTransitional;
			}
		}
	}

	#endregion [Class: DocumentPartManager]

	#region [Class: GraphicFrameDocPartManager]

	/// <summary>
	/// Manager for the graphic frame document part; only a transitional relationship type is
	/// defined.
	/// </summary>
	internal abstract class GraphicFrameDocPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.ms-office.DrsE2oDoc+xml";
		public const string DefaultPartName = "/drs/e2oDoc.xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/graphicFrameDoc";

		protected GraphicFrameDocPartManager()
		{
		}

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		public override bool IsNumbered
		{
			get { return false; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			// Returns the path only for Word; any other application gets null.
			if (application == OfficeApplication.Word)
				return DefaultPartName;

			return null;
		}

		/// <summary>
		/// The same relationship type is used for every conformance class.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			return RelationshipTypeValueTransitional;
		}
	}

	#endregion [Class: GraphicFrameDocPartManager]

	#region [Class: NumberingPartManager]

	/// <summary>
	/// Numbering part manager; it follows the same pattern as DocumentPartManager, with only its
	/// constants different.
	/// </summary>
	internal abstract class NumberingPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml";
		public const string DefaultPartName = "/word/numbering.xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/numbering";

		protected NumberingPartManager()
		{
		}

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		public override bool IsNumbered
		{
			get { return false; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			if (application == OfficeApplication.Word)
				return DefaultPartName;

			return null;
		}

		/// <summary>
		/// Strict selects the purl URI; every other value returns the transitional one.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;

				case ST_ConformanceClass.strict:
					return RelationshipTypeValueStrict;

				default:
					return RelationshipTypeValueTransitional;
			}
		}
	}

	#endregion [Class: NumberingPartManager]

	#region [Class: SettingsPartManager]

	/// <summary>
	/// Settings part manager; it has the same structure, with settings-specific constants.
	/// </summary>
	internal abstract class SettingsPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml";
		public const string DefaultPartName = "/word/settings.xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/settings";

		protected SettingsPartManager()
		{
		}

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		public override bool IsNumbered
		{
			get { return false; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			if (application == OfficeApplication.Word)
				return DefaultPartName;

			return null;
		}

		/// <summary>
		/// Same mapping as the other managers: strict gives the purl URI, and anything else gives
		/// the transitional URI.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;

				case ST_ConformanceClass.strict:
					return RelationshipTypeValueStrict;

				default:
					return RelationshipTypeValueTransitional;
			}
		}
	}

	#endregion [Class: SettingsPartManager]

	#region [Class: StylesPartManager]

	/// <summary>
	/// Styles part manager; it has the same structure, with styles-specific constants.
	/// </summary>
	internal abstract class StylesPartManager : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml";
		public const string DefaultPartName = "/word/styles.xml";
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/styles";

		protected StylesPartManager()
		{
		}

		public sealed override string ContentType
		{
			get { return ContentTypeValue; }
		}

		public override bool IsNumbered
		{
			get { return false; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			if (application == OfficeApplication.Word)
				return DefaultPartName;

			return null;
		}

		/// <summary>
		/// Strict selects the purl URI; transitional and any unexpected value return the
		/// transitional URI.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;

				case ST_ConformanceClass.strict:
					return RelationshipTypeValueStrict;

				default:
					return RelationshipTypeValueTransitional;
			}
		}
	}

	#endregion [Class: StylesPartManager]
}
