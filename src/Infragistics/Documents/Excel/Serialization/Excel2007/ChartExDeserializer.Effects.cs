/*
 * Turns DrawingML effect elements met while reading a chart-ex part into effect objects and
 * attaches each one to the object it belongs to. Most loaders read the element's attributes
 * through the effect type's static Read, build the effect, then ask
 * SerializationUtils.GetISupportSetPropertyImpl for an owner of one of the listed parent types and
 * store the effect under its ElementPropertyIds key. The rest fetch the enclosing
 * CT_EffectContainer with Get and assign the effect into one slot of its Group. Effects that have
 * child content are handed to Push after being attached, so their child elements load into them.
 */
using System;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Chart deserialization helper class to handle chart parts.
	/// </summary>
	internal partial class ChartExDeserializer
	{
		/// <summary>
		/// Reads the required integer attribute into a plain int and attaches the effect to a blip
		/// or effect container; the effect has no child content, so nothing is pushed.
		/// </summary>
		public static void LoadAlphaRepl(XmlPartManagerBase partManager)
		{
			// Only these owner types are accepted; an alphaRepl found under any other element
			// finds no owner and is dropped.
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			int a;

			CT_AlphaReplaceEffect.Read(om, out a);

			CT_AlphaReplaceEffect val = new CT_AlphaReplaceEffect() { A = a };

			// A null result means no accepted owner was found, and the parsed effect is then
			// discarded without any error.
			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.AlphaRepl, val);
			}
		}

		
		/// <summary>
		/// Same flow as LoadAlphaRepl, with the threshold read into a plain int and stored under
		/// the BiLevel key.
		/// </summary>
		public static void LoadBiLevel(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			int thresh;

			CT_BiLevelEffect.Read(om, out thresh);

			CT_BiLevelEffect val = new CT_BiLevelEffect() { Thresh = thresh };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.BiLevel, val);
			}
		}

		
		public static void LoadBlur(XmlPartManagerBase partManager)
		{
			// Unlike the blip-only effects above, blur is also accepted under a CT_EffectList.
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			// Both values are nullable, so an attribute missing from the element stays null
			// instead of taking a default.
			long? rad;
			bool? grow;

			CT_BlurEffect.Read(om, out rad, out grow);

			CT_BlurEffect val = new CT_BlurEffect() { Rad = rad, Grow = grow };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Blur, val);
			}
		}

		
		/// <summary>
		/// The effect is attached first and pushed afterwards, so the element's child elements are
		/// loaded into this object rather than into its owner.
		/// </summary>
		public static void LoadClrChange(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			bool? useA;

			CT_ColorChangeEffect.Read(om, out useA);

			CT_ColorChangeEffect val = new CT_ColorChangeEffect() { UseA = useA };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.ClrChange, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// The element carries no attributes, so an empty effect is created and all of its data
		/// comes from the child content loaded after Push.
		/// </summary>
		public static void LoadClrRepl(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		

			CT_ColorReplaceEffect val = new CT_ColorReplaceEffect() { };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.ClrRepl, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// Like LoadClrRepl, an empty effect whose data comes entirely from the pushed child
		/// content.
		/// </summary>
		public static void LoadDuotone(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		

			CT_DuotoneEffect val = new CT_DuotoneEffect() { };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Duotone, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// The overlay is pushed after attachment; CT_FillOverlayEffect appears in LoadNoFill's
		/// owner list, so a noFill child lands on this object.
		/// </summary>
		public static void LoadFillOverlay(XmlPartManagerBase partManager)
		{
			// Accepted under an effect list as well as a blip or container, like blur.
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			ST_BlendMode blend;

			CT_FillOverlayEffect.Read(om, out blend);

			CT_FillOverlayEffect val = new CT_FillOverlayEffect() { Blend = blend };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.FillOverlay, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// The element has neither attributes nor child content, so the empty effect is attached
		/// and not pushed.
		/// </summary>
		public static void LoadGrayscl(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		

			CT_GrayscaleEffect val = new CT_GrayscaleEffect() { };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Grayscl, val);
			}
		}

		
		/// <summary>
		/// Each of the three values is nullable and stays null when its attribute is absent.
		/// </summary>
		public static void LoadHsl(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_Blip_DML), typeof(CT_EffectContainer) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			int? hue;
			int? sat;
			int? lum;

			CT_HSLEffect.Read(om, out hue, out sat, out lum);

			CT_HSLEffect val = new CT_HSLEffect() { Hue = hue, Sat = sat, Lum = lum };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Hsl, val);
			}
		}

		
		/// <summary>
		/// Reads an effect container, attaches it to its owner and pushes it so the effects nested
		/// inside it load into it.
		/// </summary>
		public static void LoadCont(XmlPartManagerBase partManager)
		{
			// The container is itself an accepted owner, so containers can nest; alpha-modulate
			// and blend effects may also own one.
			Type[] supportedParentTypes = new Type[] { typeof(CT_AlphaModulateEffect), typeof(CT_EffectContainer), typeof(CT_BlendEffect) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			// Unlike the other loaders, the read is given the uncast part manager.
			CT_EffectContainer val = CT_EffectContainer.Read(partManager);

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Cont, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// Uses the second pattern: the effect goes into the nearest effect container's Group
		/// instead of through SetProperty.
		/// </summary>
		public static void LoadEffect(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			// With no container, the method returns before reading anything, so the element is
			// ignored.
			if(container == null)
			    return;
			
			string @ref;
			CT_EffectReference.Read(om, out @ref);

			CT_EffectReference val = new CT_EffectReference() { Ref = @ref };

			// Plain assignment, so a later effect reference in the same container replaces an
			// earlier one.
			container.Group.Effect = val;
		}

		
		/// <summary>
		/// Reads the optional radius and stores it in the container's AlphaOutset slot, overwriting
		/// any value already there.
		/// </summary>
		public static void LoadAlphaOutset(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			if(container == null)
			    return;
			
			long? rad;

			CT_AlphaOutsetEffect.Read(om, out rad);

			CT_AlphaOutsetEffect val = new CT_AlphaOutsetEffect() { Rad = rad };

			container.Group.AlphaOutset = val;
		}

		
		/// <summary>
		/// The blend effect is stored in the container's Group and then pushed; because
		/// CT_BlendEffect is an accepted owner in LoadCont, a nested cont element attaches to this
		/// blend.
		/// </summary>
		public static void LoadBlend(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			if(container == null)
			    return;
			
			ST_BlendMode blend;

			CT_BlendEffect.Read(om, out blend);

			CT_BlendEffect val = new CT_BlendEffect() { Blend = blend };

			container.Group.Blend = val;

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// An empty fill effect is stored and pushed; CT_FillEffect is in LoadNoFill's owner list,
		/// so a noFill inside it is attached here.
		/// </summary>
		public static void LoadFill(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			if(container == null)
			    return;
			

			CT_FillEffect val = new CT_FillEffect() { };

			container.Group.Fill = val;

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// Glow is accepted only under an effect container or effect list, not under a blip.
		/// </summary>
		public static void LoadGlow(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			// The radius is nullable and stays null when the attribute is missing.
			long? rad;

			CT_GlowEffect.Read(om, out rad);

			CT_GlowEffect val = new CT_GlowEffect() { Rad = rad };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Glow, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// Reads blur radius, distance and direction, each nullable, attaches the shadow and pushes
		/// it for its child content.
		/// </summary>
		public static void LoadInnerShdw(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			long? blurRad;
			long? dist;
			int? dir;

			CT_InnerShadowEffect.Read(om, out blurRad, out dist, out dir);

			CT_InnerShadowEffect val = new CT_InnerShadowEffect() { BlurRad = blurRad, Dir = dir, Dist = dist };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.InnerShdw, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// Here Read builds the whole effect object itself instead of returning separate attribute
		/// values.
		/// </summary>
		public static void LoadOuterShdw(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_OuterShadowEffect val = CT_OuterShadowEffect.Read(om);

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.OuterShdw, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// The preset value is read into a non-nullable enum, while distance and direction stay
		/// null when absent.
		/// </summary>
		public static void LoadPrstShdw(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			ST_PresetShadowVal prst;
			long? dist;
			int? dir;

			CT_PresetShadowEffect.Read(om, out prst, out dist, out dir);

			CT_PresetShadowEffect val = new CT_PresetShadowEffect() { Dir = dir, Dist = dist, Prst = prst };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.PrstShdw, val);
			}

			// Handle content
			Push(om, val);
		}

		
		/// <summary>
		/// The reflection is built entirely by Read and attached without being pushed, so no child
		/// content is loaded into it.
		/// </summary>
		public static void LoadReflection(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_ReflectionEffect val = CT_ReflectionEffect.Read(om);

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.Reflection, val);
			}
		}

		
		/// <summary>
		/// Both offsets are nullable; the result replaces whatever RelOff the container's Group
		/// held.
		/// </summary>
		public static void LoadRelOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			if(container == null)
			    return;
			
			int? tx;
			int? ty;

			CT_RelativeOffsetEffect.Read(om, out tx, out ty);

			CT_RelativeOffsetEffect val = new CT_RelativeOffsetEffect() { Tx = tx, Ty = ty };

			container.Group.RelOff = val;
		}

		
		/// <summary>
		/// The radius is read into a plain long, so unlike blur and glow it is always set on the
		/// effect.
		/// </summary>
		public static void LoadSoftEdge(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_EffectContainer), typeof(CT_EffectList) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			long rad;

			CT_SoftEdgesEffect.Read(om, out rad);

			CT_SoftEdgesEffect val = new CT_SoftEdgesEffect() { Rad = rad };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.SoftEdge, val);
			}
		}

		
		/// <summary>
		/// Read builds the transform effect, which is stored in the container's Xfrm slot with
		/// nothing pushed.
		/// </summary>
		public static void LoadXfrm(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		
			CT_EffectContainer container = Get<CT_EffectContainer>(om, true);
			if(container == null)
			    return;
			
			CT_TransformEffect val = CT_TransformEffect.Read(om);

			container.Group.Xfrm = val;
		}
		
		/// <summary>
		/// noFill can appear under fill effects, fill overlays, text character, line,
		/// underline-fill and shape properties; the first matching owner found receives it.
		/// </summary>
		public static void LoadNoFill(XmlPartManagerBase partManager)
		{
			Type[] supportedParentTypes = new Type[] { typeof(CT_FillEffect), typeof(CT_FillOverlayEffect), typeof(CT_TextCharacterProperties_DML), typeof(CT_LineProperties_DML), typeof(CT_TextUnderlineFillGroupWrapper), typeof(CT_ShapeProperties_DML) };

			ObjectModelChartExPartManager om = partManager as ObjectModelChartExPartManager;
		

			CT_NoFillProperties val = new CT_NoFillProperties() { };

			ISupportSetProperty setPropInterface = SerializationUtils.GetISupportSetPropertyImpl(om, supportedParentTypes, false);
			if (setPropInterface != null)
			{
				setPropInterface.SetProperty(ElementPropertyIds.NoFill, val);
			}
		}
	}
}
