/*
 * Handlers for chart XML elements that cover text bodies, string and numeric data caches and
 * references, text body properties, and 3D scene, camera, light and backdrop settings. Each
 * handler looks for the nearest parent of the types it accepts, builds the matching object from
 * the current element, and attaches it through a typed property or through SetProperty with an
 * element id. Handlers for elements that hold child elements Push the new object so that the
 * handlers of those children can find it as their parent. Leaf handlers such as LoadGd, LoadRot,
 * LoadAnchor and LoadNorm do not Push. When no suitable parent is found, the handler attaches
 * nothing, so a parent's handler must run before its children's handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Used to deserialize a class from OpenXml format
	///  - Use this class inside Deserializer delegates in DeserializationMap array
	///  - Use Push() method to store the parent object so it can be retrieved in in the current class
	///  - Use ISupportSetProperty interface settings of OpenXml textual values to their classes object
	///     representations
	/// </summary>
	partial class ChartDeserializer
	{
		/// <summary>
		/// Creates an empty text body for a rich element under either a text or a series text
		/// parent and pushes it, so LoadBodyPr, LoadLstStyle and LoadP can find it as their parent.
		/// </summary>
		public static void LoadRich( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[]{ typeof( CT_Tx ), typeof( CT_SerTx ) };
			// The array lists every parent type this element may belong to; only one of them needs
			// to be present for the element to be kept.
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			var newObj = new CT_TextBody_DML();
			parent.SetProperty( ElementPropertyIds.Rich, newObj );
			Push( opm, newObj );
		}
		/// <summary>
		/// Copies the element's text, the formula of a string, numeric or multi-level string
		/// reference, onto that reference unchanged through SetProperty.
		/// </summary>
		public static void LoadF( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[]{ typeof( CT_StrRef ), typeof( CT_NumRef ), typeof( CT_MultiLvlStrRef ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			var val = opm.XmlReadManager.CurrentElementValue;
			parent.SetProperty( ElementPropertyIds.F, val );
		}
		/// <summary>
		/// Gives a string reference its cache and pushes it, so the point count and point handlers
		/// below can attach to it.
		/// </summary>
		public static void LoadStrCache( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_StrRef>( opm, false );
			if ( parent == null )
				return;
			// Pt starts as an empty list rather than null, so a cache that has no points is still
			// a valid, empty collection.
			var newObj = new CT_StrData { Pt = new List<CT_StrVal>() };
			parent.StrCache = newObj;
			Push( opm, newObj );
		}
		/// <summary>
		/// Records the declared number of points on a string, numeric or multi-level string cache.
		/// </summary>
		public static void LoadPtCount( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[]{ typeof( CT_StrData ), typeof( CT_NumData ), typeof( CT_MultiLvlStrData ) };
			// The count is read before the parent lookup, so the element is read even when no
			// parent accepts it and the value is discarded.
			var val = CT_UnsignedInt.Read( opm, false );
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			parent.SetProperty( ElementPropertyIds.PtCount, val );
		}
		/// <summary>
		/// A point element can belong to either a numeric or a string cache, so the numeric form is
		/// tried first and the string form is used only when no numeric data parent is found. If
		/// neither parent is present, the point is ignored.
		/// </summary>
		public static void LoadPt_Chart( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			// Returning early here keeps a point from being added to both caches.
			if ( TryLoad_CT_NumVal( opm ) )
				return;
				
			TryLoad_CT_StrVal( opm );
		}
		/// <summary>
		/// Builds a string point that carries its index and attaches it to a string cache or level
		/// through SetProperty. It returns false without reading anything when neither parent is
		/// present.
		/// </summary>
		private static bool TryLoad_CT_StrVal( XmlPartManagerBase pm )
		{
			Type[] retTypes = new Type[]{ typeof( CT_StrData ), typeof( CT_Lvl ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( pm, retTypes, false );
			if ( parent == null )
				return false;
			uint idx;
			CT_StrVal.Read( pm, out idx );
			var newObj = new CT_StrVal { Idx = idx };
			parent.SetProperty( ElementPropertyIds.Pt, newObj );
			// The point is pushed so that its v child can be stored on it by LoadV.
			Push( pm, newObj );
			return true;
		}
		/// <summary>
		/// Builds a numeric point with its index and optional format code and appends it straight
		/// to the parent's Pt list.
		/// </summary>
		private static bool TryLoad_CT_NumVal( XmlPartManagerBase pm )
		{
			var parent = Get<CT_NumData>( pm, false );
			if ( parent == null )
				return false;
			uint idx;
			string formatCode;
			CT_NumVal.Read( pm, out idx, out formatCode );
			var newObj = new CT_NumVal { Idx = idx, FormatCode = formatCode };
			// The list is added to directly instead of through SetProperty, which relies on Pt
			// already being set on the CT_NumData parent.
			parent.Pt.Add( newObj );
			Push( pm, newObj );
			return true;
		}
		/// <summary>
		/// Stores the raw text of a v element as the value of the innermost point or series text
		/// parent, with no conversion to a number.
		/// </summary>
		public static void LoadV( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[]{ typeof( CT_StrVal ), typeof( CT_SerTx ), typeof( CT_NumVal ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			var val = opm.XmlReadManager.CurrentElementValue;
			parent.SetProperty( ElementPropertyIds.V, val );
		}
		/// <summary>
		/// Reads the body properties from the element's attributes and pushes the result, so the
		/// warp, autofit, 3D and flat text handlers can attach to it.
		/// </summary>
		public static void LoadBodyPr( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBody_DML>( opm, false );
			if ( parent == null )
				return;
			var newObj = SerializationUtils.Read_CT_TextBodyProperties_DML( opm );
			parent.BodyPr = newObj;
			Push( opm, newObj );
		}
		/// <summary>
		/// The list style starts empty and is pushed so that any nested style elements have a
		/// parent.
		/// </summary>
		public static void LoadLstStyle( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBody_DML>( opm, false );
			if ( parent == null )
				return;
			var newObj = new CT_TextListStyle_DML();
			parent.LstStyle = newObj;
			Push( opm, newObj );
		}
		/// <summary>
		/// Each p element appends a new paragraph, so paragraphs keep the order in which they
		/// appear in the document.
		/// </summary>
		public static void LoadP( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBody_DML>( opm, false );
			if ( parent == null )
				return;
			var newObj = new CT_TextParagraph_DML();
			parent.P.Add( newObj );
			Push( opm, newObj );
		}
		/// <summary>
		/// Reads the preset warp shape type and pushes the shape, so that an avLst child can attach
		/// its guide list to it.
		/// </summary>
		public static void LoadPrstTxWarp( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBodyProperties_DML>( opm, false );
			if ( parent == null )
				return;
			Infragistics.Documents.OfficeOpenXml.Core.ST_TextShapeType prst;
			CT_PresetTextShape.Read( opm, out prst );
			var newObj = new CT_PresetTextShape { Prst = prst };
			parent.PrstTxWarp = newObj;
			Push( opm, newObj );
		}
		/// <summary>
		/// The three autofit handlers create leaf objects and pass them to SetProperty under their
		/// own element ids, so which autofit mode the body properties end up with depends on that
		/// method.
		/// </summary>
		public static void LoadNoAutofit( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBodyProperties_DML>( opm, false );
			if ( parent == null )
				return;
			var val = new CT_TextNoAutofit();
			parent.SetProperty( ElementPropertyIds.NoAutofit, val );
		}
		public static void LoadNormAutofit( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBodyProperties_DML>( opm, false );
			if ( parent == null )
				return;
			// Both values stay null unless the element supplies them, so an absent font scale or
			// line spacing reduction is kept as unset rather than as zero.
			int? fontScale = null, lnSpcReduction = null;
			CT_TextNormalAutofit.Read( opm, out fontScale, out lnSpcReduction );
			var val = new CT_TextNormalAutofit { FontScale = fontScale, LnSpcReduction = lnSpcReduction };
			parent.SetProperty( ElementPropertyIds.NormAutofit, val );
		}
		public static void LoadSpAutoFit( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBodyProperties_DML>( opm, false );
			if ( parent == null )
				return;
			var val = new CT_TextShapeAutofit();
			parent.SetProperty( ElementPropertyIds.SpAutoFit, val );
		}
		/// <summary>
		/// A 3D scene can belong to text body properties or to shape properties; it is pushed so
		/// the camera, light rig and backdrop handlers can find it.
		/// </summary>
		public static void LoadScene3d( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[]{ typeof( CT_TextBodyProperties_DML ), typeof( CT_ShapeProperties_DML ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			var newObj = new CT_Scene3D();
			parent.SetProperty( ElementPropertyIds.Scene3d, newObj );
			Push( opm, newObj );
		}
		public static void LoadSp3d( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			// The 3D shape is read from the element before the parent is checked, so it is built
			// and then dropped when no parent accepts it.
			var newObj = CT_Shape3D.Read( partManager );
			Type[] retTypes = new Type[]{ typeof( CT_TextBodyProperties_DML ), typeof( CT_ShapeProperties_DML ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			parent.SetProperty( ElementPropertyIds.Sp3d, newObj );
			Push( opm, newObj );
		}
		public static void LoadFlatTx( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_TextBodyProperties_DML>( opm, false );
			if ( parent == null )
				return;
			// Z stays null when the element has no such value, which keeps it apart from an
			// explicit zero.
			long? z;
			CT_FlatText.Read( opm, out z);
			var newObj = new CT_FlatText { Z = z };
			parent.SetProperty( ElementPropertyIds.FlatTx, newObj );
			Push( opm, newObj );
		}
		/// <summary>
		/// Attaches an empty guide list to a preset text shape or to custom or preset geometry and
		/// pushes it, so that each gd child is appended by LoadGd.
		/// </summary>
		public static void LoadAvLst( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			Type[] retTypes = new Type[] {typeof( CT_PresetTextShape ), typeof( CT_CustomGeometry2D ), typeof( CT_PresetGeometry2D ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			
			var newObj = new CT_GeomGuideList();
			parent.SetProperty( ElementPropertyIds.AvLst, newObj );
			Push( opm, newObj );
		}
		public static void LoadGd( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get< CT_GeomGuideList >( opm, false );
			if ( parent == null )
				return;
			// Only fmla is initialised, but both values are out arguments and are assigned by
			// Read.
			string name, fmla = null;
			CT_GeomGuide.Read( opm, out name, out fmla );
			var newObj = new CT_GeomGuide { Name = name, Fmla = fmla };
			parent.Gd.Add( newObj );
		}
		public static void LoadCamera( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get< CT_Scene3D >( opm, false );
			if ( parent == null )
				return;
			// These starting values are passed as out arguments, so the value Read assigns is the
			// one stored, not these defaults.
			Infragistics.Documents.OfficeOpenXml.Core.ST_PresetCameraType prst = Infragistics.Documents.OfficeOpenXml.Core.ST_PresetCameraType.legacyObliqueTopLeft;
			int? fov = null, zoom = null;
			CT_Camera.Read( partManager, out prst, out fov, out zoom );
			var newObj = new CT_Camera { Prst = prst, Fov = fov, Zoom = zoom };
			parent.Camera = newObj;
			
			Push( opm, newObj );
		}
		public static void LoadLightRig( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get< CT_Scene3D >( opm, false );
			if ( parent == null )
				return;
			Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigType rig = Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigType.legacyFlat1;
			Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigDirection dir = Infragistics.Documents.OfficeOpenXml.Core.ST_LightRigDirection.tl;
			CT_LightRig.Read( partManager, out rig, out dir );
			var newObj = new CT_LightRig { Rig = rig, Dir = dir };
			parent.LightRig = newObj;
			Push( opm, newObj );
		}
		public static void LoadBackdrop( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get< CT_Scene3D >( opm, false );
			if ( parent == null )
				return;
			var newObj = new CT_Backdrop();
			parent.Backdrop = newObj;
			Push( opm, newObj );
		}
		public static void LoadRot( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			// A rotation can belong to either a camera or a light rig, whichever is the nearest
			// parent, and is stored through SetProperty under the Rot id.
			Type[] retTypes = new Type[] {typeof( CT_Camera ), typeof( CT_LightRig ) };
			var parent = SerializationUtils.GetISupportSetPropertyImpl( opm, retTypes, false );
			if ( parent == null )
				return;
			int lat = 0, lon = 0, rev = 0;
			CT_SphereCoords.Read( partManager, out lat, out lon, out rev );
			var newObj = new CT_SphereCoords { Lat = lat, Lon = lon, Rev = rev };
			parent.SetProperty( ElementPropertyIds.Rot, newObj );
		}
		/// <summary>
		/// Sets the backdrop's anchor point from three coordinates; it is a leaf element, so
		/// nothing is pushed.
		/// </summary>
		public static void LoadAnchor( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_Backdrop >( opm, false );
			if ( parent == null )
				return;
			long x, y, z;
			CT_Point3D.Read( opm, out x, out y, out z );
			var newObj = new CT_Point3D { X = x, Y = y, Z = z };
			parent.Anchor = newObj;
		}
		/// <summary>
		/// Sets the backdrop's normal vector from three components and does not push, since the
		/// element has no children to attach.
		/// </summary>
		public static void LoadNorm( XmlPartManagerBase partManager )
		{
			var opm = partManager as ObjectModelChartPartManager;
			var parent = Get<CT_Backdrop>( opm, false );
			if ( parent == null )
				return;
			long dx, dy, dz;
			CT_Vector3D.Read( opm, out dx, out dy, out dz );
			var newObj = new CT_Vector3D { Dx = dx, Dy = dy, Dz = dz };
			parent.Norm = newObj;
		}
	}
}
