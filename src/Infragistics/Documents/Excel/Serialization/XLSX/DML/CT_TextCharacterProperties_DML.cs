/*
 * Models DrawingML run-level text properties. Read builds an instance from the current element's
 * attributes through the out-parameter overload, which delegates to ReadRPrElement. Child values
 * arrive by id through SetProperty, which stores the line, highlight, fonts, hyperlinks and
 * extension list directly and hands other ids to the effect, fill, underline-fill and
 * underline-line groups. Save calls the static Write to open the element and emit the non-null
 * attributes, then writes the children and closes the element. The four groups are created on
 * first access, and Save and SetProperty share them through their getters.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// This complexType represents the run-level text properties for the text run elements.
    /// <para>Contained in file Part drawings/drawing#.xml</para>
    /// </summary>
    internal class CT_TextCharacterProperties_DML : CT_TextCharacterPropertiesBase, ISupportSetProperty
    {

        /// <summary>
        /// Backing fields for the four lazily created groups. Each stays null until its getter
        /// first runs.
        /// </summary>
        private EG_FillProperties _groupFill;
        private EG_EffectProperties _groupEffect;
        private EG_TextUnderlineLine _groupTextLine;
        private EG_TextUnderlineFill _groupTextFill;

        /// <summary>
        /// Copies each out value onto a new instance unchanged, except the font size, which is
        /// converted to int.
        /// </summary>
        internal static CT_TextCharacterProperties_DML Read(XmlPartManagerBase partManager, string elementName)
        {
            bool? kumimoji;
            string lang;
            string altLang;
            ST_TextFontSize? sz;
            bool? b;
            bool? i;
            ST_TextUnderlineType? u;
            ST_TextStrikeType? strike;
            int? kern;
            ST_TextCapsType? cap;
            ST_TextPoint? spc;
            bool? normalizeH;
            ST_Percentage? baseline;
            bool? noProof;
            bool? dirty;
            bool? err;
            bool? smtClean;
            uint? smtId;
            string bmk;

            // The out-parameter overload is internal too, so other code can get the raw values
            // without building an instance.
            Read(partManager, elementName, out kumimoji, out lang, out altLang, out sz, out b, out i, out u, out strike, out kern, out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err, out smtClean, out smtId, out bmk);
            // Sz is stored as int. A null size stays null, and any other value goes through
            // ST_TextFontSize's explicit conversion to int.
            var result = new CT_TextCharacterProperties_DML()
                {
                    Kumimoji = kumimoji,
                    Lang = lang,
                    AltLang = altLang,
                    Sz = sz == null ? null : (int)sz,
                    B = b,
                    I = i,
                    U = u,
                    Strike = strike,
                    Kern = kern,
                    Cap = cap,
                    Spc = spc,
                    NormalizeH = normalizeH,
                    Baseline = baseline,
                    NoProof = noProof,
                    Dirty = dirty,
                    Err = err,
                    SmtClean = smtClean,
                    SmtId = smtId,
                    Bmk = bmk,                    
                };
            // Only attribute-backed properties are filled. Child properties such as Ln, Latin or
            // Highlight are still null, and the groups do not exist until first read.
            return result;
        }

        /// <summary>
        /// Thin wrapper over DrawingMLMain.ReadRPrElement with the same outputs. elementName is
        /// forwarded, so the same reader handles any element that uses this type.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, string elementName, out bool? kumimoji, out string lang, out string altLang, out ST_TextFontSize? sz, out bool? b, out bool? i, out ST_TextUnderlineType? u, out ST_TextStrikeType? strike, out int? kern, out ST_TextCapsType? cap, out ST_TextPoint? spc, out bool? normalizeH, out ST_Percentage? baseline, out bool? noProof, out bool? dirty, out bool? err, out bool? smtClean, out uint? smtId, out string bmk)
        {
            NamespaceDefinitions.DrawingMLMain.ReadRPrElement(partManager, out kumimoji, out lang, out altLang, out sz, out b, out i, out u, out strike, out kern, out cap, out spc, out normalizeH, out baseline, out noProof, out dirty, out err, out smtClean, out smtId, out bmk, elementName, false);
        }

        /// <summary>
        /// Every parameter after elementName defaults to null, so a caller passes only the
        /// attributes it wants. For example, Write(pm, name, b: true, sz: 1100) writes just b and
        /// sz. The element is opened but not closed; Save, or whoever calls this, must write the
        /// children and the end tag.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string altLang = null, bool? b = null, ST_Percentage? baseline = null, string bmk = null, ST_TextCapsType? cap = null, bool? dirty = null, bool? err = null, bool? i = null, int? kern = null, bool? kumimoji = null, string lang = null, bool? noProof = null, bool? normalizeH = null, bool? smtClean = null, uint? smtId = null, ST_TextPoint? spc = null, ST_TextStrikeType? strike = null, int? sz = null, ST_TextUnderlineType? u = null)
        {
            // Conformance class of the part being written. In this method only the baseline
            // percentage uses it.
            ST_ConformanceClass conformance = SerializationUtils.GetConformance(partManager);

            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attributeValue = null;
            string attributeName = null;
            // Attributes are written in alphabetical order of their names, each only when its
            // value is non-null. A null string such as altLang is skipped, but an empty string is
            // still written.
            if (altLang != null)
            {
                attributeName = "altLang";
                attributeValue = altLang;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (b != null)
            {
                attributeName = "b";
                // Booleans are formatted by ST_OnOff.ToString instead of bool.ToString, whose
                // output is "True" or "False".
                attributeValue = ST_OnOff.ToString((bool)b);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (baseline != null)
            {
                attributeName = "baseline";
                // Baseline is the only attribute whose text depends on the conformance class read
                // above.
                attributeValue = ((ST_Percentage)baseline).ToString(conformance);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (bmk != null)
            {
                attributeName = "bmk";
                attributeValue = bmk;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (cap != null)
            {
                attributeName = "cap";
                // Cap, strike and u are written through GetEnumAttributeString rather than their
                // own ToString.
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString((ST_TextCapsType)cap);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (dirty != null)
            {
                attributeName = "dirty";
                attributeValue = ST_OnOff.ToString((bool)dirty);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (err != null)
            {
                attributeName = "err";
                attributeValue = ST_OnOff.ToString((bool)err);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (i != null)
            {
                attributeName = "i";
                attributeValue = ST_OnOff.ToString((bool)i);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (kern != null)
            {
                attributeName = "kern";
                // Kern, smtId and sz use the invariant culture. For example, kern 1200 is written
                // as "1200" whatever the current culture is.
                attributeValue = ((int)kern).ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (kumimoji != null)
            {
                attributeName = "kumimoji";
                attributeValue = ST_OnOff.ToString((bool)kumimoji);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (lang != null)
            {
                // Lang, altLang and bmk are written exactly as given, with no checks on their
                // content.
                attributeName = "lang";
                attributeValue = lang;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (noProof != null)
            {
                attributeName = "noProof";
                attributeValue = ST_OnOff.ToString((bool)noProof);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (normalizeH != null)
            {
                attributeName = "normalizeH";
                attributeValue = ST_OnOff.ToString((bool)normalizeH);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (smtClean != null)
            {
                attributeName = "smtClean";
                attributeValue = ST_OnOff.ToString((bool)smtClean);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (smtId != null)
            {
                attributeName = "smtId";
                attributeValue = ((uint)smtId).ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (spc != null)
            {
                attributeName = "spc";
                // Spc is formatted by ST_TextPoint's own ToString, without a culture argument.
                attributeValue = ((ST_TextPoint)spc).ToString();
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (strike != null)
            {
                attributeName = "strike";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString((ST_TextStrikeType)strike);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (sz != null)
            {
                attributeName = "sz";
                attributeValue = ((int)sz).ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (u != null)
            {
                attributeName = "u";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString((ST_TextUnderlineType)u);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        #region Default Property Constants
        internal const uint DefaultSmtId = 0;
        internal const bool DefaultSmtClean = true;
        internal const bool DefaultErr = false;
        internal const bool DefaultDirty = true;
        #endregion

        #region Construction
        public CT_TextCharacterProperties_DML()
        {
        }

        #endregion // Construction


        #region Public Properties

        #region Group_Fill

        /// <summary>
        /// [Read/Write] Grouped properties that describe the fill type used for a run of text. Only one of the groups may be specified.
        /// <para>Element name: Group_Fill</para>
        /// </summary>
        public EG_FillProperties Group_Fill
        {
            get
            {
                // Like the other three group getters, this creates the group on first read, so it
                // never returns null. As a result, the null checks in Save and SetProperty always
                // pass.
                if (_groupFill == null)
                {
                    _groupFill = new EG_FillProperties();
                }
                return _groupFill;
            }
        }

        #endregion //Group_Fill

        #region Group_Effect

        /// <summary>
        /// [Read/Write] Grouped properties that describes any additional effects on a run of text.
        /// <para>Element name: Group_Effect</para>
        /// </summary>
        public EG_EffectProperties Group_Effect
        {
            get
            {
                if (_groupEffect == null)
                {
                    _groupEffect = new EG_EffectProperties();
                }
                return _groupEffect;
            }
        } 
        #endregion // Group_Effect

        #region Group_TextLine        
        /// <summary>
        /// [Read/Write] Grouped properties that specify the line type and formatting that appears underneath text.
        /// <para>Element name: Group_TextLine</para>
        /// </summary>
        public EG_TextUnderlineLine Group_TextLine
        {
            get 
            {
                if (_groupTextLine == null)
                {
                    _groupTextLine = new EG_TextUnderlineLine();
                }
                return _groupTextLine;
            }
        }
        #endregion // Group_TextLine

        #region Group_TextFill        
        /// <summary>
        /// [Read/Write] Grouped properties that specify the fill of the underline below the text run.
        /// <para>Element name: Group_TextFill</para>
        /// </summary>
        public EG_TextUnderlineFill Group_TextFill
        {
            get 
            {
                if (_groupTextFill == null)
                {
                    _groupTextFill = new EG_TextUnderlineFill();
                }
                return _groupTextFill; 
            }
        }
        #endregion // Group_TextFill

        #region Ln
        /// <summary>
        /// [Read/Write] Grouped properties that describe the line properties shown around one or more characters.
        /// <para>Element name: Ln</para>
        /// </summary>
        public CT_LineProperties_DML Ln { get; set; } 
        #endregion // Ln

        #region Highlight
        /// <summary>
        /// [Read/Write] Specifies the color that is applied as a highlighting to the background of a run.
        /// <para>Element name: Highlight</para>
        /// </summary>        
        public CT_Color_DML Highlight { get; set; } 
        #endregion // Hightlight

        #region Sym
        /// <summary>
        /// [Read/Write] Specifies a font that is used to render all of the characters of the text run that are not introduced by foreign code 
        /// explicitly specifying some other font.
        /// <para>Element name: Sym</para>
        /// </summary>
        public CT_TextFont Sym { get; set; } 
        #endregion // Sym

        #region HlinkClick
        /// <summary>
        /// [Read/Write] Specifies the on-click hyperlink information to be applied to a run of text.
        /// <para>Element name: HlinkClick</para>
        /// </summary>
        public CT_Hyperlink HlinkClick { get; set; } 
        #endregion // HlinkClick

        #region HlinkMouseOver
        /// <summary>
        /// [Read/Write] Specifies the on-mouse-over hyperlink information to be applied to a run of text.
        /// <para>Element name: HlinkMouseOver</para>
        /// </summary>
        public CT_Hyperlink HlinkMouseOver { get; set; } 
        #endregion // HlinkMouseOver

        #region ExtLst
        /// <summary>
        /// [Read/Write] Extension list with all extensions for the text run.
        /// <para>Element name: ExtLst</para>
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst { get; set; } 
        #endregion // ExtLst

        #endregion // Public properties

        #region Internal Methods

        #region Save

        /// <summary>
        /// Writes the start tag and attributes, then the child elements in a fixed order, and then
        /// closes the element. The child order follows the DrawingML sequence: ln, fill, effect,
        /// highlight, underline line and fill, then latin, ea and cs fonts, sym, and the
        /// hyperlinks. Reordering these can produce XML that does not match the schema.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            // Opens the element and writes its attributes through partManager.XmlWriteManager. The
            // end tag is written through writer, so both must be the same writer for the element
            // to close correctly.
            CT_TextCharacterProperties_DML.Write(partManager, elementName, AltLang, B, Baseline, Bmk, Cap, Dirty, Err, I, Kern, Kumimoji, Lang, NoProof, NormalizeH, SmtClean, SmtId, Spc, Strike, Sz, U);

            // Write Child Elements
            if (Ln != null)
            {
                // Children that are single elements are named by namespace URI followed by local
                // name, while the groups below are given null.
                Ln.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ln");
            }

            if (Group_Fill != null)
            {
                // Because the getter creates it, Group_Fill is saved every time, even when nothing
                // was set on it. Whether it emits any XML is up to the group's own Save.
                Group_Fill.Save(partManager, saveManager, writer, null);
            }


            if (Group_Effect != null)
            {
                Group_Effect.Save(partManager, saveManager, writer, null);
            }


            if (Highlight != null)
            {
                this.Highlight.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/highlight");
            }


            // The underline line is written before the underline fill.
            if (Group_TextLine != null)
            {
                Group_TextLine.Save(partManager, saveManager, writer, null);
            }


            if (Group_TextFill != null)
            {
                Group_TextFill.Save(partManager, saveManager, writer, null);
            }


            // Latin, Ea and Cs are inherited from the base class. They are written after the
            // underline groups and before Sym.
            if (Latin != null)
            {
                Latin.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/latin");
            }

            if (Ea != null)
            {
                Ea.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/ea");
            }

            if (Cs != null)
            {
                Cs.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cs");
            }


            if (Sym != null)
            {
                this.Sym.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sym");
            }


            if (HlinkClick != null)
            {
                this.HlinkClick.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hlinkClick");
            }


            if (HlinkMouseOver != null)
            {
                this.HlinkMouseOver.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver");
            }


            // Closes the element opened by Write, after the last hyperlink.
            writer.WriteEndElement();
        }

        #endregion //Save

        #region SetProperty

        /// <summary>
        /// Ids in the explicit cases replace the matching property. A value of the wrong runtime
        /// type becomes null through the as cast rather than throwing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            
            switch (propId)
            {
                // CT_TextCharacterProperties_DML properties
                case ElementPropertyIds.Ln:
                    this.Ln = value as CT_LineProperties_DML;
                    break;

                case ElementPropertyIds.Highlight:
                    Highlight = value as CT_Color_DML;
                    break;

                // Latin, Ea and Cs are inherited properties set here by id. Sym below uses the
                // same CT_TextFont type.
                case ElementPropertyIds.Latin:
                    Latin = value as CT_TextFont;
                    break;

                case ElementPropertyIds.Ea:
                    Ea = value as CT_TextFont;
                    break;

                case ElementPropertyIds.Cs:
                    Cs = value as CT_TextFont;
                    break;

                case ElementPropertyIds.Sym:
                    Sym = value as CT_TextFont;
                    break;

                case ElementPropertyIds.HlinkClick:
                    HlinkClick = value as CT_Hyperlink;
                    break;

                case ElementPropertyIds.HlinkMouseOver:
                    HlinkMouseOver = value as CT_Hyperlink;
                    break;

                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;

                // Remaining ids are offered to the groups in the order effect, fill, underline
                // fill, underline line, which differs from the order Save writes them. The first
                // group whose HasProperty accepts the id receives it, and an id that no group
                // accepts is ignored.
                default:
                    //look in EG_EffectProperties
                    if (this.Group_Effect != null && this.Group_Effect.HasProperty(propId))
                    {
                        this.Group_Effect.SetProperty(propId, value);
                    }

                        // fill
                    else if (this.Group_Fill != null && this.Group_Fill.HasProperty(propId))
                    {
                        // Reaching this check has already created the effect group through its
                        // getter. A lookup that falls through to the underline line leaves all
                        // four groups allocated.
                        this.Group_Fill.SetProperty(propId, value);
                    }

                        // textFill
                    else if (this.Group_TextFill != null && this.Group_TextFill.HasProperty(propId))
                    {
                        this.Group_TextFill.SetProperty(propId, value);
                    }

                        // textLine
                    else if (this.Group_TextLine != null && this.Group_TextLine.HasProperty(propId))
                    {
                        this.Group_TextLine.SetProperty(propId, value);
                    }

                    break;
            }

        } //SetProperty
        #endregion // SetProperty


        #endregion //Internal Members
    }
}
