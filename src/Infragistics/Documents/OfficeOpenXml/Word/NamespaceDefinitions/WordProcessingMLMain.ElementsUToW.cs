using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{

	/// <summary>
	/// WordProcessingML Namespace
	/// </summary>
	/// <remarks>
	/// <para class="body">This class provides XmlNamespaceDefinitionBase type-safe methods for reading and writing each element and attribute type 
	/// of the WordProcessingML Namespace. This class also defines constants for the namespace and any xml qualified names 
	/// related to this namespace. The &lt;see cref="WordProcessingMLMain.Instance"/&gt; static property can be passed to the 
	/// &lt;see cref="Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase.XmlReadManager"/&gt; 
	/// and &lt;see cref="Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase.XmlWriteManager"/&gt; property to allow
	/// the managers to access the methods in this namespace. This class also contains static methods for reading and 
	/// writing each element type of the namespace.</para>
	/// </remarks>
	internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Gets the singleton instance of the WordProcessingMLMain namespace.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="XmlPartManagerBase.XmlReadManager"/> or <see cref="XmlPartManagerBase.XmlWriteManager"/> property can be
		/// set to the <see cref="WordProcessingMLMain.Instance"/> property value in order to make any of the type-safe routines in 
		/// the WordProcessingMLMain namespace class accessible.
		/// </para>
		/// </remarks>
		public static readonly WordProcessingMLMain Instance = new WordProcessingMLMain();

		#region UIPriority

		/// <summary>
		/// Writes an element of type <see cref="ST_DecimalNumber"/> in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager to write the element.</param>
		/// <param name="valValue"><see cref="ST_DecimalNumber"/> allowed value for uiPriority</param>
		public static void WriteUIPriorityElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			// Write the given value with type ST_DecimalNumber
			WriteCT_DecimalNumberElement( partManager, uiPriority, valValue );
		}
		#endregion //UIPriority

		#region UnhideWhenUsed

		/// <summary>
		/// Reads an element of type bool in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">bool extracted from the Xml Stream</param>
		public static void ReadUnhideWhenUsedElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// Read the next CT_OnOff element from the Xml Stream
			ReadCT_OnOffElement( partManager, WordProcessingMLMain.unhideWhenUsed, out valValue );
		}

		/// <summary>
		/// Writes an element of type bool in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">bool to write to the Xml Stream</param>
		public static void WriteUnhideWhenUsedElement( XmlPartManagerBase partManager, bool valValue )
		{
			// write the CT_OnOff element to output stream
			WriteCT_OnOffElement( partManager, WordProcessingMLMain.unhideWhenUsed, valValue );
		}
		#endregion //UnhideWhenUsed

		#region VAlign

		/// <summary>
		/// Reads an element of type ST_VerticalJc in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">ST_VerticalJc extracted from the Xml Stream</param>
		public static void ReadVAlignElement( XmlPartManagerBase partManager, out ST_VerticalJc valValue )
		{
			// Starts at center so an element that omits val, or carries no attributes at all,
			// still yields a defined alignment.
			valValue = ST_VerticalJc.center; //spec-defined default value
			// Every attribute is scanned and a later val overwrites an earlier one, so the last
			// val wins when duplicates appear.
			foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// Names are compared in their strict qualified form, so a transitional and a
				// strict document match the same constant.
				string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( attrName == WordProcessingMLMain.val )
				{
					// Convert the value of the val attribute from the text format to a ST_VerticalJc
					valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attrVal.Value, valValue );
				}
			}
		}

		/// <summary>
		/// Writes an element of type ST_VerticalJc in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">ST_VerticalJc to write to the Xml Stream</param>
		public static void WriteVAlignElement( XmlPartManagerBase partManager, ST_VerticalJc valValue )
		{
			// Write start of vAlign element
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.vAlign, "w" );

			// The enum is turned into its attribute text before writing; the element is left open
			// here and is closed by the caller.
			string valString = XmlNamespaceDefinitionBase.GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valString );
		}
		#endregion //VAlign

		#region Vanish

		/// <summary>
		/// Reads an element of type bool in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">bool extracted from the Xml Stream</param>
		public static void ReadVanishElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// Read the next CT_OnOff element from the Xml Stream
			ReadCT_OnOffElement( partManager, WordProcessingMLMain.vanish, out valValue );
		}

		/// <summary>
		/// Writes an element of type bool in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">bool to write to the Xml Stream</param>
		public static void WriteVanishElement( XmlPartManagerBase partManager, bool valValue )
		{
			// write the CT_OnOff element to output stream
			WriteCT_OnOffElement( partManager, WordProcessingMLMain.vanish, valValue );
		}
		#endregion //Vanish

		#region VertAlign

		/// <summary>
		/// Reads an element of type ST_VerticalAlignRun in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">ST_VerticalAlignRun extracted from the Xml Stream</param>
		public static void ReadVertAlignElement( XmlPartManagerBase partManager, out ST_VerticalAlignRun valValue )
		{
			// An absent val leaves the run on baseline rather than an arbitrary enum member.
			valValue = ST_VerticalAlignRun.baseline; //spec-defined default value
			// Attributes other than val are ignored, and an unparsable val is handled by the parse
			// helper, which receives the current value as its fallback.
			foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( attrName == WordProcessingMLMain.val )
				{
					// Convert the value of the val attribute from the text format to a ST_VerticalAlignRun
					valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attrVal.Value, valValue );
				}
			}
		}

		/// <summary>
		/// Writes an element of type ST_VerticalAlignRun in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">ST_VerticalAlignRun to write to the Xml Stream</param>
		public static void WriteVertAlignElement( XmlPartManagerBase partManager, ST_VerticalAlignRun valValue )
		{
			// Write start of w:vertAlign element
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.vertAlign, "w" );

			// The element stays open after the attribute, so the caller must write the end
			// element.
			string valString = XmlNamespaceDefinitionBase.GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valString );
		}
		#endregion //VertAlign

		#region VMerge

		/// <summary>
		/// Reads an element of type ST_Merge in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">ST_Merge extracted from the Xml Stream</param>
		public static void ReadVMergeElement( XmlPartManagerBase partManager, out ST_Merge valValue )
		{
			// An empty vMerge with no val means continue, so a bare element joins the cell above
			// instead of starting a merge.
			valValue = ST_Merge._continue; //spec-defined default value
			// A later val attribute overwrites any earlier one; only val is examined.
			foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				if ( attrName == WordProcessingMLMain.val )
				{
					// Convert the value of the val attribute from the text format to a ST_Merge
					valValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue( attrVal.Value, valValue );
				}
			}
		}

		/// <summary>
		/// Writes an element of type ST_Merge in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">ST_Merge to write to the Xml Stream</param>
		public static void WriteVMergeElement( XmlPartManagerBase partManager, ST_Merge valValue )
		{
			// Write start of w:vMerge element
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.vMerge, "w" );

			// The caller closes this element; writing more attributes is still possible after this
			// line.
			string valString = XmlNamespaceDefinitionBase.GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valString );
		}
		#endregion //VMerge

		#region WAfter

		/// <summary>
		/// Reads an element of type CT_TblWidth in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="wValue"> extracted from the Xml Stream</param>
		/// <param name="typeValue"> extracted from the Xml Stream</param>
		public static void ReadWAfterElement( XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue )
		{
			// The trailing true is passed through to the shared table width reader, unlike the
			// write path which takes no such flag.
			ReadCT_TblWidthElement( partManager, WordProcessingMLMain.wAfter, out wValue, out typeValue, true );
		}

		/// <summary>
		/// Writes an element of type CT_TblWidth in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="wValue"> to write to the Xml Stream</param>
		/// <param name="typeValue"> to write to the Xml Stream</param>
		public static void WriteWAfterElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			// Shares the CT_TblWidth writer; only the element name differs from the wBefore case.
			WriteCT_TblWidthElement( partManager, WordProcessingMLMain.wAfter, wValue, typeValue );
		}
		#endregion //WAfter

		#region WBefore

		/// <summary>
		/// Reads an element of type CT_TblWidth in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="wValue"> extracted from the Xml Stream</param>
		/// <param name="typeValue"> extracted from the Xml Stream</param>
		public static void ReadWBeforeElement( XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue )
		{
			// Same reader and flag as wAfter; only the element name differs.
			ReadCT_TblWidthElement( partManager, WordProcessingMLMain.wBefore, out wValue, out typeValue, true );
		}

		/// <summary>
		/// Writes an element of type CT_TblWidth in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="wValue"> to write to the Xml Stream</param>
		/// <param name="typeValue"> to write to the Xml Stream</param>
		public static void WriteWBeforeElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			// Shares the CT_TblWidth writer with wAfter.
			WriteCT_TblWidthElement( partManager, WordProcessingMLMain.wBefore, wValue, typeValue );
		}
		#endregion //WBefore

		#region WebHidden

		/// <summary>
		/// Reads an element of type bool in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">bool extracted from the Xml Stream</param>
		public static void ReadWebHiddenElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// Read the next CT_OnOff element from the Xml Stream
			ReadCT_OnOffElement( partManager, WordProcessingMLMain.webHidden, out valValue );
		}

		/// <summary>
		/// Writes an element of type bool in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">bool to write to the Xml Stream</param>
		public static void WriteWebHiddenElement( XmlPartManagerBase partManager, bool valValue )
		{
			// write the CT_OnOff element to output stream
			WriteCT_OnOffElement( partManager, WordProcessingMLMain.webHidden, valValue );
		}
		#endregion //WebHidden

		#region W

		/// <summary>
		/// Reads an element of type ST_TextScale in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">ST_TextScale extracted from the Xml Stream</param>
		public static void ReadWElement( XmlPartManagerBase partManager, out ST_TextScale valValue )
		{
			// This type has no default for a missing val, so the result is the zeroed struct until
			// a val is found.
			valValue = default(ST_TextScale); //no attribute-defined default
			foreach ( AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string attrName = attrVal.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				// Parsing depends on the document's conformance, so the same text may be read
				// differently in strict and transitional files.
				if ( attrName == WordProcessingMLMain.val )
				{
					// Convert the value of the val attribute from the text format to a ST_TextScale
					valValue = ST_TextScale.Parse( attrVal.Value, partManager.DocumentManager.Conformance );
				}
			}
		}

		/// <summary>
		/// Writes an element of type ST_TextScale in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">ST_TextScale to write to the Xml Stream</param>
		public static void WriteWElement( XmlPartManagerBase partManager, ST_TextScale valValue )
		{
			// Write start of w:w element
			partManager.XmlWriteManager.WriteStartElement( WordProcessingMLMain.w, "w" );

			// Text is produced for the document's conformance, matching the parse in ReadWElement
			// so a round trip keeps the value.
			string valString = valValue.ToString( partManager.DocumentManager.Conformance );
			partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valString );
		}
		#endregion //W

		#region WidowControl

		/// <summary>
		/// Reads an element of type bool in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">bool extracted from the Xml Stream</param>
		public static void ReadWidowControlElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// Read the next CT_OnOff element from the Xml Stream
			ReadCT_OnOffElement( partManager, WordProcessingMLMain.widowControl, out valValue );
		}

		/// <summary>
		/// Writes an element of type bool in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">bool to write to the Xml Stream</param>
		public static void WriteWidowControlElement( XmlPartManagerBase partManager, bool valValue )
		{
			// write the CT_OnOff element to output stream
			WriteCT_OnOffElement( partManager, WordProcessingMLMain.widowControl, valValue );
		}
		#endregion //WidowControl

		#region WordWrap

		/// <summary>
		/// Reads an element of type bool in the WordProcessingMLMain namespace from the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlReadManager the element should be read.</param>
		/// <param name="valValue">bool extracted from the Xml Stream</param>
		public static void ReadWordWrapElement( XmlPartManagerBase partManager, out bool valValue )
		{
			// Read the next CT_OnOff element from the Xml Stream
			ReadCT_OnOffElement( partManager, WordProcessingMLMain.wordWrap, out valValue );
		}

		/// <summary>
		/// Writes an element of type bool in the WordProcessingMLMain namespace to the Xml Stream.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> through whose XmlWriteManager the element should be written.</param>
		/// <param name="valValue">bool to write to the Xml Stream</param>
		public static void WriteWordWrapElement( XmlPartManagerBase partManager, bool valValue )
		{
			// write the CT_OnOff element to output stream
			WriteCT_OnOffElement( partManager, WordProcessingMLMain.wordWrap, valValue );
		}
		#endregion //WordWrap
	}

}
