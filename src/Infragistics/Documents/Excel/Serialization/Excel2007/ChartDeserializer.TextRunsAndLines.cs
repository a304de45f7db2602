/*
 * Builds the chart's DrawingML text and line data model while a chart part is read, with one
 * loader per XML element. Each loader asks the part manager for an already-loaded parent object of
 * the type it expects, through Get or SerializationUtils.GetISupportSetPropertyImpl. If there is
 * none, the loader returns and the element is ignored. Otherwise it creates or reads the child
 * object and attaches it to that parent. Loaders for elements whose children are handled here also
 * push the new object, so the loaders for those nested elements find it as their parent; a
 * parent's loader must therefore run before its children's loaders.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using M = Infragistics.Documents.Excel.Serialization.XLSX.DML.DMLUtils;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		#region LoadEffectDag
		public static void LoadEffectDag(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			// The parent may be either text character properties or shape properties;
			// GetISupportSetPropertyImpl returns whichever supported object it finds as an
			// ISupportSetProperty, or null.
			Type[] supportedTypes = 
			{
				typeof(CT_TextCharacterProperties_DML),
				typeof(CT_ShapeProperties_DML)
			};
			ISupportSetProperty setPropertyTarget = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, supportedTypes, false);
			if (setPropertyTarget == null) return;

			// The effect container is read from the current element and stored under the EffectDag
			// id, so the same call works on both parent types.
			var effectType = CT_EffectContainer.Read(partManager);
			setPropertyTarget.SetProperty(ElementPropertyIds.EffectDag, effectType);
			Push(objectModelPartManager, effectType);
		}

		#endregion

		#region LoadHighlight
		public static void LoadHighlight(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The highlight color starts empty and is pushed so that the color loaders for its
			// child elements can fill it in.
			var type = new CT_Color_DML();
			dataModel.Highlight = type;
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadULnTx
		public static void LoadULnTx(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The follow-text underline object is created empty and stored through SetProperty
			// under the ULnTx id rather than through a typed property.
			var type = new CT_TextUnderlineLineFollowText();
			dataModel.SetProperty(ElementPropertyIds.ULnTx, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadULn
		public static void LoadULn(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The underline's line properties are read from the element, then pushed so
			// LoadPrstDash, LoadCustDash, LoadRound, LoadBevel, LoadMiter, LoadHeadEnd and
			// LoadTailEnd can attach to it as a CT_LineProperties_DML.
			var type = CT_LineProperties_DML.Read(objectModelPartManager);
			dataModel.SetProperty(ElementPropertyIds.ULn, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadUFillTx
		public static void LoadUFillTx(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = new CT_TextUnderlineFillFollowText();
			// Unlike its neighbours, this loader stores the object in the Group_TextFill group and
			// pushes it straight onto ContextStack instead of calling Push.
			dataModel.Group_TextFill.UFillTx = type;
			objectModelPartManager.ContextStack.Push(type);
		}
		#endregion
		
		#region LoadUFill
		public static void LoadUFill(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The wrapper is pushed so that whatever fill element sits under the underline fill
			// has an object to attach to.
			var type = new CT_TextUnderlineFillGroupWrapper();
			dataModel.SetProperty(ElementPropertyIds.UFill, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadLatin
		public static void LoadLatin(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The font is read under the element's full namespace-qualified name; it is not
			// pushed, so it never becomes a parent for later elements. LoadEa, LoadCs and LoadSym
			// follow the same pattern with their own names and slots.
			var type = M.Read_CT_TextFont(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/latin");
			dataModel.Latin = type;
		}
		#endregion
		
		#region LoadEa
		public static void LoadEa(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = M.Read_CT_TextFont(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/ea");
			dataModel.Ea = type;
		}
		#endregion
		
		#region LoadCs
		public static void LoadCs(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = M.Read_CT_TextFont(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/cs");
			dataModel.Cs = type;
		}
		#endregion
		
		#region LoadSym
		public static void LoadSym(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = M.Read_CT_TextFont(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/sym");
			dataModel.Sym = type;
		}
		#endregion
		
		#region LoadHlinkClick
		public static void LoadHlinkClick(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The hyperlink is pushed so that LoadSnd can attach a sound to it.
			var type = M.Read_CT_Hyperlink(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/hlinkClick");
			dataModel.HlinkClick = type;
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadHlinkMouseOver
		public static void LoadHlinkMouseOver(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextCharacterProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = M.Read_CT_Hyperlink(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver");
			// Same as LoadHlinkClick, but the result goes into the HlinkMouseOver slot.
			dataModel.HlinkMouseOver = type;
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadPrstDash
		public static void LoadPrstDash(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			// Get supplies whichever CT_LineProperties_DML it finds, so this and the following
			// line loaders serve underline line properties pushed by LoadULn as well as any other
			// line properties that were pushed.
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The preset dash is complete after reading, so it is stored without being pushed.
			var type = M.Read_CT_PresetLineDashProperties(objectModelPartManager);
			dataModel.SetProperty(ElementPropertyIds.PrstDash, type);
		}
		#endregion
		
		#region LoadCustDash
		public static void LoadCustDash(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The dash stop list starts empty and is pushed; LoadDs then appends one stop per
			// child element.
			var type = new CT_DashStopList();
			dataModel.SetProperty(ElementPropertyIds.CustDash, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadRound
		public static void LoadRound(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The round join carries no data of its own and is pushed after being stored.
			var type = new CT_LineJoinRound();
			dataModel.SetProperty(ElementPropertyIds.Round, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadBevel
		public static void LoadBevel(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The bevel join is a marker object like the round join, but it is stored without
			// being pushed.
			var type = new CT_LineJoinBevel();
			dataModel.SetProperty(ElementPropertyIds.Bevel, type);
		}
		#endregion
		
		#region LoadMiter
		public static void LoadMiter(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The miter join is read from the element and stored under the Miter id; it is not
			// pushed.
			var type = M.Read_CT_LineJoinMiterProperties(objectModelPartManager);
			dataModel.SetProperty(ElementPropertyIds.Miter, type);
		}
		#endregion
		
		#region LoadHeadEnd
		public static void LoadHeadEnd(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The head and tail ends use the same reader and differ only in the slot they fill:
			// HeadEnd here, TailEnd in LoadTailEnd.
			var type = M.Read_CT_LineEndProperties(objectModelPartManager);
			dataModel.HeadEnd = type;
		}
		#endregion
		
		#region LoadTailEnd
		public static void LoadTailEnd(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_LineProperties_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			var type = M.Read_CT_LineEndProperties(objectModelPartManager);
			dataModel.TailEnd = type;
		}
		#endregion
		
		#region LoadDs
		public static void LoadDs(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_DashStopList>(objectModelPartManager, false);

			if (dataModel == null) return;

			// Each stop is appended to Ds, so stops keep their document order and repeated stops
			// are all kept. Two ds elements under one custDash give a list of two.
			var type = M.Read_CT_DashStop(objectModelPartManager);
			dataModel.Ds.Add(type);
		}
		#endregion
		
		#region LoadSnd
		public static void LoadSnd(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			// The parent is the hyperlink pushed by LoadHlinkClick or LoadHlinkMouseOver.
			var dataModel = Get<CT_Hyperlink>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The sound reference is read from the element, stored in Snd and pushed.
			var type = M.Read_CT_EmbeddedWAVAudioFile(objectModelPartManager);
			dataModel.Snd = type;
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadPPr
		public static void LoadPPr(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			// Paragraph properties are accepted under a paragraph or a text field. The field case
			// works because LoadFld pushes its CT_TextField.
			Type[] supportedTypes = 
			{
				typeof(CT_TextParagraph_DML),
				typeof(CT_TextField)
			};
			ISupportSetProperty setPropertyTarget = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, supportedTypes, false);
			if (setPropertyTarget == null) return;

			// The properties are read from the element first, then stored under the PPr id and
			// pushed for their own child elements.
			var pPrType = CT_TextParagraphProperties_DML.Read(partManager);
			setPropertyTarget.SetProperty(ElementPropertyIds.PPr, pPrType);
			Push(objectModelPartManager, pPrType);
		}

		#endregion

		#region LoadR
		public static void LoadR(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextParagraph_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The run starts empty and is pushed so that LoadRPr and LoadT can fill in its
			// properties and text.
			var type = new CT_RegularTextRun_DML();
			dataModel.SetProperty(ElementPropertyIds.R, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadBr
		public static void LoadBr(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextParagraph_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// The line break is pushed so that LoadRPr, which lists CT_TextLineBreak among its
			// parents, can give it character properties.
			var type = new CT_TextLineBreak();
			dataModel.SetProperty(ElementPropertyIds.Br, type);
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadFld
		public static void LoadFld(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextParagraph_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			string id, type;
			// The id and type attributes are read before the field object is built, because the
			// field is created with them in its initializer.
			CT_TextField.Read(objectModelPartManager, out id, out type);
			CT_TextField fld = new CT_TextField { Id = id, Type = type };
			dataModel.SetProperty(ElementPropertyIds.Fld, fld);
			// Pushing the field lets LoadPPr, LoadRPr and LoadT attach to it, since each of them
			// lists CT_TextField as a supported parent.
			Push(objectModelPartManager, fld);
		}
		#endregion
		
		#region LoadEndParaRPr
		public static void LoadEndParaRPr(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;
			
			var dataModel = Get<CT_TextParagraph_DML>(objectModelPartManager, false);

			if (dataModel == null) return;

			// End-of-paragraph properties use the same reader as rPr, but with the endParaRPr
			// name. They are pushed so that the character-level loaders in this file, such as
			// LoadLatin or LoadHighlight, attach to them.
			var type = CT_TextCharacterProperties_DML.Read(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");
			dataModel.EndParaRPr = type;
			Push(objectModelPartManager, type);
		}
		#endregion
		
		#region LoadRPr
		public static void LoadRPr(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;

			// Run properties are accepted under a run, a line break or a field. With any other
			// current object the element is skipped.
			Type[] supportedTypes = { typeof(CT_RegularTextRun_DML), 
					typeof(CT_TextLineBreak), 
					typeof(CT_TextField) };
			ISupportSetProperty setPropertyTarget = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, supportedTypes, false);
			if (setPropertyTarget == null) return;

			// The character properties are pushed so that LoadHighlight, LoadULn, LoadLatin,
			// LoadHlinkClick and similar loaders find them as a CT_TextCharacterProperties_DML.
			var type = CT_TextCharacterProperties_DML.Read(objectModelPartManager, "http://purl.oclc.org/ooxml/drawingml/main/rPr");
			setPropertyTarget.SetProperty(ElementPropertyIds.RPr, type);
			Push(objectModelPartManager, type);
		}
		#endregion

		#region LoadT
		public static void LoadT(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager;

			// Only runs and fields are listed as parents for text; a line break is not in this
			// list.
			Type[] supportedTypes = { typeof(CT_RegularTextRun_DML), 
					typeof(CT_TextField) };
			ISupportSetProperty setPropertyTarget = SerializationUtils.GetISupportSetPropertyImpl(objectModelPartManager, supportedTypes, false);
			if (setPropertyTarget == null) return;

			// The element's text content is taken as it is and stored under the T id; nothing is
			// pushed.
			var value = objectModelPartManager.XmlReadManager.CurrentElementValue;
			setPropertyTarget.SetProperty(ElementPropertyIds.T, value);
		}
		#endregion

		#region Layout - CT_ManualLayout
		#region LoadManualLayout
		public static void LoadManualLayout(XmlPartManagerBase partManager)
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			// The manual layout hangs off a CT_Layout and is pushed so that LoadLayoutTarget can
			// find it.
			var layout = Get<CT_Layout>( objectModelPartManager, false );

			if( layout == null ) return;

			var type = new CT_ManualLayout();
			layout.ManualLayout = type;
			Push( objectModelPartManager, type );
		}
		#endregion

		#region LoadLayoutTarget
		public static void LoadLayoutTarget( XmlPartManagerBase partManager )
		{
			var objectModelPartManager = partManager as ObjectModelChartPartManager;
			
			var metadata = Get<CT_ManualLayout>( objectModelPartManager, false );

			if( metadata == null ) return;

			ST_LayoutTarget value;
			// The target is read as an ST_LayoutTarget value through the out parameter, then
			// wrapped in a CT_LayoutTarget before it is stored.
			CT_LayoutTarget.Read( objectModelPartManager, out value );

			var axis = new CT_LayoutTarget { Val = value };
			// The target is a leaf value, so it is stored on the manual layout without being
			// pushed.
			metadata.LayoutTarget = axis;
		}
		#endregion
		#endregion
	}
}
