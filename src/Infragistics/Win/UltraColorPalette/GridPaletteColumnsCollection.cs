/*
 * A concrete collection of grid palette columns. CreateNewItem supplies GridPaletteColumn
 * instances, and PropertyId tags every change as ColumnsCollection. Adding, removing, forwarding
 * changes and serialization all come from GridPaletteCollectionBase.
 */
using System;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraColorPalette
{
    /// <summary>
    /// A collection of GridPaletteColumn objects. This collection defines the
    /// columns in the GridPalettePage being displayed by the UltraColotPalette.
    /// </summary>
    [Serializable()]
    public class GridPaletteColumnsCollection : GridPaletteCollectionBase<GridPaletteColumn>
    {
        #region Constructors

        #region GridPaletteColumnsCollection

        internal GridPaletteColumnsCollection(int initialCapacity, UltraPaletteInfo paletteInfo)
            :
            base(initialCapacity, paletteInfo)
        {
        }

        #endregion // GridPaletteColumnsCollection

        #region GridPaletteColumnsCollection(SerializationInfo...)
        /// <summary>
        /// Deserialization constructor used by the formatter; all entry handling happens in the
        /// base constructor.
        /// </summary>
        public GridPaletteColumnsCollection(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
        }
        #endregion // GridPaletteColumnsCollection(SerializationInfo...)

        #endregion // Constructors

        #region Base Class Overrides

        #region GetObjectData

        [SecurityPermission(SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes exactly what the base writes, with no column-specific entries.
            base.GetObjectData(info, context);
        }

        #endregion // GetObjectData

        #endregion // Base Class Overrides

        #region Methods

        #region CreateNewItem

        internal override GridPaletteColumn CreateNewItem()
        {
            return new GridPaletteColumn();
        }
        #endregion // CreateNewItem

        #endregion // Methods

        #region Properties

        #region PropertyId
        /// <summary>
        /// Every add, insert, remove and clear, and every forwarded column change, is reported
        /// under this id.
        /// </summary>
        protected override Enum PropertyId
        {
            get { return PaletteInfoPropertyIds.ColumnsCollection; }
        }
        #endregion // PropertyId

        #endregion // Properties
    }
}
