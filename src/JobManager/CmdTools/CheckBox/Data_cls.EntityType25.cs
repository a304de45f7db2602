/*
 * Defines a family of checkbox entity types nested in Data_cls. Entity_Type25 passes a description
 * string to its Entity_Type26 base and adds one boolean flag, Entity_Type25_ImplementChecked.
 * Twenty-two subclasses each fix the description to a constant and switch the flag on.
 * Construction runs in a fixed order: first the Entity_Type26 constructor, then the Entity_Type25
 * body clears the flag and resets, then the subclass body resets and sets the flag to true. As a
 * result, every subclass instance finishes with the flag true, while an object built directly as
 * Entity_Type25 finishes with it false.
 */
using System.Xml.Serialization;

using VALSALOR.Tools;

namespace JobManager.CmdTools.CheckBox {
    public partial class Data_cls {

        /// <summary>
        /// Entity_Type26 holds the description and whatever its own reset restores. This level only
        /// adds the Entity_Type25_ImplementChecked flag, which subclasses and callers set directly
        /// through its public property.
        /// </summary>
        public class Entity_Type25 : Entity_Type26 {
            /// <summary>
            /// The base(Description_p) call finishes before this body starts, so the base object
            /// already holds the description when the flag is cleared and the reset runs. An
            /// instance created directly as this type therefore keeps the flag false unless a
            /// caller sets it later.
            /// </summary>
            public Entity_Type25(string Description_p)
                : base(Description_p) {
                Entity_Type25_ImplementChecked = false;
                ResetToDefaultValue();
            }

            /// <summary>
            /// Declared with new, so it hides the base method instead of overriding it. A call made
            /// through an Entity_Type26 reference runs the base method directly. Both paths have
            /// the same effect here because this method only delegates. It never touches the flag,
            /// so a reset does not undo a value a subclass has set.
            /// </summary>
            new public void ResetToDefaultValue() {
                base.ResetToDefaultValue();
            }
            /// <summary>
            /// Backing store for the flag. Its value comes only from the constructors and the
            /// public setter.
            /// </summary>
            bool _Entity_Type25_ImplementChecked;
            public bool Entity_Type25_ImplementChecked {
                get {
                    return _Entity_Type25_ImplementChecked;
                }
                set {
                    _Entity_Type25_ImplementChecked = value;
                }
            }
        }

       
        /// <summary>
        /// Each subtype below follows this pattern. A fixed description constant goes to the
        /// Entity_Type25 constructor, the object is reset, and then the flag is set to true. The
        /// resets run before the flag assignment, and the Entity_Type25 reset leaves the flag
        /// alone, so construction ends with the flag true.
        /// </summary>
        public class Entity_Type25_SubType1 : Entity_Type25 {
            public Entity_Type25_SubType1()
                : base("UF_draft_note_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType2 : Entity_Type25 {
            public Entity_Type25_SubType2()
                : base("UF_draft_label_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType3 : Entity_Type25 {
            public Entity_Type25_SubType3()
                : base("UF_draft_id_symbol_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType4 : Entity_Type25 {
            public Entity_Type25_SubType4()
                : base("UF_draft_fpt_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType5 : Entity_Type25 {
            public Entity_Type25_SubType5()
                : base("UF_draft_centrline_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType6 : Entity_Type25 {
            public Entity_Type25_SubType6()
                : base("UF_draft_crosshatch_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType7 : Entity_Type25 {
            public Entity_Type25_SubType7()
                : base("UF_draft_assorted_parts_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType8 : Entity_Type25 {
            public Entity_Type25_SubType8()
                : base("UF_draft_intersection_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType9 : Entity_Type25 {
            public Entity_Type25_SubType9()
                : base("UF_draft_target_point_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType10 : Entity_Type25 {
            public Entity_Type25_SubType10()
                : base("UF_draft_user_defined_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType11 : Entity_Type25 {
            public Entity_Type25_SubType11()
                : base("UF_draft_area_fill_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType12 : Entity_Type25 {
            public Entity_Type25_SubType12()
                : base("UF_draft_solid_fill_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType13 : Entity_Type25 {
            public Entity_Type25_SubType13()
                : base("UF_draft_linear_cntrln_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType14 : Entity_Type25 {
            public Entity_Type25_SubType14()
                : base("UF_draft_full_cir_cntrln_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        /// <summary>
        /// Follows the same steps as its siblings, but the description passed on is a single
        /// question mark rather than a UF_draft_ constant. Anything keyed on the description sees
        /// '?' for this subtype.
        /// </summary>
        public class Entity_Type25_SubType15 : Entity_Type25 {
            public Entity_Type25_SubType15()
                : base("?") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType16 : Entity_Type25 {
            public Entity_Type25_SubType16()
                : base("UF_draft_full_blt_circle_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType17 : Entity_Type25 {
            public Entity_Type25_SubType17()
                : base("UF_draft_part_blt_circle_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType18 : Entity_Type25 {
            public Entity_Type25_SubType18()
                : base("UF_draft_offset_cntrpt_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType19 : Entity_Type25 {
            public Entity_Type25_SubType19()
                : base("UF_draft_cyl_cntrln_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType20 : Entity_Type25 {
            public Entity_Type25_SubType20()
                : base("UF_draft_sym_cntrln_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        public class Entity_Type25_SubType21 : Entity_Type25 {
            public Entity_Type25_SubType21()
                : base("UF_draft_block_cntrln_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }

        /// <summary>
        /// Last subtype in the family. Like the others, it ends construction with the flag true, so
        /// the flag alone cannot tell the subtypes apart; only the description string or the
        /// runtime type can.
        /// </summary>
        public class Entity_Type25_SubType22 : Entity_Type25 {
            public Entity_Type25_SubType22()
                : base("UF_draft_label_on_parent_subtype") {
                ResetToDefaultValue();
                ResetToDefaultValue();
                Entity_Type25_ImplementChecked = true;
            }
        }
    }

   
}
