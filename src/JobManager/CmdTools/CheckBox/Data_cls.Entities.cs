/*
 * Defines the XML-serializable data classes for drawing symbols and dimensions, built around the
 * base Entity and the Entity_Type26 dimension class. Each subtype class only passes a fixed
 * description string up the constructor chain and resets its fields. Entity holds the identity
 * fields, the two points and the text blocks. The XmlInclude list on it lets XmlSerializer write
 * and read every listed subtype where an Entity is declared. TextInfo_cls holds one text block and
 * gives == and != operators that compare type and text values under process-wide static settings.
 * Those settings are shared by all instances and are copied into Texts_cls on every comparison.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {
        //Type = 25 (Drawing_Symbol)
        public class Entity_Type25_SubType37
            : Entity_Type25
        {
            /// <summary>
            /// The description string is the only thing that sets this subtype apart. The class
            /// declares no ResetToDefaultValue of its own, so the base. and this. calls both reach
            /// the same inherited method. Entity_Type25_ImplementChecked is assigned after both
            /// resets.
            /// </summary>
            public Entity_Type25_SubType37()
                : base("UF_draft_point_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }
        /// <summary>
        /// Same construction pattern as SubType37; only the description passed to the base differs,
        /// and the remaining Type25 subtypes below repeat it.
        /// </summary>
        public class Entity_Type25_SubType41
            : Entity_Type25
        {
            public Entity_Type25_SubType41()
                : base("UF_draft_facet_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }
        public class Entity_Type25_SubType42
            : Entity_Type25
        {
            public Entity_Type25_SubType42()
                : base("UF_draft_title_block_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }
        public class Entity_Type25_SubType43
            : Entity_Type25
        {
            public Entity_Type25_SubType43()
                : base("UF_draft_frame_bar_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }
        public class Entity_Type25_SubType44
            : Entity_Type25
        {
            public Entity_Type25_SubType44()
                : base("UF_draft_arrow_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }
        public class Entity_Type25_SubType45
            : Entity_Type25
        {
            public Entity_Type25_SubType45()
                : base("UF_draft_cutting_plane_symbol_subtype")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
                this.Entity_Type25_ImplementChecked = true;
            }
        }

        //* Type = 26 (Drawing_Dimension)
        public class Entity_Type26_SubType1
            :Entity_Type26
        {
            /// <summary>
            /// Construction runs Entity(string), then Entity_Type26(string), then this body.
            /// Because this subtype declares no reset method, both calls here run
            /// Entity_Type26.ResetToDefaultValue again, after the constructors above already ran it
            /// and Entity's reset.
            /// </summary>
            public Entity_Type26_SubType1()
                :base("UF_dim_horizontal")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        /// <summary>
        /// Same pattern as SubType1; each Type26 subtype class differs from the others only in its
        /// description string.
        /// </summary>
        public class Entity_Type26_SubType2
            :Entity_Type26
        {
            public Entity_Type26_SubType2()
                :base("UF_dim_vertical")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        public class Entity_Type26_SubType3
            :Entity_Type26
        {
            public Entity_Type26_SubType3()
                :base("UF_dim_parallel")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        public class Entity_Type26_SubType4
            :Entity_Type26
        {
            public Entity_Type26_SubType4()
                :base("UF_dim_cylindrical")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        public class Entity_Type26_SubType5
            :Entity_Type26
        {
            public Entity_Type26_SubType5()
                :base("UF_dim_perpendicular")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        public class Entity_Type26_SubType6
            :Entity_Type26
        {
            public Entity_Type26_SubType6()
                :base("UF_dim_angular_minor")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }
        public class Entity_Type26_SubType7
            :Entity_Type26
        {
            public Entity_Type26_SubType7()
                :base("UF_dim_angular_major")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType8
            :Entity_Type26
        {
            public Entity_Type26_SubType8()
                :base("UF_dim_arc_length")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType9
            :Entity_Type26
        {
            public Entity_Type26_SubType9()
                :base("UF_dim_radius")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType10
            :Entity_Type26
        {
            public Entity_Type26_SubType10()
                :base("UF_dim_diameter")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType11
            :Entity_Type26
        {
            public Entity_Type26_SubType11()
                :base("UF_dim_hole")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType12
            :Entity_Type26
        {
            public Entity_Type26_SubType12()
                :base("UF_dim_conc_circle")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType13
            :Entity_Type26
        {
            public Entity_Type26_SubType13()
                :base("UF_dim_ordinate_horiz")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType14
            :Entity_Type26
        {
            public Entity_Type26_SubType14()
                :base("UF_dim_ordinate_vert")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType15
            :Entity_Type26
        {
            public Entity_Type26_SubType15()
                :base("UF_dim_assorted_parts")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType16
            :Entity_Type26
        {
            public Entity_Type26_SubType16()
                :base("UF_dim_folded_radius")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType17
            :Entity_Type26
        {
            public Entity_Type26_SubType17()
                :base("UF_dim_chain_dimensions")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType18
            :Entity_Type26
        {
            public Entity_Type26_SubType18()
                :base("UF_dim_ordinate_origin")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType19
            :Entity_Type26
        {
            public Entity_Type26_SubType19()
                :base("UF_dim_perimeter")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

        public class Entity_Type26_SubType20
            :Entity_Type26
        {
            public Entity_Type26_SubType20()
                :base("UF_dim_chamfer")
            {
                base.ResetToDefaultValue();
                this.ResetToDefaultValue();
            }
        }

	/// <summary>
	/// Dimension entity with status, flags, text box size and two associated-entity handles. It is
	/// not itself listed as an XmlInclude type and has no parameterless constructor, so only its
	/// subtypes are serialized and deserialized.
	/// </summary>
	public class Entity_Type26: Entity 
    //* Type = 26 (Drawing_Dimension)
    {
		private string _Status; //"Ok" or "Wrn" (Warning)
        private int _Displayable;
        private int _Tansferable;
        private double _TextboxLength; //Sperate teibox length
        private double _TextboxHeight; //Sperate teibox Height
        private string _AssociativesNum;
        private Int32 _TextBlocksN;
        /// <summary>
        /// Raw handle text as last assigned; AssocEnt1_ForCompair_lp is kept in step by the
        /// AssocEnt1 setter.
        /// </summary>
        private string AssocEnt1_lp;
        private bool AssocEnt1_ForCompair_lp;
        private string AssocEnt2_lp;
        private bool AssocEnt2_ForCompair_lp;

        /// <summary>
        /// The base Entity constructor has already created TextboxOrigin, Origin and
        /// TextInfoBlocks, which this.ResetToDefaultValue needs; calling it before they exist would
        /// throw NullReferenceException. Both association flags start false, so an entity whose
        /// AssocEnt values are never set reports no association.
        /// </summary>
        public Entity_Type26(string Description_p)
            : base(Description_p)
        {
            AssocEnt1_ForCompair_lp = false;
            AssocEnt2_ForCompair_lp = false;
            this.ResetToDefaultValue();
            base.ResetToDefaultValue();
        }


       /// <summary>
       /// Declared with the same signature as Entity.ResetToDefaultValue without override, so it
       /// hides it. A call through a variable typed Entity runs only the Entity version. It leaves
       /// Displayable, Tansferable, the text box sizes, AssociativesNum, TextBlocksN and both
       /// AssocEnt values unchanged.
       /// </summary>
       public void ResetToDefaultValue()
        {
            Status = "";
            // Both points are reset with decimal.MinValue as the argument; the Point3D method that
            // receives it is defined elsewhere.
            TextboxOrigin.ResetToDefaultValue(decimal.MinValue);
            Origin.ResetToDefaultValue(decimal.MinValue);
            TextInfoBlocks.Clear();
        }


        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public int Displayable
        {
            get { return _Displayable; }
            set { _Displayable = value; }
        }

        public int Tansferable
        {
            get { return _Tansferable; }
            set { _Tansferable = value; }
        }

        public double TextboxLength
        {
            get { return _TextboxLength; }
            set { _TextboxLength = value; }
        }

        public double TextboxHeight
        {
            get { return _TextboxHeight; }
            set { _TextboxHeight = value; }
        }

        public string AssociativesNum
        {
            get { return _AssociativesNum; }
            set { _AssociativesNum = value; }
        }

       public Int32 TextBlocksN
        {
            get { return _TextBlocksN; }
            set { _TextBlocksN = value; }
        }


        /// <summary>
        /// Joins every text block into one line, each wrapped as "TextInfo-n:(...)/". For two
        /// blocks A and B the text before trimming is "TextInfo-1:(A)/TextInfo-2:(B)/". An empty
        /// list passes "" to the trimming tool.
        /// </summary>
        public string TextInfoBlocks_as_string()
        {
            string TextInfoBlocks_as_string_loc = "";
            int TextBlockNValue_Loc = 0;

            foreach (TextInfo_cls TextInfo_Obj_Loc in this.TextInfoBlocks)
            {
                // Incremented before formatting, so numbering starts at 1 and follows list order.
                TextBlockNValue_Loc++;
                TextInfoBlocks_as_string_loc = TextInfoBlocks_as_string_loc +
                   string.Format("TextInfo-{0}:({1})/", TextBlockNValue_Loc, TextInfo_Obj_Loc.TextsInfo_as_string());
            }


            // The assembled string is handed to StringTrimRNChars with 1 as its second argument;
            // its result is returned unchanged.
            TextInfoBlocks_as_string_loc = VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(TextInfoBlocks_as_string_loc, 1);

            return TextInfoBlocks_as_string_loc;
        }

        #region GD&T_TolerancezoneDiagram

        /// <summary>
        /// Handle of the Assoicated Entity 1
        /// AssocEnt1 ! = "(null" --> AssocEnt1_HasAssoc = true
        /// </summary>
        public string AssocEnt1
        {
            get
            {
                return this.AssocEnt1_lp;
            }
            set
            {
                // Only the exact text "(null)", with any letter case, marks no association. Any
                // other value sets the flag true, including "" and a null reference, since
                // string.Equals(null, "(null)") is false.
                if (string.Equals(value, "(null)", StringComparison.CurrentCultureIgnoreCase))
                    this.AssocEnt1_HasAssoc = false;
                else
                    this.AssocEnt1_HasAssoc = true;

                this.AssocEnt1_lp = value;
            }
        }

        /// <summary>
        /// Excluded from XML, so after deserialization its value comes only from the AssocEnt1
        /// setter running on the read handle. Setting it directly afterwards can make it disagree
        /// with AssocEnt1.
        /// </summary>
        [XmlIgnore]
        public bool AssocEnt1_HasAssoc
        {
            get
            {
                return this.AssocEnt1_ForCompair_lp;
            }
            set
            {
                this.AssocEnt1_ForCompair_lp = value;
            }
        }

        /// <summary>
        /// Handle of the Assoicated Entity 2
        /// AssocEnt2 ! = "(null" --> AssocEnt2_HasAssoc = true
        /// </summary>
        public string AssocEnt2
        {
            get
            {
                return this.AssocEnt2_lp;
            }
            set
            {
                // Same rule as AssocEnt1: "(null)" in any case clears AssocEnt2_HasAssoc and every
                // other value, null included, sets it.
                if (string.Equals(value, "(null)", StringComparison.CurrentCultureIgnoreCase))
                    this.AssocEnt2_HasAssoc = false;
                else
                    this.AssocEnt2_HasAssoc = true;

                this.AssocEnt2_lp = value;
            }
        }

        [XmlIgnore]
        public bool AssocEnt2_HasAssoc
        {
            get
            {
                return this.AssocEnt2_ForCompair_lp;
            }
            set
            {
                this.AssocEnt2_ForCompair_lp = value;
            }
        }

        #endregion

        /// <summary>
        /// eg.: Print:Handle:[Description]
        /// </summary>
        [XmlIgnore]
        public string NamePrint_Origin
        {
            get
            {
                // Appends a second line, indented to line up with log output, holding Origin's
                // ToString text after the NamePrint summary.
                return this.NamePrint +
               "\r\n |                    Origin....: " + this.Origin.ToString();
            }
        }

        [XmlIgnore]
        public string NamePrint_OriginAndAllTextBlkInfos
        {
            get
            {
                return this.NamePrint_Origin +
                  "\r\n |                    Text.Value:[" + this.TextInfoBlocks_as_string() + "]";
            }
        }

        /// <summary>
        /// Indexer that builds a print block for this entity in the context of the given drawings.
        /// The location text comes from ToolsForData_cls.ViewDependentData, which receives both the
        /// list and this entity.
        /// </summary>
        public string this[List<Drawing> Drawings_p]
        {
            get
            {
                string myNamePrint_Loc = this.NamePrint_Origin +
               "\r\n |                    Location..:[" + ToolsForData_cls.ViewDependentData(Drawings_p,this) + "]";

                // DisplayedTexts is never created by the Entity constructors, so it must have been
                // assigned, for example by deserialization, before this getter runs, or this line
                // throws NullReferenceException. The text-block line is added only when the
                // displayed texts hold no values.
                if (!DisplayedTexts.DisplayedTextHasValues)
                {
                    myNamePrint_Loc = myNamePrint_Loc +
                  "\r\n |                    Text.Value:[" + this.TextInfoBlocks_as_string() + "]";
                }

                return myNamePrint_Loc;

            }
        }




        /// <summary>
        /// Resolves to Entity.ToString, which returns NamePrint, so the Origin and text lines are
        /// not included.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }

        #region Public Classes

        /// <summary>
        /// XmlSerializer only accepts derived objects in an Entity-typed member when their type is
        /// listed here. A new subtype class needs its own XmlInclude line, or serializing it raises
        /// InvalidOperationException.
        /// </summary>
        [XmlInclude(typeof(Entity_Type25_SubType1))]
        [XmlInclude(typeof(Entity_Type25_SubType2))]
        [XmlInclude(typeof(Entity_Type25_SubType3))]
        [XmlInclude(typeof(Entity_Type25_SubType4))]
        [XmlInclude(typeof(Entity_Type25_SubType5))]
        [XmlInclude(typeof(Entity_Type25_SubType6))]
        [XmlInclude(typeof(Entity_Type25_SubType7))]
        [XmlInclude(typeof(Entity_Type25_SubType8))]
        [XmlInclude(typeof(Entity_Type25_SubType9))]
        [XmlInclude(typeof(Entity_Type25_SubType10))]
        [XmlInclude(typeof(Entity_Type25_SubType11))]
        [XmlInclude(typeof(Entity_Type25_SubType12))]
        [XmlInclude(typeof(Entity_Type25_SubType13))]
        [XmlInclude(typeof(Entity_Type25_SubType14))]
        [XmlInclude(typeof(Entity_Type25_SubType15))]
        [XmlInclude(typeof(Entity_Type25_SubType16))]
        [XmlInclude(typeof(Entity_Type25_SubType17))]
        [XmlInclude(typeof(Entity_Type25_SubType18))]
        [XmlInclude(typeof(Entity_Type25_SubType19))]
        [XmlInclude(typeof(Entity_Type25_SubType20))]
        [XmlInclude(typeof(Entity_Type25_SubType21))]
        [XmlInclude(typeof(Entity_Type25_SubType22))]
        [XmlInclude(typeof(Entity_Type25_SubType37))]
        [XmlInclude(typeof(Entity_Type25_SubType41))]
        [XmlInclude(typeof(Entity_Type25_SubType42))]
        [XmlInclude(typeof(Entity_Type25_SubType43))]
        [XmlInclude(typeof(Entity_Type25_SubType44))]
        [XmlInclude(typeof(Entity_Type25_SubType45))]

        [XmlInclude(typeof(Entity_Type26_SubType1))]
        [XmlInclude(typeof(Entity_Type26_SubType2))]
        [XmlInclude(typeof(Entity_Type26_SubType3))]
        [XmlInclude(typeof(Entity_Type26_SubType4))]
        [XmlInclude(typeof(Entity_Type26_SubType5))]
        [XmlInclude(typeof(Entity_Type26_SubType6))]
        [XmlInclude(typeof(Entity_Type26_SubType7))]
        [XmlInclude(typeof(Entity_Type26_SubType8))]
        [XmlInclude(typeof(Entity_Type26_SubType9))]
        [XmlInclude(typeof(Entity_Type26_SubType10))]
        [XmlInclude(typeof(Entity_Type26_SubType11))]
        [XmlInclude(typeof(Entity_Type26_SubType12))]
        [XmlInclude(typeof(Entity_Type26_SubType13))]
        [XmlInclude(typeof(Entity_Type26_SubType14))]
        [XmlInclude(typeof(Entity_Type26_SubType15))]
        [XmlInclude(typeof(Entity_Type26_SubType16))]
        [XmlInclude(typeof(Entity_Type26_SubType17))]
        [XmlInclude(typeof(Entity_Type26_SubType18))]
        [XmlInclude(typeof(Entity_Type26_SubType19))]
        [XmlInclude(typeof(Entity_Type26_SubType20))]
        public class Entity
        {
            private string Description_lp;
            private string Handle_lp;
            // Derived copy of Handle recomputed in the Handle setter; it is not written to XML.
            private string HandleForCompair_lp;
            private string _Name;
            private string _Subtype;
            private string _Type;
            private Point3D _TextboxOrigin;
            private Point3D _Origin;
            // Not touched by either constructor or by ResetToDefaultValue, so it stays null until
            // assigned.
            private string _ViewDependent;
            private List<TextInfo_cls> _TextInfoBlocks;
            // Left null by both constructors; code reading DisplayedTexts must allow for that
            // unless the object came from XML containing a DisplayedTexts element.
            private DisplayedText_cls _DisplayedTexts;

            // Used by XmlSerializer; the collections and points are created before
            // ResetToDefaultValue so that derived resets that use them find them present.
            public Entity()
            {
                this.Description_lp = "Unknown!!";
                this.TextboxOrigin = new Point3D();
                this.Origin = new Point3D();
                this.TextInfoBlocks = new List<TextInfo_cls>();
                this.ResetToDefaultValue();
            }

            // Same setup as the parameterless constructor, then the placeholder "Unknown!!" is
            // replaced by the passed description. A null argument replaces it with null.
            public Entity(string Description_p)
            {
                this.Description_lp = "Unknown!!";
                this.TextboxOrigin = new Point3D();
                this.Origin = new Point3D();
                this.TextInfoBlocks = new List<TextInfo_cls>();
                this.ResetToDefaultValue();
                this.Description = Description_p;
            }

            // Clears only the four identity strings. Assigning Handle here also recomputes
            // HandleForCompair from the empty string.
            public void ResetToDefaultValue()
            {
                Handle = "";
                Name = "";
                Type = "";
                Subtype = "";

                // * look in class Entity_Type25-->Nothing else have to initialise
                // * look in class Entity_Type26-->Nothing else have to initialise
            }



            // Not serialized, so a deserialized object keeps whatever description its constructor
            // set: the subtype's fixed string for a subtype class, or "Unknown!!" for a plain
            // Entity.
            [XmlIgnore()]
            public string Description
            {
                get
                {
                    return Description_lp;
                }
                set
                {
                    Description_lp = value;
                }
            }
            /// <summary> Handle of Entity
            /// </summary>
            public string Handle
            {
                get
                {
                    return Handle_lp;
                }
                set
                {
                    Handle_lp = value;
                    // Every assignment, including those during deserialization and reset,
                    // refreshes the compare form through ToolsForData_cls.HandleForCompair with 3
                    // as its second argument.
                    HandleForCompair = ToolsForData_cls.HandleForCompair(value, 3);
                }
            }
            // Public setter allows HandleForCompair to be overwritten independently; the next
            // Handle assignment replaces it again.
            [XmlIgnore()]
            public string HandleForCompair
            {
                get
                {
                    return HandleForCompair_lp;
                }
                set
                {
                    HandleForCompair_lp = value;
                }
            }
            [XmlIgnore()]
            public string HandlePrint
            {
                get
                {
                    // Print form is the compare form, not the raw handle that NamePrint shows.
                    return HandleForCompair;
                }
            }

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public string Subtype
            {
                get { return _Subtype; }
                set { _Subtype = value; }
            }

            public string Type
            {
                get { return _Type; }
                set { _Type = value; }
            }



            public Point3D TextboxOrigin
            {
                get { return _TextboxOrigin; }
                set { _TextboxOrigin = value; }
            }

            public Point3D Origin
            {
                get { return _Origin; }
                set { _Origin = value; }
            }

            public string ViewDependent
            {
                get { return _ViewDependent; }
                set { _ViewDependent = value; }
            }
       

            // Each list item is written as its own repeated <TextInfo> element directly under the
            // entity, with no wrapping list element.
            [XmlElement(ElementName = "TextInfo")]
            public List<TextInfo_cls> TextInfoBlocks
            {
                get { return _TextInfoBlocks; }
                set { _TextInfoBlocks = value; }
            }

            // Serialized as a single <DisplayedTexts> child element; when the property is null
            // XmlSerializer omits it.
            [XmlElement(ElementName = "DisplayedTexts")]
            public DisplayedText_cls DisplayedTexts
            {
                get { return _DisplayedTexts; }
                set { _DisplayedTexts = value; }
            }


            /// <summary>
            /// eg.: Print:Handle:[Description]
            /// </summary>
            public string NamePrint 
            {
                get
                {
                    // Single-line summary built from the raw fields, so null members print as
                    // empty brackets. For a fresh Entity_Type26_SubType1 this gives "Type:[]
                    // Subtype:[] Desc:[UF_dim_horizontal] Name:[] Handle:[]".
                    return "Type:[" + Type + "] Subtype:[" + Subtype + "] Desc:[" + Description + "] Name:[" + Name + "] Handle:[" + Handle + "]";  
                }
            }

            // Same text as NamePrint; derived classes that call base.ToString get this summary.
            public override string ToString()
            {
                return NamePrint;
            }

        }
        #endregion

        #region Used Classes

        /// <summary>
        /// One text block of an entity: type code, font, size, angle, line count and the text
        /// values. It also holds cached and static state used when comparing blocks.
        /// </summary>
        public class TextInfo_cls
        {
            private string _TextType;
            private string _TextFont;
            private double _TextSize;
            private string _TextAngle;
            private int _TextNumLines;
            private Texts_cls _Texts;

            /// <summary>
            /// The two Res flags are not serialized and start false in the constructor; the
            /// constructor and ResetToDefaultValue are the only code here that sets them.
            /// </summary>
            private bool _Res_Processed;
            private bool _Res_Ok;

            /// <summary>
            /// Enum values match the "1" and "3" cases of TextTypeTranslated. TextTypeTranslated
            /// labels "6" as ExtText, and "5" has no enum member.
            /// </summary>
            public enum TextTypes_Enum { DIM = 1, TOL = 3 , Text = 6}

            /// <summary>
            /// Texts must exist before ResetToDefaultValue, which clears Texts.TextValues_OrigXml.
            /// </summary>
            public TextInfo_cls()
            {
                Texts = new Data_cls.Texts_cls();
                Res_Processed = false;
                Res_Ok = false;
                this.ResetToDefaultValue();
            }

            /// <summary>
            /// TextFont and the Texts_AsText cache are not reset. An earlier cached text survives a
            /// reset, and so does one cached while the block was empty.
            /// </summary>
            public void ResetToDefaultValue()
            {
                TextType = "";
                TextSize = 0; //Text size in Plot size
                TextNumLines = 0;
                TextAngle = "";
                Texts.TextValues_OrigXml.Clear();
            }

            public string TextType
            {
                get { return _TextType; }
                set { _TextType = value; }
            }

            /// <summary>
            /// Text-Type value for print
            /// </summary>
            public string TextTypeTranslated
            {
                get
                {
                    string Translated = this.TextType;
                    // Known codes gain a suffix, for example "3" becomes "3.DIM.Tolerance". Any
                    // other code, including null, is returned unchanged through the default
                    // branch.
                    switch (TextType)
                    {
                        case "1":
                            Translated = TextType + ".DIM.Value";
                            break;
                        case "3":
                            Translated = TextType + ".DIM.Tolerance";
                            break;
                        case "5":
                            Translated = TextType + ".DIM.PreText";
                            break;
                        case "6":
                            Translated = TextType + ".DIM.ExtText";
                            break;

                        default:
                            Translated = this.TextType;
                            break;
                    }
                    return Translated;
                }
            }

            public string TextFont
            {
                get { return _TextFont; }
                set { _TextFont = value; }
            }

            public double TextSize
            {
                get { return _TextSize; }
                set { _TextSize = value; }
            }

            public string TextAngle
            {
                get { return _TextAngle; }
                set { _TextAngle = value; }
            }

            public int TextNumLines
            {
                get { return _TextNumLines; }
                set { _TextNumLines = value; }
            }

            public Texts_cls Texts
            {
                get { return _Texts; }
                set { _Texts = value; }
            }

            /// <summary>
            /// True: AxesRatio have been calculated
            /// try to speed processing
            /// </summary>
            [XmlIgnore()]
            public bool Res_Processed
            {
                get { return _Res_Processed; }
                set { _Res_Processed = value; }
            }

            /// <summary>
            /// True: AxesRatio in the range [AxesRatio_limitMin ...  AxesRatio_limitMax]
            /// </summary>
            [XmlIgnore()]
            public bool Res_Ok
            {
                get { return _Res_Ok; }
                set { _Res_Ok = value; }
            }

            /// <summary>
            /// Get TextAngle, print as degree for use in output/log-file
            /// </summary>
            public string TextAngleInDegres_as_String
            {
                get
                {
                    double TextAngleInDegres_Loc;
                    string TextAngleInDegres_as_String_Loc;
                    try
                    {
                        // Commas are turned into dots and the text is parsed with the invariant
                        // culture, so "1,5708" and "1.5708" both read as radians and give 90.0002
                        // degrees.
                        TextAngleInDegres_Loc = Convert.ToDouble(TextAngle.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture) * (180 / System.Math.PI);
                        // Formatted with the current culture, so the decimal separator in "90.00
                        // degree" can differ from the one that was parsed.
                        TextAngleInDegres_as_String_Loc = TextAngleInDegres_Loc.ToString("0.00") + " degree";
                    }
                   catch (Exception)
                    {
                        // Reached for unparsable text, including the "" left by
                        // ResetToDefaultValue, and for a null TextAngle, which formats as
                        // "Err:Convert: to Degrese".
                        TextAngleInDegres_as_String_Loc = string.Format("Err:Convert:{0} to Degrese", TextAngle);
                    }
                    return TextAngleInDegres_as_String_Loc;
                }
            }

            /// <summary>
            /// For print-OutPut, without NamePrint
            /// </summary>
            public string TextsInfo_as_string()
            {
                // Output has the shape "Texts:[values]/Type:[..]/Font:[..]/Size:[..]/Angle:[..]";
                // it is the text that TextInfoBlocks_as_string wraps per block.
                return string.Format("Texts:[{0}]/{1}", Texts.TextValues_OrigXml_as_String_forPrint(), TextsInfoPropertys_as_string());
            }


            public string TextsInfoPropertys_as_string()
            {
                // TextSize is formatted with the current culture, and the angle goes through the
                // degree conversion, so an unparsable angle shows its error text here.
                return string.Format("Type:[{0}]/Font:[{1}]/Size:[{2}]/Angle:[{3}]", TextType, TextFont, TextSize, TextAngleInDegres_as_String);
            }


            public override string ToString()
            {
                return this.TextsInfo_as_string();
            }



            #region TextComparingParameter_public / Private

            /// <summary>
            /// Static, so one value applies to every TextInfo_cls in the process and is read by ==
            /// and !=; changing it affects all later comparisons.
            /// </summary>
            private static Settings_cls.TextCompairMethod_enum TextCompairMethode_lp = Settings_cls.TextCompairMethod_enum.RemoveLeadingTrailingZeros;

            /// <summary>
            /// methode for Compairing TextInfos
            /// </summary>
            public static Settings_cls.TextCompairMethod_enum TextCompairMethode
            {
                get { return TextCompairMethode_lp; }
                set { TextCompairMethode_lp = value; }
            }

            /// <summary>
            /// Static settings passed along on every == and != call; they stay null until some code
            /// assigns them.
            /// </summary>
            private static Settings_cls CBCompairSettings_Obj_lp;

            public static Settings_cls CBCompairSettings_Obj
            {
                get { return CBCompairSettings_Obj_lp; }
                set { CBCompairSettings_Obj_lp = value; }
            }

            /// <summary>
            /// Lazily filled cache of the printed text values; null means not yet computed.
            /// </summary>
            private string Texts_AsText_lp;

            public string Texts_AsText()
            {
                // Computed once on first call; later changes to Texts are not reflected in the
                // returned string.
                if ((this.Texts_AsText_lp == null))
                {
                    this.Texts_AsText_lp = this.Texts.TextValues_OrigXml_as_String_forPrint();
                }
                return this.Texts_AsText_lp;
            }

            #endregion

            #region TextComparing

            /// <summary>
            /// Both operands are dereferenced inside OperatorCompareIsEqual, so a null operand, as
            /// in x == null, throws NullReferenceException. Comparison uses the current static
            /// method and settings.
            /// </summary>
            public static bool operator ==(TextInfo_cls TextInfo1_Obj, TextInfo_cls TextInfo2_Obj)
            {
                return OperatorCompareIsEqual(TextInfo1_Obj, TextInfo2_Obj, TextCompairMethode, CBCompairSettings_Obj);
            }

            public static bool operator !=(TextInfo_cls TextInfo1_Obj, TextInfo_cls TextInfo2_Obj)
            {
                return !OperatorCompareIsEqual(TextInfo1_Obj, TextInfo2_Obj,TextCompairMethode, CBCompairSettings_Obj);
            }

            /// <summary>
            /// Two blocks are equal when their TextType values and their compare strings from Texts
            /// both match, ignoring case under the current culture. For example, "1" versus "3"
            /// returns false without reading the texts. A null TextType or compare string counts as
            /// "".
            /// </summary>
            public static bool OperatorCompareIsEqual(TextInfo_cls TextInfo1_Obj_p, TextInfo_cls TextInfo2_Obj_p, Settings_cls.TextCompairMethod_enum TextCompairMethode_p, Settings_cls CBCompairSettings_Obj_p)
            {
                bool Equal_lz = false;

                 //* Set Dll local param for main dll use
                Texts_cls.TextCompairMethode = TextCompairMethode_p;
                // These static Texts_cls settings are overwritten on every call, so afterwards
                // they hold the values from the most recent comparison for all Texts_cls users.
                Texts_cls.CBCompairSettings_Obj = CBCompairSettings_Obj_p;

                // Type codes are checked first; the text values are read only when the types
                // match.
                if (string.Equals(TextInfo1_Obj_p.TextType ?? "", TextInfo2_Obj_p.TextType ?? "", StringComparison.CurrentCultureIgnoreCase))
                {
                  // TextValues_forCompair_as_String is read after the Texts_cls settings above
                  // have been assigned in this call.
                  if (string.Equals(TextInfo1_Obj_p.Texts.TextValues_forCompair_as_String ?? "", TextInfo2_Obj_p.Texts.TextValues_forCompair_as_String ?? "", StringComparison.CurrentCultureIgnoreCase)) 
                    {
                        Equal_lz = true;
                    }
                }

                return Equal_lz;
            }


            #endregion

        }


        #endregion





    }
}
