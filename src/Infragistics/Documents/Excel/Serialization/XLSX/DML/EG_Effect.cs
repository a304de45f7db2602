/*
 * Holds a DrawingML effect group as thirty nullable properties, one per element kind in the schema
 * choice shown below, and writes them back to XML. While a part is read, SetProperty stores each
 * parsed child object under its ElementPropertyIds key, and HasProperty tells whether a key
 * belongs to this group. Save later passes the part manager, save manager and writer unchanged to
 * every set child. Each child then writes itself under a namespace-qualified DrawingML element
 * name. The class does not enforce the schema's single choice: whatever is set gets written, and
 * an instance with nothing set writes nothing.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML {

    // <xsd:complexType name="EG_Effect">
    //   <xsd:choice>
    //     <xsd:element name="cont" type="CT_EffectContainer" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="effect" type="CT_EffectReference" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaBiLevel" type="CT_AlphaBiLevelEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaCeiling" type="CT_AlphaCeilingEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaFloor" type="CT_AlphaFloorEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaInv" type="CT_AlphaInverseEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaMod" type="CT_AlphaModulateEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaModFix" type="CT_AlphaModulateFixedEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaOutset" type="CT_AlphaOutsetEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="alphaRepl" type="CT_AlphaReplaceEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="biLevel" type="CT_BiLevelEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="blend" type="CT_BlendEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="blur" type="CT_BlurEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="clrChange" type="CT_ColorChangeEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="clrRepl" type="CT_ColorReplaceEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="duotone" type="CT_DuotoneEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="fill" type="CT_FillEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="fillOverlay" type="CT_FillOverlayEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="glow" type="CT_GlowEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="grayscl" type="CT_GrayscaleEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="hsl" type="CT_HSLEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="innerShdw" type="CT_InnerShadowEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="lum" type="CT_LuminanceEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="outerShdw" type="CT_OuterShadowEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="prstShdw" type="CT_PresetShadowEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="reflection" type="CT_ReflectionEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="relOff" type="CT_RelativeOffsetEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="softEdge" type="CT_SoftEdgesEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="tint" type="CT_TintEffect" minOccurs="0" maxOccurs="1"/>
    //     <xsd:element name="xfrm" type="CT_TransformEffect" minOccurs="0" maxOccurs="1"/>
    //   </xsd:choice>
    // </xsd:complexType>

    internal class EG_Effect {
        #region Properties - Public
        /// <summary>
        /// Each effect property starts out null, and null means the element is absent. Save checks
        /// every property for null, so clearing a property is enough to drop that element from the
        /// output. Assigning a second property does not clear the first, so both will be written.
        /// </summary>
        public CT_AlphaBiLevelEffect AlphaBiLevel { get; set; }

        public CT_AlphaCeilingEffect AlphaCeiling { get; set; }

        public CT_AlphaFloorEffect AlphaFloor { get; set; }

        public CT_AlphaInverseEffect AlphaInv { get; set; }

        public CT_AlphaModulateEffect AlphaMod { get; set; }

        public CT_AlphaModulateFixedEffect AlphaModFix { get; set; }

        public CT_AlphaOutsetEffect AlphaOutset { get; set; }

        public CT_AlphaReplaceEffect AlphaRepl { get; set; }

        public CT_BiLevelEffect BiLevel { get; set; }

        public CT_BlendEffect Blend { get; set; }

        public CT_BlurEffect Blur { get; set; }

        public CT_ColorChangeEffect ClrChange { get; set; }

        public CT_ColorReplaceEffect ClrRepl { get; set; }

        /// <summary>
        /// The effect container is stored and written the same way as the single effects. It is
        /// kept as one object, and its contents are saved by its own Save.
        /// </summary>
        public CT_EffectContainer Cont { get; set; }

        public CT_DuotoneEffect Duotone { get; set; }

        /// <summary>
        /// The effect reference is handled exactly like the effect kinds. This class stores one at
        /// most and writes it only when it is non-null.
        /// </summary>
        public CT_EffectReference Effect { get; set; }

        public CT_FillEffect Fill { get; set; }

        public CT_FillOverlayEffect FillOverlay { get; set; }

        public CT_GlowEffect Glow { get; set; }

        public CT_GrayscaleEffect Grayscl { get; set; }

        public CT_HSLEffect Hsl { get; set; }

        public CT_InnerShadowEffect InnerShdw { get; set; }

        public CT_LuminanceEffect Lum { get; set; }

        public CT_OuterShadowEffect OuterShdw { get; set; }

        public CT_PresetShadowEffect PrstShdw { get; set; }

        public CT_ReflectionEffect Reflection { get; set; }

        public CT_RelativeOffsetEffect RelOff { get; set; }

        public CT_SoftEdgesEffect SoftEdge { get; set; }

        public CT_TintEffect Tint { get; set; }

        public CT_TransformEffect Xfrm { get; set; }

        #region SetProperty

        /// <summary>
        /// Routes a parsed child to its property by key. The value is cast with as, so a value of
        /// the wrong type silently stores null. For example, passing ElementPropertyIds.Glow with a
        /// CT_BlurEffect sets Glow to null and leaves Blur untouched. A key not listed, such as
        /// ElementPropertyIds.EffectDag, changes nothing and raises no error. A repeated key
        /// overwrites the earlier value, so only the last element of a kind survives.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, Object value ) {
            switch ( propId ) {
                // Every case returns at once, so exactly one property is touched per call. No case
                // falls through into another assignment.
                case ElementPropertyIds.Cont:
                    this.Cont = value as CT_EffectContainer;
                    return;
                case ElementPropertyIds.Effect:
                    this.Effect = value as CT_EffectReference;
                    return;
                case ElementPropertyIds.AlphaBiLevel:
                    this.AlphaBiLevel = value as CT_AlphaBiLevelEffect;
                    return;
                case ElementPropertyIds.AlphaCeiling:
                    this.AlphaCeiling = value as CT_AlphaCeilingEffect;
                    return;
                case ElementPropertyIds.AlphaFloor:
                    this.AlphaFloor = value as CT_AlphaFloorEffect;
                    return;
                case ElementPropertyIds.AlphaInv:
                    this.AlphaInv = value as CT_AlphaInverseEffect;
                    return;
                case ElementPropertyIds.AlphaMod:
                    this.AlphaMod = value as CT_AlphaModulateEffect;
                    return;
                case ElementPropertyIds.AlphaModFix:
                    this.AlphaModFix = value as CT_AlphaModulateFixedEffect;
                    return;
                case ElementPropertyIds.AlphaOutset:
                    this.AlphaOutset = value as CT_AlphaOutsetEffect;
                    return;
                case ElementPropertyIds.AlphaRepl:
                    this.AlphaRepl = value as CT_AlphaReplaceEffect;
                    return;
                case ElementPropertyIds.BiLevel:
                    this.BiLevel = value as CT_BiLevelEffect;
                    return;
                case ElementPropertyIds.Blend:
                    this.Blend = value as CT_BlendEffect;
                    return;
                case ElementPropertyIds.Blur:
                    this.Blur = value as CT_BlurEffect;
                    return;
                case ElementPropertyIds.ClrChange:
                    this.ClrChange = value as CT_ColorChangeEffect;
                    return;
                case ElementPropertyIds.ClrRepl:
                    this.ClrRepl = value as CT_ColorReplaceEffect;
                    return;
                case ElementPropertyIds.Duotone:
                    this.Duotone = value as CT_DuotoneEffect;
                    return;
                case ElementPropertyIds.Fill:
                    this.Fill = value as CT_FillEffect;
                    return;
                case ElementPropertyIds.FillOverlay:
                    this.FillOverlay = value as CT_FillOverlayEffect;
                    return;
                case ElementPropertyIds.Glow:
                    this.Glow = value as CT_GlowEffect;
                    return;
                case ElementPropertyIds.Grayscl:
                    this.Grayscl = value as CT_GrayscaleEffect;
                    return;
                case ElementPropertyIds.Hsl:
                    this.Hsl = value as CT_HSLEffect;
                    return;
                case ElementPropertyIds.InnerShdw:
                    this.InnerShdw = value as CT_InnerShadowEffect;
                    return;
                case ElementPropertyIds.Lum:
                    this.Lum = value as CT_LuminanceEffect;
                    return;
                case ElementPropertyIds.OuterShdw:
                    this.OuterShdw = value as CT_OuterShadowEffect;
                    return;
                case ElementPropertyIds.PrstShdw:
                    this.PrstShdw = value as CT_PresetShadowEffect;
                    return;
                case ElementPropertyIds.Reflection:
                    this.Reflection = value as CT_ReflectionEffect;
                    return;
                case ElementPropertyIds.RelOff:
                    this.RelOff = value as CT_RelativeOffsetEffect;
                    return;
                case ElementPropertyIds.SoftEdge:
                    this.SoftEdge = value as CT_SoftEdgesEffect;
                    return;
                case ElementPropertyIds.Tint:
                    this.Tint = value as CT_TintEffect;
                    return;
                case ElementPropertyIds.Xfrm:
                    this.Xfrm = value as CT_TransformEffect;
                    return;
            }
        }

        #endregion SetProperty

        #region HasProperty

        /// <summary>
        /// Reports whether a key belongs to this group. It returns true for the same thirty keys
        /// that SetProperty assigns, and false for every other key. When a key is added to or
        /// removed from one switch, the other must change with it. Otherwise a key would be claimed
        /// but ignored, or assigned but never claimed.
        /// </summary>
        public bool HasProperty( ElementPropertyIds propId ) {
            switch ( propId ) {
                case ElementPropertyIds.Cont:
                case ElementPropertyIds.Effect:
                case ElementPropertyIds.AlphaBiLevel:
                case ElementPropertyIds.AlphaCeiling:
                case ElementPropertyIds.AlphaFloor:
                case ElementPropertyIds.AlphaInv:
                case ElementPropertyIds.AlphaMod:
                case ElementPropertyIds.AlphaModFix:
                case ElementPropertyIds.AlphaOutset:
                case ElementPropertyIds.AlphaRepl:
                case ElementPropertyIds.BiLevel:
                case ElementPropertyIds.Blend:
                case ElementPropertyIds.Blur:
                case ElementPropertyIds.ClrChange:
                case ElementPropertyIds.ClrRepl:
                case ElementPropertyIds.Duotone:
                case ElementPropertyIds.Fill:
                case ElementPropertyIds.FillOverlay:
                case ElementPropertyIds.Glow:
                case ElementPropertyIds.Grayscl:
                case ElementPropertyIds.Hsl:
                case ElementPropertyIds.InnerShdw:
                case ElementPropertyIds.Lum:
                case ElementPropertyIds.OuterShdw:
                case ElementPropertyIds.PrstShdw:
                case ElementPropertyIds.Reflection:
                case ElementPropertyIds.RelOff:
                case ElementPropertyIds.SoftEdge:
                case ElementPropertyIds.Tint:
                case ElementPropertyIds.Xfrm:
                    // All thirty group keys share this single true result. The result does not
                    // depend on whether the property currently holds a value.
                    return true;
            }

            // Any key outside the group lands here. Examples are the fill or geometry keys handled
            // by the sibling group classes.
            return false;
        }
		#endregion HasProperty

		#endregion Properties - Public

		#region Methods - Public
		#region Save

		/// <summary>
		/// Writes each non-null effect in a fixed order: the alphabetical order of the property
		/// names, from AlphaBiLevel through Xfrm. This method writes no enclosing element of its
		/// own; the caller owns any wrapper. Each child receives the same part manager, save
		/// manager and writer. The elementName argument is not forwarded, because each child gets a
		/// hard-coded element name. Reordering these blocks changes the order of elements in the
		/// saved XML.
		/// </summary>
		public void Save( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null ) {
			// AlphaBiLevel
			if ( this.AlphaBiLevel != null ) {
				// The fourth argument is the child's element name, qualified by the DrawingML main
				// namespace. The child writes itself under that name.
				this.AlphaBiLevel.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel" );
			}

			// AlphaCeiling
			if ( this.AlphaCeiling != null ) {
				this.AlphaCeiling.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling" );
			}

			// AlphaFloor
			if ( this.AlphaFloor != null ) {
				this.AlphaFloor.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaFloor" );
			}

			// AlphaInv
			if ( this.AlphaInv != null ) {
				this.AlphaInv.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaInv" );
			}

			// AlphaMod
			if ( this.AlphaMod != null ) {
				this.AlphaMod.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod" );
			}

			// AlphaModFix
			if ( this.AlphaModFix != null ) {
				this.AlphaModFix.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaModFix" );
			}

			// AlphaOutset
			if ( this.AlphaOutset != null ) {
				this.AlphaOutset.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaOutset" );
			}

			// AlphaRepl
			if ( this.AlphaRepl != null ) {
				this.AlphaRepl.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/alphaRepl" );
			}

			// BiLevel
			if ( this.BiLevel != null ) {
				this.BiLevel.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/biLevel" );
			}

			// Blend
			if ( this.Blend != null ) {
				this.Blend.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blend" );
			}

			// Blur
			if ( this.Blur != null ) {
				this.Blur.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blur" );
			}

			// ClrChange
			if ( this.ClrChange != null ) {
				this.ClrChange.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrChange" );
			}

			// ClrRepl
			if ( this.ClrRepl != null ) {
				this.ClrRepl.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/clrRepl" );
			}

			// Cont
			if ( this.Cont != null ) {
				// Cont is written here, after ClrRepl, because of the alphabetical sequence. It is
				// not placed first as in the schema listing above.
				this.Cont.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/cont" );
			}

			// Duotone
			if ( this.Duotone != null ) {
				this.Duotone.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/duotone" );
			}

			// Effect
			if ( this.Effect != null ) {
				// Effect follows Duotone for the same reason. The reference element is emitted
				// between the duotone and fill effects.
				this.Effect.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/effect" );
			}

			// Fill
			if ( this.Fill != null ) {
				this.Fill.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fill" );
			}

			// FillOverlay
			if ( this.FillOverlay != null ) {
				this.FillOverlay.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fillOverlay" );
			}

			// Glow
			if ( this.Glow != null ) {
				this.Glow.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/glow" );
			}

			// Grayscl
			if ( this.Grayscl != null ) {
				this.Grayscl.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/grayscl" );
			}

			// Hsl
			if ( this.Hsl != null ) {
				this.Hsl.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hsl" );
			}

			// InnerShdw
			if ( this.InnerShdw != null ) {
				this.InnerShdw.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/innerShdw" );
			}

			// Lum
			if ( this.Lum != null ) {
				this.Lum.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum" );
			}

			// OuterShdw
			if ( this.OuterShdw != null ) {
				this.OuterShdw.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/outerShdw" );
			}

			// PrstShdw
			if ( this.PrstShdw != null ) {
				this.PrstShdw.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstShdw" );
			}

			// Reflection
			if ( this.Reflection != null ) {
				this.Reflection.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/reflection" );
			}

			// RelOff
			if ( this.RelOff != null ) {
				this.RelOff.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/relOff" );
			}

			// SoftEdge
			if ( this.SoftEdge != null ) {
				this.SoftEdge.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/softEdge" );
			}

			// Tint
			if ( this.Tint != null ) {
				this.Tint.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint" );
			}

			// Xfrm
			if ( this.Xfrm != null ) {
				// Xfrm is the last check, so a transform effect is always the final element this
				// group writes.
				this.Xfrm.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/xfrm" );
			}
		}

		#endregion Save

		#endregion Methods - Public

	}
}
