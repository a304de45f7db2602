//
//  This file formats the building blocks of DrawingML constructs.
//
using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;

using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
using CT_Transform2D = Infragistics.Documents.OfficeOpenXml.Core.CT_Transform2D;
using CT_ShapeStyle = Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeStyle;
using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;

using ST_BlackWhiteMode = Infragistics.Documents.OfficeOpenXml.Core.ST_BlackWhiteMode;

using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// CT_ShapeProperties (Shape Visual Properties) DrawingML Shapes
	internal class CT_ShapeProperties_DML : ISupportSetProperty
	{
		CT_Transform2D		xfrmField;
		CT_LineProperties_DML		lnField;
		CT_Scene3D		scene3dField;
		CT_Shape3D		sp3dField;
		CT_OfficeArtExtensionList		extLstField;
		
		/// <summary>
		/// Null means the bwMode attribute was absent, and Write emits the attribute only when this
		/// has a value, so null and an explicit value round-trip differently.
		/// </summary>
		ST_BlackWhiteMode? bwModeField;
		
		/// <summary>
		/// These three choice groups are never assigned from outside; the Group1 to Group3 getters
		/// create them on first access, so they stay null only until something reads them.
		/// </summary>
		EG_Geometry			_group1;
		EG_FillProperties			_group2;
		EG_EffectProperties			_group3;
		
		public CT_ShapeProperties_DML()
		{
		}
		
		public CT_Transform2D Xfrm 
		{
			get { return this.xfrmField; }
			set { this.xfrmField = value; }
		}
		
		public CT_LineProperties_DML Ln 
		{
			get { return this.lnField; }
			set { this.lnField = value; }
		}
		
		public CT_Scene3D Scene3d 
		{
			get { return this.scene3dField; }
			set { this.scene3dField = value; }
		}
		
		public CT_Shape3D Sp3d 
		{
			get { return this.sp3dField; }
			set { this.sp3dField = value; }
		}
		
		public CT_OfficeArtExtensionList ExtLst
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		
		public ST_BlackWhiteMode? BwMode
		{
			get { return this.bwModeField; }
			set { this.bwModeField = value; }
		}
		
		/// <summary>
		/// Lazy creation means this getter never returns null, but every read, including the probes
		/// in SetProperty, allocates the group if it did not exist yet.
		/// </summary>
		public EG_Geometry Group1
		{
			get
			{
				if(this._group1 == null)
					this._group1 = new EG_Geometry();
				return this._group1;
			}
		}
		
		public EG_FillProperties Group2
		{
			get
			{
				if(this._group2 == null)
					this._group2 = new EG_FillProperties();
				return this._group2;
			}
		}
		
		public EG_EffectProperties Group3
		{
			get
			{
				if(this._group3 == null)
					this._group3 = new EG_EffectProperties();
				return this._group3;
			}
		}

		#region Methods
		/// <summary>
		/// Scans the attributes of the element the reader is currently on and fills only bwMode;
		/// every other attribute name falls through the switch and is ignored, so with no bwMode
		/// attribute the result stays null.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_BlackWhiteMode? bwMode
		)
		{
			bwMode = null;

			foreach( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// The name is resolved through the document manager into a strict qualified form
				// before matching, so the comparison does not depend on which prefix the file
				// used.
				var qname = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( qname )
				{
				    // If the attribute somehow appears twice, each match overwrites bwMode, so the
				    // last one read wins.
				    case "bwMode":
					    bwMode = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlackWhiteMode>( attribute.Value, ST_BlackWhiteMode.clr );
    					
					    break;
					
				}
			}
		}

		/// <summary>
		/// Opens the element under the "a" prefix and adds the optional bwMode attribute, but
		/// leaves the element open; the caller must write any child elements and then end the
		/// element itself.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			ST_BlackWhiteMode? bwMode = null
		)
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string value = null, name = null;
			
			// Skipping the attribute when bwMode is null keeps an absent value absent on output
			// instead of writing a default.
			if( bwMode != null )
			{
				name = "bwMode";
				value = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BlackWhiteMode>( bwMode.Value );
				partManager.XmlWriteManager.WriteAttribute( name, value );
			}
		}
		#endregion // Methods

			#region ISupportSetProperty Members
			/// <summary>
			/// Routes a parsed child value to its slot by property id; the 'as' cast stores null
			/// when value is of the wrong type rather than throwing.
			/// </summary>
			public void SetProperty(ElementPropertyIds propId, object value)
			{
				switch(propId)
				{
		    	    case ElementPropertyIds.Scene3d:
		    	        this.Scene3d = value as CT_Scene3D;
		    	        break;
		    	    case ElementPropertyIds.Xfrm:
		    	        this.Xfrm = value as CT_Transform2D;
		    	        break;
		    	    case ElementPropertyIds.Ln:
		    	        this.Ln = value as CT_LineProperties_DML;
		    	        break;
		    	    case ElementPropertyIds.Sp3d:
		    	        this.Sp3d = value as CT_Shape3D;
		    	        break;
		    	    case ElementPropertyIds.ExtLst:
		    	        this.ExtLst = value as CT_OfficeArtExtensionList;
		    	        break;
		    	    default:
						// Ids not handled above are offered to the geometry, fill and effect
						// groups in that order, and the first group that reports HasProperty
						// receives the value; an id no group claims is dropped silently. Probing a
						// group creates it through its lazy getter even when it does not take the
						// id.
						if(this.Group1.HasProperty(propId))
							this.Group1.SetProperty(propId, value);
						else
						if(this.Group2.HasProperty(propId))
							this.Group2.SetProperty(propId, value);
						else
						if(this.Group3.HasProperty(propId))
							this.Group3.SetProperty(propId, value);
		    	        break;
				}
			}
			#endregion

			#region System.Object Overrides

                #region ToString
			/// <summary>
			/// Returns the runtime type name, so a subclass reports its own name rather than this
			/// class's.
			/// </summary>
			public override string ToString()
			{
				Type t = this.GetType();
				if(t == null)
					return base.ToString();
				return t.Name;
			}
		#endregion

		#endregion // System.Object Overrides
	}

	/// CT_StyleMatrixReference (Style Matrix Reference) DrawingML Shapes
	internal class CT_StyleMatrixReference_DML : ISupportSetProperty
	{
		/// <summary>
		/// A plain uint with no nullable wrapper, so an instance always has an index, 0 until set.
		/// </summary>
		UInt32		idxField;		
		EG_ColorChoice_DML		_group;
		public CT_StyleMatrixReference_DML()
		{
		}
		public UInt32 Idx
		{
			get { return this.idxField; }
			set { this.idxField = value; }
		}
		
		public EG_ColorChoice_DML Group
		{
			get
			{
				if(this._group == null)
					this._group = new EG_ColorChoice_DML();
				return this._group;
			}
		}



		#region Methods
		/// <summary>
		/// Starts idx at 0 and overwrites it when an idx attribute is found, so a missing attribute
		/// reads as 0. UInt32.Parse with the invariant culture throws FormatException for text such
		/// as "abc" and OverflowException for "-1" or anything above 4294967295.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out UInt32 idx
		)
		{
			idx = 0;

			foreach( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qname = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( qname )
				{
				    case "idx":
					    idx = UInt32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
					    break;
					
				}
			}
		}

		/// <summary>
		/// Unlike the nullable writers in this file, idx is written unconditionally, so "0" appears
		/// in the output even when the value was never set. The element is left open for the caller
		/// to fill and close.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			UInt32 idx
		)
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string value = null, name = null;
			
			name = "idx";
			value = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute( name, value );
		}
		#endregion // Methods

			#region ISupportSetProperty Members
			/// <summary>
			/// Every id is handed only to the color choice group; ids it does not claim are
			/// ignored, and the check itself creates the group on first use.
			/// </summary>
			public void SetProperty(ElementPropertyIds propId, object value)
			{
				if(this.Group.HasProperty(propId))
					this.Group.SetProperty(propId, value);
			}
			#endregion

			#region System.Object Overrides

                #region ToString
			public override string ToString()
			{
				Type t = this.GetType();
				if(t == null)
					return base.ToString();
				return t.Name;
			}
		#endregion

		#endregion // System.Object Overrides
	}

    /// Default Shape Definition
	internal class CT_DefaultShapeDefinition :  ISupportSetProperty
	{
        /// <summary>
        /// All five slots start null and are filled only through the setters or SetProperty.
        /// </summary>
        CT_ShapeProperties_DML      spPrField;
        CT_TextBodyProperties_DML   bodyPrField;
        CT_TextListStyle_DML        lstStyleField;
        CT_ShapeStyle               styleField;
        CT_OfficeArtExtensionList   extLstField;
		
		public CT_DefaultShapeDefinition()
		{
		}
			
		public CT_ShapeProperties_DML SpPr 
		{
			get { return this.spPrField; }
			set { this.spPrField = value; }
		}
		
		public CT_TextBodyProperties_DML BodyPr 
		{
			get { return this.bodyPrField; }
			set { this.bodyPrField = value; }
		}
		
		public CT_TextListStyle_DML LstStyle 
		{
			get { return this.lstStyleField; }
			set { this.lstStyleField = value; }
		}
		
		public CT_ShapeStyle Style 
		{
			get { return this.styleField; }
			set { this.styleField = value; }
		}
		
		public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		#region ISupportSetProperty Members
		/// <summary>
		/// Unknown ids hit the empty default and are ignored, and a value of the wrong type is
		/// stored as null because of the 'as' casts.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
		        case ElementPropertyIds.BodyPr:
		            this.BodyPr = value as CT_TextBodyProperties_DML;
		            break;
				
	            case ElementPropertyIds.ExtLst:
	                this.ExtLst = value as CT_OfficeArtExtensionList;
	                break;
				
		        case ElementPropertyIds.LstStyle:
		            this.LstStyle = value as CT_TextListStyle_DML;
		            break;
				
		        case ElementPropertyIds.SpPr:
		            this.SpPr = value as CT_ShapeProperties_DML;
		            break;
				
		        case ElementPropertyIds.Style:
		            this.Style = value as CT_ShapeStyle;
		            break;
		        default:                     
		            break;
			}
		}
		#endregion

		#region System.Object Overrides

		#region ToString
		public override string ToString()
		{
			Type t = this.GetType();
			if(t == null)
				return base.ToString();
			return t.Name;
		}
		#endregion

		#endregion // System.Object Overrides
	}

    /// Object Style Defaults
	internal class CT_ObjectStyleDefaults :  ISupportSetProperty
	{
        /// <summary>
        /// The three defaults share one type and are told apart only by the property id that
        /// SetProperty receives: SpDef, LnDef or TxDef.
        /// </summary>
        CT_DefaultShapeDefinition spDefField;
        CT_DefaultShapeDefinition lnDefField;
        CT_DefaultShapeDefinition txDefField;
        CT_OfficeArtExtensionList extLstField;
		
		public CT_ObjectStyleDefaults()
		{
		}
			
		public CT_DefaultShapeDefinition SpDef 
		{
			get { return this.spDefField; }
			set { this.spDefField = value; }
		}
		
		public CT_DefaultShapeDefinition LnDef 
		{
			get { return this.lnDefField; }
			set { this.lnDefField = value; }
		}
		
		public CT_DefaultShapeDefinition TxDef 
		{
			get { return this.txDefField; }
			set { this.txDefField = value; }
		}
		
		public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		#region ISupportSetProperty Members
		/// <summary>
		/// Each id selects one slot; a second value for the same id replaces the first, and
		/// unrecognized ids change nothing.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
		        case ElementPropertyIds.ExtLst:
		            this.ExtLst = value as CT_OfficeArtExtensionList;
		            break;
		        case ElementPropertyIds.LnDef:
		            this.LnDef = value as CT_DefaultShapeDefinition;
		            break;
		        case ElementPropertyIds.SpDef:
		            this.SpDef = value as CT_DefaultShapeDefinition;
		            break;
		        case ElementPropertyIds.TxDef:
		            this.TxDef = value as CT_DefaultShapeDefinition;
		            break;
		        default:                     
		            break;
			}
		}
		#endregion

		#region System.Object Overrides

		#region ToString
		public override string ToString()
		{
			Type t = this.GetType();
			if(t == null)
				return base.ToString();
			return t.Name;
		}
		#endregion

		#endregion // System.Object Overrides
	}

    /// Office Style Sheet
	internal class CT_OfficeStyleSheet :  ISupportSetProperty
	{
        CT_BaseStyles				themeElementsField;
        CT_ObjectStyleDefaults      objectDefaultsField;
        /// <summary>
        /// Both lists are null until assigned through their setters; no SetProperty path fills
        /// them, so callers must create and populate them directly.
        /// </summary>
        List<CT_ColorSchemeAndMapping>	extraClrSchemeLstField;
        List<CT_CustomColor>		custClrLstField;
        CT_OfficeArtExtensionList	extLstField;
        String						nameField;
		
		public CT_OfficeStyleSheet()
		{
		}
			
		public CT_BaseStyles ThemeElements 
		{
			get { return this.themeElementsField; }
			set { this.themeElementsField = value; }
		}
		
		public CT_ObjectStyleDefaults ObjectDefaults 
		{
			get { return this.objectDefaultsField; }
			set { this.objectDefaultsField = value; }
		}
		
		public List<CT_ColorSchemeAndMapping> ExtraClrSchemeLst 
		{
			get { return this.extraClrSchemeLstField; }
			set { this.extraClrSchemeLstField = value; }
		}
		
		public List<CT_CustomColor> CustClrLst 
		{
			get { return this.custClrLstField; }
			set { this.custClrLstField = value; }
		}
		
		public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		
		public String Name 
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

		#region Methods
		/// <summary>
		/// Reads only the name attribute of the current element; name stays null when the attribute
		/// is missing, and any other attribute is skipped.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out String name
		)
		{
			name = null;

			foreach( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qname = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( qname )
				{
				    case "name":
				        name = attribute.Value;
					    break;
					
				}
			}
		}

		/// <summary>
		/// The parameter is called name, so the attribute name goes into a separately named local
		/// to avoid clashing with it. A null name omits the attribute entirely, and the element is
		/// left open for the caller.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			string name = null
		)
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "a" );
			string value = null, attributeName = null;
			
			if(name != null)
			{
				attributeName = "name";
				value = name;
				partManager.XmlWriteManager.WriteAttribute( attributeName, value );
			}
		}
		#endregion // Methods

		#region System.Object Overrides

		#region ToString
		public override string ToString()
		{
			Type t = this.GetType();
			if(t == null)
				return base.ToString();
			return t.Name;
		}
		#endregion

		#endregion // System.Object Overrides
		/// <summary>
		/// The explicit interface implementation has an empty body, so every id passed through
		/// ISupportSetProperty is discarded; this type's properties change only through its own
		/// setters.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
		}
	}

    /// Color Scheme and Mapping
	internal class CT_ColorSchemeAndMapping :  ISupportSetProperty
	{
        CT_ColorScheme      clrSchemeField;
        CT_ColorMapping     clrMapField;
		
		public CT_ColorSchemeAndMapping()
		{
		}
			
		public CT_ColorScheme ClrScheme 
		{
			get { return this.clrSchemeField; }
			set { this.clrSchemeField = value; }
		}
		
		public CT_ColorMapping ClrMap 
		{
			get { return this.clrMapField; }
			set { this.clrMapField = value; }
		}

		#region ISupportSetProperty Members
		/// <summary>
		/// Only the scheme and mapping ids are stored; any other id is ignored, and a value of the
		/// wrong type becomes null through the cast.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch(propId)
			{
		        case ElementPropertyIds.ClrMap:
		            this.ClrMap = value as CT_ColorMapping;
		            break;
		        case ElementPropertyIds.ClrScheme:
		            this.ClrScheme = value as CT_ColorScheme;
		            break;
		        default:                     
		            break;
			}
		}
		#endregion

		#region System.Object Overrides

		#region ToString
		public override string ToString()
		{
			Type t = this.GetType();
			if(t == null)
				return base.ToString();
			return t.Name;
		}
		#endregion

		#endregion // System.Object Overrides
	}
}
