using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// CT_Blip - This element specifies the existence of an image (binary large image or picture) and contains a reference 
    /// to the image data.
    /// <para>Contained within file Part drawings/drawing#.xml</para>
    /// </summary>
    internal class CT_Blip_DML : CT_Blip, ISupportSetProperty
    {
        #region Default Property Constants
        /// <summary>
        /// Documents the schema default for cstate. Write does not apply it; an unset cstate is
        /// omitted.
        /// </summary>
        private const ST_BlipCompression DefaultCState = ST_BlipCompression.none;
        #endregion

        #region Construction
        /// <summary>
        /// Embed, Link and CState come from Read, and the effect children come from SetProperty.
        /// </summary>
        public CT_Blip_DML()
        {

        }
        #endregion // Construction


        #region Public Properties

        #region AlphaBiLevel
        /// <summary>
        /// [Read/Write] This element specifies a bi-level alpha effect to be applied to the image.
        /// <para>Element name: AlphaBiLevel</para>
        /// </summary>
        public CT_AlphaBiLevelEffect AlphaBiLevel { get; set; }
 
        #endregion // AlphaBiLevel

        #region AlphaCeiling

        /// <summary>
        /// [Read/Write] Specifies an alpha ceiling effect to be applied to the image. This sets all alpha values greater than 50% to 100% opaque.
        /// <para>Element name: AlphaCeiling</para>
        /// </summary>        
        public CT_AlphaCeilingEffect AlphaCeiling { get; set; }
 
        #endregion // AlphaCeiling

        #region AlphaFloor

        /// <summary>
        /// [Read/Write] Specifies an alpha floor effect to be applied to the image. This sets all alpha values less than 50%  
        /// to 0% opaque.
        /// <para>Element name: AlphaFloor</para>
        /// </summary>
        public CT_AlphaFloorEffect AlphaFloor { get; set; }
 
        #endregion // AlphaFloor

        #region AlphaInv

        /// <summary>
        /// [Read/Write] Specifies an alpha inverse effect to be applied to the image. 
        /// <para>Element name: AlphaInv</para>
        /// </summary>
        public CT_AlphaInverseEffect AlphaInv { get; set; }
 
        #endregion // AlphaInv

        #region AlphaMod

        /// <summary>
        /// [Read/Write] Specifies an alpha modulation effect to be applied to the image.This color transform effect will adjust the image opacity.
        /// <para>Element name: AlphaMod</para>
        /// </summary>
        public CT_AlphaModulateEffect AlphaMod { get; set; }
 
        #endregion // AlphaMod

        #region AlphaModFix

        /// <summary>
        /// [Read/Write] Specifies the linear amount to modulate the alpha values of the image.
        /// <para>Element name: AlphaModFix</para>
        /// </summary>
        public CT_AlphaModulateFixedEffect AlphaModFix
        { get; set; }
 
        #endregion // AlphaModFix

        #region AlphaRepl

        /// <summary>
        /// [Read/Write] This element specifies an alpha replace effect to be applied to the image.
        /// <para>Element name: AlphaRepl</para>
        /// </summary>
        public CT_AlphaReplaceEffect AlphaRepl { get; set; }
 
        #endregion // AlphaRepl

        #region BiLevel

        /// <summary>
        /// [Read/Write] This element specifies a bi-level threshold effect to be applied to the image. 
        /// <para>Element name: BiLevel</para>
        /// </summary>
        public CT_BiLevelEffect BiLevel { get; set; }
 
        #endregion // BiLevel

        #region Blur

        /// <summary>
        /// [Read/Write] This element specifies a blur effect to be applied to the image.
        /// <para>Element name: Blur</para>
        /// </summary>
        public CT_BlurEffect Blur { get; set; }
 
        #endregion // Blur

        #region ClrChange

        /// <summary>
        /// [Read/Write] This element specifies a color change effect to be applied to the image. 
        /// <para>Element name: ClrChange</para>
        /// </summary>
        public CT_ColorChangeEffect ClrChange { get; set; }
 
        #endregion // ClrChange

        #region ClrRepl

        /// <summary>        
        /// [Read/Write] This element specifies a color replacement to be applied to the image. 
        /// <para>Element name: ClrRepl</para>
        /// </summary>
        public CT_ColorReplaceEffect ClrRepl { get; set; }
 
        #endregion // ClrRepl

        #region Duotone

        /// <summary>
        ///[Read/Write] This element specifies a duotone effect to be applied to the image.
        /// <para>Element name: Duotone</para>
        /// </summary>
        public CT_DuotoneEffect Duotone { get; set; }
 
        #endregion // Duotone

        #region ExtLst

        /// <summary>
        /// [Read/Write] Extension list with all extensions for the image.
        /// <para>Element name: ExtLst</para>
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst { get; set; }
 
        #endregion // ExtLst

        #region FillOverlay

        /// <summary>
        /// [Read/Write] This element specifies the fill overlay to be applied to the picture.
        /// <para>Element name: FillOverlay</para>
        /// </summary>
        public CT_FillOverlayEffect FillOverlay { get; set; }
 
        #endregion // FillOverlay

        #region Grayscl

        /// <summary>
        /// [Read/Write] This element specifies a gray scale effect to be applied to the image.
        /// <para>Element name: Grayscl</para>
        /// </summary>
        public CT_GrayscaleEffect Grayscl { get; set; }
 
        #endregion // Grayscl

        #region Hsl

        /// <summary>
        /// [Read/Write] This element specifies a hsl effect to be applied to the image.
        /// <para>Element name: Hsl</para>
        /// </summary>
        public CT_HSLEffect Hsl { get; set; }
 
        #endregion // Hsl

        #region Lum

        /// <summary>
        /// [Read/Write] This element specifies a luminance effect to be applied to the image.
        /// <para>Element name: Lum</para>
        /// </summary>
        public CT_LuminanceEffect Lum { get; set; }
 
        #endregion // Lum

        #region Tint

        /// <summary>
        /// [Read/Write] This element specifies a tint effect to be applied to the image.
        /// <para>Element name: Tint</para>
        /// </summary>
        public CT_TintEffect Tint { get; set; }

        #endregion // Tint

        #endregion // Public Properties

        #region Internal Methods

        #region SetProperty

        /// <summary>
        /// Stores one child effect element by id. A value of the wrong type becomes null because of
        /// the "as" cast, and unknown ids are ignored without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // CT_Blip_DML properties
                case ElementPropertyIds.AlphaBiLevel:
                    this.AlphaBiLevel = value as CT_AlphaBiLevelEffect;
                    break;

                case ElementPropertyIds.AlphaCeiling:
                    this.AlphaCeiling = value as CT_AlphaCeilingEffect;
                    break;

                case ElementPropertyIds.AlphaFloor:
                    this.AlphaFloor = value as CT_AlphaFloorEffect;
                    break;

                case ElementPropertyIds.AlphaInv:
                    AlphaInv = value as CT_AlphaInverseEffect;
                    break;

                case ElementPropertyIds.AlphaMod:
                    this.AlphaMod = value as CT_AlphaModulateEffect;
                    break;

                case ElementPropertyIds.AlphaModFix:
                    this.AlphaModFix = value as CT_AlphaModulateFixedEffect;
                    break;

                case ElementPropertyIds.AlphaRepl:
                    this.AlphaRepl = value as CT_AlphaReplaceEffect;
                    break;

                case ElementPropertyIds.BiLevel:
                    this.BiLevel = value as CT_BiLevelEffect;
                    break;

                case ElementPropertyIds.Blur:
                    this.Blur = value as CT_BlurEffect;
                    break;

                case ElementPropertyIds.ClrChange:
                    this.ClrChange = value as CT_ColorChangeEffect;
                    break;

                case ElementPropertyIds.ClrRepl:
                    this.ClrRepl = value as CT_ColorReplaceEffect;
                    break;

                case ElementPropertyIds.Duotone:
                    this.Duotone = value as CT_DuotoneEffect;
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;

                case ElementPropertyIds.FillOverlay:
                    this.FillOverlay = value as CT_FillOverlayEffect;
                    break;

                case ElementPropertyIds.Grayscl:
                    this.Grayscl = value as CT_GrayscaleEffect;
                    break;

                case ElementPropertyIds.Hsl:
                    this.Hsl = value as CT_HSLEffect;
                    break;

                case ElementPropertyIds.Lum:
                    this.Lum = value as CT_LuminanceEffect;
                    break;

                case ElementPropertyIds.Tint:
                    Tint = value as CT_TintEffect;
                    break;

            }

        } // SetProperty 
        #endregion // SetProperty

        #region Read
        /// <summary>
        /// Reads only the embed, link and cstate attributes. Effect children arrive afterwards
        /// through SetProperty.
        /// </summary>
        internal static CT_Blip_DML Read(XmlPartManagerBase partManager)
        {
            string embed;
            string link;
            ST_BlipCompression? cstate;

            // The trailing false is passed to the reader as given.
            NamespaceDefinitions.DrawingMLMain.ReadBlipElement(partManager, out embed, out link, out cstate, false);
            var value = new CT_Blip_DML()
                {
                    Embed = embed,
                    Link = link,
                    CState = cstate,
                };

            return value;

        }

        #endregion // Read

        #region Save

        /// <summary>
        /// Opens the element in the "a" prefix and writes cstate when it is set. It does not close
        /// the element; the caller must write the children and end it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BlipCompression? cstate = null)
        {

            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attributeValue = null;
            string attributeName = null;
            if (cstate != null)
            {
                attributeName = "cstate";
                // Written as the schema name of the enum value.
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString((ST_BlipCompression)cstate);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
        #endregion // Save


        #endregion //Internal Methods
    }
}
