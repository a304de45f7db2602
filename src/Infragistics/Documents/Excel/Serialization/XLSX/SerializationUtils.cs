/*
 * Builds in-memory DrawingML and chart-style objects while an XLSX part is read, and adds a few
 * string, unit and boolean helpers used by the serializers. Each Load method runs for one element.
 * It reads the element's attributes through the part manager and finds its owner object on
 * pm.ContextStack. It then attaches the new value either through a typed property or through
 * ISupportSetProperty.SetProperty with an ElementPropertyIds key, and pushes the value so the
 * element's own children can find it. The context stack is the only state these methods share, so
 * a child loader can attach only after its parent's loader has pushed. The Read_CT_* helpers
 * gather the out-parameters of the generated Read methods into new instances for the loaders.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
    using Infragistics.Documents.OfficeOpenXml.Core;

	// SerializationUtils
	internal static class SerializationUtils
	{
		#region Load*

		#region Load (ColorTransforms)

		#region Action
		/// <summary>
		/// Every colour-transform loader follows the same pattern. It reads the element's value,
		/// attaches it to the nearest colour parent whose exact type is in the list, and pushes the
		/// value onto the context stack. The push happens even when no parent matched, so each
		/// element gets its matching pop.
		/// </summary>
		public static void LoadAlpha(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The reader chosen here, not the property id, decides which value type the alpha
			// transform is parsed as. The value exists before any parent is looked up, so the push
			// at the end always has something to push.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedPercentage(pm);

			// The list holds seven parent kinds: six DrawingML colour choices and one chart-style
			// type picked by isVariation. With isVariation false, a CT_StyleColor on the stack can
			// take the value. With true, only a CT_ColorStyleVariation can, and the two are never
			// accepted in the same call. A CT_ColorStyleVariation sitting on the stack while
			// isVariation is false is passed over.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Alpha, value);

			// Pushing keeps the stack balanced with the end-element handler, which pops once per
			// element whether or not a parent accepted the value.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// alphaMod is read as a positive percentage, so values above 100% are accepted, unlike
		/// alpha.
		/// </summary>
		public static void LoadAlphaMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The flow is the same as LoadAlpha. Only the reader (positive percentage) and the
			// AlphaMod property id differ, so a parent that has both alpha and alphaMod children
			// receives two separate SetProperty calls.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositivePercentage(pm);

			// Each loader builds its own copy of this seven-type array on every call. Accepting a
			// new colour parent means editing every transform loader's list, or that transform
			// will silently skip the new parent.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaMod, value);

			// The push happens whether or not SetProperty ran. The stack therefore grows by
			// exactly one entry for each alphaMod element, which is the same count as every other
			// transform loader.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// alphaOff is read as a fixed percentage, which is a different range type from alpha and
		/// alphaMod.
		/// </summary>
		public static void LoadAlphaOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The fixed-percentage reader used here also differs from the plain-percentage reader
			// used by the red, green, blue, luminance and saturation transforms.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_FixedPercentage(pm);

			// The parent search is identical to LoadAlpha. An alphaOff found under a colour type
			// that is not in the list, or under a derived colour type, is read and pushed but
			// attached to nothing.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaOff, value);

			// The transform is pushed even though it has no children of its own. This keeps the
			// per-element push count uniform across all transform loaders.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Attaches a blue-component value to the nearest exact-type colour on the stack under the
		/// Blue id.
		/// </summary>
		public static void LoadBlue(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Blue, blueMod and blueOff all go through Read_CT_Percentage. They accept the same
			// range and differ only in the property id handed to the parent.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// As in LoadAlpha, isVariation swaps the chart-style entry between CT_StyleColor and
			// CT_ColorStyleVariation. The six DrawingML colour types are always in the list.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blue, value);

			// The value is pushed whether or not a parent accepted it, matching the other
			// transform loaders.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the blue modulation transform. The value is parsed as a plain percentage here,
		/// unlike alphaMod, which uses the positive-percentage reader.
		/// </summary>
		public static void LoadBlueMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The reader is the same one LoadBlue uses. Only the BlueMod id below tells the parent
			// that this value scales the component rather than replacing it.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The parent list is identical to LoadBlue's, so any colour that can carry blue can
			// also carry blueMod.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BlueMod, value);

			// The push is unconditional, like every other colour transform loader.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the blue offset transform, again through the plain percentage reader.
		/// </summary>
		public static void LoadBlueOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The offset uses the same percentage type as blue and blueMod, so a negative or
			// positive shift is accepted as far as Read_CT_Percentage allows.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// Offsets, modulations and absolute values for one component all reach the parent
			// through separate ids. A colour carrying blue, blueMod and blueOff gets three
			// distinct SetProperty calls.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BlueOff, value);

			// The push count per element stays at one, whether or not a parent accepted the
			// offset.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// A complement transform has no attributes, so an empty marker object is attached. Its
		/// presence is the whole meaning.
		/// </summary>
		public static void LoadComp(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// For now this element doesn't have any data.
			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_ComplementTransform();

			// Since the marker carries no data, two comp elements under one colour produce two
			// separate instances. Each is handed to SetProperty under the Comp id and each is
			// pushed.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Comp, value);

			// The empty marker is pushed just like a valued transform, so the stack stays balanced
			// across all transform loaders.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Gamma carries no data. An empty marker object is attached and pushed like the other
		/// transforms.
		/// </summary>
		public static void LoadGamma(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// For now this element doesn't have any data.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GammaTransform();

			// The gamma marker is offered to the same seven-type parent list as the valued
			// transforms. A chart-style colour receives it only when the matching isVariation
			// choice is made.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Gamma, value);

			// The marker is pushed like every other transform, even though it has nothing beneath
			// it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Grayscale carries no data. Only the presence of the marker matters.
		/// </summary>
		public static void LoadGray(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// For now this element doesn't have any data.
			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_GrayscaleTransform();

			// A fresh grayscale marker is built on every call. Nothing is shared between elements,
			// so the parent receives a distinct object each time.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Gray, value);

			// The marker is pushed like every other transform, so the stack entry count per
			// element stays uniform.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an absolute green component and attaches it under the Green id.
		/// </summary>
		public static void LoadGreen(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Green, greenMod and greenOff share Read_CT_Percentage, like the red and blue
			// families.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// With isVariation false, the chart-style slot is CT_StyleColor. A green element
			// inside a colour-style variation must be loaded with isVariation true to reach its
			// CT_ColorStyleVariation owner.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Green, value);

			// The value is pushed even with no owner found.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the green modulation transform and attaches it under GreenMod.
		/// </summary>
		public static void LoadGreenMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The reader is the same as LoadGreen's, so green and greenMod accept identical value
			// ranges.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The seven-type parent list matches the other transforms. Matching is by exact
			// runtime type, not assignability.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GreenMod, value);

			// The push happens whether or not SetProperty ran.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the green offset transform and attaches it under GreenOff.
		/// </summary>
		public static void LoadGreenOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// The offset uses the same percentage reader as green and greenMod.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The offset reaches the colour through its own GreenOff id. A colour carrying both
			// greenMod and greenOff receives two separate properties.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GreenOff, value);

			// The value is pushed unconditionally, matching every other transform loader.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Hue is read as a positive fixed angle, which is a narrower type than the plain angle
		/// used by hueOff.
		/// </summary>
		public static void LoadHue(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Hue is read as a positive fixed angle. An absolute hue and a hue offset (LoadHueOff)
			// therefore come through different readers even though both describe an angle.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedAngle(pm);

			// The parent list is the same seven-type list as the percentage transforms, so a hue
			// value can be attached to an sRGB or scheme colour as well as an HSL one.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Hue, value);

			// The value is pushed even if no colour accepted it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the hue modulation. It is read as a positive percentage, so it scales the hue
		/// rather than setting an angle.
		/// </summary>
		public static void LoadHueMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// This is the same reader alphaMod uses, which is different from the fixed-angle
			// reader behind hue.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositivePercentage(pm);

			// The parent search matches the other transforms, with isVariation choosing between
			// the two chart-style colour types.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.HueMod, value);

			// The push is unconditional.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// hueOff uses an unrestricted angle, so negative offsets are allowed here but not for hue.
		/// </summary>
		public static void LoadHueOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Read_CT_Angle is the only angle reader used for a transform besides the positive
			// fixed angle in LoadHue.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Angle(pm);

			// The offset attaches under HueOff, separate from Hue and HueMod, so all three can
			// coexist on one colour.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.HueOff, value);

			// The offset is pushed whether or not a parent was found.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Inverse carries no data. An empty marker is attached.
		/// </summary>
		public static void LoadInv(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// For now this element doesn't have any data.
			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_InverseTransform();

			// The inverse marker goes to the first exact-type colour on the stack. Its presence
			// alone is what the parent records under Inv.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Inv, value);

			// The marker is pushed like the valued transforms.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Inverse gamma carries no data. An empty marker is attached.
		/// </summary>
		public static void LoadInvGamma(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// For now this element doesn't have any data.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InverseGammaTransform();

			// The inverse-gamma marker uses its own InvGamma id, so a colour can carry both gamma
			// and invGamma markers at once.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InvGamma, value);

			// The marker is pushed whether or not a parent accepted it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an absolute luminance value and attaches it under the Lum id.
		/// </summary>
		public static void LoadLum(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Luminance shares Read_CT_Percentage with the red, green, blue and saturation
			// families.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The seven-type parent list and the isVariation switch are the same as every other
			// transform.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Lum, value);

			// The value is pushed even with no owner.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads luminance modulation, one of the most common scheme-colour adjustments, and
		/// attaches it under LumMod.
		/// </summary>
		public static void LoadLumMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Unlike alphaMod and hueMod, lumMod is read through the plain percentage reader.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// A scheme colour inside a chart-style colour is reached only if that scheme colour
			// itself is on the stack. The chart-style type in this list catches lumMod written
			// directly under the style colour.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LumMod, value);

			// The push is unconditional.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the luminance offset and attaches it under LumOff. It is often paired with lumMod
		/// on the same colour.
		/// </summary>
		public static void LoadLumOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Same plain percentage reader as lum and lumMod.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// LumMod and LumOff reach the parent as separate properties. Their relative order on
			// the parent depends only on document order.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.LumOff, value);

			// Pushed whether or not SetProperty ran.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an absolute red component and attaches it under Red.
		/// </summary>
		public static void LoadRed(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Red, redMod and redOff all use Read_CT_Percentage, so the three differ only in the
			// property id the parent receives.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The parent search is the same seven-type search as every colour transform.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Red, value);

			// The push count is one per element, as for the other transforms.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the red modulation transform.
		/// </summary>
		public static void LoadRedMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Same reader as LoadRed.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The owner must be one of the exact listed types. A colour on the stack of any other
			// type is passed over.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RedMod, value);

			// The push is unconditional.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the red offset transform.
		/// </summary>
		public static void LoadRedOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Same reader as LoadRed and LoadRedMod.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// RedOff is attached under its own id, alongside Red and RedMod when present.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RedOff, value);

			// The value is pushed even if no colour took it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an absolute saturation value and attaches it under Sat.
		/// </summary>
		public static void LoadSat(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Saturation is read as a plain percentage, like luminance.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The parent list is shared with all transforms. The chart-style entry depends on
			// isVariation.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sat, value);

			// Pushed unconditionally.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the saturation modulation.
		/// </summary>
		public static void LoadSatMod(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Same reader as LoadSat. Note that hueMod, by contrast, uses the positive-percentage
			// reader.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// The parent search is identical to LoadSat's.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SatMod, value);

			// The push is unconditional.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the saturation offset.
		/// </summary>
		public static void LoadSatOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Same plain percentage reader as sat and satMod.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_Percentage(pm);

			// SatOff is attached under its own id, so sat, satMod and satOff can all sit on one
			// colour.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SatOff, value);

			// Pushed whether or not a parent was found.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Shade and tint both use the positive fixed percentage type, like alpha.
		/// </summary>
		public static void LoadShade(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Shade is parsed with the same positive fixed percentage reader as alpha.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedPercentage(pm);

			// The parent search matches the other transforms. With isVariation true, a shade
			// written in a colour-style variation attaches to the CT_ColorStyleVariation.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Shade, value);

			// Pushed unconditionally.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads a tint transform and attaches it under the Tint id.
		/// </summary>
		public static void LoadTint(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, bool isVariation = false)
		{
			// Tint uses the same reader as shade, so the two accept the same range.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PositiveFixedPercentage(pm);

			// The seven-type parent list is the same one used by every colour transform.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor),
					!isVariation ? typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleColor) : typeof(Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyleVariation)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Tint, value);

			// The push is unconditional. This is the last transform loader.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#endregion //Load (ColorTransforms)

		#region Load (3of3) XDocXLSX

		#region Action
		/// <summary>
		/// The new colour is created empty and pushed. A nested colour-choice element then fills it
		/// through the CT_Color_DML entry in the colour loaders' parent list. If there is no
		/// colour-change effect on the stack, nothing is pushed.
		/// </summary>
		public static void LoadClrFrom(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The owner is fetched with Get rather than the exact-type search. Whether a derived
			// effect type would match is left to ContextStack.Get. The effect is the one
			// LoadClrChange pushes.
			var effect = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorChangeEffect>(pm);
			if (effect == null)
				return;

			// The new colour is empty until a colour-choice child attaches to it.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			// Assigning replaces any earlier clrFrom on the same effect, so a second clrFrom
			// element would leave only the later colour.
			effect.ClrFrom = value;

			// This push happens only on the path where an effect was found. With no effect, the
			// early return means nothing is pushed for this element.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Mirrors LoadClrFrom for the target colour. The same effect object collects both colours.
		/// </summary>
		public static void LoadClrTo(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without a colour-change effect on the stack, neither the colour nor a stack entry is
			// created.
			var effect = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorChangeEffect>(pm);
			if (effect == null)
				return;

			// The colour is created empty and filled later by its colour-choice child.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			// A later clrTo under the same effect overwrites this one.
			effect.ClrTo = value;

			// Pushing makes CT_Color_DML the owner that srgbClr, schemeClr and the other colour
			// choices look for.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the stretch fill rectangle for a picture fill's stretch properties.
		/// </summary>
		public static void LoadFillRect(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The stretch properties must already be on the stack. Otherwise the method returns
			// before reading the rectangle and pushes nothing.
			var data = SerializationUtils.Get<Infragistics.Documents.OfficeOpenXml.Core.CT_StretchInfoProperties>(pm);
			if (data == null)
				return;

			// The rectangle is read with the same Read_CT_RelativeRect helper as tileRect and
			// fillToRect.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_RelativeRect(pm);
			// The rectangle is stored on the stretch properties through a typed property, not
			// SetProperty.
			data.FillRect = value;

			// The push follows the assignment and happens only on the path that found a stretch
			// owner.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Linear shading is stored in the gradient's Group, so it shares storage with the path
		/// shade. Whichever of the two loads later is what remains.
		/// </summary>
		public static void LoadLin(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The gradient fill is found with Get, so a gradient that LoadGradFill pushed without
			// finding its own parent is still a valid owner here.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties>(pm);
			if (data == null)
				return;

			int? ang; bool? scaled;
			// Both values are nullable, so an omitted ang or scaled can be carried as null into
			// the instance.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LinearShadeProperties.Read(pm, out ang, out scaled);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LinearShadeProperties() { Ang = ang, Scaled = scaled };
			// Group is not created here, so the gradient fill must already provide it. Lin and
			// Path sit side by side on that one Group object.
			data.Group.Lin = value;

			// The linear shade is pushed even though it has no children of its own, keeping the
			// one-push-per-element pattern.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Path shading goes into the same Group as linear shading. The pushed value is the parent
		/// that fillToRect looks for.
		/// </summary>
		public static void LoadPath(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Path shading, like linear shading, needs a gradient fill on the stack. Without one,
			// the path type is never read.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties>(pm);
			if (data == null)
				return;

			Infragistics.Documents.OfficeOpenXml.Core.ST_PathShadeType? path;
			// The path type is nullable, so an absent attribute can arrive as null.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PathShadeProperties.Read(pm, out path);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PathShadeProperties() { Path = path };
			// Path is written to the same Group that LoadLin uses.
			data.Group.Path = value;

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the tile rectangle of a gradient fill.
		/// </summary>
		public static void LoadTileRect(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The tile rectangle belongs to the gradient fill itself, not to its Group. It is
			// therefore unaffected by which shade type loaded.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties>(pm);
			if (data == null)
				return;

			// This is the same relative-rectangle reader as fillRect and fillToRect.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_RelativeRect(pm);
			data.TileRect = value;

			// Pushed only when a gradient owner exists.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Gradient stops are appended in document order. The stop list must already be on the
		/// stack, which is what gsLst pushes.
		/// </summary>
		public static void LoadGs(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The owner is the CT_GradientStopList wrapper that LoadGsLst pushes, not the gradient
			// fill itself.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStopList>(pm);
			if (data == null)
				return;

			Infragistics.Documents.OfficeOpenXml.Core.ST_PositiveFixedPercentage pos;
			// pos is a non-nullable ST_PositiveFixedPercentage, so every stop gets a position
			// value from Read.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop.Read(pm, out pos);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop() { Pos = pos };
			// data.Gs is the list LoadGsLst created and also assigned to the gradient's GsLst.
			// This Add therefore lands on the gradient directly. For example, three gs elements
			// give three entries in document order.
			data.Gs.Add(value);

			// Pushing the stop lets its colour child find CT_GradientStop, which is in every
			// colour-choice parent list.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the focus rectangle for a path gradient.
		/// </summary>
		public static void LoadFillToRect(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Only a path shade owns fillToRect. If no CT_PathShadeProperties was pushed, Get
			// finds nothing and the rectangle is skipped.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PathShadeProperties>(pm);
			if (data == null)
				return;

			// This uses the same relative-rectangle reader as fillRect and tileRect.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_RelativeRect(pm);
			// The rectangle is stored through a typed property on the path shade.
			data.FillToRect = value;

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Creates the background colour slot of a pattern fill.
		/// </summary>
		public static void LoadBgClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A pattern fill must be on the stack. Otherwise no colour slot is created or pushed.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PatternFillProperties>(pm);
			if (data == null)
				return;

			// The colour starts empty and is filled by its colour-choice child through the
			// CT_Color_DML entry in that child's parent list.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			// A second bgClr under the same pattern fill replaces the first.
			data.BgClr = value;

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Creates the foreground colour slot of a pattern fill, mirroring LoadBgClr.
		/// </summary>
		public static void LoadFgClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// With no pattern fill on the stack, the method returns before creating anything.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PatternFillProperties>(pm);
			if (data == null)
				return;

			// The empty colour is completed later by its colour-choice child.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			// A repeated fgClr replaces the earlier one.
			data.FgClr = value;

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The effect container is attached only to text character properties or shape properties.
		/// It is still pushed even when neither is present, so that its children find it.
		/// </summary>
		public static void LoadEffectDag(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The null initialisers are overwritten, because an out argument is always assigned by
			// the callee.
			Infragistics.Documents.OfficeOpenXml.Core.ST_EffectContainerType? type = null;
			string name = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer.Read(pm, out type, out name);
			// Type and name are copied into a new container, which is then offered to a parent.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer() { Type = type, Name = name };

			// Only text character properties and shape properties accept the container. In any
			// other context SetProperty is skipped, but the push below still happens.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EffectDag, value);

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Gradient fills can sit under text runs, fill overlays, lines or shapes. The first
		/// exact-type match on the stack wins.
		/// </summary>
		public static void LoadGradFill(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// These initial values are also overwritten by the out arguments of Read.
			Infragistics.Documents.OfficeOpenXml.Core.ST_TileFlipMode? flip = null;
			bool? rotWithShape = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties.Read(pm, out flip, out rotWithShape);
			// Only flip and rotWithShape are attributes. Stops, shading and the tile rectangle
			// arrive through child loaders after the push.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties() { Flip = flip, RotWithShape = rotWithShape };

			// Four parent kinds are accepted: text runs, fill overlays, lines and shape
			// properties. The order of this array does not matter, because any exact-type match
			// counts.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillOverlayEffect),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GradFill, value);

			// The pushed gradient is what LoadGsLst, LoadLin, LoadPath and LoadTileRect fetch with
			// Get.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The scene is created empty, and its camera and light rig children fill it once it has
		/// been pushed.
		/// </summary>
		public static void LoadScene3d(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The scene has no attributes read here. Its content comes entirely from children.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Scene3D();

			// Three parent kinds are accepted: text body properties, shape properties and effect
			// style items. With none present, the scene is still pushed so that LoadCamera and
			// LoadLightRig can attach to it.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectStyleItem)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Scene3d, value);

			// LoadCamera and LoadLightRig both look the scene up with Get<CT_Scene3D>, so they
			// depend on this push.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Shape-3D attributes are read first, and the bevel and colour children then attach to the
		/// pushed instance.
		/// </summary>
		public static void LoadSp3d(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Read_CT_Shape3D collects z, extrusionH, contourW and prstMaterial. The children come
			// later through Get<CT_Shape3D>.
			var value = SerializationUtils.Read_CT_Shape3D(pm);

			// This is the same three-parent list as LoadScene3d, so scene and shape 3-D settings
			// land on the same kinds of owner.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] 
				{
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectStyleItem)
				}
			)?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp3d, value);

			// LoadBevelB, LoadBevelT, LoadContourClr and LoadExtrusionClr all need this push to
			// find their owner.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Glow attaches only to an effect list. Unlike LoadBlur, it has no parentTypes override.
		/// </summary>
		public static void LoadGlow(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The lookup uses Get rather than the exact-type search, and a missing list means an
			// early return with no push.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			long? rad;
			// The radius is nullable, so an omitted rad can be carried as null.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect.Read(pm, out rad);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect() { Rad = rad };
			// Assigning replaces any earlier glow on the list, so a list keeps at most one.
			list.Glow = value;

			// Pushed so the glow's colour child can find CT_GlowEffect, which is in every
			// colour-choice parent list.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Blip effects default to a CT_Blip_DML parent. Callers can pass other parent types to
		/// reuse the loader. With no matching parent, the method returns before the push, so
		/// nothing is pushed for this element.
		/// </summary>
		public static void LoadAlphaBiLevel(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			// A caller-supplied array replaces the default entirely rather than adding to it. A
			// caller that also wants blips must include CT_Blip_DML itself.
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// The exact-type search is used here, so a subclass of CT_Blip_DML on the stack does
			// not count as an owner.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			int thresh;
			// thresh is a non-nullable int, so the effect always carries a threshold value from
			// Read.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaBiLevelEffect.Read(pm, out thresh);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaBiLevelEffect() { Thresh = thresh };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaBiLevel, value);

			// This push is reached only after SetProperty, so an unowned alphaBiLevel leaves the
			// stack unchanged.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region // R1260 moved from DMLXDocXLSX // LoadAlphaCeiling
		/// <summary>
		/// Follows the same parent rule as LoadAlphaBiLevel. The effect has no attributes, so an
		/// empty instance is attached.
		/// </summary>
		public static void LoadAlphaCeiling(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// A null owner ends the method before the effect is even created.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// A new empty effect is created for each element.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaCeilingEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaCeiling, value);

			pm.ContextStack.Push(value);
		}
		#endregion // R1260 moved from DMLXDocXLSX // LoadAlphaCeiling

		#region // R1260 moved from DMLXDocXLSX // LoadAlphaFloor
		/// <summary>
		/// Follows the same pattern as LoadAlphaCeiling, with its own AlphaFloor id.
		/// </summary>
		public static void LoadAlphaFloor(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// Without an exact-type owner, nothing is created or pushed.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// There are no attributes to read, so the instance is empty.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaFloorEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaFloor, value);

			pm.ContextStack.Push(value);
		}
		#endregion // R1260 moved from DMLXDocXLSX // LoadAlphaFloor

		#region // R1260 moved from DMLXDocXLSX // LoadAlphaInv
		/// <summary>
		/// The alpha-inverse effect is the only alpha blip effect that can hold a colour child.
		/// </summary>
		public static void LoadAlphaInv(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// The default owner is a blip, and a caller can widen the list through parentTypes.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// The instance starts empty. Its colour arrives through a colour-choice child.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaInv, value);

			// Pushed so that a colour child can attach. CT_AlphaInverseEffect is one of the
			// colour-choice parent types.
			pm.ContextStack.Push(value);
		}
		#endregion // R1260 moved from DMLXDocXLSX // LoadAlphaInv

		#region Action
		/// <summary>
		/// Loads the fixed alpha modulation of a blip.
		/// </summary>
		public static void LoadAlphaModFix(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// The owner search is identical to the other blip-effect loaders.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			int? amt = null;
			// amt is nullable, so an omitted amount can come through as null. The initial null is
			// overwritten by the out call.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaModulateFixedEffect.Read(pm, out amt);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaModulateFixedEffect() { Amt = amt };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaModFix, value);

			// The effect is pushed only when an owner accepted it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the alpha replacement of a blip.
		/// </summary>
		public static void LoadAlphaRepl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// A null owner returns early, before any attribute is read.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			int a;
			// a is a non-nullable int, so the effect always carries a replacement value from Read.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaReplaceEffect.Read(pm, out a);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaReplaceEffect() { A = a };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AlphaRepl, value);

			// This push is reached only on the owned path.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the bi-level effect. Its threshold reading mirrors LoadAlphaBiLevel.
		/// </summary>
		public static void LoadBiLevel(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// The owner must be an exact match from parentTypes, which defaults to the blip alone.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			int thresh;
			// thresh is non-nullable, as in the alpha bi-level effect.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BiLevelEffect.Read(pm, out thresh);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BiLevelEffect() { Thresh = thresh };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.BiLevel, value);

			// Pushed only after the owner received the effect.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Blur defaults to accepting either a blip or an effect list as its parent.
		/// </summary>
		public static void LoadBlur(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			// The default list includes effect lists as well, so blur can sit in a blip or in an
			// effect list. Both are set through the Blur id rather than a typed property.
			if (parentTypes == null)
				parentTypes = new Type[] {
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList)
				};

			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// Both attributes are nullable, and the initial nulls are overwritten by the out call.
			long? rad = null;
			bool? grow = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlurEffect.Read(pm, out rad, out grow);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlurEffect() { Rad = rad, Grow = grow };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blur, value);

			// This push is skipped when no owner was found, because the method has already
			// returned.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the colour-change effect that owns the clrFrom and clrTo colours.
		/// </summary>
		public static void LoadClrChange(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// Without a blip owner, the effect is not created. LoadClrFrom and LoadClrTo then find
			// nothing and skip their colours as well.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			bool? a = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorChangeEffect.Read(pm, out a);
			// The effect's a attribute is stored as UseA.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorChangeEffect() { UseA = a };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrChange, value);

			// Pushing lets LoadClrFrom and LoadClrTo find this effect through
			// Get<CT_ColorChangeEffect>.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the colour-replace effect of a blip.
		/// </summary>
		public static void LoadClrRepl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// The owner search is the same as for the other blip effects.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// The effect has no attributes. Its replacement colour arrives through a colour-choice
			// child.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ClrRepl, value);

			// CT_ColorReplaceEffect is in the colour-choice parent lists, so its colour child
			// attaches here.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the duotone effect, which holds colour children rather than attributes.
		/// </summary>
		public static void LoadDuotone(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// Without an exact-type owner, no duotone is created or pushed.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// The effect is created empty, and its colours come from the children.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Duotone, value);

			// Duotone is a colour parent, so each colour child calls SetProperty on it with its
			// own colour id.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Unlike the other effect loaders, fill overlay is read and pushed even when no parent
		/// matches. This lets a nested gradient fill, whose parent list includes
		/// CT_FillOverlayEffect, still find it.
		/// </summary>
		public static void LoadFillOverlay(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BlendMode blend;
			// Reading happens before the owner search here, which is the reverse of the other
			// blip-effect loaders.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillOverlayEffect.Read(pm, out blend);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillOverlayEffect() { Blend = blend };

			// The default owners are the same blip and effect-list pair as in LoadBlur.
			if (parentTypes == null)
				parentTypes = new Type[] {
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
					typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList)
				};

			// An explicit null check replaces the early return used elsewhere, so the method falls
			// through to the push.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect != null)
				parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FillOverlay, value);

			// The overlay is pushed even when unowned, which lets a nested gradient fill find
			// CT_FillOverlayEffect in its own parent list.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The grayscale effect is attached under its own Grayscl property id. It returns without
		/// pushing when no blip is on the stack.
		/// </summary>
		public static void LoadGrayscl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			// The grayscale effect has no attributes, so an empty instance is attached.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GrayscaleEffect();
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Grayscl, value);

			// The effect is pushed only after an owner accepted it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads the hue, saturation and luminance effect of a blip.
		/// </summary>
		public static void LoadHsl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm, Type[] parentTypes = null)
		{
			if (parentTypes == null)
				parentTypes = new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML) };

			// As with the other blip effects, a missing owner means nothing is read or pushed.
			var parentEffect = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes);
			if (parentEffect == null)
				return;

			int? hue, sat, lum;
			// All three values are nullable, so each can be carried as null when omitted.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HSLEffect.Read(pm, out hue, out sat, out lum);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HSLEffect() { Hue = hue, Sat = sat, Lum = lum };
			parentEffect.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Hsl, value);

			// Pushed only on the owned path.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadInnerShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The inner shadow attaches only to an effect list found with Get, and has no
			// parentTypes override.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			long? blurRad, dist;
			int? dir;
			// The out arguments follow Read's parameter order: blurRad, dist, then dir.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect.Read(pm, out blurRad, out dist, out dir);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect() { BlurRad = blurRad, Dist = dist, Dir = dir };
			// A second inner shadow in the same list replaces the first.
			list.InnerShdw = value;

			// Pushed so the shadow's colour child can find CT_InnerShadowEffect in the
			// colour-choice parent lists.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadOuterShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The outer shadow needs an effect list on the stack. Without one, nothing is read.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			long? blurRad, dist;
			int? dir, sx, sy, kx, ky;
			Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment? algn;
			bool? rotWithShape;

			// The out arguments must follow Read's order: blurRad, dist, dir, sx, sy, kx, ky,
			// algn, rotWithShape. Several neighbours share the int? type, so a swap would still
			// compile but mix the values.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect.Read(pm, out blurRad, out dist,
				out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);

			// The initialiser names each property, so its order is independent of the Read call.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect()
			{
				Algn = algn,
				BlurRad = blurRad,
				Dir = dir,
				Dist = dist,
				Kx = kx,
				Ky = ky,
				RotWithShape = rotWithShape,
				Sx = sx,
				Sy = sy
			};
			// A later outer shadow in the same list replaces this one.
			list.OuterShdw = value;

			// The shadow is pushed so its colour child can attach to CT_OuterShadowEffect.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadPrstShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The preset shadow belongs to an effect list, like the inner and outer shadows.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			// The preset is initialised before the out call only to satisfy the compiler. The
			// value Read writes is the one used.
			var prst = Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetShadowVal.shdw1;
			long? dist;
			int? dir;
			// prst is non-nullable, while dist and dir are nullable and may be absent.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect.Read(pm, out prst, out dist, out dir);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect() { Dir = dir, Dist = dist, Prst = prst };
			// A later preset shadow in the same list replaces this one.
			list.PrstShdw = value;

			// Pushed so its colour child can find CT_PresetShadowEffect in the colour-choice
			// parent lists.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadReflection(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The reflection is stored only on an effect list found with Get.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			long? blurRad, dist;
			int? dir, stA, stPos, endA, endPos, fadeDir, sx, sy, kx, ky;
			Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment? algn;
			bool? rotWithShape;

			// Read's order differs from the declaration order: blurRad, stA, stPos, endA and
			// endPos come before dist and dir. Swapping two int? arguments would compile and mix
			// the values.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ReflectionEffect.Read(pm, out blurRad,
				out stA, out stPos, out endA, out endPos, out dist, out dir, out fadeDir,
				out sx, out sy, out kx, out ky, out algn, out rotWithShape);

			// Every value read is copied into the instance by name, so none is dropped.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ReflectionEffect
			{
				Algn = algn,
				BlurRad = blurRad,
				Dir = dir,
				Dist = dist,
				EndA = endA,
				EndPos = endPos,
				FadeDir = fadeDir,
				Kx = kx,
				Ky = ky,
				RotWithShape = rotWithShape,
				StA = stA,
				StPos = stPos,
				Sx = sx,
				Sy = sy
			};
			// A later reflection in the same list replaces this one.
			list.Reflection = value;

			// The reflection is pushed like the other list effects, even though no colour child
			// attaches to it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadSoftEdge(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Soft edges attach only to an effect list.
			var list = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList>(pm);
			if (list == null)
				return;

			// rad is non-nullable here, unlike the glow and blur radii.
			long rad;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SoftEdgesEffect.Read(pm, out rad);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SoftEdgesEffect() { Rad = rad };
			// A later softEdge in the same list replaces this one.
			list.SoftEdge = value;
			
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadCamera(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The camera needs a scene on the stack, which LoadScene3d pushes even when the scene
			// itself had no owner.
			var scene = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Scene3D>(pm);
			if (scene == null)
				return;

			// The initial preset is overwritten by the out parameter.
			Infragistics.Documents.OfficeOpenXml.Core.ST_PresetCameraType prst = Infragistics.Documents.OfficeOpenXml.Core.ST_PresetCameraType.legacyObliqueTopLeft;
			int? fov, zoom;
			// prst is non-nullable, while fov and zoom are nullable.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Camera.Read(pm, out prst, out fov, out zoom);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Camera()
			{
				Fov = fov,
				Prst = prst,
				Zoom = zoom
			};
			// A second camera in one scene replaces the first.
			scene.Camera = value;

			// Pushed so that a rot child can attach through LoadRot.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadLightRig(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The light rig needs a scene on the stack, like the camera.
			var scene = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Scene3D>(pm);
			if (scene == null)
				return;

			// The initial rig and direction are overwritten by the Read call.
			Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigType rig = Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigType.legacyFlat1;
			Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigDirection dir = Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigDirection.tl;
			// Both rig and direction are non-nullable and always come from Read.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LightRig.Read(pm, out rig, out dir);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LightRig()
			{
				Dir = dir,
				Rig = rig
			};
			// A second light rig in one scene replaces the first.
			scene.LightRig = value;

			// Pushed so that a rot child can attach to it, as it can to a camera.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		public static void LoadAnchor(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The anchor attaches only to a backdrop found with Get.
			var backdrop = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Backdrop>(pm);
			if (backdrop == null)
				return;

			long x = 0, y = 0, z = 0;
			// x, y and z are non-nullable longs. Their zero initialisers are overwritten by the
			// out call.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Point3D.Read(pm, out x, out y, out z);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Point3D()
			{
				X = x,
				Y = y,
				Z = z
			};
			// A later anchor on the same backdrop replaces this one.
			backdrop.Anchor = value;

			// The anchor point is pushed once it has been attached to the backdrop.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The normal vector is stored on the backdrop but is not pushed onto the context stack,
		/// unlike the anchor and up vectors.
		/// </summary>
		public static void LoadNorm(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Norm reuses Read_CT_Vector3D, the same reader as LoadUp, so both vectors carry dx,
			// dy and dz.
			var backdrop = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Backdrop>(pm);
			if (backdrop == null)
				return;

			var norm = SerializationUtils.Read_CT_Vector3D(pm);
			// A later norm on the same backdrop replaces this one.
			backdrop.Norm = norm;
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the up vector of a backdrop.
		/// </summary>
		public static void LoadUp(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without a backdrop on the stack, the vector is not read.
			var backdrop = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Backdrop>(pm);
			if (backdrop == null)
				return;

			// This is the same vector reader that LoadNorm uses.
			var value = SerializationUtils.Read_CT_Vector3D(pm);
			backdrop.Up = value;

			// Unlike LoadNorm, this loader pushes its vector.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The rotation attaches to whichever camera or light rig is nearest on the stack, and is
		/// pushed regardless.
		/// </summary>
		public static void LoadRot(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			int lat = 0, lon = 0, rev = 0;
			// lat, lon and rev are all non-nullable, so every rotation carries three values from
			// Read.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SphereCoords.Read(pm, out lat, out lon, out rev);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SphereCoords()
			{
				Lat = lat,
				Lon = lon,
				Rev = rev
			};

			// Either a camera or a light rig can own the rotation. Both receive it under the same
			// Rot id.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] {
				typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Camera),
				typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LightRig)
				})?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Rot, value);

			// The rotation is pushed even when neither a camera nor a light rig was found.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Bevel reads width before height. The argument order of the Read call is what matters,
		/// not the order of the initialiser.
		/// </summary>
		public static void LoadBevelB(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The bottom bevel belongs to a 3-D shape that LoadSp3d pushed.
			var shape3d = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(pm);
			if (shape3d == null)
				return;

			long? h = null, w = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BevelPresetType? prst = null;
			// Passing h first and w second would still compile because both are long?, but it
			// would swap the width and height.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel.Read(pm, out w, out h, out prst);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel()
			{
				H = h,
				Prst = prst,
				W = w
			};
			// This assignment writes BevelB. LoadBevelT writes BevelT, so the two bevels do not
			// overwrite each other.
			shape3d.BevelB = value;

			// The bevel is pushed only when a 3-D shape owned it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the top bevel. Apart from the target property, this is the same as LoadBevelB.
		/// </summary>
		public static void LoadBevelT(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A missing 3-D shape means an early return with no push.
			var shape3d = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(pm);
			if (shape3d == null)
				return;

			long? h = null, w = null;
			Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BevelPresetType? prst = null;
			// The Read order is the same as in LoadBevelB: width, height, preset.
			Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel.Read(pm, out w, out h, out prst);
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Bevel()
			{
				H = h,
				Prst = prst,
				W = w
			};
			// The top bevel is stored separately from the bottom one.
			shape3d.BevelT = value;

			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Creates the contour colour slot of a 3-D shape.
		/// </summary>
		public static void LoadContourClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without a 3-D shape on the stack, no colour slot is created.
			var shape3d = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(pm);
			if (shape3d == null)
				return;

			// The colour starts empty and is filled by its colour-choice child.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			shape3d.ContourClr = value;

			// Pushing the empty CT_Color_DML makes it the owner for that child.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Creates the extrusion colour slot of a 3-D shape, mirroring LoadContourClr.
		/// </summary>
		public static void LoadExtrusionClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A missing 3-D shape ends the method before anything is created.
			var shape3d = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D>(pm);
			if (shape3d == null)
				return;

			// The colour is filled later through the CT_Color_DML entry in the colour-choice
			// parent lists.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML();
			shape3d.ExtrusionClr = value;

			// Pushed so that the colour child can find it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The colour-choice loaders attach to any colour-bearing parent in this list, including
		/// effects, gradient stops, solid fills and chart-style references. A new parent kind must
		/// be added to all six lists.
		/// </summary>
		public static void LoadHslClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// CT_HslColor.Read returns the instance directly instead of filling out-parameters.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_HslColor.Read(pm);
			// The twelve parent kinds include CT_Color_DML slots, colour-bearing effects, gradient
			// stops, solid fills and two chart-style references. Array order is irrelevant,
			// because any exact-type match counts.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.HslClr, value);

			// Pushing the colour makes it the owner for the colour transforms (alpha, lumMod and
			// the rest), whose lists include CT_HslColor.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads a preset (named) colour.
		/// </summary>
		public static void LoadPrstClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Like the other colour choices, the reader returns the instance itself.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetColor.Read(pm);
			// This list must stay identical to the other five colour-choice lists, or a parent
			// would accept some colour kinds and not others.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstClr, value);

			// Pushed so that its transforms can find CT_PresetColor in their parent lists.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads a theme scheme colour.
		/// </summary>
		public static void LoadSchemeClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// CT_SchemeColor_DML.Read builds the colour from its attributes.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SchemeColor_DML.Read(pm);
			// The two chart-style entries let a scheme colour sit directly under a style reference
			// or a font reference in a chart style.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SchemeClr, value);

			// This push is why transforms such as lumMod under a scheme colour reach it.
			// CT_SchemeColor_DML is in every transform's parent list.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an scRGB colour.
		/// </summary>
		public static void LoadScrgbClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The reader returns the finished colour instance.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ScRgbColor.Read(pm);
			// The same twelve-type list as the other colour choices.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ScrgbClr, value);

			// Pushed so that transforms can attach to the CT_ScRgbColor.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads an sRGB colour.
		/// </summary>
		public static void LoadSrgbClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// CT_SRgbColor_DML.Read returns the colour instance.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SRgbColor_DML.Read(pm);

			// If no owner is found, the colour is still pushed below, and its transforms attach to
			// it even though it is attached to nothing.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SrgbClr, value);

			// Pushed whether or not an owner accepted it, as for all six colour choices.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Loads a system colour.
		/// </summary>
		public static void LoadSysClr(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The reader returns the system colour instance.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SystemColor.Read(pm);
			// This is the last of the six identical colour-choice parent lists.
			SerializationUtils.GetISupportSetPropertyImpl(pm,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color_DML ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaInverseEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorReplaceEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_DuotoneEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SolidColorFillProperties ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle ) } )
				?.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SysClr, value);

			// Pushed so that transforms can find CT_SystemColor.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Bevel, miter and round all write to the line's Group_Join, so a later join element
		/// replaces an earlier one.
		/// </summary>
		public static void LoadBevel(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The bevel join needs line properties on the stack. Otherwise nothing is created or
			// pushed.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_LineJoinBevel();
			// Group_Join is not created here, so the line properties must already provide it.
			line.Group_Join.Bevel = value;

			// The empty join marker is pushed like any other element value.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The dash-stop list is pushed so that the ds children can append to it. Preset and custom
		/// dashes share Group_Dash.
		/// </summary>
		public static void LoadCustDash(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A custom dash needs line properties on the stack.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_DashStopList();
			// Group_Dash is the same group LoadPrstDash writes, so whichever dash element loads
			// later is what remains set.
			line.Group_Dash.CustDash = value;

			// LoadDs fetches this list with Get<CT_DashStopList>, so the dash stops depend on this
			// push.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the arrowhead settings at the start of a line.
		/// </summary>
		public static void LoadHeadEnd(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without line properties, the head end is not read.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			// Head and tail ends share Read_CT_LineEndProperties.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_LineEndProperties(pm);
			// HeadEnd is a separate property from TailEnd, so both ends can be set.
			line.HeadEnd = value;

			// Pushed only on the path where a line was found.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads a miter join, which carries attributes, unlike bevel and round.
		/// </summary>
		public static void LoadMiter(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A missing line means an early return.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_LineJoinMiterProperties(pm);
			// Writing Miter into the shared Group_Join means a later bevel or round replaces it.
			line.Group_Join.Miter = value;

			// The miter value is pushed after it is attached.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads a preset dash style.
		/// </summary>
		public static void LoadPrstDash(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without line properties, the preset dash is skipped.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_PresetLineDashProperties(pm);
			// PrstDash shares Group_Dash with CustDash.
			line.Group_Dash.PrstDash = value;

			// The preset dash is pushed only when a line owned it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Creates a round join marker.
		/// </summary>
		public static void LoadRound(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A missing line means no marker is created.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = new Infragistics.Documents.OfficeOpenXml.Core.CT_LineJoinRound();
			// This is the third writer of Group_Join, alongside bevel and miter.
			line.Group_Join.Round = value;

			// The empty marker is pushed like the other joins.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Reads the arrowhead settings at the end of a line.
		/// </summary>
		public static void LoadTailEnd(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// Without line properties, the tail end is not read.
			var line = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML>(pm);
			if (line == null)
				return;

			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_LineEndProperties(pm);
			// This reader is the same one used by LoadHeadEnd, and the result is stored in the
			// separate TailEnd property.
			line.TailEnd = value;

			// Pushed only on the owned path.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// Dash stops are appended in document order to the list that custDash pushed.
		/// </summary>
		public static void LoadDs(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// A dash stop with no dash-stop list on the stack is skipped entirely.
			var data = SerializationUtils.Get<Infragistics.Documents.OfficeOpenXml.Core.CT_DashStopList>(pm);
			if (data == null)
				return;

			// Each stop is read by Read_CT_DashStop. Four ds elements give a four-entry list.
			var value = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils.Read_CT_DashStop(pm);
			data.Ds.Add(value);

			// The stop is pushed even though nothing attaches to it.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The new list is assigned to the gradient fill, so stops that LoadGs adds to the pushed
		/// wrapper appear directly on the gradient. This relies on data.GsLst and value.Gs being
		/// the same List instance.
		/// </summary>
		public static void LoadGsLst(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm)
		{
			// The stop list needs a gradient fill on the stack, which LoadGradFill pushes.
			var data = SerializationUtils.Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientFillProperties>(pm);
			if (data == null)
				return;

			// The wrapper exists only so that LoadGs has a CT_GradientStopList to find on the
			// stack. Its Gs list is the real storage.
			var value = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStopList() { Gs = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop>() };
			// The gradient receives the list itself, not the wrapper. Replacing either reference
			// later would break the link between them.
			data.GsLst = value.Gs;

			// LoadGs looks this wrapper up with Get<CT_GradientStopList>.
			pm.ContextStack.Push(value);
		}
		#endregion //Action

		#region Action
		/// <summary>
		/// The part manager is cast to the theme part manager without a type check. Passing any
		/// other manager leaves pm null, and the call then throws a NullReferenceException.
		/// </summary>
		public static void LoadFillHelper<T>(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, T instance, Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId) where T : Infragistics.Documents.OfficeOpenXml.Core.ISaveToXLSX
		{
			// The theme part manager type is required. With another manager, pm is null and is
			// then passed to the parent search.
			var pm = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelThemePartManager;

			// The four parent kinds are the theme's background and normal fill style lists, a fill
			// overlay, and line properties. propId decides which property of the parent is set.
			SerializationUtils.GetISupportSetPropertyImpl(pm, new Type[] { typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BackgroundFillStyleList),
				typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillOverlayEffect),
				typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillStyleList), 
				typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML)})
				?.SetProperty(propId, instance);

			// The instance is pushed even when no parent took it, so children of the fill can
			// still attach to it.
			pm.ContextStack.Push(instance);
		}
		#endregion //Action

		#endregion //Load (3of3) XDocXLSX

		#endregion //Load*

        #region ToList

        /// <summary>
        /// Appends item to existing when one is given (the list is changed in place and returned),
        /// or otherwise to a new list. A null item is still added.
        /// </summary>
        public static System.Collections.Generic.List<T> ToList<T>( T item, System.Collections.Generic.List<T> existing ) where T : class
        {
          // A non-null existing list is modified and returned as the same object, so the caller's
          // reference sees the new item.
          System.Collections.Generic.List<T> list = existing == null ? new System.Collections.Generic.List<T>() : existing;
          // For example, with item B and existing list [A], the list becomes [A, B], and that same
          // list is returned.
          list.Add( item );
          return list;
        }

        /// <summary>
        /// Returns the first element, or null for a null or empty list. Any later elements are
        /// ignored.
        /// </summary>
        public static T FromList<T>( System.Collections.Generic.List<T> list ) where T : class
        {
            if ( list == null )
                return null;

            // For example, [A, B] gives A. Both an empty list and a null list give null, so the
            // caller cannot tell them apart.
            return ( list.Count > 0 ) ? list[ 0 ] : null;
        }

        #endregion //ToList

        #region Get

        /// <summary>
        /// Returns whatever the context stack yields for T. The assert flag is not consulted.
        /// Callers treat a null result as "no suitable parent" and skip the element.
        /// </summary>
        public static T Get<T>( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, bool assert = true )
        {
            // Whether Get<T> matches exact types or also derived ones is decided by ContextStack.
            // GetISupportSetPropertyImpl, by contrast, insists on exact types.
            var instance = partManager.ContextStack.Get<T>();
            return instance;
        }

        #endregion //Get

        #region GetISupportSetPropertyImpl

        /// <summary>
        /// Searches the context stack for the first entry that implements ISupportSetProperty and
        /// whose runtime type is exactly one of the listed types. Returns null when nothing
        /// matches. The assert parameter is not read here.
        /// </summary>
        public static Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty GetISupportSetPropertyImpl(
          Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase pm,
          System.Type[] types,
          bool assert = false )
        {
            // The context stack decides the search order, so when several matching parents are on
            // it, the stack chooses which one receives the property.
            var instance = pm.ContextStack.Get
              (
                item =>
                {
                    // Entries that don't implement ISupportSetProperty are rejected first. A typed
                    // object on the stack without SetProperty is never chosen, even if its type is
                    // listed.
                    var item2 = item as Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
                    if ( item2 == null )
                        return false;
                    // The loop stops at the first listed type that matches, and every listed type
                    // counts the same.
                    foreach ( var t in types )
                    { // we need exact types (do not allow inheritance!)
                        // A CT_SRgbColor_DML subclass on the stack, for instance, fails this test,
                        // and the search moves on past it.
                        if ( item2.GetType() == t )
                            return true;
                    }
                    return false;
                }
              )
            as Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
            // A null return is the normal "no parent" signal. Callers respond with ?. or an
            // explicit null check.
            return instance;
        }

        #endregion //Get

        #region ReadColorInfo

        /// <summary>
        /// Tint starts as NaN so that "tint not present" can be told apart from an explicit tint of
        /// 0. The nullable fields stay null when their attributes are absent.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo ReadColorInfo( Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartStylePartManager pm, string elementName )
        {
            bool? auto = null;
            uint? indexed = null;
            Infragistics.Documents.OfficeOpenXml.Core.ST_UnsignedIntHex? rgb = null;
            uint? theme = null;
            double tint = double.NaN;
            // The element name is passed in, so one reader can serve colour elements with
            // different names but the same attributes.
            Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain.ReadCT_ColorElement( pm, elementName, out auto, out indexed,
    out rgb, out theme, out tint );
            // Several of Auto, Indexed, RGB and Theme may be set at once. This method does not
            // choose between them and leaves that to ColorInfo's users.
            var info = new Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo()
            {
                Auto = auto,
                Indexed = indexed,
                RGB = rgb,
                Theme = theme,
                Tint = tint
            };
            return info;
        }

        #endregion //ReadColorInfo

        #region TSO Read*

        #region Read_CT_TextBodyProperties_DML
        /// <summary>
        /// Copies every body-property attribute that was read into a new instance. Attributes that
        /// are absent stay null.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML Read_CT_TextBodyProperties_DML(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            int? rot;
            bool? spcFirstLastPara;
            Infragistics.Documents.OfficeOpenXml.Core.ST_TextVertOverflowType? vertOverflow;
            Infragistics.Documents.OfficeOpenXml.Core.ST_TextHorzOverflowType? horzOverflow;
            Infragistics.Documents.OfficeOpenXml.Core.ST_TextVerticalType? vert;
            Infragistics.Documents.OfficeOpenXml.Core.ST_TextWrappingType? wrap;
            int? lIns;
            int? tIns;
            int? rIns;
            int? bIns;
            int? numCol;
            int? spcCol;
            bool? rtlCol;
            bool? fromWordArt;
            Infragistics.Documents.OfficeOpenXml.Core.ST_TextAnchoringType? anchor;
            bool? anchorCtr;
            bool? forceAA;
            bool? upright;
            bool? compatLnSpc;

            // The nineteen out arguments must match Read's parameter order. Neighbours share
            // types, such as the four int? insets and several bool? flags, so a swap would compile
            // and misassign values.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML.Read(partManager,
              out rot,
              out spcFirstLastPara,
              out vertOverflow,
              out horzOverflow,
              out vert,
              out wrap,
              out lIns,
              out tIns,
              out rIns,
              out bIns,
              out numCol,
              out spcCol,
              out rtlCol,
              out fromWordArt,
              out anchor,
              out anchorCtr,
              out forceAA,
              out upright,
              out compatLnSpc);

            // The initialiser is alphabetical and independent of the Read order. Every local that
            // was read is copied, and none is dropped.
            var data = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBodyProperties_DML()
            {
                Anchor = anchor,
                AnchorCtr = anchorCtr,
                BIns = bIns,
                CompatLnSpc = compatLnSpc,
                ForceAA = forceAA,
                FromWordArt = fromWordArt,
                HorzOverflow = horzOverflow,
                LIns = lIns,
                NumCol = numCol,
                RIns = rIns,
                Rot = rot,
                RtlCol = rtlCol,
                SpcCol = spcCol,
                SpcFirstLastPara = spcFirstLastPara,
                TIns = tIns,
                Upright = upright,
                Vert = vert,
                VertOverflow = vertOverflow,
                Wrap = wrap
            };

            return data;
        }
        #endregion //Read_CT_TextBodyProperties_DML

        #region Read_CT_StyleReference
        /// <summary>
        /// The index defaults to 0 and the modifiers to null before the Read call assigns them.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference Read_CT_StyleReference(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            uint idx = 0;
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.ST_StyleReferenceModifierList mods = null;
            // The zero and null initialisers are overwritten, because Read assigns both out
            // arguments.
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference.Read(partManager, out idx, out mods);

            // The index is a plain uint. mods is a reference type and may arrive as null.
            var data = new Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleReference()
            {
                Idx = idx,
                Mods = mods
            };

            return data;
        }
        #endregion //Read_CT_StyleReference

        #region Read_CT_StyleEntry
        /// <summary>
        /// Reads a chart-style entry's modifier list.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleEntry Read_CT_StyleEntry(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.ST_StyleEntryModifierList mods = null;
            // Only the mods attribute is read. The entry's child elements are loaded elsewhere.
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleEntry.Read(partManager, out mods);

            var data = new Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_StyleEntry()
            {
                Mods = mods
            };

            return data;
        }
        #endregion //Read_CT_StyleEntry

        #region Read_CT_FontReference
        /// <summary>
        /// Reads a chart-style font reference, one of the two chart-style colour owners in the
        /// colour-choice lists.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle Read_CT_FontReference(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // No initial values are needed here, because out arguments are definitely assigned by
            // the call.
            Infragistics.Documents.OfficeOpenXml.Core.ST_FontCollectionIndex idx;
            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.ST_StyleReferenceModifierList mods;

            Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle.Read(partManager,
              out idx, out mods);

            // The reference has no colour yet. A colour-choice child attaches one after the
            // reference is pushed.
            var data = new Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_FontReference_ChartStyle()
            {
                Idx = idx,
                Mods = mods
            };

            return data;
        }
        #endregion //Read_CT_FontReference

        #region Read_CT_Shape3D
        /// <summary>
        /// Reads only the attributes of a 3-D shape, for LoadSp3d.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D Read_CT_Shape3D(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            long? z;
            long? extrusionH;
            long? contourW;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetMaterialType? prstMaterial;

            // Child elements are not read here. The bevelT, bevelB, contourClr and extrusionClr
            // loaders fill the returned object after LoadSp3d pushes it.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D.Read(partManager,
                out z,
                out extrusionH,
                out contourW,
                out prstMaterial);

            var data = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Shape3D()
            {
                ContourW = contourW,
                ExtrusionH = extrusionH,
                PrstMaterial = prstMaterial,
                Z = z
            };

            return data;
        }
        #endregion //Read_CT_Shape3D

        #region Read_CT_Vector3D
        /// <summary>
        /// The components start at zero only to satisfy definite assignment. The Read call supplies
        /// the values.
        /// </summary>
        public static Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Vector3D Read_CT_Vector3D(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            long dx = 0, dy = 0, dz = 0;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Vector3D.Read(partManager, out dx, out dy, out dz);

            // The vector is used for both the backdrop's norm and up values.
            var data = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Vector3D()
            {
                Dx = dx,
                Dy = dy,
                Dz = dz
            };

            return data;
        }
        #endregion //Read_CT_Vector3D

        #endregion //TSO Read*

        #region TSO SerializationUtils

        #region AssertMultipleParents
        /// <summary>
        /// Builds a message listing the expected parent types by simple name. The text is not
        /// returned or thrown.
        /// </summary>
        public static void AssertMultipleParents(Type[] parentTypes)
        {
            // The message lists one simple type name per line after a header and a blank line.
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("Expecting an instance of one of the following types to be on the context stack:");
            sb.AppendLine();
            // Type.Name drops the namespace, so two types with the same simple name would print
            // identically.
            foreach (Type t in parentTypes)
                sb.AppendLine(t.Name);
        }
        #endregion //AssertMultipleParents

        #region GetConformance
        /// <summary>
        /// Returns the conformance class (strict or transitional) recorded for the document being
        /// processed.
        /// </summary>
        public static Infragistics.Documents.OfficeOpenXml.Core.ST_ConformanceClass GetConformance(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // The value comes from the document manager, not from the part itself.
            return partManager.DocumentManager.Conformance;
        }
        #endregion //GetConformance

        #region GetShortPartName
        /// <summary>
        /// Returns the last non-empty path segment. For example, "/xl/theme/theme1.xml" gives
        /// "theme1.xml". Trailing slashes are skipped because empty entries are removed. A URI
        /// string made only of slashes produces an empty array, and indexing it throws.
        /// </summary>
        public static string GetShortPartName(System.Uri uri)
        {
            // RemoveEmptyEntries skips the empty strings that leading, doubled or trailing slashes
            // would otherwise produce.
            var splitResult = uri.ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // A relative URI such as "theme1.xml" with no slash splits into one entry, so the
            // whole string is returned.
            return splitResult[splitResult.Length - 1];
        }
        #endregion //GetShortPartName

        #region Escape/UnescapeXml
        /// <summary>
        /// Escapes the five XML special characters one character at a time. Because each input
        /// character is looked at once, an existing "&amp;lt;" becomes "&amp;amp;lt;", so escaping
        /// twice is not idempotent. Null or empty input is returned unchanged.
        /// </summary>
        public static string EscapeXml(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // The lookup covers exactly the characters tested below. Adding a character to one
            // without the other will either skip it or throw KeyNotFoundException.
            var dictionary = new System.Collections.Generic.Dictionary<char, string>();
            // A new dictionary is built on every call. Its five entries are the XML predefined
            // entities.
            dictionary.Add('"', "&quot;");
            dictionary.Add('\'', "&apos;");
            dictionary.Add('<', "&lt;");
            dictionary.Add('>', "&gt;");
            dictionary.Add('&', "&amp;");

            var sb = new System.Text.StringBuilder();
            // Characters outside the five, including control and non-ASCII characters, are copied
            // unchanged.
            for (int i = 0; i < value.Length; ++i)
            {
                char c = value[i];
                // For example, the input a<b & 'c' becomes a&lt;b &amp; &apos;c&apos;.
                if (c == '"' || c == '\'' || c == '<' || c == '>' || c == '&')
                    sb.Append(dictionary[c]);
                else
                    sb.Append(c);
            }
            // The result is always a new string, even when no character needed escaping.
            return sb.ToString();
        }
        /// <summary>
        /// Reverses EscapeXml for the five predefined entities only. Numeric character references
        /// such as "&amp;#60;" pass through unchanged. Null or empty input is returned as is.
        /// </summary>
        public static string UnescapeXml(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // For example, "&amp;quot;" survives this step unchanged (its ampersand is followed by
            // "amp;"), and the final &amp; step turns it into "&quot;", which matches what
            // EscapeXml would have been given.
            value = value.Replace("&quot;", "\"");
            value = value.Replace("&apos;", "'");
            value = value.Replace("&lt;", "<");
            value = value.Replace("&gt;", ">");
            // The &amp; replacement has to run last. If it ran first, "&amp;lt;" would become
            // "&lt;" and then "<", decoding twice. In this order, "&amp;lt;" correctly ends as the
            // literal text "&lt;".
            value = value.Replace("&amp;", "&");

            return value;
        }
        #endregion //Escape/UnescapeXml

        #region Measurement
        /// <summary>
        /// A point is 20 twips and a hundredth-point is 1/100 point, so twips = hundredths / 5. For
        /// example, 250 (2.5 pt) gives 50 twips. Integer division truncates toward zero: 7 gives 1,
        /// and -7 gives -1.
        /// </summary>
        public static int ToTwips(this int hundredthPoints)
        {
            // The zero check returns the same 0 that 0 / 5 would give. A small negative such as -3
            // also gives 0, through truncation.
            if (hundredthPoints != 0)
                return hundredthPoints / 5;
            return 0;
        }

        /// <summary>
        /// For example, 30 twips gives 1.5 points. The zero branch returns the same value the
        /// division would.
        /// </summary>
        public static double TwipsToPoints(int twips)
        {
            // For example, 25 twips gives 1.25 points. The double divisor keeps the fraction.
            if (twips != 0)
                return twips / 20.0;
            return 0.0;
        }

        /// <summary>
        /// This is the inverse of ToTwips, but it is exact only when the original hundredths were a
        /// multiple of 5. For example, 7 becomes 1 and then 5. Large inputs can overflow int
        /// without being detected.
        /// </summary>
        public static int TwipsToHundredthPoints(int twips)
        {
            // For example, 50 twips gives 250 hundredths, which is 2.5 points.
            return twips * 5;
        }
        #endregion //Measurement

        #region RemoveEqualsSign
        /// <summary>
        /// Strips one leading '=' only. For example, "==A1" gives "=A1". Null or empty input is
        /// returned unchanged.
        /// </summary>
        internal static string RemoveEqualsSign(string formula)
        {
            if (string.IsNullOrEmpty(formula))
                return formula;

            // Only index 0 is checked, so " =A1" with a leading space is returned unchanged.
            if (formula[0] == '=')
                return formula.Substring(1);

            return formula;
        }
        #endregion //RemoveEqualsSign

        #region IsNumber
        /// <summary>
        /// Uses double.TryParse with the current culture, so "1,5" may or may not count as a number
        /// depending on the thread culture. Any string int.TryParse accepts is also accepted by
        /// double.TryParse, so the second check never changes the result. Null or empty input
        /// returns false.
        /// </summary>
        public static bool IsNumber(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                double d;
                // The default double style accepts exponents and surrounding whitespace, so "1e5"
                // and " 3 " both count as numbers.
                if (double.TryParse(s, out d))
                    return true;

                int i;
                if (int.TryParse(s, out i))
                    return true;
            }

            return false;
        }
        #endregion //IsNumber

        #region ToExcelDefaultableBoolean
        /// <summary>
        /// A missing element maps to Default. Otherwise only an explicit false maps to False, and
        /// any other resolved value maps to True.
        /// </summary>
        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this CT_Boolean value)
        {
            if (value == null)
                return ExcelDefaultableBoolean.Default;

            // Only a ValResolved equal to false gives False. Anything else that gets past the null
            // check gives True.
            if (value.ValResolved == false)
                return ExcelDefaultableBoolean.False;
            else
                return ExcelDefaultableBoolean.True;
        }

        /// <summary>
        /// A null value maps to Default, so a nullable attribute that is absent is kept distinct
        /// from an explicit false.
        /// </summary>
        public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(bool? value)
        {
            if (!value.HasValue)
                return ExcelDefaultableBoolean.Default;

            // For example, null gives Default, false gives False, and true gives True.
            if (value.Value == false)
                return ExcelDefaultableBoolean.False;
            else
                return ExcelDefaultableBoolean.True;
        }

        #endregion //ToExcelDefaultableBoolean

        #endregion //TSO SerializationUtils
    }
}
