/*
 * Converts DrawingML elements between XML attributes and CT_ model objects during XLSX reading and
 * writing. Each Read_ method walks the attributes of the element the part manager's reader is on,
 * turns each name into its strict qualified form and switches on it. Matching values are parsed
 * through ST_ helper types, some with the document's conformance class from
 * SerializationUtils.GetConformance, and the result is returned as a new model object. Each Write_
 * or Save_ method opens the caller-named element under the "a" prefix at the write manager's
 * current position and writes attributes or child colors from the model. The helpers share no
 * state of their own: everything comes from the part manager, so a reader must be called while the
 * reader is on the target element, and a writer where the element belongs in the output.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Static helpers that map DrawingML attribute sets to and from CT_ model objects. Each reader
    /// consumes only the current element's attributes, and each writer opens the element under the
    /// "a" prefix.
    /// </summary>
    internal class DMLUtils
    {
        /// <summary>
        /// Prefix for every element these writers start. It must match the prefix the write manager
        /// has bound to the DrawingML main namespace.
        /// </summary>
        public const string NamespacePrefix = "a";

        #region Methods

        #region Read

        /// <summary>
        /// Reads the "val" attribute of the current element. If the attribute is absent, the value
        /// stays at default(ST_PositivePercentage), and other attributes are ignored.
        /// </summary>
        public static CT_PositivePercentage Read_CT_PositivePercentage(XmlPartManagerBase pm)
        {
            // Starting from the type's default means an element without "val" still gives a
            // complete result object instead of failing.
            ST_PositivePercentage val = default(ST_PositivePercentage);

            // The conformance class is fetched once and passed to every percentage parse, because
            // the accepted text form depends on it.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            // If an attribute repeats, the last occurrence wins, because each match simply
            // overwrites the local.
            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                // AttributeName carries the raw name and namespace; it is turned into a plain
                // comparable string on the next step.
                var qnInfo = attr.AttributeName;

                // Names are compared in their strict qualified form, so the case labels below must
                // use that form. A namespaced attribute then appears as "namespace-uri:local".
                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                // There is no default branch, so attributes the switch does not name fall through
                // and are skipped without error.
                switch (qName)
                {
                    case "val":
                        // Nothing here catches an exception raised by the parser, so a value it
                        // rejects leaves this method and reaches the caller.
                        val = ST_PositivePercentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            // A new model object is built on every call, even when no attribute matched and the
            // value is still the default.
            return new CT_PositivePercentage()
            {
                Value = val
            };
        }

        #endregion

        #region Write

        /// <summary>
        /// A null instance writes nothing, so an optional child element is left out instead of
        /// being written empty.
        /// </summary>
        public static void Write_CT_PositivePercentage(XmlPartManagerBase partManager, CT_PositivePercentage instance, string elementName)
        {
            if (instance == null) return;

            // Only the prefix is fixed; the element name comes from the caller, so one writer
            // serves this type under whatever child name the parent uses.
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            // "val" is the same name the reader's case label matches, so a written element reads
            // back into the same field.
            string qname = "val";
            // The value is written with the type's parameterless ToString, with no conformance
            // argument, unlike the fixed-percentage writer below.
            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            // Closing the element here lets the caller write the next sibling straight after this
            // call.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes only the "idx" attribute. The index uses the invariant culture so that group
        /// separators or native digits cannot reach the XML.
        /// </summary>
        public static void Write_CT_StyleMatrixReference(XmlPartManagerBase partManager, CT_StyleMatrixReference instance, string elementName)
        {
            // Returning before the start element means a null reference leaves nothing in the
            // output.
            if (instance == null) return;

            // The element is opened with the shared "a" prefix, like every other writer in this
            // class.
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "idx";
            string val = instance.Idx.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(qname, val);
        }

        #endregion

        #endregion

        /// <summary>
        /// Same pattern as Read_CT_PositivePercentage. A missing "val" yields the default value.
        /// </summary>
        public static CT_PositiveFixedPercentage Read_CT_PositiveFixedPercentage(XmlPartManagerBase pm)
        {
            // The default is what the caller gets back when the element has no "val" attribute.
            ST_PositiveFixedPercentage val = default(ST_PositiveFixedPercentage);

            // Fetched before the loop, so the lookup runs even when "val" turns out to be absent.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // The parser of ST_PositiveFixedPercentage, not that of
                        // ST_PositivePercentage, decides which text is accepted here.
                        val = ST_PositiveFixedPercentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            // The parsed or default value is wrapped in a new model object for the caller.
            return new CT_PositiveFixedPercentage()
            {
                Value = val
            };
        }

        /// <summary>
        /// The conformance class is taken straight from the document manager here, not through
        /// SerializationUtils.GetConformance.
        /// </summary>
        public static void Write_CT_PositiveFixedPercentage(XmlPartManagerBase partManager, CT_PositiveFixedPercentage instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "val";
            // The conformance-aware ToString overload picks the text form, matching the
            // conformance-aware Parse the reader uses for this type.
            string val = instance.Value.ToString(partManager.DocumentManager.Conformance);
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads "val" as a fixed percentage, parsed with the part's conformance class. A missing
        /// attribute leaves the default.
        /// </summary>
        public static CT_FixedPercentage Read_CT_FixedPercentage(XmlPartManagerBase pm)
        {
            // Left at the default when "val" is missing, so the result is never without a value.
            ST_FixedPercentage val = default(ST_FixedPercentage);

            // Fetched once before the loop and reused for the parse below.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // Parsing uses the conformance class, so the same text can be read
                        // differently in documents of different conformance classes.
                        val = ST_FixedPercentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            return new CT_FixedPercentage()
            {
                Value = val
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise one element with a single "val" attribute is
        /// written and closed.
        /// </summary>
        public static void Write_CT_FixedPercentage(XmlPartManagerBase partManager, CT_FixedPercentage instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "val";
            // The value is formatted with the parameterless ToString, without a conformance
            // argument.
            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads "val" as a signed percentage. A missing attribute leaves default(ST_Percentage).
        /// </summary>
        public static CT_Percentage Read_CT_Percentage(XmlPartManagerBase pm)
        {
            // An element without "val" returns this default instead of null.
            ST_Percentage val = default(ST_Percentage);

            // The same lookup is used by the matching writer, so reading and writing this type ask
            // for the conformance class the same way.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // ST_Percentage is also the edge type in Read_CT_RelativeRect and the
                        // scale type in Read_CT_TileInfoProperties, so the same parse rules apply
                        // there.
                        val = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            return new CT_Percentage()
            {
                Value = val
            };
        }

        /// <summary>
        /// Formats the percentage with the same conformance class that the reader uses to parse it,
        /// so a document written and read under one class keeps its text form.
        /// </summary>
        public static void Write_CT_Percentage(XmlPartManagerBase partManager, CT_Percentage instance, string elementName)
        {
            if (instance == null) return;

            // The conformance class is looked up before the start element is written, so no output
            // exists yet if the lookup fails.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(partManager);

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "val";
            // Formatting with the conformance class keeps this writer paired with the
            // conformance-aware Parse in Read_CT_Percentage.
            string val = instance.Value.ToString(conformance);
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Angles are parsed without a conformance class. A missing "val" leaves
        /// default(ST_PositiveFixedAngle).
        /// </summary>
        public static CT_PositiveFixedAngle Read_CT_PositiveFixedAngle(XmlPartManagerBase pm)
        {
            // The default is returned when "val" is missing.
            ST_PositiveFixedAngle val = default(ST_PositiveFixedAngle);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // Angle Parse takes only the text, so the conformance class plays no part
                        // and the same text parses the same way in any document.
                        val = ST_PositiveFixedAngle.Parse(attr.Value);
                        break;
                }
            }

            // The parsed or default angle is wrapped in a new model object.
            return new CT_PositiveFixedAngle()
            {
                Value = val
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise one element carrying "val" is written and
        /// closed.
        /// </summary>
        public static void Write_CT_PositiveFixedAngle(XmlPartManagerBase partManager, CT_PositiveFixedAngle instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "val";
            // The angle is written with its parameterless ToString, the counterpart of the
            // text-only Parse used by the reader.
            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Reads an unrestricted angle from "val". Absent means the default value.
        /// </summary>
        public static CT_Angle Read_CT_Angle(XmlPartManagerBase pm)
        {
            // No conformance lookup is needed here, since angles are parsed from the text alone.
            ST_Angle val = default(ST_Angle);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // ST_Angle is the same type Read_CT_Transform2D parses for rotation, so
                        // both read angle text the same way.
                        val = ST_Angle.Parse(attr.Value);
                        break;
                }
            }

            return new CT_Angle()
            {
                Value = val
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise the angle is written as "val" and the element
        /// is closed.
        /// </summary>
        public static void Write_CT_Angle(XmlPartManagerBase partManager, CT_Angle instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = "val";
            // Uses ST_Angle's parameterless ToString, so the text form does not depend on the
            // document.
            string val = instance.Value.ToString();
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #region CT_TextFont

        /// <summary>
        /// Attribute reading is handed to DrawingMLMain.ReadCT_TextFontElement. Every field that
        /// helper leaves null stays null on the result.
        /// </summary>
        public static CT_TextFont Read_CT_TextFont(XmlPartManagerBase pm, string elementName)
        {
            string ref_Typeface = null;
            ST_Panose ref_Panose = null;
            sbyte? ref_PitchFamily = null;
            sbyte? ref_Charset = null;

            // This reader does not walk the attributes itself; the DrawingMLMain helper does it
            // and hands back all four values through out parameters, with the element name passed
            // along.
            DrawingMLMain.ReadCT_TextFontElement(pm, elementName, out ref_Typeface, out ref_Panose, out ref_PitchFamily, out ref_Charset, true);

            // The four values map one-to-one onto the model; Write_CT_TextFont writes them back as
            // charset, panose, pitchFamily and typeface.
            return new CT_TextFont()
            {
                Charset = ref_Charset,
                Panose = ref_Panose,
                PitchFamily = ref_PitchFamily,
                Typeface = ref_Typeface
            };
        }

        #endregion


        /// <summary>
        /// Every attribute is optional. Anything not present stays null, so the writer can tell
        /// "unset" from "false" or "empty".
        /// </summary>
        public static CT_Hyperlink Read_CT_Hyperlink(XmlPartManagerBase pm, string elementName)
        {
            // Text attributes are held as strings and on/off flags as bool?, so every field can be
            // told apart as present or absent.
            string ref_Action = null;
            bool? ref_EndSnd = null;
            bool? ref_HighlightClick = null;
            bool? ref_History = null;
            string ref_Id = null;
            string ref_InvalidUrl = null;
            string ref_TgtFrame = null;
            string ref_Tooltip = null;

            // If an attribute repeats, the last occurrence wins, since each match overwrites its
            // local.
            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    // Text values are stored exactly as read, with no trimming or validation.
                    case "action":
                        ref_Action = attr.Value;
                        break;

                    case "endSnd":
                        // On/off values are parsed through ST_OnOff instead of bool.Parse, because
                        // the XML form is not limited to "true" and "false".
                        ref_EndSnd = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case "highlightClick":
                        // Same on/off parsing as endSnd; each flag gets its own nullable local.
                        ref_HighlightClick = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "history":
                        ref_History = ST_OnOff.ParseBool(attr.Value);
                        break;
                    // "id" is matched as a plain name here, while the embed reference in
                    // Read_CT_EmbeddedWAVAudioFile is matched with its namespace, so an attribute
                    // whose strict name includes a namespace does not reach this case.
                    case "id":
                        ref_Id = attr.Value;
                        break;

                    case "invalidUrl":
                        ref_InvalidUrl = attr.Value;
                        break;

                    // tgtFrame is kept as plain text, like action, invalidUrl and tooltip.
                    case "tgtFrame":
                        ref_TgtFrame = attr.Value;
                        break;

                    case "tooltip":
                        ref_Tooltip = attr.Value;
                        break;


                }
            }

            // Write_CT_Hyperlink writes these fields back in the same order as they are assigned
            // here.
            return new CT_Hyperlink()
            {
                Action = ref_Action,
                EndSnd = ref_EndSnd,
                HighlightClick = ref_HighlightClick,
                History = ref_History,
                Id = ref_Id,
                InvalidUrl = ref_InvalidUrl,
                TgtFrame = ref_TgtFrame,
                Tooltip = ref_Tooltip
            };
        }
        #region CT_RelativeRect
        /// <summary>
        /// All four edges are non-nullable. A missing edge reads as default(ST_Percentage), and the
        /// writer always emits all four.
        /// </summary>
        public static CT_RelativeRect Read_CT_RelativeRect(XmlPartManagerBase pm)
        {
            // All four edges start at the default, so an element that lacks an edge still gives a
            // complete rectangle.
            ST_Percentage b = default(ST_Percentage);
            ST_Percentage l = default(ST_Percentage);
            ST_Percentage r = default(ST_Percentage);
            ST_Percentage t = default(ST_Percentage);

            // Fetched once, since all four edges are parsed with the same conformance class.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "b":
                        // Each edge is parsed on its own; the code does not compare edges with one
                        // another.
                        b = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                    case "l":
                        l = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                    case "r":
                        r = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                    case "t":
                        t = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            // The model carries one value per edge, under B, L, R and T.
            return new CT_RelativeRect()
            {
                B = b,
                L = l,
                R = r,
                T = t
            };
        }

        /// <summary>
        /// Writes b, l, r and t unconditionally, in that order, with no conformance argument.
        /// </summary>
        public static void Write_CT_RelativeRect(XmlPartManagerBase partManager, CT_RelativeRect instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            // One local is reused for all four edge values in turn.
            string val = null;
            // Attribute names match the reader's case labels, so each edge reads back into the
            // same field it was written from.
            val = instance.B.ToString();
            partManager.XmlWriteManager.WriteAttribute("b", val);
            val = instance.L.ToString();
            partManager.XmlWriteManager.WriteAttribute("l", val);

            val = instance.R.ToString();
            partManager.XmlWriteManager.WriteAttribute("r", val);

            val = instance.T.ToString();
            partManager.XmlWriteManager.WriteAttribute("t", val);

            // The element is closed after the fourth attribute, so nothing else can be added to
            // it.
            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion CT_RelativeRect

        #region CT_TileInfoProperties

        /// <summary>
        /// Every field is nullable, so only the attributes present in the XML are carried through
        /// and later written back.
        /// </summary>
        public static CT_TileInfoProperties Read_CT_TileInfoProperties(XmlPartManagerBase pm)
        {
            // Each local stays null while its attribute is absent; the writer uses that null to
            // leave the attribute out.
            ST_RectAlignment? algn = null;
            ST_TileFlipMode? flip = null;
            ST_Percentage? sx = null;
            ST_Percentage? sy = null;
            ST_Coordinate? tx = null;
            ST_Coordinate? ty = null;

            // Only sx and sy use the conformance class, but it is fetched once before the loop.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(pm);

            foreach (var attr in pm.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(pm.DocumentManager);

                switch (qName)
                {
                    case "algn":
                        // tl is the value handed to the enum parser as its default argument. The
                        // flip, line-end, dash and shape readers below follow the same pattern
                        // with none, sm, solid and line.
                        algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RectAlignment>(attr.Value, ST_RectAlignment.tl);
                        break;
                    case "flip":
                        // The flip mode goes through the same generic enum parser as the
                        // alignment, with none as its default argument.
                        flip = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TileFlipMode>(attr.Value, ST_TileFlipMode.none);
                        break;
                    case "sx":
                        // Scale is a percentage and depends on the conformance class. Offsets tx
                        // and ty are coordinates and are parsed without it.
                        sx = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                    case "sy":
                        sy = ST_Percentage.Parse(attr.Value, conformance);
                        break;
                    case "tx":
                        // Offsets use ST_Coordinate.Parse, which takes only the text.
                        tx = ST_Coordinate.Parse(attr.Value);
                        break;
                    case "ty":
                        ty = ST_Coordinate.Parse(attr.Value);
                        break;
                }
            }

            // Nullable fields on the model keep the present-or-absent distinction made while
            // reading.
            return new CT_TileInfoProperties()
            {
                Algn = algn,
                Flip = flip,
                Sx = sx,
                Sy = sy,
                Tx = tx,
                Ty = ty
            };
        }

        /// <summary>
        /// Writes only the attributes whose nullable field has a value. An instance with every
        /// field null produces an element with no attributes.
        /// </summary>
        public static void Write_CT_TileInfoProperties(XmlPartManagerBase partManager, CT_TileInfoProperties instance, string elementName)
        {
            if (instance == null) return;

            // The write manager is held in a local and used for every write in this method.
            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null;

            string val = null;
            
            #region ST_RectAlignment? algn
            // An enum's ToString gives its member name, for example "tl" for ST_RectAlignment.tl,
            // which is the text written as the attribute value.
            if (instance.Algn != null)
            {
                qname = "algn";
                val = instance.Algn.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_RectAlignment? algn

            #region ST_TileFlipMode? flip
            // The flip mode is written only when set, as its enum member name.
            if (instance.Flip != null)
            {
                qname = "flip";
                val = instance.Flip.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_TileFlipMode? flip

            #region ST_Percentage? sx
            // Scale is written only when set, using ST_Percentage's parameterless ToString.
            if (instance.Sx != null)
            {
                qname = "sx";
                val = instance.Sx.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_Percentage? sx

            #region ST_Percentage? sy
            if (instance.Sy != null)
            {
                qname = "sy";
                val = instance.Sy.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_Percentage? sy

            #region ST_Coordinate? tx
            // Offsets are written through ST_Coordinate's ToString, the counterpart of the
            // ST_Coordinate.Parse call used on read.
            if (instance.Tx != null)
            {
                qname = "tx";
                val = instance.Tx.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_Coordinate? tx

            #region ST_Coordinate? ty
            if (instance.Ty != null)
            {
                qname = "ty";
                val = instance.Ty.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            #endregion ST_Coordinate? ty

            // The element is closed whether or not any attribute was written.
            pmw.WriteEndElement();
        }

        #endregion CT_TileInfoProperties

        #region CT_EmbeddedWAVAudioFile

        /// <summary>
        /// The embed reference is matched by its strict qualified name, relationships namespace
        /// plus "embed". A plain "embed" attribute is not picked up.
        /// </summary>
        public static CT_EmbeddedWAVAudioFile Read_CT_EmbeddedWAVAudioFile(XmlPartManagerBase partManager)
        {
            // Nullable locals let the writer leave out attributes that were absent on read.
            bool? builtIn = null;
            string embed = null;
            string name = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "builtIn":
                        // builtIn is an on/off value, parsed through ST_OnOff like the hyperlink
                        // flags.
                        builtIn = ST_OnOff.ParseBool(attr.Value);
                        break;
                    // This is the only namespace-qualified label in this class's switches, so it
                    // depends on the exact form GetStrictQualifiedName gives namespaced
                    // attributes.
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/embed":
                        embed = attr.Value;
                        break;
                        // name is plain text and is stored exactly as read.
                        case "name":
                        name = attr.Value;
                            break;
                }
            }

            // The three values are copied onto the model unchanged, nulls included.
            return new CT_EmbeddedWAVAudioFile()
            {
                BuiltIn = builtIn,
                Embed = embed,
                Name = name
            };
        }

        /// <summary>
        /// The instance must be non-null: there is no null guard, and its properties are read after
        /// the start element is written.
        /// </summary>
        public static void Write_CT_EmbeddedWAVAudioFile(XmlPartManagerBase partManager, string elementName, CT_EmbeddedWAVAudioFile instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            // builtIn is written as on/off text through ST_OnOff.ToString, the counterpart of
            // ST_OnOff.ParseBool on read.
            if (instance.BuiltIn != null)
            {
                qname = "builtIn";
                val = ST_OnOff.ToString(instance.BuiltIn.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.Embed != null)
            {
                // The attribute name passed here is the same namespace-qualified string the reader
                // matches; how it becomes a prefixed attribute is up to WriteAttribute.
                qname = "http://purl.oclc.org/ooxml/officeDocument/relationships/embed";
                val = instance.Embed;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // name is written only when set, as the stored string.
            if (instance.Name != null)
            {
                qname = "name";
                val = instance.Name;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // The element is closed even when no attribute was written.
            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion CT_EmbeddedWAVAudioFile

        #region CT_LineEndProperties
        /// <summary>
        /// All three attributes are optional and stay null when absent, so unset line-end settings
        /// are not written back.
        /// </summary>
        public static CT_LineEndProperties Read_CT_LineEndProperties(XmlPartManagerBase partManager)
        {
            // All three stay null unless their attribute appears.
            ST_LineEndLength? len = null;
            ST_LineEndType? type = null;
            ST_LineEndWidth? w = null;

            // Repeated attributes resolve to the last occurrence, since each match overwrites its
            // local.
            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "len":
                        // Length and width both pass sm as the enum parser's default argument;
                        // type passes none.
                        len = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndLength>(attr.Value, ST_LineEndLength.sm);
                        break;
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndType>(attr.Value, ST_LineEndType.none);
                        break;
                    case "w":
                        w = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_LineEndWidth>(attr.Value, ST_LineEndWidth.sm);
                        break;
                }
            }

            // The nullable values are copied onto the model as they are.
            return new CT_LineEndProperties()
            {
                Len = len,
                Type = type,
                W = w
            };
        }

        /// <summary>
        /// Writes len, type and w in that order, each only when set; a null instance writes
        /// nothing, while an instance with all three null still gives an empty element.
        /// </summary>
        public static void Write_CT_LineEndProperties(XmlPartManagerBase partManager, CT_LineEndProperties instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            if (instance.Len != null)
            {
                qname = "len";
                // Enum member names become the attribute text, for example "sm" for
                // ST_LineEndLength.sm.
                val = instance.Len.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            if (instance.Type != null)
            {
                qname = "type";
                val = instance.Type.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            if (instance.W != null)
            {
                qname = "w";
                val = instance.W.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            // The element is closed after the optional attributes, whichever of them were written.
            pmw.WriteEndElement();
        }
        #endregion CT_LineEndProperties

        #region CT_LineJoinMiterProperties
        /// <summary>
        /// "lim" is nullable. An element without it reads back as a null limit and is rewritten
        /// without the attribute.
        /// </summary>
        public static CT_LineJoinMiterProperties Read_CT_LineJoinMiterProperties(XmlPartManagerBase partManager)
        {
            // Stays null unless "lim" is present.
            ST_PositivePercentage? lim = null;

            // Fetched even when "lim" is absent, since the lookup comes before the loop.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(partManager);

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "lim":
                        // The miter limit is parsed with the conformance class, like the other
                        // positive percentages in this class.
                        lim = ST_PositivePercentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            // A null limit is passed through, and the writer then omits the attribute.
            return new CT_LineJoinMiterProperties()
            {
                Lim = lim
            };
        }

        /// <summary>
        /// A null instance writes nothing; any other instance gives the element, with "lim" only
        /// when set.
        /// </summary>
        public static void Write_CT_LineJoinMiterProperties(XmlPartManagerBase partManager, CT_LineJoinMiterProperties instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            if (instance.Lim != null)
            {
                qname = "lim";
                val = instance.Lim.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            // The element is closed whether or not "lim" was written.
            pmw.WriteEndElement();
        }
        #endregion CT_LineJoinMiterProperties

        #region CT_PresetLineDashProperties

        /// <summary>
        /// The dash preset is read through the enum parser, with solid as the default argument.
        /// </summary>
        public static CT_PresetLineDashProperties Read_CT_PresetLineDashProperties(XmlPartManagerBase partManager)
        {
            // Stays null unless "val" is present, so an element without it writes back without it.
            ST_PresetLineDashVal? val = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "val":
                        // The preset name goes through the generic enum parser with solid as its
                        // default argument.
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetLineDashVal>(attr.Value, ST_PresetLineDashVal.solid);
                        break;
                }
            }

            // The nullable preset is copied onto the model as it is.
            return new CT_PresetLineDashProperties()
            {
                Val = val
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise the element is written with "val" only when
        /// the preset is set.
        /// </summary>
        public static void Write_CT_PresetLineDashProperties(XmlPartManagerBase partManager, CT_PresetLineDashProperties instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            if (instance.Val != null)
            {
                qname = "val";
                // The enum member name becomes the attribute text, for example "solid" for
                // ST_PresetLineDashVal.solid.
                val = instance.Val.Value.ToString();
                pmw.WriteAttribute(qname, val);
            }
            pmw.WriteEndElement();
        }
        #endregion CT_PresetLineDashProperties

        #region CT_DashStop

        /// <summary>
        /// d and sp are non-nullable. A missing attribute becomes the default percentage and is
        /// still written out.
        /// </summary>
        public static CT_DashStop Read_CT_DashStop(XmlPartManagerBase partManager)
        {
            // Both lengths start at the default, so a dash stop without one of them is still
            // complete.
            ST_PositivePercentage d = default(ST_PositivePercentage), sp = default(ST_PositivePercentage);

            // The same conformance class is used for both d and sp.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(partManager);

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "d":
                        // d and sp are parsed independently; neither value is checked against the
                        // other.
                        d = ST_PositivePercentage.Parse(attr.Value, conformance);
                        break;
                    case "sp":
                        sp = ST_PositivePercentage.Parse(attr.Value, conformance);
                        break;
                }
            }

            // Both values are set on the model, parsed or default.
            return new CT_DashStop()
            {
                D = d,
                Sp = sp
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise both d and sp are written, in that order, and
        /// the element is closed.
        /// </summary>
        public static void Write_CT_DashStop(XmlPartManagerBase partManager, CT_DashStop instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            
            qname = "d";
            // Each value uses ST_PositivePercentage's parameterless ToString.
            val = instance.D.ToString();
            pmw.WriteAttribute(qname, val);
            
            qname = "sp";
            val = instance.Sp.ToString();
            pmw.WriteAttribute(qname, val);

            pmw.WriteEndElement();
        }

        #endregion CT_DashStop

        #region CT_PresetGeometry2D

        /// <summary>
        /// prst starts as line, so an element without "prst" yields a line shape.
        /// </summary>
        public static CT_PresetGeometry2D Read_CT_PresetGeometry2D(XmlPartManagerBase partManager)
        {
            ST_ShapeType prst = ST_ShapeType.line;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "prst":
                        // line is passed to the parser as its default argument as well as being
                        // the starting value.
                        prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ShapeType>(attr.Value, ST_ShapeType.line);
                        break;
                }
            }

            // The shape type is always set on the result, parsed or default.
            return new CT_PresetGeometry2D()
            {
                Prst = prst
            };
        }

        /// <summary>
        /// The instance must be non-null. Null fields are skipped, so only the attributes that were
        /// set are written.
        /// </summary>
        public static void Write_CT_TextFont(XmlPartManagerBase partManager, string elementName, CT_TextFont instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            // Each of the four fields is checked for null before writing, so values that were
            // absent on read stay absent.
            if (instance.Charset != null)
            {
                qname = "charset";
                val = instance.Charset.Value.ToString(CultureInfo.CurrentCulture);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // Panose is a reference type, so it is compared with null directly and written through
            // its own ToString.
            if (instance.Panose != null)
            {
                qname = "panose";
                val = instance.Panose.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // The pitch family is written only when set, using sbyte's ToString.
            if (instance.PitchFamily != null)
            {
                qname = "pitchFamily";
                val = instance.PitchFamily.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // typeface is written as the stored string, unchanged.
            if (instance.Typeface != null)
            {
                qname = "typeface";
                val = instance.Typeface;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // The element is closed after whichever of the four attributes were written.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Attributes are written in a fixed order, and only the non-null ones. Boolean flags go
        /// through ST_OnOff.ToString, which mirrors ST_OnOff.ParseBool on read.
        /// </summary>
        public static void Write_CT_Hyperlink(XmlPartManagerBase partManager, string elementName, CT_Hyperlink instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            // Text attributes are written as stored, so a hyperlink read by Read_CT_Hyperlink
            // writes back the attributes it was read with.
            if (instance.Action != null)
            {
                qname = "action";
                val = instance.Action;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // Each on/off flag is written only when set.
            if (instance.EndSnd != null)
            {
                qname = "endSnd";
                val = ST_OnOff.ToString(instance.EndSnd.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.HighlightClick != null)
            {
                qname = "highlightClick";
                val = ST_OnOff.ToString(instance.HighlightClick.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.History != null)
            {
                qname = "history";
                val = ST_OnOff.ToString(instance.History.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            // "id" is written under the plain name, the same string the reader matches.
            if (instance.Id != null)
            {
                qname = "id";
                val = instance.Id;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.InvalidUrl != null)
            {
                qname = "invalidUrl";
                val = instance.InvalidUrl;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.TgtFrame != null)
            {
                qname = "tgtFrame";
                val = instance.TgtFrame;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // tooltip is the last optional attribute, in the same order as the reader's fields.
            if (instance.Tooltip != null)
            {
                qname = "tooltip";
                val = instance.Tooltip;
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
        }

        /// <summary>
        /// Flips and rotation stay null when absent, so a transform read without them is written
        /// back without them.
        /// </summary>
        public static CT_Transform2D Read_CT_Transform2D(XmlPartManagerBase partManager)
        {
            // All three stay null unless present.
            bool? flipH = null;
            bool? flipV = null;
            ST_Angle? rot = null;

            // Repeated attributes resolve to the last occurrence.
            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "flipH":
                        // Flips are on/off values parsed through ST_OnOff.ParseBool.
                        flipH = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "flipV":
                        flipV = ST_OnOff.ParseBool(attr.Value);
                        break;
                    case "rot":
                        // Rotation uses the same text-only angle Parse as Read_CT_Angle.
                        rot = ST_Angle.Parse(attr.Value);
                        break;
                }
            }

            // The XML names flipH, flipV and rot map to HorizontalFlip, VerticalFlip and Rotation.
            return new CT_Transform2D()
            {
                HorizontalFlip = flipH,
                VerticalFlip = flipV,
                Rotation = rot
            };
        }

        /// <summary>
        /// Writes flipH, flipV and rot, each only when its nullable property is set.
        /// </summary>
        public static void Write_CT_Transform2D(XmlPartManagerBase partManager, string elementName, CT_Transform2D instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;
            if (instance.HorizontalFlip != null)
            {
                qname = "flipH";
                // Flags are written as on/off text through ST_OnOff.ToString.
                val = ST_OnOff.ToString(instance.HorizontalFlip.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.VerticalFlip != null)
            {
                qname = "flipV";
                val = ST_OnOff.ToString(instance.VerticalFlip.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
            if (instance.Rotation != null)
            {
                qname = "rot";
                // Rotation is written with ST_Angle's parameterless ToString.
                val = instance.Rotation.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
        }
        
        /// <summary>
        /// fmla and name are written unconditionally. Whatever the instance holds for them is
        /// passed straight to WriteAttribute.
        /// </summary>
        public static void Write_CT_GeomGuide(XmlPartManagerBase partManager, string elementName, CT_GeomGuide instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            qname = "fmla";
            // The formula string is passed through as stored, with no checks here.
            val = instance.Fmla;
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            qname = "name";
            val = instance.Name;
            partManager.XmlWriteManager.WriteAttribute(qname, val);

            // The element is closed after both attributes.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes "prst" as the shape type's enum member name, for example "line" for
        /// ST_ShapeType.line, which is the text Read_CT_PresetGeometry2D parses back.
        /// </summary>
        public static void Write_CT_PresetGeometry2D(XmlPartManagerBase partManager, string elementName, CT_PresetGeometry2D instance)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            qname = "prst";
            // prst is written for every instance, since the property is not nullable.
            val = instance.Prst.ToString();
            partManager.XmlWriteManager.WriteAttribute(qname, val);
        }

        /// <summary>
        /// Each optional attribute is written only when its nullable value is set. Flags use
        /// ST_OnOff text.
        /// </summary>
        public static void Write_CT_Path2D(XmlPartManagerBase partManager, string elementName, CT_Path2D instance)
        {
            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            // extrusionOk and stroke are on/off flags written through ST_OnOff; fill, h and w use
            // their values' ToString.
            if (instance.ExtrusionOk != null)
            {
                qname = "extrusionOk";
                val = ST_OnOff.ToString(instance.ExtrusionOk.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // fill is written only when set.
            if (instance.Fill != null)
            {
                qname = "fill";
                val = instance.Fill.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // h is written only when set, like w below.
            if (instance.H != null)
            {
                qname = "h";
                val = instance.H.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            if (instance.Stroke != null)
            {
                qname = "stroke";
                val = ST_OnOff.ToString(instance.Stroke.Value);
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }

            // w is written only when set.
            if (instance.W != null)
            {
                qname = "w";
                val = instance.W.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(qname, val);
            }
        }

        #endregion CT_PresetGeometry2D

        #region CT_GeomRect

        /// <summary>
        /// Edges are adjustable coordinates, meaning literal values or guide references parsed by
        /// ST_AdjCoordinate. A missing edge becomes the default.
        /// </summary>
        public static CT_GeomRect Read_CT_GeomRect(XmlPartManagerBase partManager)
        {
            // All four edges start at the default, so a rectangle missing an edge is still
            // complete.
            ST_AdjCoordinate b = default(ST_AdjCoordinate), l = default(ST_AdjCoordinate), r = default(ST_AdjCoordinate), t = default(ST_AdjCoordinate);

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "b":
                        // One parser serves all four edges and accepts both the literal and the
                        // guide-reference form.
                        b = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                    case "l":
                        l = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                    case "r":
                        r = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                    case "t":
                        t = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                }
            }

            // The four parsed or default edges are set on the model.
            return new CT_GeomRect()
            {
                B = b,
                L = l,
                R = r,
                T = t
            };
        }

        /// <summary>
        /// A null instance writes nothing; otherwise b, l, r and t are written for every instance
        /// using each ST_AdjCoordinate's ToString, and the element is closed.
        /// </summary>
        public static void Write_CT_GeomRect(XmlPartManagerBase partManager, CT_GeomRect instance, string elementName)
        {
            if (instance == null) return;

            partManager.XmlWriteManager.WriteStartElement(elementName, NamespacePrefix);

            string val = null;
            // The order b, l, r, t matches Write_CT_RelativeRect.
            val = instance.B.ToString();
            partManager.XmlWriteManager.WriteAttribute("b", val);
            val = instance.L.ToString();
            partManager.XmlWriteManager.WriteAttribute("l", val);

            val = instance.R.ToString();
            partManager.XmlWriteManager.WriteAttribute("r", val);

            val = instance.T.ToString();
            partManager.XmlWriteManager.WriteAttribute("t", val);

            // The element is closed after the fourth edge.
            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion CT_GeomRect

        #region CT_PolarAdjustHandle

        /// <summary>
        /// Guide references are written as their raw name string (the inner Value of the
        /// ST_GeomGuideName). Limits are written through the static ToString of their adjustable
        /// type.
        /// </summary>
        public static void Write_CT_PolarAdjustHandle(XmlPartManagerBase partManager, CT_PolarAdjustHandle instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            // The element is opened before any optional attribute is checked, so an instance with
            // every field null still starts an element.
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            // Guide names are nullable structs wrapping a string: the first .Value unwraps the
            // nullable and the second reads that string.
            if (instance.GdRefAng != null)
            {
                qname = "gdRefAng";
                val = instance.GdRefAng.Value.Value;
                pmw.WriteAttribute(qname, val);
            }

            if (instance.GdRefR != null)
            {
                qname = "gdRefR";
                val = instance.GdRefR.Value.Value;
                pmw.WriteAttribute(qname, val);
            }

            // Angle limits go through ST_AdjAngle's static ToString and radius limits through
            // ST_AdjCoordinate's, matching the parsers Read_CT_PolarAdjustHandle calls.
            if (instance.MaxAng != null)
            {
                qname = "maxAng";
                val = ST_AdjAngle.ToString(instance.MaxAng.Value);
                pmw.WriteAttribute(qname, val);
            }

            if (instance.MaxR != null)
            {
                qname = "maxR";
                val = ST_AdjCoordinate.ToString(instance.MaxR.Value);
                pmw.WriteAttribute(qname, val);
            }

            // minAng is written only when set, like maxAng.
            if (instance.MinAng != null)
            {
                qname = "minAng";
                val = ST_AdjAngle.ToString(instance.MinAng.Value);
                pmw.WriteAttribute(qname, val);
            }

            // minR is written only when set, like maxR.
            if (instance.MinR != null)
            {
                qname = "minR";
                val = ST_AdjCoordinate.ToString(instance.MinR.Value);
                pmw.WriteAttribute(qname, val);
            }
        }

        /// <summary>
        /// A guide name is wrapped as it stands, with no validation here. The limits go through
        /// their adjustable-type parsers.
        /// </summary>
        public static CT_PolarAdjustHandle Read_CT_PolarAdjustHandle(XmlPartManagerBase partManager)
        {
            // Every attribute stays null unless present, so the writer omits the absent ones.
            ST_GeomGuideName? gdRefAng = null;
            ST_GeomGuideName? gdRefR = null;
            ST_AdjAngle? maxAng = null;
            ST_AdjCoordinate? maxR = null;
            ST_AdjAngle? minAng = null;
            ST_AdjCoordinate? minR = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "gdRefAng":
                        // The constructor takes the raw text; with no parse step, any string
                        // becomes a guide name.
                        gdRefAng = new ST_GeomGuideName(attr.Value);
                        break;

                    case "gdRefR":
                        gdRefR = new ST_GeomGuideName(attr.Value);
                        break;

                    case "maxAng":
                        // Angle limits use ST_AdjAngle.Parse, radius limits use
                        // ST_AdjCoordinate.Parse.
                        maxAng = ST_AdjAngle.Parse(attr.Value);
                        break;

                    case "maxR":
                        maxR = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                    case "minAng":
                        minAng = ST_AdjAngle.Parse(attr.Value);
                        break;

                    case "minR":
                        minR = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                }
            }

            // All six nullable values are copied onto the model unchanged.
            return new CT_PolarAdjustHandle()
            {
                GdRefAng = gdRefAng,
                GdRefR = gdRefR,
                MaxAng = maxAng,
                MaxR = maxR,
                MinAng = minAng,
                MinR = minR
            };
        }

        #endregion CT_PolarAdjustHandle

        #region CT_XYAdjustHandle

        /// <summary>
        /// Same layout as the polar handle, but with x and y guide references and limits in place
        /// of angle and radius.
        /// </summary>
        public static void Write_CT_XYAdjustHandle(XmlPartManagerBase partManager, CT_XYAdjustHandle instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            // The element is opened before any field is checked.
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            // gdRefX and gdRefY unwrap the nullable and then read the guide name's inner string.
            if (instance.GdRefX != null)
            {
                qname = "gdRefX";
                val = instance.GdRefX.Value.Value;
                pmw.WriteAttribute(qname, val);
            }

            if (instance.GdRefY != null)
            {
                qname = "gdRefY";
                val = instance.GdRefY.Value.Value;
                pmw.WriteAttribute(qname, val);
            }

            // All four limits are adjustable coordinates, written through ST_AdjCoordinate's
            // static ToString.
            if (instance.MaxX != null)
            {
                qname = "maxX";
                val = ST_AdjCoordinate.ToString(instance.MaxX.Value);
                pmw.WriteAttribute(qname, val);
            }

            if (instance.MaxY != null)
            {
                qname = "maxY";
                val = ST_AdjCoordinate.ToString(instance.MaxY.Value);
                pmw.WriteAttribute(qname, val);
            }

            if (instance.MinX != null)
            {
                qname = "minX";
                val = ST_AdjCoordinate.ToString(instance.MinX.Value);
                pmw.WriteAttribute(qname, val);
            }

            if (instance.MinY != null)
            {
                qname = "minY";
                val = ST_AdjCoordinate.ToString(instance.MinY.Value);
                pmw.WriteAttribute(qname, val);
            }
        }

        /// <summary>
        /// Each attribute stays null when absent, so a handle is written back with only the limits
        /// it had.
        /// </summary>
        public static CT_XYAdjustHandle Read_CT_XYAdjustHandle(XmlPartManagerBase partManager)
        {
            // Every attribute stays null unless present.
            ST_GeomGuideName? gdRefX = null;
            ST_GeomGuideName? gdRefY = null;
            ST_AdjCoordinate? maxX = null;
            ST_AdjCoordinate? maxY = null;
            ST_AdjCoordinate? minX = null;
            ST_AdjCoordinate? minY = null;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "gdRefX":
                        // The guide name is stored as raw text, as in Read_CT_PolarAdjustHandle.
                        gdRefX = new ST_GeomGuideName(attr.Value);
                        break;

                    case "gdRefY":
                        gdRefY = new ST_GeomGuideName(attr.Value);
                        break;

                    case "maxX":
                        // Each limit is parsed through ST_AdjCoordinate.Parse and accepts a
                        // literal or a guide reference.
                        maxX = ST_AdjCoordinate.Parse(attr.Value);
                        break;

                    case "maxY":
                        maxY = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                    case "minX":
                        minX = ST_AdjCoordinate.Parse(attr.Value);
                        break;

                    case "minY":
                        minY = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                }
            }

            // The nullable values are copied onto the model as they are.
            return new CT_XYAdjustHandle()
            {
                GdRefX = gdRefX,
                GdRefY = gdRefY,
                MaxX = maxX,
                MaxY = maxY,
                MinX = minX,
                MinY = minY
            };
        }

        #endregion CT_XYAdjustHandle

        #region CT_ConnectionSite

        /// <summary>
        /// "ang" is always written, even when it was missing on read and so holds the default.
        /// </summary>
        public static void Write_CT_ConnectionSite(XmlPartManagerBase partManager, CT_ConnectionSite instance, string elementName)
        {
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            // The element is opened under the shared prefix before "ang" is written.
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            qname = "ang";
            // ST_AdjAngle.ToString is the counterpart of the ST_AdjAngle.Parse call in
            // Read_CT_ConnectionSite.
            val = ST_AdjAngle.ToString(instance.Ang);
            pmw.WriteAttribute(qname, val);
        }

        /// <summary>
        /// A missing "ang" leaves default(ST_AdjAngle).
        /// </summary>
        public static CT_ConnectionSite Read_CT_ConnectionSite(XmlPartManagerBase partManager)
        {
            // The default is what the model carries when "ang" is missing.
            ST_AdjAngle ang = default(ST_AdjAngle);

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "ang":
                        // The angle may be a literal or a guide reference, both handled by
                        // ST_AdjAngle.Parse.
                        ang = ST_AdjAngle.Parse(attr.Value);
                        break;
                }
            }

            // The angle is always set on the result, parsed or default.
            return new CT_ConnectionSite()
            {
                Ang = ang
            };
        }

        #endregion CT_ConnectionSite

        #region CT_AdjPoint2D

        /// <summary>
        /// x and y accept either a literal coordinate or a guide reference through
        /// ST_AdjCoordinate. Absent values become the default.
        /// </summary>
        public static CT_AdjPoint2D Read_CT_AdjPoint2D(XmlPartManagerBase partManager)
        {
            // Both start at the default, so a point missing one axis is still complete.
            ST_AdjCoordinate x = default(ST_AdjCoordinate), y = default(ST_AdjCoordinate);

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "x":
                        // Repeated x or y attributes resolve to the last occurrence.
                        x = ST_AdjCoordinate.Parse(attr.Value);
                        break;

                    case "y":
                        y = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                }
            }

            // The adjustable values are set directly on the model.
            return new CT_AdjPoint2D()
            {
                X = x,
                Y = y
            };
        }

        #endregion CT_AdjPoint2D

        #region CT_Point2D

        /// <summary>
        /// Coordinates are always written, both x and y, using ST_Coordinate's ToString.
        /// </summary>
        public static void Write_CT_Point2D(XmlPartManagerBase partManager, CT_Point2D instance, string elementName)
        {
            // A null instance writes nothing.
            if (instance == null) return;

            XmlWriteManager pmw = partManager.XmlWriteManager;
            pmw.WriteStartElement(elementName, NamespacePrefix);

            string qname = null, val = null;

            // X and Y are formatted with ST_Coordinate's ToString, with no culture argument.
            qname = "x";
            val = instance.X.ToString();
            pmw.WriteAttribute(qname, val);

            qname = "y";
            val = instance.Y.ToString();
            pmw.WriteAttribute(qname, val);

            // The element is closed after both coordinates.
            pmw.WriteEndElement();
        }

        /// <summary>
        /// Values are parsed as 64-bit integers in the invariant culture and then cast. Non-numeric
        /// text throws FormatException, and text outside the long range throws OverflowException;
        /// absence leaves 0.
        /// </summary>
        public static CT_Point2D Read_CT_Point2D(XmlPartManagerBase partManager)
        {
            long x = 0L, y = 0L;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "x":
                        // For example x="12700" parses to the long 12700, which the cast below
                        // turns into an ST_Coordinate.
                        x = long.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case "y":
                        y = long.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // Any checks the explicit conversion to ST_Coordinate performs happen here, after both
            // values are parsed.
            return new CT_Point2D()
            {
                X = (ST_Coordinate) x,
                Y = (ST_Coordinate) y
            };
        }

        #endregion CT_Point2D

        #region CT_PositiveSize2D

        /// <summary>
        /// Same parsing as Read_CT_Point2D. cx and cy default to 0 when absent and are cast to
        /// ST_PositiveCoordinate after parsing.
        /// </summary>
        public static CT_PositiveSize2D Read_CT_PositiveSize2D(XmlPartManagerBase partManager)
        {
            // Both sizes start at 0, so an element without cx or cy gives 0 on that side.
            long cx = 0L, cy = 0L;

            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "cx":
                        // For example cx="1828800" parses to 1828800; a negative value also parses
                        // as a long, and whether it is accepted is up to the cast to
                        // ST_PositiveCoordinate.
                        cx = long.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case "cy":
                        cy = long.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // The explicit conversion to ST_PositiveCoordinate is applied to both parsed values.
            return new CT_PositiveSize2D()
            {
                CX = (ST_PositiveCoordinate) cx,
                CY = (ST_PositiveCoordinate) cy
            };
        }

        #endregion CT_PositiveSize2D

        #region CT_Color

        /// <summary>
        /// The color choice group is flattened into a fixed order (hsl, preset, scheme, scRGB,
        /// sRGB, system) and each non-null member saves itself. If every member is null, the
        /// element is written empty.
        /// </summary>
        public static void Save_CT_Color(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CT_Color_DML instance, string elementName)
        {
            if (instance == null) return;

            // The six members of the choice group are gathered into an array so that one loop can
            // write them all.
            CT_DMLColorBase[] colors = new CT_DMLColorBase[]
            {
                instance.Group.HslClr,
                instance.Group.PrstClr,
                instance.Group.SchemeClr,
                instance.Group.ScrgbClr,
                instance.Group.SrgbClr,
                instance.Group.SysClr
            };

            XmlWriteManager pmw = partManager.XmlWriteManager;
            // The wrapper element is opened before any child, so each color's Save writes inside
            // it.
            pmw.WriteStartElement(elementName, NamespacePrefix);

            // The order of the array sets the order of the child elements in the output. If more
            // than one member is set, all of them are written.
            foreach (CT_DMLColorBase color in colors)
            {
                // Null members are skipped; each set member writes its own child through its Save
                // method, with the save manager passed along.
                if (color != null)
                    color.Save(partManager, saveManager, pmw);
            }

            // The wrapper is closed after all set members have written themselves.
            pmw.WriteEndElement();
        }

        #endregion CT_Color

        #region CT_Path2DArcTo

        /// <summary>
        /// All four values are non-nullable. A missing radius or angle becomes its type's default
        /// instead of staying unset.
        /// </summary>
        public static CT_Path2DArcTo Read_CT_Path2DArcTo(XmlPartManagerBase partManager)
        {
            // Radii are adjustable coordinates and angles adjustable angles, each with its own
            // parser.
            ST_AdjCoordinate hR = default(ST_AdjCoordinate); ST_AdjAngle stAng = default(ST_AdjAngle), swAng = default(ST_AdjAngle);
            ST_AdjCoordinate wR = default(ST_AdjCoordinate);
            // Repeated attributes resolve to the last occurrence, since each match overwrites its
            // local.
            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var qnInfo = attr.AttributeName;

                string qName = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qName)
                {
                    case "hR":
                        // hR and wR share ST_AdjCoordinate.Parse, which accepts a literal or a
                        // guide reference.
                        hR = ST_AdjCoordinate.Parse(attr.Value);
                        break;

                    case "stAng":
                        // stAng and swAng share ST_AdjAngle.Parse.
                        stAng = ST_AdjAngle.Parse(attr.Value);
                        break;
                    case "swAng":
                        swAng = ST_AdjAngle.Parse(attr.Value);
                        break;

                    case "wR":
                        wR = ST_AdjCoordinate.Parse(attr.Value);
                        break;
                }
            }

            // The XML names hR, stAng, swAng and wR map to HR, StAng, SwAng and WR.
            return new CT_Path2DArcTo()
            {
                HR = hR,
                StAng = stAng,
                SwAng = swAng,
                WR = wR,
            };
        }

        #endregion CT_Path2DArcTo
    }
}
