using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// Used internally to hold and cache measurement info about <see cref="ValueListItem"/> objects.
	/// </summary>
	internal class ValueListItemMetrics
	{
		#region constants

		internal static readonly Size imagePadding = new Size(0, 1);    // the padding applied to item images (in logical pixels)
		internal const string genericHeightMeasurementString = "Wj";   // logical item for measuring item height
		internal const int textMeasurementErrorCorrection = 2;          // string measuring returns inaccurate results - adding this number to result
		// gets rid of eliptis in the item text
		internal const int mruDividerHeight = 5;                        // the height of the MRU divider element

		#endregion // constants
		#region fields

		private ValueList valueList;
		Hashtable valueListItemSizeCache;
		Control cachedValueListOwnerControl;
		EmbeddableElementDisplayStyle		lastCachedDisplayStyle;
		FontData							lastOwnerFontData;
		bool								lastTouchModeEnabled;
		private Tuple<bool, int> cachedItemHeightInfo; // Cache the most recently calculated item height info.
		#endregion // fields
		#region ctor/dispose

		/// <summary>
		/// Throws ArgumentNullException when valueList is null. Hooks the owner control's
		/// FontChanged only if an owner control exists at construction time; a later owner is
		/// hooked by the ValueListItemsSizeCache getter.
		/// </summary>
		public ValueListItemMetrics(ValueList valueList)
		{
			if (valueList == null)
				throw new ArgumentNullException("valueList");

			// validate and hold onto the valuelist reference
			this.valueList = valueList;

			// subscribe to sub obj prop changes
			this.HookPropertyChanged(true);

			// If the owner is specified, hook the font changed event
            IValueListOwner owner = this.valueList.Owner;
            if (owner != null && owner.Control != null)
                this.HookFontChanged(owner.Control, true);
		}

        /// <summary>
        /// Always removes the handler before adding it, so calling this twice with true never
        /// leaves two subscriptions and calling it with false is harmless when nothing was hooked.
        /// </summary>
        private void HookPropertyChanged(bool hook)
        {
            SubObjectPropChangeEventHandler sopcEventHandler = new SubObjectPropChangeEventHandler(valueList_SubObjectPropChanged);
            valueList.SubObjectPropChanged -= sopcEventHandler;
            if (hook)
            {
                valueList.SubObjectPropChanged += sopcEventHandler;
            }
        }

        /// <summary>
        /// Any sub-object property change may alter item heights, so the cached fixed-height answer
        /// is dropped and recomputed on the next GetItemHeightInfo call.
        /// </summary>
        private void valueList_SubObjectPropChanged(PropChangeInfo propChange)
        {
            this.cachedItemHeightInfo = null;
        }

		/// <summary>
		/// Only unhooks SubObjectPropChanged; the FontChanged handler on the owner control stays
		/// attached.
		/// </summary>
		internal void Dispose()
		{
            this.HookPropertyChanged(false);
		}

		#endregion // ctor/dispose
		#region Private methods for event handling and hooking

		private void HookFontChanged(System.Windows.Forms.Control control, bool hook)
		{
			if (null == control)
				return;

			if (hook)
				control.FontChanged += new EventHandler(OnValueListOwnerControlFontChanged);
			else
				control.FontChanged -= new EventHandler(OnValueListOwnerControlFontChanged);
		}

		/// <summary>
		/// Added or removed items only dirty their own cache entry; every other change type resets
		/// all entries, because sorting, clearing or autofit can leave entries for items that are
		/// no longer present.
		/// </summary>
		internal void OnValueListItemsCollectionContentsChanged(object sender, ValueListChangedEventArgs e)
		{
			ValueListChangeType changeType = e.ChangeType;

			if (changeType == ValueListChangeType.ItemAdded || changeType == ValueListChangeType.ItemRemoved)
            {
				this.DirtyCachedValueListItemSize(e.ValueListItem);
            }
			else
            {
				// This needs to happen if the items collection is cleared or refreshed and it
				// also needs to happen if sorted or the window is resized and they are using
				// autofit as both these may result in items not being present that were before.
				//
				this.InitializeValueListItemsSizeCache(true);

				// If the value list items have changed, then the drop down should
				// be closed.
				// 
				if (this.valueList.HasDropDownControlBeenCreated && this.valueList.DropDown.IsDroppedDown)
					this.valueList.DropDown.DoCloseUp();
            }

			// If the drop down is still shown, dirty its child elements.
			//
			if ( this.valueList.HasDropDownControlBeenCreated && this.valueList.DropDown.IsDroppedDown )
				this.valueList.DropDown.UIElement.DirtyChildElements( );
		}

		/// <summary>
		/// Both the fixed-height answer and every cached item size depend on the owner font, so
		/// both are invalidated together.
		/// </summary>
		private void OnValueListOwnerControlFontChanged(object sender, EventArgs e)
		{
			this.ResetCachedItemHeightInfo();

			// rebuild the value list item size cache
			this.InitializeValueListItemsSizeCache(false);
		}

		#endregion Private methods for event handling and hooking

		#region Internal methods for dealing with and updating cached item sizes

		/// <summary>
		/// An item-level change dirties just that item when its text, value or font changed; a
		/// list-level font or display style change zeroes every entry but keeps the keys.
		/// </summary>
		internal void OnValueListPropertyChanged(PropChangeInfo propChangeInfo)
		{
			ValueListItem item = propChangeInfo.FindSource(typeof(ValueListItem)) as ValueListItem;
			ValueList vl = propChangeInfo.FindSource(typeof(ValueList)) as ValueList;

			if (item != null)
			{
				bool dataValuePropId = propChangeInfo.FindPropId(ValueListPropIds.DataValue) != null;
				bool displayValuePropId = propChangeInfo.FindPropId(ValueListPropIds.DisplayText) != null;
				bool fontDataPropId = propChangeInfo.FindPropId(AppearancePropIds.FontData) != null;

				// if any of the values are set to true, then we need to update the size cache
				if (fontDataPropId || displayValuePropId || dataValuePropId)
					this.DirtyCachedValueListItemSize(item);
			}
			else if (vl != null)
			{
				bool fontPropId = propChangeInfo.FindPropId(AppearancePropIds.FontData) != null;
				bool displayStylePropId = propChangeInfo.FindPropId(ValueListPropIds.DisplayStyle) != null;

				if (fontPropId || displayStylePropId)
					this.InitializeValueListItemsSizeCache(false);
			}
		}

		/// <summary>
		/// Initializes the ValueListItem size cache.
		/// </summary>
		/// <param name="rebuild">When true the collection is cleared before initializing the size entries and each ValueListItem's size is calculated again.</param>
		internal void InitializeValueListItemsSizeCache(bool rebuild)
		{
			// Each value list item gets a size entry in the cache, so when a drop down is
			// displayed, it can easily and quickly access the appropriate size values for each valuelist item.
			// This is cleared and recalculated or zeroed out when editing items or values, etc.
			ValueListItemsCollection list = this.valueList.ValueListItems;

			// The size cache may have not been initialized at this point. Hence create the item size cache.
			//
			Hashtable sizeCache = valueListItemSizeCache != null ? valueListItemSizeCache : this.ValueListItemsSizeCache;

			// With rebuild the table is emptied first, which drops entries for items no longer in
			// the collection; without it stale keys stay and only current items are zeroed.
			if (rebuild)
				sizeCache.Clear();

			for (int i = 0, count = list.Count; i < count; ++i)
			{
				ValueListItem item = list[i];

				// Hashtable.Add throws on a duplicate key, so on a rebuild every item must be new;
				// a collection holding the same item twice would throw here.
				if (false == rebuild && sizeCache.Contains(item))
					sizeCache[item] = Size.Empty;
				else
					sizeCache.Add(item, Size.Empty);
			}

			// Dirty the scroll manager so we don't calculate all the metrics until we actually need it.
			//
			if ( this.valueList.HasDropDownControlBeenCreated )
				this.valueList.DropDown.ScrollManager.IsDirty = true;
		}

		/// <summary>
		/// Keeps the cache in step with membership: an item that left the collection loses its
		/// entry, a member without one gets an empty entry, and a member with one is zeroed so it
		/// is measured again. Null items only dirty the scroll manager.
		/// </summary>
		private void DirtyCachedValueListItemSize(ValueListItem item)
		{
			if (item != null)
			{
				ValueListItemsCollection itemsCollection = this.valueList.ValueListItems;
				Hashtable sizeCache = this.ValueListItemsSizeCache;
				ValueListItemsCollection itemValueListItemsCollection = item.ValueListItemsCollection;
				bool isFriend = itemValueListItemsCollection != null && itemValueListItemsCollection == itemsCollection;

				bool hasDefaultValue = sizeCache.Contains(item);

				if (!isFriend && hasDefaultValue)
					sizeCache.Remove(item);
				else if (isFriend && !hasDefaultValue)
					sizeCache.Add(item, Size.Empty);
				else if (isFriend && hasDefaultValue)
					sizeCache[item] = Size.Empty;
			}

			// Dirty the scroll manager so we don't calculate all the metrics until we actually need it.
			//
			if ( this.valueList.HasDropDownControlBeenCreated )
				this.valueList.DropDown.ScrollManager.IsDirty = true;
		}

		#endregion // Internal methods for dealing with and updating cached item sizes
		#region GetItemSize

		/// <summary>
		/// Returns the size of the value list item at the specified index.
		/// </summary>
		/// <param name="valueListItem">The value list item for which you would like to get the size.</param>
		/// <returns>The size of the specified value list item.</returns>
		public Size GetItemSize(ValueListItem valueListItem)
		{
			return this.GetItemSize( valueListItem, 0 );
		}

		// Takes in a start index and treats that as the index of the item being passed in.
		// This way we avoid a linear search for each item when looping over large
		// numbers of items.
		//
		internal Size GetItemSize( ValueListItem valueListItem, int startIndex )
		{
			// validate that we have an owner that is a control for which we can grab the 
			// font. If we do not, then there is nothing we can do here so return an empty
			// size (per the docs).
			//
			IValueListOwner owner = this.valueList.Owner;
            Control ownerControlForMeasurement = owner == null ? null : owner.Control;
			if (ownerControlForMeasurement == null)
				return Size.Empty;

			// determine whether or not the cached item sizes are out-of-date. we check for
			// the cache first mainly so that we can avoid checking the owner style and font 
            // which are fairly expensive calls.
			//
			bool hasCachedSizes = this.valueListItemSizeCache != null;

			// Also look for updated touch mode.
			bool isTouchMode = ownerControlForMeasurement is IUltraControlElement && ((IUltraControlElement)ownerControlForMeasurement).MainUIElement.AreTouchMetricsEnabled;

			// The font and touch checks run only once a cache exists; the first access through
			// ValueListItemsSizeCache builds a fresh cache that has nothing stale to reset.
			if (hasCachedSizes)
			{
				bool newFonts = false;

				// calculate the font on the owner
				Font ownerFont = ownerControlForMeasurement.Font;

                // Retrieve the font data for the value list.
                AppearancePropFlags flags = AppearancePropFlags.FontData;
                AppearanceData appData = ValueList.GetResolvedAppearance( null, this.valueList, flags );
                FontData valueListFontData = appData.HasFontData ? appData.FontData : null;

                // if it has not been dirtied previously then start off by storing the this.valueList font for future 
                // comparison. 
				//
				if (this.lastOwnerFontData == null)
				{
                    // The first call only records the font as a baseline; newFonts stays false, so
                    // no reset happens until a later call sees a different font.
                    this.lastOwnerFontData = valueListFontData ?? FontData.FromFont(ownerFont);
				}
				else
				{
					// At this point, we have our default valuelist owner font and value list font
					// held locally as well as the last stored owner font and value list font - 
					// compare to decide what to do
                    if (valueListFontData != null)
                    {
						// Merge the font before comparing it to the last owner font data.
						//
						valueListFontData.MergeFont(ownerFont, false);

						// The value list font is merged with the owner font before comparing, so
						// properties left unset on the list compare as the owner's values.
						newFonts = false == this.lastOwnerFontData.IsSameFont(valueListFontData);
                    }
                    else
					    newFonts = false == this.lastOwnerFontData.IsSameAs(ownerFont);

					// update the minimal amount of data possible
					if ( valueListFontData != null )
						this.lastOwnerFontData = valueListFontData;
					else
						this.lastOwnerFontData.MergeFont(ownerFont, true);
				}

				// If the fonts or the touch mode have changed then we need to reset the cache.
				//
				bool resetCache = newFonts || isTouchMode != this.lastTouchModeEnabled;

				// Stored after the comparison so the next call detects a touch-mode toggle in
				// either direction.
				this.lastTouchModeEnabled = isTouchMode;

				if ( resetCache )
					this.InitializeValueListItemsSizeCache(false);
			}

			// get the value list item size cache
			Hashtable sizeCache = this.ValueListItemsSizeCache;

			// if the item is null then we need to return emptiness
			//
			if (valueListItem == null || sizeCache.Contains(valueListItem))
			{
				// retrieve the cached item size 
				Size itemSize = valueListItem != null ? (Size)sizeCache[valueListItem] : Size.Empty;

				// if the size isempty, then we need to calculate it
				if (itemSize.IsEmpty)
				{
					// Create a graphics object and allow calculations talk to the graphics object
					Graphics graphics = ownerControlForMeasurement.CreateGraphics();
					// Size.Empty doubles as the "not measured" marker in the cache, so an item
					// that really measures 0x0 is measured again on every call.
					Size size = Size.Empty;

					AppearancePropFlags flags = 
						AppearancePropFlags.FontName |
						AppearancePropFlags.Image |
						AppearancePropFlags.FontBold | 
						AppearancePropFlags.FontItalic |
						AppearancePropFlags.FontUnderline |
						AppearancePropFlags.FontStrikeout |
						AppearancePropFlags.FontSize;
					AppearanceData appData = ValueList.GetResolvedAppearance(valueListItem, this.valueList, flags);

					Font tempFont = null;

                    // These measurements only matter when text is displayed.
                    //
					if (valueList.DisplayStyle != ValueListDisplayStyle.Picture)
					{
						Font ownerCurrentFont = null;
						if (owner != null)
							ownerCurrentFont = ownerControlForMeasurement != null ? ownerControlForMeasurement.Font : System.Windows.Forms.Control.DefaultFont;

						// create the temporary font
						Font appDataFont = ownerCurrentFont;

						if (appData.HasFontData)
						{
							tempFont = appData.CreateFont(ownerCurrentFont);

							if (tempFont != null)
								appDataFont = tempFont;
						}

						// measure the text
						// Use the value list item's display text value instead of value.ToString.
						string measurementString = valueListItem != null ? valueListItem.DisplayString : string.Empty;

						// Empty text is measured as "Wj" so a blank item still gets the height of
						// one line of text instead of zero.
						if (measurementString.Length == 0)
							measurementString = ValueListItemMetrics.genericHeightMeasurementString;

						// A failed measurement is swallowed and leaves size at 0x0; images,
						// borders, the check box and ItemHeight are still added on top.
						try
						{
							size = Size.Ceiling(DrawUtility.MeasureString(graphics, measurementString, appDataFont, DrawUtility.GetGdiDrawStringFlags(this.valueList.Owner)));

							// text measure method currently is missing the last character in the string
							size.Width += ValueListItemMetrics.textMeasurementErrorCorrection;
						}
						catch
						{
						}
					}

					// if the client asked to display an image, we need to measure it and decide if it makes the item grow
					// in width.
					//
					if (this.valueList.DisplayPicture)
					{
						// The image is scaled to the text height measured above; in Picture
						// display style that height is 0, so GetImageSize leaves the image at its
						// natural size.
						Image image = appData.GetImage(this.valueList.Owner.ImageList);
						Size imageSize = Size.Empty;

						if (image != null)
							imageSize = this.GetImageSize(size.Height, image.Size);

						// when displaying a picture, make sure we leave some vertical padding around the displayed image. we cannot just
						// adjust the width because in vertical orientation we need just the height.
						imageSize.Height += ValueListItemMetrics.imagePadding.Height * 2;

						size.Width += imageSize.Width;
						// The image sits beside the text, so widths add but the height is the
						// larger of the two. Example: text 60x15 and a 16x16 image padded to 16x18
						// give 76x18.
						size.Height = Math.Max(size.Height, imageSize.Height);
					}

					// Get the minimum touch friendly size and pad it by that much.
					//
					if ( isTouchMode )
					{
						// In touch mode each dimension is raised to at least the touch element
						// size, never lowered.
						Size touchElemSize = TouchUtilities.GetTouchElementSize( ownerControlForMeasurement, TouchElementSizes.InfrequentUse );
						size.Width = Math.Max( size.Width, touchElemSize.Width );
						size.Height = Math.Max( size.Height, touchElemSize.Height );
					}

					// account for padding around the item and the border around the item

					// first determine the border style we will use
					UIElementBorderStyle cellBorderStyle = valueListItem != null ? valueListItem.BorderStyle : ValueListItem.GetBorderStyle(owner);

					// then determine the border sides we will use
					Border3DSide borderSides = ValueListItem.BorderSides;

					// now that we have the border info, calculate the border widths
					UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(cellBorderStyle, borderSides);

					// add the logical border widths to the overall logical size
					size.Width += borderWidths.Left + borderWidths.Right;
					// Border widths are added after the touch minimum, so touch-mode items end up
					// larger than the touch size by the border.
					size.Height += borderWidths.Top + borderWidths.Bottom;

					// account for any checkbox placement resulting in the addition of width to the item as well as
					// a potential increase in height depending on its relative size to that of the text
					this.AdjustSizeForCheckBox(ref size);

					// item heights
					int preferredHeight = this.valueList.ItemHeight;

					// A positive ItemHeight overrides the measured height, including any check box
					// or image growth, but leaves the width alone.
					if (preferredHeight > 0)
					{
						size.Height = preferredHeight;
					}

					// fire event to allow measuring of item
					// 
					if (valueListItem != null)
					{
						// Pass in the starting index. This could save
						// substantial time if the list is large.
						//
						int index = this.valueList.ValueListItems.IndexOf(valueListItem, startIndex);

						// IndexOf starts at startIndex, so callers looping in order find the item
						// at once instead of searching from the start.
						MeasureItemEventArgs args = new MeasureItemEventArgs(graphics, index, size.Height);
						args.ItemWidth = size.Width;
                        
						MeasureValueListItemEventArgs mvi = new MeasureValueListItemEventArgs(args, valueListItem, appData);

						this.valueList.FireMeasureValueListItem(mvi);

						// When a handler turns off default measuring, its width and height replace
						// the computed size completely.
						if (!mvi.DoDefaultMeasuring)
							size = new Size(mvi.MeasureItemEventArgs.ItemWidth, mvi.MeasureItemEventArgs.ItemHeight);
					}

					// cleanup
					if (tempFont != null)
						tempFont.Dispose();

					if (graphics != null)
						graphics.Dispose();
 
					// A handler that sets a zero height or width still caches an empty size, so
					// that item is remeasured and the event fires again on the next call.
					itemSize = size;

					// if we have a valid item add this size to the cache
					if (valueListItem != null)
						sizeCache[valueListItem] = itemSize;
				}

				return itemSize;
			}

			return Size.Empty; // if unable to locate the Size, we return an empty object
		}

		/// <summary>
		/// Returns the size of the item if the image will be scaled.
		/// </summary>
		/// <param name="itemHeight">The height of the item being measured.</param>
		/// <param name="imageSize">The natural size of the image being measured.</param>
		/// <returns>The size of the image after scaling it based on the <see cref="ValueList.ScaleItemImage"/> setting.</returns>
		public Size GetImageSize(int itemHeight, Size imageSize)
		{
			Size scaledImageSize = imageSize;

			// exit if we don't want to scale the image
			if (this.valueList.ScaleItemImage == ScaleImage.Never)
				return scaledImageSize;

			// Scaling happens only when the item is taller than the vertical padding of 2;
			// otherwise the natural size is returned.
			if (itemHeight > ValueListItemMetrics.imagePadding.Height + ValueListItemMetrics.imagePadding.Height)
			{
				// IfNeeded-style scaling applies only to images taller than the available height;
				// Always also enlarges small images.
				if (scaledImageSize.Height > itemHeight - ValueListItemMetrics.imagePadding.Height - ValueListItemMetrics.imagePadding.Height ||
                    this.valueList.ScaleItemImage == ScaleImage.Always)
				{
					// resize the image
					//
					scaledImageSize.Width = (int)(scaledImageSize.Width * ((itemHeight - ValueListItemMetrics.imagePadding.Height - ValueListItemMetrics.imagePadding.Height) / (double)scaledImageSize.Height));
					// Width is scaled by the same ratio as height to keep the aspect. Example:
					// item height 20 leaves 18; a 32x32 image becomes 18x18, and a 40x20 image
					// becomes 36x18.
					scaledImageSize.Height = itemHeight - ValueListItemMetrics.imagePadding.Height - ValueListItemMetrics.imagePadding.Height;
				}
			}

			return scaledImageSize;
		}

		#endregion

		#region GetItemHeightInfo
		/// <summary>
		/// Reports fixedHeight true with that height only when every item has the same height; an
		/// empty list reports fixedHeight true with height 0.
		/// </summary>
		internal void GetItemHeightInfo(out bool fixedHeight, out int itemHeight)
		{
			// Take advantage of cached height information.
			// 
			if ( null != this.cachedItemHeightInfo )
			{
				fixedHeight = this.cachedItemHeightInfo.Item1;
				itemHeight  = this.cachedItemHeightInfo.Item2;

				return;
			}

			fixedHeight = false;
			itemHeight = 0;

			ValueListItemsCollection items = this.valueList.ValueListItems;
			int count = items.Count;

			if (count == 0)
			{
				fixedHeight = true;
				return;
			}

			Size size = this.GetItemSize(items[0]);

			int height = size.Height;

			try
			{
				for (int i = 1; i < count; i++)
				{
					ValueListItem item = items[i];

					// pass in the index so the item does not need to be searched for
					//
					size = this.GetItemSize(item, i);

					int currentHeight = size.Height;

					// Returning from inside the try still runs the finally, so the "not fixed"
					// result (false, 0) is cached too.
					if (currentHeight != height)
						return;
				}

				fixedHeight = true;
				itemHeight = height;
			}
			finally
			{
                // The result is not cached without an owner, since GetItemSize returns empty sizes
                // then and the answer would be meaningless.
                if ( this.valueList.Owner != null )
                    this.cachedItemHeightInfo = new Tuple<bool, int>( fixedHeight, itemHeight );
			}
		}

		#endregion

		#region GetBorderSize

		/// <summary>
		/// Retrieves the value list border size.
		/// </summary>
		/// <param name="control">The valuelist control whose border size will be calculated</param>
		/// <returns>The size of the valuelist border</returns>
		public static Size GetBorderSize(ValueListDropDown control)
		{
			Size scrollbarSize = Size.Empty;

			ValueListDropDownUIElement element = control == null ? null : control.UIElement;

			if (element != null)
			{
				// calculate the combo's border sizes, which includes the whole scroll bar border
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(element.BorderStyle);
				scrollbarSize.Width = borderWidths.Left + borderWidths.Right;
				scrollbarSize.Height = borderWidths.Top + borderWidths.Bottom;
			}

			return scrollbarSize;
		}

		#endregion // GetBorderSize

		#region GetMruDividerHeight

		/// <summary>
		/// Returns the height of the MRU divider element.
		/// </summary>
		/// <param name="control">The valuelist control whose MRU divider size will be retrieved.</param>
		/// <returns>The height of the divider bar</returns>
		public static int GetMruDividerHeight(ValueListDropDown control)
		{
			if (control == null || !control.HasMRUItems)
				return 0;

			return ValueListItemMetrics.mruDividerHeight;
		}
		#endregion // GetMruDividerHeight

		#region GetItemAreaSize

		/// <summary>
		/// Gets the total size of the ValueListDropDown's item area. 
		/// </summary>
		/// <remarks>
		/// This excludes the borders and potential scrollbar.
		/// </remarks>
		/// <returns>The total size of the ValueListDropDown's item area</returns>
		public static Size GetItemAreaSize(ValueListDropDown control)
		{
			Size ret = Size.Empty;
			if (control != null)
			{
				// first get the logical size of the valuelist
				ret = control.Size;

				// now get the border and mru divider sizes so we can subtract it
				Size borderSizes = GetBorderSize(control);

				int mruDividerHeight = GetMruDividerHeight( control );

				ComponentRole role = control.ComponentRole;
				ValueListDropDownScrollManager scrollManager = control.ScrollManager;

				int logicalScrollbarWidth;

				if ( scrollManager != null && role != null )
				{
					ScrollBarLook sbLook = scrollManager.HasVScrollBarInfo ? scrollManager.VScrollBarInfo.GetScrollBarLookIfAllocated() : null;
					logicalScrollbarWidth = ScrollBarLook.GetVerticalScrollBarWidthResolved( control, sbLook, control.ComponentRole );
				}
				else
				{
					// When the ScrollManager is null OR the component role is null, use this
					// control to get the scroll bar width.
					logicalScrollbarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth(control);
				}

				// The scroll bar width is subtracted only when the items do not fit the full
				// control height before borders and the MRU divider are removed.
				int scrollbarWidth = control.ScrollManager.NeedsVerticalScrollbar(ret.Height) ? logicalScrollbarWidth : 0;
				ret.Width -= scrollbarWidth + borderSizes.Width;
                ret.Height -= borderSizes.Height + mruDividerHeight;
			}

			return ret;
		}
		#endregion // GetItemAreaSize

		#region AdjustSizeForCheckBox

		/// <summary>
		/// Takes into account the space that will be allocated for the checkbox along with the left/right padding of the checkbox.
		/// </summary>
		/// <param name="size">[in, out] The logical size of the valuelistitem which will be adjusted for the checkbox</param>
		internal void AdjustSizeForCheckBox(ref Size size)
		{
			// verify that we have a checkbox specified
			ValueListDropDown.CheckBoxInfo checkBoxInfo = this.valueList.CheckBoxInfo;

			if (checkBoxInfo == null)
				return;

			// validate whether or not the check box will actually be displayed. if it wont
			// then we are done
			if (checkBoxInfo.Style == CheckStyle.None)
				return;

			// calculate the alignment of the checkbox within its cell rect
			VAlign vAlign = VAlign.Middle;
			HAlign hAlign = HAlign.Left;
			AppearanceData.HVAlignFromContentAlignment(checkBoxInfo.Alignment, out hAlign, out vAlign);

			// Center alignment is treated as Left here to match GetCheckBoxRect, which puts the
			// box beside the text and not over it.
			if (hAlign == Infragistics.Win.HAlign.Center)
				hAlign = Infragistics.Win.HAlign.Left;

			// determin the amount of space needed for the checkbox with padding
			Margins padding = checkBoxInfo.Padding;
			Size checkBoxSize = checkBoxInfo.Size;
			checkBoxSize.Width += padding.Width;
			checkBoxSize.Height += padding.Height;

			size.Width += checkBoxSize.Width;
			// The box and its padding add to the width but can only raise the height.
			size.Height = System.Math.Max(size.Height, checkBoxSize.Height);
		}

		#endregion // AdjustSizeForCheckBox

		#region HasDisplayStyleChanged
		internal bool HasDisplayStyleChanged(EmbeddableElementDisplayStyle currentValue)
		{
			// Compare against the cached value.
			//
			return lastCachedDisplayStyle != currentValue;
		}
		#endregion //HasDisplayStyleChanged

		#region ResetCachedItemHeightInfo
		internal void ResetCachedItemHeightInfo()
		{
			this.cachedItemHeightInfo = null;
		}
		#endregion //ResetCachedItemHeightInfo
		
		#region GetCheckBoxRect
		// The containingRect parameter is a ref parameter so we don't need to pass the same struct inside and outside this method.
		internal Rectangle GetCheckBoxRect(ref Rectangle containingRect)
		{
			ValueListDropDown.CheckBoxInfo checkBoxInfo = this.valueList.CheckBoxInfo;
			Rectangle ret = Rectangle.Empty;

			if (checkBoxInfo == null)
				return ret;

			// if the check style is none, then return empty
			if (checkBoxInfo.Style == CheckStyle.None)
				return ret;

			Rectangle checkBoxRect = Rectangle.Empty;

			// padding can come from both renderer and the checkbox info
			Margins padding = checkBoxInfo.Padding;

			Size checkBoxSize = checkBoxInfo.Size;
			checkBoxSize.Width += padding.Width;
			checkBoxSize.Height += padding.Height;

			checkBoxRect = containingRect;

			// calculate the alignment of the checkbox within its cell rect
			VAlign vAlign = VAlign.Middle;
			HAlign hAlign = HAlign.Left;
			AppearanceData.HVAlignFromContentAlignment(checkBoxInfo.Alignment, out hAlign, out vAlign);

			// We should never be center alignment. It doesn't make any sense because it
			// will overlay over the contained text.
			//
			if (hAlign == Infragistics.Win.HAlign.Center)
				hAlign = Infragistics.Win.HAlign.Left;

			// Center cannot reach this switch because it was mapped to Left above; the label is
			// kept with Left.
			switch (hAlign)
			{
				case Infragistics.Win.HAlign.Center:
				case Infragistics.Win.HAlign.Left:
					// If the user passed in a rect with an x different from the left of the dropdown item
					// rect, then we should start the check rect there. Otherwise we'll be positioning it
					// outside the last item rect.
					//
					checkBoxRect.X = containingRect.X;
					// For left alignment the caller's rect is narrowed and moved right past the
					// box, so text drawn after this call sits beside it.
					containingRect.X += checkBoxSize.Width;
					containingRect.Width -= checkBoxSize.Width;
					break;
				case Infragistics.Win.HAlign.Right:
					checkBoxRect.X = containingRect.Right - checkBoxSize.Width;
					containingRect.Width -= checkBoxSize.Width;
					break;
			}

			switch (vAlign)
			{
				case VAlign.Top:
					// Use the original rect for the vertical alignment since it could be a rect
					// which is not directly on top of the last item rects.
					//
					checkBoxRect.Y = containingRect.Y;
					break;
				case VAlign.Middle:
					// Use the original rect for the vertical alignment since it could be a rect
					// which is not directly on top of the last item rects.
					//
					checkBoxRect.Y += (containingRect.Height / 2 - checkBoxSize.Height / 2);
					break;
				case VAlign.Bottom:
					checkBoxRect.Y = containingRect.Bottom - checkBoxSize.Height;
					break;
			}

			checkBoxRect.Size = checkBoxSize;

			// now return the actual rect for the checkbox (not including padding)
			ret = checkBoxRect;
			// The returned rect is the bare box, shifted by the left and top padding; the padded
			// size was only used to place it.
			ret.Size = checkBoxInfo.Size;

			// offset the rect by the left/top of the padding
			ret.X += padding.Left;
			ret.Y += padding.Top;

			return ret;
		}
		#endregion // GetCheckBoxRect

		#region ValueListItemsSizeCache

		// Returns the Hashtable that is used to hold ValueListItem-to-Size key-value pairs.
		public Hashtable ValueListItemsSizeCache
		{
			get
			{
				// Each value list item gets a size entry in the cache, so when a drop down is
				// displayed, it can easily and quickly access the appropriate size values for each valuelist item.
				// This is cleared and recalculated or zeroed out when editing items or values, etc.
				if (this.valueListItemSizeCache == null)
				{
					// Sized to the current item count; InitializeValueListItemsSizeCache reaches
					// this field directly, so creating it here cannot recurse.
					this.valueListItemSizeCache = new Hashtable(valueList.ValueListItems.Count);

					// do an initial cache init
					this.InitializeValueListItemsSizeCache(true);
				}

				bool resetSizeCache = false;

				// retrieve the item owner
				IValueListOwner owner = valueList.Owner;
                Control ownerControl = owner == null ? null : owner.Control;

				// see if our owner has changed or not
				bool ownerChanged = false == object.ReferenceEquals(ownerControl, this.cachedValueListOwnerControl);

				// The first non-null owner is recorded without counting as a change, so no reset
				// happens on first sight.
				if (this.cachedValueListOwnerControl == null && ownerControl != null)
                    this.cachedValueListOwnerControl = ownerControl;

				// When the owner control changes, FontChanged moves to the new control and all
				// entries are zeroed. A change to a null owner is not acted on.
				if (this.cachedValueListOwnerControl != null && ownerControl != null && ownerChanged)
				{
					// if it has changed, unhook the prop events on the old owner
					this.HookFontChanged(this.cachedValueListOwnerControl, false);

					// and hook the new owner
					this.cachedValueListOwnerControl = ownerControl;

					this.HookFontChanged(this.cachedValueListOwnerControl, true);

					resetSizeCache = true;
				}

				// Check the current display style as well.
				// Reset the cache if this value has changed .
				EmbeddableElementDisplayStyle currentDisplayStyle = owner != null ?
																		owner.DisplayStyle :
																		EmbeddableElementDisplayStyle.Default;

				if (this.lastCachedDisplayStyle != currentDisplayStyle)
				{
					resetSizeCache = true;
					this.lastCachedDisplayStyle = currentDisplayStyle;
				}

				if (resetSizeCache)
					this.InitializeValueListItemsSizeCache(false);

				return this.valueListItemSizeCache;
			}
		}

		#endregion //ValueListItemsSizeCache
	}
}
