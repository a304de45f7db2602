namespace Infragistics.Win.UltraColorPalette
{
    using System;
    using Infragistics.Shared;
    using System.Security.Permissions;
    using System.Runtime.Serialization;

    /// <summary>
    /// Collection of rows
    /// </summary>
    [Serializable]
    public class GridPaletteRowsCollection : GridPaletteCollectionBase<GridPaletteRow>
    {
        /// <summary>
        /// The capacity and palette are passed straight to the base class. Rows are created there
        /// through CreateNewItem.
        /// </summary>
        internal GridPaletteRowsCollection(int initialCapacity, UltraPaletteInfo paletteInfo) : base(initialCapacity, paletteInfo)
        {
        }

        /// <summary>
        /// New rows start with no colors. Their list is sized to the palette's column count the
        /// first time it is accessed.
        /// </summary>
        internal override GridPaletteRow CreateNewItem()
        {
            return new GridPaletteRow();
        }

        /// <summary>
        /// Returns the property id used for notification
        /// </summary>
        protected override Enum PropertyId => PaletteInfoPropertyIds.RowsCollection;

        /// <summary>
        /// Deserialization Constructor
        /// </summary>
        /// <param name="info">This parameter provides an ISerializable implementation with the data needed to serialize the target object.</param>
        /// <param name="context">This parameter provides the StreamingContext for the stream that is being serialized.</param>
        public GridPaletteRowsCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Serializes the collection
        /// </summary>
        /// <param name="info">This parameter provides an ISerializable implementation with the data needed to serialize the target object.</param>
        /// <param name="context">This parameter provides the StreamingContext for the stream that is being serialized.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The collection adds no data of its own, so its saved form is exactly what the base
            // class writes.
            base.GetObjectData(info, context);
        }
    }
}
