using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// 	UltraTabControlBase
    /// </summary>
	public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, System.ComponentModel.ISupportInitialize, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
		#region Code removed from UltraTabsCommonBase

		#region Appearnace Properties

        #region ImageSize
		/// <summary>
		/// 	The size of the image displayed in each tab. Images are automatically scaled in the tab.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ImageSize")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Size ImageSize
		{
			get { return this.imageSize; }
			set
			{
				if ( value != this.imageSize ) 
				{
					this.imageSize = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ImageSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageSize property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeImageSize() 
		{
			// DefaultImageSize is the reference value for both serialization and reset, so
			// changing that constant changes which stored sizes are written out.
			return this.imageSize != DefaultImageSize;
		}
        
		/// <summary>
		/// Resets the ImageSize property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageSize() 
		{
			this.ImageSize = DefaultImageSize;
		}
        #endregion //ImageSize		

        #region ImageTransparentColor
		/// <summary>
		/// 	Specifies the color that displays a transparent color in the control's images.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ImageTransparentColor")]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Color ImageTransparentColor
		{
			get { return this.imageTransparentColor; }
			set
			{
				if ( value != this.imageTransparentColor ) 
				{
					this.imageTransparentColor = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ImageTransparentColor );
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageTransparentColor property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeImageTransparentColor( ) 
		{
			// Color.Transparent is treated as the unset value. Resetting stores it, and it is
			// never serialized.
			return this.imageTransparentColor != System.Drawing.Color.Transparent;
		}
        
		/// <summary>
		/// Resets the ImageTransparentColor property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageTransparentColor( ) 
		{
			this.ImageTransparentColor = System.Drawing.Color.Transparent;
		}
        #endregion //ImageTransparentColor

        #region InitialSelectedTab
		/// <summary>
		/// 	Gets or sets the selected tab of the tab control.
		/// </summary>
		[Editor( typeof( Infragistics.Win.UltraWinTabControl.Design.SelectedTabUITypeEditor ), typeof( UITypeEditor ) )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignOnly(true)]
		[DefaultValue( null)]
		[LocalizedDescription("LD_UltraTabControlBase_P_InitialSelectedTab")]
		[LocalizedCategory("LC_Misc")]
		public UltraTab InitialSelectedTab
		{
			get 
			{ 
				// When the control is bound, the stored design-time selection is discarded on
				// every read, so a bound control always reports null here.
				if ( this.IsBound )
				{
					// we don't need to track this value when its bound
					this.initialSelectedTab = null;
				}

				return this.initialSelectedTab;
			}
			set
			{

				// these should only be called at design-time
				if ( !this.DesignMode )
					throw new ArgumentException( SR.GetString("LE_V2_Exception_4") );

				// No check is made that the tab belongs to this control, and setting it raises no
				// change notification.
				this.initialSelectedTab = value;
			}
		}
        #endregion //InitialSelectedTab

        #region InterRowSpacing
		/// <summary>
		/// 	Sets the spacing between tab rows.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_InterRowSpacing")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableInteger InterRowSpacing
		{
			get { return this.interRowSpacing; }
			set
			{
				if ( value != this.interRowSpacing ) 
				{
					this.interRowSpacing = value;

					this.NotifyPropChange( UltraTabControlPropertyId.InterRowSpacing );
				}
			}
		}

		/// <summary>
		/// Returns true if the InterRowSpacing property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeInterRowSpacing( ) 
		{
			// DefaultableInteger carries its own IsDefault flag, so an explicit value is
			// serialized even if it equals the resolved default.
			return !this.interRowSpacing.IsDefault;
		}
        
		/// <summary>
		/// Resets the InterRowSpacing property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetInterRowSpacing( ) 
		{
			this.InterRowSpacing = Infragistics.Win.DefaultableInteger.Default;
		}
        #endregion //InterRowSpacing

        #region InterTabSpacing
		/// <summary>
		/// 	Sets the spacing between tabs in a standard or multi-row layout.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_InterTabSpacing")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableInteger InterTabSpacing
		{
			get { return this.interTabSpacing; }
			set
			{
				if ( value != this.interTabSpacing ) 
				{
					this.interTabSpacing = value;

					this.NotifyPropChange( UltraTabControlPropertyId.InterTabSpacing );
				}
			}
		}
		/// <summary>
		/// Returns true if the InterTabSpacing property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeInterTabSpacing( ) 
		{
			return !this.interTabSpacing.IsDefault;
		}
        
		/// <summary>
		/// Resets the InterTabSpacing property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetInterTabSpacing( ) 
		{
			this.InterTabSpacing = Infragistics.Win.DefaultableInteger.Default;
		}
        #endregion //InterTabSpacing

		#endregion //Appearnace Properties		

		#region Behavior Properties

        #region IsMultiRow
        /// <summary>
        /// Returns a boolean indicating if the control is displaying the tabs in multiple rows
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMultiRow
        {
            get
            {
                // Use the AreTabsDisplayed method so this follows the same 
                // logic as the rest of the control.
                if (this.AreTabsDisplayed == false)
                    return false;

                // Only the four MultiRow layout styles count as multi-row. Any new multi-row style
                // must be added to this list, or it will report false.
                switch (this.tabLayoutStyle)
                {
                    case TabLayoutStyle.MultiRowAutoSize:
                    case TabLayoutStyle.MultiRowFixed:
                    case TabLayoutStyle.MultiRowSizeToFit:
                    case TabLayoutStyle.MultiRowTabsPerRow:
                        return true;
                    default:
                        return false;
                }
            }
        }
        #endregion //IsMultiRow

        #region KeyActionMappings
		/// <summary>
		/// 	A collection of mappings between keyboard keys and the actions they perform.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public UltraTabControlKeyActionMappingsCollection KeyActionMappings
		{
			get
			{
				// make sure there is a key action mappings collection
				if ( this.keyActionMappings == null )
					this.keyActionMappings = new UltraTabControlKeyActionMappingsCollection();
                
				return this.keyActionMappings;
			}
		}
        #endregion //KeyActionMappings

        #region MaxTabWidth
		/// <summary>
		/// 	Gets or sets the maximum width of the TabControl's tabs.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_MaxTabWidth")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( 0 )]
		public int MaxTabWidth
		{
			get { return this.maxTabWidth; }
			set
			{
				// The range check runs only when the value changes. Reassigning the current value
				// never throws, even though the current value has already passed this check.
				if ( value != this.maxTabWidth ) 
				{
					// A value of 0 is accepted and matches the DefaultValue of 0. Negative widths
					// throw ArgumentOutOfRangeException with no parameter name.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( );
					
					this.maxTabWidth = value;

					this.NotifyPropChange( UltraTabControlPropertyId.MaxTabWidth );
				}
			}
		}
        #endregion //MaxTabWidth

        #region MaxVisibleTabRows
		/// <summary>
		/// 	Sets the maximum number of visible tab rows that are displayed when TabLayoutStyle is MultiRowFixed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_MaxVisibleTabRows")]
		[LocalizedCategory("LC_Appearance")]
		public int MaxVisibleTabRows
		{
			get { return this.maxVisibleTabRows; }
			set
			{
				if ( value != this.maxVisibleTabRows ) 
				{
					// At least one visible row is required. The default of 3 appears in both
					// ShouldSerializeMaxVisibleTabRows and ResetMaxVisibleTabRows, and the two
					// must stay in step.
					if ( value < 1 )
						throw new ArgumentOutOfRangeException( );
					
					this.maxVisibleTabRows = value;

					this.NotifyPropChange( UltraTabControlPropertyId.MaxVisibleTabRows );
				}
			}
		}
		
		/// <summary>
		/// Returns true if the MaxVisibleTabRows property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeMaxVisibleTabRows() 
		{
			// This literal must equal the value used in ResetMaxVisibleTabRows, or a reset
			// property would still be written out by the serializer.
			return this.maxVisibleTabRows != 3;
		}
        
		/// <summary>
		/// Resets the MaxVisibleTabRows property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaxVisibleTabRows() 
		{
			this.MaxVisibleTabRows = 3;
		}
        #endregion //MaxVisibleTabRows

        #region MinTabWidth
		/// <summary>
		/// 	Gets or sets the minimum width of the TabControl's tabs.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_MinTabWidth")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(40)]
		public int MinTabWidth
		{
			get { return this.minTabWidth; }
			set
			{
				if ( value != this.minTabWidth ) 
				{
					// A value of 0 is allowed. No check ties MinTabWidth to MaxTabWidth, so a
					// minimum larger than the maximum is accepted.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( );
					
					this.minTabWidth = value;

					this.NotifyPropChange( UltraTabControlPropertyId.MinTabWidth );
				}
			}
		}
        #endregion //MinTabWidth

        #region NavigationStyle
		/// <summary>
		/// 	Sets how the user is able to navigate between tabs in the control.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_NavigationStyle")]
		[LocalizedCategory("LC_Behavior")]
		public NavigationStyle NavigationStyle
		{
			get { return this.navigationStyle; }
			set
			{
				if ( value != this.navigationStyle )
				{
					// IsDefined rejects out-of-range casts such as (NavigationStyle)99 before they
					// are stored. For a Flags enum it would also reject combined values.
					if ( !System.Enum.IsDefined( typeof(NavigationStyle), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value,typeof(NavigationStyle));
					
					this.navigationStyle = value;

					this.NotifyPropChange( UltraTabControlPropertyId.NavigationStyle );
				}
			}
		}
		
		/// <summary>
		/// Returns true if the NavigationStyle property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeNavigationStyle() 
		{
			return this.navigationStyle != Infragistics.Win.UltraWinTabControl.NavigationStyle.Default;
		}
        
		/// <summary>
		/// Resets the NavigationStyle property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNavigationStyle() 
		{
			this.NavigationStyle = Infragistics.Win.UltraWinTabControl.NavigationStyle.Default;
		}
        #endregion //NavigationStyle

        #region MultiRowSelectionStyle
		/// <summary>
		/// 	Gets or sets the visual effect applied to selected tabs in the control.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_MultiRowSelectionStyle")]
		[LocalizedCategory("LC_Behavior")]
		public MultiRowSelectionStyle MultiRowSelectionStyle
		{
			get { return this.multiRowSelectionStyle; }
			set 
			{
				if ( this.multiRowSelectionStyle != value )
				{
					if ( !System.Enum.IsDefined( typeof( MultiRowSelectionStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof( MultiRowSelectionStyle ) );

					this.multiRowSelectionStyle = value;

					this.NotifyPropChange( UltraTabControlPropertyId.MultiRowSelectionStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the MultiRowSelectionStyle property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeMultiRowSelectionStyle()
		{
			return this.multiRowSelectionStyle != MultiRowSelectionStyle.DefaultForStyle;
		}
        
		/// <summary>
		/// Resets the MultiRowSelectionStyle property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMultiRowSelectionStyle()
		{
			this.MultiRowSelectionStyle = Infragistics.Win.UltraWinTabs.MultiRowSelectionStyle.DefaultForStyle;
		}
        #endregion //MultiRowSelectionStyle

		#endregion //Behavior Properties

		#region Other Properties

        #region PressedCloseButtonAppearance

        /// <summary>
		/// Gets or sets who the appearance is applied to when the <see cref="TabCloseButtonVisibility"/> is <b>Pressed</b>
		/// and the mouse is currently down on the button.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_PressedCloseButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public Infragistics.Win.AppearanceBase PressedCloseButtonAppearance
		{
			get
			{
				// The holder is created on first read, and its change event is hooked once, so
				// sub-property edits on the appearance reach SubObjectPropChangeHandler.
				if ( null == this.pressedCloseButtonAppearanceHolder )
				{
					this.pressedCloseButtonAppearanceHolder = new AppearanceHolder();
					this.pressedCloseButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// force the collection to be the control's collection in case we were
				// added at design-time
				this.pressedCloseButtonAppearanceHolder.Collection = this.Appearances;

				return this.pressedCloseButtonAppearanceHolder.Appearance;
			}

			set
			{
				// The set goes ahead when there is no holder yet, when it holds no appearance, or
				// when the incoming object is a different reference. The cast to object makes this
				// a reference comparison, so an equal but distinct appearance still replaces the
				// stored one.
				if ( null == this.pressedCloseButtonAppearanceHolder ||
                     false == this.pressedCloseButtonAppearanceHolder.HasAppearance ||
					 value != this.pressedCloseButtonAppearanceHolder.Appearance )
				{
					if ( null == this.pressedCloseButtonAppearanceHolder )
					{
						this.pressedCloseButtonAppearanceHolder = new AppearanceHolder();
						this.pressedCloseButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}
					
					// force the collection to be the control's collection in case we were
					// added at design-time
					this.pressedCloseButtonAppearanceHolder.Collection = this.Appearances;
					
					// The Collection is assigned before the Appearance, so the holder resolves the
					// value against this control's Appearances collection.
					this.pressedCloseButtonAppearanceHolder.Appearance = value;                    

					this.NotifyPropChange( UltraTabControlPropertyId.PressedCloseButtonAppearance );					
				}
			}
		}

        /// <summary>
		/// Indicates whether this property has been set by the user
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPressedCloseButtonAppearance
		{
			get
			{
				if ( null != this.pressedCloseButtonAppearanceHolder )
					return this.pressedCloseButtonAppearanceHolder.HasAppearance;

				return false;
			}
		}
		
		/// <summary>
		/// Returns true if the PressedCloseButtonAppearance property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializePressedCloseButtonAppearance()
		{
			// Checking HasPressedCloseButtonAppearance first guards the dereference on the next
			// line, because the holder may still be null.
			if ( ! this.HasPressedCloseButtonAppearance )
				return false;

			return this.pressedCloseButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the PressedCloseButtonAppearance property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetPressedCloseButtonAppearance()
		{
			// Reset raises a change notification only when an appearance was set. Resetting an
			// unset property is silent.
			if ( this.HasPressedCloseButtonAppearance )
			{
				this.pressedCloseButtonAppearanceHolder.Reset();

                this.NotifyPropChange( UltraTabControlPropertyId.PressedCloseButtonAppearance );
            }
		}
        #endregion //PressedCloseButtonAppearance

        #region ScaleImages
		/// <summary>
		/// 	Specifies whether External images are scaled down when the tabs don't provide enough room to display them in their ImageSize.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScaleImages")]
		[LocalizedCategory("LC_Behavior")]
		public ScaleImage ScaleImages
		{
			get { return this.scaleImages; }
			set
			{
				if ( value != this.scaleImages ) 
				{
					if ( !System.Enum.IsDefined( typeof( ScaleImage ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof( ScaleImage ) );
					
					this.scaleImages = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScaleImages );
				}
			}
		}

		/// <summary>
		/// Returns true if the ScaleImages property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScaleImages() 
		{
			// The default here is ScaleImage.Always, which matches ResetScaleImages. A change to
			// one requires the same change to the other.
			return this.scaleImages != ScaleImage.Always;
		}
        
		/// <summary>
		/// Resets the ScaleImages property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScaleImages() 
		{
			this.ScaleImages = ScaleImage.Always;
		}
        #endregion //ScaleImages

        #region ScrollArrowStyle
		/// <summary>
		/// 	Gets or sets if and how the scroll buttons have arrows.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollArrowStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ScrollArrowStyle ScrollArrowStyle
		{
			get { return this.scrollArrowStyle; }
			set
			{
				if ( value != this.scrollArrowStyle )
				{
					if ( !System.Enum.IsDefined( typeof(ScrollArrowStyle), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ScrollArrowStyle) );                    
					
					this.scrollArrowStyle = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollArrowStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the ScrollArrowStyle property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollArrowStyle() 
		{
			return this.scrollArrowStyle != Infragistics.Win.UltraWinTabs.ScrollArrowStyle.Default;
		}
        
		/// <summary>
		/// Resets the ScrollArrowStyle property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollArrowStyle() 
		{
			this.ScrollArrowStyle = Infragistics.Win.UltraWinTabs.ScrollArrowStyle.Default;
		}
        #endregion //ScrollArrowStyle

        #region ScrollButtonAppearance

		/// <summary>
		/// 	Gets or sets an Appearance object that will be used to format the scroll buttons Ctrl.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ScrollButtonAppearance
		{
			get
			{
				if ( null == this.scrollButtonAppearanceHolder )
				{
					this.scrollButtonAppearanceHolder = new AppearanceHolder();
					this.scrollButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// force the collection to be the control's collection in case we were
				// added at design-time
				this.scrollButtonAppearanceHolder.Collection = this.Appearances;

				return this.scrollButtonAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.scrollButtonAppearanceHolder ||
                     false == this.scrollButtonAppearanceHolder.HasAppearance ||
					 value != this.scrollButtonAppearanceHolder.Appearance )
				{
					if ( null == this.scrollButtonAppearanceHolder )
					{
						this.scrollButtonAppearanceHolder = new AppearanceHolder();
						this.scrollButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}
					
					// force the collection to be the control's collection in case we were
					// added at design-time
					this.scrollButtonAppearanceHolder.Collection = this.Appearances;
					
					this.scrollButtonAppearanceHolder.Appearance = value;                    

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollButtonAppearance );					
				}
			}
		}
        
        /// <summary>
		/// Indicates whether this property has been set by the user
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasScrollButtonAppearance
		{
			get
			{
				if ( null != this.scrollButtonAppearanceHolder )
					return this.scrollButtonAppearanceHolder.HasAppearance;

				return false;
			}
		}
		
		/// <summary>
		/// Returns true if the ScrollButtonAppearance property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollButtonAppearance()
		{
			if ( ! this.HasScrollButtonAppearance )
				return false;

			return this.scrollButtonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ScrollButtonAppearance property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollButtonAppearance()
		{
			if ( this.HasScrollButtonAppearance )
			{
				this.scrollButtonAppearanceHolder.Reset();

                this.NotifyPropChange( UltraTabControlPropertyId.ScrollButtonAppearance );
            }
		}
		
        
		#endregion // ScrollButtonAppearance

        #region ScrollButtons
		/// <summary>
		/// 	Gets or sets the visibility of scroll buttons in the tabs.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollButtons")]
		[LocalizedCategory("LC_Behavior")]
		public TabScrollButtons ScrollButtons
		{
			get { return this.scrollButtons; }
			set
			{
				if ( value != this.scrollButtons ) 
				{
					if ( !System.Enum.IsDefined( typeof( TabScrollButtons ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof( TabScrollButtons ) );
					
					this.scrollButtons = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollButtons );
				}
			}
		}

		/// <summary>
		/// Returns true if the ScrollButtons property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollButtons() 
		{
			return this.scrollButtons != TabScrollButtons.Automatic;
		}
        
		/// <summary>
		/// Resets the ScrollButtons property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollButtons() 
		{
			this.ScrollButtons = TabScrollButtons.Automatic;
		}
        #endregion //ScrollButtons

        #region ScrollButtonStyle
		/// <summary>
		/// 	Gets or sets the appearance of the scroll buttons.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ScrollButtonStyle
		{
			get { return this.scrollButtonStyle; }
			set
			{
				if ( value != this.scrollButtonStyle ) 
				{
					if ( !System.Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof( UIElementButtonStyle ) );
					
					this.scrollButtonStyle = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollButtonStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the ScrollButtonStyle property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollButtonStyle() 
		{
			return this.scrollButtonStyle != UIElementButtonStyle.Default;
		}
        
		/// <summary>
		/// Resets the ScrollButtonStyle property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollButtonStyle() 
		{
			this.ScrollButtonStyle = UIElementButtonStyle.Default;
		}
        #endregion //ScrollButtonStyle

        #region ScrollButtonTypes
		/// <summary>
		/// 	Gets or sets the type of scroll buttons that appear on the tab.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollButtonTypes")]
		[LocalizedCategory("LC_Behavior")]
		public ScrollButtonTypes ScrollButtonTypes
		{
			get { return this.scrollButtonTypes; }
			set
			{
				// Unlike the other enum setters, this one does not validate with IsDefined, so any
				// value, including a combined one, is stored as given.
				if ( value != this.scrollButtonTypes ) 
				{
					this.scrollButtonTypes = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollButtonTypes );
				}
			}
		}

		/// <summary>
		/// Returns true if the ScrollButtonTypes property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollButtonTypes() 
		{
			return this.scrollButtonTypes != ScrollButtonTypes.Default;
		}
        
		/// <summary>
		/// Resets the ScrollButtonTypes property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollButtonTypes() 
		{
			this.ScrollButtonTypes = ScrollButtonTypes.Default;
		}
        #endregion //ScrollButtonTypes

        #region ScrollTrackAppearance
        /// <summary>
		/// 	Gets or sets the appearance of the track on which the tabs are displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollTrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase ScrollTrackAppearance
		{
			get
			{
				if ( null == this.scrollTrackAppearanceHolder )
				{
					this.scrollTrackAppearanceHolder = new AppearanceHolder();
					this.scrollTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// force the collection to be the control's collection in case we were
				// added at design-time
				this.scrollTrackAppearanceHolder.Collection = this.Appearances;

				return this.scrollTrackAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.scrollTrackAppearanceHolder ||
                     false == this.scrollTrackAppearanceHolder.HasAppearance ||
					 value != this.scrollTrackAppearanceHolder.Appearance )
				{
					if ( null == this.scrollTrackAppearanceHolder )
					{
						this.scrollTrackAppearanceHolder = new AppearanceHolder();
						this.scrollTrackAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}
					
					// force the collection to be the control's collection in case we were
					// added at design-time
					this.scrollTrackAppearanceHolder.Collection = this.Appearances;
					
					this.scrollTrackAppearanceHolder.Appearance = value;                    

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollTrackAppearance );					
				}
			}
		}
        
        /// <summary>
		/// Indicates whether this property has been set by the user
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasScrollTrackAppearance
		{
			get
			{
				if ( null != this.scrollTrackAppearanceHolder )
					return this.scrollTrackAppearanceHolder.HasAppearance;

				return false;
			}
		}
		
		/// <summary>
		/// Returns true if the ScrollTrackAppearance property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeScrollTrackAppearance()
		{
			if ( ! this.HasScrollTrackAppearance )
				return false;

			return this.scrollTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ScrollTrackAppearance property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetScrollTrackAppearance()
		{
			if ( this.HasScrollTrackAppearance )
			{
				this.scrollTrackAppearanceHolder.Reset();

                this.NotifyPropChange( UltraTabControlPropertyId.ScrollTrackAppearance );
            }
		}
		
        #endregion //ScrollTrackAppearance

        #region ScrollTrackExtent
		/// <summary>
		/// 	The number of pixels to subtract from the total tab area.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ScrollTrackExtent")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(0)]
		public int ScrollTrackExtent
		{
			get { return this.scrollTrackExtent; }
			set
			{
				if ( value != this.scrollTrackExtent ) 
				{
					// Negative values throw. A value of 0 matches the DefaultValue, so a zero
					// extent is never serialized.
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( );
					
					this.scrollTrackExtent = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ScrollTrackExtent );
				}
			}
		}
        #endregion //ScrollTrackExtent

        #region SelectedTab
		/// <summary>
		/// 	Gets or sets the selected tab of the tab control.
		/// </summary>
		[Editor( typeof( Infragistics.Win.UltraWinTabControl.Design.SelectedTabUITypeEditor ), typeof( UITypeEditor ) )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription("LD_UltraTabControlBase_P_SelectedTab")]
		[LocalizedCategory("LC_Misc")]
		[DefaultValue( null)]
		public UltraTab SelectedTab
		{
			// The true argument is passed to GetSelectedTab. The setter delegates to
			// SetSelectedTab without any change check of its own.
			get { return this.GetSelectedTab( true ); }
			set { this.SetSelectedTab( value ); }
		}
        #endregion //SelectedTab

        #region SelectedTabAppearance

		/// <summary>
		/// Gets or sets an Appearance object that will be used to format the selected tab.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_SelectedTabAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase SelectedTabAppearance
		{
			get
			{
				if ( null == this.selectedTabAppearanceHolder )
				{
					this.selectedTabAppearanceHolder = new AppearanceHolder();
					this.selectedTabAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
				
				// force the collection to be the control's collection in case we were
				// added at design-time
				this.selectedTabAppearanceHolder.Collection = this.Appearances;				

				return this.selectedTabAppearanceHolder.Appearance;
			}
			set
			{
				if ( null == this.selectedTabAppearanceHolder ||
				     false == this.selectedTabAppearanceHolder.HasAppearance ||
					 value != this.selectedTabAppearanceHolder.Appearance )
				{
					if ( null == this.selectedTabAppearanceHolder )
					{
						this.selectedTabAppearanceHolder = new AppearanceHolder();
						this.selectedTabAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}
					
					// force the collection to be the control's collection in case we were
					// added at design-time
					this.selectedTabAppearanceHolder.Collection = this.Appearances;					
					
					this.selectedTabAppearanceHolder.Appearance = value;                    

					this.NotifyPropChange( UltraTabControlPropertyId.SelectedTabAppearance );
				}
			}
		}
    
		/// <summary>
		/// Indicates whether this property has been set by the user
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedTabAppearance
		{
			get
			{
				if ( null != this.selectedTabAppearanceHolder )
					return this.selectedTabAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Returns true if the SelectedTabAppearance property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeSelectedTabAppearance()
		{
			if ( ! this.HasSelectedTabAppearance )
				return false;

			return this.selectedTabAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the SelectedTabAppearance property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSelectedTabAppearance()
		{
			if ( this.HasSelectedTabAppearance )
			{
				this.selectedTabAppearanceHolder.Reset();

				this.NotifyPropChange( UltraTabControlPropertyId.SelectedTabAppearance );
			}
		}
		
		
		#endregion //SelectedTabAppearance        

        #region SharedControls

		/// <summary>
		/// Returns the collection of controls acting as shared controls for this tab control
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The SharedControlsPage allows you to 'share' common controls, such as a list box 
		/// or a status bar across any number, or all, of the tabs of the control. 
		/// You simply add or 'drop' the control once and assign the tabs that are to have 
		/// access to it (actually get displayed in the client area of that tab).
		/// </p>
		/// <p class="note">
		/// <b>Note: </b> A control added to the SharedControlsCollection will be parented by the
		/// SharedControlsPage which is not directly accessible. In addition, it is very 
		/// important to realize that tab pages will not be at the same z-order as any normal 
		/// container control. As such, you risk having a control on a tab page appear to be 
		/// on top of any and all shared controls. Controls added to the shared controls page 
		/// can be directly manipulated once added since it exposes the full collection. Also, 
		/// the SharedControlsPage exposes a Visible property which determines whether any 
		/// shared controls are visible.
		/// </p>
		/// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SharedControlsCollection SharedControls
		{	
			get
			{
				if ( null == this.sharedControls )
				{
					// The collection receives this control as its owner and is created once. Its
					// change event is hooked once, to the shared handler.
					this.sharedControls = new SharedControlsCollection(this);
					
					this.sharedControls.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );			
				}
					
				return this.sharedControls;
			}
		}

		/// <summary>
		/// Returns true if the SharedControls property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		[EditorBrowsable( EditorBrowsableState.Never)]
		protected bool ShouldSerializeSharedControls( )
		{
			// An empty or never-created collection is not serialized. Checking the field rather
			// than the property avoids creating the collection just to answer this.
			if ( this.sharedControls != null && this.sharedControls.Count > 0 )
				return true;

			return false;
		}           
            
        #endregion //SharedControls

        #region SharedControlsPage

		/// <summary>
		/// Returns the internal control that contains the shared controls
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage SharedControlsPage
		{
			get
			{	
				// The page is created lazily on first read, except when a designer host exists,
				// the control is sited but has no parent, and the control is not the host's root
				// component. In that case the getter returns null and nothing is added to
				// Controls.
				if ( null == this.sharedControlsPage )
				{
					// Shared control page is being serialized when the control is at design-time
					// and a serializer is used. 
					bool createSharedPage = true;
					
					// Both conditions must hold before the designer host is consulted. A parented
					// control, or one with no site, always gets a page created.
					if ( null != this.Site && null == this.Parent )
					{
						System.ComponentModel.Design.IDesignerHost designerHost 
							= this.GetService( typeof( System.ComponentModel.Design.IDesignerHost ) ) as System.ComponentModel.Design.IDesignerHost;

						// If we are serializing, we don't want to create the shared control page.
						// We are sure that the tab control on which this property is getting queried
						// in this scenario is not parented because of the null == this.Parent condition
						// above. When we serialize, only root component is getting serialized and in
						// the codedom serializer, it serializes all the ultratabpages in the tabs
						// collection as well as the shared control page. So the root control is not
						// and can never be parented if we are serializating using a CodeDom serializer.
						// 
						if ( null != designerHost && designerHost.RootComponent != this )
							createSharedPage = false;
					}

					if ( createSharedPage )
					{
						// CreateTabPage is passed null and its result is cast with "as". If the
						// page it builds is not an UltraTabSharedControlsPage, the field stays
						// null and the next read tries again.
						this.sharedControlsPage = this.CreateTabPage(null) as UltraTabSharedControlsPage;

                        if (null != this.sharedControlsPage)
                        {
                            try
                            {
                                // An InvalidOperationException from adding the page is swallowed
                                // on purpose. The page stays assigned to the field even if it was
                                // never added to Controls, so a later read will not retry the add.
                                this.Controls.Add(this.sharedControlsPage);
                            }
                            catch (InvalidOperationException)
                            {
                                // just in case something else caused an invalid operation 
                                // exception and that is menat to be handled like this.
                                //
                            }

                        }
					}
				}
            
				return this.sharedControlsPage;
			}
			set
			{
				// Assigning the same page again does nothing. Assigning a different page once one
				// already exists throws, so the page can be set only once, normally while the
				// designer code is being deserialized.
				if ( value != this.sharedControlsPage )
				{
					if ( null != sharedControlsPage )
						throw new InvalidOperationException( SR.GetString("LE_V2_Exception_6") );
					
					// After the throw check above, this field can only be null here. Assigning
					// null would therefore fail on the InitializeTabControl call that follows,
					// since that call dereferences the new value.
					this.sharedControlsPage = value;
					// InitializeTabControl is called here and again after the resize below. The
					// second call is the one that is guaranteed even when ResizeTabPage is skipped
					// during initialization.
					this.sharedControlsPage.InitializeTabControl( this );

					// If we are initializing, we should not set the positions of the tabs.
					// If we are initializing, don't sync them immediately in case there 
					// may be other appearance changes that cause a reallocation.
					//
					if ( !this.Initializing )
						this.ResizeTabPage( this.sharedControlsPage, this.TabPageRect );

                    // We want to initialize the tab control here regardless of whether we're initializing 
                    // or not, because if the call to ResizeTabPage() short-circuits because we are initializing,
                    // the TabLayoutManager that is associated with the SharedControlsPage doesn't get set, and
                    // is nullreferenced later when trying to move the SharedControlsPage back and forth between
                    // the ControlSurface and the actual page tabs when ShowOnAllTabs is toggled using the designer.
                    if (null != this.sharedControlsPage)
                        this.sharedControlsPage.InitializeTabControl(this);
				}
			}
		}
        #endregion //SharedControlsPage

        #region ShowButtonSeparators
		/// <summary>
		/// 	Sets whether button separators are showed between tabs.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ShowButtonSeparators")]
		[LocalizedCategory("LC_Behavior")]
		public bool ShowButtonSeparators
		{
			get { return this.showButtonSeparators; }
			set
			{
				if ( value != this.showButtonSeparators ) 
				{
					this.showButtonSeparators = value;
					
                    this.NotifyPropChange( UltraTabControlPropertyId.ShowButtonSeparators );
				}
			}
		}

		/// <summary>
		/// Returns true if the ShowButtonSeparators property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeShowButtonSeparators() 
		{
			// The default is false, so only true is written out. This must stay consistent with
			// ResetShowButtonSeparators.
			return this.showButtonSeparators;
		}
        
		/// <summary>
		/// Resets the ShowButtonSeparators property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetShowButtonSeparators() 
		{
			this.ShowButtonSeparators = false;
		}
        #endregion //ShowButtonSeparators

        #region ShowPartialTabs
		/// <summary>
		/// 	Sets whether the partial tab of a scrollable tab area is shown.
		/// </summary>
		[LocalizedDescription("LD_UltraTabControlBase_P_ShowPartialTabs")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ShowPartialTabs
		{
			get { return this.showPartialTabs; }
			set
			{
				if ( this.showPartialTabs != value )
				{
					if ( !System.Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_8"), (int)value, typeof( DefaultableBoolean ) );

					this.showPartialTabs = value;

					this.NotifyPropChange( UltraTabControlPropertyId.ShowPartialTabs );
				}
			}
		}

		/// <summary>
		/// Returns true if the ShowPartialTabs property should be persisted during serialization.
		/// </summary>
		/// <returns>True if the property should be serialized.</returns>
		protected bool ShouldSerializeShowPartialTabs() 
		{
			// The property is compared, not the field. Both return the same stored value, and an
			// unset value is not serialized.
			return this.ShowPartialTabs != DefaultableBoolean.Default;
		}
        
		/// <summary>
		/// Resets the ShowPartialTabs property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetShowPartialTabs() 
		{
			this.ShowPartialTabs = DefaultableBoolean.Default;
		}
        #endregion //ShowPartialTabs

        #region ShowPartialTabsResolved
		/// <summary>
		/// Gets the resolved value.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool ShowPartialTabsResolved
		{
			get
			{

                // We now cache the resolved property value.
                object cachedValue;
				// A miss in the style cache stores the resolved value. Later reads return that
				// cached value until the cache is cleared elsewhere.
				if ( false == StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ShowPartialTabs, out cachedValue ) )
                {
					cachedValue = StyleUtils.CachePropertyValue( this, StyleUtils.CachedProperty.ShowPartialTabs, this.ShowPartialTabs, DefaultableBoolean.Default, DefaultableBoolean.Default );
                }
				// The cached value is unboxed as DefaultableBoolean. Whatever is stored under
				// ShowPartialTabs must be of that enum type, or this cast throws.
				DefaultableBoolean resolved = (DefaultableBoolean)cachedValue;

				// An explicit True or False, whether set directly or through a style, wins over
				// the view-style rule below.
				if ( resolved != DefaultableBoolean.Default)
					return resolved == DefaultableBoolean.True;

                // For portability and to first match the windows control, if not set
                // we should show partial tabs unless we are using the VS2005 style.
                // Also make sure that if the property is turned on, that we have the 
                // desired number of rows to properly support displaying partial tabs.
                //
                if (ViewStyleResolved != ViewStyle.VisualStudio2005)
                    return true;

                // This branch is reached only when nothing is set explicitly and the resolved view
                // style is VisualStudio2005.
                return false;
            }
		}
        #endregion //ShowPartialTabsResolved

		#endregion //Other Properties

        #endregion //Code removed from UltraTabsCommonBase
    }
}
