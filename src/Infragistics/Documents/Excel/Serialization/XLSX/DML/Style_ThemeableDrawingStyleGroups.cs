/*
 * Three holder classes for themeable drawing style groups. Each pairs an explicit value with a
 * reference into the style matrix: fill with fill reference, effect with effect reference, and a
 * font collection with a font reference. All three accept values by id through SetProperty and
 * report their ids through HasProperty. The fill and effect classes also have Save, which writes
 * the explicit value before the reference, each under a qualified element name.
 */
using System.Diagnostics.CodeAnalysis;

using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
using XmlReadManager = Infragistics.Documents.OfficeOpenXml.Core.XmlReadManager;
using XmlWriteManager = Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// Either slot may be null. When both are set, Save writes both.
    /// </summary>
    internal class EG_ThemeableFillStyle
    {
        #region Properties

        public CT_FillProperties Fill
        {
            get;
            set;
        }

        public CT_StyleMatrixReference_DML FillRef
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Fill is written before FillRef, and a null slot is skipped, so an empty group writes
        /// nothing.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Fill != null)
            {
                this.Fill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fill");
            }
            if (this.FillRef != null)
            {
                this.FillRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillRef");
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A value of the wrong type becomes null through the as cast, clearing that slot. Ids
            // other than Fill and FillRef are ignored.
            switch (propId)
            {
                case ElementPropertyIds.Fill:
                    this.Fill = value as CT_FillProperties;
                    break;
                case ElementPropertyIds.FillRef:
                    this.FillRef = value as CT_StyleMatrixReference_DML;
                    break;
            }
        }

        /// <summary>
        /// True only for the two ids that SetProperty handles.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.Fill
                || propId == ElementPropertyIds.FillRef)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Same shape as the fill group, with an effect list in place of a fill. It reuses
    /// CT_StyleMatrixReference_DML for its reference slot.
    /// </summary>
    internal class EG_ThemeableEffectStyle
    {
        #region Properties
        public CT_EffectProperties Effect
        {
            get;
            set;
        }

        public CT_StyleMatrixReference_DML EffectRef
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Effect is written before EffectRef. Null slots are skipped, so nothing is written when
        /// neither is set.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
        {
            if (this.Effect != null)
            {
                this.Effect.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effect");
            }
            if (this.EffectRef != null)
            {
                this.EffectRef.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effectRef");
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The as cast stores null for a value of another type. Unlisted ids leave both slots
            // as they were.
            switch (propId)
            {
                case ElementPropertyIds.Effect:
                    this.Effect = value as CT_EffectProperties;
                    break;
                case ElementPropertyIds.EffectRef:
                    this.EffectRef = value as CT_StyleMatrixReference_DML;
                    break;
            }
        }

        /// <summary>
        /// Matches exactly Effect and EffectRef, the ids that SetProperty assigns.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.Effect
                || propId == ElementPropertyIds.EffectRef)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Font uses its own CT_FontReference type rather than the shared style matrix reference. This
    /// class exposes only SetProperty and HasProperty, with no Save of its own.
    /// </summary>
    internal class EG_ThemeableFontStyles
    {
        #region Properties
        public CT_FontCollection Font
        {
            get;
            set;
        }

        public CT_FontReference FontRef
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// As in the other groups, a mistyped value is stored as null and an unknown id changes
        /// nothing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Font:
                    this.Font = value as CT_FontCollection;
                    break;
                case ElementPropertyIds.FontRef:
                    this.FontRef = value as CT_FontReference;
                    break;
            }
        }

        /// <summary>
        /// True only for Font and FontRef, in step with SetProperty.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.Font
                || propId == ElementPropertyIds.FontRef)
                return true;
            return false;
        }
    }
}
