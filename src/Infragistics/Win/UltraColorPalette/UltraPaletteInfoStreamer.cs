/*
 * Carries color palette settings through .NET serialization in two directions. When writing, an
 * instance built around a palette info object hands the SerializationInfo to that object's
 * SerializationHelper. When reading, the private constructor walks the stored entries and copies
 * each one it recognizes into an internal field, keeping only the groups selected by a
 * PaletteInfoCategories flag taken from the streaming context. An instance created by
 * deserialization has no palette info, so serializing it again writes nothing.
 */
using Infragistics.Shared.Serialization;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win.UltraColorPalette
{
    #region UltraPaletteInfoStreamer

    /// <summary>
    /// Utility class for serializing/deserializing UltraPaletteInfo
    /// </summary>
    [System.Serializable()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public sealed class UltraPaletteInfoStreamer : ISerializable
    {
        #region Member Variables

        /// <summary>
        /// Set only by the internal constructor; it stays null on instances produced by the
        /// deserialization constructor.
        /// </summary>
        private UltraPaletteInfo paletteInfo;
        /// <summary>
        /// Bit flags that choose which groups of entries the deserialization constructor restores.
        /// </summary>
        private PaletteInfoCategories categories;
        /// <summary>
        /// The 16 defaults for columnWidth and rowHeight stay in place when there is no matching
        /// entry or when the PaletteItems category is excluded.
        /// </summary>
        internal int columnWidth = 16;
        internal int rowHeight = 16;
        /// <summary>
        /// RGB stays in place unless a ColorComponents entry is read under the Colors category.
        /// </summary>
        internal ColorComponents colorComponents = ColorComponents.RGB;
        /// <summary>
        /// Rows and columns stay null unless the PaletteItems category is selected and the matching
        /// entries exist.
        /// </summary>
        internal GridPaletteRowsCollection rows;
        internal GridPaletteColumnsCollection columns;
        internal AppearancesManager appearancesManager;
        /// <summary>
        /// The fields from here down keep their type's default value whenever their entry is
        /// missing or its category is not selected.
        /// </summary>
        internal UIElementBorderStyle borderStyle;
        internal DefaultableBoolean allowAlpha;
        internal ColorGrabberZoomAreaLocation colorGrabberZoomAreaLocation;
        internal CustomColorsCollection customColors;
        internal DefaultableBoolean showOptionsButton;
        internal DefaultableBoolean showColorGrabber;
        internal DefaultableBoolean showCustomColors;
        internal DefaultableBoolean showSecondaryColor;
        internal DefaultableBoolean showSwapButton;
        internal ColorPaletteViewStyle viewStyle;
        internal DefaultableBoolean showColorPreviewBox;
        internal DefaultableBoolean showHexColorTextBox;

        #endregion // Member Variables

        #region Constructor

        // For internal use only
        internal UltraPaletteInfoStreamer(UltraPaletteInfo paletteInfo, PaletteInfoCategories categories)
        {
            // Used for writing; GetObjectData never reads the stored categories and passes the
            // helper only the info and the context.
            this.paletteInfo = paletteInfo;
            this.categories = categories;
        }

        #endregion // Constructor

        #region Deserialization constructor

        /// <summary>
        /// This constructor is called by the .NET serialization infrastructure
        /// </summary>
        private UltraPaletteInfoStreamer(SerializationInfo info, StreamingContext context)
        {
            // Any other context object, including null, selects every category. For example, a
            // plain formatter with no context data restores all entries that are present.
            if (context.Context is PaletteInfoCategories)
                this.categories = (PaletteInfoCategories)context.Context;
            else
                this.categories = PaletteInfoCategories.All;

            // Each test masks the flags and compares the result with a single flag. For example,
            // with Colors | Appearance, deserializeColors and deserializeAppearance are true, and
            // the row/column and custom color tests are false.
            bool deserializeColors = PaletteInfoCategories.Colors == (this.categories & PaletteInfoCategories.Colors);
            bool deserializeAppearance = PaletteInfoCategories.Appearance == (this.categories & PaletteInfoCategories.Appearance);

            bool deserializeColumnsRowsSettings = PaletteInfoCategories.PaletteItems == (this.categories & PaletteInfoCategories.PaletteItems);

            bool deserializeCustomColorsSettings = PaletteInfoCategories.CustomColorSettings == (this.categories & PaletteInfoCategories.CustomColorSettings);

            // Entries are matched by name, in whatever order the stream holds them; names not
            // listed in the switch are passed over without error.
            foreach (SerializationEntry entry in info)
            {
                string entryName = entry.Name;

                switch (entryName)
                {
                    case "AllowAlpha":
                        {
                            // Inside the switch, continue moves on to the next entry of the
                            // foreach loop, so a skipped entry leaves the field at its default.
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.allowAlpha);
                            break;
                        }
                    case "AppearancesManager":
                        {
                            if (deserializeAppearance == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.appearancesManager);
                            break;
                        }
                    // BorderStyle is gated by the Colors flag rather than Appearance, so an
                    // Appearance-only load does not restore it.
                    case "BorderStyle":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.borderStyle);
                            break;
                        }
                    case "ColorComponents":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.colorComponents);
                            break;
                        }
                    case "ColorGrabberZoomAreaLocation":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.colorGrabberZoomAreaLocation);
                            break;
                        }
                    // ColumnWidth, Columns, RowHeight and Rows are all gated by the same
                    // PaletteItems flag, which keeps the grid's sizes and its items together.
                    case "ColumnWidth":
                        {
                            if (deserializeColumnsRowsSettings == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.columnWidth);
                            break;
                        }
                    case "Columns":
                        {
                            if (deserializeColumnsRowsSettings == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.columns);
                            break;
                        }
                    // CustomColors is the only entry gated by the CustomColorSettings flag; the
                    // ShowCustomColors toggle depends on Colors instead.
                    case "CustomColors":
                        {
                            if (deserializeCustomColorsSettings == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.customColors);
                            break;
                        }
                    case "RowHeight":
                        {
                            if (deserializeColumnsRowsSettings == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.rowHeight);
                            break;
                        }
                    case "Rows":
                        {
                            if (deserializeColumnsRowsSettings == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.rows);
                            break;
                        }
                    // The Show… and ViewStyle entries that follow are all gated by the Colors
                    // flag, like the ones above.
                    case "ShowColorGrabber":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showColorGrabber);
                            break;
                        }
                    case "ShowCustomColors":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showCustomColors);
                            break;
                        }
                    case "ShowOptionsButton":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showOptionsButton);
                            break;
                        }
                    case "ShowSecondaryColor":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showSecondaryColor);
                            break;
                        }
                    case "ShowSwapButton":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showSwapButton);
                            break;
                        }
                    case "ViewStyle":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.viewStyle);
                            break;
                        }
                    case "ShowColorPreviewBox":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showColorPreviewBox);
                            break;
                        }
                    case "ShowHexColorTextBox":
                        {
                            if (deserializeColors == false)
                                continue;

                            Utils.DeserializeProperty(entry, ref this.showHexColorTextBox);
                            break;
                        }
                }
            }
        }
        #endregion //Deserialization constructor

        #region ISerializable implementation

        /// <summary>
        /// A LinkDemand requires the immediate caller to hold the SerializationFormatter
        /// permission, so this method is meant to be reached through a serialization formatter.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // For an instance made by the deserialization constructor, paletteInfo is null and the
            // SerializationInfo is left with no entries.
            if (this.paletteInfo == null)
                return;

            // The palette info decides which entries are written and what they are named; the
            // reading side above only recognizes the names listed in its switch.
            this.paletteInfo.SerializationHelper(info, context);
        }

        #endregion //ISerializable implementation
    }
    #endregion // UltraPaletteInfoStreamer
}
