namespace Infragistics.Win.UltraColorPalette
{
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.UltraImageEditor;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Represents a single row of colors in a palette
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(GridPaletteRow.GridPaletteRowTypeConverter))]
    public class GridPaletteRow : GridPaletteCollectionBase<GridPaletteRow>.GridPaletteItemBase, ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Type converter for <see cref="GridPaletteRow"/>
        /// </summary>
        public sealed class GridPaletteRowTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context. 
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
            /// <param name="destinationType">A Type that represents the type you want to convert to. </param>
            /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information. 
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
            /// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed. </param>
            /// <param name="value">The Object to convert. </param>
            /// <param name="destinationType">The Type to convert the value parameter to. </param>
            /// <returns>An Object that represents the converted value. </returns>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                    throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_20"));

                GridPaletteRow row = value as GridPaletteRow;

                if (destinationType == typeof(InstanceDescriptor) && row != null)
                {
                    // The descriptor always targets the IEnumerable<Color> constructor, so
                    // designer code can recreate the row from its colors alone.
                    List<Type> paramTypes = new List<Type>();
                    List<object> paramValues = new List<object>();

                    paramTypes.Add(typeof(IEnumerable<Color>));
                    // A copy of the colors is passed through the Colors getter, so VerifyColors
                    // first pads the list to the palette's column count when the row belongs to a
                    // palette.
                    paramValues.Add(row.Colors.ToArray());

                    ConstructorInfo constructor = row.GetType().GetConstructor(paramTypes.ToArray());

                    // A subclass without this constructor falls back to the base conversion
                    // instead of producing a descriptor.
                    if (constructor != null)
                    {
                        // The descriptor is complete only when no other property besides the
                        // colors needs serializing; otherwise the designer also emits property
                        // assignments after the constructor call.
                        bool isComplete = !row.ShouldSerializeHelper(typeConverter: true);
                        
                        return new InstanceDescriptor(constructor, paramValues.ToArray(), isComplete);
                    }
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        private System.Collections.Generic.List<System.Drawing.Color> colors;

        private string labelText;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GridPaletteRow()
        {
        }

        /// <summary>
        /// Creates a row initialized with the specified colors
        /// </summary>
        /// <param name="rowData">The colors of the row</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GridPaletteRow(IEnumerable<Color> rowData) : this()
        {
            // The input is copied into a new list, so later changes to the caller's sequence do
            // not affect the row. A null sequence throws here.
            this.colors = new List<Color>(rowData);
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        public GridPaletteRow(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name, so their order in the stream does not matter and
            // unknown names are ignored.
            foreach (SerializationEntry entry in info)
            {

                if (entry.Name == TagSerializationName)
                {
                    Utils.DeserializeProperty(entry, ref this.tagValue);
                }
                else if (entry.Name == "SpacingBefore")
                {
                    this.SpacingBefore = Utils.DeserializeProperty(entry, this.SpacingBefore);
                }
                else if (entry.Name == "SpacingAfter")
                {
                    this.SpacingAfter = Utils.DeserializeProperty(entry, this.SpacingAfter);
                }
                else if (entry.Name == "Colors")
                {
                    // A Colors entry that is not a Color array becomes null here, and the List
                    // constructor then throws.
                    Color[] rowData = Utils.DeserializeObjectProperty(entry) as Color[];
                    colors = new List<Color>(rowData);
                }
                else if (entry.Name == "LabelText")
                {
                    this.LabelText = Utils.DeserializeProperty(entry, this.LabelText);
                }
                else if (entry.Name == "Style")
                {
                    this.Style = Utils.DeserializeProperty(entry, this.Style);
                }
                else if (entry.Name == "SingleRowButtonText")
                {
                    this.SingleRowButtonText = Utils.DeserializeProperty(entry, this.SingleRowButtonText);
                }
                else if (entry.Name == "SingleRowButtonColor")
                {
                    this.SingleRowButtonColor = Utils.DeserializeProperty(entry, this.SingleRowButtonColor);
                }
            }
        }

        private bool ShouldSerializeColors()
        {
            // A null list and an empty list are both treated as "no colors", so neither is written
            // out.
            return this.colors is object && this.colors.Count > 0;
        }

        /// <summary>
        /// Implements ISerializable
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeSpacingBefore())
                Utils.SerializeProperty(info, "SpacingBefore", this.SpacingBefore);

            if (this.ShouldSerializeSpacingAfter())
                Utils.SerializeProperty(info, "SpacingAfter", this.SpacingAfter);

            if (this.ShouldSerializeTag())
                Utils.SerializeProperty(info, TagSerializationName, this.Tag);

            // This checks the raw field rather than ShouldSerializeColors. The Colors getter then
            // pads the list to the palette's column count, so the saved array can hold more
            // entries than the row had set.
            if (this.colors is object && this.colors.Count > 0)
                Utils.SerializeProperty(info, "Colors", this.Colors.ToArray());

            if (this.ShouldSerializeLabelText())
                Utils.SerializeProperty(info, "LabelText", this.LabelText);

            if (this.ShouldSerializeStyle())
                Utils.SerializeProperty(info, "Style", this.Style);

            if (this.ShouldSerializeSingleRowButtonText())
                Utils.SerializeProperty(info, "SingleRowButtonText", this.SingleRowButtonText);

            if (this.ShouldSerializeSingleRowButtonColor())
                Utils.SerializeProperty(info, "SingleRowButtonColor", this.SingleRowButtonColor);
        }

        /// <summary>
        /// Implements ISerializable
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Implements IDeserializationCallback
        /// </summary>
        /// <param name="sender">The object that initiated the callback</param>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            this.OnDeserialization();
        }

        /// <summary>
        /// Resets the row to its default state
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // The list is dropped, not cleared, so the next VerifyColors rebuilds it at the
            // current column count.
            this.colors = null;

            this.ResetLabelText();
        }

        internal override bool ShouldSerializeHelper(bool typeConverter = false)
        {
            // Colors, label text, style and the single-button settings extend the base check. The type converter relies on this
            // result to decide whether the constructor alone describes the row.
            return base.ShouldSerializeHelper(typeConverter) || this.ShouldSerializeColors() || this.ShouldSerializeLabelText()
                || this.ShouldSerializeStyle() || this.ShouldSerializeSingleRowButtonText() || this.ShouldSerializeSingleRowButtonColor();
        }

        internal bool HasSeparator
        {
            get
            {
                // A label of exactly "-" marks a separator and is compared ordinally. Both
                // HasLabel and the separator check depend on this value.
                return string.Compare("-", this.labelText) == 0;
            }
        }

        private List<Color> Colors
        {
            get
            {
                // Reading through this property sizes the list to the palette's column count
                // whenever a palette is attached.
                this.VerifyColors();
                return this.colors;
            }
        }

        /// <summary>
        /// Indicates whether this row has a label
        /// </summary>
        internal bool HasLabel
        {
            get
            {
                // A separator's "-" text is not counted as a label.
                return !string.IsNullOrEmpty(this.LabelText) && !HasSeparator;
            }
        }

        internal bool IsSingleColorButton
        {
            get
            {
                // Every style except SingleColorButton, including values not listed, is treated as
                // color wells.
                return Style switch
                {
                    GridPaletteRowStyle.ColorWells => false,
                    GridPaletteRowStyle.SingleColorButton => true,
                    _ => false,
                };
            }
        }

        /// <summary>
        /// The source must be a GridPaletteRow; any other item type causes a NullReferenceException
        /// on the next access.
        /// </summary>
        internal override void InitializeFrom(GridPaletteCollectionBase<GridPaletteRow>.GridPaletteItemBase sourceItem)
        {
            base.InitializeFrom(sourceItem);

            GridPaletteRow source = sourceItem as GridPaletteRow;

            // The color list is copied, so index writes on either row do not affect the other.
            this.colors = source.colors is null ? null : new List<Color>(source.colors);

            // The colors, label, style and the single-button text and color are copied here.
            this.labelText = source.labelText;
            this.style = source.style;
            this.singleRowButtonText = source.singleRowButtonText;
            this.singleRowButtonColor = source.singleRowButtonColor;
        }

        private void ValidateIndex(int index)
        {
            this.VerifyColors();

            // This check only passes when a palette is attached. Without a palette, VerifyColors
            // returns early and a null list throws NullReferenceException on Count instead.
            if (index < 0 || index >= this.colors.Count)
                throw new IndexOutOfRangeException("Index must be between 0 and the number of columns");
        }

        /// <summary>
        /// Without a palette, the list is left as it is, and can stay null.
        /// </summary>
        internal void VerifyColors(bool removeInvalidColumns = false)
        {
            UltraPaletteInfo info = this.PaletteInfo;
            if (info is null)
                return;

            int columns = info.ColumnCount;

            if (this.colors is null)
                this.colors = new List<Color>(columns);

            // Extra colors are trimmed only on request, so shrinking the column count keeps the
            // hidden values unless a caller asks for removal.
            if (removeInvalidColumns)
            {
                while (this.colors.Count > columns)
                    this.colors.RemoveAt(this.colors.Count - 1);
            }

            // Missing cells are filled with Color.Red. For example, a row with 3 colors in an
            // 8-column palette gets 5 red cells appended.
            while (this.colors.Count < columns)
                this.colors.Add(Color.Red);
        }

        /// <summary>
        /// Description on UltraColorPalette
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_GridPaletteRow_P_LabelText")]
        public string LabelText
        {
            get
            {
                return this.labelText;
            }
            set
            {
                // Assigning an equal value raises no change notification. This holds for every
                // setter in this class.
                if (this.labelText == value)
                    return;

                this.labelText = value;

                this.NotifyPropChange(PaletteInfoPropertyIds.LabelText);
            }
        }

        /// <summary>
        /// Returns whether the LabelText should be serialized.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeLabelText()
        {
            // An empty label counts as the default, the same as null.
            return !string.IsNullOrEmpty(this.labelText);
        }

        /// <summary>
        /// Reset the LabelText to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetLabelText()
        {
            this.LabelText = null;
        }

        /// <summary>
        /// Description on UltraColorPalette
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_GridPaletteRow_P_SingleRowButtonColor")]
        public Color SingleRowButtonColor
        {
            get => this.singleRowButtonColor;
            set
            {
                if (this.singleRowButtonColor == value)
                    return;

                this.singleRowButtonColor = value;

                this.NotifyPropChange(PaletteInfoPropertyIds.SingleRowButtonColor);
            }
        }

        private Color singleRowButtonColor = Color.Red;

        /// <summary>
        /// Returns whether the SingleRowButtonColor should be serialized.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSingleRowButtonColor()
        {
            // This compares against the same Color.Red used for the field initializer and
            // ResetSingleRowButtonColor, so those three must be kept in sync.
            return !ColorSelector.IsSameColor(this.singleRowButtonColor, Color.Red);
        }

        /// <summary>
        /// Reset the SingleRowButtonColor to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetSingleRowButtonColor()
        {
            this.SingleRowButtonColor = Color.Red;
        }

        /// <summary>
        /// Description on UltraColorPalette
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_GridPaletteRow_P_SingleRowButtonText")]
        public string SingleRowButtonText
        {
            get 
            {
                return this.singleRowButtonText;
            }
            set
            {

                if (this.singleRowButtonText == value)
                    return;

                this.singleRowButtonText = value;

                this.NotifyPropChange(PaletteInfoPropertyIds.SingleRowButtonText);
            }
        }

        private string singleRowButtonText;

        /// <summary>
        /// Returns whether the SingleRowButtonText should be serialized.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSingleRowButtonText()
        {
            return !string.IsNullOrEmpty(this.singleRowButtonText);
        }

        /// <summary>
        /// Reset the SingleRowButtonText to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetSingleRowButtonText()
        {
            this.SingleRowButtonText = null;
        }

        /// <summary>
        /// Description on UltraColorPalette
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_GridPaletteRow_P_Style")]
        public GridPaletteRowStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (this.style == value)
                    return;

                this.style = value;

                this.NotifyPropChange(PaletteInfoPropertyIds.GridPaletteRowStyle);
            }
        }

        private GridPaletteRowStyle style;

        /// <summary>
        /// Returns whether the Style should be serialized.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeStyle()
        {
            // ColorWells is the default because it is the enum's zero value, which is what the
            // style field starts at.
            return this.style != GridPaletteRowStyle.ColorWells;
        }

        /// <summary>
        /// Resets the Style to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetStyle()
        {
            this.Style = GridPaletteRowStyle.ColorWells;
        }

        /// <summary>
        /// Gets or sets the color associated with a well at a specified location
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Color this[int index]
        {
            get
            {
                // ValidateIndex pads the list first, so any index below the column count can be
                // read even if it was never set.
                this.ValidateIndex(index);

                return this.colors[index];
            }
            set
            {
                this.ValidateIndex(index);

                if (this.colors[index] == value)
                    return;

                // Writing to the list directly bypasses the Colors property. Only the single Color
                // property id is raised, not one for each index.
                this.colors[index] = value;

                this.NotifyPropChange(PaletteInfoPropertyIds.Color);
            }
        }
    }
}
