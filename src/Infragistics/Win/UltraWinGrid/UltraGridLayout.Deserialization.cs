/*
 * Rebuilds an UltraGridLayout from binary-serialized data and offers Load overloads that start
 * that process from a file or stream. Load(string) opens the file read-only and passes it to
 * Load(Stream), which adds PropertyCategories.All. Load(Stream, PropertyCategories) builds a
 * BinaryFormatter whose StreamingContext carries the chosen categories and hands it to LoadHelper.
 * When the deserialization constructor runs, it reads those categories back from the context to
 * decide which collections to take from the stream. The constructor first sets field defaults and
 * calls Reset, then copies each serialized entry over them, matching entries by name.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout : KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, ISerializable, IImageListProvider, ISupportPresets
    {
        /// <summary>
        /// Deserialization constructor for ISerializable, run by the formatter rather than by
        /// callers. The field defaults are set before Reset is called, and Reset runs before any
        /// entry is read, so a value found in the stream takes precedence over both.
        /// </summary>
        protected UltraGridLayout(SerializationInfo info, StreamingContext context)
        {
            // Set default values
            this.maxBandDepth = 100;
            this.maxBandDepthCurrentlyEnforced = 100;
            this.columnScrollbarSmallChange = 30;
            this.useScrollWindow = UseScrollWindow.Both;
            this.scrollBounds = ScrollBounds.ScrollToLastItem;

            this.propertyCache = new StylePropertyCache(89);
            this.needToVerifyColSpan = true;
            this.sortedBandsVersion = Int32.MinValue;
            this.selectionOverlayColor = Color.Empty;
            this.selectionOverlayBorderColor = Color.Empty;
            this.selectionOverlayBorderThickness = -1;
            this.defaultSelectedBackColor = SystemColors.Highlight;
            this.defaultSelectedForeColor = SystemColors.HighlightText;
            this.allowCancelAsyncExport = true;
            this.noDataSourceMessageText = string.Empty;
            this.showDeleteRowsPrompt = true;
            this.drawSequence = 1;
            this.lastPaintRect = Rectangle.Empty;

            // without categories in the context, every category is loaded
            PropertyCategories categories = context.Context is PropertyCategories ? (PropertyCategories)context.Context : (PropertyCategories)(-1);

            this.Reset();

            // Entries are applied in the order the enumerator returns them, so if two entries
            // touch the same setting, the later one wins. This applies to AutoFitColumns and
            // AutoFitStyle.
            SerializationInfoEnumerator e = info.GetEnumerator();

            while (e.MoveNext())
            {
                System.Runtime.Serialization.SerializationEntry entry = e.Current;

                // Entries whose stored type is AppearanceHolder are keyed by position instead of
                // by property name. Their name is the index into AppearanceHolders.
                if (typeof(AppearanceHolder) == entry.ObjectType)
                {
                    // Int32.Parse throws FormatException on a name that is not an integer, so the
                    // whole constructor fails for such an entry rather than skipping it.
                    int index = Int32.Parse(entry.Name);
                    AppearanceHolder holder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);

					// Added stronger checks on index (also make sure index is >= 0)
                    if (holder != null && index >= 0 && index < this.AppearanceHolders.Length)
                        this.AppearanceHolders[index] = holder;
                }
                else
                {
                    string name = entry.Name;

					// Any name not listed in this switch falls through without effect, so unknown
					// entries in the stream are ignored.
					switch (name)
					{
						case "Key":
							this.Key = (String)Utils.DeserializeProperty(entry, typeof(String), this.Key);
							break;
						case TagSerializationName:
							this.DeserializeTag(entry);
							break;
						// Maps the boolean AutoFitColumns entry onto autoFitStyle. The third
						// argument is true only when the current style is ResizeAllColumns. A
						// result of true becomes ResizeAllColumns, and false becomes None, so any
						// other style is replaced.
						case "AutoFitColumns":
							bool autoFitCols = (bool) Utils.DeserializeProperty (entry, typeof (bool), this.autoFitStyle == Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns ? true : false);
							this.autoFitStyle = autoFitCols ? Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns : Infragistics.Win.UltraWinGrid.AutoFitStyle.None;
							break;
						case "AutoFitStyle":
							this.autoFitStyle = (AutoFitStyle)Utils.DeserializeProperty (entry, typeof (AutoFitStyle), this.autoFitStyle);
							break;
						case "BorderStyle":
							this.BorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty (entry, typeof (UIElementBorderStyle), this.BorderStyle);
							break;
						case "BorderStyleCaption":
							this.BorderStyleCaption = (UIElementBorderStyle)Utils.DeserializeProperty (entry, typeof (UIElementBorderStyle), this.BorderStyleCaption);
							break;
						case "InterBandSpacing":
							this.InterBandSpacing = (int) Utils.DeserializeProperty (entry, typeof (int), this.InterBandSpacing);
							break;
						case "MaxColScrollRegions":
							this.MaxColScrollRegions = (int) Utils.DeserializeProperty (entry, typeof (int), this.MaxColScrollRegions);
							break;
						case "MaxRowScrollRegions":
							this.MaxRowScrollRegions = (int) Utils.DeserializeProperty (entry, typeof (int), this.MaxRowScrollRegions);
							break;
						// A NullText entry is recognised so that it is consumed, but its value is
						// discarded.
						case "NullText":
							// ignored
							break;
						case "RowConnectorColor":
							this.RowConnectorColor = (Color) Utils.DeserializeProperty (entry, typeof (Color), this.RowConnectorColor);
							break;
						case "RowConnectorStyle":
							this.RowConnectorStyle = (RowConnectorStyle)Utils.DeserializeProperty (entry, typeof (RowConnectorStyle), this.RowConnectorStyle);
							break;
						case "TabNavigation":
							this.TabNavigation = (TabNavigation)Utils.DeserializeProperty (entry, typeof (TabNavigation), this.TabNavigation);
							break;
						case "ViewStyle":
							this.ViewStyle = (ViewStyle)Utils.DeserializeProperty (entry, typeof (ViewStyle), this.ViewStyle);
							break;
						case "ViewStyleBand":
							this.ViewStyleBand = (ViewStyleBand)Utils.DeserializeProperty (entry, typeof (ViewStyleBand), this.ViewStyleBand);
							break;
						case "Scrollbars":
							this.Scrollbars = (Scrollbars)Utils.DeserializeProperty (entry, typeof (Scrollbars), this.Scrollbars);
							break;
						// Appearances, Bands, ColScrollRegions, RowScrollRegions and ValueLists
						// are the only entries filtered by the categories. All other entries are
						// applied whatever categories were requested.
						case "Appearances":
							if ( (categories & PropertyCategories.AppearanceCollection) == 0 )
								break;

							this.appearances = (AppearancesCollection)Utils.DeserializeProperty( entry, typeof(AppearancesCollection), null );

							this.appearances = (AppearancesCollection)entry.Value;
							break;
						// AddNewBox, GroupByBox, Override and ScrollBarLook pass null as the third
						// argument. They are assigned straight to their fields, replacing the
						// objects present after Reset.
						case "AddNewBox":
							this.addNewBox = (AddNewBox)Utils.DeserializeProperty (entry, typeof (AddNewBox), null);
							break;
						case "GroupByBox":
							this.groupByBox = (GroupByBox)Utils.DeserializeProperty (entry, typeof (GroupByBox), null);
							break;
						case "Bands":
							if ( (categories & PropertyCategories.Bands) == 0 )
								break;

                            this.bands = (BandsCollection)Utils.DeserializeProperty( entry, typeof(BandsCollection), null );
							break;
						case "ColScrollRegions":
							if ( (categories & PropertyCategories.ColScrollRegions) == 0 )
								break;

							// Detaches the change handler from the collection being replaced
							// before the field is reassigned. After that, the previous collection
							// no longer calls SubObjectPropChangeHandler.
							if ( this.colScrollRegions != null )
								this.colScrollRegions.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                            this.colScrollRegions = (ColScrollRegionsCollection)Utils.DeserializeProperty( entry, typeof(ColScrollRegionsCollection), null );

							// If deserialization gives null, the field stays null and no handler
							// is attached.
							if ( this.colScrollRegions == null )
								break;

							// Subscribes to the new collection so that changes inside it reach
							// this layout through SubObjectPropChangeHandler.
							this.colScrollRegions.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
							break;
						case "RowScrollRegions":
							if ( (categories & PropertyCategories.RowScrollRegions) == 0 )
								break;

							// Same handler swap as for the column scroll regions: detach from the
							// old collection, deserialize, then attach only when the result is
							// non-null.
							if ( this.rowScrollRegions != null )
								this.rowScrollRegions.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                            this.rowScrollRegions = (RowScrollRegionsCollection)Utils.DeserializeProperty( entry, typeof(RowScrollRegionsCollection), null );

							if ( this.rowScrollRegions == null )
								break;

							this.rowScrollRegions.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
							break;
						case "ValueLists":
							if ( (categories & PropertyCategories.ValueLists) == 0 )
								break;

                            this.valuelists = (ValueListsCollection)Utils.DeserializeProperty( entry, typeof(ValueListsCollection), null );
							break;
						case "Override":
							this.overrideObj = (UltraGridOverride)Utils.DeserializeProperty (entry, typeof (UltraGridOverride), null);
							break;
						case "ScrollBarLook":
							this.scrollbarLook = (ScrollBarLook)Utils.DeserializeProperty (entry, typeof (ScrollBarLook), null);
							break;
						// Only maxBandDepth is read here; maxBandDepthCurrentlyEnforced keeps the
						// value of 100 assigned at the top of the constructor, unless Reset
						// changes it.
						case "MaxBandDepth":
							this.maxBandDepth = (int) Utils.DeserializeProperty (entry, typeof (int), this.maxBandDepth);
							break;
						case "PriorityScrolling":
							this.priorityScrolling = (bool) Utils.DeserializeProperty (entry, typeof (bool), this.priorityScrolling);
							break;
						case "ScrollStyle":
							this.scrollStyle = (ScrollStyle)Utils.DeserializeProperty (entry, typeof (ScrollStyle), this.scrollStyle);
							break;
						// Image entries are assigned through their public properties with null as
						// the third argument, unlike the value-type settings, which pass the
						// current field value.
						case "SummaryButtonImage":
                            this.SummaryButtonImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "FilterDropDownButtonImage":
                            this.FilterDropDownButtonImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "FilterDropDownButtonImageActive":
                            this.FilterDropDownButtonImageActive = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );

							break;
						case "UseFixedHeaders":
							this.useFixedHeaders = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.useFixedHeaders );
							break;
						case "FixedHeaderOnImage":
                            this.FixedHeaderOnImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "FixedHeaderOffImage":
                            this.FixedHeaderOffImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "FixedRowOnImage":
                            this.FixedRowOnImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "FixedRowOffImage":
                            this.FixedRowOffImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "ColumnScrollbarSmallChange":
							this.columnScrollbarSmallChange = (int) Utils.DeserializeProperty (entry, typeof (int), this.columnScrollbarSmallChange);
							break;
						case "UseScrollWindow":
							this.useScrollWindow = (UseScrollWindow)Utils.DeserializeProperty (entry, typeof (UseScrollWindow), this.useScrollWindow);
							break;
						case "ScrollBounds":
							this.scrollBounds = (ScrollBounds)Utils.DeserializeProperty (entry, typeof (ScrollBounds), this.scrollBounds);
							break;
						case "LoadStyle":
							this.loadStyle = (LoadStyle)Utils.DeserializeProperty (entry, typeof (LoadStyle), this.loadStyle);
							break;
						case "CaptionVisible":
							this.captionVisible = (DefaultableBoolean)Utils.DeserializeProperty (entry, typeof (DefaultableBoolean), this.captionVisible);
							break;
						case "NewColumnLoadStyle":
							this.newColumnLoadStyle = (NewColumnLoadStyle)Utils.DeserializeProperty (entry, typeof (NewColumnLoadStyle), this.newColumnLoadStyle);
							break;
						case "NewBandLoadStyle":
							this.newBandLoadStyle = (NewBandLoadStyle)Utils.DeserializeProperty (entry, typeof (NewBandLoadStyle), this.newBandLoadStyle);
							break;
						case "ColumnChooserEnabled":
							this.columnChooserEnabled = (DefaultableBoolean)Utils.DeserializeProperty (entry, typeof (DefaultableBoolean), this.columnChooserEnabled);
							break;
						case "EmptyRowSettings":
							this.emptyRowSettings = (EmptyRowSettings)Utils.DeserializeProperty (entry, typeof (EmptyRowSettings), this.emptyRowSettings);
							break;
						case "ClipboardCellDelimiter":
							this.clipboardCellDelimiter = (String)Utils.DeserializeProperty (entry, typeof (String), this.clipboardCellDelimiter);
							break;
						case "ClipboardCellSeparator":
							this.clipboardCellSeparator = (String)Utils.DeserializeProperty (entry, typeof (String), this.clipboardCellSeparator);
							break;
						case "ClipboardRowSeparator":
							this.clipboardRowSeparator = (String)Utils.DeserializeProperty (entry, typeof (String), this.clipboardRowSeparator);
							break;
						case "CellHottrackInvalidationStyle":
							this.cellHottrackInvalidationStyle = (CellHottrackInvalidationStyle)Utils.DeserializeProperty (entry, typeof (CellHottrackInvalidationStyle), this.cellHottrackInvalidationStyle);
							break;
						case "AllowCardPrinting":
							this.allowCardPrinting = (AllowCardPrinting)Utils.DeserializeProperty (entry, typeof (AllowCardPrinting), this.allowCardPrinting);
							break;
						case "SelectionOverlayColor":
							this.selectionOverlayColor = (Color) Utils.DeserializeProperty (entry, typeof (Color), this.selectionOverlayColor);
							break;
						case "SelectionOverlayBorderColor":
							this.selectionOverlayBorderColor = (Color) Utils.DeserializeProperty (entry, typeof (Color), this.selectionOverlayBorderColor);
							break;
						case "SelectionOverlayBorderThickness":
							this.selectionOverlayBorderThickness = (int) Utils.DeserializeProperty (entry, typeof (int), this.selectionOverlayBorderThickness);
							break;
						// The handler is attached only when the deserialized RowSelectorImageInfo
						// is non-null. Here, unlike the scroll region cases, nothing is detached
						// from a previous instance first.
						case "RowSelectorImages":
							this.rowSelectorImages = (RowSelectorImageInfo)Utils.DeserializeProperty (entry, typeof (RowSelectorImageInfo), null);
							if (rowSelectorImages != null)
							{
								this.rowSelectorImages.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
							}
							break;
						case "DefaultSelectedBackColor":
							this.defaultSelectedBackColor = (System.Drawing.Color) Utils.DeserializeProperty (entry, typeof (System.Drawing.Color), this.defaultSelectedBackColor);
							break;
						case "DefaultSelectedForeColor":
							this.defaultSelectedForeColor = (System.Drawing.Color) Utils.DeserializeProperty (entry, typeof (System.Drawing.Color), this.defaultSelectedForeColor);
							break;
						case "SortIndicatorDescendingImage":
                            this.SortIndicatorDescendingImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "SortIndicatorAscendingImage":
                            this.SortIndicatorAscendingImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "AsyncExportCompleteImage":
                            this.AsyncExportCompleteImage = (Image) Utils.DeserializeProperty( entry, typeof( Image ), null );
							break;
						case "AllowCancelAsyncExport":
							// This case and ShowDeleteRowsPrompt pass true as the third argument
							// instead of the current field, which matches the true these fields
							// are given before Reset.
							this.AllowCancelAsyncExport = (bool) Utils.DeserializeProperty( entry, typeof( bool ), unchecked( true) );
							break;
						case "NoDataSourceMessageText":
                            this.noDataSourceMessageText = (string) Utils.DeserializeProperty( entry, typeof( string ), this.noDataSourceMessageText);
							break;
						case "NoDataSourceMessageEnabled":
                            this.noDataSourceMessageEnabled = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.noDataSourceMessageEnabled);
							break;
						case "ShowDeleteRowsPrompt":
                            // Note: I changed the default value to true to be consistent with the property default
                            //
                            this.showDeleteRowsPrompt = (bool) Utils.DeserializeProperty( entry, typeof( bool ), unchecked( true ) );
							break;
						case "BandExpansionIndicators":
							// This is the only case here that passes a fixed enum constant, None,
							// as the third argument, and it assigns through the
							// BandExpansionIndicators property rather than a field.
							this.BandExpansionIndicators = (Infragistics.Win.UltraWinGrid.BandExpansionIndicators)Utils.DeserializeProperty (entry, typeof (Infragistics.Win.UltraWinGrid.BandExpansionIndicators), Infragistics.Win.UltraWinGrid.BandExpansionIndicators.None);
							break;
					}
				}
            }
        }
        /// <summary>
        /// Loads every property category from the stream by delegating to the two-argument overload
        /// with PropertyCategories.All.
        /// </summary>
        public void Load(Stream stream)
        {
            this.Load(stream, PropertyCategories.All);
        }
        /// <summary>
        /// Opens an existing file for reading only. FileMode.Open throws if the file does not
        /// exist, before anything is loaded.
        /// </summary>
        public void Load(System.String filename)
        {
            FileStream file = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            try
            {
                // Goes through Load(Stream), so every category is loaded from the file.
                this.Load(file);
            }
            finally
            {
                // Closes the file in finally, so the handle is released even when Load throws
                // part-way.
                file.Close();
            }
        }
        /// <summary>
        /// Restricts loading to the given categories. The categories travel inside the formatter's
        /// StreamingContext, and the deserialization constructor reads them from there.
        /// </summary>
        public void Load(Stream stream, PropertyCategories propertyCategories)
        {
            // A stream that cannot be read is rejected with ArgumentException before any formatter
            // is created.
            if (stream.CanRead == false)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_181"), SR.GetString("LE_ArgumentException_334"));

            // The StreamingContext's additional-context object is propertyCategories. This is the
            // value the constructor tests with context.Context is PropertyCategories, and the
            // state is marked as Persistence.
            BinaryFormatter deserializer = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Persistence, propertyCategories));
            
            // Simple assembly format matches serialized types by assembly name without requiring
            // the exact assembly version. This lets data saved by a different build of the
            // assembly still bind.
            deserializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;            

            // The stream, the categories and the configured formatter are all passed to
            // LoadHelper, which carries out the rest of the load.
            this.LoadHelper(stream, propertyCategories, deserializer);
        }
        /// <summary>
        /// File-based form of the category-filtered load. It opens the file read-only and delegates
        /// to Load(Stream, PropertyCategories).
        /// </summary>
        public void Load(System.String filename, PropertyCategories propertyCategories)
        {
            FileStream file = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            try
            {
                this.Load(file, propertyCategories);
            }
            finally
            {
                // The finally block closes the file whether or not the filtered load succeeds.
                file.Close();
            }
        }
    }
}
