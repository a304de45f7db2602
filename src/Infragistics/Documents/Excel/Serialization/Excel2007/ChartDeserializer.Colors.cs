/*
 * Builds DrawingML color and 3-D shape objects for a chart part as an ObjectModelChartPartManager
 * reads it, with one static handler per element. Each handler casts the generic part manager,
 * looks up a suitable parent object with Get<T> or SerializationUtils.GetISupportSetPropertyImpl,
 * and does nothing when that lookup returns null. Handlers whose objects can hold nested content
 * call Push, so that the next handler's lookup can find them. Leaf values such as bevels, the up
 * vector, tint, shade and the flag transforms are only attached. The handlers therefore depend on
 * order: a color owner must be pushed before its color, and the color before its transforms.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using System;
    using System.Runtime.CompilerServices;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.DML;

    internal partial class ChartDeserializer
    {
        /// <summary>
        /// Reads the up vector's three coordinates and stores them as the Up of the CT_Backdrop
        /// found as parent; the vector is not pushed, so it takes no children.
        /// </summary>
        public static void LoadUp(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // When no CT_Backdrop is found, the coordinates are not read at all and the element is
            // skipped.
            CT_Backdrop shape = Get<CT_Backdrop>(manager, false);
            if (shape != null)
            {
                long num;
                long num2;
                long num3;
                // The out values are copied into a new CT_Vector3D and then assigned as a whole.
                CT_Vector3D.Read(manager, out num, out num2, out num3);
                CT_Vector3D vectord1 = new CT_Vector3D();
                vectord1.Dx = num;
                vectord1.Dy = num2;
                vectord1.Dz = num3;
                shape.Up = vectord1;
            }
        }

        /// <summary>
        /// Sets the top bevel of the CT_Shape3D parent. Width, height and preset come back as
        /// nullables, so an attribute the reader leaves unset stays null in the stored CT_Bevel
        /// instead of getting a default here.
        /// </summary>
        public static void LoadBevelT(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Shape3D shape = Get<CT_Shape3D>(manager, false);
            if (shape != null)
            {
                long? nullable;
                long? nullable2;
                ST_BevelPresetType? nullable3;
                // The bevel attributes are read through the original partManager argument, while
                // the parent lookup above uses the cast manager.
                CT_Bevel.Read(partManager, out nullable, out nullable2, out nullable3);
                CT_Bevel bevel1 = new CT_Bevel();
                bevel1.W = nullable;
                bevel1.H = nullable2;
                bevel1.Prst = nullable3;
                shape.BevelT = bevel1;
            }
        }

        /// <summary>
        /// Works the same way as LoadBevelT but assigns BevelB, so the top and bottom bevels of one
        /// shape are set independently, each by its own call.
        /// </summary>
        public static void LoadBevelB(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Shape3D shape = Get<CT_Shape3D>(manager, false);
            if (shape != null)
            {
                long? nullable;
                long? nullable2;
                ST_BevelPresetType? nullable3;
                CT_Bevel.Read(partManager, out nullable, out nullable2, out nullable3);
                CT_Bevel bevel1 = new CT_Bevel();
                bevel1.W = nullable;
                bevel1.H = nullable2;
                bevel1.Prst = nullable3;
                shape.BevelB = bevel1;
            }
        }

        /// <summary>
        /// Gives the CT_Shape3D parent an empty CT_Color_DML as its extrusion color; the actual
        /// color is filled in later by a color handler that lists CT_Color_DML among its parent
        /// types.
        /// </summary>
        public static void LoadExtrusionClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Shape3D shape = Get<CT_Shape3D>(manager, false);
            if (shape != null)
            {
                CT_Color_DML tdml = new CT_Color_DML();
                shape.ExtrusionClr = tdml;
                // The push must follow the assignment; without it, the nested color's lookup would
                // not see this container and would attach to whatever other matching object it
                // found.
                Push(manager, tdml);
            }
        }

        /// <summary>
        /// Works like LoadExtrusionClr for the contour color: an empty CT_Color_DML is assigned and
        /// pushed to receive the nested color.
        /// </summary>
        public static void LoadContourClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Shape3D shape = Get<CT_Shape3D>(manager, false);
            if (shape != null)
            {
                CT_Color_DML tdml = new CT_Color_DML();
                shape.ContourClr = tdml;
                Push(manager, tdml);
            }
        }

        /// <summary>
        /// Reads an scRGB color and sets it on the owning object under ScrgbClr through
        /// ISupportSetProperty, so the owner decides where the value goes. The color is pushed so
        /// that later transform handlers (tint, shade and others) can find it.
        /// </summary>
        public static void LoadScrgbClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // The six color handlers share this same ten-type list of possible owners; a new
            // color-owning type must be added to all six lists, or colors inside it are dropped.
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                CT_ScRgbColor clr = CT_ScRgbColor.Read(manager);
                parent.SetProperty(ElementPropertyIds.ScrgbClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// The sRGB reader yields only the hex value through its out parameter; the value is
        /// wrapped in a new CT_SRgbColor_DML, and that wrapper is what gets set and pushed.
        /// </summary>
        public static void LoadSrgbClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                ST_HexColorRGB b;
                CT_SRgbColor.Read(manager, out b);
                CT_SRgbColor_DML clr = new CT_SRgbColor_DML();
                clr.Val = b;
                parent.SetProperty(ElementPropertyIds.SrgbClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// Works like LoadScrgbClr with an HSL color: it is read whole, set under HslClr and pushed
        /// for its transforms.
        /// </summary>
        public static void LoadHslClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                CT_HslColor clr = CT_HslColor.Read(manager);
                parent.SetProperty(ElementPropertyIds.HslClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// Works like LoadScrgbClr with a system color: it is set under SysClr and pushed.
        /// </summary>
        public static void LoadSysClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                CT_SystemColor clr = CT_SystemColor.Read(manager);
                parent.SetProperty(ElementPropertyIds.SysClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// Works like LoadScrgbClr with a scheme color: it is set under SchemeClr and pushed.
        /// </summary>
        public static void LoadSchemeClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                CT_SchemeColor_DML clr = CT_SchemeColor_DML.Read(manager);
                parent.SetProperty(ElementPropertyIds.SchemeClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// Works like LoadScrgbClr with a preset color: it is set under PrstClr and pushed.
        /// </summary>
        public static void LoadPrstClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_Color_DML), typeof(CT_AlphaInverseEffect), typeof(CT_SolidColorFillProperties), typeof(CT_GradientStop), typeof(CT_GlowEffect), typeof(CT_InnerShadowEffect), typeof(CT_OuterShadowEffect), typeof(CT_PresetShadowEffect), typeof(CT_ColorReplaceEffect), typeof(CT_DuotoneEffect) }, false);
            if (parent != null)
            {
                CT_PresetColor clr = CT_PresetColor.Read(manager);
                parent.SetProperty(ElementPropertyIds.PrstClr, clr);
                Push(manager, clr);
            }
        }

        /// <summary>
        /// Sets a tint percentage on a color parent. The lookup accepts only the six color types
        /// pushed by the handlers above, so a tint attaches to a color, never to the owner of that
        /// color. If these handlers run in nesting order, an extrusion color holding an sRGB color
        /// with a tint goes this way: LoadExtrusionClr pushes a CT_Color_DML, LoadSrgbClr finds it
        /// and pushes a CT_SRgbColor_DML, and LoadTint then sets Tint on that color.
        /// </summary>
        public static void LoadTint(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) }, false);
            if (parent != null)
            {
                // The percentage is a leaf value, so it is set and not pushed.
                CT_PositiveFixedPercentage percentage = DMLUtils.Read_CT_PositiveFixedPercentage(manager);
                parent.SetProperty(ElementPropertyIds.Tint, percentage);
            }
        }

        /// <summary>
        /// Works like LoadTint but sets the percentage under Shade; both accept the same six color
        /// parents.
        /// </summary>
        public static void LoadShade(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) }, false);
            if (parent != null)
            {
                CT_PositiveFixedPercentage percentage = DMLUtils.Read_CT_PositiveFixedPercentage(manager);
                parent.SetProperty(ElementPropertyIds.Shade, percentage);
            }
        }

        /// <summary>
        /// The complement element carries no value of its own, so an empty CT_ComplementTransform
        /// is set only to record that the transform is present.
        /// </summary>
        public static void LoadComp(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) }, false);
            if (parent != null)
            {
                CT_ComplementTransform transform = new CT_ComplementTransform();
                parent.SetProperty(ElementPropertyIds.Comp, transform);
            }
        }

        /// <summary>
        /// Works like LoadComp: an empty CT_InverseTransform set under Inv marks the inverse
        /// transform.
        /// </summary>
        public static void LoadInv(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) }, false);
            if (parent != null)
            {
                CT_InverseTransform transform = new CT_InverseTransform();
                parent.SetProperty(ElementPropertyIds.Inv, transform);
            }
        }

        /// <summary>
        /// Works like LoadComp: an empty CT_GrayscaleTransform set under Gray marks the grayscale
        /// transform.
        /// </summary>
        public static void LoadGray(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, new Type[] { typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor) }, false);
            if (parent != null)
            {
                CT_GrayscaleTransform transform = new CT_GrayscaleTransform();
                parent.SetProperty(ElementPropertyIds.Gray, transform);
            }
        }

        /// <summary>
        /// The alpha, hue and saturation handlers below only cast the part manager and pass it to
        /// the matching SerializationUtils loader, with the same false argument the lookups above
        /// use.
        /// </summary>
        public static void LoadAlpha(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadAlpha(manager, false);
        }

        /// <summary>
        /// Delegates the alpha offset to SerializationUtils.LoadAlphaOff.
        /// </summary>
        public static void LoadAlphaOff(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadAlphaOff(manager, false);
        }

        /// <summary>
        /// Delegates the alpha modulation to SerializationUtils.LoadAlphaMod.
        /// </summary>
        public static void LoadAlphaMod(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadAlphaMod(manager, false);
        }

        /// <summary>
        /// Delegates the hue value to SerializationUtils.LoadHue.
        /// </summary>
        public static void LoadHue(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadHue(manager, false);
        }

        /// <summary>
        /// Delegates the hue offset to SerializationUtils.LoadHueOff.
        /// </summary>
        public static void LoadHueOff(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadHueOff(manager, false);
        }

        /// <summary>
        /// Delegates the hue modulation to SerializationUtils.LoadHueMod.
        /// </summary>
        public static void LoadHueMod(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadHueMod(manager, false);
        }

        /// <summary>
        /// Delegates the saturation value to SerializationUtils.LoadSat.
        /// </summary>
        public static void LoadSat(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadSat(manager, false);
        }

        /// <summary>
        /// Delegates the saturation offset to SerializationUtils.LoadSatOff.
        /// </summary>
        public static void LoadSatOff(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadSatOff(manager, false);
        }

        /// <summary>
        /// Delegates the saturation modulation to SerializationUtils.LoadSatMod.
        /// </summary>
        public static void LoadSatMod(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            SerializationUtils.LoadSatMod(manager, false);
        }
    }
}
