/*
 * Holds the shared gallery settings of a popup gallery tool and the helpers that expose them to
 * accessibility clients and to the property grid. A nested shared-properties object stores item
 * sizes, column limits, item style, the selected item and group filter, and several display flags.
 * Each setter checks its value, asks the owning tool whether it may be modified, updates dependent
 * fields and caches, and then raises a property-change notification, usually through the owning
 * tool. The item-size properties keep a measured size in a cache that setters clear and the
 * resolved getters rebuild on demand. An accessible-object wrapper presents the drop-down filter
 * bar, and two type converters map key strings in the property grid to items and group filters.
 */
using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using System;
using Infragistics.Shared;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using gb = Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Tool used to show a gallery of items (theme selector from WordPad, color picker from Internet Explorer for instance).
	/// </summary>
	public partial class PopupGalleryTool : PopupMenuTool, System.Runtime.Serialization.ISerializable
	{
		#region GalleryToolExtraSharedProps
		
		private partial class GalleryToolExtraSharedProps : gb.SubObjectBase
		{
			#region ItemSettings

			/// <summary>
			/// Created on first read, and its SubObjectPropChanged event is routed into this
			/// object's handler, so changes to nested settings are reported through these shared
			/// properties.
			/// </summary>
			internal GalleryToolItemSettings ItemSettings
			{
				get
				{
					if (null == this.itemSettings)
					{
						this.itemSettings = new GalleryToolItemSettings( this.owningTool );
						this.itemSettings.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					return this.itemSettings;
				}
			}

			internal bool ShouldSerializeItemSettings()
			{
				// Reads the field rather than the property, so checking for serialization never
				// creates the settings object; a never-created object is never serialized.
				return null != this.itemSettings && this.itemSettings.ShouldSerialize();
			}

			internal void ResetItemSettings()
			{
				// Also works on the field, so resetting settings that were never created does
				// nothing and allocates nothing.
				if ( this.itemSettings != null )
					this.itemSettings.Reset( );
			}

			#endregion // ItemSettings

			#region ItemSizeInDropDown

			internal System.Drawing.Size ItemSizeInDropDown
			{
				get { return this.itemSizeInDropDown; }
				// The early equality check means assigning the current size raises no
				// notification. VerifyCanBeModified runs before the field changes. The
				// measured-size cache is cleared so the next read of ItemSizeInDropDownResolved
				// measures again.
				set
				{
					if ( this.itemSizeInDropDown != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.itemSizeInDropDown = value;
						this.cachedItemSizeInDropDown = System.Drawing.Size.Empty;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.ItemSizeInDropDown );
					}
				}
			}

			internal bool ShouldSerializeItemSizeInDropDown()
			{
				// A size equal to DEFAULT_ITEMSIZEINDROPDOWN counts as "not set", and
				// ItemSizeInDropDownResolved relies on this to choose between the stored size and
				// a measured one.
				return this.ItemSizeInDropDown != DEFAULT_ITEMSIZEINDROPDOWN;
			}

			internal void ResetItemSizeInDropDown()
			{
				this.ItemSizeInDropDown = DEFAULT_ITEMSIZEINDROPDOWN;
			}

			/// <summary>
			/// Picks the stored size when one was set explicitly. Otherwise it measures: for
			/// example, with the default in place and an empty cache, every item of every group
			/// from GetAllGroups is passed to GetMaxCellSize together with the cache by reference,
			/// so the result is built up across all items and reused on later reads.
			/// </summary>
			internal System.Drawing.Size ItemSizeInDropDownResolved
			{
				get
				{
					if ( !this.ShouldSerializeItemSizeInDropDown( ) )
					{
						// The cache is tested with IsEmpty, so a measurement that comes out empty,
						// such as when there are no groups or items, is repeated on every read.
						if ( this.cachedItemSizeInDropDown.IsEmpty )
						{
							foreach( GalleryToolItemGroup group in this.GetAllGroups() )
							{
								foreach ( GalleryToolItem item in group.Items )
									GetMaxCellSize( item, group, this.owningTool.ShowItemTextInDropDown, ref this.cachedItemSizeInDropDown );
							}
						}

						return this.cachedItemSizeInDropDown;
					}

					return this.itemSizeInDropDown;
				}
			}

			#endregion // ItemSizeInDropDown

			#region ItemSizeInPreview

			internal System.Drawing.Size ItemSizeInPreview
			{
				get { return this.itemSizeInPreview; }
				set
				{
					// Works like the drop-down size setter: no notification for an unchanged
					// value, and the preview cache is cleared so ItemSizeInPreviewResolved
					// measures again.
					if ( this.itemSizeInPreview != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.itemSizeInPreview = value;
						this.cachedItemSizeInPreview = System.Drawing.Size.Empty;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.ItemSizeInPreview );
					}
				}
			}

			internal bool ShouldSerializeItemSizeInPreview()
			{
				// Compares against the same default constant the drop-down size uses, so a preview
				// size equal to that constant counts as unset.
				return this.ItemSizeInPreview != DEFAULT_ITEMSIZEINDROPDOWN;
			}

			internal void ResetItemSizeInPreview()
			{
				this.ItemSizeInPreview = DEFAULT_ITEMSIZEINDROPDOWN;
			}

			/// <summary>
			/// Unlike the drop-down version, this measures only while the preview is shown in the
			/// ribbon, and it walks the flat Items collection with a null group. When the preview
			/// is hidden and nothing is cached, it returns Size.Empty.
			/// </summary>
			internal System.Drawing.Size ItemSizeInPreviewResolved
			{
				get
				{
					if ( !ShouldSerializeItemSizeInPreview( ) )
					{
						if ( this.cachedItemSizeInPreview.IsEmpty && this.showPreviewInRibbon )
						{
							foreach ( GalleryToolItem item in this.Items )
								GetMaxCellSize( item, null, this.owningTool.ShowItemTextInPreview, ref this.cachedItemSizeInPreview );
						}

						return this.cachedItemSizeInPreview;
					}

					return this.itemSizeInPreview;
				}
			}

			#endregion // ItemSizeInPreview

			#region ItemStyle

			internal global::Infragistics.Win.UltraWinToolbars.ItemStyle ItemStyle
			{
				get { return this.itemStyle; }
				// VerifyCanBeModified runs before the enum check, so an undefined value is
				// rejected only after that check has passed.
				set
				{
					if ( this.itemStyle != value )
					{
						this.owningTool.VerifyCanBeModified( );

						if ( ! System.Enum.IsDefined( typeof( global::Infragistics.Win.UltraWinToolbars.ItemStyle ), value ) )
							throw new System.ComponentModel.InvalidEnumArgumentException( "value", unchecked( (int)value ), typeof( global::Infragistics.Win.UltraWinToolbars.ItemStyle ) );

						this.itemStyle = value;

						// The SelectedItem setter rejects a non-null item while the style is
						// Button. The new style is assigned first, and the selection is then
						// cleared, because assigning null is accepted in every style.
						if ( ItemStyle.Button == this.itemStyle )
							this.SelectedItem = null;

						this.owningTool.CallNotifyPropChange( PropertyIds.ItemStyle );
					}
				}
			}

			internal bool ShouldSerializeItemStyle()
			{
				// Button is the default style, so only other styles are serialized.
				return global::Infragistics.Win.UltraWinToolbars.ItemStyle.Button != this.ItemStyle;
			}

			internal void ResetItemStyle()
			{
				this.ItemStyle = Infragistics.Win.UltraWinToolbars.ItemStyle.Button;
			}

			#endregion // ItemStyle

			#region MaxDropDownColumns

			internal int MaxDropDownColumns
			{
				get { return this.maxDropDownColumns; }
				// The range check runs before the equality check, so a negative value always
				// throws. A value of 0 means no maximum, which is why the clamping below is
				// skipped for it.
				set
				{
					if ( value < 0 )
						throw new System.ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidMaxDropDownColumns" ) );

					if ( this.maxDropDownColumns != value )
					{
						this.owningTool.VerifyCanBeModified( );

						// A nonzero maximum pulls the minimum and preferred counts down to it. For
						// example, with minimum 3 and preferred 5, setting a maximum of 2 first
						// sets the minimum to 2 and then the preferred count to 2, and only then
						// stores the new maximum.
						if ( 0 != value )
						{
							if ( this.minDropDownColumns > value )
								this.MinDropDownColumns = value;

							if ( this.preferredDropDownColumns > value )
								this.PreferredDropDownColumns = value;
						}

						this.maxDropDownColumns = value;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.MaxDropDownColumns );
					}
				}
			}

			internal bool ShouldSerializeMaxDropDownColumns()
			{
				return 0 != this.MaxDropDownColumns;
			}

			internal void ResetMaxDropDownColumns()
			{
				this.MaxDropDownColumns = 0;
			}

			#endregion // MaxDropDownColumns

			#region MaxPreviewColumns

			internal int MaxPreviewColumns
			{
				get { return this.maxPreviewColumns; }
				set
				{
					// Values are limited to the range from 1 to DEFAULT_MAXPREVIEWCOLUMNS, and the
					// upper bound is also the default, so only a smaller maximum is serialized.
					if ( value < 1 )
						throw new System.ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidMaxPreviewColumnsMustBePositive" ) );

					if ( value > DEFAULT_MAXPREVIEWCOLUMNS )
						throw new System.ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidMaxPreviewColumnsMustBeUnder256" ) );

					if ( this.maxPreviewColumns != value )
					{
						this.owningTool.VerifyCanBeModified( );

						// A minimum above the new maximum is lowered to it before the maximum is
						// stored, so the minimum never exceeds the maximum.
						if ( this.minPreviewColumns > value )
							this.MinPreviewColumns = value;

						this.maxPreviewColumns = value;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.MaxPreviewColumns );
					}
				}
			}

			internal bool ShouldSerializeMaxPreviewColumns()
			{
				return ( DEFAULT_MAXPREVIEWCOLUMNS != this.MaxPreviewColumns );
			}

			internal void ResetMaxPreviewColumns()
			{
				this.MaxPreviewColumns = DEFAULT_MAXPREVIEWCOLUMNS;
			}

			#endregion // MaxPreviewColumns

			#region MinDropDownColumns

			internal int MinDropDownColumns
			{
				get { return this.minDropDownColumns; }
				set
				{
					// The minimum must be at least 1, which is also its default.
					if ( value < 1 )
						throw new System.ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidMinDropDownColumns" ) );

					if ( this.minDropDownColumns != value )
					{
						this.owningTool.VerifyCanBeModified( );

						// The maximum is raised only when it is nonzero, because 0 means no
						// maximum. The preferred count is raised whenever it is below the new
						// minimum, including when it is 0. For example, with maximum 4 and
						// preferred 2, setting a minimum of 6 raises both to 6.
						if ( 0 != this.maxDropDownColumns && this.maxDropDownColumns < value )
							this.MaxDropDownColumns = value;

						if ( this.preferredDropDownColumns < value ) 
							this.PreferredDropDownColumns = value;

						this.minDropDownColumns = value;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.MinDropDownColumns );
					}
				}
			}

			internal bool ShouldSerializeMinDropDownColumns()
			{
				return ( 1 != this.MinDropDownColumns );
			}

			internal void ResetMinDropDownColumns()
			{
				this.MinDropDownColumns = 1;
			}

			#endregion // MinDropDownColumns

			#region MinPreviewColumns

			internal int MinPreviewColumns
			{
				get { return this.minPreviewColumns; }
				set
				{
					// There is no upper check in this setter. A value above
					// DEFAULT_MAXPREVIEWCOLUMNS is always larger than the current maximum, so the
					// nested MaxPreviewColumns assignment throws before minPreviewColumns changes.
					if ( value < 1 )
						throw new System.ArgumentOutOfRangeException( "value", value, SR.GetString( "InvalidMinPreviewColumns" ) );

					if ( this.minPreviewColumns != value )
					{
						this.owningTool.VerifyCanBeModified( );

						if ( this.maxPreviewColumns < value )
							this.MaxPreviewColumns = value;

						this.minPreviewColumns = value;
						
						this.owningTool.CallNotifyPropChange( PropertyIds.MinPreviewColumns );
					}
				}
			}

			internal bool ShouldSerializeMinPreviewColumns()
			{
				return ( 1 != this.MinPreviewColumns );
			}

			internal void ResetMinPreviewColumns()
			{
				this.MinPreviewColumns = 1;
			}

			#endregion // MinPreviewColumns

			#region PreferredDropDownColumns

			internal int PreferredDropDownColumns
			{
				get { return this.preferredDropDownColumns; }
				// Validation, clamping and notification are handled inside
				// SetPreferredDropDownColumns. The setter passes true as its second argument,
				// while ResetPreferredDropDownColumns passes false.
				set
				{
					this.SetPreferredDropDownColumns( value, true );
				}
			}

			internal bool ShouldSerializePreferredDropDownColumns()
			{
				// A preferred count of 0 is the default and is not serialized.
				return 0 != this.PreferredDropDownColumns;
			}

			internal void ResetPreferredDropDownColumns()
			{
				this.SetPreferredDropDownColumns( 0, false );
			}

			#endregion // PreferredDropDownColumns

			#region PreviewItemAreaAppearance

			internal AppearanceBase PreviewItemAreaAppearance
			{
				// The holder is created and hooked up on first read. On every read it is also
				// bound again to the appearance collection of the owning tool's ToolbarsManager,
				// so the returned appearance follows whichever manager currently owns the tool.
				get
				{
					if ( null == this.previewItemAreaAppearanceHolder )
					{
						this.previewItemAreaAppearanceHolder = new AppearanceHolder( );
						this.previewItemAreaAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.previewItemAreaAppearanceHolder, this.owningTool.ToolbarsManager );

					return this.previewItemAreaAppearanceHolder.Appearance;
				}
				set
				{
					// Assigns when there is no holder yet, when the holder has no appearance, or
					// when the value differs. Unlike the other setters, it notifies through this
					// object's own NotifyPropChange, and it stays silent while isInitializing is
					// set.
					if ( this.previewItemAreaAppearanceHolder == null || !this.previewItemAreaAppearanceHolder.HasAppearance || value != this.previewItemAreaAppearanceHolder.Appearance )
					{
						if ( null == this.previewItemAreaAppearanceHolder )
						{
							this.previewItemAreaAppearanceHolder = new AppearanceHolder( );
							this.previewItemAreaAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler( this.SubObjectPropChangeHandler );
						}

						ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.previewItemAreaAppearanceHolder, this.owningTool.ToolbarsManager );

						this.previewItemAreaAppearanceHolder.Appearance = value;
						if ( !this.isInitializing )
							this.NotifyPropChange( PropertyIds.PreviewItemAreaAppearance );
					}
				}
			}

			internal bool HasPreviewItemAreaAppearance
			{
				get
				{
					// Answers false without creating the holder, so checking for an appearance has
					// no side effects.
					return null != this.previewItemAreaAppearanceHolder ?
						this.previewItemAreaAppearanceHolder.HasAppearance : false;
				}
			}

			internal bool ShouldSerializePreviewItemAreaAppearance()
			{
				return this.HasPreviewItemAreaAppearance ?
					this.previewItemAreaAppearanceHolder.ShouldSerialize() : false;
			}

			internal void ResetPreviewItemAreaAppearance()
			{
				// Resets and notifies only when an appearance exists; otherwise nothing happens.
				if ( this.HasPreviewItemAreaAppearance )
				{
					this.previewItemAreaAppearanceHolder.Reset( );
					this.NotifyPropChange( PropertyIds.PreviewItemAreaAppearance );
				}
			}

			#endregion // PreviewItemAreaAppearance

			#region SelectedGroupFilter

			internal GalleryToolItemGroupFilter SelectedGroupFilter
			{
				// Each read first runs VerifyGroupsInSelectedFilter before returning the stored
				// filter.
				get
				{
					this.VerifyGroupsInSelectedFilter( );
					return this.selectedGroupFilter;
				}
				set
				{
					if ( this.selectedGroupFilter != value )
					{
						// The new filter must belong to GroupFilters. Null is accepted only while
						// the collection is empty, so once any filter exists, one of them must be
						// selected.
						if ( null != value && ! this.GroupFilters.Contains( value ) )
							throw new ArgumentException( SR.GetString( "NewSelectedGroupFilterNotInCollection" ), "value" );

						if ( null == value && this.GroupFilters.Count > 0 )
							throw new ArgumentException( SR.GetString( "SelectedGroupFilterMustBeNonNull" ), "value" );

						this.owningTool.VerifyCanBeModified( );

						// The state moves in two steps. The old filter is deselected, or, if there
						// was none, every group is marked as filtered out. Then the new filter is
						// selected, or, if it is null, every group is marked as filtered in, so
						// having no filter shows all groups.
						if( this.selectedGroupFilter != null )
							this.selectedGroupFilter.SetIsSelectedInternal( false );
						else
						{
							foreach( GalleryToolItemGroup group in this.Groups )
								group.SetIsFilteredInInternal( false );
						}

						this.selectedGroupFilter = value;
						// The key is kept alongside the object so SelectedGroupFilterKey reports
						// the current selection.
						this.selectedGroupFilterKey = ( null != value ) ? value.Key : null;

						if( this.selectedGroupFilter != null )
							this.selectedGroupFilter.SetIsSelectedInternal( true );
						else
						{
							foreach( GalleryToolItemGroup group in this.Groups )
								group.SetIsFilteredInInternal( true );
						}

						// Make sure we refresh since tools in ToolbarsManager below
						// isn't notified of the prop change
						//
						this.owningTool.RefreshOpenDropDowns();

						this.owningTool.CallNotifyPropChange( PropertyIds.SelectedGroupFilter );
					}
				}
			}

			///<summary>
			/// <para>The key of the the currently <see cref="SelectedGroupFilter"/>.</para>
			///</summary>
			public string SelectedGroupFilterKey
			{
				get { return this.selectedGroupFilterKey; }
				// Once the manager exists and is Initialized, the key is resolved to a filter
				// through SetSelectedFilterByKey. Before that, only the key string is stored and
				// no filter object changes.
				set
				{
					if ( this.selectedGroupFilterKey != value )
					{
						this.owningTool.VerifyCanBeModified( );

						if ( null != this.owningTool.ToolbarsManager && this.owningTool.ToolbarsManager.Initialized )
						{
							this.SetSelectedFilterByKey( value, true );
						}
						else
							this.selectedGroupFilterKey = value;
					}
				}
			}

			internal bool ShouldSerializeSelectedGroupFilter()
			{
				// The first filter in the collection is the default selection, so the filter is
				// serialized only when a different filter is selected. With no filters there is
				// nothing to serialize.
				if( this.GroupFilters.Count > 0 )
					return this.SelectedGroupFilter != this.GroupFilters[0];
				else
					return false;
			}

			internal void ResetSelectedGroupFilter()
			{
				// Restores the first filter or, with an empty collection, null, which are the only
				// values the setter accepts in each case.
				if( this.GroupFilters.Count > 0 )
					this.SelectedGroupFilter = this.GroupFilters[0];
				else
					this.SelectedGroupFilter = null;
			}

			#endregion // SelectedGroupFilter

			#region SelectedItem

			internal GalleryToolItem SelectedItem
			{
				get { return this.selectedItem; }
				set
				{
					// The new item must be in Items, and a non-null item is rejected while
					// ItemStyle is Button. The previous item is marked as unselected before the
					// new one is marked, and the key is kept in step with the item. Unlike the
					// group-filter setter, this does not refresh open drop-downs.
					if ( this.selectedItem != value )
					{
						if ( null != value && ! this.Items.Contains( value ) )
							throw new ArgumentException( SR.GetString( "NewSelectedItemNotInCollection" ), "value" );

						if ( null != value && global::Infragistics.Win.UltraWinToolbars.ItemStyle.Button == this.ItemStyle )
							throw new InvalidOperationException( SR.GetString( "NoSelectedItemWhenItemStyleIsButton" ) );

						this.owningTool.VerifyCanBeModified( );

						if ( null != this.selectedItem )
							this.selectedItem.SetIsSelectedInternal( false );
						
						this.selectedItem = value;
						this.selectedItemKey = ( null != value ) ? value.Key : null;

						if ( null != this.selectedItem )
							this.selectedItem.SetIsSelectedInternal( true );

						this.owningTool.CallNotifyPropChange( PropertyIds.SelectedItem );
					}
				}
			}

			///<summary>
			/// <para>The key of the the currently <see cref="SelectedItem"/>.</para>
			///</summary>
			public string SelectedItemKey
			{
				get { return this.selectedItemKey; }
				// Resolves the key through SetSelectedItemByKey only after the manager is
				// Initialized. Before that, only the key string is stored.
				set
				{
					if ( this.selectedItemKey != value )
					{
						this.owningTool.VerifyCanBeModified( );

						if ( null != this.owningTool.ToolbarsManager && this.owningTool.ToolbarsManager.Initialized )
						{
							this.SetSelectedItemByKey( value, true );
						}
						else
							this.selectedItemKey = value;
					}
				}
			}

			internal bool ShouldSerializeSelectedItem()
			{
				// No selection is the default, so any selected item is serialized.
				return null != this.SelectedItem;
			}

			internal void ResetSelectedItem()
			{
				this.SelectedItem = null;
			}

			#endregion // SelectedItem

			#region ShowFilterBar

			internal bool ShowFilterBar
			{
				get{ return this.showFilterBar; }
				set
				{
					if ( this.showFilterBar != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.showFilterBar = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.ShowFilterBar );
					}
				}
			}

			/// <summary>
			/// True is the default, so only a hidden filter bar is serialized.
			/// </summary>
			internal bool ShouldSerializeShowFilterBar()
			{
				return false == this.ShowFilterBar;
			}

			internal void ResetShowFilterBar()
			{
				this.ShowFilterBar = true;
			}

			#endregion // ShowFilterBar

			#region ShowItemText

			internal ShowGalleryItemText ShowItemText
			{
				get { return this.showItemText; }
				set 
				{
					// VerifyCanBeModified runs before the enum check. ResetCache is called after
					// the change because the text setting affects cached item data.
					if ( this.showItemText != value )
					{
						this.owningTool.VerifyCanBeModified( );

						if ( ! System.Enum.IsDefined( typeof( ShowGalleryItemText ), value ) )
							throw new System.ComponentModel.InvalidEnumArgumentException( "value", unchecked( (int)value ), typeof( ShowGalleryItemText ) );

						this.showItemText = value;

						this.ResetCache( );

						this.owningTool.CallNotifyPropChange( PropertyIds.ShowItemText );
					}
				}
			}

			internal bool ShouldSerializeShowItemText()
			{
				return ShowGalleryItemText.Default != this.ShowItemText;
			}

			internal void ResetShowItemText()
			{
				this.ShowItemText = ShowGalleryItemText.Default;
			}

			#endregion // ShowItemText

			#region ShowPreviewInRibbon

			internal bool ShowPreviewInRibbon
			{
				get{ return this.showPreviewInRibbon; }
				set
				{
					// Clears the preview size cache in both directions. The notification is raised
					// before any preview info is disposed.
					if ( this.showPreviewInRibbon != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.showPreviewInRibbon = value;

						this.cachedItemSizeInPreview = System.Drawing.Size.Empty;

						this.owningTool.CallNotifyPropChange( PropertyIds.ShowPreviewInRibbon );

						// we need to kill the gallery(preview) area if we are hiding it
						//
						if ( !this.showPreviewInRibbon )
						{
							// Get rid of all instances since once of them may cause the
							// UltraWinToolbars.dll to be loaded for Ribbon scenarios.
							//
							foreach ( PopupGalleryTool galleryTool in owningTool.SharedProps.ToolInstances )
							{
								// Preview info is disposed on every tool instance that shares
								// these properties, not only the owning tool, and the field is set
								// to null so nothing refers to the disposed object.
								if ( null != galleryTool.previewInfo )
								{
									galleryTool.previewInfo.Dispose( );
									galleryTool.previewInfo = null;								
								}
							}
						}
					}
				}
			}

			internal bool ShouldSerializeShowPreviewInRibbon()
			{
				return !this.ShowPreviewInRibbon;
			}

			internal void ResetShowPreviewInRibbon()
			{
				this.ShowPreviewInRibbon = true;
			}

			#endregion // ShowPreviewInRibbon

			#region UseLargeImagesInItems

			internal bool UseLargeImagesInItems
			{
				get { return this.useLargeImagesInItems; }
				set
				{
					// Like ShowItemText, changing the image size calls ResetCache. True is the
					// default, so only false is serialized.
					if ( this.useLargeImagesInItems != value )
					{
						this.owningTool.VerifyCanBeModified( );

						this.useLargeImagesInItems = value;

						this.ResetCache( );

						this.owningTool.CallNotifyPropChange( PropertyIds.UseLargeImagesInItems );
					}
				}
			}

			internal bool ShouldSerializeUseLargeImagesInItems()
			{
				return false == this.UseLargeImagesInItems;
			}

			internal void ResetUseLargeImagesInItems()
			{
				this.UseLargeImagesInItems = true;
			}

			#endregion // UseLargeImagesInItems

			#region ActivationTimer

			private System.Windows.Forms.Timer ActivationTimer
			{
				// Created on first use with its Tick handler attached. Reading the property does
				// not start the timer.
				get
				{
					if ( null == this.activationTimer )
					{
						this.activationTimer = Utilities.CreateTimer( );
						this.activationTimer.Tick += new EventHandler( activationTimer_Tick );
					}

					return this.activationTimer;
				}
			}

			/// <summary>
			/// Acts as a one-shot timer. The field is cleared before the timer is stopped and
			/// disposed, so the next read of ActivationTimer creates a fresh timer. A tick that
			/// arrives after the field was cleared fires nothing.
			/// </summary>
			private void activationTimer_Tick( object sender, EventArgs e )
			{
				System.Windows.Forms.Timer timer = this.activationTimer;
				this.activationTimer = null;

				if ( null != timer )
				{
					timer.Stop( );
					timer.Dispose( );

					this.FireActiveItemChangeEvent( );
				}
			}

			#endregion // ActivationTimer
		}

		#endregion // GalleryToolExtraSharedProps
		
		#region DropDownFilterBarAccessibleObject Class

		/// <summary>
		/// Presents the drop-down filter bar of one gallery instance to accessibility clients.
		/// Every member reads live state from that instance and caches nothing.
		/// </summary>
		internal class DropDownFilterBarAccessibleObject : AccessibleObjectWrapper
		{
			#region Private Vars

			PopupGalleryTool galleryInstance;

			#endregion // Private Vars

			#region Constructor

			public DropDownFilterBarAccessibleObject( PopupGalleryTool galleryInstance )
			{
				this.galleryInstance = galleryInstance;
			} 

			#endregion // Constructor

			#region Base Class Overrides

			#region Bounds

			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					// Returns an empty rectangle until the filter bar element and its control
					// exist. Otherwise it converts the element's client rectangle to screen
					// coordinates.
					if ( null == this.galleryInstance.FilterBarUIElement ||
						null == this.galleryInstance.FilterBarUIElement.Control )
						return System.Drawing.Rectangle.Empty;

					return this.galleryInstance.FilterBarUIElement.Control.RectangleToScreen( this.galleryInstance.FilterBarUIElement.Rect );
				}
			} 

			#endregion // Bounds

			#region CanPerformDefaultAction

			protected override bool CanPerformDefaultAction
			{
				get
				{
					// Uses the same two conditions that DoDefaultAction checks before acting.
					if ( this.galleryInstance.IsOpen &&
						this.galleryInstance.FilterBarUIElement != null )
						return true;

					return false;
				}
			}

			#endregion // CanPerformDefaultAction

			#region DefaultAction

			public override string DefaultAction
			{
				get
				{
					// Chooses between two resource strings depending on whether the filter list is
					// dropped down, so the text describes the action a click would take in the
					// current state.
					if( this.galleryInstance.FilterListDropedDown )
						return SR.GetString( "GalleryFilterListClosedDefaultAction" );

					return SR.GetString( "GalleryFilterListOpenedDefaultAction" );
				}
			}

			#endregion // DefaultAction

			#region Description
			
			public override string Description
			{
				get
				{
					// Prefers the filter's AccessibleDescription and falls back to its Text when
					// the description is null or empty.
					GalleryToolItemGroupFilter filter = this.galleryInstance.SelectedGroupFilter;

					string description = filter.AccessibleDescription;
					if( null != description && description.Length > 0 )
						return description;

					return filter.Text;
				}
			}

			#endregion // Description

			#region DoDefaultAction
			
			public override void DoDefaultAction()
			{
				if ( !this.galleryInstance.IsOpen
					|| null == this.galleryInstance.FilterBarUIElement )
					return;

				// Opens the filter list popup anchored to the filter bar element's rectangle
				// within its control.
				this.galleryInstance.ShowFilterListPopup( this.galleryInstance.FilterBarUIElement.Control, this.galleryInstance.FilterBarUIElement.Rect, true );
			}

			#endregion // DoDefaultAction

			#region GetChild

			public override AccessibleObject GetChild( int index )
			{
				// The filter bar is a leaf in the accessibility tree, so there are no children to
				// return.
				return null;
			}

			#endregion // GetChild

			#region GetChildCount

			public override int GetChildCount()
			{
				return 0;
			}

			#endregion // GetChildCount

			#region GetFocused

			public override AccessibleObject GetFocused()
			{
				// Returns the wrapped accessible object when State includes Focused, which happens
				// while IsFilterBarActive is true.
				return 0 != (this.State & AccessibleStates.Focused)
					? this.AccessibleObject
					: null;
			} 

			#endregion // GetFocused

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				// Returns null when the gallery is not hosted by a toolbars manager in a control.
				UltraToolbarsManager manager = this.galleryInstance.ToolbarsManagerInControl;
				if ( manager == null )
					return null;

				return manager.DockWithinContainer;
			}

			#endregion // GetMarshallingControl

			#region GetSelected

			public override AccessibleObject GetSelected()
			{
				return this.GetFocused();
			}

			#endregion // GetSelected

			#region Name

			public override string Name
			{
				get
				{
					// A name set explicitly on the base object wins. After that come the selected
					// filter's AccessibleName and finally its Text.
					string name = base.Name;
					if ( name != null && name.Length > 0 )
						return name;

					GalleryToolItemGroupFilter filter = this.galleryInstance.SelectedGroupFilter;

					name = filter.AccessibleName;
					if ( name != null && name.Length > 0 )
						return name;

					return filter.Text;
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion // Name

			#region Navigate

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				// The caller may call this method without ensuring that this instance has been
				// initialized.
				// 
				if ( !this.galleryInstance.IsOpen )
					return null;

				// Up, Left, Right and Previous keep focus on the filter bar by returning its own
				// object. Down and Next hand navigation to TryNavigate, starting from a location
				// with no item in the drop-down area.
				switch ( navdir )
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Previous:
						return this.AccessibleObject;

					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						object navigationResult =
							this.galleryInstance.TryNavigate( new GalleryToolItem.ItemLocationInfo( null, this.galleryInstance, null, GalleryArea.DropDown ), NavigationAction.Down, false );

						// The result type decides the target. Null stays on the filter bar, a
						// group filter maps to the filter bar's object, and an item location maps
						// to that item's accessible object. Any other result gives null.
						if ( navigationResult == null )
							return this.AccessibleObject;

						if ( navigationResult is GalleryToolItemGroupFilter )
							return this.galleryInstance.FilterBarAccessibleObject;

						GalleryToolItem.ItemLocationInfo itemLocationInfo = navigationResult as GalleryToolItem.ItemLocationInfo;

						if ( itemLocationInfo != null )
							return itemLocationInfo.Item.AccessibleObjects.GetAccessibleObject( itemLocationInfo.GalleryInstance, itemLocationInfo.Group, itemLocationInfo.ItemLocation );

						return null;

					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						return null;

					default:
						// MSAA specifies that this value is allowed.
						// When AccessibleObject.Navigate is called with AccessibleNavigation.NextFlag,
						// we get a value of 9, which is not defined by the AccessibleNavigation enum.
						return null;
				}
			}

			#endregion // Navigate

			#region Parent

			public override AccessibleObject Parent
			{
				get
				{
					// The parent is the accessible object for the gallery's drop-down area.
					return this.galleryInstance.GetAccessibleObject( GalleryArea.DropDown );
				}
			}

			#endregion // Parent

			#region Role

			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.MenuItem;
				}
			}

			#endregion // Role

			#region Select

			public override void Select(AccessibleSelection flags)
			{
				if ( !this.galleryInstance.IsOpen )
					return;

				// Flags that add, extend or take selection or focus are checked first, so a mix
				// that also contains RemoveSelection activates the filter bar. Open submenus are
				// closed before the filter bar becomes active.
				if ( 0 != (flags & (AccessibleSelection.AddSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection)) )
				{
					this.galleryInstance.MenuAgent.CloseOpenSubmenuTools( null, false );
					this.galleryInstance.IsFilterBarActive = true;
					return;
				}

				if ( 0 != (flags & AccessibleSelection.RemoveSelection) )
				{
					// Removing the selection clears the active item in the drop-down area only.
					this.galleryInstance.ClearActiveItem( false, GalleryArea.DropDown );
					return;
				}
			}

			#endregion // Select

			#region State

			public override AccessibleStates State
			{
				get
				{
					// Focusable and HasPopup are always set. Pressed follows the dropped-down
					// filter list, and Focused follows IsFilterBarActive.
					AccessibleStates state = AccessibleStates.None;

					state |= AccessibleStates.Focusable;
					state |= AccessibleStates.HasPopup;

					if ( this.galleryInstance.FilterListDropedDown )
						state |= AccessibleStates.Pressed;

					if( this.galleryInstance.IsFilterBarActive )
						state |= AccessibleStates.Focused;

					return state;
				}
			}

			#endregion // State 

			#endregion // Base Class Overrides
		} 

		#endregion // DropDownFilterBarAccessibleObject Class

		#region ItemReferenceConverter Class

		/// <summary>
		/// This converter class is used to convert Key in the GalleryTool.SelectedItem, SelectedItemKey
		/// properties to corresponding GalleryToolItem.Key in the UltraWinToolbars TypeConverterDropDown
		/// editor in the property grid.
		/// </summary>
		public class ItemReferenceConverter : TypeConverter
		{
			#region Constructor

			/// <summary>
			/// Constructor
			/// </summary>
			public ItemReferenceConverter( )
			{ 
			}

			#endregion // Constructor

			#region CanConvertFrom

			/// <summary>
			/// Returns whether the converter can convert from the specified source type. If the source type is
			/// a string, returns true if the context is specified. Otherwise, calls the base class method.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="sourceType"></param>
			/// <returns></returns>
			public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
			{
				// String input is accepted only when a context is supplied, because the key lookup
				// needs context.Instance to find the gallery.
				if ( sourceType == typeof( string ) && null != context )
					return true;

				return base.CanConvertFrom( context, sourceType );
			}

			#endregion // CanConvertFrom

			#region ConvertFrom

			/// <summary>
			/// The "none" display text is read from resources once per type and is shared by
			/// ConvertFrom, ConvertTo and the sorted standard values.
			/// </summary>
			private static readonly string none = SR.GetString( "PopupGalleryTool_ItemReferenceConverter_None" );

			/// <summary>
			/// Converts the given display text string value to an object used to edit the property in the property grid.
			/// In our case the value is the key of an item and we return the corresponding item instance.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
			{
				if ( !( value is string ) )
					return base.ConvertFrom( context, culture, value );

				// The text is trimmed, and the "none" text maps to null. Otherwise the items of
				// the root tool are searched for an exact, case-sensitive key match. No match, a
				// missing context or a non-gallery instance all give null.
				string val = ((string)value).Trim( );

				if ( val.Equals( PopupGalleryTool.ItemReferenceConverter.none ) )
					return null;

				if ( null != context )
				{
					PopupGalleryTool gallery = context.Instance as PopupGalleryTool;

					if ( null != gallery )
					{
						// Use SharedProps.RootTool since that can be different from the FirstInstance.
						gallery = (PopupGalleryTool)gallery.SharedProps.RootTool;

						if ( null != gallery )
						{
							foreach ( GalleryToolItem item in gallery.Items )
							{
								if ( item.Key == val )
								{
									return item;
								}
							}
						}
					}
				}

				return null;
			}

			#endregion // ConvertFrom

			#region ConvertTo

			/// <summary>
			/// Converts the given value object to the specified destination type. In our case we convert the
			/// object to string where the string is set to the key.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				// Any destination other than string goes to the base converter. A null or non-item
				// value becomes the "none" text, so an empty selection shows as that entry.
				if ( destinationType == null )
					throw new ArgumentNullException( "destinationType" );

				if ( destinationType != typeof( string ) )
					return base.ConvertTo( context, culture, value, destinationType );

				GalleryToolItem item = value as GalleryToolItem;

				if ( item == null )
					return PopupGalleryTool.ItemReferenceConverter.none;

				return item.Key;
			}

			#endregion // ConvertTo

			#region GetStandardValues

			/// <summary>
			/// Returns display text strings of all the items in the GalleryTool.Items collection.
			/// </summary>
			/// <param name="context"></param>
			/// <returns></returns>
			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				// Reads Items from context.Instance directly, while ConvertFrom searches the root
				// tool. Without a context, the list ends up holding only the null entry.
				List<GalleryToolItem> list = new List<GalleryToolItem>( );

				if ( null != context )
				{
					PopupGalleryTool gallery = context.Instance as PopupGalleryTool;

					if ( null != gallery )
					{
						foreach ( GalleryToolItem item in gallery.Items )
						{
							list.Add( item );
						}
					}

					// Sort the items by key for user's convenience.
					// 
					list.Sort( new ItemReferenceConverter.ItemComparer( this ) );
				}

				// Null is inserted after sorting, so the "none" entry always comes first no matter
				// how the keys sort.
				list.Insert( 0, null );
				return new StandardValuesCollection( list );
			}

			#endregion // GetStandardValues

			#region GetStandardValuesExclusive

			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
			{
				// We only want the user to be able to select from the possible values. The
				// key of an item does not get set by the control until the ItemString is set.
				// 
				return true;
			}

			#endregion // GetStandardValuesExclusive

			#region GetStandardValuesSupported

			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{
				// Together with the exclusive flag, this makes the property grid show a closed
				// list of choices.
				return true;
			}

			#endregion // GetStandardValuesSupported

			#region ItemComparer Class

			// Comparer class for comparing GalleryToolItem instances based on their Key
			// properties in a case instensive manner.
			// 
			private class ItemComparer : IComparer<GalleryToolItem>
			{
				private PopupGalleryTool.ItemReferenceConverter converter;
				
				/// <summary>
				/// The converter is kept so items are compared by the same strings the grid
				/// displays.
				/// </summary>
				public ItemComparer( PopupGalleryTool.ItemReferenceConverter converter )
				{
                    this.converter = converter;
				}

				public int Compare( GalleryToolItem item1, GalleryToolItem item2 )
				{
					// A null item converts to the "none" text, so it can be compared like any
					// other entry.
					string s1 = this.converter.ConvertToString( item1 );
					string s2 = this.converter.ConvertToString( item2 );

					// Passing false means the comparison is case-sensitive, using
					// invariant-culture rules, so the order does not depend on the user's culture.
					return string.Compare( s1, s2, false, System.Globalization.CultureInfo.InvariantCulture );
				}
			} 

			#endregion // ItemComparer Class
		} 

		#endregion // ItemReferenceConverter Class

		#region GroupFilterReferenceConverter Class

		/// <summary>
		/// This converter class is used to convert Key in the GalleryTool.SelectedGroupFilter,
		/// SelectedGroupFilterKey properties to corresponding GalleryGroupFilter.Key in the UltraWinToolbars
		/// TypeConverterDropDown editor in the property grid.
		/// </summary>
		public partial class GroupFilterReferenceConverter : TypeConverter
		{
			#region Constructor

			/// <summary>
			/// Constructor
			/// </summary>
			public GroupFilterReferenceConverter( )
			{ 
			}

			#endregion // Constructor

			/// <summary>
			/// Returns whether the converter can convert from the specified source type. If the source type is
			/// a string, returns true if the context is specified. Otherwise, calls the base class method.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="sourceType"></param>
			/// <returns></returns>
			public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
			{
				// As with items, string conversion is offered only when a context can supply the
				// gallery.
				if ( sourceType == typeof( string ) && null != context )
					return true;

				return base.CanConvertFrom( context, sourceType );
			}

			/// <summary>
			/// Converts the given display text string value to an object used to edit the property in the property grid.
			/// In our case the value is the key of an filter and we return the corresponding filter instance.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value )
			{
				if ( !( value is string ) )
					return base.ConvertFrom( context, culture, value );

				// Unlike the item converter, there is no "none" text here. The trimmed key is
				// matched exactly against the root tool's GroupFilters, and null is returned when
				// nothing matches.
				string val = ( (string)value ).Trim( );

				if ( null != context )
				{
					PopupGalleryTool gallery = context.Instance as PopupGalleryTool;

					if ( null != gallery )
					{
						// Use SharedProps.RootTool since that can be different from the FirstInstance.
						gallery = (PopupGalleryTool)gallery.SharedProps.RootTool;

						if ( null != gallery )
						{
							foreach ( GalleryToolItemGroupFilter filter in gallery.GroupFilters )
							{
								if ( filter.Key == val )
								{
									return filter;
								}
							}
						}
					}
				}

				return null;
			}

			/// <summary>
			/// Converts the given value object to the specified destination type. In our case we convert the
			/// object to string where the string is set to the key.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == null )
					throw new ArgumentNullException( "destinationType" );

				// Non-string destinations go to the base converter.
				if ( destinationType != typeof( string ) )
					return base.ConvertTo( context, culture, value, destinationType );

				GalleryToolItemGroupFilter filter = value as GalleryToolItemGroupFilter;

				if ( null == filter )
				{
					// A null filter is allowed only while the gallery has no filters, matching the
					// rule in the SelectedGroupFilter setter, and it then converts to an empty
					// string. When filters exist, it throws.
					PopupGalleryTool galleryTool = null != context ? context.Instance as PopupGalleryTool : null;

					if( null != galleryTool && galleryTool.GroupFilters.Count > 0 )
						throw new System.ArgumentException( "The value cannot be null" );

					return string.Empty;
				}

				// A non-null filter is shown by its key, the same string ConvertFrom matches
				// against.
				return filter.Key;
			}
	} 
		#endregion // GroupFilterReferenceConverter Class
	}
}
