/*
 * Converts the attributes of the VML shape, shapetype, path, shadow, stroke and imagedata elements
 * to and from nullable values. It also supplies ParseTrueFalse and ToVmlString, which the Office
 * lock methods call too. Each reader walks the current element's attributes once and dispatches on
 * a key: the bare local name for unprefixed attributes, or a namespace URI, a slash and the local
 * name for o: and r: attributes. The methods are static and share no state, so the only ordering
 * needed is that the read or write manager is on the right element.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	// The VML element forms the legacy drawing part manager calls (ECMA-376 Part 4, 14.1): a Read form gives the attributes of
	// the current element (null where absent); a Write form starts the element and writes the attributes given (booleans as
	// "t" and "f"), and the caller ends the element.
	internal sealed partial class VmlNamespace
	{
		/// <summary>
		/// This prefix is passed to WriteStartElement for every v: element written in this class.
		/// </summary>
		private const string NamespacePrefixValue = "v";

		#region Value helpers

		/// <summary>
		/// A VML boolean (ST_TrueFalse): "t", "true" and "1" are true; anything else is false.
		/// </summary>
		internal static bool ParseTrueFalse(string value)
		{
			// Null becomes empty and surrounding whitespace is trimmed. So " t " is tested as "t",
			// and a missing value reads as false instead of throwing.
			value = (value ?? string.Empty).Trim();
			// "1" must match exactly, while "t" and "true" ignore case, so "T" and "TRUE" give
			// true. "0", "f", "false", "on" and "yes" all give false. No input throws, so a flag
			// attribute that is present always yields a value, never null.
			return value == "1" ||
				string.Equals(value, "t", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The attribute value of a VML enumeration member: its name with a lower-case first letter.
		/// </summary>
		internal static string ToVmlString<T>(T value) where T : struct
		{
			// The text comes from GetEnumAttributeString, and only its first character is changed
			// below.
			string name = GetEnumAttributeString(value);
			// The length check keeps name[0] from throwing on an empty result, which is returned
			// unchanged. Otherwise the first character is lower-cased and the rest kept, so a
			// result of "LongArrow" becomes "longArrow". Invariant casing keeps the output the
			// same under any current culture; for example, "I" still becomes "i" where Turkish
			// rules are in force.
			return name.Length == 0 ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
		}

		#endregion // Value helpers

		#region ReadShapeElement

		/// <summary>
		/// The attributes of a v:shape (ECMA-376 Part 4, 14.1.2.19): the core, Office and shape attributes, its shape type and path; null where absent.
		/// </summary>
		public static void ReadShapeElement(XmlPartManagerBase partManager, out string idValue, out string styleValue, out string hrefValue, out string targetValue, out string classValue, out string titleValue, out string altValue, out string coordsizeValue, out string coordoriginValue, out string wrapcoordsValue, out bool? printValue, out string spidValue, out bool? onedValue, out string regroupidValue, out bool? doubleclicknotifyValue, out bool? buttonValue, out bool? userhiddenValue, out bool? bulletValue, out bool? hrValue, out bool? hrstdValue, out bool? hrnoshadeValue, out float? hrpctValue, out ST_HrAlign? hralignValue, out bool? allowincellValue, out bool? allowoverlapValue, out bool? userdrawnValue, out string bordertopcolorValue, out string borderleftcolorValue, out string borderbottomcolorValue, out string borderrightcolorValue, out string dgmlayoutValue, out string dgmnodekindValue, out string dgmlayoutmruValue, out ST_InsetMode? insetmodeValue, out string chromakeyValue, out bool? filledValue, out string fillcolorValue, out string opacityValue, out bool? strokedValue, out string strokecolorValue, out string strokeweightValue, out bool? insetpenValue, out float? sptValue, out ST_ConnectorType? connectortypeValue, out ST_BWMode? bwmodeValue, out ST_BWMode? bwpureValue, out ST_BWMode? bwnormalValue, out bool? forcedashValue, out bool? oleiconValue, out bool? oleValue, out bool? preferrelativeValue, out bool? cliptowrapValue, out bool? clipValue, out string typeValue, out string adjValue, out string pathValue, out string gfxdataValue, out string equationxmlValue)
		{
			// Every output is set to null before the loop, both because out parameters must be
			// assigned on every path and so that an attribute absent from the element reports
			// null.
			idValue = null;
			styleValue = null;
			hrefValue = null;
			targetValue = null;
			classValue = null;
			titleValue = null;
			altValue = null;
			coordsizeValue = null;
			coordoriginValue = null;
			wrapcoordsValue = null;
			printValue = null;
			spidValue = null;
			onedValue = null;
			regroupidValue = null;
			doubleclicknotifyValue = null;
			buttonValue = null;
			userhiddenValue = null;
			bulletValue = null;
			hrValue = null;
			hrstdValue = null;
			hrnoshadeValue = null;
			hrpctValue = null;
			hralignValue = null;
			allowincellValue = null;
			allowoverlapValue = null;
			userdrawnValue = null;
			bordertopcolorValue = null;
			borderleftcolorValue = null;
			borderbottomcolorValue = null;
			borderrightcolorValue = null;
			dgmlayoutValue = null;
			dgmnodekindValue = null;
			dgmlayoutmruValue = null;
			insetmodeValue = null;
			chromakeyValue = null;
			filledValue = null;
			fillcolorValue = null;
			opacityValue = null;
			strokedValue = null;
			strokecolorValue = null;
			strokeweightValue = null;
			insetpenValue = null;
			sptValue = null;
			connectortypeValue = null;
			bwmodeValue = null;
			bwpureValue = null;
			bwnormalValue = null;
			forcedashValue = null;
			oleiconValue = null;
			oleValue = null;
			preferrelativeValue = null;
			cliptowrapValue = null;
			clipValue = null;
			typeValue = null;
			adjValue = null;
			pathValue = null;
			gfxdataValue = null;
			equationxmlValue = null;

			// Each attribute of the current element is visited once; this method reads no child
			// elements or text.
			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The key is the attribute name as GetStrictQualifiedName returns it for this
				// document. The cases expect unprefixed attributes as bare local names, and o:
				// attributes as the Office URN, a slash and the local name. An attribute whose key
				// matches no case falls to the default and is dropped.
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					// String attributes such as id and style are stored verbatim, with no trimming
					// or validation.
					case "id":
						idValue = xmlAttr.Value;
						break;

					case "style":
						styleValue = xmlAttr.Value;
						break;

					// href and target are the unprefixed forms. They are separate from any o:
					// attribute of the same local name, which would need a URN key.
					case "href":
						hrefValue = xmlAttr.Value;
						break;

					case "target":
						targetValue = xmlAttr.Value;
						break;

					case "class":
						classValue = xmlAttr.Value;
						break;

					case "title":
						titleValue = xmlAttr.Value;
						break;

					case "alt":
						altValue = xmlAttr.Value;
						break;

					// coordsize, coordorigin and wrapcoords are kept as raw strings, so spacing
					// and number format survive a read and rewrite unchanged.
					case "coordsize":
						coordsizeValue = xmlAttr.Value;
						break;

					case "coordorigin":
						coordoriginValue = xmlAttr.Value;
						break;

					case "wrapcoords":
						wrapcoordsValue = xmlAttr.Value;
						break;

					// print is the first flag. Like the others, it is never null once present,
					// since ParseTrueFalse maps any text to true or false.
					case "print":
						printValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// From here on, the Office extension attributes are matched by URN; spid is
					// kept as text, not parsed.
					case "urn:schemas-microsoft-com:office:office/spid":
						spidValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/oned":
						onedValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/regroupid":
						regroupidValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/doubleclicknotify":
						doubleclicknotifyValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/button":
						buttonValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/userhidden":
						userhiddenValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/bullet":
						bulletValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// hr, hrstd and hrnoshade are three independent flags, each reported
					// separately.
					case "urn:schemas-microsoft-com:office:office/hr":
						hrValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrstd":
						hrstdValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrnoshade":
						hrnoshadeValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrpct":
						// hrpct is parsed as a float using NumberStyles.Float and the invariant
						// culture. "50.5" gives 50.5, " 7 " gives 7 and "1e2" gives 100, but "1,5"
						// or "50%" makes float.Parse throw FormatException. Nothing here catches
						// that exception, so one bad number aborts the whole read of the element.
						hrpctValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/hralign":
						// Enumeration attributes go through ParseAttributeEnumValue, with the
						// type's default as the second argument. WriteShapeElement turns them back
						// into text with ToVmlString.
						hralignValue = ParseAttributeEnumValue<ST_HrAlign>(xmlAttr.Value, default(ST_HrAlign));
						break;

					case "urn:schemas-microsoft-com:office:office/allowincell":
						allowincellValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/allowoverlap":
						allowoverlapValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/userdrawn":
						userdrawnValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// The four border colors are stored as raw text; no color is parsed, so any
					// form of color value is accepted.
					case "urn:schemas-microsoft-com:office:office/bordertopcolor":
						bordertopcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderleftcolor":
						borderleftcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderbottomcolor":
						borderbottomcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderrightcolor":
						borderrightcolorValue = xmlAttr.Value;
						break;

					// The dgm attributes are also kept as text, so their contents are neither
					// checked nor interpreted here.
					case "urn:schemas-microsoft-com:office:office/dgmlayout":
						dgmlayoutValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/dgmnodekind":
						dgmnodekindValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/dgmlayoutmru":
						dgmlayoutmruValue = xmlAttr.Value;
						break;

					// insetmode is parsed into ST_InsetMode the same way as hralign.
					case "urn:schemas-microsoft-com:office:office/insetmode":
						insetmodeValue = ParseAttributeEnumValue<ST_InsetMode>(xmlAttr.Value, default(ST_InsetMode));
						break;

					// chromakey and the fill and stroke attributes that follow are unprefixed, so
					// they are matched by bare name even though they sit among Office attributes.
					case "chromakey":
						chromakeyValue = xmlAttr.Value;
						break;

					case "filled":
						filledValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "fillcolor":
						fillcolorValue = xmlAttr.Value;
						break;

					// opacity stays a string, as do fillcolor, strokecolor and strokeweight, so a
					// value such as "50%" or "2pt" passes through without any number parsing.
					case "opacity":
						opacityValue = xmlAttr.Value;
						break;

					case "stroked":
						strokedValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "strokecolor":
						strokecolorValue = xmlAttr.Value;
						break;

					case "strokeweight":
						strokeweightValue = xmlAttr.Value;
						break;

					// insetpen is an unprefixed flag; like filled and stroked, it goes through
					// ParseTrueFalse.
					case "insetpen":
						insetpenValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/spt":
						// spt uses the same invariant float parsing as hrpct and throws
						// FormatException on text like "1,5".
						sptValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/connectortype":
						// connectortype is read with ParseAttributeEnumValue and written back with
						// ToVmlString.
						connectortypeValue = ParseAttributeEnumValue<ST_ConnectorType>(xmlAttr.Value, default(ST_ConnectorType));
						break;

					case "urn:schemas-microsoft-com:office:office/bwmode":
						// bwmode, bwpure and bwnormal share the ST_BWMode type but fill separate
						// outputs, so each can differ.
						bwmodeValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					case "urn:schemas-microsoft-com:office:office/bwpure":
						bwpureValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					case "urn:schemas-microsoft-com:office:office/bwnormal":
						bwnormalValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					// The flags from forcedash to clip are all Office attributes keyed by URN.
					case "urn:schemas-microsoft-com:office:office/forcedash":
						forcedashValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/oleicon":
						oleiconValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/ole":
						oleValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/preferrelative":
						preferrelativeValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/cliptowrap":
						cliptowrapValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/clip":
						clipValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// type, adj and path are raw text. adj and path also appear on shapetype,
					// which has no case for type.
					case "type":
						typeValue = xmlAttr.Value;
						break;

					case "adj":
						adjValue = xmlAttr.Value;
						break;

					case "path":
						pathValue = xmlAttr.Value;
						break;

					// gfxdata is kept as one unparsed string, whatever its length.
					case "urn:schemas-microsoft-com:office:office/gfxdata":
						gfxdataValue = xmlAttr.Value;
						break;

					case "equationxml":
						equationxmlValue = xmlAttr.Value;
						break;

					// Any other attribute, including any from a namespace not listed, is dropped
					// without an error, so it will not appear if the shape is written back.
					default:
						break;
				}
			}
		}

		#endregion // ReadShapeElement

		#region WriteShapeElement

		/// <summary>
		/// Emits a v:shape from values in the form ReadShapeElement produces. The parameters come
		/// in the same order as the reader's outputs, so each attribute keeps its present-or-absent
		/// state when a shape is read and rewritten.
		/// </summary>
		public static void WriteShapeElement(XmlPartManagerBase partManager, string idValue, string styleValue, string hrefValue, string targetValue, string classValue, string titleValue, string altValue, string coordsizeValue, string coordoriginValue, string wrapcoordsValue, bool? printValue, string spidValue, bool? onedValue, string regroupidValue, bool? doubleclicknotifyValue, bool? buttonValue, bool? userhiddenValue, bool? bulletValue, bool? hrValue, bool? hrstdValue, bool? hrnoshadeValue, float? hrpctValue, ST_HrAlign? hralignValue, bool? allowincellValue, bool? allowoverlapValue, bool? userdrawnValue, string bordertopcolorValue, string borderleftcolorValue, string borderbottomcolorValue, string borderrightcolorValue, string dgmlayoutValue, string dgmnodekindValue, string dgmlayoutmruValue, ST_InsetMode? insetmodeValue, string chromakeyValue, bool? filledValue, string fillcolorValue, string opacityValue, bool? strokedValue, string strokecolorValue, string strokeweightValue, bool? insetpenValue, float? sptValue, ST_ConnectorType? connectortypeValue, ST_BWMode? bwmodeValue, ST_BWMode? bwpureValue, ST_BWMode? bwnormalValue, bool? forcedashValue, bool? oleiconValue, bool? oleValue, bool? preferrelativeValue, bool? cliptowrapValue, bool? clipValue, string typeValue, string adjValue, string pathValue, string gfxdataValue, string equationxmlValue)
		{
			// Attributes are written in parameter order, not source order, so a rewritten element
			// may list them differently from the original.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/shape", NamespacePrefixValue);

			// A null argument leaves the attribute out. A string that is not null is written
			// exactly as given, with no escaping or checks here.
			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);

			if (styleValue != null)
				partManager.XmlWriteManager.WriteAttribute("style", styleValue);

			if (hrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("href", hrefValue);

			if (targetValue != null)
				partManager.XmlWriteManager.WriteAttribute("target", targetValue);

			if (classValue != null)
				partManager.XmlWriteManager.WriteAttribute("class", classValue);

			if (titleValue != null)
				partManager.XmlWriteManager.WriteAttribute("title", titleValue);

			if (altValue != null)
				partManager.XmlWriteManager.WriteAttribute("alt", altValue);

			if (coordsizeValue != null)
				partManager.XmlWriteManager.WriteAttribute("coordsize", coordsizeValue);

			if (coordoriginValue != null)
				partManager.XmlWriteManager.WriteAttribute("coordorigin", coordoriginValue);

			if (wrapcoordsValue != null)
				partManager.XmlWriteManager.WriteAttribute("wrapcoords", wrapcoordsValue);

			// Flags are written as "t" or "f" whatever form was read, so print="true" comes back
			// as print="t".
			if (printValue != null)
				partManager.XmlWriteManager.WriteAttribute("print", printValue.Value ? "t" : "f");

			// Office attributes are written under the same URN-based keys that the reader matches.
			if (spidValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spid", spidValue);

			if (onedValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oned", onedValue.Value ? "t" : "f");

			if (regroupidValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/regroupid", regroupidValue);

			if (doubleclicknotifyValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/doubleclicknotify", doubleclicknotifyValue.Value ? "t" : "f");

			if (buttonValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/button", buttonValue.Value ? "t" : "f");

			if (userhiddenValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userhidden", userhiddenValue.Value ? "t" : "f");

			if (bulletValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bullet", bulletValue.Value ? "t" : "f");

			if (hrValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hr", hrValue.Value ? "t" : "f");

			if (hrstdValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrstd", hrstdValue.Value ? "t" : "f");

			if (hrnoshadeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrnoshade", hrnoshadeValue.Value ? "t" : "f");

			// Floats are formatted with the invariant culture, so the separator is always a
			// period. A value read from "1e2" is written as "100", and 50.5 as "50.5" even where
			// the current culture uses commas.
			if (hrpctValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrpct", hrpctValue.Value.ToString(CultureInfo.InvariantCulture));

			// ToVmlString lower-cases the first letter of the enumeration text before it is
			// written.
			if (hralignValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hralign", ToVmlString(hralignValue.Value));

			if (allowincellValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowincell", allowincellValue.Value ? "t" : "f");

			if (allowoverlapValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowoverlap", allowoverlapValue.Value ? "t" : "f");

			if (userdrawnValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userdrawn", userdrawnValue.Value ? "t" : "f");

			if (bordertopcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bordertopcolor", bordertopcolorValue);

			if (borderleftcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderleftcolor", borderleftcolorValue);

			if (borderbottomcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderbottomcolor", borderbottomcolorValue);

			if (borderrightcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderrightcolor", borderrightcolorValue);

			if (dgmlayoutValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayout", dgmlayoutValue);

			if (dgmnodekindValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmnodekind", dgmnodekindValue);

			if (dgmlayoutmruValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayoutmru", dgmlayoutmruValue);

			// insetmode goes out through ToVmlString, like the other enumerations.
			if (insetmodeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/insetmode", ToVmlString(insetmodeValue.Value));

			if (chromakeyValue != null)
				partManager.XmlWriteManager.WriteAttribute("chromakey", chromakeyValue);

			// filled switches back to an unprefixed name, matching the reader's case.
			if (filledValue != null)
				partManager.XmlWriteManager.WriteAttribute("filled", filledValue.Value ? "t" : "f");

			if (fillcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("fillcolor", fillcolorValue);

			if (opacityValue != null)
				partManager.XmlWriteManager.WriteAttribute("opacity", opacityValue);

			if (strokedValue != null)
				partManager.XmlWriteManager.WriteAttribute("stroked", strokedValue.Value ? "t" : "f");

			if (strokecolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("strokecolor", strokecolorValue);

			if (strokeweightValue != null)
				partManager.XmlWriteManager.WriteAttribute("strokeweight", strokeweightValue);

			if (insetpenValue != null)
				partManager.XmlWriteManager.WriteAttribute("insetpen", insetpenValue.Value ? "t" : "f");

			// spt is formatted like hrpct, so a value read from " 7 " goes back as "7".
			if (sptValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spt", sptValue.Value.ToString(CultureInfo.InvariantCulture));

			// The enumerations from connectortype to bwnormal are each converted separately with
			// ToVmlString.
			if (connectortypeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectortype", ToVmlString(connectortypeValue.Value));

			if (bwmodeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwmode", ToVmlString(bwmodeValue.Value));

			if (bwpureValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwpure", ToVmlString(bwpureValue.Value));

			if (bwnormalValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwnormal", ToVmlString(bwnormalValue.Value));

			if (forcedashValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", forcedashValue.Value ? "t" : "f");

			if (oleiconValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oleicon", oleiconValue.Value ? "t" : "f");

			if (oleValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/ole", oleValue.Value ? "t" : "f");

			if (preferrelativeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/preferrelative", preferrelativeValue.Value ? "t" : "f");

			if (cliptowrapValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/cliptowrap", cliptowrapValue.Value ? "t" : "f");

			if (clipValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/clip", clipValue.Value ? "t" : "f");

			// type is written as given; nothing here checks that it names a shapetype.
			if (typeValue != null)
				partManager.XmlWriteManager.WriteAttribute("type", typeValue);

			if (adjValue != null)
				partManager.XmlWriteManager.WriteAttribute("adj", adjValue);

			if (pathValue != null)
				partManager.XmlWriteManager.WriteAttribute("path", pathValue);

			// gfxdata is written back as the single string it was read as.
			if (gfxdataValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/gfxdata", gfxdataValue);

			// equationxml is the last attribute, and no end tag follows it here.
			if (equationxmlValue != null)
				partManager.XmlWriteManager.WriteAttribute("equationxml", equationxmlValue);
		}

		#endregion // WriteShapeElement

		#region ReadShapetypeElement

		/// <summary>
		/// The attributes of a v:shapetype (ECMA-376 Part 4, 14.1.2.20), the template shapes refer to by type.
		/// </summary>
		public static void ReadShapetypeElement(XmlPartManagerBase partManager, out string idValue, out string styleValue, out string hrefValue, out string targetValue, out string classValue, out string titleValue, out string altValue, out string coordsizeValue, out string coordoriginValue, out string wrapcoordsValue, out bool? printValue, out string spidValue, out bool? onedValue, out string regroupidValue, out bool? doubleclicknotifyValue, out bool? buttonValue, out bool? userhiddenValue, out bool? bulletValue, out bool? hrValue, out bool? hrstdValue, out bool? hrnoshadeValue, out float? hrpctValue, out ST_HrAlign? hralignValue, out bool? allowincellValue, out bool? allowoverlapValue, out bool? userdrawnValue, out string bordertopcolorValue, out string borderleftcolorValue, out string borderbottomcolorValue, out string borderrightcolorValue, out string dgmlayoutValue, out string dgmnodekindValue, out string dgmlayoutmruValue, out ST_InsetMode? insetmodeValue, out string chromakeyValue, out bool? filledValue, out string fillcolorValue, out string opacityValue, out bool? strokedValue, out string strokecolorValue, out string strokeweightValue, out bool? insetpenValue, out float? sptValue, out ST_ConnectorType? connectortypeValue, out ST_BWMode? bwmodeValue, out ST_BWMode? bwpureValue, out ST_BWMode? bwnormalValue, out bool? forcedashValue, out bool? oleiconValue, out bool? oleValue, out bool? preferrelativeValue, out bool? cliptowrapValue, out bool? clipValue, out string adjValue, out string pathValue, out string masterValue)
		{
			// This is the same reset as ReadShapeElement, applied to the shapetype's own set of
			// outputs.
			idValue = null;
			styleValue = null;
			hrefValue = null;
			targetValue = null;
			classValue = null;
			titleValue = null;
			altValue = null;
			coordsizeValue = null;
			coordoriginValue = null;
			wrapcoordsValue = null;
			printValue = null;
			spidValue = null;
			onedValue = null;
			regroupidValue = null;
			doubleclicknotifyValue = null;
			buttonValue = null;
			userhiddenValue = null;
			bulletValue = null;
			hrValue = null;
			hrstdValue = null;
			hrnoshadeValue = null;
			hrpctValue = null;
			hralignValue = null;
			allowincellValue = null;
			allowoverlapValue = null;
			userdrawnValue = null;
			bordertopcolorValue = null;
			borderleftcolorValue = null;
			borderbottomcolorValue = null;
			borderrightcolorValue = null;
			dgmlayoutValue = null;
			dgmnodekindValue = null;
			dgmlayoutmruValue = null;
			insetmodeValue = null;
			chromakeyValue = null;
			filledValue = null;
			fillcolorValue = null;
			opacityValue = null;
			strokedValue = null;
			strokecolorValue = null;
			strokeweightValue = null;
			insetpenValue = null;
			sptValue = null;
			connectortypeValue = null;
			bwmodeValue = null;
			bwpureValue = null;
			bwnormalValue = null;
			forcedashValue = null;
			oleiconValue = null;
			oleValue = null;
			preferrelativeValue = null;
			cliptowrapValue = null;
			clipValue = null;
			adjValue = null;
			pathValue = null;
			masterValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The keys follow the shape reader. The set differs at the end: shapetype has an
				// o:master case and no case for type, gfxdata or equationxml.
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = xmlAttr.Value;
						break;

					case "style":
						styleValue = xmlAttr.Value;
						break;

					case "href":
						hrefValue = xmlAttr.Value;
						break;

					case "target":
						targetValue = xmlAttr.Value;
						break;

					case "class":
						classValue = xmlAttr.Value;
						break;

					case "title":
						titleValue = xmlAttr.Value;
						break;

					case "alt":
						altValue = xmlAttr.Value;
						break;

					case "coordsize":
						coordsizeValue = xmlAttr.Value;
						break;

					case "coordorigin":
						coordoriginValue = xmlAttr.Value;
						break;

					case "wrapcoords":
						wrapcoordsValue = xmlAttr.Value;
						break;

					case "print":
						// print is parsed with ParseTrueFalse, so any text gives true or false and
						// never null.
						printValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/spid":
						spidValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/oned":
						onedValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/regroupid":
						regroupidValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/doubleclicknotify":
						doubleclicknotifyValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/button":
						buttonValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/userhidden":
						userhiddenValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/bullet":
						bulletValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hr":
						hrValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrstd":
						hrstdValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrnoshade":
						hrnoshadeValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/hrpct":
						// This is the same invariant float parsing as on shape, throwing
						// FormatException on text that is not a number.
						hrpctValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/hralign":
						// hralign is parsed into ST_HrAlign just as on shape.
						hralignValue = ParseAttributeEnumValue<ST_HrAlign>(xmlAttr.Value, default(ST_HrAlign));
						break;

					case "urn:schemas-microsoft-com:office:office/allowincell":
						allowincellValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/allowoverlap":
						allowoverlapValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/userdrawn":
						userdrawnValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/bordertopcolor":
						bordertopcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderleftcolor":
						borderleftcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderbottomcolor":
						borderbottomcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/borderrightcolor":
						borderrightcolorValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/dgmlayout":
						dgmlayoutValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/dgmnodekind":
						dgmnodekindValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/dgmlayoutmru":
						dgmlayoutmruValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/insetmode":
						// insetmode is parsed into ST_InsetMode, as in the shape reader.
						insetmodeValue = ParseAttributeEnumValue<ST_InsetMode>(xmlAttr.Value, default(ST_InsetMode));
						break;

					case "chromakey":
						chromakeyValue = xmlAttr.Value;
						break;

					case "filled":
						filledValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "fillcolor":
						fillcolorValue = xmlAttr.Value;
						break;

					case "opacity":
						opacityValue = xmlAttr.Value;
						break;

					case "stroked":
						strokedValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "strokecolor":
						strokecolorValue = xmlAttr.Value;
						break;

					case "strokeweight":
						strokeweightValue = xmlAttr.Value;
						break;

					case "insetpen":
						insetpenValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/spt":
						// spt is parsed as an invariant float; a value such as "1e2" becomes 100.
						sptValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/connectortype":
						connectortypeValue = ParseAttributeEnumValue<ST_ConnectorType>(xmlAttr.Value, default(ST_ConnectorType));
						break;

					case "urn:schemas-microsoft-com:office:office/bwmode":
						bwmodeValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					case "urn:schemas-microsoft-com:office:office/bwpure":
						bwpureValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					case "urn:schemas-microsoft-com:office:office/bwnormal":
						bwnormalValue = ParseAttributeEnumValue<ST_BWMode>(xmlAttr.Value, default(ST_BWMode));
						break;

					case "urn:schemas-microsoft-com:office:office/forcedash":
						forcedashValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/oleicon":
						oleiconValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/ole":
						oleValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/preferrelative":
						preferrelativeValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/cliptowrap":
						cliptowrapValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/clip":
						clipValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "adj":
						adjValue = xmlAttr.Value;
						break;

					case "path":
						pathValue = xmlAttr.Value;
						break;

					// master is stored as text and keyed by the Office URN, like the other o:
					// attributes.
					case "urn:schemas-microsoft-com:office:office/master":
						masterValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadShapetypeElement

		#region WriteShapetypeElement

		/// <summary>
		/// Writes a v:shapetype by the same rules as WriteShapeElement: null values are skipped,
		/// flags are "t" or "f", numbers use invariant form and enumerations go through
		/// ToVmlString.
		/// </summary>
		public static void WriteShapetypeElement(XmlPartManagerBase partManager, string idValue, string styleValue, string hrefValue, string targetValue, string classValue, string titleValue, string altValue, string coordsizeValue, string coordoriginValue, string wrapcoordsValue, bool? printValue, string spidValue, bool? onedValue, string regroupidValue, bool? doubleclicknotifyValue, bool? buttonValue, bool? userhiddenValue, bool? bulletValue, bool? hrValue, bool? hrstdValue, bool? hrnoshadeValue, float? hrpctValue, ST_HrAlign? hralignValue, bool? allowincellValue, bool? allowoverlapValue, bool? userdrawnValue, string bordertopcolorValue, string borderleftcolorValue, string borderbottomcolorValue, string borderrightcolorValue, string dgmlayoutValue, string dgmnodekindValue, string dgmlayoutmruValue, ST_InsetMode? insetmodeValue, string chromakeyValue, bool? filledValue, string fillcolorValue, string opacityValue, bool? strokedValue, string strokecolorValue, string strokeweightValue, bool? insetpenValue, float? sptValue, ST_ConnectorType? connectortypeValue, ST_BWMode? bwmodeValue, ST_BWMode? bwpureValue, ST_BWMode? bwnormalValue, bool? forcedashValue, bool? oleiconValue, bool? oleValue, bool? preferrelativeValue, bool? cliptowrapValue, bool? clipValue, string adjValue, string pathValue, string masterValue)
		{
			// The name is the VML URN plus "/shapetype", with the prefix "v".
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/shapetype", NamespacePrefixValue);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);

			if (styleValue != null)
				partManager.XmlWriteManager.WriteAttribute("style", styleValue);

			if (hrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("href", hrefValue);

			if (targetValue != null)
				partManager.XmlWriteManager.WriteAttribute("target", targetValue);

			if (classValue != null)
				partManager.XmlWriteManager.WriteAttribute("class", classValue);

			if (titleValue != null)
				partManager.XmlWriteManager.WriteAttribute("title", titleValue);

			if (altValue != null)
				partManager.XmlWriteManager.WriteAttribute("alt", altValue);

			if (coordsizeValue != null)
				partManager.XmlWriteManager.WriteAttribute("coordsize", coordsizeValue);

			if (coordoriginValue != null)
				partManager.XmlWriteManager.WriteAttribute("coordorigin", coordoriginValue);

			if (wrapcoordsValue != null)
				partManager.XmlWriteManager.WriteAttribute("wrapcoords", wrapcoordsValue);

			// A print flag read from "1" is written back as "t".
			if (printValue != null)
				partManager.XmlWriteManager.WriteAttribute("print", printValue.Value ? "t" : "f");

			if (spidValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spid", spidValue);

			if (onedValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oned", onedValue.Value ? "t" : "f");

			if (regroupidValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/regroupid", regroupidValue);

			if (doubleclicknotifyValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/doubleclicknotify", doubleclicknotifyValue.Value ? "t" : "f");

			if (buttonValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/button", buttonValue.Value ? "t" : "f");

			if (userhiddenValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userhidden", userhiddenValue.Value ? "t" : "f");

			if (bulletValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bullet", bulletValue.Value ? "t" : "f");

			if (hrValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hr", hrValue.Value ? "t" : "f");

			if (hrstdValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrstd", hrstdValue.Value ? "t" : "f");

			if (hrnoshadeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrnoshade", hrnoshadeValue.Value ? "t" : "f");

			// hrpct is written with the invariant culture, so 12.5 becomes "12.5".
			if (hrpctValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hrpct", hrpctValue.Value.ToString(CultureInfo.InvariantCulture));

			if (hralignValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/hralign", ToVmlString(hralignValue.Value));

			if (allowincellValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowincell", allowincellValue.Value ? "t" : "f");

			if (allowoverlapValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/allowoverlap", allowoverlapValue.Value ? "t" : "f");

			if (userdrawnValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/userdrawn", userdrawnValue.Value ? "t" : "f");

			if (bordertopcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bordertopcolor", bordertopcolorValue);

			if (borderleftcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderleftcolor", borderleftcolorValue);

			if (borderbottomcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderbottomcolor", borderbottomcolorValue);

			if (borderrightcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/borderrightcolor", borderrightcolorValue);

			if (dgmlayoutValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayout", dgmlayoutValue);

			if (dgmnodekindValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmnodekind", dgmnodekindValue);

			if (dgmlayoutmruValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/dgmlayoutmru", dgmlayoutmruValue);

			if (insetmodeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/insetmode", ToVmlString(insetmodeValue.Value));

			if (chromakeyValue != null)
				partManager.XmlWriteManager.WriteAttribute("chromakey", chromakeyValue);

			if (filledValue != null)
				partManager.XmlWriteManager.WriteAttribute("filled", filledValue.Value ? "t" : "f");

			if (fillcolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("fillcolor", fillcolorValue);

			if (opacityValue != null)
				partManager.XmlWriteManager.WriteAttribute("opacity", opacityValue);

			if (strokedValue != null)
				partManager.XmlWriteManager.WriteAttribute("stroked", strokedValue.Value ? "t" : "f");

			if (strokecolorValue != null)
				partManager.XmlWriteManager.WriteAttribute("strokecolor", strokecolorValue);

			if (strokeweightValue != null)
				partManager.XmlWriteManager.WriteAttribute("strokeweight", strokeweightValue);

			if (insetpenValue != null)
				partManager.XmlWriteManager.WriteAttribute("insetpen", insetpenValue.Value ? "t" : "f");

			// spt is formatted with the invariant culture like hrpct.
			if (sptValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/spt", sptValue.Value.ToString(CultureInfo.InvariantCulture));

			if (connectortypeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectortype", ToVmlString(connectortypeValue.Value));

			if (bwmodeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwmode", ToVmlString(bwmodeValue.Value));

			if (bwpureValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwpure", ToVmlString(bwpureValue.Value));

			if (bwnormalValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/bwnormal", ToVmlString(bwnormalValue.Value));

			if (forcedashValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", forcedashValue.Value ? "t" : "f");

			if (oleiconValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/oleicon", oleiconValue.Value ? "t" : "f");

			if (oleValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/ole", oleValue.Value ? "t" : "f");

			if (preferrelativeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/preferrelative", preferrelativeValue.Value ? "t" : "f");

			if (cliptowrapValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/cliptowrap", cliptowrapValue.Value ? "t" : "f");

			if (clipValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/clip", clipValue.Value ? "t" : "f");

			if (adjValue != null)
				partManager.XmlWriteManager.WriteAttribute("adj", adjValue);

			if (pathValue != null)
				partManager.XmlWriteManager.WriteAttribute("path", pathValue);

			// master is the last attribute, and the element stays open after this method.
			if (masterValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/master", masterValue);
		}

		#endregion // WriteShapetypeElement

		#region ReadPathElement

		/// <summary>
		/// The attributes of a v:path (ECMA-376 Part 4, 14.1.2.14).
		/// </summary>
		public static void ReadPathElement(XmlPartManagerBase partManager, out string vValue, out string idValue, out string limoValue, out string textboxrectValue, out bool? fillokValue, out bool? strokeokValue, out bool? shadowokValue, out bool? arrowokValue, out bool? gradientshapeokValue, out bool? textpathokValue, out bool? insetpenokValue, out ST_ConnectType? connecttypeValue, out string connectlocsValue, out string connectanglesValue, out bool? extrusionokValue)
		{
			// Outputs start as null, as in the other readers. Path geometry and connection data
			// stay as raw text.
			vValue = null;
			idValue = null;
			limoValue = null;
			textboxrectValue = null;
			fillokValue = null;
			strokeokValue = null;
			shadowokValue = null;
			arrowokValue = null;
			gradientshapeokValue = null;
			textpathokValue = null;
			insetpenokValue = null;
			connecttypeValue = null;
			connectlocsValue = null;
			connectanglesValue = null;
			extrusionokValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					// v is stored as one unparsed string; nothing here splits or checks it.
					case "v":
						vValue = xmlAttr.Value;
						break;

					case "id":
						idValue = xmlAttr.Value;
						break;

					case "limo":
						limoValue = xmlAttr.Value;
						break;

					case "textboxrect":
						textboxrectValue = xmlAttr.Value;
						break;

					// The ok flags from fillok to insetpenok are unprefixed and parsed with
					// ParseTrueFalse.
					case "fillok":
						fillokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "strokeok":
						strokeokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "shadowok":
						shadowokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "arrowok":
						arrowokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "gradientshapeok":
						gradientshapeokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "textpathok":
						textpathokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "insetpenok":
						insetpenokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// connecttype is the only enumeration on path; connectlocs and connectangles
					// stay as text.
					case "urn:schemas-microsoft-com:office:office/connecttype":
						connecttypeValue = ParseAttributeEnumValue<ST_ConnectType>(xmlAttr.Value, default(ST_ConnectType));
						break;

					case "urn:schemas-microsoft-com:office:office/connectlocs":
						connectlocsValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/connectangles":
						connectanglesValue = xmlAttr.Value;
						break;

					// extrusionok is the one Office flag on path and is keyed by URN.
					case "urn:schemas-microsoft-com:office:office/extrusionok":
						extrusionokValue = ParseTrueFalse(xmlAttr.Value);
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadPathElement

		#region WritePathElement

		/// <summary>
		/// Writes a v:path. Flags go out as "t" or "f", and connecttype goes through ToVmlString.
		/// </summary>
		public static void WritePathElement(XmlPartManagerBase partManager, string vValue, string idValue, string limoValue, string textboxrectValue, bool? fillokValue, bool? strokeokValue, bool? shadowokValue, bool? arrowokValue, bool? gradientshapeokValue, bool? textpathokValue, bool? insetpenokValue, ST_ConnectType? connecttypeValue, string connectlocsValue, string connectanglesValue, bool? extrusionokValue)
		{
			// The name is the VML URN plus "/path", with the prefix "v".
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/path", NamespacePrefixValue);

			if (vValue != null)
				partManager.XmlWriteManager.WriteAttribute("v", vValue);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);

			if (limoValue != null)
				partManager.XmlWriteManager.WriteAttribute("limo", limoValue);

			if (textboxrectValue != null)
				partManager.XmlWriteManager.WriteAttribute("textboxrect", textboxrectValue);

			if (fillokValue != null)
				partManager.XmlWriteManager.WriteAttribute("fillok", fillokValue.Value ? "t" : "f");

			if (strokeokValue != null)
				partManager.XmlWriteManager.WriteAttribute("strokeok", strokeokValue.Value ? "t" : "f");

			if (shadowokValue != null)
				partManager.XmlWriteManager.WriteAttribute("shadowok", shadowokValue.Value ? "t" : "f");

			if (arrowokValue != null)
				partManager.XmlWriteManager.WriteAttribute("arrowok", arrowokValue.Value ? "t" : "f");

			if (gradientshapeokValue != null)
				partManager.XmlWriteManager.WriteAttribute("gradientshapeok", gradientshapeokValue.Value ? "t" : "f");

			if (textpathokValue != null)
				partManager.XmlWriteManager.WriteAttribute("textpathok", textpathokValue.Value ? "t" : "f");

			if (insetpenokValue != null)
				partManager.XmlWriteManager.WriteAttribute("insetpenok", insetpenokValue.Value ? "t" : "f");

			if (connecttypeValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connecttype", ToVmlString(connecttypeValue.Value));

			if (connectlocsValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectlocs", connectlocsValue);

			if (connectanglesValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/connectangles", connectanglesValue);

			// extrusionok closes the attribute list; the caller ends the element.
			if (extrusionokValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/extrusionok", extrusionokValue.Value ? "t" : "f");
		}

		#endregion // WritePathElement

		#region ReadShadowElement

		/// <summary>
		/// The attributes of a v:shadow (ECMA-376 Part 4, 14.1.2.18).
		/// </summary>
		public static void ReadShadowElement(XmlPartManagerBase partManager, out string idValue, out bool? onValue, out ST_ShadowType? typeValue, out bool? obscuredValue, out string colorValue, out string opacityValue, out string offsetValue, out string color2Value, out string offset2Value, out string originValue, out string matrixValue)
		{
			// Shadow outputs start as null. Of them, on and obscured are flags, type is an
			// enumeration, and the rest stay text.
			idValue = null;
			onValue = null;
			typeValue = null;
			obscuredValue = null;
			colorValue = null;
			opacityValue = null;
			offsetValue = null;
			color2Value = null;
			offset2Value = null;
			originValue = null;
			matrixValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = xmlAttr.Value;
						break;

					case "on":
						onValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// The shadow type is parsed into ST_ShadowType with ParseAttributeEnumValue,
					// and WriteShadowElement writes it back with ToVmlString.
					case "type":
						typeValue = ParseAttributeEnumValue<ST_ShadowType>(xmlAttr.Value, default(ST_ShadowType));
						break;

					case "obscured":
						obscuredValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "color":
						colorValue = xmlAttr.Value;
						break;

					case "opacity":
						opacityValue = xmlAttr.Value;
						break;

					case "offset":
						offsetValue = xmlAttr.Value;
						break;

					case "color2":
						color2Value = xmlAttr.Value;
						break;

					case "offset2":
						offset2Value = xmlAttr.Value;
						break;

					case "origin":
						// origin and matrix are unparsed text, as are the offsets and colors
						// above.
						originValue = xmlAttr.Value;
						break;

					case "matrix":
						matrixValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadShadowElement

		#region WriteShadowElement

		public static void WriteShadowElement(XmlPartManagerBase partManager, string idValue, bool? onValue, ST_ShadowType? typeValue, bool? obscuredValue, string colorValue, string opacityValue, string offsetValue, string color2Value, string offset2Value, string originValue, string matrixValue)
		{
			// The name is the VML URN plus "/shadow", with the prefix "v"; every shadow attribute
			// here is unprefixed.
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/shadow", NamespacePrefixValue);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);

			// on is written as "t" or "f", so a shadow read with on="true" is written back as
			// on="t".
			if (onValue != null)
				partManager.XmlWriteManager.WriteAttribute("on", onValue.Value ? "t" : "f");

			if (typeValue != null)
				partManager.XmlWriteManager.WriteAttribute("type", ToVmlString(typeValue.Value));

			if (obscuredValue != null)
				partManager.XmlWriteManager.WriteAttribute("obscured", obscuredValue.Value ? "t" : "f");

			if (colorValue != null)
				partManager.XmlWriteManager.WriteAttribute("color", colorValue);

			if (opacityValue != null)
				partManager.XmlWriteManager.WriteAttribute("opacity", opacityValue);

			if (offsetValue != null)
				partManager.XmlWriteManager.WriteAttribute("offset", offsetValue);

			if (color2Value != null)
				partManager.XmlWriteManager.WriteAttribute("color2", color2Value);

			if (offset2Value != null)
				partManager.XmlWriteManager.WriteAttribute("offset2", offset2Value);

			if (originValue != null)
				partManager.XmlWriteManager.WriteAttribute("origin", originValue);

			if (matrixValue != null)
				partManager.XmlWriteManager.WriteAttribute("matrix", matrixValue);
		}

		#endregion // WriteShadowElement

		#region ReadStrokeElement

		/// <summary>
		/// The attributes of a v:stroke (ECMA-376 Part 4, 14.1.2.21).
		/// </summary>
		public static void ReadStrokeElement(XmlPartManagerBase partManager, out string idValue, out bool? onValue, out string weightValue, out string colorValue, out string opacityValue, out ST_StrokeLineStyle? linestyleValue, out decimal? miterlimitValue, out ST_StrokeJoinStyle? joinstyleValue, out ST_StrokeEndCap? endcapValue, out string dashstyleValue, out ST_FillType? filltypeValue, out string srcValue, out ST_ImageAspect? imageaspectValue, out string imagesizeValue, out bool? imagealignshapeValue, out string color2Value, out ST_StrokeArrowType? startarrowValue, out ST_StrokeArrowWidth? startarrowwidthValue, out ST_StrokeArrowLength? startarrowlengthValue, out ST_StrokeArrowType? endarrowValue, out ST_StrokeArrowWidth? endarrowwidthValue, out ST_StrokeArrowLength? endarrowlengthValue, out string hrefValue, out string althrefValue, out string titleValue, out bool? forcedashValue, out string idRelationshipValue, out bool? insetpenValue, out string relidValue)
		{
			// Stroke outputs mix text, flags, enumerations and one decimal, and all of them start
			// as null.
			idValue = null;
			onValue = null;
			weightValue = null;
			colorValue = null;
			opacityValue = null;
			linestyleValue = null;
			miterlimitValue = null;
			joinstyleValue = null;
			endcapValue = null;
			dashstyleValue = null;
			filltypeValue = null;
			srcValue = null;
			imageaspectValue = null;
			imagesizeValue = null;
			imagealignshapeValue = null;
			color2Value = null;
			startarrowValue = null;
			startarrowwidthValue = null;
			startarrowlengthValue = null;
			endarrowValue = null;
			endarrowwidthValue = null;
			endarrowlengthValue = null;
			hrefValue = null;
			althrefValue = null;
			titleValue = null;
			forcedashValue = null;
			idRelationshipValue = null;
			insetpenValue = null;
			relidValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = xmlAttr.Value;
						break;

					// on is parsed with ParseTrueFalse, so an unknown value such as "yes" reads as
					// false.
					case "on":
						onValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "weight":
						weightValue = xmlAttr.Value;
						break;

					case "color":
						colorValue = xmlAttr.Value;
						break;

					case "opacity":
						opacityValue = xmlAttr.Value;
						break;

					// Line style, join style and end cap each parse into their own enumeration
					// type.
					case "linestyle":
						linestyleValue = ParseAttributeEnumValue<ST_StrokeLineStyle>(xmlAttr.Value, default(ST_StrokeLineStyle));
						break;

					case "miterlimit":
						// miterlimit is the only decimal in this class, parsed with
						// NumberStyles.Float and the invariant culture. "8" gives 8, and "8.0"
						// gives 8.0 with the trailing zero kept in the decimal's scale. Text such
						// as "8,0" throws FormatException, which escapes the reader.
						miterlimitValue = decimal.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "joinstyle":
						joinstyleValue = ParseAttributeEnumValue<ST_StrokeJoinStyle>(xmlAttr.Value, default(ST_StrokeJoinStyle));
						break;

					case "endcap":
						endcapValue = ParseAttributeEnumValue<ST_StrokeEndCap>(xmlAttr.Value, default(ST_StrokeEndCap));
						break;

					case "dashstyle":
						dashstyleValue = xmlAttr.Value;
						break;

					// filltype and imageaspect are enumerations, while src and imagesize stay as
					// raw text.
					case "filltype":
						filltypeValue = ParseAttributeEnumValue<ST_FillType>(xmlAttr.Value, default(ST_FillType));
						break;

					case "src":
						srcValue = xmlAttr.Value;
						break;

					case "imageaspect":
						imageaspectValue = ParseAttributeEnumValue<ST_ImageAspect>(xmlAttr.Value, default(ST_ImageAspect));
						break;

					case "imagesize":
						imagesizeValue = xmlAttr.Value;
						break;

					case "imagealignshape":
						imagealignshapeValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "color2":
						color2Value = xmlAttr.Value;
						break;

					// The start and end arrows use the same three enumeration types, each stored
					// in its own output.
					case "startarrow":
						startarrowValue = ParseAttributeEnumValue<ST_StrokeArrowType>(xmlAttr.Value, default(ST_StrokeArrowType));
						break;

					case "startarrowwidth":
						startarrowwidthValue = ParseAttributeEnumValue<ST_StrokeArrowWidth>(xmlAttr.Value, default(ST_StrokeArrowWidth));
						break;

					case "startarrowlength":
						startarrowlengthValue = ParseAttributeEnumValue<ST_StrokeArrowLength>(xmlAttr.Value, default(ST_StrokeArrowLength));
						break;

					case "endarrow":
						endarrowValue = ParseAttributeEnumValue<ST_StrokeArrowType>(xmlAttr.Value, default(ST_StrokeArrowType));
						break;

					case "endarrowwidth":
						endarrowwidthValue = ParseAttributeEnumValue<ST_StrokeArrowWidth>(xmlAttr.Value, default(ST_StrokeArrowWidth));
						break;

					case "endarrowlength":
						endarrowlengthValue = ParseAttributeEnumValue<ST_StrokeArrowLength>(xmlAttr.Value, default(ST_StrokeArrowLength));
						break;

					// On a stroke, href, althref and title are the Office attributes, keyed by
					// URN. An unprefixed href on the stroke has no case and is dropped.
					case "urn:schemas-microsoft-com:office:office/href":
						hrefValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/althref":
						althrefValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/title":
						titleValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/forcedash":
						forcedashValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// The relationship id is keyed by the strict relationships URI, the value of
					// OfficeDocumentRelationships.StrictNamespace, plus "/id". It is kept as the
					// raw id and not resolved to a target.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idRelationshipValue = xmlAttr.Value;
						break;

					case "insetpen":
						insetpenValue = ParseTrueFalse(xmlAttr.Value);
						break;

					// o:relid is a separate output from r:id, so both can be present and are
					// returned independently.
					case "urn:schemas-microsoft-com:office:office/relid":
						relidValue = xmlAttr.Value;
						break;

					default:
						break;
				}
			}
		}

		#endregion // ReadStrokeElement

		#region WriteStrokeElement

		/// <summary>
		/// Writes a v:stroke. r:id and o:relid go out under the same keys the reader used.
		/// </summary>
		public static void WriteStrokeElement(XmlPartManagerBase partManager, string idValue, bool? onValue, string weightValue, string colorValue, string opacityValue, ST_StrokeLineStyle? linestyleValue, decimal? miterlimitValue, ST_StrokeJoinStyle? joinstyleValue, ST_StrokeEndCap? endcapValue, string dashstyleValue, ST_FillType? filltypeValue, string srcValue, ST_ImageAspect? imageaspectValue, string imagesizeValue, bool? imagealignshapeValue, string color2Value, ST_StrokeArrowType? startarrowValue, ST_StrokeArrowWidth? startarrowwidthValue, ST_StrokeArrowLength? startarrowlengthValue, ST_StrokeArrowType? endarrowValue, ST_StrokeArrowWidth? endarrowwidthValue, ST_StrokeArrowLength? endarrowlengthValue, string hrefValue, string althrefValue, string titleValue, bool? forcedashValue, string idRelationshipValue, bool? insetpenValue, string relidValue)
		{
			// The name is the VML URN plus "/stroke", with the prefix "v".
			partManager.XmlWriteManager.WriteStartElement(StrictNamespace + "/stroke", NamespacePrefixValue);

			if (idValue != null)
				partManager.XmlWriteManager.WriteAttribute("id", idValue);

			if (onValue != null)
				partManager.XmlWriteManager.WriteAttribute("on", onValue.Value ? "t" : "f");

			if (weightValue != null)
				partManager.XmlWriteManager.WriteAttribute("weight", weightValue);

			if (colorValue != null)
				partManager.XmlWriteManager.WriteAttribute("color", colorValue);

			if (opacityValue != null)
				partManager.XmlWriteManager.WriteAttribute("opacity", opacityValue);

			// linestyle is written through ToVmlString, so its first letter is lower-cased.
			if (linestyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("linestyle", ToVmlString(linestyleValue.Value));

			// decimal.ToString keeps the scale, so a miterlimit read as "8.0" is written back as
			// "8.0" and "8" as "8", always with a period.
			if (miterlimitValue != null)
				partManager.XmlWriteManager.WriteAttribute("miterlimit", miterlimitValue.Value.ToString(CultureInfo.InvariantCulture));

			if (joinstyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("joinstyle", ToVmlString(joinstyleValue.Value));

			if (endcapValue != null)
				partManager.XmlWriteManager.WriteAttribute("endcap", ToVmlString(endcapValue.Value));

			if (dashstyleValue != null)
				partManager.XmlWriteManager.WriteAttribute("dashstyle", dashstyleValue);

			// filltype and imageaspect are converted with ToVmlString, like the other stroke
			// enumerations.
			if (filltypeValue != null)
				partManager.XmlWriteManager.WriteAttribute("filltype", ToVmlString(filltypeValue.Value));

			if (srcValue != null)
				partManager.XmlWriteManager.WriteAttribute("src", srcValue);

			if (imageaspectValue != null)
				partManager.XmlWriteManager.WriteAttribute("imageaspect", ToVmlString(imageaspectValue.Value));

			if (imagesizeValue != null)
				partManager.XmlWriteManager.WriteAttribute("imagesize", imagesizeValue);

			// imagealignshape is written as "t" or "f".
			if (imagealignshapeValue != null)
				partManager.XmlWriteManager.WriteAttribute("imagealignshape", imagealignshapeValue.Value ? "t" : "f");

			if (color2Value != null)
				partManager.XmlWriteManager.WriteAttribute("color2", color2Value);

			if (startarrowValue != null)
				partManager.XmlWriteManager.WriteAttribute("startarrow", ToVmlString(startarrowValue.Value));

			if (startarrowwidthValue != null)
				partManager.XmlWriteManager.WriteAttribute("startarrowwidth", ToVmlString(startarrowwidthValue.Value));

			if (startarrowlengthValue != null)
				partManager.XmlWriteManager.WriteAttribute("startarrowlength", ToVmlString(startarrowlengthValue.Value));

			if (endarrowValue != null)
				partManager.XmlWriteManager.WriteAttribute("endarrow", ToVmlString(endarrowValue.Value));

			if (endarrowwidthValue != null)
				partManager.XmlWriteManager.WriteAttribute("endarrowwidth", ToVmlString(endarrowwidthValue.Value));

			if (endarrowlengthValue != null)
				partManager.XmlWriteManager.WriteAttribute("endarrowlength", ToVmlString(endarrowlengthValue.Value));

			if (hrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/href", hrefValue);

			if (althrefValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/althref", althrefValue);

			if (titleValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/title", titleValue);

			if (forcedashValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/forcedash", forcedashValue.Value ? "t" : "f");

			// r:id is written under the strict relationships key here, whatever the document's
			// conformance class.
			if (idRelationshipValue != null)
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", idRelationshipValue);

			if (insetpenValue != null)
				partManager.XmlWriteManager.WriteAttribute("insetpen", insetpenValue.Value ? "t" : "f");

			if (relidValue != null)
				partManager.XmlWriteManager.WriteAttribute("urn:schemas-microsoft-com:office:office/relid", relidValue);
		}

		#endregion // WriteStrokeElement

		#region ReadImagedataElement

		/// <summary>
		/// The attributes of a v:imagedata (ECMA-376 Part 4, 14.1.2.11); o:relid is the relationship of an embedded image.
		/// </summary>
		public static void ReadImagedataElement(XmlPartManagerBase partManager, out string idValue, out string srcValue, out string cropleftValue, out string croptopValue, out string croprightValue, out string cropbottomValue, out string gainValue, out string blacklevelValue, out string gammaValue, out bool? grayscaleValue, out bool? bilevelValue, out string chromakeyValue, out string embosscolorValue, out string recolortargetValue, out string hrefValue, out string althrefValue, out string titleValue, out float? oleidValue, out bool? detectmouseclickValue, out float? movieValue, out string relidValue, out string idRelationshipValue, out string pictValue, out string hrefRelationshipValue)
		{
			// Imagedata outputs start as null. Crop, gain, blacklevel and gamma stay as text, and
			// oleid and movie are the numeric ones.
			idValue = null;
			srcValue = null;
			cropleftValue = null;
			croptopValue = null;
			croprightValue = null;
			cropbottomValue = null;
			gainValue = null;
			blacklevelValue = null;
			gammaValue = null;
			grayscaleValue = null;
			bilevelValue = null;
			chromakeyValue = null;
			embosscolorValue = null;
			recolortargetValue = null;
			hrefValue = null;
			althrefValue = null;
			titleValue = null;
			oleidValue = null;
			detectmouseclickValue = null;
			movieValue = null;
			relidValue = null;
			idRelationshipValue = null;
			pictValue = null;
			hrefRelationshipValue = null;

			foreach (var xmlAttr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (xmlAttr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "id":
						idValue = xmlAttr.Value;
						break;

					case "src":
						srcValue = xmlAttr.Value;
						break;

					// Crop values are kept as written, with no unit handling or range check.
					case "cropleft":
						cropleftValue = xmlAttr.Value;
						break;

					case "croptop":
						croptopValue = xmlAttr.Value;
						break;

					case "cropright":
						croprightValue = xmlAttr.Value;
						break;

					case "cropbottom":
						cropbottomValue = xmlAttr.Value;
						break;

					case "gain":
						gainValue = xmlAttr.Value;
						break;

					case "blacklevel":
						blacklevelValue = xmlAttr.Value;
						break;

					case "gamma":
						gammaValue = xmlAttr.Value;
						break;

					// grayscale and bilevel are the unprefixed flags on imagedata.
					case "grayscale":
						grayscaleValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "bilevel":
						bilevelValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "chromakey":
						chromakeyValue = xmlAttr.Value;
						break;

					case "embosscolor":
						embosscolorValue = xmlAttr.Value;
						break;

					case "recolortarget":
						recolortargetValue = xmlAttr.Value;
						break;

					// The o:href here and the r:href further down go to different outputs,
					// hrefValue and hrefRelationshipValue, so neither overwrites the other.
					case "urn:schemas-microsoft-com:office:office/href":
						hrefValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/althref":
						althrefValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/title":
						titleValue = xmlAttr.Value;
						break;

					case "urn:schemas-microsoft-com:office:office/oleid":
						// oleid is parsed as an invariant float like the shape numbers, so "3"
						// gives 3 and text that is not a number throws FormatException out of the
						// reader.
						oleidValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/detectmouseclick":
						detectmouseclickValue = ParseTrueFalse(xmlAttr.Value);
						break;

					case "urn:schemas-microsoft-com:office:office/movie":
						// movie uses the same float parsing, and fails the same way, as oleid.
						movieValue = float.Parse(xmlAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
						break;

					case "urn:schemas-microsoft-com:office:office/relid":
						relidValue = xmlAttr.Value;
						break;

					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						// r:id, r:pict and r:href share the strict relationships URI as their key
						// prefix and are stored as raw ids, separate from o:relid above.
						idRelationshipValue = xmlAttr.Value;
						break;

					case "http://purl.oclc.org/ooxml/officeDocument/relationships/pict":
						pictValue = xmlAttr.Value;
						break;

					case "http://purl.oclc.org/ooxml/officeDocument/relationships/href":
						// This output comes from the r: attribute, so an href key from a different
						// namespace never reaches it.
						hrefRelationshipValue = xmlAttr.Value;
						break;

					// Anything else on imagedata, including an unprefixed href, is ignored.
					default:
						break;
				}
			}
		}

		#endregion // ReadImagedataElement
	}
}
