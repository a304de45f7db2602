using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	/// <summary>
	/// Manages calculation chain parts for <see cref="ExcelDocumentManager"/>.
	/// </summary>
	/// <remarks>
	/// <para class="body">The Calculation Chain part contains information about the specific order in which formulas will be calculated.</para>
	/// </remarks>
	internal abstract class CalcChainPartManager : XmlPartManagerBase
	{
		#region Private/Internal constants

		/// <summary>
		/// The default content type value for a document containing the Calculation Chain part.
		/// </summary>
		public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.spreadsheetml.calcChain+xml";

		/// <summary>
		/// The default part name for the Calculation Chain part.
		/// </summary>
		public const string DefaultPartName = "/xl/calcChain.xml";

		/// <summary>
		/// The default relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/calcChain";

		/// <summary>
		/// The Strict OOXML relationship type value for a relationship from the Excel 2007 document part to another part that contains this part.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The relationship type value must be the same as that used in Mirosoft Office 2007, otherwise Excel may not open the file.</para>
		/// </remarks>
		public const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/calcChain";


		#endregion //Private/Internal constants

		#region PartManagerBase Members

		/// <summary>
		/// Gets the content type of the part within a document package.
		/// </summary>
		public sealed override string ContentType
		{
			get
			{
				// One fixed content type, whatever the conformance.
				return CalcChainPartManager.ContentTypeValue;
			}
		}

		/// <summary>
		/// Gets the name of the part within the document package.
		/// </summary>
		public override sealed string GetPartName( OfficeApplication application )
		{
			// If the application is not Excel
			if ( application != OfficeApplication.Excel )
			{
				// This part manager is not used by other applications
				return null;
			}

			// Return the spec-defined name of this part within an Excel package
			return CalcChainPartManager.DefaultPartName;
		}

		/// <summary>
		/// Gets the relationship type to use in the relationship of a document part to another part that contains this part manager's part.
		/// </summary>
		public sealed override string GetRelationshipType( ST_ConformanceClass conformance )
		{
			// Unknown conformance values fall through to the transitional type below.
			switch ( conformance )
			{
				case ST_ConformanceClass.transitional:
					{
						return CalcChainPartManager.RelationshipTypeValueTransitional;
					}

				case ST_ConformanceClass.strict:
					{
						return CalcChainPartManager.RelationshipTypeValueStrict;
					}
			}

			// Default for values outside transitional and strict.
			return CalcChainPartManager.RelationshipTypeValueTransitional;
		}

		/// <summary>
		/// Returns true if the part name of this part manager is numbered
		/// </summary>
		public sealed override bool IsNumbered
		{
			get
			{
				// Only one calculation chain exists per package, so its name is not numbered.
				return false;
			}
		}

		#endregion  //PartManagerBase Members
	}
}
