/*
 * Each Read method walks XmlReadManager.CurrentElementAttributes once, converts every name with
 * GetStrictQualifiedName against the document manager, and switches on the result. Plain
 * attributes match by local name, and relationship ids match by their full strict
 * namespace-qualified name. Numbers are parsed with the invariant culture, so malformed or
 * out-of-range text throws from the parse call and never yields the default. Several elements come
 * as paired overloads, one hashed and one legacy. ShouldReadStrictSheetProtectionElement tells a
 * reader which protection overload to call. Writes go through XmlWriteManager, and numbers are
 * formatted with the invariant culture too.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	// The element forms of SpreadsheetML that the .xlsx load and save managers and the ObjectModel part managers call
	// (comments, workbook protection and views, external references and links, sheet protection, custom sheet views,
	// data validation, controls, conditional formatting, tables, filters and sorting, gradient stops), with the element
	// and attribute names and defaults of ECMA-376 Part 1. A Read form reads the attributes of the current element
	// (an absent attribute gives the schema's default, or null where the caller takes "not set"); a Write form starts
	// the element and writes the attributes that differ from the default, and the caller ends the element after its
	// children.
	internal sealed partial class SpreadsheetMLMain
	{
		#region ShouldReadStrictSheetProtectionElement

		/// <summary>
		/// Whether the current sheetProtection or protectedRange element carries its password as a hash with its
		/// algorithm (algorithmName, hashValue, saltValue, spinCount) rather than as the legacy XOR hash (password).
		/// </summary>
		public static bool ShouldReadStrictSheetProtectionElement(XmlPartManagerBase partManager)
		{
			// Returns true on the first hash-form attribute it meets, so algorithmName alone, or
			// spinCount alone, already selects the hashed overload. An element with only password,
			// or with no attributes, returns false.
			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Names are compared in the same strict qualified form the Read methods use, so
				// the answer agrees with what the chosen Read overload will match.
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "algorithmName":
					case "hashValue":
					case "saltValue":
					case "spinCount":
						return true;

					default:
						break;
				}
			}

			return false;
		}

		#endregion // ShouldReadStrictSheetProtectionElement

		#region WriteStartElement

		/// <summary>
		/// The leading side of a border (start, the strict name of left).
		/// </summary>
		public static void WriteStartElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			// Writes the border side named start through WriteCT_BorderPrElement, passing the full
			// element name and the style, which is none when the caller omits it. To open an
			// arbitrary element, callers use XmlWriteManager.WriteStartElement.
			WriteCT_BorderPrElement(partManager, StrictNamespace + "/start", styleValue);
		}

		#endregion // WriteStartElement

		#region WriteEndElement

		/// <summary>
		/// The trailing side of a border (end, the strict name of right).
		/// </summary>
		public static void WriteEndElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			// Same helper and the same style rule as the start side, with the end local name.
			WriteCT_BorderPrElement(partManager, StrictNamespace + "/end", styleValue);
		}

		#endregion // WriteEndElement

		#region WriteCommentsElement

		/// <summary>
		/// Only opens the comments root. It writes no attributes, and the children and end tag are
		/// left to the caller.
		/// </summary>
		public static void WriteCommentsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/comments", null);
		}

		#endregion // WriteCommentsElement

		#region WriteAuthorsElement

		public static void WriteAuthorsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/authors", null);
		}

		#endregion // WriteAuthorsElement

		#region ReadAuthorElement

		/// <summary>
		/// The name of an author of comments (the element text).
		/// </summary>
		public static void ReadAuthorElement(XmlPartManagerBase partManager, out string nameValue)
		{
			nameValue = null;

			// The author name is the element's text rather than an attribute, so no attribute loop
			// is needed.
			nameValue = partManager.XmlReadManager.CurrentElementValue;
		}

		#endregion // ReadAuthorElement

		#region WriteAuthorElement

		public static void WriteAuthorElement(XmlPartManagerBase partManager, string nameValue)
		{
			// The name goes out as element content, and a null name leaves the author element with
			// no text.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/author", null);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteValue(nameValue);
		}

		#endregion // WriteAuthorElement

		#region WriteCommentListElement

		public static void WriteCommentListElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/commentList", null);
		}

		#endregion // WriteCommentListElement

		#region ReadCommentElement

		/// <summary>
		/// ref (the cell), authorId (index in authors), guid and shapeId of a comment (ECMA-376 Part 1, 18.7.3).
		/// </summary>
		public static void ReadCommentElement(XmlPartManagerBase partManager, out string refValue, out uint authorIdValue, out ST_Guid? guidValue, out uint? shapeIdValue)
		{
			// authorId starts at 0, so a comment without it points at the first entry of the
			// authors list. guid and shapeId stay null when absent.
			refValue = null;
			authorIdValue = 0;
			guidValue = null;
			shapeIdValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "ref":
						refValue = xmlAttr.Value;
						break;

					case "authorId":
						// The format-provider overload of uint.Parse uses NumberStyles.Integer:
						// "3" and " 3 " both give 3, "-1" throws OverflowException, and "x" throws
						// FormatException.
						authorIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "guid":
						guidValue = ST_Guid.Parse(xmlAttr.Value);
						break;

					case "shapeId":
						shapeIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCommentElement

		#region WriteCommentElement

		public static void WriteCommentElement(XmlPartManagerBase partManager, string refValue, uint authorIdValue, ST_Guid? guidValue = null, uint? shapeIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/comment", null);

			// ref is skipped when null, but authorId is always written, so a comment built with
			// defaults still carries authorId="0".
			if (refValue != null)
				partManager.XmlWriteManager.WriteAttribute("ref", refValue);

			partManager.XmlWriteManager.WriteAttribute("authorId", authorIdValue.ToString(CultureInfo.InvariantCulture));

			// guid and shapeId reach the output only when non-null, matching the read, which
			// leaves them null when absent.
			if (guidValue != null)
				partManager.XmlWriteManager.WriteAttribute("guid", guidValue.Value.ToString());

			if (shapeIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("shapeId", shapeIdValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteCommentElement

		#region ReadFileSharingElement

		/// <summary>
		/// The legacy form: the user who reserved the file and the XOR hash of the password to modify it (ECMA-376 Part 1, 18.2.12).
		/// </summary>
		public static void ReadFileSharingElement(XmlPartManagerBase partManager, out string userNameValue, out bool readOnlyRecommendedValue, out ushort reservationPasswordValue)
		{
			// In the legacy form the reservation password comes back as a plain ushort that is 0
			// when absent, so a missing attribute and a zero hash look the same to the caller.
			userNameValue = null;
			readOnlyRecommendedValue = false;
			reservationPasswordValue = 0;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "userName":
						userNameValue = xmlAttr.Value;
						break;

					case "readOnlyRecommended":
						readOnlyRecommendedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "reservationPassword":
						// ParseUShort yields a plain ushort with no absent state, unlike the
						// nullable ST_UnsignedShortHex.Parse used for sheet and range passwords.
						reservationPasswordValue = ST_UnsignedShortHex.ParseUShort(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadFileSharingElement

		#region ReadFileSharingElement

		/// <summary>
		/// The hashed form: the algorithm, hash, salt and spin count of the password to modify the file.
		/// </summary>
		public static void ReadFileSharingElement(XmlPartManagerBase partManager, out string userNameValue, out bool readOnlyRecommendedValue, out string algorithmNameValue, out byte[] hashValueValue, out byte[] saltValueValue, out uint? spinCountValue)
		{
			// The hashed form returns hash and salt as byte arrays, both null when absent. The
			// other protection reads in this class keep these as strings.
			userNameValue = null;
			readOnlyRecommendedValue = false;
			algorithmNameValue = null;
			hashValueValue = null;
			saltValueValue = null;
			spinCountValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "userName":
						userNameValue = xmlAttr.Value;
						break;

					case "readOnlyRecommended":
						readOnlyRecommendedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "algorithmName":
						algorithmNameValue = xmlAttr.Value;
						break;

					case "hashValue":
						// The value is decoded from base64 here, so text that is not valid base64
						// throws FormatException from Convert.FromBase64String.
						hashValueValue = Convert.FromBase64String(xmlAttr.Value);
						break;

					case "saltValue":
						saltValueValue = Convert.FromBase64String(xmlAttr.Value);
						break;

					case "spinCount":
						spinCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadFileSharingElement

		#region WriteFileSharingElement

		public static void WriteFileSharingElement(XmlPartManagerBase partManager, string userNameValue, bool readOnlyRecommendedValue, ushort reservationPasswordValue)
		{
			// The legacy write always emits reservationPassword, so a value of 0 still produces
			// the attribute, in the text form ST_UnsignedShortHex gives.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/fileSharing", null);

			if (userNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("userName", userNameValue);

			if (readOnlyRecommendedValue != false)
				partManager.XmlWriteManager.WriteAttribute("readOnlyRecommended", ST_OnOff.ToString(readOnlyRecommendedValue));

			// The ushort is wrapped in ST_UnsignedShortHex so it is written in that type's text
			// form.
			partManager.XmlWriteManager.WriteAttribute("reservationPassword", new ST_UnsignedShortHex(reservationPasswordValue).ToString());
		}

		#endregion // WriteFileSharingElement

		#region WriteFileSharingElement

		/// <summary>
		/// The parameter order here is salt before hash, while the hashed read returns hash before
		/// salt. Positional arguments taken from a read result must be swapped.
		/// </summary>
		public static void WriteFileSharingElement(XmlPartManagerBase partManager, string userNameValue, bool readOnlyRecommendedValue, string algorithmNameValue, byte[] saltValueValue, byte[] hashValueValue, uint spinCountValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/fileSharing", null);

			if (userNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("userName", userNameValue);

			if (readOnlyRecommendedValue != false)
				partManager.XmlWriteManager.WriteAttribute("readOnlyRecommended", ST_OnOff.ToString(readOnlyRecommendedValue));

			if (algorithmNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("algorithmName", algorithmNameValue);

			// Both arrays are base64 encoded, the inverse of the decode in the hashed read, so the
			// bytes read in are the bytes written out.
			if (saltValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("saltValue", Convert.ToBase64String(saltValueValue));

			if (hashValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("hashValue", Convert.ToBase64String(hashValueValue));

			// spinCount is a plain uint and always written, whereas the hashed read returns null
			// when it is absent. A caller must pick a value before passing that result here.
			partManager.XmlWriteManager.WriteAttribute("spinCount", spinCountValue.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteFileSharingElement

		#region ReadWorkbookProtectionElement

		/// <summary>
		/// The locks and the legacy XOR hashes of the workbook and revisions passwords (ECMA-376 Part 1, 18.2.29).
		/// </summary>
		public static void ReadWorkbookProtectionElement(XmlPartManagerBase partManager, out bool lockStructureValue, out bool lockWindowsValue, out bool lockRevisionValue, out ushort? workbookPasswordValue, out ushort? revisionsPasswordValue)
		{
			// Both password hashes are nullable: null when the attribute is missing, otherwise the
			// parsed hex value. A zero hash therefore stays distinct from no hash.
			lockStructureValue = false;
			lockWindowsValue = false;
			lockRevisionValue = false;
			workbookPasswordValue = null;
			revisionsPasswordValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "lockStructure":
						lockStructureValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "lockWindows":
						lockWindowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "lockRevision":
						lockRevisionValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "workbookPassword":
						// The value is parsed as a plain ushort and lifted to ushort?, and
						// revisionsPassword below goes the same way.
						workbookPasswordValue = ST_UnsignedShortHex.ParseUShort(xmlAttr.Value);
						break;

					case "revisionsPassword":
						revisionsPasswordValue = ST_UnsignedShortHex.ParseUShort(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadWorkbookProtectionElement

		#region ReadWorkbookProtectionElement

		/// <summary>
		/// The locks and the hashed forms of the revisions and workbook passwords.
		/// </summary>
		public static void ReadWorkbookProtectionElement(XmlPartManagerBase partManager, out bool lockStructureValue, out bool lockWindowsValue, out bool lockRevisionValue, out string revisionsAlgorithmNameValue, out string revisionsHashValueValue, out string revisionsSaltValueValue, out uint? revisionsSpinCountValue, out string workbookAlgorithmNameValue, out string workbookHashValueValue, out string workbookSaltValueValue, out uint? workbookSpinCountValue)
		{
			// In the hashed form, hash and salt stay as the raw attribute strings with no base64
			// decode, and both spin counts are null when absent. The revisions and workbook groups
			// are independent, so either may be present alone.
			lockStructureValue = false;
			lockWindowsValue = false;
			lockRevisionValue = false;
			revisionsAlgorithmNameValue = null;
			revisionsHashValueValue = null;
			revisionsSaltValueValue = null;
			revisionsSpinCountValue = null;
			workbookAlgorithmNameValue = null;
			workbookHashValueValue = null;
			workbookSaltValueValue = null;
			workbookSpinCountValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "lockStructure":
						lockStructureValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "lockWindows":
						lockWindowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "lockRevision":
						lockRevisionValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "revisionsAlgorithmName":
						revisionsAlgorithmNameValue = xmlAttr.Value;
						break;

					case "revisionsHashValue":
						revisionsHashValueValue = xmlAttr.Value;
						break;

					case "revisionsSaltValue":
						revisionsSaltValueValue = xmlAttr.Value;
						break;

					case "revisionsSpinCount":
						revisionsSpinCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "workbookAlgorithmName":
						workbookAlgorithmNameValue = xmlAttr.Value;
						break;

					case "workbookHashValue":
						workbookHashValueValue = xmlAttr.Value;
						break;

					case "workbookSaltValue":
						workbookSaltValueValue = xmlAttr.Value;
						break;

					case "workbookSpinCount":
						workbookSpinCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadWorkbookProtectionElement

		#region WriteWorkbookProtectionElement

		public static void WriteWorkbookProtectionElement(XmlPartManagerBase partManager, bool lockStructureValue, bool lockWindowsValue, bool lockRevisionValue, ushort? workbookPasswordValue, ushort? revisionsPasswordValue)
		{
			// Each lock appears only when true, since false is what the read assumes when it is
			// missing. Each password appears only when non-null, converted through
			// ST_UnsignedShortHex.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/workbookProtection", null);

			if (lockStructureValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockStructure", ST_OnOff.ToString(lockStructureValue));

			if (lockWindowsValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockWindows", ST_OnOff.ToString(lockWindowsValue));

			if (lockRevisionValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockRevision", ST_OnOff.ToString(lockRevisionValue));

			if (workbookPasswordValue != null)
				partManager.XmlWriteManager.WriteAttribute("workbookPassword", new ST_UnsignedShortHex(workbookPasswordValue.Value).ToString());

			if (revisionsPasswordValue != null)
				partManager.XmlWriteManager.WriteAttribute("revisionsPassword", new ST_UnsignedShortHex(revisionsPasswordValue.Value).ToString());
		}

		#endregion // WriteWorkbookProtectionElement

		#region WriteWorkbookProtectionElement

		public static void WriteWorkbookProtectionElement(XmlPartManagerBase partManager, bool lockStructureValue, bool lockWindowsValue, bool lockRevisionValue, string revisionsAlgorithmNameValue, string revisionsHashValueValue, string revisionsSaltValueValue, uint? revisionsSpinCountValue, string workbookAlgorithmNameValue, string workbookHashValueValue, string workbookSaltValueValue, uint? workbookSpinCountValue)
		{
			// Writes the revisions fields before the workbook fields, each only when non-null. The
			// strings go out exactly as given, so values from the hashed read are written back
			// unchanged.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/workbookProtection", null);

			if (lockStructureValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockStructure", ST_OnOff.ToString(lockStructureValue));

			if (lockWindowsValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockWindows", ST_OnOff.ToString(lockWindowsValue));

			if (lockRevisionValue != false)
				partManager.XmlWriteManager.WriteAttribute("lockRevision", ST_OnOff.ToString(lockRevisionValue));

			if (revisionsAlgorithmNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("revisionsAlgorithmName", revisionsAlgorithmNameValue);

			if (revisionsHashValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("revisionsHashValue", revisionsHashValueValue);

			if (revisionsSaltValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("revisionsSaltValue", revisionsSaltValueValue);

			if (revisionsSpinCountValue != null)
				partManager.XmlWriteManager.WriteAttribute("revisionsSpinCount", revisionsSpinCountValue.Value.ToString(CultureInfo.InvariantCulture));

			if (workbookAlgorithmNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("workbookAlgorithmName", workbookAlgorithmNameValue);

			if (workbookHashValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("workbookHashValue", workbookHashValueValue);

			if (workbookSaltValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("workbookSaltValue", workbookSaltValueValue);

			if (workbookSpinCountValue != null)
				partManager.XmlWriteManager.WriteAttribute("workbookSpinCount", workbookSpinCountValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteWorkbookProtectionElement

		#region WriteCustomWorkbookViewsElement

		public static void WriteCustomWorkbookViewsElement(XmlPartManagerBase partManager)
		{
			// Only opens the container, with no attributes, for the customWorkbookView elements
			// written by the caller.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customWorkbookViews", null);
		}

		#endregion // WriteCustomWorkbookViewsElement

		#region ReadCustomWorkbookViewElement

		/// <summary>
		/// A custom view of the workbook window (ECMA-376 Part 1, 18.2.3), with the attribute defaults of the schema.
		/// </summary>
		public static void ReadCustomWorkbookViewElement(XmlPartManagerBase partManager, out string nameValue, out ST_Guid guidValue, out uint activeSheetIdValue, out uint windowWidthValue, out uint windowHeightValue, out bool autoUpdateValue, out uint? mergeIntervalValue, out bool changesSavedWinValue, out bool onlySyncValue, out bool personalViewValue, out bool includePrintSettingsValue, out bool includeHiddenRowColValue, out bool maximizedValue, out bool minimizedValue, out bool showHorizontalScrollValue, out bool showVerticalScrollValue, out bool showSheetTabsValue, out int xWindowValue, out int yWindowValue, out uint tabRatioValue, out bool showFormulaBarValue, out bool showStatusbarValue, out ST_Comments showCommentsValue, out ST_Objects showObjectsValue)
		{
			// These defaults equal the optional parameter defaults of
			// WriteCustomWorkbookViewElement. Reading an element and passing every result back
			// therefore writes the same optional attributes that were read.
			nameValue = null;
			guidValue = default(ST_Guid);
			// guid, activeSheetId and the window size have no absent state: they read as zero when
			// missing, and the writer always emits them.
			activeSheetIdValue = default(uint);
			windowWidthValue = default(uint);
			windowHeightValue = default(uint);
			autoUpdateValue = false;
			mergeIntervalValue = null;
			changesSavedWinValue = false;
			onlySyncValue = false;
			personalViewValue = false;
			// The two include flags and the scroll bar, sheet tab, formula bar and status bar
			// flags start true. The writer therefore emits them only when they are false.
			includePrintSettingsValue = true;
			includeHiddenRowColValue = true;
			maximizedValue = false;
			minimizedValue = false;
			showHorizontalScrollValue = true;
			showVerticalScrollValue = true;
			showSheetTabsValue = true;
			xWindowValue = 0;
			yWindowValue = 0;
			// tabRatio starts at 600, the value the writer omits.
			tabRatioValue = 600;
			showFormulaBarValue = true;
			showStatusbarValue = true;
			showCommentsValue = ST_Comments.commIndicator;
			showObjectsValue = ST_Objects.all;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "guid":
						guidValue = ST_Guid.Parse(xmlAttr.Value);
						break;

					case "activeSheetId":
						activeSheetIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "windowWidth":
						windowWidthValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "windowHeight":
						windowHeightValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "autoUpdate":
						autoUpdateValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "mergeInterval":
						// mergeInterval stays null unless present, because the writer treats null,
						// not any particular number, as absent.
						mergeIntervalValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "changesSavedWin":
						changesSavedWinValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "onlySync":
						onlySyncValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "personalView":
						personalViewValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "includePrintSettings":
						includePrintSettingsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "includeHiddenRowCol":
						includeHiddenRowColValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "maximized":
						maximizedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "minimized":
						minimizedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showHorizontalScroll":
						showHorizontalScrollValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showVerticalScroll":
						showVerticalScrollValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showSheetTabs":
						showSheetTabsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "xWindow":
						// xWindow and yWindow are signed, so a window placed left of or above the
						// origin, such as "-8", parses to -8. The width, height and tab ratio are
						// unsigned and reject negatives.
						xWindowValue = int.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "yWindow":
						yWindowValue = int.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "tabRatio":
						tabRatioValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "showFormulaBar":
						showFormulaBarValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showStatusbar":
						showStatusbarValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showComments":
						// The current default is passed as the second argument to
						// ParseAttributeEnumValue along with the text. The same pattern follows
						// for showObjects.
						showCommentsValue = ParseAttributeEnumValue<ST_Comments>(xmlAttr.Value, showCommentsValue);
						break;

					case "showObjects":
						showObjectsValue = ParseAttributeEnumValue<ST_Objects>(xmlAttr.Value, showObjectsValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCustomWorkbookViewElement

		#region WriteCustomWorkbookViewElement

		/// <summary>
		/// Optional parameters carry the same defaults the read assigns, so a caller passes only
		/// what differs. name is omitted when null, while guid, activeSheetId, windowWidth and
		/// windowHeight are always written.
		/// </summary>
		public static void WriteCustomWorkbookViewElement(XmlPartManagerBase partManager, string nameValue, ST_Guid guidValue, uint activeSheetIdValue, uint windowWidthValue, uint windowHeightValue, bool autoUpdateValue = false, uint? mergeIntervalValue = null, bool changesSavedWinValue = false, bool onlySyncValue = false, bool personalViewValue = false, bool includePrintSettingsValue = true, bool includeHiddenRowColValue = true, bool maximizedValue = false, bool minimizedValue = false, bool showHorizontalScrollValue = true, bool showVerticalScrollValue = true, bool showSheetTabsValue = true, int xWindowValue = 0, int yWindowValue = 0, uint tabRatioValue = 600, bool showFormulaBarValue = true, bool showStatusbarValue = true, ST_Comments showCommentsValue = ST_Comments.commIndicator, ST_Objects showObjectsValue = ST_Objects.all)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customWorkbookView", null);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			// For example, a view whose other values are all defaults writes exactly name, guid,
			// activeSheetId, windowWidth and windowHeight.
			partManager.XmlWriteManager.WriteAttribute("guid", guidValue.ToString());

			partManager.XmlWriteManager.WriteAttribute("activeSheetId", activeSheetIdValue.ToString(CultureInfo.InvariantCulture));

			partManager.XmlWriteManager.WriteAttribute("windowWidth", windowWidthValue.ToString(CultureInfo.InvariantCulture));

			partManager.XmlWriteManager.WriteAttribute("windowHeight", windowHeightValue.ToString(CultureInfo.InvariantCulture));

			if (autoUpdateValue != false)
				partManager.XmlWriteManager.WriteAttribute("autoUpdate", ST_OnOff.ToString(autoUpdateValue));

			if (mergeIntervalValue != null)
				partManager.XmlWriteManager.WriteAttribute("mergeInterval", mergeIntervalValue.Value.ToString(CultureInfo.InvariantCulture));

			if (changesSavedWinValue != false)
				partManager.XmlWriteManager.WriteAttribute("changesSavedWin", ST_OnOff.ToString(changesSavedWinValue));

			if (onlySyncValue != false)
				partManager.XmlWriteManager.WriteAttribute("onlySync", ST_OnOff.ToString(onlySyncValue));

			if (personalViewValue != false)
				partManager.XmlWriteManager.WriteAttribute("personalView", ST_OnOff.ToString(personalViewValue));

			// For flags whose default is true, the test is != true, so the attribute appears only
			// when the value is false.
			if (includePrintSettingsValue != true)
				partManager.XmlWriteManager.WriteAttribute("includePrintSettings", ST_OnOff.ToString(includePrintSettingsValue));

			if (includeHiddenRowColValue != true)
				partManager.XmlWriteManager.WriteAttribute("includeHiddenRowCol", ST_OnOff.ToString(includeHiddenRowColValue));

			if (maximizedValue != false)
				partManager.XmlWriteManager.WriteAttribute("maximized", ST_OnOff.ToString(maximizedValue));

			if (minimizedValue != false)
				partManager.XmlWriteManager.WriteAttribute("minimized", ST_OnOff.ToString(minimizedValue));

			if (showHorizontalScrollValue != true)
				partManager.XmlWriteManager.WriteAttribute("showHorizontalScroll", ST_OnOff.ToString(showHorizontalScrollValue));

			if (showVerticalScrollValue != true)
				partManager.XmlWriteManager.WriteAttribute("showVerticalScroll", ST_OnOff.ToString(showVerticalScrollValue));

			if (showSheetTabsValue != true)
				partManager.XmlWriteManager.WriteAttribute("showSheetTabs", ST_OnOff.ToString(showSheetTabsValue));

			// The window position is omitted at 0 in either axis, so a view at the origin writes
			// neither xWindow nor yWindow.
			if (xWindowValue != 0)
				partManager.XmlWriteManager.WriteAttribute("xWindow", xWindowValue.ToString(CultureInfo.InvariantCulture));

			if (yWindowValue != 0)
				partManager.XmlWriteManager.WriteAttribute("yWindow", yWindowValue.ToString(CultureInfo.InvariantCulture));

			// A ratio of 750 writes tabRatio="750", while 600 writes nothing.
			if (tabRatioValue != 600)
				partManager.XmlWriteManager.WriteAttribute("tabRatio", tabRatioValue.ToString(CultureInfo.InvariantCulture));

			if (showFormulaBarValue != true)
				partManager.XmlWriteManager.WriteAttribute("showFormulaBar", ST_OnOff.ToString(showFormulaBarValue));

			if (showStatusbarValue != true)
				partManager.XmlWriteManager.WriteAttribute("showStatusbar", ST_OnOff.ToString(showStatusbarValue));

			// Enum attributes are omitted at their default members and otherwise turned into text
			// by GetEnumAttributeString.
			if (showCommentsValue != ST_Comments.commIndicator)
				partManager.XmlWriteManager.WriteAttribute("showComments", GetEnumAttributeString(showCommentsValue));

			if (showObjectsValue != ST_Objects.all)
				partManager.XmlWriteManager.WriteAttribute("showObjects", GetEnumAttributeString(showObjectsValue));
		}

		#endregion // WriteCustomWorkbookViewElement

		#region WriteExternalReferencesElement

		public static void WriteExternalReferencesElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/externalReferences", null);
		}

		#endregion // WriteExternalReferencesElement

		#region ReadExternalReferenceElement

		/// <summary>
		/// Only the relationship id is read, and it matches only by the strict relationships
		/// namespace name. An id attribute in no namespace falls through to the default case.
		/// </summary>
		public static void ReadExternalReferenceElement(XmlPartManagerBase partManager, out string idValue)
		{
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadExternalReferenceElement

		#region WriteExternalReferenceElement

		public static void WriteExternalReferenceElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/externalReference", null);

			// The id is written under its namespace-qualified name and skipped when null.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WriteExternalReferenceElement

		#region WritePivotCachesElement

		public static void WritePivotCachesElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/pivotCaches", null);
		}

		#endregion // WritePivotCachesElement

		#region ReadPivotCacheElement

		public static void ReadPivotCacheElement(XmlPartManagerBase partManager, out uint cacheIdValue, out string idValue)
		{
			// cacheId reads 0 when absent, and the writer always emits it. The relationship id
			// stays null when absent.
			cacheIdValue = 0;
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "cacheId":
						cacheIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadPivotCacheElement

		#region WritePivotCacheElement

		public static void WritePivotCacheElement(XmlPartManagerBase partManager, uint cacheIdValue, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/pivotCache", null);

			// cacheId is unconditional, so a pivot cache built from a read without the attribute
			// writes cacheId="0".
			partManager.XmlWriteManager.WriteAttribute("cacheId", cacheIdValue.ToString(CultureInfo.InvariantCulture));

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WritePivotCacheElement

		#region ReadPictureElement

		/// <summary>
		/// The relationship of the sheet background picture (ECMA-376 Part 1, 18.3.1.67).
		/// </summary>
		public static void ReadPictureElement(XmlPartManagerBase partManager, out string idValue)
		{
			// The only attribute read is the relationship id, matched by its strict namespace
			// name.
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadPictureElement

		#region WritePictureElement

		public static void WritePictureElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/picture", null);

			// A null id writes the picture element with no attributes.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WritePictureElement

		#region ReadTablePartElement

		public static void ReadTablePartElement(XmlPartManagerBase partManager, out string idValue)
		{
			// Reads only the relationship id of the table part reference, and other attributes are
			// ignored.
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTablePartElement

		#region ReadSheetProtectionElement

		/// <summary>
		/// The hashed password and the locks of a sheet (ECMA-376 Part 1, 18.3.1.85); a lock that is true forbids the action.
		/// </summary>
		public static void ReadSheetProtectionElement(XmlPartManagerBase partManager, out string algorithmNameValue, out string saltValueValue, out string hashValueValue, out uint? spinCountValue, out bool sheetValue, out bool objectsValue, out bool scenariosValue, out bool formatCellsValue, out bool formatColumnsValue, out bool formatRowsValue, out bool insertColumnsValue, out bool insertRowsValue, out bool insertHyperlinksValue, out bool deleteColumnsValue, out bool deleteRowsValue, out bool selectLockedCellsValue, out bool sortValue, out bool autoFilterValue, out bool pivotTablesValue, out bool selectUnlockedCellsValue)
		{
			// In this hashed read, the hash fields are null when absent. The lock defaults follow
			// the schema: sheet, objects, scenarios and the two select flags start false, and the
			// eleven format, insert, delete, sort, autoFilter and pivotTables locks start true. A
			// bare element therefore reads those eleven as locked.
			algorithmNameValue = null;
			saltValueValue = null;
			hashValueValue = null;
			spinCountValue = null;
			sheetValue = false;
			objectsValue = false;
			scenariosValue = false;
			formatCellsValue = true;
			formatColumnsValue = true;
			formatRowsValue = true;
			insertColumnsValue = true;
			insertRowsValue = true;
			insertHyperlinksValue = true;
			deleteColumnsValue = true;
			deleteRowsValue = true;
			selectLockedCellsValue = false;
			sortValue = true;
			autoFilterValue = true;
			pivotTablesValue = true;
			selectUnlockedCellsValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "algorithmName":
						algorithmNameValue = xmlAttr.Value;
						break;

					case "saltValue":
						saltValueValue = xmlAttr.Value;
						break;

					case "hashValue":
						hashValueValue = xmlAttr.Value;
						break;

					case "spinCount":
						// spinCount stays null when absent and is written back only when non-null.
						spinCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "sheet":
						sheetValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "objects":
						objectsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "scenarios":
						scenariosValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatCells":
						formatCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatColumns":
						formatColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatRows":
						formatRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertColumns":
						insertColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertRows":
						insertRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertHyperlinks":
						insertHyperlinksValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "deleteColumns":
						deleteColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "deleteRows":
						deleteRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "selectLockedCells":
						selectLockedCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "sort":
						sortValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "autoFilter":
						autoFilterValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "pivotTables":
						pivotTablesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "selectUnlockedCells":
						selectUnlockedCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSheetProtectionElement

		#region ReadSheetProtectionElement

		/// <summary>
		/// The legacy XOR hash of the password and the locks of a sheet.
		/// </summary>
		public static void ReadSheetProtectionElement(XmlPartManagerBase partManager, out ST_UnsignedShortHex? passwordValue, out bool sheetValue, out bool objectsValue, out bool scenariosValue, out bool formatCellsValue, out bool formatColumnsValue, out bool formatRowsValue, out bool insertColumnsValue, out bool insertRowsValue, out bool insertHyperlinksValue, out bool deleteColumnsValue, out bool deleteRowsValue, out bool selectLockedCellsValue, out bool sortValue, out bool autoFilterValue, out bool pivotTablesValue, out bool selectUnlockedCellsValue)
		{
			// The legacy overload keeps the same sixteen lock defaults as the hashed one, so only
			// the password handling differs between them.
			passwordValue = null;
			sheetValue = false;
			objectsValue = false;
			scenariosValue = false;
			formatCellsValue = true;
			formatColumnsValue = true;
			formatRowsValue = true;
			insertColumnsValue = true;
			insertRowsValue = true;
			insertHyperlinksValue = true;
			deleteColumnsValue = true;
			deleteRowsValue = true;
			selectLockedCellsValue = false;
			sortValue = true;
			autoFilterValue = true;
			pivotTablesValue = true;
			selectUnlockedCellsValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "password":
						// The nullable Parse keeps a missing password null, distinct from any
						// parsed value including zero.
						passwordValue = ST_UnsignedShortHex.Parse(xmlAttr.Value);
						break;

					case "sheet":
						sheetValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "objects":
						objectsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "scenarios":
						scenariosValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatCells":
						formatCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatColumns":
						formatColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "formatRows":
						formatRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertColumns":
						insertColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertRows":
						insertRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertHyperlinks":
						insertHyperlinksValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "deleteColumns":
						deleteColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "deleteRows":
						deleteRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "selectLockedCells":
						selectLockedCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "sort":
						sortValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "autoFilter":
						autoFilterValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "pivotTables":
						pivotTablesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "selectUnlockedCells":
						selectUnlockedCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSheetProtectionElement

		#region WriteSheetProtectionElement

		/// <summary>
		/// Takes hash before salt, the reverse of the hashed read's salt-then-hash out order, so
		/// arguments must be swapped when passing a read result straight back. The hash strings go
		/// out unchanged, each only when non-null.
		/// </summary>
		public static void WriteSheetProtectionElement(XmlPartManagerBase partManager, string algorithmNameValue, string hashValueValue, string saltValueValue, uint? spinCountValue, bool sheetValue, bool objectsValue, bool scenariosValue, bool formatCellsValue, bool formatColumnsValue, bool formatRowsValue, bool insertColumnsValue, bool insertRowsValue, bool insertHyperlinksValue, bool deleteColumnsValue, bool deleteRowsValue, bool selectLockedCellsValue, bool sortValue, bool autoFilterValue, bool pivotTablesValue, bool selectUnlockedCellsValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sheetProtection", null);

			if (algorithmNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("algorithmName", algorithmNameValue);

			if (hashValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("hashValue", hashValueValue);

			if (saltValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("saltValue", saltValueValue);

			if (spinCountValue != null)
				partManager.XmlWriteManager.WriteAttribute("spinCount", spinCountValue.Value.ToString(CultureInfo.InvariantCulture));

			// Locks that default to false are written only when true, and locks that default to
			// true only when false. For example, sheetValue true and sortValue false, with all
			// else at defaults, writes just the sheet and sort attributes.
			if (sheetValue != false)
				partManager.XmlWriteManager.WriteAttribute("sheet", ST_OnOff.ToString(sheetValue));

			if (objectsValue != false)
				partManager.XmlWriteManager.WriteAttribute("objects", ST_OnOff.ToString(objectsValue));

			if (scenariosValue != false)
				partManager.XmlWriteManager.WriteAttribute("scenarios", ST_OnOff.ToString(scenariosValue));

			if (formatCellsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatCells", ST_OnOff.ToString(formatCellsValue));

			if (formatColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatColumns", ST_OnOff.ToString(formatColumnsValue));

			if (formatRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatRows", ST_OnOff.ToString(formatRowsValue));

			if (insertColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertColumns", ST_OnOff.ToString(insertColumnsValue));

			if (insertRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertRows", ST_OnOff.ToString(insertRowsValue));

			if (insertHyperlinksValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertHyperlinks", ST_OnOff.ToString(insertHyperlinksValue));

			if (deleteColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("deleteColumns", ST_OnOff.ToString(deleteColumnsValue));

			if (deleteRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("deleteRows", ST_OnOff.ToString(deleteRowsValue));

			if (selectLockedCellsValue != false)
				partManager.XmlWriteManager.WriteAttribute("selectLockedCells", ST_OnOff.ToString(selectLockedCellsValue));

			if (sortValue != true)
				partManager.XmlWriteManager.WriteAttribute("sort", ST_OnOff.ToString(sortValue));

			if (autoFilterValue != true)
				partManager.XmlWriteManager.WriteAttribute("autoFilter", ST_OnOff.ToString(autoFilterValue));

			if (pivotTablesValue != true)
				partManager.XmlWriteManager.WriteAttribute("pivotTables", ST_OnOff.ToString(pivotTablesValue));

			if (selectUnlockedCellsValue != false)
				partManager.XmlWriteManager.WriteAttribute("selectUnlockedCells", ST_OnOff.ToString(selectUnlockedCellsValue));
		}

		#endregion // WriteSheetProtectionElement

		#region WriteSheetProtectionElement

		public static void WriteSheetProtectionElement(XmlPartManagerBase partManager, ST_UnsignedShortHex? passwordValue, bool sheetValue, bool objectsValue, bool scenariosValue, bool formatCellsValue, bool formatColumnsValue, bool formatRowsValue, bool insertColumnsValue, bool insertRowsValue, bool insertHyperlinksValue, bool deleteColumnsValue, bool deleteRowsValue, bool selectLockedCellsValue, bool sortValue, bool autoFilterValue, bool pivotTablesValue, bool selectUnlockedCellsValue)
		{
			// Uses the same element name and lock rules as the hashed write. The single password
			// attribute replaces the four hash attributes and is skipped when null.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sheetProtection", null);

			if (passwordValue != null)
				partManager.XmlWriteManager.WriteAttribute("password", passwordValue.Value.ToString());

			if (sheetValue != false)
				partManager.XmlWriteManager.WriteAttribute("sheet", ST_OnOff.ToString(sheetValue));

			if (objectsValue != false)
				partManager.XmlWriteManager.WriteAttribute("objects", ST_OnOff.ToString(objectsValue));

			if (scenariosValue != false)
				partManager.XmlWriteManager.WriteAttribute("scenarios", ST_OnOff.ToString(scenariosValue));

			if (formatCellsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatCells", ST_OnOff.ToString(formatCellsValue));

			if (formatColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatColumns", ST_OnOff.ToString(formatColumnsValue));

			if (formatRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("formatRows", ST_OnOff.ToString(formatRowsValue));

			if (insertColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertColumns", ST_OnOff.ToString(insertColumnsValue));

			if (insertRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertRows", ST_OnOff.ToString(insertRowsValue));

			if (insertHyperlinksValue != true)
				partManager.XmlWriteManager.WriteAttribute("insertHyperlinks", ST_OnOff.ToString(insertHyperlinksValue));

			if (deleteColumnsValue != true)
				partManager.XmlWriteManager.WriteAttribute("deleteColumns", ST_OnOff.ToString(deleteColumnsValue));

			if (deleteRowsValue != true)
				partManager.XmlWriteManager.WriteAttribute("deleteRows", ST_OnOff.ToString(deleteRowsValue));

			if (selectLockedCellsValue != false)
				partManager.XmlWriteManager.WriteAttribute("selectLockedCells", ST_OnOff.ToString(selectLockedCellsValue));

			if (sortValue != true)
				partManager.XmlWriteManager.WriteAttribute("sort", ST_OnOff.ToString(sortValue));

			if (autoFilterValue != true)
				partManager.XmlWriteManager.WriteAttribute("autoFilter", ST_OnOff.ToString(autoFilterValue));

			if (pivotTablesValue != true)
				partManager.XmlWriteManager.WriteAttribute("pivotTables", ST_OnOff.ToString(pivotTablesValue));

			if (selectUnlockedCellsValue != false)
				partManager.XmlWriteManager.WriteAttribute("selectUnlockedCells", ST_OnOff.ToString(selectUnlockedCellsValue));
		}

		#endregion // WriteSheetProtectionElement

		#region WriteProtectedRangesElement

		public static void WriteProtectedRangesElement(XmlPartManagerBase partManager)
		{
			// Only opens the protectedRanges container, and the caller writes each protectedRange
			// and ends it.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/protectedRanges", null);
		}

		#endregion // WriteProtectedRangesElement

		#region ReadProtectedRangeElement

		/// <summary>
		/// A range a password unlocks on a protected sheet (ECMA-376 Part 1, 18.3.1.69), hashed form.
		/// </summary>
		public static void ReadProtectedRangeElement(XmlPartManagerBase partManager, out string securityDescriptorValue, out string sqrefValue, out string nameValue, out string algorithmNameValue, out string saltValueValue, out string hashValueValue, out uint? spinCountValue)
		{
			// Every output of the hashed protected-range read is optional and null when absent,
			// including the spin count. The range list in sqref is returned as one string.
			securityDescriptorValue = null;
			sqrefValue = null;
			nameValue = null;
			algorithmNameValue = null;
			saltValueValue = null;
			hashValueValue = null;
			spinCountValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "securityDescriptor":
						securityDescriptorValue = xmlAttr.Value;
						break;

					case "sqref":
						sqrefValue = xmlAttr.Value;
						break;

					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "algorithmName":
						algorithmNameValue = xmlAttr.Value;
						break;

					case "saltValue":
						saltValueValue = xmlAttr.Value;
						break;

					case "hashValue":
						hashValueValue = xmlAttr.Value;
						break;

					case "spinCount":
						spinCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadProtectedRangeElement

		#region ReadProtectedRangeElement

		/// <summary>
		/// The legacy form, with the XOR hash of the password.
		/// </summary>
		public static void ReadProtectedRangeElement(XmlPartManagerBase partManager, out string securityDescriptorValue, out string sqrefValue, out string nameValue, out ST_UnsignedShortHex? passwordValue)
		{
			// All four outputs of the legacy form are null when absent. The password keeps absence
			// as null through the nullable Parse.
			securityDescriptorValue = null;
			sqrefValue = null;
			nameValue = null;
			passwordValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "securityDescriptor":
						securityDescriptorValue = xmlAttr.Value;
						break;

					case "sqref":
						sqrefValue = xmlAttr.Value;
						break;

					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "password":
						passwordValue = ST_UnsignedShortHex.Parse(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadProtectedRangeElement

		#region WriteProtectedRangeElement

		/// <summary>
		/// Takes hash before salt, the reverse of the read's out order, and each attribute is
		/// written only when non-null.
		/// </summary>
		public static void WriteProtectedRangeElement(XmlPartManagerBase partManager, string securityDescriptorValue, string sqrefValue, string nameValue, string algorithmNameValue, string hashValueValue, string saltValueValue, uint? spinCountValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/protectedRange", null);

			if (securityDescriptorValue != null)
				partManager.XmlWriteManager.WriteAttribute("securityDescriptor", securityDescriptorValue);

			if (sqrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("sqref", sqrefValue);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (algorithmNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("algorithmName", algorithmNameValue);

			if (hashValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("hashValue", hashValueValue);

			if (saltValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("saltValue", saltValueValue);

			if (spinCountValue != null)
				partManager.XmlWriteManager.WriteAttribute("spinCount", spinCountValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteProtectedRangeElement

		#region WriteProtectedRangeElement

		/// <summary>
		/// Writes the three texts and the password only when non-null, so a range with just sqref
		/// writes only sqref.
		/// </summary>
		public static void WriteProtectedRangeElement(XmlPartManagerBase partManager, string securityDescriptorValue, string sqrefValue, string nameValue, ST_UnsignedShortHex? passwordValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/protectedRange", null);

			if (securityDescriptorValue != null)
				partManager.XmlWriteManager.WriteAttribute("securityDescriptor", securityDescriptorValue);

			if (sqrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("sqref", sqrefValue);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (passwordValue != null)
				partManager.XmlWriteManager.WriteAttribute("password", passwordValue.Value.ToString());
		}

		#endregion // WriteProtectedRangeElement

		#region WriteCustomSheetViewsElement

		public static void WriteCustomSheetViewsElement(XmlPartManagerBase partManager)
		{
			// Only opens the customSheetViews container.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customSheetViews", null);
		}

		#endregion // WriteCustomSheetViewsElement

		#region ReadCustomSheetViewElement

		/// <summary>
		/// A custom view of a sheet (ECMA-376 Part 1, 18.3.1.25), with the attribute defaults of the schema.
		/// </summary>
		public static void ReadCustomSheetViewElement(XmlPartManagerBase partManager, out ST_Guid guidValue, out uint scaleValue, out uint colorIdValue, out bool showPageBreaksValue, out bool showFormulasValue, out bool showGridLinesValue, out bool showRowColValue, out bool outlineSymbolsValue, out bool zeroValuesValue, out bool fitToPageValue, out bool printAreaValue, out bool filterValue, out bool showAutoFilterValue, out bool hiddenRowsValue, out bool hiddenColumnsValue, out ST_SheetState stateValue, out bool filterUniqueValue, out ST_SheetViewType viewValue, out bool showRulerValue, out string topLeftCellValue)
		{
			// These defaults match the optional parameters of WriteCustomSheetViewElement: scale
			// 100, colorId 64, grid lines, row and column headers, outline symbols, zero values
			// and ruler shown, every other flag off, state visible and view normal. topLeftCell is
			// null when absent.
			guidValue = default(ST_Guid);
			scaleValue = 100;
			colorIdValue = 64;
			showPageBreaksValue = false;
			showFormulasValue = false;
			showGridLinesValue = true;
			showRowColValue = true;
			outlineSymbolsValue = true;
			zeroValuesValue = true;
			fitToPageValue = false;
			printAreaValue = false;
			filterValue = false;
			showAutoFilterValue = false;
			hiddenRowsValue = false;
			hiddenColumnsValue = false;
			stateValue = ST_SheetState.visible;
			filterUniqueValue = false;
			viewValue = ST_SheetViewType.normal;
			showRulerValue = true;
			topLeftCellValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "guid":
						guidValue = ST_Guid.Parse(xmlAttr.Value);
						break;

					case "scale":
						// scale gets no range check, so "400" reads as 400 and is written back
						// because it is not 100.
						scaleValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "colorId":
						colorIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "showPageBreaks":
						showPageBreaksValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showFormulas":
						showFormulasValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showGridLines":
						showGridLinesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showRowCol":
						showRowColValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "outlineSymbols":
						outlineSymbolsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "zeroValues":
						zeroValuesValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "fitToPage":
						fitToPageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "printArea":
						printAreaValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "filter":
						filterValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showAutoFilter":
						showAutoFilterValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "hiddenRows":
						hiddenRowsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "hiddenColumns":
						hiddenColumnsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "state":
						// The state and view enums keep their starting members unless the
						// attribute is present, and the writer omits visible and normal.
						stateValue = ParseAttributeEnumValue<ST_SheetState>(xmlAttr.Value, stateValue);
						break;

					case "filterUnique":
						filterUniqueValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "view":
						viewValue = ParseAttributeEnumValue<ST_SheetViewType>(xmlAttr.Value, viewValue);
						break;

					case "showRuler":
						showRulerValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "topLeftCell":
						topLeftCellValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCustomSheetViewElement

		#region WriteCustomSheetViewElement

		/// <summary>
		/// Only guid is required, and each other attribute is omitted at its default. For example,
		/// scale 85 and showGridLines false, with all else default, writes guid, scale and
		/// showGridLines.
		/// </summary>
		public static void WriteCustomSheetViewElement(XmlPartManagerBase partManager, ST_Guid guidValue, uint scaleValue = 100, uint colorIdValue = 64, bool showPageBreaksValue = false, bool showFormulasValue = false, bool showGridLinesValue = true, bool showRowColValue = true, bool outlineSymbolsValue = true, bool zeroValuesValue = true, bool fitToPageValue = false, bool printAreaValue = false, bool filterValue = false, bool showAutoFilterValue = false, bool hiddenRowsValue = false, bool hiddenColumnsValue = false, ST_SheetState stateValue = ST_SheetState.visible, bool filterUniqueValue = false, ST_SheetViewType viewValue = ST_SheetViewType.normal, bool showRulerValue = true, string topLeftCellValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customSheetView", null);

			partManager.XmlWriteManager.WriteAttribute("guid", guidValue.ToString());

			if (scaleValue != 100)
				partManager.XmlWriteManager.WriteAttribute("scale", scaleValue.ToString(CultureInfo.InvariantCulture));

			// colorId is compared against 64, the same value the read assigns when the attribute
			// is missing.
			if (colorIdValue != 64)
				partManager.XmlWriteManager.WriteAttribute("colorId", colorIdValue.ToString(CultureInfo.InvariantCulture));

			if (showPageBreaksValue != false)
				partManager.XmlWriteManager.WriteAttribute("showPageBreaks", ST_OnOff.ToString(showPageBreaksValue));

			if (showFormulasValue != false)
				partManager.XmlWriteManager.WriteAttribute("showFormulas", ST_OnOff.ToString(showFormulasValue));

			if (showGridLinesValue != true)
				partManager.XmlWriteManager.WriteAttribute("showGridLines", ST_OnOff.ToString(showGridLinesValue));

			if (showRowColValue != true)
				partManager.XmlWriteManager.WriteAttribute("showRowCol", ST_OnOff.ToString(showRowColValue));

			if (outlineSymbolsValue != true)
				partManager.XmlWriteManager.WriteAttribute("outlineSymbols", ST_OnOff.ToString(outlineSymbolsValue));

			if (zeroValuesValue != true)
				partManager.XmlWriteManager.WriteAttribute("zeroValues", ST_OnOff.ToString(zeroValuesValue));

			if (fitToPageValue != false)
				partManager.XmlWriteManager.WriteAttribute("fitToPage", ST_OnOff.ToString(fitToPageValue));

			if (printAreaValue != false)
				partManager.XmlWriteManager.WriteAttribute("printArea", ST_OnOff.ToString(printAreaValue));

			if (filterValue != false)
				partManager.XmlWriteManager.WriteAttribute("filter", ST_OnOff.ToString(filterValue));

			if (showAutoFilterValue != false)
				partManager.XmlWriteManager.WriteAttribute("showAutoFilter", ST_OnOff.ToString(showAutoFilterValue));

			if (hiddenRowsValue != false)
				partManager.XmlWriteManager.WriteAttribute("hiddenRows", ST_OnOff.ToString(hiddenRowsValue));

			if (hiddenColumnsValue != false)
				partManager.XmlWriteManager.WriteAttribute("hiddenColumns", ST_OnOff.ToString(hiddenColumnsValue));

			if (stateValue != ST_SheetState.visible)
				partManager.XmlWriteManager.WriteAttribute("state", GetEnumAttributeString(stateValue));

			if (filterUniqueValue != false)
				partManager.XmlWriteManager.WriteAttribute("filterUnique", ST_OnOff.ToString(filterUniqueValue));

			if (viewValue != ST_SheetViewType.normal)
				partManager.XmlWriteManager.WriteAttribute("view", GetEnumAttributeString(viewValue));

			if (showRulerValue != true)
				partManager.XmlWriteManager.WriteAttribute("showRuler", ST_OnOff.ToString(showRulerValue));

			if (topLeftCellValue != null)
				partManager.XmlWriteManager.WriteAttribute("topLeftCell", topLeftCellValue);
		}

		#endregion // WriteCustomSheetViewElement

		#region ReadDataValidationElement

		/// <summary>
		/// A data validation rule and the cells it applies to (ECMA-376 Part 1, 18.3.1.32); showDropDown true hides the in-cell list.
		/// </summary>
		public static void ReadDataValidationElement(XmlPartManagerBase partManager, out string sqrefValue, out ST_DataValidationType typeValue, out ST_DataValidationErrorStyle errorStyleValue, out ST_DataValidationImeMode imeModeValue, out ST_DataValidationOperator operatorValue, out bool allowBlankValue, out bool showDropDownValue, out bool showInputMessageValue, out bool showErrorMessageValue, out string errorTitleValue, out string errorValue, out string promptTitleValue, out string promptValue)
		{
			// The enum defaults are the members the writer omits. A rule read without type,
			// errorStyle, imeMode or operator therefore writes back without them.
			sqrefValue = null;
			typeValue = ST_DataValidationType.none;
			errorStyleValue = ST_DataValidationErrorStyle.stop;
			imeModeValue = ST_DataValidationImeMode.noControl;
			operatorValue = ST_DataValidationOperator.between;
			allowBlankValue = false;
			showDropDownValue = false;
			showInputMessageValue = false;
			showErrorMessageValue = false;
			errorTitleValue = null;
			errorValue = null;
			promptTitleValue = null;
			promptValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "sqref":
						// sqref is kept as one string here, unlike conditional formatting, which
						// splits its ranges into a list.
						sqrefValue = xmlAttr.Value;
						break;

					case "type":
						typeValue = ParseAttributeEnumValue<ST_DataValidationType>(xmlAttr.Value, typeValue);
						break;

					case "errorStyle":
						errorStyleValue = ParseAttributeEnumValue<ST_DataValidationErrorStyle>(xmlAttr.Value, errorStyleValue);
						break;

					case "imeMode":
						imeModeValue = ParseAttributeEnumValue<ST_DataValidationImeMode>(xmlAttr.Value, imeModeValue);
						break;

					case "operator":
						operatorValue = ParseAttributeEnumValue<ST_DataValidationOperator>(xmlAttr.Value, operatorValue);
						break;

					case "allowBlank":
						allowBlankValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showDropDown":
						showDropDownValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showInputMessage":
						showInputMessageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "showErrorMessage":
						showErrorMessageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "errorTitle":
						errorTitleValue = xmlAttr.Value;
						break;

					case "error":
						errorValue = xmlAttr.Value;
						break;

					case "promptTitle":
						promptTitleValue = xmlAttr.Value;
						break;

					case "prompt":
						promptValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDataValidationElement

		#region WriteDataValidationElement

		public static void WriteDataValidationElement(XmlPartManagerBase partManager, string sqrefValue, ST_DataValidationType typeValue, ST_DataValidationErrorStyle errorStyleValue, ST_DataValidationImeMode imeModeValue, ST_DataValidationOperator operatorValue, bool allowBlankValue, bool showDropDownValue, bool showInputMessageValue, bool showErrorMessageValue, string errorTitleValue, string errorValue, string promptTitleValue, string promptValue)
		{
			// sqref is written verbatim and skipped only when null.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataValidation", null);

			if (sqrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("sqref", sqrefValue);

			if (typeValue != ST_DataValidationType.none)
				partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (errorStyleValue != ST_DataValidationErrorStyle.stop)
				partManager.XmlWriteManager.WriteAttribute("errorStyle", GetEnumAttributeString(errorStyleValue));

			if (imeModeValue != ST_DataValidationImeMode.noControl)
				partManager.XmlWriteManager.WriteAttribute("imeMode", GetEnumAttributeString(imeModeValue));

			if (operatorValue != ST_DataValidationOperator.between)
				partManager.XmlWriteManager.WriteAttribute("operator", GetEnumAttributeString(operatorValue));

			// The four flags appear only when true. Per the summary above, showDropDown true is
			// what hides the list, so an ordinary list validation writes no showDropDown.
			if (allowBlankValue != false)
				partManager.XmlWriteManager.WriteAttribute("allowBlank", ST_OnOff.ToString(allowBlankValue));

			if (showDropDownValue != false)
				partManager.XmlWriteManager.WriteAttribute("showDropDown", ST_OnOff.ToString(showDropDownValue));

			if (showInputMessageValue != false)
				partManager.XmlWriteManager.WriteAttribute("showInputMessage", ST_OnOff.ToString(showInputMessageValue));

			if (showErrorMessageValue != false)
				partManager.XmlWriteManager.WriteAttribute("showErrorMessage", ST_OnOff.ToString(showErrorMessageValue));

			// Titles and messages are written only when non-null, so an empty string still
			// produces the attribute with no text.
			if (errorTitleValue != null)
				partManager.XmlWriteManager.WriteAttribute("errorTitle", errorTitleValue);

			if (errorValue != null)
				partManager.XmlWriteManager.WriteAttribute("error", errorValue);

			if (promptTitleValue != null)
				partManager.XmlWriteManager.WriteAttribute("promptTitle", promptTitleValue);

			if (promptValue != null)
				partManager.XmlWriteManager.WriteAttribute("prompt", promptValue);
		}

		#endregion // WriteDataValidationElement

		#region ReadDataValidationsElement

		public static void ReadDataValidationsElement(XmlPartManagerBase partManager, out bool disablePromptsValue, out uint? xWindowValue, out uint? yWindowValue, out uint? countValue)
		{
			// xWindow, yWindow and count are null when absent, so the writer can tell a present 0
			// from a missing attribute.
			disablePromptsValue = false;
			xWindowValue = null;
			yWindowValue = null;
			countValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "disablePrompts":
						disablePromptsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "xWindow":
						xWindowValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "yWindow":
						yWindowValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "count":
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDataValidationsElement

		#region WriteDataValidationsElement

		public static void WriteDataValidationsElement(XmlPartManagerBase partManager, bool disablePromptsValue, uint? xWindowValue, uint? yWindowValue, uint? countValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataValidations", null);

			if (disablePromptsValue != false)
				partManager.XmlWriteManager.WriteAttribute("disablePrompts", ST_OnOff.ToString(disablePromptsValue));

			if (xWindowValue != null)
				partManager.XmlWriteManager.WriteAttribute("xWindow", xWindowValue.Value.ToString(CultureInfo.InvariantCulture));

			if (yWindowValue != null)
				partManager.XmlWriteManager.WriteAttribute("yWindow", yWindowValue.Value.ToString(CultureInfo.InvariantCulture));

			// count is written only when the caller passes a value, and nothing here derives it
			// from the rules that follow.
			if (countValue != null)
				partManager.XmlWriteManager.WriteAttribute("count", countValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteDataValidationsElement

		#region WriteControlsElement

		public static void WriteControlsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/controls", null);
		}

		#endregion // WriteControlsElement

		#region ReadControlElement

		/// <summary>
		/// An ActiveX control of the sheet: the id of its shape and the relationship of its control part (ECMA-376 Part 1, 18.3.1.19).
		/// </summary>
		public static void ReadControlElement(XmlPartManagerBase partManager, out uint shapeIdValue, out string idValue, out string nameValue)
		{
			// shapeId reads 0 when absent. The out order is shape id, relationship id, name.
			shapeIdValue = 0;
			idValue = null;
			nameValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "shapeId":
						shapeIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					case "name":
						nameValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadControlElement

		#region WriteControlElement

		/// <summary>
		/// Takes name before the relationship id, the reverse of the read's out order. shapeId is
		/// always written, and the other two only when non-null.
		/// </summary>
		public static void WriteControlElement(XmlPartManagerBase partManager, uint shapeIdValue, string nameValue, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/control", null);

			partManager.XmlWriteManager.WriteAttribute("shapeId", shapeIdValue.ToString(CultureInfo.InvariantCulture));

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WriteControlElement

		#region ReadControlPrElement

		/// <summary>
		/// The properties of an embedded control (ECMA-376 Part 1, 18.3.1.21).
		/// </summary>
		public static void ReadControlPrElement(XmlPartManagerBase partManager, out bool lockedValue, out bool defaultSizeValue, out bool printValue, out bool disabledValue, out bool recalcAlwaysValue, out bool uiObjectValue, out bool autoFillValue, out bool autoLineValue, out bool autoPictValue, out string macroValue, out string altTextValue, out string linkedCellValue, out string listFillRangeValue, out string cfValue, out string idValue)
		{
			// Six flags start true and three false, so an element with no attributes reads as a
			// locked, printed, default-sized control with automatic fill, line and picture. All
			// text attributes start null.
			lockedValue = true;
			defaultSizeValue = true;
			printValue = true;
			disabledValue = false;
			recalcAlwaysValue = false;
			uiObjectValue = false;
			autoFillValue = true;
			autoLineValue = true;
			autoPictValue = true;
			macroValue = null;
			altTextValue = null;
			linkedCellValue = null;
			listFillRangeValue = null;
			cfValue = null;
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "locked":
						lockedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "defaultSize":
						defaultSizeValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "print":
						printValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "disabled":
						disabledValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "recalcAlways":
						recalcAlwaysValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "uiObject":
						uiObjectValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "autoFill":
						autoFillValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "autoLine":
						autoLineValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "autoPict":
						autoPictValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "macro":
						macroValue = xmlAttr.Value;
						break;

					case "altText":
						altTextValue = xmlAttr.Value;
						break;

					case "linkedCell":
						linkedCellValue = xmlAttr.Value;
						break;

					case "listFillRange":
						listFillRangeValue = xmlAttr.Value;
						break;

					case "cf":
						cfValue = xmlAttr.Value;
						break;

					// The relationship id is matched by its full strict-namespace name, like the
					// other relationship reads in this class.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadControlPrElement

		#region ReadAnchorElement

		/// <summary>
		/// Whether the object moves and resizes with the cells under it (ECMA-376 Part 1, 18.3.1.1).
		/// </summary>
		public static void ReadAnchorElement(XmlPartManagerBase partManager, out bool moveWithCellsValue, out bool sizeWithCellsValue)
		{
			// Both flags are false when absent, so a bare anchor element reads as neither moving
			// nor resizing with its cells.
			moveWithCellsValue = false;
			sizeWithCellsValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "moveWithCells":
						moveWithCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "sizeWithCells":
						sizeWithCellsValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadAnchorElement

		#region ReadConditionalFormattingElement

		public static void ReadConditionalFormattingElement(XmlPartManagerBase partManager, out List<string> sqrefValue, out bool pivotValue)
		{
			// sqrefValue stays null when the attribute is absent and becomes a list only when it
			// is present.
			sqrefValue = null;
			pivotValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "sqref":
						// Splits the space-separated range list and drops empty pieces. "A1:B2
						// D4", with two spaces, gives ["A1:B2", "D4"], and a value of only spaces
						// gives an empty list.
						sqrefValue = new List<string>(xmlAttr.Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
						break;

					case "pivot":
						pivotValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadConditionalFormattingElement

		#region WriteConditionalFormattingElement

		public static void WriteConditionalFormattingElement(XmlPartManagerBase partManager, List<string> sqrefValue, bool pivotValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/conditionalFormatting", null);

			// Joins with single spaces, so the list above writes "A1:B2 D4". A null list skips the
			// attribute, but an empty list writes sqref as an empty string.
			if (sqrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("sqref", string.Join(" ", sqrefValue));

			if (pivotValue != false)
				partManager.XmlWriteManager.WriteAttribute("pivot", ST_OnOff.ToString(pivotValue));
		}

		#endregion // WriteConditionalFormattingElement

		#region ReadCfRuleElement

		/// <summary>
		/// A conditional formatting rule (ECMA-376 Part 1, 18.3.1.10; the x14 form adds its id). The element name tells the form apart and is not needed to read the attributes.
		/// </summary>
		public static void ReadCfRuleElement(XmlPartManagerBase partManager, string strictElementName, out ST_CfType? typeValue, out uint? dxfIdValue, out int? priorityValue, out bool? stopIfTrueValue, out bool aboveAverageValue, out bool percentValue, out bool bottomValue, out ST_ConditionalFormattingOperator? operatorValue, out string textValue, out ST_TimePeriod? timePeriodValue, out uint? rankValue, out int? stdDevValue, out bool equalAverageValue, out string idValue, out bool? reservedFlagValue)
		{
			// stopIfTrue, reservedFlag and the enum and numeric outputs are nullable, null when
			// absent. aboveAverage, percent, bottom and equalAverage get schema defaults instead:
			// true for aboveAverage and false for the other three.
			typeValue = null;
			dxfIdValue = null;
			priorityValue = null;
			stopIfTrueValue = null;
			aboveAverageValue = true;
			percentValue = false;
			bottomValue = false;
			operatorValue = null;
			textValue = null;
			timePeriodValue = null;
			rankValue = null;
			stdDevValue = null;
			equalAverageValue = false;
			idValue = null;
			reservedFlagValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						// Once the attribute is present, type is assigned whatever
						// ParseAttributeEnumValue returns, so it is null only when the attribute
						// is missing. The same holds for operator and timePeriod below.
						typeValue = ParseAttributeEnumValue<ST_CfType>(xmlAttr.Value, default(ST_CfType));
						break;

					case "dxfId":
						dxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "priority":
						// priority and stdDev are signed ints, so "-1" parses here, while dxfId
						// and rank reject negatives.
						priorityValue = int.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "stopIfTrue":
						stopIfTrueValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "aboveAverage":
						aboveAverageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "percent":
						percentValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "bottom":
						bottomValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "operator":
						operatorValue = ParseAttributeEnumValue<ST_ConditionalFormattingOperator>(xmlAttr.Value, default(ST_ConditionalFormattingOperator));
						break;

					case "text":
						textValue = xmlAttr.Value;
						break;

					case "timePeriod":
						timePeriodValue = ParseAttributeEnumValue<ST_TimePeriod>(xmlAttr.Value, default(ST_TimePeriod));
						break;

					case "rank":
						rankValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "stdDev":
						stdDevValue = int.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "equalAverage":
						equalAverageValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					// id and reservedFlag come only from the attributes. WriteCfRuleElement has no
					// parameters for them, so that writer does not emit them.
					case "id":
						idValue = xmlAttr.Value;
						break;

					case "reservedFlag":
						reservedFlagValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCfRuleElement

		#region WriteCfRuleElement

		/// <summary>
		/// The element name comes from the caller, so one writer serves every rule form. type and
		/// priority are always written, with priority written as 0 when omitted.
		/// </summary>
		public static void WriteCfRuleElement(XmlPartManagerBase partManager, string strictElementName, ST_CfType typeValue, uint? dxfIdValue = null, int priorityValue = default(int), bool stopIfTrueValue = false, bool? aboveAverageValue = null, bool? percentValue = null, bool? bottomValue = null, ST_ConditionalFormattingOperator? operatorValue = null, string textValue = null, ST_TimePeriod? timePeriodValue = null, uint? rankValue = null, int? stdDevValue = null, bool? equalAverageValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, null);

			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (dxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("dxfId", dxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			partManager.XmlWriteManager.WriteAttribute("priority", priorityValue.ToString(CultureInfo.InvariantCulture));

			if (stopIfTrueValue != false)
				partManager.XmlWriteManager.WriteAttribute("stopIfTrue", ST_OnOff.ToString(stopIfTrueValue));

			// These four flags are nullable here: null omits them, and any explicit value is
			// written, even one equal to the read default. For example, aboveAverage true writes
			// the attribute although the read assumes true when it is missing.
			if (aboveAverageValue != null)
				partManager.XmlWriteManager.WriteAttribute("aboveAverage", ST_OnOff.ToString(aboveAverageValue.Value));

			if (percentValue != null)
				partManager.XmlWriteManager.WriteAttribute("percent", ST_OnOff.ToString(percentValue.Value));

			if (bottomValue != null)
				partManager.XmlWriteManager.WriteAttribute("bottom", ST_OnOff.ToString(bottomValue.Value));

			if (operatorValue != null)
				partManager.XmlWriteManager.WriteAttribute("operator", GetEnumAttributeString(operatorValue.Value));

			if (textValue != null)
				partManager.XmlWriteManager.WriteAttribute("text", textValue);

			if (timePeriodValue != null)
				partManager.XmlWriteManager.WriteAttribute("timePeriod", GetEnumAttributeString(timePeriodValue.Value));

			if (rankValue != null)
				partManager.XmlWriteManager.WriteAttribute("rank", rankValue.Value.ToString(CultureInfo.InvariantCulture));

			if (stdDevValue != null)
				partManager.XmlWriteManager.WriteAttribute("stdDev", stdDevValue.Value.ToString(CultureInfo.InvariantCulture));

			if (equalAverageValue != null)
				partManager.XmlWriteManager.WriteAttribute("equalAverage", ST_OnOff.ToString(equalAverageValue.Value));
		}

		#endregion // WriteCfRuleElement

		#region ReadCfvoElement

		/// <summary>
		/// A value of a colour scale, data bar or icon set (ECMA-376 Part 1, 18.3.1.11).
		/// </summary>
		public static void ReadCfvoElement(XmlPartManagerBase partManager, out ST_CfvoType typeValue, out string valValue, out bool gteValue)
		{
			// type defaults to num and gte to true. The writer omits only gte, and only when it is
			// true.
			typeValue = ST_CfvoType.num;
			valValue = null;
			gteValue = true;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						typeValue = ParseAttributeEnumValue<ST_CfvoType>(xmlAttr.Value, typeValue);
						break;

					case "val":
						valValue = xmlAttr.Value;
						break;

					case "gte":
						gteValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCfvoElement

		#region WriteCfvoElement

		public static void WriteCfvoElement(XmlPartManagerBase partManager, ST_CfvoType typeValue, string valValue, bool gteValue = true)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/cfvo", null);

			// type is always written, val only when non-null, and gte only when false.
			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (valValue != null)
				partManager.XmlWriteManager.WriteAttribute("val", valValue);

			if (gteValue != true)
				partManager.XmlWriteManager.WriteAttribute("gte", ST_OnOff.ToString(gteValue));
		}

		#endregion // WriteCfvoElement

		#region WriteColorScaleElement

		public static void WriteColorScaleElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/colorScale", null);
		}

		#endregion // WriteColorScaleElement

		#region ReadDatabarElement

		/// <summary>
		/// A data bar (ECMA-376 Part 1, 18.3.1.28: minLength 10, maxLength 90 and showValue true when absent).
		/// </summary>
		public static void ReadDatabarElement(XmlPartManagerBase partManager, out uint? maxLengthValue, out uint? minLengthValue, out bool? showValueValue)
		{
			// All three stay null when absent. The caller applies the lengths and showValue
			// setting that the writer treats as defaults.
			maxLengthValue = null;
			minLengthValue = null;
			showValueValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "maxLength":
						maxLengthValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "minLength":
						minLengthValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "showValue":
						showValueValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDatabarElement

		#region WriteDatabarElement

		/// <summary>
		/// Takes the minimum length before the maximum, the reverse of the read's out order.
		/// Lengths are omitted at 10 and 90, so a null read result must become a number before it
		/// is passed here.
		/// </summary>
		public static void WriteDatabarElement(XmlPartManagerBase partManager, uint minLengthValue, uint maxLengthValue, bool? showValueValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dataBar", null);

			if (minLengthValue != 10)
				partManager.XmlWriteManager.WriteAttribute("minLength", minLengthValue.ToString(CultureInfo.InvariantCulture));

			if (maxLengthValue != 90)
				partManager.XmlWriteManager.WriteAttribute("maxLength", maxLengthValue.ToString(CultureInfo.InvariantCulture));

			if (showValueValue != null)
				partManager.XmlWriteManager.WriteAttribute("showValue", ST_OnOff.ToString(showValueValue.Value));
		}

		#endregion // WriteDatabarElement

		#region ReadTableElement

		/// <summary>
		/// The root element of a table part (ECMA-376 Part 1, 18.5.1.2), with the attribute defaults of the schema.
		/// </summary>
		public static void ReadTableElement(XmlPartManagerBase partManager, out uint idValue, out string nameValue, out string displayNameValue, out string commentValue, out string refValue, out ST_TableType tableTypeValue, out uint headerRowCountValue, out bool insertRowValue, out bool insertRowShiftValue, out uint totalsRowCountValue, out bool totalsRowShownValue, out bool publishedValue, out uint? headerRowDxfIdValue, out uint? dataDxfIdValue, out uint? totalsRowDxfIdValue, out uint? headerRowBorderDxfIdValue, out uint? tableBorderDxfIdValue, out uint? totalsRowBorderDxfIdValue, out string headerRowCellStyleValue, out string dataCellStyleValue, out string totalsRowCellStyleValue, out uint? connectionIdValue)
		{
			// tableType worksheet, headerRowCount 1, totalsRowCount 0 and totalsRowShown true are
			// the defaults the writer omits. id reads 0 when absent, and the style and connection
			// fields are null.
			idValue = default(uint);
			nameValue = null;
			displayNameValue = null;
			commentValue = null;
			refValue = null;
			tableTypeValue = ST_TableType.worksheet;
			headerRowCountValue = 1;
			insertRowValue = false;
			insertRowShiftValue = false;
			totalsRowCountValue = 0;
			totalsRowShownValue = true;
			publishedValue = false;
			headerRowDxfIdValue = null;
			dataDxfIdValue = null;
			totalsRowDxfIdValue = null;
			headerRowBorderDxfIdValue = null;
			tableBorderDxfIdValue = null;
			totalsRowBorderDxfIdValue = null;
			headerRowCellStyleValue = null;
			dataCellStyleValue = null;
			totalsRowCellStyleValue = null;
			connectionIdValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "displayName":
						displayNameValue = xmlAttr.Value;
						break;

					case "comment":
						commentValue = xmlAttr.Value;
						break;

					case "ref":
						refValue = xmlAttr.Value;
						break;

					case "tableType":
						tableTypeValue = ParseAttributeEnumValue<ST_TableType>(xmlAttr.Value, tableTypeValue);
						break;

					case "headerRowCount":
						headerRowCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "insertRow":
						insertRowValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "insertRowShift":
						insertRowShiftValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "totalsRowCount":
						totalsRowCountValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "totalsRowShown":
						totalsRowShownValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "published":
						publishedValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "headerRowDxfId":
						headerRowDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "dataDxfId":
						dataDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "totalsRowDxfId":
						totalsRowDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "headerRowBorderDxfId":
						headerRowBorderDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "tableBorderDxfId":
						tableBorderDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "totalsRowBorderDxfId":
						totalsRowBorderDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "headerRowCellStyle":
						headerRowCellStyleValue = xmlAttr.Value;
						break;

					case "dataCellStyle":
						dataCellStyleValue = xmlAttr.Value;
						break;

					case "totalsRowCellStyle":
						totalsRowCellStyleValue = xmlAttr.Value;
						break;

					case "connectionId":
						connectionIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableElement

		#region WriteTableElement

		/// <summary>
		/// id is always written, the four texts only when non-null, and each flag or count only
		/// when it differs from the read default. For example, a table with a totals row passes
		/// totalsRowCountValue 1, which writes totalsRowCount="1" while headerRowCount is omitted.
		/// </summary>
		public static void WriteTableElement(XmlPartManagerBase partManager, uint idValue, string nameValue, string displayNameValue, string commentValue, string refValue, ST_TableType tableTypeValue = ST_TableType.worksheet, uint headerRowCountValue = 1, bool insertRowValue = false, bool insertRowShiftValue = false, uint totalsRowCountValue = 0, bool totalsRowShownValue = true, bool publishedValue = false, uint? headerRowDxfIdValue = null, uint? dataDxfIdValue = null, uint? totalsRowDxfIdValue = null, uint? headerRowBorderDxfIdValue = null, uint? tableBorderDxfIdValue = null, uint? totalsRowBorderDxfIdValue = null, string headerRowCellStyleValue = null, string dataCellStyleValue = null, string totalsRowCellStyleValue = null, uint? connectionIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/table", null);

			partManager.XmlWriteManager.WriteAttribute("id", idValue.ToString(CultureInfo.InvariantCulture));

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (displayNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("displayName", displayNameValue);

			if (commentValue != null)
				partManager.XmlWriteManager.WriteAttribute("comment", commentValue);

			if (refValue != null)
				partManager.XmlWriteManager.WriteAttribute("ref", refValue);

			if (tableTypeValue != ST_TableType.worksheet)
				partManager.XmlWriteManager.WriteAttribute("tableType", GetEnumAttributeString(tableTypeValue));

			if (headerRowCountValue != 1)
				partManager.XmlWriteManager.WriteAttribute("headerRowCount", headerRowCountValue.ToString(CultureInfo.InvariantCulture));

			if (insertRowValue != false)
				partManager.XmlWriteManager.WriteAttribute("insertRow", ST_OnOff.ToString(insertRowValue));

			if (insertRowShiftValue != false)
				partManager.XmlWriteManager.WriteAttribute("insertRowShift", ST_OnOff.ToString(insertRowShiftValue));

			if (totalsRowCountValue != 0)
				partManager.XmlWriteManager.WriteAttribute("totalsRowCount", totalsRowCountValue.ToString(CultureInfo.InvariantCulture));

			if (totalsRowShownValue != true)
				partManager.XmlWriteManager.WriteAttribute("totalsRowShown", ST_OnOff.ToString(totalsRowShownValue));

			if (publishedValue != false)
				partManager.XmlWriteManager.WriteAttribute("published", ST_OnOff.ToString(publishedValue));

			// Each differential format id, cell style name and connectionId is optional, and null
			// omits it.
			if (headerRowDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("headerRowDxfId", headerRowDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (dataDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("dataDxfId", dataDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (totalsRowDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowDxfId", totalsRowDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (headerRowBorderDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("headerRowBorderDxfId", headerRowBorderDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (tableBorderDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("tableBorderDxfId", tableBorderDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (totalsRowBorderDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowBorderDxfId", totalsRowBorderDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (headerRowCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("headerRowCellStyle", headerRowCellStyleValue);

			if (dataCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("dataCellStyle", dataCellStyleValue);

			if (totalsRowCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowCellStyle", totalsRowCellStyleValue);

			if (connectionIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("connectionId", connectionIdValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteTableElement

		#region ReadTableColumnsElement

		public static void ReadTableColumnsElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// count stays null when absent, while the writer takes a plain uint and always emits
			// it.
			countValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "count":
						countValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableColumnsElement

		#region WriteTableColumnsElement

		public static void WriteTableColumnsElement(XmlPartManagerBase partManager, uint countValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/tableColumns", null);

			partManager.XmlWriteManager.WriteAttribute("count", countValue.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteTableColumnsElement

		#region ReadTableColumnElement

		/// <summary>
		/// A column of a table (ECMA-376 Part 1, 18.5.1.3).
		/// </summary>
		public static void ReadTableColumnElement(XmlPartManagerBase partManager, out uint idValue, out string uniqueNameValue, out string nameValue, out ST_TotalsRowFunction totalsRowFunctionValue, out string totalsRowLabelValue, out uint? queryTableFieldIdValue, out uint? headerRowDxfIdValue, out uint? dataDxfIdValue, out uint? totalsRowDxfIdValue, out string headerRowCellStyleValue, out string dataCellStyleValue, out string totalsRowCellStyleValue)
		{
			// id reads 0 when absent. totalsRowFunction defaults to none, the member the writer
			// omits, and every other output is null when absent.
			idValue = default(uint);
			uniqueNameValue = null;
			nameValue = null;
			totalsRowFunctionValue = ST_TotalsRowFunction.none;
			totalsRowLabelValue = null;
			queryTableFieldIdValue = null;
			headerRowDxfIdValue = null;
			dataDxfIdValue = null;
			totalsRowDxfIdValue = null;
			headerRowCellStyleValue = null;
			dataCellStyleValue = null;
			totalsRowCellStyleValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "uniqueName":
						uniqueNameValue = xmlAttr.Value;
						break;

					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "totalsRowFunction":
						totalsRowFunctionValue = ParseAttributeEnumValue<ST_TotalsRowFunction>(xmlAttr.Value, totalsRowFunctionValue);
						break;

					case "totalsRowLabel":
						totalsRowLabelValue = xmlAttr.Value;
						break;

					case "queryTableFieldId":
						queryTableFieldIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "headerRowDxfId":
						headerRowDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "dataDxfId":
						dataDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "totalsRowDxfId":
						totalsRowDxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "headerRowCellStyle":
						headerRowCellStyleValue = xmlAttr.Value;
						break;

					case "dataCellStyle":
						dataCellStyleValue = xmlAttr.Value;
						break;

					case "totalsRowCellStyle":
						totalsRowCellStyleValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadTableColumnElement

		#region WriteTableColumnElement

		/// <summary>
		/// Only id is required, and every other parameter defaults to the value that leaves its
		/// attribute out.
		/// </summary>
		public static void WriteTableColumnElement(XmlPartManagerBase partManager, uint idValue, string uniqueNameValue = null, string nameValue = null, ST_TotalsRowFunction totalsRowFunctionValue = ST_TotalsRowFunction.none, string totalsRowLabelValue = null, uint? queryTableFieldIdValue = null, uint? headerRowDxfIdValue = null, uint? dataDxfIdValue = null, uint? totalsRowDxfIdValue = null, string headerRowCellStyleValue = null, string dataCellStyleValue = null, string totalsRowCellStyleValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/tableColumn", null);

			partManager.XmlWriteManager.WriteAttribute("id", idValue.ToString(CultureInfo.InvariantCulture));

			if (uniqueNameValue != null)
				partManager.XmlWriteManager.WriteAttribute("uniqueName", uniqueNameValue);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (totalsRowFunctionValue != ST_TotalsRowFunction.none)
				partManager.XmlWriteManager.WriteAttribute("totalsRowFunction", GetEnumAttributeString(totalsRowFunctionValue));

			if (totalsRowLabelValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowLabel", totalsRowLabelValue);

			if (queryTableFieldIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("queryTableFieldId", queryTableFieldIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (headerRowDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("headerRowDxfId", headerRowDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (dataDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("dataDxfId", dataDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (totalsRowDxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowDxfId", totalsRowDxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (headerRowCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("headerRowCellStyle", headerRowCellStyleValue);

			if (dataCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("dataCellStyle", dataCellStyleValue);

			if (totalsRowCellStyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("totalsRowCellStyle", totalsRowCellStyleValue);
		}

		#endregion // WriteTableColumnElement

		#region ReadCalculatedColumnFormulaElement

		/// <summary>
		/// The formula of a calculated column (the element text) and whether it is an array formula (ECMA-376 Part 1, 18.5.1.1).
		/// </summary>
		public static void ReadCalculatedColumnFormulaElement(XmlPartManagerBase partManager, out string formulaValue, out bool arrayValue)
		{
			// Reads the array flag from the attributes first and then the element text as the
			// formula, both from the same current element.
			formulaValue = null;
			arrayValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "array":
						arrayValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}

			// The formula is the element's text, taken after the attribute loop has finished.
			formulaValue = partManager.XmlReadManager.CurrentElementValue;
		}

		#endregion // ReadCalculatedColumnFormulaElement

		#region WriteCalculatedColumnFormulaElement

		public static void WriteCalculatedColumnFormulaElement(XmlPartManagerBase partManager, string formulaValue, bool arrayValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/calculatedColumnFormula", null);

			// The array attribute is written before the formula text, and a null formula leaves
			// the element with no text.
			if (arrayValue != false)
				partManager.XmlWriteManager.WriteAttribute("array", ST_OnOff.ToString(arrayValue));

			if (formulaValue != null)
				partManager.XmlWriteManager.WriteValue(formulaValue);
		}

		#endregion // WriteCalculatedColumnFormulaElement

		#region ReadAutoFilterElement

		public static void ReadAutoFilterElement(XmlPartManagerBase partManager, out string refValue)
		{
			// Reads only ref, and other attributes are ignored.
			refValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "ref":
						refValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadAutoFilterElement

		#region WriteAutoFilterElement

		public static void WriteAutoFilterElement(XmlPartManagerBase partManager, string refValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/autoFilter", null);

			if (refValue != null)
				partManager.XmlWriteManager.WriteAttribute("ref", refValue);
		}

		#endregion // WriteAutoFilterElement

		#region ReadSortStateElement

		/// <summary>
		/// The sort of a range (ECMA-376 Part 1, 18.3.1.92).
		/// </summary>
		public static void ReadSortStateElement(XmlPartManagerBase partManager, out string refValue, out bool columnSortValue, out bool caseSensitiveValue, out ST_SortMethod sortMethodValue)
		{
			// columnSort false, caseSensitive false and sortMethod none are the defaults the
			// writer omits.
			refValue = null;
			columnSortValue = false;
			caseSensitiveValue = false;
			sortMethodValue = ST_SortMethod.none;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "ref":
						refValue = xmlAttr.Value;
						break;

					case "columnSort":
						columnSortValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "caseSensitive":
						caseSensitiveValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "sortMethod":
						sortMethodValue = ParseAttributeEnumValue<ST_SortMethod>(xmlAttr.Value, sortMethodValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSortStateElement

		#region WriteSortStateElement

		public static void WriteSortStateElement(XmlPartManagerBase partManager, string refValue, bool columnSortValue = false, bool caseSensitiveValue = false, ST_SortMethod sortMethodValue = ST_SortMethod.none)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sortState", null);

			if (refValue != null)
				partManager.XmlWriteManager.WriteAttribute("ref", refValue);

			if (columnSortValue != false)
				partManager.XmlWriteManager.WriteAttribute("columnSort", ST_OnOff.ToString(columnSortValue));

			if (caseSensitiveValue != false)
				partManager.XmlWriteManager.WriteAttribute("caseSensitive", ST_OnOff.ToString(caseSensitiveValue));

			if (sortMethodValue != ST_SortMethod.none)
				partManager.XmlWriteManager.WriteAttribute("sortMethod", GetEnumAttributeString(sortMethodValue));
		}

		#endregion // WriteSortStateElement

		#region ReadSortConditionElement

		/// <summary>
		/// A sort condition (ECMA-376 Part 1, 18.3.1.89): by value, cell colour, font colour or icon.
		/// </summary>
		public static void ReadSortConditionElement(XmlPartManagerBase partManager, out string refValue, out bool descendingValue, out ST_SortBy sortByValue, out string customListValue, out uint? dxfIdValue, out ST_IconSetType iconSetValue, out uint? iconIdValue)
		{
			// sortBy defaults to value and iconSet to _3Arrows. dxfId and iconId stay null unless
			// present, and customList stays null too.
			refValue = null;
			descendingValue = false;
			sortByValue = ST_SortBy.value;
			customListValue = null;
			dxfIdValue = null;
			iconSetValue = ST_IconSetType._3Arrows;
			iconIdValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "ref":
						refValue = xmlAttr.Value;
						break;

					case "descending":
						descendingValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "sortBy":
						sortByValue = ParseAttributeEnumValue<ST_SortBy>(xmlAttr.Value, sortByValue);
						break;

					case "customList":
						customListValue = xmlAttr.Value;
						break;

					case "dxfId":
						dxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "iconSet":
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>(xmlAttr.Value, iconSetValue);
						break;

					case "iconId":
						iconIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSortConditionElement

		#region WriteSortConditionElement

		/// <summary>
		/// ref comes first and is skipped when null. The other six parameters use the read defaults
		/// as their omit values.
		/// </summary>
		public static void WriteSortConditionElement(XmlPartManagerBase partManager, string refValue, bool descendingValue = false, ST_SortBy sortByValue = ST_SortBy.value, string customListValue = null, uint? dxfIdValue = null, ST_IconSetType iconSetValue = ST_IconSetType._3Arrows, uint? iconIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sortCondition", null);

			if (refValue != null)
				partManager.XmlWriteManager.WriteAttribute("ref", refValue);

			if (descendingValue != false)
				partManager.XmlWriteManager.WriteAttribute("descending", ST_OnOff.ToString(descendingValue));

			if (sortByValue != ST_SortBy.value)
				partManager.XmlWriteManager.WriteAttribute("sortBy", GetEnumAttributeString(sortByValue));

			if (customListValue != null)
				partManager.XmlWriteManager.WriteAttribute("customList", customListValue);

			if (dxfIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("dxfId", dxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			if (iconSetValue != ST_IconSetType._3Arrows)
				partManager.XmlWriteManager.WriteAttribute("iconSet", GetEnumAttributeString(iconSetValue));

			if (iconIdValue != null)
				partManager.XmlWriteManager.WriteAttribute("iconId", iconIdValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteSortConditionElement

		#region ReadCustomFiltersElement

		public static void ReadCustomFiltersElement(XmlPartManagerBase partManager, out bool andValue)
		{
			// and defaults to false, which combines the custom filters with or, and the writer
			// emits it only when true.
			andValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "and":
						andValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCustomFiltersElement

		#region WriteCustomFiltersElement

		public static void WriteCustomFiltersElement(XmlPartManagerBase partManager, bool andValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customFilters", null);

			if (andValue != false)
				partManager.XmlWriteManager.WriteAttribute("and", ST_OnOff.ToString(andValue));
		}

		#endregion // WriteCustomFiltersElement

		#region ReadCustomFilterElement

		public static void ReadCustomFilterElement(XmlPartManagerBase partManager, out string valValue, out ST_FilterOperator operatorValue)
		{
			valValue = null;
			// operator defaults to equal, the member the writer omits, and val stays null when
			// absent.
			operatorValue = ST_FilterOperator.equal;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						valValue = xmlAttr.Value;
						break;

					case "operator":
						operatorValue = ParseAttributeEnumValue<ST_FilterOperator>(xmlAttr.Value, operatorValue);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCustomFilterElement

		#region WriteCustomFilterElement

		public static void WriteCustomFilterElement(XmlPartManagerBase partManager, string valValue, ST_FilterOperator operatorValue = ST_FilterOperator.equal)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/customFilter", null);

			if (valValue != null)
				partManager.XmlWriteManager.WriteAttribute("val", valValue);

			if (operatorValue != ST_FilterOperator.equal)
				partManager.XmlWriteManager.WriteAttribute("operator", GetEnumAttributeString(operatorValue));
		}

		#endregion // WriteCustomFilterElement

		#region ReadDynamicFilterElement

		/// <summary>
		/// A dynamic filter (ECMA-376 Part 1, 18.3.2.5) with its values as numbers.
		/// </summary>
		public static void ReadDynamicFilterElement(XmlPartManagerBase partManager, out ST_DynamicFilterType typeValue, out double? valValue, out double? maxValValue)
		{
			// type starts at _null, and both values stay null when absent. This overload reads
			// maxVal but not the ISO date attributes.
			typeValue = ST_DynamicFilterType._null;
			valValue = null;
			maxValValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						typeValue = ParseAttributeEnumValue<ST_DynamicFilterType>(xmlAttr.Value, typeValue);
						break;

					case "val":
						// NumberStyles.Float with the invariant culture accepts "0.5", "-2" and
						// "1e3", but rejects "1,5" with FormatException.
						valValue = double.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "maxVal":
						maxValValue = double.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDynamicFilterElement

		#region ReadDynamicFilterElement

		/// <summary>
		/// A dynamic filter with its values as dates (valIso, maxValIso).
		/// </summary>
		public static void ReadDynamicFilterElement(XmlPartManagerBase partManager, out ST_DynamicFilterType typeValue, out double? valValue, out DateTime? valIsoValue, out DateTime? maxValIsoValue)
		{
			// The date overload reads val, valIso and maxValIso, and a maxVal attribute falls to
			// the default case here.
			typeValue = ST_DynamicFilterType._null;
			valValue = null;
			valIsoValue = null;
			maxValIsoValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "type":
						typeValue = ParseAttributeEnumValue<ST_DynamicFilterType>(xmlAttr.Value, typeValue);
						break;

					case "val":
						valValue = double.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "valIso":
						// XmlConvert.ToDateTime in Unspecified mode returns a value whose Kind is
						// Unspecified.
						valIsoValue = XmlConvert.ToDateTime(xmlAttr.Value, XmlDateTimeSerializationMode.Unspecified);
						break;

					case "maxValIso":
						maxValIsoValue = XmlConvert.ToDateTime(xmlAttr.Value, XmlDateTimeSerializationMode.Unspecified);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDynamicFilterElement

		#region WriteDynamicFilterElement

		public static void WriteDynamicFilterElement(XmlPartManagerBase partManager, ST_DynamicFilterType typeValue, double? valValue, double? maxValValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dynamicFilter", null);

			// type is always written, and each value only when non-null. The "R" round-trip format
			// makes a double read back as the same value.
			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (valValue != null)
				partManager.XmlWriteManager.WriteAttribute("val", valValue.Value.ToString("R", CultureInfo.InvariantCulture));

			if (maxValValue != null)
				partManager.XmlWriteManager.WriteAttribute("maxVal", maxValValue.Value.ToString("R", CultureInfo.InvariantCulture));
		}

		#endregion // WriteDynamicFilterElement

		#region WriteDynamicFilterElement

		public static void WriteDynamicFilterElement(XmlPartManagerBase partManager, ST_DynamicFilterType typeValue, double? valValue, DateTime? valIsoValue, DateTime? maxValIsoValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dynamicFilter", null);

			partManager.XmlWriteManager.WriteAttribute("type", GetEnumAttributeString(typeValue));

			if (valValue != null)
				partManager.XmlWriteManager.WriteAttribute("val", valValue.Value.ToString("R", CultureInfo.InvariantCulture));

			// Dates are written with XmlConvert in Unspecified mode, the same mode the date read
			// uses.
			if (valIsoValue != null)
				partManager.XmlWriteManager.WriteAttribute("valIso", XmlConvert.ToString(valIsoValue.Value, XmlDateTimeSerializationMode.Unspecified));

			if (maxValIsoValue != null)
				partManager.XmlWriteManager.WriteAttribute("maxValIso", XmlConvert.ToString(maxValIsoValue.Value, XmlDateTimeSerializationMode.Unspecified));
		}

		#endregion // WriteDynamicFilterElement

		#region ReadDateGroupItemElement

		/// <summary>
		/// A date group of a filter (ECMA-376 Part 1, 18.3.2.4).
		/// </summary>
		public static void ReadDateGroupItemElement(XmlPartManagerBase partManager, out ST_DateTimeGrouping dateTimeGroupingValue, out ushort yearValue, out ushort? monthValue, out ushort? dayValue, out ushort? hourValue, out ushort? minuteValue, out ushort? secondValue)
		{
			// dateTimeGrouping and year have no absent state, reading as the default member and 0.
			// The finer fields are null when absent, so a year-level group carries only year.
			dateTimeGroupingValue = default(ST_DateTimeGrouping);
			yearValue = default(ushort);
			monthValue = null;
			dayValue = null;
			hourValue = null;
			minuteValue = null;
			secondValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "dateTimeGrouping":
						dateTimeGroupingValue = ParseAttributeEnumValue<ST_DateTimeGrouping>(xmlAttr.Value, dateTimeGroupingValue);
						break;

					case "year":
						// ushort.Parse rejects values above 65535 with OverflowException and
						// negatives the same way.
						yearValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "month":
						monthValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "day":
						dayValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "hour":
						hourValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "minute":
						minuteValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "second":
						secondValue = ushort.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDateGroupItemElement

		#region WriteDateGroupItemElement

		public static void WriteDateGroupItemElement(XmlPartManagerBase partManager, ST_DateTimeGrouping dateTimeGroupingValue, ushort yearValue, ushort? monthValue, ushort? dayValue, ushort? hourValue, ushort? minuteValue, ushort? secondValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/dateGroupItem", null);

			// dateTimeGrouping and year are always written, and each finer field only when
			// non-null.
			partManager.XmlWriteManager.WriteAttribute("dateTimeGrouping", GetEnumAttributeString(dateTimeGroupingValue));

			partManager.XmlWriteManager.WriteAttribute("year", yearValue.ToString(CultureInfo.InvariantCulture));

			if (monthValue != null)
				partManager.XmlWriteManager.WriteAttribute("month", monthValue.Value.ToString(CultureInfo.InvariantCulture));

			if (dayValue != null)
				partManager.XmlWriteManager.WriteAttribute("day", dayValue.Value.ToString(CultureInfo.InvariantCulture));

			if (hourValue != null)
				partManager.XmlWriteManager.WriteAttribute("hour", hourValue.Value.ToString(CultureInfo.InvariantCulture));

			if (minuteValue != null)
				partManager.XmlWriteManager.WriteAttribute("minute", minuteValue.Value.ToString(CultureInfo.InvariantCulture));

			if (secondValue != null)
				partManager.XmlWriteManager.WriteAttribute("second", secondValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteDateGroupItemElement

		#region ReadColorFilterElement

		/// <summary>
		/// A filter by cell colour or font colour (ECMA-376 Part 1, 18.3.2.1).
		/// </summary>
		public static void ReadColorFilterElement(XmlPartManagerBase partManager, out uint? dxfIdValue, out bool cellColorValue)
		{
			// cellColor defaults to true, so a filter without it is by cell colour. dxfId is null
			// when absent, although the writer takes a plain uint.
			dxfIdValue = null;
			cellColorValue = true;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "dxfId":
						dxfIdValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					case "cellColor":
						cellColorValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadColorFilterElement

		#region WriteColorFilterElement

		public static void WriteColorFilterElement(XmlPartManagerBase partManager, uint dxfIdValue, bool cellColorValue = true)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/colorFilter", null);

			// dxfId is always written, and cellColor only when false.
			partManager.XmlWriteManager.WriteAttribute("dxfId", dxfIdValue.ToString(CultureInfo.InvariantCulture));

			if (cellColorValue != true)
				partManager.XmlWriteManager.WriteAttribute("cellColor", ST_OnOff.ToString(cellColorValue));
		}

		#endregion // WriteColorFilterElement

		#region ReadStopElement

		/// <summary>
		/// A stop of a gradient fill (ECMA-376 Part 1, 18.8.38).
		/// </summary>
		public static void ReadStopElement(XmlPartManagerBase partManager, out double positionValue)
		{
			// position reads 0 when absent. It is parsed as a floating value with the invariant
			// culture, so "0.25" gives 0.25.
			positionValue = default(double);

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "position":
						positionValue = double.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadStopElement

		#region WriteStopElement

		public static void WriteStopElement(XmlPartManagerBase partManager, double positionValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/stop", null);

			// The round-trip "R" format writes 0.25 as "0.25", and the read above turns it back
			// into the same double.
			partManager.XmlWriteManager.WriteAttribute("position", positionValue.ToString("R", CultureInfo.InvariantCulture));
		}

		#endregion // WriteStopElement

		#region WriteExternalLinkElement

		public static void WriteExternalLinkElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/externalLink", null);
		}

		#endregion // WriteExternalLinkElement

		#region ReadExternalBookElement

		public static void ReadExternalBookElement(XmlPartManagerBase partManager, out string idValue)
		{
			// Only the relationship id of the linked workbook is read, matched by its strict
			// namespace name.
			idValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadExternalBookElement

		#region WriteExternalBookElement

		public static void WriteExternalBookElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/externalBook", null);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idValue);
		}

		#endregion // WriteExternalBookElement

		#region WriteSheetNamesElement

		public static void WriteSheetNamesElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sheetNames", null);
		}

		#endregion // WriteSheetNamesElement

		#region ReadSheetNameElement

		public static void ReadSheetNameElement(XmlPartManagerBase partManager, out string valValue)
		{
			// Each sheet name is the val attribute, null when absent and written back only when
			// non-null.
			valValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						valValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadSheetNameElement

		#region WriteSheetNameElement

		public static void WriteSheetNameElement(XmlPartManagerBase partManager, string valValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sheetName", null);

			if (valValue != null)
				partManager.XmlWriteManager.WriteAttribute("val", valValue);
		}

		#endregion // WriteSheetNameElement

		#region WriteSheetDataSetElement

		public static void WriteSheetDataSetElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/sheetDataSet", null);
		}

		#endregion // WriteSheetDataSetElement

		#region ReadCellElement

		/// <summary>
		/// A cached cell of an external sheet (ECMA-376 Part 1, 18.14.1).
		/// </summary>
		public static void ReadCellElement(XmlPartManagerBase partManager, out string rValue, out ST_CellType tValue, out uint vmValue)
		{
			// t defaults to n and vm to 0, the values the writer omits. r stays null when absent.
			rValue = null;
			tValue = ST_CellType.n;
			vmValue = 0;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "r":
						rValue = xmlAttr.Value;
						break;

					case "t":
						tValue = ParseAttributeEnumValue<ST_CellType>(xmlAttr.Value, tValue);
						break;

					case "vm":
						vmValue = uint.Parse(xmlAttr.Value, CultureInfo.InvariantCulture);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadCellElement

		#region WriteCellElement

		public static void WriteCellElement(XmlPartManagerBase partManager, string rValue, ST_CellType tValue = ST_CellType.n, uint vmValue = 0)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/cell", null);

			if (rValue != null)
				partManager.XmlWriteManager.WriteAttribute("r", rValue);

			if (tValue != ST_CellType.n)
				partManager.XmlWriteManager.WriteAttribute("t", GetEnumAttributeString(tValue));

			if (vmValue != 0)
				partManager.XmlWriteManager.WriteAttribute("vm", vmValue.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // WriteCellElement

		#region ReadDdeLinkElement

		/// <summary>
		/// The DDE server and topic of a DDE link (ECMA-376 Part 1, 18.14.4).
		/// </summary>
		public static void ReadDdeLinkElement(XmlPartManagerBase partManager, out string ddeServiceValue, out string ddeTopicValue)
		{
			// Both names stay null when absent and are written back only when non-null.
			ddeServiceValue = null;
			ddeTopicValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "ddeService":
						ddeServiceValue = xmlAttr.Value;
						break;

					case "ddeTopic":
						ddeTopicValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDdeLinkElement

		#region WriteDdeLinkElement

		public static void WriteDdeLinkElement(XmlPartManagerBase partManager, string ddeServiceValue, string ddeTopicValue)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/ddeLink", null);

			if (ddeServiceValue != null)
				partManager.XmlWriteManager.WriteAttribute("ddeService", ddeServiceValue);

			if (ddeTopicValue != null)
				partManager.XmlWriteManager.WriteAttribute("ddeTopic", ddeTopicValue);
		}

		#endregion // WriteDdeLinkElement

		#region WriteDdeItemsElement

		public static void WriteDdeItemsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/ddeItems", null);
		}

		#endregion // WriteDdeItemsElement

		#region ReadDdeItemElement

		/// <summary>
		/// An item of a DDE link (ECMA-376 Part 1, 18.14.3; the name is "0" when absent).
		/// </summary>
		public static void ReadDdeItemElement(XmlPartManagerBase partManager, out string nameValue, out bool oleValue, out bool adviseValue, out bool preferPicValue)
		{
			// name starts as "0", and the writer omits name only when it is null. An item read
			// without a name therefore writes back name="0" explicitly.
			nameValue = "0";
			oleValue = false;
			adviseValue = false;
			preferPicValue = false;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "name":
						nameValue = xmlAttr.Value;
						break;

					case "ole":
						oleValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "advise":
						adviseValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					case "preferPic":
						preferPicValue = ST_OnOff.ParseBool(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadDdeItemElement

		#region WriteDdeItemElement

		/// <summary>
		/// The three flags are written only when true, matching their false read defaults.
		/// </summary>
		public static void WriteDdeItemElement(XmlPartManagerBase partManager, string nameValue, bool oleValue = false, bool adviseValue = false, bool preferPicValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/ddeItem", null);

			if (nameValue != null)
				partManager.XmlWriteManager.WriteAttribute("name", nameValue);

			if (oleValue != false)
				partManager.XmlWriteManager.WriteAttribute("ole", ST_OnOff.ToString(oleValue));

			if (adviseValue != false)
				partManager.XmlWriteManager.WriteAttribute("advise", ST_OnOff.ToString(adviseValue));

			if (preferPicValue != false)
				partManager.XmlWriteManager.WriteAttribute("preferPic", ST_OnOff.ToString(preferPicValue));
		}

		#endregion // WriteDdeItemElement
	}
}
