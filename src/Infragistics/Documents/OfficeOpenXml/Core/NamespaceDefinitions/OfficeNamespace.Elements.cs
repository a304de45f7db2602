/*
 * Reads and writes the o:lock element of a VML shape, where each attribute marks one kind of
 * change as locked. Reading clears every output to null, then fills only the attributes present on
 * the current element, turning flags into booleans with VmlNamespace.ParseTrueFalse. Writing
 * starts the element with the "o" prefix and emits only the values that are not null, writing
 * flags as "t" or "f". The element is left open for the caller to end. Reading and writing are not
 * exact mirrors: a flag read from "true" or "1" goes back out as "t".
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	// The Office VML extension elements the legacy drawing part manager calls (ECMA-376 Part 4, 14.2).
	internal sealed partial class OfficeNamespace
	{
		/// <summary>
		/// This prefix is passed to WriteStartElement and matches what the class's NamespacePrefix
		/// property returns.
		/// </summary>
		private const string NamespacePrefixValue = "o";

		#region ReadLockElement

		/// <summary>
		/// The locks of a VML shape (o:lock, ECMA-376 Part 4, 14.2.2.16): what the user may not change.
		/// </summary>
		public static void ReadLockElement(XmlPartManagerBase partManager, out ST_Ext? extValue, out bool? aspectratioValue, out bool? selectionValue, out bool? groupingValue, out bool? ungroupingValue, out bool? rotationValue, out bool? positionValue, out bool? croppingValue, out bool? verticiesValue, out bool? adjusthandlesValue, out bool? textValue, out bool? shapetypeValue)
		{
			// Every output starts as null, so a missing attribute stays distinct from one set to
			// false. C# also requires each out parameter to be assigned on every path.
			extValue = null;
			aspectratioValue = null;
			selectionValue = null;
			groupingValue = null;
			ungroupingValue = null;
			rotationValue = null;
			positionValue = null;
			croppingValue = null;
			verticiesValue = null;
			adjusthandlesValue = null;
			textValue = null;
			shapetypeValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Unprefixed attributes match by their bare local name. The ext attribute is keyed
				// by the VML namespace URI plus "/ext", so an ext spelled any other way falls
				// through to the default case.
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "urn:schemas-microsoft-com:vml/ext":
						// ext is the only enumeration on lock. Its text goes through
						// ParseAttributeEnumValue, and WriteLockElement turns it back into text
						// with ToVmlString.
						extValue = ParseAttributeEnumValue<ST_Ext>(xmlAttr.Value, default(ST_Ext));
						break;

					case "aspectratio":
						// A flag that is present never stays null. "1", or "t" or "true" in any
						// case, gives true; anything else, such as "f" or "on", gives false.
						aspectratioValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "selection":
						selectionValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "grouping":
						groupingValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "ungrouping":
						ungroupingValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "rotation":
						rotationValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "position":
						positionValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "cropping":
						croppingValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "verticies":
						verticiesValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "adjusthandles":
						adjusthandlesValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "text":
						textValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					case "shapetype":
						shapetypeValue = VmlNamespace.ParseTrueFalse(xmlAttr.Value);
						break;

					// Attributes not listed here are skipped without an error, so they are lost if
					// the lock is written back.
					default:
						break;
				}
			}
		}

		#endregion // ReadLockElement

		#region WriteLockElement

		public static void WriteLockElement(XmlPartManagerBase partManager, ST_Ext? extValue, bool? aspectratioValue, bool? selectionValue, bool? groupingValue, bool? ungroupingValue, bool? rotationValue, bool? positionValue, bool? croppingValue, bool? verticiesValue, bool? adjusthandlesValue, bool? textValue, bool? shapetypeValue)
		{
			// The element name is the Office URN plus "/lock", written with the "o" prefix.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/lock", NamespacePrefixValue);

			if (extValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:vml/ext", VmlNamespace.ToVmlString(extValue.Value));

			// Attributes go out in parameter order, and only when not null, so an attribute the
			// reader reported as null stays absent when written back.
			if (aspectratioValue != null)
				partManager.XmlWriteManager.WriteAttribute("aspectratio", aspectratioValue.Value ? "t" : "f");

			if (selectionValue != null)
				partManager.XmlWriteManager.WriteAttribute("selection", selectionValue.Value ? "t" : "f");

			if (groupingValue != null)
				partManager.XmlWriteManager.WriteAttribute("grouping", groupingValue.Value ? "t" : "f");

			if (ungroupingValue != null)
				partManager.XmlWriteManager.WriteAttribute("ungrouping", ungroupingValue.Value ? "t" : "f");

			if (rotationValue != null)
				partManager.XmlWriteManager.WriteAttribute("rotation", rotationValue.Value ? "t" : "f");

			if (positionValue != null)
				partManager.XmlWriteManager.WriteAttribute("position", positionValue.Value ? "t" : "f");

			if (croppingValue != null)
				partManager.XmlWriteManager.WriteAttribute("cropping", croppingValue.Value ? "t" : "f");

			if (verticiesValue != null)
				partManager.XmlWriteManager.WriteAttribute("verticies", verticiesValue.Value ? "t" : "f");

			if (adjusthandlesValue != null)
				partManager.XmlWriteManager.WriteAttribute("adjusthandles", adjusthandlesValue.Value ? "t" : "f");

			if (textValue != null)
				partManager.XmlWriteManager.WriteAttribute("text", textValue.Value ? "t" : "f");

			// No end tag is written here; the caller closes the element.
			if (shapetypeValue != null)
				partManager.XmlWriteManager.WriteAttribute("shapetype", shapetypeValue.Value ? "t" : "f");
		}

		#endregion // WriteLockElement
	}
}
