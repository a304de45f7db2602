/*
 * Static handlers that turn child elements of a chart-ex part into the object model as each
 * element is read through the part manager. The color-transform handlers read a percentage, or
 * create an empty gamma or inverse-gamma object. Each hands that value to whichever enclosing
 * color object SerializationUtils finds among six accepted color types, tagged with an
 * ElementPropertyIds key. LoadExt_DML appends an extension carrying its URI to an enclosing
 * extension list. The paragraph-property handlers store what they read in one slot of an enclosing
 * text list style, then Push it. All of them rely on the parent element having been loaded first,
 * because they locate their target through state held by the part manager rather than through
 * parameters.
 */
#region Using directives

using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using System;
#endregion//Using directives

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		/// <summary>
		/// Reads the current element as a CT_Percentage and passes it to the enclosing color under
		/// the SatMod key. The same read-then-attach sequence is used by every percentage handler
		/// below; only the ElementPropertyIds key changes.
		/// </summary>
		public static void LoadSatMod(XmlPartManagerBase partManager)
		{
			// Only these six color element types may receive the value. A color transform nested
			// under anything else finds no target and is dropped.
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			// The as cast gives null when the manager is any other XmlPartManagerBase subtype. The
			// calls below then receive that null.
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// The value is read before the target is looked up, so the element's content is
			// consumed even when no matching color exists and the value is discarded.
			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			// Asks SerializationUtils for an object of one of the accepted types that implements
			// the set-property interface. A null result means there is no suitable parent.
			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			// With no target, the method returns without error and the value read above is lost.
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.SatMod, value);
			}
		}

		/// <summary>
		/// Same sequence as LoadSatMod, attaching the percentage under the Lum key.
		/// </summary>
		public static void LoadLum(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.Lum, value);
			}
		}

		/// <summary>
		/// Same sequence as LoadSatMod, using the LumOff key. Offsets and modulations are separate
		/// keys, so a color can carry both without one replacing the other.
		/// </summary>
		public static void LoadLumOff(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.LumOff, value);
			}
		}

		/// <summary>
		/// Same sequence as LoadSatMod, using the LumMod key.
		/// </summary>
		public static void LoadLumMod(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.LumMod, value);
			}
		}

		/// <summary>
		/// Same sequence, using the Red key. The red, green and blue handlers that follow differ
		/// from this one only in the key they pass.
		/// </summary>
		public static void LoadRed(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.Red, value);
			}
		}

		/// <summary>
		/// Same sequence, using the RedOff key.
		/// </summary>
		public static void LoadRedOff(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.RedOff, value);
			}
		}

		/// <summary>
		/// Same sequence, using the RedMod key.
		/// </summary>
		public static void LoadRedMod(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.RedMod, value);
			}
		}

		/// <summary>
		/// Same sequence, using the Green key.
		/// </summary>
		public static void LoadGreen(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.Green, value);
			}
		}

		public static void LoadGreenOff(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.GreenOff, value);
			}
		}

		/// <summary>
		/// Same sequence, using the GreenMod key.
		/// </summary>
		public static void LoadGreenMod(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.GreenMod, value);
			}
		}

		/// <summary>
		/// Same sequence, using the Blue key.
		/// </summary>
		public static void LoadBlue(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.Blue, value);
			}
		}

		public static void LoadBlueOff(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.BlueOff, value);
			}
		}

		/// <summary>
		/// Same sequence, using the BlueMod key, which is the last percentage handler.
		/// </summary>
		public static void LoadBlueMod(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_Percentage value = DMLUtils.Read_CT_Percentage(objectModelPartManager);

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.BlueMod, value);
			}
		}
		

		
		/// <summary>
		/// Unlike the percentage handlers, this one reads nothing from the element. It attaches a
		/// newly constructed CT_GammaTransform under the Gamma key, and the transform's presence is
		/// the only information recorded.
		/// </summary>
		public static void LoadGamma(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			// A fresh instance is created on every call, so two gamma elements under one color
			// produce two separate SetProperty calls rather than sharing an object.
			CT_GammaTransform value = new CT_GammaTransform();

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.Gamma, value);
			}
		}

		/// <summary>
		/// Mirror of LoadGamma: attaches a new, empty CT_InverseGammaTransform under the InvGamma
		/// key, with the same six accepted color types.
		/// </summary>
		public static void LoadInvGamma(XmlPartManagerBase partManager)
		{
			Type[] acceptedTypes = new System.Type[]{ typeof(CT_ScRgbColor), typeof(CT_SRgbColor_DML), typeof(CT_HslColor), typeof(CT_SystemColor), typeof(CT_SchemeColor_DML), typeof(CT_PresetColor)};

			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			CT_InverseGammaTransform value = new CT_InverseGammaTransform();

			var supportSetProperty = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, acceptedTypes, false);
			if(supportSetProperty != null)
			{
				supportSetProperty.SetProperty(ElementPropertyIds.InvGamma, value);
			}
		}

		/// <summary>
		/// Adds one entry to an enclosing extension list. Only the URI is kept; the new
		/// CT_OfficeArtExtension is built from the uri out value alone.
		/// </summary>
		public static void LoadExt_DML(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			// Looks up a CT_OfficeArtExtensionList through Get. When none is returned, the method
			// exits before reading the element, so its URI is not consumed here.
			var extensionList = Get<CT_OfficeArtExtensionList>(objectModelPartManager, true);
			if (extensionList == null)
				return;
			string uri;
			// Read reports the extension's uri through an out parameter. The result is then copied
			// into a new object instead of being taken from Read directly.
			CT_OfficeArtExtension.Read(objectModelPartManager, out uri);
			var toAdd = new CT_OfficeArtExtension
			{
				Uri = uri
			};
			// Appends rather than replaces. Several ext elements under one list accumulate in
			// document order in Group.Ext.
			extensionList.Group.Ext.Add(toAdd);
		}

		/// <summary>
		/// Reads paragraph properties for the default level and stores them in DefPPr of the
		/// enclosing text list style. The five level handlers below follow the same steps and fill
		/// Lvl1pPr through Lvl5pPr.
		/// </summary>
		public static void LoadDefPPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			// The properties are read before the list style is looked up, so the element is
			// consumed even when there is nowhere to store it.
			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager);
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			// With no list style there is nothing to attach to, and the properties object is
			// neither stored nor pushed.
			if (textListStyle == null)
				return;
			textListStyle.DefPPr = testTextParagraph_DML;
			// Push comes after the assignment, so the object handed to Push is the same instance
			// now referenced by DefPPr. Later handlers that find it through the manager therefore
			// modify what the list style holds.
			Push(objectModelPartManager, testTextParagraph_DML);
		}

		/// <summary>
		/// Level 1 variant of LoadDefPPr, writing into Lvl1pPr; the read, lookup, early return and
		/// Push happen in the same order.
		/// </summary>
		public static void LoadLvl1pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager);
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			if (textListStyle == null)
				return;
			textListStyle.Lvl1pPr = testTextParagraph_DML;

			Push(objectModelPartManager, testTextParagraph_DML);
		}
		/// <summary>
		/// Level 2 variant, writing into Lvl2pPr. A second lvl2pPr element under the same list
		/// style overwrites the earlier one.
		/// </summary>
		public static void LoadLvl2pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager);
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			if (textListStyle == null)
				return;
			textListStyle.Lvl2pPr = testTextParagraph_DML;

			Push(objectModelPartManager, testTextParagraph_DML);
		}
		/// <summary>
		/// Level 3 variant, writing into Lvl3pPr.
		/// </summary>
		public static void LoadLvl3pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager );
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			if (textListStyle == null)
				return;
			textListStyle.Lvl3pPr = testTextParagraph_DML;

			Push(objectModelPartManager, testTextParagraph_DML);
		}
		/// <summary>
		/// Level 4 variant, writing into Lvl4pPr.
		/// </summary>
		public static void LoadLvl4pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager);
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			if (textListStyle == null)
				return;
			textListStyle.Lvl4pPr = testTextParagraph_DML;

			Push(objectModelPartManager, testTextParagraph_DML);
		}
		/// <summary>
		/// Level 5 variant, writing into Lvl5pPr. No handler here covers levels above 5.
		/// </summary>
		public static void LoadLvl5pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;

			var testTextParagraph_DML = CT_TextParagraphProperties_DML.Read(objectModelPartManager);
			var textListStyle = Get<CT_TextListStyle_DML>(objectModelPartManager, true);
			if (textListStyle == null)
				return;
			textListStyle.Lvl5pPr = testTextParagraph_DML;

			Push(objectModelPartManager, testTextParagraph_DML);
		}

	}
}
