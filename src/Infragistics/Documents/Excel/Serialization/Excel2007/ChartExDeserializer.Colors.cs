/*
 * Loads DrawingML color elements and their color transforms while a chart-ex part is read, and
 * attaches each result to an enclosing object. Every handler casts the generic part manager to
 * ObjectModelChartExPartManager and produces a value, either by reading it from the manager or by
 * creating an empty instance. It then asks SerializationUtils.GetISupportSetPropertyImpl for an
 * owner matching a list of candidate types and, if one is found, passes the value to it under an
 * ElementPropertyIds key. Only the five color loaders then Push their object onto the manager. The
 * transform loaders list those pushed color types as candidates, so a transform is meant to land
 * on a color loaded earlier.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;
    using Infragistics.Documents.Excel.Serialization.XLSX;


    internal partial class ChartExDeserializer {
        /// <summary>
        /// Reads an sRGB color element, hands it to the enclosing fill, effect or gradient stop,
        /// and then pushes it so that transform elements read after it can look it up.
        /// </summary>
        public static void LoadSrgbClr( XmlPartManagerBase partManager ) {
            // Candidate owner types that may receive this color: solid fills, gradient stops and
            // the shadow, glow, duotone and replace effects, among others. The same list is
            // repeated in every color loader below.
            var ctorArgTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) };

            // An "as" cast gives null rather than throwing when the manager is another kind of
            // part manager; the null is passed on unchecked to the calls below.
            var manager = partManager as ObjectModelChartExPartManager;

            var obj = CT_SRgbColor_DML.Read(manager);

            // The third argument is false in every handler in this class.
            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            // If no owner of a listed type is found, the color is not attached, but it is still
            // pushed below, so transforms can still reach it.
            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.SrgbClr, obj);
            }

            // Push comes after SetProperty, so the color is attached to its owner before it
            // becomes the target for its own transform elements.
            Push(manager, obj);
        }
        
        
        /// <summary>
        /// Same flow as LoadSrgbClr, but for a color given as hue, saturation and luminance, stored
        /// under ElementPropertyIds.HslClr.
        /// </summary>
        public static void LoadHslClr( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) };

            var manager = partManager as ObjectModelChartExPartManager;

            // The HSL values come from the manager's current element through CT_HslColor.Read.
            var obj = CT_HslColor.Read(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.HslClr, obj);
            }

            Push(manager, obj);
        }
        
        
        /// <summary>
        /// Loads a color that names a system color, attaches it under SysClr and pushes it like the
        /// other color loaders.
        /// </summary>
        public static void LoadSysClr( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = CT_SystemColor.Read(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.SysClr, obj);
            }

            Push(manager, obj);
        }
        
        
        /// <summary>
        /// Loads a theme scheme color reference, attaches it under SchemeClr and pushes it so that
        /// later transforms such as tint or lumMod-style modifiers can reach it.
        /// </summary>
        public static void LoadSchemeClr( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = CT_SchemeColor_DML.Read(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.SchemeClr, obj);
            }

            Push(manager, obj);
        }
        
        
        /// <summary>
        /// Loads a named preset color under PrstClr, following the same read, attach and push order
        /// as the other color loaders.
        /// </summary>
        public static void LoadPrstClr( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = CT_PresetColor.Read(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.PrstClr, obj);
            }

            Push(manager, obj);
        }
        
        
        /// <summary>
        /// Loads a tint transform. Like every transform loader below, it never calls Push, so
        /// nothing nested inside it gets an owner from here.
        /// </summary>
        public static void LoadTint( XmlPartManagerBase partManager ) {
            // Owner candidates for transforms: CT_ScRgbColor plus the five color types pushed by
            // the loaders above. This list is shared by every transform loader that follows.
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            // The tint amount is read as a positive fixed percentage, the same reader used by
            // LoadShade and LoadAlpha.
            var obj = DMLUtils.Read_CT_PositiveFixedPercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            // If no color owner is found, the tint value is dropped without an error.
            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Tint, obj);
            }
        }
        
        
        /// <summary>
        /// Loads a shade transform. Its value and owner lookup match LoadTint, and only the
        /// property key differs.
        /// </summary>
        public static void LoadShade( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_PositiveFixedPercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Shade, obj);
            }
        }
        
        
        /// <summary>
        /// Loads a complement transform. Nothing is read from the element; its presence alone is
        /// recorded, so a fresh CT_ComplementTransform is attached.
        /// </summary>
        public static void LoadComp( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = new CT_ComplementTransform();

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Comp, obj);
            }
        }
        
        
        /// <summary>
        /// Loads an inverse transform. Like LoadComp, it records only that the element is present,
        /// so nothing is read.
        /// </summary>
        public static void LoadInv( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = new CT_InverseTransform();

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Inv, obj);
            }
        }
        
        
        /// <summary>
        /// Loads a grayscale transform, which is also attribute-free and gets a new instance.
        /// </summary>
        public static void LoadGray( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = new CT_GrayscaleTransform();

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Gray, obj);
            }
        }
        
        
        /// <summary>
        /// Loads an absolute alpha value as a positive fixed percentage, stored under
        /// ElementPropertyIds.Alpha.
        /// </summary>
        public static void LoadAlpha( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_PositiveFixedPercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Alpha, obj);
            }
        }

        
        /// <summary>
        /// Loads an alpha offset. It uses the plain fixed-percentage reader rather than the
        /// positive one used by LoadAlpha.
        /// </summary>
        public static void LoadAlphaOff( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            // Unlike the positive reader in LoadAlpha, this reader does not restrict the value to
            // positive, so a negative offset can be read.
            var obj = DMLUtils.Read_CT_FixedPercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.AlphaOff, obj);
            }
        }
        
        
        /// <summary>
        /// Loads an alpha modulation as a positive percentage, a reader different from both
        /// LoadAlpha and LoadAlphaOff.
        /// </summary>
        public static void LoadAlphaMod( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_PositivePercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.AlphaMod, obj);
            }
        }

        
        /// <summary>
        /// Loads an absolute hue angle with the positive fixed-angle reader.
        /// </summary>
        public static void LoadHue( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_PositiveFixedAngle(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Hue, obj);
            }
        }

        
        /// <summary>
        /// Loads a hue offset. It uses the general angle reader instead of LoadHue's positive
        /// fixed-angle reader, so the offset is not bound by that reader's range.
        /// </summary>
        public static void LoadHueOff( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_Angle(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.HueOff, obj);
            }
        }

        
        /// <summary>
        /// Loads a hue modulation with the positive percentage reader, the same one used by
        /// LoadAlphaMod.
        /// </summary>
        public static void LoadHueMod( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_PositivePercentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.HueMod, obj);
            }
        }
        
        
        /// <summary>
        /// Loads an absolute saturation as a general percentage under ElementPropertyIds.Sat.
        /// </summary>
        public static void LoadSat( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_Percentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.Sat, obj);
            }
        }


        /// <summary>
        /// Loads a saturation offset. It uses the same general percentage reader as LoadSat and
        /// differs only in the SatOff key.
        /// </summary>
        public static void LoadSatOff( XmlPartManagerBase partManager ) {
            var ctorArgTypes = new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) };

            var manager = partManager as ObjectModelChartExPartManager;

            var obj = DMLUtils.Read_CT_Percentage(manager);

            var isp = SerializationUtils.GetISupportSetPropertyImpl(manager, ctorArgTypes, false);

            if (null != isp) {
                isp.SetProperty(ElementPropertyIds.SatOff, obj);
            }
        }
    }
}
