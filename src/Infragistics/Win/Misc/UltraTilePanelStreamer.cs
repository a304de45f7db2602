/*
 * Carries UltraTilePanel settings through .NET serialization. A streamer built for a live panel
 * writes nothing itself and leaves GetObjectData to the panel. A streamer rebuilt by the
 * serialization runtime reads each named entry into the matching internal field. Fields with no
 * matching entry keep the defaults given in their declarations.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Class used for serialization.
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public sealed class UltraTilePanelStreamer : ISerializable
    {
        /// <summary>
        /// Set only by the internal constructor; a deserialized streamer leaves it null.
        /// </summary>
        private UltraTilePanel tilePanel;
  
        internal AppearancesCollection appearances;
        internal AppearancesManager appearancesManager;
        /// <summary>
        /// These initializers are the values a deserialized streamer keeps when the stream has no
        /// entry for the property: animations on, and the panel's default back color and minimum
        /// tile size.
        /// </summary>
        internal bool animationsEnabled = true;
        internal Color backColorInternal = UltraTilePanel.DefaultBackColorInternal;
        internal UIElementBorderStyle borderStyle;
        internal UIElementBorderStyle dropAreaBorderStyle;
        internal UIElementBorderStyle emptyTileAreaBorderStyle;
        internal TileOrientation largeTileOrientation;
        internal LargeTilePosition largeTilePosition;
        internal int maximumColumns;
        internal int maximumRows;
        internal int maximumVisibleLargeTiles;
        internal int minimumColumns;
        internal int minimumRows;
        internal Size minimumTileSize = UltraTilePanel.DefaultMinimumTileSize;
        internal ScrollBarLook scrollBarLook;
        internal TileCollection tiles;
        internal UltraTileSettings tileSettings;

        internal UltraTilePanelStreamer(UltraTilePanel tilePanel)
        {
            this.tilePanel = tilePanel;
        }

        /// <summary>
        /// The standard ISerializable deserialization constructor, called by the formatter.
        /// </summary>
        private UltraTilePanelStreamer(SerializationInfo info, StreamingContext context)
        {
            // Iterates (Enumerates) through the serializable items in the SerializationInfo object.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                // Gets the current entry
                SerializationEntry current = enumerator.Current;

                //Parses the serialized entry into one of the streamer properties.
				string name = current.Name;				
				// Entries are matched by exact name. Unknown names are ignored, and if a name
				// occurs twice the later entry overwrites the earlier one. Each call passes the
				// field's current value as the third argument to Utils.DeserializeProperty.
				switch (name) 
				{
					// Object-valued entries such as the tile collection, appearances and settings
					// are stored as returned and stay null when the stream has no entry for them.
					case "Tiles":
						this.tiles = (Infragistics.Win.Misc.TileCollection)Utils.DeserializeProperty( current, typeof(Infragistics.Win.Misc.TileCollection), this.tiles);
						break;
					case "AppearancesManager":
						this.appearancesManager = (Infragistics.Win.AppearancesManager)Utils.DeserializeProperty( current, typeof(Infragistics.Win.AppearancesManager), this.appearancesManager);
						break;
					case "DropAreaBorderStyle":
						this.dropAreaBorderStyle = (Infragistics.Win.UIElementBorderStyle)Utils.DeserializeProperty( current, typeof(Infragistics.Win.UIElementBorderStyle), this.dropAreaBorderStyle);
						break;
					case "BorderStyle":
						this.borderStyle = (Infragistics.Win.UIElementBorderStyle)Utils.DeserializeProperty( current, typeof(Infragistics.Win.UIElementBorderStyle), this.borderStyle);
						break;
					case "MinimumColumns":
						this.minimumColumns = (int)Utils.DeserializeProperty( current, typeof(int), this.minimumColumns);
						break;
					case "MaximumRows":
						this.maximumRows = (int)Utils.DeserializeProperty( current, typeof(int), this.maximumRows);
						break;
					case "TileSettings":
						this.tileSettings = (Infragistics.Win.Misc.UltraTileSettings)Utils.DeserializeProperty( current, typeof(Infragistics.Win.Misc.UltraTileSettings), this.tileSettings);
						break;
					case "ScrollBarLook":
						this.scrollBarLook = (Infragistics.Win.UltraWinScrollBar.ScrollBarLook)Utils.DeserializeProperty( current, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarLook), this.scrollBarLook);
						break;
					case "MaximumVisibleLargeTiles":
						this.maximumVisibleLargeTiles = (int)Utils.DeserializeProperty( current, typeof(int), this.maximumVisibleLargeTiles);
						break;
					case "EmptyTileAreaBorderStyle":
						this.emptyTileAreaBorderStyle = (Infragistics.Win.UIElementBorderStyle)Utils.DeserializeProperty( current, typeof(Infragistics.Win.UIElementBorderStyle), this.emptyTileAreaBorderStyle);
						break;
					case "BackColorInternal":
						this.backColorInternal = (System.Drawing.Color)Utils.DeserializeProperty( current, typeof(System.Drawing.Color), this.backColorInternal);
						break;
					case "MinimumRows":
						this.minimumRows = (int)Utils.DeserializeProperty( current, typeof(int), this.minimumRows);
						break;
					case "LargeTilePosition":
						this.largeTilePosition = (Infragistics.Win.Misc.LargeTilePosition)Utils.DeserializeProperty( current, typeof(Infragistics.Win.Misc.LargeTilePosition), this.largeTilePosition);
						break;
					case "MaximumColumns":
						this.maximumColumns = (int)Utils.DeserializeProperty( current, typeof(int), this.maximumColumns);
						break;
					case "Appearances":
						this.appearances = (Infragistics.Win.AppearancesCollection)Utils.DeserializeProperty( current, typeof(Infragistics.Win.AppearancesCollection), this.appearances);
						break;
					case "LargeTileOrientation":
						this.largeTileOrientation = (Infragistics.Win.Misc.TileOrientation)Utils.DeserializeProperty( current, typeof(Infragistics.Win.Misc.TileOrientation), this.largeTileOrientation);
						break;
					case "MinimumTileSize":
						this.minimumTileSize = (System.Drawing.Size)Utils.DeserializeProperty( current, typeof(System.Drawing.Size), this.minimumTileSize);
						break;
					case "AnimationsEnabled":
						this.animationsEnabled = (bool)Utils.DeserializeProperty( current, typeof(bool), this.animationsEnabled);
						break;
				}
            }
        }

        /// <summary>
        /// For infragistics internal use only.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A streamer without a panel, such as one created by deserialization, contributes no
            // data.
            if (this.tilePanel == null)
                return;

            // All writing is done by the panel, so the entry names it writes must match the case
            // labels in the deserialization constructor for a round trip to restore each property.
            this.tilePanel.GetObjectData(info, context);
        }
    }
}
