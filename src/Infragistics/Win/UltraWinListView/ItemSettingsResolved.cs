using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinListView
{
	#region ItemSettingsResolved

	/// <summary>
	/// Provides access to the attributes applied to the item (i.e. the resolved attributes).
	/// </summary>
	/// <remarks>
	/// <p class="body">Whereas the UltraListViewItemSettings class contains the settings that have been applied
	/// directly, the ItemSettingsResolved class provides access to the resolved values in effect for the item
	/// (i.e. combining the item settings, the view settings, application styling and control-level defaults).</p>
	/// </remarks>
	/// <seealso cref="UltraListViewItemSettings"/>
	internal class ItemSettingsResolved
	{
		#region Member Variables
		
		private UltraListView				listView;
		private UltraListViewItemAppearanceManager	appearanceManager;

        /// <summary>
        /// Null means not yet resolved; the value is kept until ResetCachedBorderStyle is called,
        /// so styling changes are not seen before then.
        /// </summary>
        private UIElementBorderStyle?               cachedItemBorderStyle;

		#endregion

		#region ItemSettingsResolved constructors

		/// <summary>
		/// Initializes a new ItemSettingsResolved object with the specified parent control.
		/// </summary>
		/// <param name="listView">The control that contains the associated item as well as providing the context for any settings, both specified at the item, view and column levels.</param>
		internal ItemSettingsResolved( UltraListView listView )
		{
			this.listView = listView;
		}

		#endregion

		#region Properties

		#region Public

		#region Alignment

		/// <summary>
		/// Returns the item alignment actually being used when rendering the item.
		/// </summary>

		public ItemAlignment Alignment
		{
			get
			{
				// When groups are shown, items are always laid out left to right, whatever the
				// view settings say.
				if ( this.listView.ShowGroupsResolved )
					return ItemAlignment.LeftToRight ;

				UltraListViewIconicViewSettingsBase settings = this.listView.ViewSettings as UltraListViewIconicViewSettingsBase ;

				// Views whose settings are not iconic (List, Details) resolve to top to bottom.
				if ( null == settings )
					return ItemAlignment.TopToBottom ;

				return settings.Alignment;
			}
		}

		#endregion Alignment

		#region Control

		private UltraListView Control { get { return this.listView; } }

		#endregion //Control

		#region DefaultImage
		/// <summary>
		/// Returns the image to be displayed for items. A value supplied by application styling takes precedence,
		/// then the item settings' default image and finally the control's default image.
		/// </summary>
		/// <seealso cref="UltraListView.DefaultImage"/>
		public System.Drawing.Image DefaultImage
		{
			get
			{
				// Order of precedence: a styling value that is an Image wins, then the item
				// settings' image, then the control's image.
				System.Drawing.Image value = this.listView.ItemSettings.DefaultImage;

                // The role is used without a null check, so the control is expected to always have
                // an UltraListViewRole here.
                UltraListViewRole role = this.listView.ComponentRole as UltraListViewRole;
                object roleValue = role.GetPropertyValue(UltraListViewApplicationStylingCustomProperty.DefaultImage, value);

                if (roleValue is Image)
                    return roleValue as Image;

				return value == null ? this.listView.DefaultImage : value ;
			}
		}
		#endregion //DefaultImage

		#region Editor

		/// <summary>
		/// Returns the embeddable editor object that will be used if the main column is being edited.
		/// </summary>

		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.listView.MainColumn.SettingsResolved.Editor;
			}
		}

		#endregion Editor

		#region FullRowSelect

		/// <summary>
		/// Returns whether in details view full-row highlighting is enabled or if the selection/highlighting only
		/// covers the main column (not including any subitems).
		/// </summary>

		public bool FullRowSelect
		{
			get
			{
				// A single-column List view always highlights the whole row; a multi-column List
				// does not.
				if (this.listView.View == UltraListViewStyle.List && !this.listView.ViewSettingsList.MultiColumn)
					return true;


				if (this.listView.View != UltraListViewStyle.Details)
					return false;

				return this.listView.ViewSettingsDetails.FullRowSelect;
			}
		}

		#endregion FullRowSelect

		#region ImageSize

		/// <summary>
		/// Returns the size of the image that will be displayed for an item.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Dimensions that are not set on the view settings are taken from the default image size of the item metrics.
		/// </p>
		/// </remarks>
		public Size ImageSize
		{
			get
			{
				Size size = this.listView.ViewSettings.ImageSize;
				Size defaultSize = this.listView.ItemMetrics.DefaultImageSize;
				int width = size.Width;
				int height = size.Height;

				// In iconic views a zero dimension also falls back to the metrics default; in
				// other views only a negative one does, so zero there means no image space.
				if (this.listView.IsViewIconic)
				{
					width = width <= 0 ? defaultSize.Width : width;
					height = height <= 0 ? defaultSize.Height : height;
				}
				else
				{
					width = width < 0 ? defaultSize.Width : width;
					height = height < 0 ? defaultSize.Height : height;
				}

				return new Size( width, height );
			}
		}

		#endregion ImageSize

		#region IsMultiColumnList

		/// <summary>
		/// Returns true if the list is currently in multi-column list view mode.
		/// </summary>

		public bool IsMultiColumnList
		{
			get
			{
				if (this.View == UltraListViewStyle.List)
					return this.listView.ViewSettingsList.MultiColumn;

				return false;
			}
        }

		#endregion IsMultiColumnList

		#region ImagePadding

		/// <summary>
		/// Returns additional padding for the image.
		/// </summary>

		public Size ImagePadding
		{
			get
			{
				if (this.View == UltraListViewStyle.Thumbnails)
				{
					Size imageSize = this.ImageSize;
					// Thumbnails pad by half the image size on each axis, e.g. a 96x64 image gives
					// 48x32 padding.
					imageSize.Width /= 2;
					imageSize.Height /= 2;

					return imageSize;
				}

				return Size.Empty;
			}
		}

		#endregion ImagePadding

		#region SelectionType

		/// <summary>
		/// Returns whether single or multiple items can be selected. If the item settings do not specify
		/// a selection type, the default selection type is returned.
		/// </summary>
		/// <seealso cref="UltraListViewItemSettings.SelectionType"/>
		public SelectionType SelectionType
		{
			get
			{
				SelectionType itemValue = this.listView.ItemSettings.SelectionType;

				// Zero is the unset enum value and falls back to the ultimate default, Extended.
				return itemValue == 0 ? ItemUltimateDefaults.SelectionType : itemValue;
			}
		}

		#endregion SelectionType

		#region Spacing

		/// <summary>
		/// Returns the spacing between items in the iconic views (icons, tiles and thumbnails).
		/// </summary>
		/// <remarks>
		/// Dimensions that are not set on the view settings are taken from the default spacing of the item metrics.
		/// </remarks>
		public Size Spacing
		{
			get
			{
				UltraListViewStyle view = View;

				switch (view)
				{
					case UltraListViewStyle.Icons :
					case UltraListViewStyle.Tiles :
					case UltraListViewStyle.Thumbnails :
					{
						// Only reached for iconic views, whose settings are assumed to derive from
						// UltraListViewIconicViewSettingsBase.
						UltraListViewIconicViewSettingsBase settings = this.listView.ViewSettings as UltraListViewIconicViewSettingsBase;

						Size value = settings.Spacing;
						Size defaultValue = this.listView.ItemMetrics.DefaultSpacing;

						// Each axis falls back on its own, e.g. a spacing of 0x10 with a default
						// of 8x8 gives 8x10.
						if (value.Width == 0)
							value.Width = defaultValue.Width;

						if (value.Height == 0)
							value.Height = defaultValue.Height;

						return value;
					}

					default :
						return Size.Empty;
				}
			}
		}

		#endregion Spacing

		#region ColumnWidthList

		/// <summary>
		/// Returns the column width to use when laying out items using List view. A negative setting
		/// means the width is taken from the AutoColumnWidthList property of the item metrics.
		/// </summary>
		/// <seealso cref="UltraListView.ViewSettingsList"/>
		public int ColumnWidthList
		{
			get
			{
				UltraListViewStyle view = View;

				if ( view != UltraListViewStyle.List )
					return 0 ;

				int columnWidthResolved = this.listView.ViewSettingsList.ColumnWidth ;

				// Positive widths are used as set, zero gives a fixed 200 pixels, and negative
				// widths use the auto width from the item metrics.
				if ( columnWidthResolved > 0)
					return columnWidthResolved;

				if ( 0 == columnWidthResolved )
				{
					return 200;
				}

				return listView.ItemMetrics.AutoColumnWidthList ;
			}
		}

		#endregion ColumnWidthList

		#region MaxLines

		/// <summary>
		/// Returns the maximum number of lines for the main column of an item.
		/// </summary>
		public int MaxLines
		{
			get
			{
				UltraListViewStyle view = View;

				if ( view == UltraListViewStyle.Details || view == UltraListViewStyle.List )
					return ItemUltimateDefaults.MaxLines;				

				UltraListViewIconicViewSettingsBase settings = this.listView.ViewSettings as UltraListViewIconicViewSettingsBase ;

				// A MaxLines left at the iconic default resolves to the ultimate default of one
				// line.
				if ( null == settings || UltraListViewIconicViewSettingsBase.defaultMaxLines == settings.MaxLines )
					return ItemUltimateDefaults.MaxLines;

				return settings.MaxLines;
			}
		}

		#endregion MaxLines

		#region HideSelection

		/// <summary>
		/// Returns whether the selection should be hidden, i.e. HideSelection is set on the item settings
		/// and the control does not contain the focus.
		/// </summary>

		public bool HideSelection
		{
			get
			{
				// Hidden only when the setting is on and focus is outside the control, including
				// its child controls.
				if ( false == this.listView.ItemSettings.HideSelection )
					return false;

				return false == this.listView.ContainsFocus;
			}
		}

		#endregion HideSelection

		#region TextAreaAlignment

		/// <summary>
		/// Returns where the main column's text area is positioned.
		/// </summary>
		public TextAreaAlignment TextAreaAlignment
		{
			get
			{
				UltraListViewIconicViewSettingsBase iconicViewSettings = this.listView.ViewSettings as UltraListViewIconicViewSettingsBase ;
				// An explicit iconic setting wins; otherwise Tiles put text to the right, Details
				// and List keep Default, and other views put it below the image.
				if ( null != iconicViewSettings && TextAreaAlignment.Default != iconicViewSettings.TextAreaAlignment )
					return iconicViewSettings.TextAreaAlignment;				

				switch ( this.listView.View )
				{
					case UltraListViewStyle.Details:
					case UltraListViewStyle.List:
						return TextAreaAlignment.Default;
					case UltraListViewStyle.Tiles:
						return TextAreaAlignment.Right;
					default:
						return TextAreaAlignment.Bottom;
				}
			}
		}

		#endregion TextAreaAlignment
		#endregion Public

		#region Private

		#region View

		private UltraListViewStyle View
		{
			get
			{
				// Guards the fallback to the control's default view when there is no control.
				if (this.Control == null)
					return UltraListView.defaultView;

				return this.Control.View;
			}
		}

		#endregion View
        
		#region ItemSize

		/// <summary>
		/// Returns the size allocated for an item in the current view.
		/// </summary>
		public Size ItemSize
		{
			get
			{
				return this.GetItemSize(false);
			}
		}

        #endregion ItemSize

        #endregion Private

		#endregion Properties

		#region Methods

		#region Public

		/// <summary>
		/// Returns the size allocated for an item in the current view.
		/// </summary>
		public Size GetItemSize(bool minusSpacing)
		{
			// Iconic views size from view settings; List and Details use the list item height,
			// with the column width for multi-column List or the container width otherwise.
			if (this.listView.IsViewIconic == true)
				return this.GetItemSizeIconic(minusSpacing);

			int heightList = this.listView.ItemMetrics.ItemHeightList;

			if (this.IsMultiColumnList == true)			
				return new Size(this.listView.ItemSettingsResolved.ColumnWidthList, heightList);

			Size itemContainerSize = this.listView.Metrics.ItemContainerSize;

			return new Size(itemContainerSize.Width, heightList);
		}

		public UltraListViewItemAppearanceManager AppearanceManager
		{
			get
			{
				// Created on first use and then reused for the life of this object.
				if (this.appearanceManager == null)
					this.appearanceManager = new UltraListViewItemAppearanceManager(this.listView);

				return this.appearanceManager;
			}
		}

        public ImageList ImageList
        {
            get { return this.listView.ViewSettings.ImageList; }
        }

        public UIElementBorderStyle BorderStyle
        {
            get
            {
                // If the control is null or the view is not List or Details view, 
                // then the border style should not be applied. 
                if (listView == null ||
                    listView.View != UltraListViewStyle.List
                    && listView.View != UltraListViewStyle.Details)
                    return UIElementBorderStyle.None;

                // The view check runs before the cache so non-List/Details views never return a
                // cached style.
                if (this.cachedItemBorderStyle != null)
                    return this.cachedItemBorderStyle.Value;

                UltraListViewRole listViewRole = listView.ComponentRole as UltraListViewRole;

                ResolutionOrderInfo? info = listViewRole != null
                    ? listViewRole.GetResolutionOrderInfo()
                    : null;

                if (info != null)
                {
                    // Only a styling role with a border style other than None is cached; anything
                    // else caches None.
                    if (info.Value.UseStyleBefore ||
                        info.Value.UseStyleAfter)
                    {
                        UIRole uiRole = listViewRole.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewItem));

                        if (uiRole != null
                            && uiRole.BorderStyle != UIElementBorderStyle.None)
                            this.cachedItemBorderStyle = uiRole.BorderStyle;
                    }
                }

                if (!this.cachedItemBorderStyle.HasValue)
                    this.cachedItemBorderStyle = UIElementBorderStyle.None;

                return this.cachedItemBorderStyle.Value; ;
            }
        }

        internal void ResetCachedBorderStyle()
        {
            this.cachedItemBorderStyle = null;
        }

		/// <summary>
		/// Verifies if an item can be edited.
		/// </summary>
		/// <param name="item">Item for which to get editabliity.</param>
		/// <param name="observeAllowEdit">If true, observes the item settings' AllowEdit setting in editability determination.</param>
		/// <returns>True if the item may be edited; otherwise false.</returns>
		public bool CanEditItem( UltraListViewItem item, bool observeAllowEdit )
		{
			// The main column's editor must handle its data type before enabled state or AllowEdit
			// are considered.
			EmbeddableEditorBase editor = this.Editor;

			if ( ! editor.CanEditType( this.listView.MainColumn.DataType ) )
				return false;

			if ( ! this.IsEnabled( item ) )
				return false;

			// With observeAllowEdit false, the AllowEdit setting is ignored and only type and
			// enabled state decide.
			DefaultableBoolean allowEdit = observeAllowEdit ? this.listView.ItemSettings.AllowEdit : DefaultableBoolean.True;

			switch ( allowEdit )
			{
				case DefaultableBoolean.True:
					return true;
				case DefaultableBoolean.False:
					return false;
				default:
					// Default falls through to the ultimate default, which is false.
					return ItemUltimateDefaults.AllowEdit;
			}
		}

		#region GetItemSizeIconic

		/// <summary>
		/// Returns the allocated size of an item in the iconic views.
		/// </summary>
		public Size GetItemSizeIconic (bool minusSpacing)
		{
			UltraListViewIconicViewSettingsBase settings = this.listView.ViewSettings as UltraListViewIconicViewSettingsBase;

			if (settings == null)
				return Size.Empty;

			Size itemSize = settings.ItemSize;

			// An explicit item size is grown by spacing on both sides, e.g. width 100 with spacing
			// 8 becomes 116.
			if (itemSize.Width > 0)
				itemSize.Width += this.Spacing.Width * 2;

			if (itemSize.Height > 0)
				itemSize.Height += this.Spacing.Height * 2;
			
			int width = itemSize.Width <= 0 ? this.listView.ItemMetrics.GetDefaultIconicColumnWidth(true) : itemSize.Width;
			int height = itemSize.Height <= 0 ? this.listView.ItemMetrics.GetDefaultIconicRowHeight(true) : itemSize.Height;
			
			// When minusSpacing is set, spacing on both sides is taken off again, e.g. 116 back to
			// 100.
			Size spacing = minusSpacing ? this.Spacing : Size.Empty;
			width -= spacing.Width * 2;
			height -= spacing.Height * 2 ;

			// bail out in case the rect becomes empty.
			width = Math.Max( 1, width );
			height = Math.Max( 1, height );

			return new Size( width, height );
		}

		#endregion GetItemSizeIconic

		public bool CanHotTrack( UltraListViewItem item )
		{
			// Items not attached to a control never hot track.
			UltraListView list = item.Control;

			if ( null == list )
				return false;

			// If the item's hot tracking is set to false then bail.
			//
			if ( DefaultableBoolean.False == item.HotTracking )
				return false;

			// If hot tracking is enabled on the item or on the item settings, then dig some more.
			//
			if ( DefaultableBoolean.True == item.HotTracking
				||
				listView.ItemSettings.HotTracking )
			{
				// Don't hot track while a mouse button is pressed, and only hot track enabled
				// items of a control on the active form.
				//
				if ( 0 == System.Windows.Forms.Control.MouseButtons )
				{
					if ( this.IsEnabled( item ) && Utilities.IsControlOnActiveForm( list ) )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns whether the item is Enabled or if any of its attributes (i.e. Control or Group) indicates it is disabled.
		/// </summary>
		/// <param name="item">The item who's enabled state is to be evaluated.</param>
		/// <returns>True if the specified item is enabled; otherwise false.</returns>
		public bool IsEnabled( UltraListViewItemBase item )
		{
			if (item == null)
				return false;
			// A subitem is resolved to its owning item, so subitems share their item's enabled
			// state; other item types would fail the cast.
			UltraListViewItem actualItem = item is UltraListViewItem ? (UltraListViewItem)item : ((UltraListViewSubItem)item).Item;

			if (actualItem.Enabled == false)
				return false;

			if (actualItem.Group != null && actualItem.Group.Enabled == false)
				return false;

			// The item must be enabled, its group, if any, must be enabled, and the control itself
			// must be enabled.
			return this.listView.Enabled;
		}

		/// <summary>
		/// Returns whether the item is visible or has any attributes (i.e. Control or Group) that indicate it is not visible.
		/// </summary>
		/// <param name="item">The item who's Visible state should be returned.</param>
		/// <returns>True if the specified item is visible; otherwise false.</returns>
		public bool IsVisible( UltraListViewItemBase item )
		{
			return this.IsVisible( item, true );
		}

		/// <summary>
		/// Returns whether the item is visible or has any attributes (i.e. Control or Group) that indicate it is not visible.
		/// </summary>
		/// <param name="item">The item who's Visible state should be returned.</param>
		/// <param name="includeControlVisibility">If true, the visibility of the control is taken into account.</param>
		/// <returns>True if the specified item is visible; otherwise false.</returns>
		public bool IsVisible( UltraListViewItemBase item , bool includeControlVisibility)
		{
			// Item must be non-null; a subitem is checked through its owning item.
			UltraListViewItem actualItem = item is UltraListViewItem ? (UltraListViewItem)item : ((UltraListViewSubItem)item).Item;

			if (actualItem.Visible == false)
				return false;

			if (actualItem.Group != null && actualItem.Group.Visible == false)
				return false;

			// Passing false checks only item and group visibility, regardless of whether the
			// control is shown.
			if ( includeControlVisibility )
				return this.listView.Visible;

			return true;
		}

		#region IsLassoSelectSupported

		/// <summary>
		/// Returns true if lasso-select is allowed.
		/// </summary>
		/// <param name="mouseButtons">Mouse buttons.</param>

		public bool IsLassoSelectSupported( MouseButtons mouseButtons )
		{
			UltraListViewItemSettings itemSettings = this.listView.ItemSettings ;

			// Disallow lasso selection for single-selection.
			//
			if ( this.SelectionType != SelectionType.Extended )
				return false;

			LassoSelectMode lassoSelectMode = itemSettings.LassoSelectMode ;

			if ( LassoSelectMode.None == lassoSelectMode )
				return false;

			bool isLeftDown = ( mouseButtons & MouseButtons.Left ) == MouseButtons.Left ;
			bool isRightDown = ( mouseButtons & MouseButtons.Right ) == MouseButtons.Right ;

			// Lasso-selection allowed only if either of the mouse buttons are pressed.
			//
			if ( isLeftDown && ( lassoSelectMode & LassoSelectMode.LeftMouseButton ) == LassoSelectMode.LeftMouseButton )
				return true;

			if ( isRightDown && ( lassoSelectMode & LassoSelectMode.RightMouseButton ) == LassoSelectMode.RightMouseButton )
				return true;

			return false;
		}

		#endregion // IsLassoSelectSupported

		#endregion Public

		#endregion Methods
	}

	#endregion ItemSettingsResolved
}
