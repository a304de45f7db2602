using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using Infragistics.Win.UltraColorPalette;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    ///  Provides colored groups of pixels for the UltraColorPalette and UltraColorPicker control objects. The GridPaletteColumn provides a palette grid's column.
    /// </summary>
    /// <remarks>
    /// For information about grid palette column collections, see the GridPaletteColumnCollection.
    /// </remarks>
    /// <seealso cref="T:Infragistics.Win.UltraColorPalette.GridPaletteColumn.GridPaletteColumnTypeConverter"/>   
    /// <seealso cref="P:Infragistics.Win.UltraColorPalette.GridPaletteColumn.SpacingBefore"/>
    /// <seealso cref="P:Infragistics.Win.UltraColorPalette.GridPaletteColumn.SpacingAfter"/>
    /// <seealso cref="M:Infragistics.Win.UltraColorPalette.GridPaletteColumn.ShouldSerializeSpacingBefore()"/>
    /// <seealso cref="M:Infragistics.Win.UltraColorPalette.GridPaletteColumn.ShouldSerializeSpacingAfter()"/>
    [Serializable]
    [TypeConverter(typeof(GridPaletteColumn.GridPaletteColumnTypeConverter))]
    public class GridPaletteColumn : GridPaletteCollectionBase<GridPaletteColumn>.GridPaletteItemBase, ISerializable, IDeserializationCallback
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Infragistics.Win.UltraColorPalette.GridPaletteColumn"/> class.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraColorPalette.GridPaletteColumn"/> 
        public GridPaletteColumn() : base()
        {
        }


		/// <summary>
		/// Initialized the current instance from the specified source instance.
		/// </summary>
		/// <param name="sourceItem">The source instance.</param>
		internal override void InitializeFrom( GridPaletteCollectionBase<GridPaletteColumn>.GridPaletteItemBase sourceItem )
		{
			base.InitializeFrom( sourceItem );		
		}


		#endregion Constructor

        #region Serialization Related

        /// <summary>
        /// The deserialization constructor
        /// </summary>
        /// <param name="info">The serialization info</param>
        /// <param name="context">The serialization streaming context</param>
        public GridPaletteColumn(SerializationInfo info, StreamingContext context)
        {
            // Entries with other names are ignored. GetObjectData writes only non-default values,
            // so a missing entry leaves that member at its freshly constructed value.
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == GridPaletteColumn.TagSerializationName)
                {
                    // Tag is read straight into its backing field, while the spacing values go
                    // through their property setters.
                    Utils.DeserializeProperty(entry, ref this.tagValue);
                }
                else if (entry.Name == "SpacingBefore")
                {
                    this.SpacingBefore = Utils.DeserializeProperty(entry, SpacingBefore);
                }
                else if (entry.Name == "SpacingAfter")
                {
                    this.SpacingAfter = Utils.DeserializeProperty(entry, SpacingAfter);
                }
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Called during serialization
        /// </summary>
        /// <param name="info">The serialization information</param>
        /// <param name="context">The serialization context</param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			// The explicit interface member forwards to the protected override so derived classes
			// can add their own entries.
			this.GetObjectData( info, context );
        }

		/// <summary>
		/// Called during serialization
		/// </summary>
		/// <param name="info">The serialization information</param>
		/// <param name="context">The serialization context</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // Each entry name written here must match the name read by the deserialization
            // constructor, or that value is silently lost on load.
            if ( this.ShouldSerializeSpacingBefore() )
                Utils.SerializeProperty(info, "SpacingBefore", this.SpacingBefore);

            if ( this.ShouldSerializeSpacingAfter() )
                Utils.SerializeProperty(info, "SpacingAfter", this.SpacingAfter);

            if ( this.ShouldSerializeTag() )
                Utils.SerializeProperty(info, TagSerializationName, this.Tag);
        }
		#endregion ISerializable Members

		#endregion Serialization Related

        #region IDeserializationCallback Members

        /// <summary>
        /// The formatter runs this after the whole object graph has been deserialized, so the work
        /// in OnDeserialization can rely on other objects in the graph.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            this.OnDeserialization();
        }
        #endregion

        #region GridPaletteColumnTypeConverter<Class>

        /// <summary>
        /// Provides a customized, type-specific converter with specialized methods for changing the format of the GridPaletteColumn class's values to or from another format.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraColorPalette.GridPaletteColumn"/>
        public sealed class GridPaletteColumnTypeConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Determines whether this converter can convert an object to the specified type.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Supporting InstanceDescriptor is what lets the form designer generate code that
                // recreates a column.
                if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
                    return true;

                return base.CanConvertTo( context, destinationType );
            }

            /// <summary>
            /// Converts the given value object to the specified destination type.
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <param name="destinationType"></param>
            /// <returns></returns>
            public override object ConvertTo(
                ITypeDescriptorContext context,
                System.Globalization.CultureInfo culture,
                object value,
                Type destinationType )
            {
                // The null check comes first because the comparisons below would not reject a null
                // destination type.
                if ( destinationType == null )
                {
                    throw new ArgumentNullException( SR.GetString( "LE_ArgumentNullException_20" ) );
                }

                if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor )
                    && value is GridPaletteColumn )
                {
                    GridPaletteColumn source = (GridPaletteColumn)value;

                    // The argument types and values must stay the same length and order, because
                    // InstanceDescriptor pairs them with the constructor's parameters.
                    List<Type> argumentTypes = new List<Type>();
                    List<object> argumentValues = new List<object>();

                    // Both lists are empty, so this looks up the parameterless constructor on the
                    // runtime type, which may be a derived type. If that type has none, the result
                    // is null and the base converter handles the conversion.
                    System.Reflection.ConstructorInfo constructor = source.GetType().GetConstructor( argumentTypes.ToArray() );
                    if ( constructor != null )
                    {
                        // isComplete is true only when the helper reports nothing to serialize.
                        // Otherwise the designer emits the constructor call and then writes the
                        // remaining property settings as separate statements.
                        bool isComplete = ( !source.ShouldSerializeHelper( true ) );
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor( constructor, argumentValues.ToArray(), isComplete );
                    }
                }

                // Other destination types, or values that are not columns, fall through to
                // ExpandableObjectConverter.
                return base.ConvertTo( context, culture, value, destinationType );
            }
        }

        #endregion // GridPaletteColumnTypeConverter
    }
}
