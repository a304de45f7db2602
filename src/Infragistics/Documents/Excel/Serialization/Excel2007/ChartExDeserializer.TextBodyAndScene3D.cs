/*
 * Handlers that turn chart-ex XML elements for text bodies, 3D scenes, 3D shapes and related lists
 * into DML model objects. Each handler casts the base part manager to
 * ObjectModelChartExPartManager and finds the object that should own the new element. Where there
 * is one possible owner it uses Get<T>; where the element can sit under several owners it uses
 * GetISupportSetPropertyImpl with a list of candidate types and assigns through SetProperty. It
 * then attaches the new or read object, and pushes it when later child handlers must find it. The
 * handlers therefore depend on nesting order: for example, LoadRich pushes the text body that
 * LoadBodyPr, LoadLstStyle and LoadP look up.
 */
using System;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{

		/// <summary>
		/// Creates an empty text-data holder on the enclosing CT_Text and pushes it, so that LoadV
		/// can later find it and store the element value.
		/// </summary>
		public static void LoadTxData(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			// A null result means no CT_Text is available as owner, so the element is ignored and
			// nothing is pushed.
			CT_Text model = xmlPartManager.Get<CT_Text>(true);
			if (model == null)
				return;

			CT_TextData txData = new CT_TextData();
			model.TxData = txData;

			xmlPartManager.Push(txData);
		}

		/// <summary>
		/// Creates the rich text body on the enclosing CT_Text and pushes it; LoadBodyPr,
		/// LoadLstStyle and LoadP all fetch this CT_TextBody_DML as their owner.
		/// </summary>
		public static void LoadRich(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Text model = xmlPartManager.Get<CT_Text>(true);
			if (model == null)
				return;

			CT_TextBody_DML rich = new CT_TextBody_DML();
			model.Rich = rich;

			xmlPartManager.Push(rich);
		}

		/// <summary>
		/// Leaf handler: the element's text content becomes V on the CT_TextData pushed by
		/// LoadTxData, and nothing is pushed.
		/// </summary>
		public static void LoadV(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextData model = xmlPartManager.Get<CT_TextData>(true);
			if (model == null)
				return;

			string v = partManager.XmlReadManager.CurrentElementValue;
			model.V = v;
		}

		/// <summary>
		/// Body properties are built from the element's attributes by SerializationUtils, then
		/// pushed so that the autofit, warp, flat-text, scene3d, sp3d and extLst handlers can find
		/// them.
		/// </summary>
		public static void LoadBodyPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBody_DML model = xmlPartManager.Get<CT_TextBody_DML>(true);
			if (model == null)
				return;

			CT_TextBodyProperties_DML bodyPr = SerializationUtils.Read_CT_TextBodyProperties_DML(xmlPartManager);
			model.BodyPr = bodyPr;

			xmlPartManager.Push(bodyPr);
		}

		public static void LoadLstStyle(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBody_DML model = xmlPartManager.Get<CT_TextBody_DML>(true);
			if (model == null)
				return;

			CT_TextListStyle_DML lstStyle = new CT_TextListStyle_DML();
			model.LstStyle = lstStyle;

			xmlPartManager.Push(lstStyle);
		}

		/// <summary>
		/// Each p element appends a new paragraph, so paragraphs keep document order and repeated
		/// elements are never merged.
		/// </summary>
		public static void LoadP(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBody_DML model = xmlPartManager.Get<CT_TextBody_DML>(true);
			if (model == null)
				return;

			CT_TextParagraph_DML p = new CT_TextParagraph_DML();
			model.P.Add(p);

			xmlPartManager.Push(p);
		}

		/// <summary>
		/// The preset warp shape is read from attributes into prst1, then pushed so that a nested
		/// avLst (LoadAvLst lists CT_PresetTextShape as an owner) attaches to it.
		/// </summary>
		public static void LoadPrstTxWarp(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBodyProperties_DML bodyPr = xmlPartManager.Get<CT_TextBodyProperties_DML>(true);
			if (bodyPr == null)
				return;

			ST_TextShapeType prst1;
			CT_PresetTextShape.Read(xmlPartManager, out prst1);
			CT_PresetTextShape prstTxWarp = new CT_PresetTextShape()
			{
				Prst = prst1
			};
			bodyPr.PrstTxWarp = prstTxWarp;

			xmlPartManager.Push(prstTxWarp);
		}

		/// <summary>
		/// The three autofit handlers each set their own member of bodyPr.Group1; none of them
		/// clears the others here.
		/// </summary>
		public static void LoadNoAutofit(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBodyProperties_DML bodyPr = xmlPartManager.Get<CT_TextBodyProperties_DML>(true);
			if (bodyPr == null)
				return;

			CT_TextNoAutofit noAutofit = new CT_TextNoAutofit();
			bodyPr.Group1.NoAutofit = noAutofit;
		}

		public static void LoadNormAutofit(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBodyProperties_DML bodyPr = xmlPartManager.Get<CT_TextBodyProperties_DML>(true);
			if (bodyPr == null)
				return;

			// Both values are nullable, so attributes missing from the element stay null instead
			// of taking a numeric default.
			int? fontScale1;
			int? lnSpcReduction1;
			CT_TextNormalAutofit.Read(xmlPartManager, out fontScale1, out lnSpcReduction1);
			CT_TextNormalAutofit normAutofit = new CT_TextNormalAutofit()
			{
				FontScale = fontScale1,
				LnSpcReduction = lnSpcReduction1
			};
			bodyPr.Group1.NormAutofit = normAutofit;
		}

		public static void LoadSpAutoFit(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBodyProperties_DML bodyPr = xmlPartManager.Get<CT_TextBodyProperties_DML>(true);
			if (bodyPr == null)
				return;

			CT_TextShapeAutofit spAutoFit = new CT_TextShapeAutofit();
			bodyPr.Group1.SpAutoFit = spAutoFit;
		}

		/// <summary>
		/// The scene can belong to body properties or to shape properties;
		/// GetISupportSetPropertyImpl returns whichever candidate it resolves, and SetProperty
		/// stores the scene under the Scene3d id.
		/// </summary>
		public static void LoadScene3d(XmlPartManagerBase partManager)
		{
			Type[] types = new Type[]
			{
				typeof(CT_TextBodyProperties_DML),
				typeof(CT_ShapeProperties_DML)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Scene3D scene3d = new CT_Scene3D();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Scene3d, scene3d);

			// The scene is pushed even when no owner was found, so camera, lightRig and backdrop
			// children are still read into it, even though it is then attached nowhere.
			xmlPartManager.Push(scene3d);
		}

		public static void LoadSp3d(XmlPartManagerBase partManager)
		{
			Type[] types = new Type[]
			{
				typeof(CT_TextBodyProperties_DML),
				typeof(CT_ShapeProperties_DML)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			// Unlike Scene3d, the shape is built from the element's attributes by CT_Shape3D.Read
			// before the owner is looked up.
			CT_Shape3D sp3d = CT_Shape3D.Read(xmlPartManager);

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Sp3d, sp3d);

			// Pushed so that LoadBevelT, LoadBevelB, LoadExtrusionClr and LoadContourClr find it
			// through Get<CT_Shape3D>.
			xmlPartManager.Push(sp3d);
		}

		/// <summary>
		/// Flat text goes into Group2 of the body properties, separate from the autofit choice in
		/// Group1; a missing z attribute leaves Z null.
		/// </summary>
		public static void LoadFlatTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_TextBodyProperties_DML bodyPr = xmlPartManager.Get<CT_TextBodyProperties_DML>(true);
			if (bodyPr == null)
				return;

			long? z1;
			CT_FlatText.Read(xmlPartManager, out z1);
			CT_FlatText flatTx = new CT_FlatText()
			{
				Z = z1
			};
			bodyPr.Group2.FlatTx = flatTx;
		}

		public static void LoadExtLst_DML(XmlPartManagerBase partManager)
		{
			// An extension list may appear under any of these twelve model types; the owner is
			// taken from the first match that GetISupportSetPropertyImpl resolves, and the list is
			// stored under the ExtLst id.
			Type[] types = new Type[]
			{
				typeof(CT_TextBodyProperties_DML),
				typeof(CT_Scene3D),
				typeof(CT_Backdrop),
				typeof(CT_Shape3D),
				typeof(CT_TextListStyle_DML),
				typeof(CT_TextParagraphProperties_DML),
				typeof(CT_Blip_DML),
				typeof(CT_TextCharacterProperties_DML),
				typeof(CT_LineProperties_DML),
				typeof(CT_Hyperlink),
				typeof(CT_ShapeProperties_DML),
				typeof(CT_ColorMapping)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_OfficeArtExtensionList extLst = new CT_OfficeArtExtensionList();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.ExtLst, extLst);

			// Pushed whether or not an owner was found, so the extension entries inside are still
			// consumed into this list.
			xmlPartManager.Push(extLst);
		}

		/// <summary>
		/// The adjust-value list can belong to a preset text warp, a custom geometry or a preset
		/// geometry; it is pushed so that each gd child is appended by LoadGd.
		/// </summary>
		public static void LoadAvLst(XmlPartManagerBase partManager)
		{
			Type[] types = new Type[]
			{
				typeof(CT_PresetTextShape),
				typeof(CT_CustomGeometry2D),
				typeof(CT_PresetGeometry2D)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_GeomGuideList avLst = new CT_GeomGuideList();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AvLst, avLst);

			xmlPartManager.Push(avLst);
		}

		/// <summary>
		/// Each gd element appends a new guide to the list pushed by LoadAvLst, keeping document
		/// order; the guide is pushed for its own child handlers.
		/// </summary>
		public static void LoadGd(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_GeomGuideList avLst = xmlPartManager.Get<CT_GeomGuideList>(true);
			if (avLst == null)
				return;

			CT_GeomGuide gd = new CT_GeomGuide();
			avLst.Gd.Add(gd);

			xmlPartManager.Push(gd);
		}

		/// <summary>
		/// The camera is read from attributes, attached to the enclosing scene, and pushed so that
		/// a nested rot element can find it as an owner in LoadRot.
		/// </summary>
		public static void LoadCamera(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Scene3D scene3d = xmlPartManager.Get<CT_Scene3D>(true);
			if (scene3d == null)
				return;

			CT_Camera camera = CT_Camera.Read(xmlPartManager);

			scene3d.Camera = camera;

			xmlPartManager.Push(camera);
		}

		public static void LoadLightRig(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Scene3D scene3d = xmlPartManager.Get<CT_Scene3D>(true);
			if (scene3d == null)
				return;

			// Rig and direction are read together by CT_LightRig.Read and copied into the new
			// object, which is then pushed as a possible owner for rot.
			ST_LightRigType rig;
			ST_LightRigDirection dir;
			CT_LightRig.Read(xmlPartManager, out rig, out dir);
			CT_LightRig lightRig = new CT_LightRig()
			{
				Rig = rig,
				Dir = dir
			};
			scene3d.LightRig = lightRig;

			xmlPartManager.Push(lightRig);
		}

		/// <summary>
		/// An empty backdrop is attached to the scene and pushed, because its anchor, norm and up
		/// children locate it through Get&lt;CT_Backdrop&gt;.
		/// </summary>
		public static void LoadBackdrop(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Scene3D scene3d = xmlPartManager.Get<CT_Scene3D>(true);
			if (scene3d == null)
				return;

			CT_Backdrop backdrop = new CT_Backdrop();
			scene3d.Backdrop = backdrop;

			xmlPartManager.Push(backdrop);
		}

		/// <summary>
		/// Rotation can belong to either a camera or a light rig, the objects pushed by LoadCamera
		/// and LoadLightRig.
		/// </summary>
		public static void LoadRot(XmlPartManagerBase partManager)
		{
			Type[] types = new Type[]
			{
				typeof(CT_Camera),
				typeof(CT_LightRig)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			// Latitude, longitude and revolution are plain ints, so unlike the autofit values they
			// carry no absent state once read.
			int lat1, lon1, rev1;
			CT_SphereCoords.Read(xmlPartManager, out lat1, out lon1, out rev1);
			CT_SphereCoords rot = new CT_SphereCoords()
			{
				Lat = lat1,
				Lon = lon1,
				Rev = rev1
			};

			// If neither owner type resolves, the read rotation is discarded; nothing is pushed
			// because rot has no child handlers in this set.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Rot, rot);
		}

		/// <summary>
		/// The anchor point is read as three long coordinates and stored on the backdrop; it is a
		/// leaf and is not pushed.
		/// </summary>
		public static void LoadAnchor(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Backdrop backdrop = xmlPartManager.Get<CT_Backdrop>(true);
			if (backdrop == null)
				return;

			long x1, y1, z1;
			CT_Point3D.Read(xmlPartManager, out x1, out y1, out z1);
			CT_Point3D anchor = new CT_Point3D()
			{
				X = x1,
				Y = y1,
				Z = z1
			};

			backdrop.Anchor = anchor;
		}

		/// <summary>
		/// Norm and Up are read by the same CT_Vector3D.Read and differ only in which backdrop
		/// member receives the result.
		/// </summary>
		public static void LoadNorm(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Backdrop backdrop = xmlPartManager.Get<CT_Backdrop>(true);
			if (backdrop == null)
				return;

			CT_Vector3D norm = CT_Vector3D.Read(xmlPartManager);
			backdrop.Norm = norm;
		}

		public static void LoadUp(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Backdrop backdrop = xmlPartManager.Get<CT_Backdrop>(true);
			if (backdrop == null)
				return;

			CT_Vector3D up = CT_Vector3D.Read(xmlPartManager);
			backdrop.Up = up;
		}

		/// <summary>
		/// Top and bottom bevels share CT_Bevel.Read; each handler writes only its own member of
		/// the shape, so a repeated element overwrites the earlier value.
		/// </summary>
		public static void LoadBevelT(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Shape3D shape3d = xmlPartManager.Get<CT_Shape3D>(true);
			if (shape3d == null)
				return;

			CT_Bevel bevelT = CT_Bevel.Read(xmlPartManager);
			shape3d.BevelT = bevelT;
		}

		public static void LoadBevelB(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Shape3D shape3d = xmlPartManager.Get<CT_Shape3D>(true);
			if (shape3d == null)
				return;

			CT_Bevel bevelB = CT_Bevel.Read(xmlPartManager);
			shape3d.BevelB = bevelB;
		}

		/// <summary>
		/// An empty color holder is attached and pushed; a nested color element such as scrgbClr
		/// then fills it, because LoadScrgbClr lists CT_Color_DML as an owner.
		/// </summary>
		public static void LoadExtrusionClr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Shape3D shape3d = xmlPartManager.Get<CT_Shape3D>(true);
			if (shape3d == null)
				return;

			CT_Color_DML extrusionClr = new CT_Color_DML();
			shape3d.ExtrusionClr = extrusionClr;

			xmlPartManager.Push(extrusionClr);
		}

		/// <summary>
		/// Same pattern as the extrusion color, stored as the contour color of the 3D shape.
		/// </summary>
		public static void LoadContourClr(XmlPartManagerBase partManager)
		{
			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_Shape3D shape3d = xmlPartManager.Get<CT_Shape3D>(true);
			if (shape3d == null)
				return;

			CT_Color_DML contourClr = new CT_Color_DML();
			shape3d.ContourClr = contourClr;

			xmlPartManager.Push(contourClr);
		}
		/// <summary>
		/// An scRGB color can appear under any of these ten color-bearing types; the color is read
		/// from attributes first and then stored on the resolved owner under the ScrgbClr id.
		/// </summary>
		public static void LoadScrgbClr(XmlPartManagerBase partManager)
		{
			Type[] types = new Type[]
			{
				typeof(CT_Color_DML), 
				typeof(CT_AlphaInverseEffect), 
				typeof(CT_SolidColorFillProperties), 
				typeof(CT_GradientStop), 
				typeof(CT_GlowEffect), 
				typeof(CT_InnerShadowEffect),
				typeof(CT_OuterShadowEffect), 
				typeof(CT_PresetShadowEffect), 			
				typeof(CT_ColorReplaceEffect), 
				typeof(CT_DuotoneEffect)
			};

			ObjectModelChartExPartManager xmlPartManager = partManager as ObjectModelChartExPartManager;

			CT_ScRgbColor scrgb = CT_ScRgbColor.Read(xmlPartManager);

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(xmlPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.ScrgbClr, scrgb);

			// Pushed even without an owner, so that color transform children of the element still
			// have a current target.
			xmlPartManager.Push(scrgb);
		}
	}
}
