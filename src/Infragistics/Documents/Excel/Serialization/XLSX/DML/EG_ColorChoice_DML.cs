/*
 * Holds one DrawingML color choice in six nullable slots, one for each color kind: HSL, preset,
 * scheme, scRGB, sRGB and system. SetProperty fills a slot from a value keyed by an element
 * property id. HasProperty tells a caller which ids SetProperty accepts. Save writes back every
 * slot that is set. Unlike the other group holders here, Save gives the color objects no element
 * name.
 */
using System.Diagnostics.CodeAnalysis;

using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
using XmlReadManager = Infragistics.Documents.OfficeOpenXml.Core.XmlReadManager;
using XmlWriteManager = Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// The class does not keep the slots exclusive. Setting a second color leaves the first in
    /// place, and Save will then write both.
    /// </summary>
    internal class EG_ColorChoice_DML
    {
        #region Constructor
        /// <summary>
        /// All six slots start null, so Save writes nothing until a setter or SetProperty fills
        /// one.
        /// </summary>
        public EG_ColorChoice_DML()
        {
            
        }
        #endregion Constructor

        #region Properties
        public CT_HslColor HslClr
        {
            get;
            set;
        }

        public CT_PresetColor PrstClr
        {
            get;
            set;
        }

        public CT_SchemeColor_DML SchemeClr
        {
            get;
            set;
        }

        public CT_ScRgbColor ScrgbClr
        {
            get;
            set;
        }

        public CT_SRgbColor_DML SrgbClr
        {
            get;
            set;
        }

        public CT_SystemColor SysClr
        {
            get;
            set;
        }
        #endregion Properties

        /// <summary>
        /// Null slots are skipped, and an all-null group writes nothing. Set slots are written in
        /// the fixed order HSL, preset, scheme, scRGB, sRGB, system, whatever order they were set
        /// in.
        /// </summary>
        public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
        {
            if (this.HslClr != null)
            {
                this.HslClr.Save(partManager, saveManager, writer);
            }
            if (this.PrstClr != null)
            {
                this.PrstClr.Save(partManager, saveManager, writer);
            }
            if (this.SchemeClr != null)
            {
                this.SchemeClr.Save(partManager, saveManager, writer);
            }
            if (this.ScrgbClr != null)
            {
                this.ScrgbClr.Save(partManager, saveManager, writer);
            }
            if (this.SrgbClr != null)
            {
                this.SrgbClr.Save(partManager, saveManager, writer);
            }
            if (this.SysClr != null)
            {
                this.SysClr.Save(partManager, saveManager, writer);
            }
        }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each case casts with as, so a value of the wrong type stores null. For example,
            // passing a CT_PresetColor with the HslClr id clears HslClr instead of throwing. An id
            // outside these six matches no case and changes nothing.
            switch (propId)
            {
                case ElementPropertyIds.HslClr:
                    this.HslClr = value as CT_HslColor;
                    break;
                case ElementPropertyIds.PrstClr:
                    this.PrstClr = value as CT_PresetColor;
                    break;
                case ElementPropertyIds.SchemeClr:
                    this.SchemeClr = value as CT_SchemeColor_DML;
                    break;
                case ElementPropertyIds.ScrgbClr:
                    this.ScrgbClr = value as CT_ScRgbColor;
                    break;
                case ElementPropertyIds.SrgbClr:
                    this.SrgbClr = value as CT_SRgbColor_DML;
                    break;
                case ElementPropertyIds.SysClr:
                    this.SysClr = value as CT_SystemColor;
                    break;
            }
        }

        /// <summary>
        /// True for exactly the six ids that SetProperty handles, so a caller can check an id here
        /// before handing its value to this group.
        /// </summary>
        public bool HasProperty(ElementPropertyIds propId)
        {
            if (propId == ElementPropertyIds.HslClr
                || propId == ElementPropertyIds.PrstClr
                || propId == ElementPropertyIds.SchemeClr
                || propId == ElementPropertyIds.ScrgbClr
                || propId == ElementPropertyIds.SrgbClr
                || propId == ElementPropertyIds.SysClr)
                return true;
            return false;
        }
    }

}
