/*
 * Supplies a property with a list of predefined input masks, chosen by the data type of the
 * editing owner found through the type descriptor context. GetStandardMasks finds that owner with
 * GetEditType, picks a mask table with GetMasks (or with GetAllMasks when the owner edits
 * strings), and turns the flat description/mask array into MaskDescPair objects. GetStandardValues
 * passes only the mask strings on to the property grid's drop-down, while MaskUITypeEditor uses
 * the pairs directly and turns a chosen pair back into its mask. No state is kept between calls,
 * so every request rebuilds the tables from the localized resources.
 */
using System.ComponentModel; 
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Shared;


namespace Infragistics.Win
{
    /// <summary>
    /// A TypeConverter for the mask values integrating with the design-time editors.
    /// </summary>
    public class MaskTypeConverter : StringConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaskTypeConverter"/> class.
        /// </summary>
        public MaskTypeConverter()
        {
        }

        /// <summary>
        /// Returns a value indicating the TypeConverter provides a standard values list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true, so the grid offers a list. GetStandardValues can still return null when
            // the owner or its data type gives no masks.
            return true;
        }

        /// <summary>
        /// Returns the standard mask values with friendly names
        /// </summary>
        /// <param name="context">A context</param>
        /// <returns>The standard mask values with friendly names</returns>
        internal static MaskDescPair[] GetStandardMasks(ITypeDescriptorContext context)
        {
            // The context must not be null, because GetEditType reads context.Instance without a
            // check. MaskUITypeEditor tests for null before it calls here.
            IEditType ownerEditType = GetEditType(context);

            if (ownerEditType != null)
            {
                Type dataType = ownerEditType.EditType;
                string[] masks = null;

                if (null != dataType)
                {
                    // A string-typed owner gets every table merged, because any pattern can be
                    // typed as text. Any other type gets only its own table. A type with no table,
                    // such as bool, gives null masks, and the method then returns null.
                    if (typeof(string) != dataType)
                        masks = GetMasks(dataType);
                    else
                        masks = GetAllMasks();
                }

                if (masks != null && masks.Length > 0)
                {
                    List<MaskDescPair> list = new List<MaskDescPair>();
                    // The arrays alternate description and mask, so odd indices hold masks and i-1
                    // holds the matching description. For byte, { desc, "nnn" } gives i = 1 and
                    // the single pair (mask "nnn", desc). An array with one entry gives no pairs
                    // and returns an empty array, not null.
                    for (int i = 1; i < masks.Length; i += 2)
                    {
                        list.Add(new MaskDescPair(masks[i], masks[i-1]));
                    }

                    return list.ToArray();
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all masks.
        /// </summary>
        static string[] GetAllMasks()
        {
            // The tables are concatenated in this fixed order, and the drop-down shows them in the
            // same order. Duplicates are kept: "nnnnnnnnn" comes from both the int and the uint
            // tables, so it appears twice. Decimal is not in this list, so currency masks show up
            // only when the owner's type is decimal itself.
            List<string> list = new List<string>();

            list.AddRange(GetMasks(typeof(string)));
            list.AddRange(GetMasks(typeof(DateTime)));
            list.AddRange(GetMasks(typeof(double)));
            list.AddRange(GetMasks(typeof(int)));
            list.AddRange(GetMasks(typeof(uint)));
            list.AddRange(GetMasks(typeof(sbyte)));
            list.AddRange(GetMasks(typeof(byte)));

            return list.ToArray();
        }

        /// <summary>
        /// Gets the masks.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        static string[] GetMasks(Type dataType)
        {
            // Stays null for any type not matched below, such as bool or char. Callers treat that
            // as "no standard masks".
            string[] masks = null;

            if (typeof(string) == dataType)
            {
                // Each table lists a localized description followed by its mask literal. Where two
                // entries share a resource key, each gets a different second argument for the
                // lookup.
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_TelephoneNumber", "1"), @"(###) ###-####",
                    SR.GetString("EditorWithMask_InputMask_TelephoneNumber", "2"), @"(###) ###-#### Ext. 99999",
                    SR.GetString("EditorWithMask_InputMask_SocialSecurity"), @"###-##-####",
                    SR.GetString("EditorWithMask_InputMask_Name"), @">A<AAAAAAAAAA",
                    SR.GetString("EditorWithMask_InputMask_IPv4"), @"nnn.nnn.nnn.nnn",
                    SR.GetString("EditorWithMask_InputMask_IPv6"), @"<AAAA:AAAA:AAAA:AAAA:AAAA:AAAA:AAAA:AAAA",
                    SR.GetString("EditorWithMask_InputMask_Email"), @"<Aaaaaaaaaa@Aaaaaaaaaaaa.AAa",
                };
            }
            else if (typeof(DateTime) == dataType)
            {
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Date", "1"), @"{date}",
                    SR.GetString("EditorWithMask_InputMask_Time", "1"), @"{time}",
                    SR.GetString("EditorWithMask_InputMask_Time", "2"), @"{longtime}",
                    SR.GetString("EditorWithMask_InputMask_DateAndTime", "1"), @"{date} {time}",
                    SR.GetString("EditorWithMask_InputMask_DateAndTime", "2"), @"{date} {longtime}",
                    SR.GetString("EditorWithMask_InputMask_Date", "2"), @"{LOC}mm/dd/yy",
                    SR.GetString("EditorWithMask_InputMask_Date", "3"), @"{LOC}mm/dd/yyyy",
                    SR.GetString("EditorWithMask_InputMask_Date", "4"), @"{LOC}yyyy/mm/dd",
                    SR.GetString("EditorWithMask_InputMask_Time", "3"), @"{LOC}hh:mm tt",
                    SR.GetString("EditorWithMask_InputMask_24HourTime"), @"{LOC}hh:mm",
                    SR.GetString("EditorWithMask_InputMask_TimeWithSecond"), @"{LOC}hh:mm:ss tt",
                    SR.GetString("EditorWithMask_InputMask_DateAndTime", "3"), @"{LOC}mm/dd/yyyy hh:mm:ss tt",
                };
            }
            else if (typeof(Decimal) == dataType)
            {
                // Reached only when the owner's data type is exactly decimal, because GetAllMasks
                // never asks for this table.
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Currency", "1"), @"{currency:9.2}",
                    SR.GetString("EditorWithMask_InputMask_CurrencyAllowNegative", "2"), @"{currency:-9.2}",
                    SR.GetString("EditorWithMask_InputMask_Currency3", "3"), @"{currency:-9.2:c}",
                    SR.GetString("EditorWithMask_InputMask_Currency4", "4"), @"{currency:+9.2:c}",
                    SR.GetString("EditorWithMask_InputMask_Currency", "5"), @"{LOC}$ n,nnn,nnn.nn",
                    SR.GetString("EditorWithMask_InputMask_CurrencyAllowNegative", "6"), @"{LOC}$ -n,nnn,nnn.nn"
                };
            }
            else if (typeof(double) == dataType || typeof(float) == dataType)
            {
                // double and float share one table, so a float owner is offered the same
                // {double:...} masks.
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat", "1"), @"{double:9.4}",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloatAllowNegative", "2"), @"{double:-9.4}",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat3", "3"), @"{double:-9.4:c}",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat4", "4"), @"{double:+9.4:c}",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat", "5"), @"{LOC}nnnnnnn.nn",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloatAllowNegative", "6"), @"{LOC}-nnnnnnnnnn.nn",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat7", "7"), @"{LOC}+nnnnnnnnnn.nn",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat8", "8"), @"{LOC}nn,nnn,nnn.nn",
                    SR.GetString("EditorWithMask_InputMask_DoubleFloat", "9"), @"nnnnnnn"
                };
            }
            else if (typeof(int) == dataType || typeof(short) == dataType || typeof(long) == dataType)
            {
                // The signed integer types share one table. The unsigned types below get a
                // separate table that leaves out the sign masks.
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Integer", "1"), @"nnnnnnnnn",
                    SR.GetString("EditorWithMask_InputMask_IntegerWithGroupCharacters", "2"), @"{LOC}nn,nnn,nnn",
                    SR.GetString("EditorWithMask_InputMask_IntegerAllowNegative", "3"), @"-nnnnnnnnn",
                    SR.GetString("EditorWithMask_InputMask_IntegerAllowNegative", "4"), @"+nnnnnnnnn"
                };
            }
            else if (typeof(uint) == dataType || typeof(ushort) == dataType || typeof(ulong) == dataType)
            {
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Integer", "1"), @"nnnnnnnnn",
                    SR.GetString("EditorWithMask_InputMask_Integer", "2"), @"nn,nnn,nnn",
                    SR.GetString("EditorWithMask_InputMask_IntegerWithGroupCharacters", "3"), @"{LOC}nn,nnn,nnn"
                };
            }
            else if (typeof(sbyte) == dataType)
            {
                // sbyte adds the "-" and "+" variants to the plain byte mask. byte gets only the
                // unsigned "nnn" mask.
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Byte"), @"nnn",
                    SR.GetString("EditorWithMask_InputMask_SignedByte", "1"), @"-nnn",
                    SR.GetString("EditorWithMask_InputMask_SignedByte", "2"), @"+nnn"
                };
            }
            else if (typeof(byte) == dataType)
            {
                masks = new string[] {
                    SR.GetString("EditorWithMask_InputMask_Byte"), @"nnn"
                };
            }

            return masks;
        }

        /// <summary>
        /// Gets the <see cref="TypeConverter.StandardValuesCollection"/>.
        /// </summary>
        /// <param name="context"><see cref="System.ComponentModel.ITypeDescriptorContext"/></param>
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only the mask strings go to the grid. The descriptions are dropped here and are
            // shown only by the UI type editor, which calls GetStandardMasks itself.
            MaskDescPair[] list = GetStandardMasks(context);
            if (list != null)
            {
                List<string> listValues = new List<string>();
                foreach (MaskDescPair pairs in list)
                {
                    listValues.Add(pairs.mask);
                }

                // make sure that we're not leaking any empty lists
                if (listValues.Count <= 0)
                    return null;

                // Reached only with at least one mask. Without the count check, an owner whose
                // table has fewer than two entries would hand the grid an empty list instead of
                // null.
                return new StandardValuesCollection(listValues);
            }

            return null;
        }

        /// <summary>
        /// If the instance is not an IEditType itself but is an ICustomTypeDescriptor, it asks for
        /// the real owner of the property being edited. Any other instance gives null, which leads
        /// GetStandardMasks to return null.
        /// </summary>
        static IEditType GetEditType(ITypeDescriptorContext context)
        {
            object instance = context.Instance;

            if (!(instance is IEditType))
            {
                ICustomTypeDescriptor customTypeEditor = instance as ICustomTypeDescriptor;
                if (customTypeEditor != null)
                    instance = customTypeEditor.GetPropertyOwner(context.PropertyDescriptor);
            }

            return instance as IEditType;
        }

        /// <summary>
        /// Mask Desc Pair
        /// </summary>
        internal class MaskDescPair
        {
            /// <summary>
            /// Holds one mask and its display description. Only the mask takes part in equality,
            /// hashing and the value written back by the editor.
            /// </summary>
            internal string mask;
            internal string desc;
            internal MaskDescPair(string mask, string desc)
            {
                this.mask = mask;
                this.desc = desc;
            }

            /// <summary>
            /// Compare to another <see cref="MaskDescPair"/> or a string mask for match
            /// </summary>
            /// <param name="val">Value to compare to</param>
            /// <returns>True if the Mask properties match</returns>
            public override bool Equals(object val)
            {
                // Matches either a plain string equal to the mask or another pair with the same
                // mask, and ignores the description. This lets the current string value of the
                // property be found among the list items. Two pairs with the same mask but
                // different descriptions count as equal.
                if (val is string && ((string)val) == this.mask)
                    return true;
                else if (val is MaskDescPair && ((MaskDescPair)val).mask == this.mask)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Returns a hash code for the object.
            /// </summary>
            /// <returns>hash code for this object</returns>
            public override int GetHashCode()
            {
                // Hashes the mask alone, so it agrees with Equals. It also hashes to the same
                // value as the bare mask string it can equal.
                return this.mask.GetHashCode();
            }

            /// <summary>
            /// Returns the string representation of the object
            /// </summary>
            /// <returns>The mask and description pair as a string.</returns>
            public override string ToString()
            {
                // Gives "mask : description", or the mask alone when the description is null or
                // empty. For example, "nnn" with description d gives "nnn : d".
                return this.mask + 
                    (this.desc != null && this.desc.Length > 0 ?
                    " : " + this.desc : "");
            }
        }
    }
}
