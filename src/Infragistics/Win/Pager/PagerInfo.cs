/*
 * Holds the settings and runtime state of a scrolling pager: three appearances, border and button
 * styles, orientation, button extent, scroll increment and the current scroll position. The pager
 * element assigns ActiveElement, and the content control is attached through ContentControl. Its
 * PositionChanged, ControlToScrollChanged and MaxScrollPositionChanged events flow back here to
 * keep Position and Control in step and to dirty the element tree. Setters store a value and call
 * NotifyPropChange, and OnObjectPropChanged turns those notifications into element dirtying or
 * content-control invalidation. The Resolve methods layer app-style roles, callbacks and
 * appearance holders in the order the role component reports, then fill leftover colors from a
 * color table chosen by DisplayStyle. Button clicks, layout passes and drawing enter through
 * ProcessScrollButtonClick, BeforePositionPagerElements and DrawContentArea, which raise
 * Scrolling/Scrolled, PagerControlResize and PaintContentArea.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Pager
{
    #region PagerInfo Class

    /// <summary>
    /// PagerInfo provides all the info for UltraPager including an Orientation setting which controls whether the UltraPager scrolls Horizontally or Vertically and a Buttonextent property which controls the height / width of the scrollbutton.  Other properties specify the appearance of the scrollbuttons and the contentarea.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PagerInfo : Infragistics.Shared.SubObjectBase
    {
        #region Constructor

        /// <summary>
        ///constructor
        /// </summary>
        public PagerInfo()
        {
        }

        #endregion

        #region Properties / Constants

        #region ScrollButtonAppearance

        /// <summary>
        /// Stays null until the getter or setter first touches it, so HasScrollButtonAppearance,
        /// ShouldSerializeScrollButtonAppearance and ResetScrollButtonAppearance all treat a null
        /// holder as "nothing set" rather than allocating one.
        /// </summary>
        private AppearanceHolder scrollButtonAppearanceHolder;

        /// <summary>
        /// Provides access to all the properties related to the looks
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        [ LocalizedCategory( "LC_Appearance" ) ]
        [ LocalizedDescription( "LD_PagerInfo_P_ScrollButtonAppearance" ) ]
        public AppearanceBase ScrollButtonAppearance
        {
            // Reading the property always yields a usable appearance by creating the holder on
            // demand. Code that only wants to test for a set appearance should use
            // HasScrollButtonAppearance, which never allocates.
            get
            {
                if ( null == this.scrollButtonAppearanceHolder )
                    this.CreateAppearanceHolder( ref this.scrollButtonAppearanceHolder );

                return this.scrollButtonAppearanceHolder.Appearance;
            }
            set
            {
                // NotifyPropChange is called after every assignment, including one where
                // SetAppearanceHolder left the holder untouched because that same appearance was
                // already held.
                this.SetAppearanceHolder( ref this.scrollButtonAppearanceHolder, value );
                this.NotifyPropChange( PagerInfoPropertyIds.ScrollButtonAppearance );
            }
        }

        /// <summary>
        /// Used by the property browser to determine if the Appearance property should be persisted.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasScrollButtonAppearance
        {
            // False both when no holder exists yet and when a holder exists but carries no
            // appearance, for example after Reset.
            get
            {
                if ( null != this.scrollButtonAppearanceHolder )
                    return this.scrollButtonAppearanceHolder.HasAppearance;

                return false;
            }
        }
        
        /// <summary>
        /// Used by the TypeDescriptor to determine if the Appearance property should be persisted.
        /// </summary>
        /// <returns>True if any of the appearance properties have values set</returns>
        protected bool ShouldSerializeScrollButtonAppearance()
        {
            // Delegates to the holder, so an appearance whose properties are all at their defaults
            // is not persisted even if the holder exists.
            if ( null != this.scrollButtonAppearanceHolder )
                return this.scrollButtonAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets all of the properties of the Appearance to their defaults.
        /// </summary>
        public void ResetScrollButtonAppearance()
        {
            // Only a holder that actually has an appearance is reset, so calling this on an
            // untouched pager raises no property change notification.
            if ( true == this.HasScrollButtonAppearance )
            {
                this.scrollButtonAppearanceHolder.Reset();
                this.NotifyPropChange( PagerInfoPropertyIds.ScrollButtonAppearance );
            }
        }

        /// <summary>
        /// The new holder is wired to SubObjectPropChangeHandler so edits made inside the
        /// appearance reach OnSubObjectPropChanged, which maps them to the matching
        /// PagerInfoPropertyIds value. An existing holder is left alone, so the subscription is
        /// added once per holder.
        /// </summary>
        private void CreateAppearanceHolder( ref AppearanceHolder appearanceHolder )
        {
            if ( null == appearanceHolder )
            {
                appearanceHolder = new AppearanceHolder();
                appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Assigns the value when there is no holder, when the holder is empty, or when a different
        /// appearance is being set. Re-assigning the appearance already held is skipped. A missing
        /// holder is created first so that it gets the change subscription.
        /// </summary>
        private void SetAppearanceHolder( ref AppearanceHolder appearanceHolder, AppearanceBase value )
        {
            if ( null == appearanceHolder ||
                 false == appearanceHolder.HasAppearance ||
                 value != appearanceHolder.Appearance )
            {
                if ( null == appearanceHolder )
                    this.CreateAppearanceHolder( ref appearanceHolder );

                appearanceHolder.Appearance = value;
            }
        }

        /// <summary>
        /// Unsubscribes before resetting and then nulls the caller's field, so a later getter call
        /// builds a fresh, newly subscribed holder instead of reusing this one.
        /// </summary>
        private void DisposeAppearanceHolder( ref AppearanceHolder appearanceHolder )
        {
            if ( null != appearanceHolder )
            {
                appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                appearanceHolder.Reset();
                appearanceHolder = null;
            }
        }

        #endregion //ScrollButtonAppearance

        #region HotTrackScrollButtonAppearance

        /// <summary>
        /// Backs HotTrackScrollButtonAppearance, which follows the same lazy create, reset and
        /// serialize pattern as the plain scroll button appearance. ResolveScrollButtonAppearance
        /// merges it only while the button state includes MouseOver, ahead of the normal scroll
        /// button appearance.
        /// </summary>
        private AppearanceHolder hotTrackScrollButtonAppearanceHolder;

        /// <summary>
        /// Provides access to all the properties related to the looks
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        [ LocalizedCategory( "LC_Appearance" ) ]
        [ LocalizedDescription( "LD_PagerInfo_P_HotTrackScrollButtonAppearance" ) ]
        public AppearanceBase HotTrackScrollButtonAppearance
        {
            get
            {
                if ( null == this.hotTrackScrollButtonAppearanceHolder )
                    this.CreateAppearanceHolder( ref this.hotTrackScrollButtonAppearanceHolder );

                return this.hotTrackScrollButtonAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder( ref this.hotTrackScrollButtonAppearanceHolder, value );
                this.NotifyPropChange( PagerInfoPropertyIds.HotTrackScrollButtonAppearance );
            }
        }

        /// <summary>
        /// Used by the property browser to determine if the Appearance property should be persisted.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasHotTrackScrollButtonAppearance
        {
            get
            {
                if ( null != this.hotTrackScrollButtonAppearanceHolder )
                    return this.hotTrackScrollButtonAppearanceHolder.HasAppearance;

                return false;
            }
        }
        
        /// <summary>
        /// Used by the TypeDescriptor to determine if the Appearance property should be persisted.
        /// </summary>
        /// <returns>True if any of the appearance properties have values set</returns>
        protected bool ShouldSerializeHotTrackScrollButtonAppearance()
        {
            if ( null != this.hotTrackScrollButtonAppearanceHolder )
                return this.hotTrackScrollButtonAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets all of the properties of the Appearance to their defaults.
        /// </summary>
        public void ResetHotTrackScrollButtonAppearance()
        {
            // As with the plain appearance, nothing happens and no notification is raised when no
            // hot-track appearance is set.
            if ( true == this.HasHotTrackScrollButtonAppearance )
            {
                this.hotTrackScrollButtonAppearanceHolder.Reset();
                this.NotifyPropChange( PagerInfoPropertyIds.HotTrackScrollButtonAppearance );
            }
        }

        #endregion //HotTrackScrollButtonAppearance

        #region ContentAreaAppearance

        /// <summary>
        /// Backs ContentAreaAppearance. ResolveContentAreaAppearance merges it between the before
        /// and after style passes, and only when HasContentAreaAppearance is true.
        /// </summary>
        private AppearanceHolder contentAreaAppearanceHolder;

        /// <summary>
        /// Provides access to all the properties related to the looks
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        [ LocalizedCategory( "LC_Appearance" ) ]
        [ LocalizedDescription( "LD_PagerInfo_P_ContentAreaAppearance" ) ]
        public AppearanceBase ContentAreaAppearance
        {
            get
            {
                if ( null == this.contentAreaAppearanceHolder )
                    this.CreateAppearanceHolder( ref this.contentAreaAppearanceHolder );

                return this.contentAreaAppearanceHolder.Appearance;
            }
            set
            {
                this.SetAppearanceHolder( ref this.contentAreaAppearanceHolder, value );
                this.NotifyPropChange( PagerInfoPropertyIds.ContentAreaAppearance );
            }
        }

        /// <summary>
        /// Used by the property browser to determine if the Appearance property should be persisted.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasContentAreaAppearance
        {
            get
            {
                if ( null != this.contentAreaAppearanceHolder )
                    return this.contentAreaAppearanceHolder.HasAppearance;

                return false;
            }
        }
        
        /// <summary>
        /// Used by the TypeDescriptor to determine if the Appearance property should be persisted.
        /// </summary>
        /// <returns>True if any of the appearance properties have values set</returns>
        protected bool ShouldSerializeContentAreaAppearance()
        {
            if ( null != this.contentAreaAppearanceHolder )
                return this.contentAreaAppearanceHolder.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets all of the properties of the Appearance to their defaults.
        /// </summary>
        public void ResetContentAreaAppearance()
        {
            if ( true == this.HasContentAreaAppearance )
            {
                this.contentAreaAppearanceHolder.Reset();
                this.NotifyPropChange( PagerInfoPropertyIds.ContentAreaAppearance );
            }
        }

        #endregion //ContentAreaAppearance

        #region AutoScroll
        /// <summary>
        /// Defaults to true. ShouldSerialize therefore persists the flag only when it has been
        /// turned off.
        /// </summary>
        private const bool AutoScrollDefault = true;
		private bool autoScroll = AutoScrollDefault;
		
		/// <summary>
		/// Returns or sets a flag of whether to auto scroll or always to scroll
		/// </summary>
		/// <remarks>
		/// <p class="body">Determines if scroll buttons can auto hide if the control being scrolled fits within the client area of the <see cref="UltraPager.Container">UltraPager.Container</see>.</p>
		/// </remarks>
		[ DefaultValue( AutoScrollDefault ) ]
        [ LocalizedDescription("LD_PagerInfo_P_AutoScroll") ]
        [ LocalizedCategory("LC_Behavior") ]
		public bool AutoScroll
		{
			// This class only stores the flag and raises a notification. OnObjectPropChanged takes
			// no action for AutoScroll, so no element is dirtied when it changes.
			get{ return this.autoScroll; }
			set
			{
				if ( value == this.autoScroll )
					return;

                this.autoScroll = value;
                this.NotifyPropChange( PagerInfoPropertyIds.AutoScroll );
			}
		}


		#endregion

        #region Control
        /// <summary>
        /// Set only from ContentControl.ControlToScroll, either in the ContentControl setter or
        /// when the content control reports a new control. SetPosition, IsScrollButtonVisible and
        /// BeforePositionPagerElements all treat null as "nothing to scroll".
        /// </summary>
        private System.Windows.Forms.Control control;

        /// <summary>
        /// Returns the control that is being scrolled by the UltraPager
        /// </summary>
        /// <remarks>
        /// <seealso cref="UltraPager.Container">Container</seealso>
        /// </remarks>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public System.Windows.Forms.Control Control
        {
            get{ return this.control; }
        }
        #endregion

        #region Orientation
        /// <summary>
        /// Vertical is the default. Orientation decides whether height or width is the scrolled
        /// axis in every size calculation below.
        /// </summary>
        private const System.Windows.Forms.Orientation OrientationDefault = System.Windows.Forms.Orientation.Vertical;
		private System.Windows.Forms.Orientation orientation = OrientationDefault;
	
		/// <summary>
		/// Returns or sets Orientation property which specifies how the scrollbar works, horizontal or vertical.
		/// </summary>
		/// <remarks>
		/// <p class="body">The control being scrolled will always us its Width/Height appropriately.</p>
		/// </remarks>
		[ LocalizedDescription("LD_PagerInfo_P_Orientation") ]
        [ LocalizedCategory("LC_Behavior") ]
        [ DefaultValue( null ) ]
		public System.Windows.Forms.Orientation Orientation
		{
			get{ return this.orientation; }
			set
			{
				if ( value == this.orientation )
					return;

				// Validation runs before the field changes, so an undefined value throws and
				// leaves the current orientation in place.
				PagerInfo.VerifyIsValidEnum( typeof (System.Windows.Forms.Orientation), (int)value );
				
				this.orientation = value;
				
				// The content control is kept in step with the stored orientation.
				// ContentControl's setter pushes the same value when a new content control is
				// attached.
				if ( null != this.ContentControl )
					this.ContentControl.Orientation = value;

                this.NotifyPropChange( PagerInfoPropertyIds.Orientation );
			}
		}

		#endregion

        #region ButtonExtent
        /// <summary>
        /// The -1 default falls below MinimumButtonExtent, so ButtonExtentResolved turns it into 10
        /// pixels.
        /// </summary>
        private const int ButtonExtentDefault = -1;
        private int buttonExtent = ButtonExtentDefault;
        /// <summary>
        /// Lower bound applied by ButtonExtentResolved to any smaller stored value, including zero
        /// and negative numbers.
        /// </summary>
        private const int MinimumButtonExtent = 10;
		
		/// <summary>
		/// Returns or sets the height, or width if orientation is horizontal, of the scroll buttons
		/// </summary>
		[ DefaultValue( ButtonExtentDefault ) ]
        [ LocalizedDescription("LD_PagerInfo_P_ButtonExtent") ]
        [ LocalizedCategory("LC_Behavior") ]
		public int ButtonExtent
		{
			get{ return this.buttonExtent; }
			set
			{
				if ( value == this.buttonExtent )
					return;

                // Any integer is stored as given. Clamping happens only when the value is read
                // through ButtonExtentResolved.
                this.buttonExtent = value;
                this.NotifyPropChange( PagerInfoPropertyIds.ButtonExtent );
			}
		}

        /// <summary>
        /// Used for layout, visibility and scroll steps. For example, the default -1 resolves to
        /// 10, a stored 4 also resolves to 10, and a stored 25 stays 25.
        /// </summary>
        internal int ButtonExtentResolved
        {
            get
            {
                return this.buttonExtent < MinimumButtonExtent ? MinimumButtonExtent : this.buttonExtent;
            }
        }

		#endregion

        #region ButtonStyle
        private UIElementButtonStyle buttonStyle;

        /// <summary>
        /// Returns or sets a value that determines how the buttons are drawn.
        /// </summary>
        [ LocalizedDescription("LD_PagerInfo_P_ButtonStyle") ]
        [ LocalizedCategory("LC_Behavior") ]
        [ DefaultValue( UIElementButtonStyle.Default ) ]
        public UIElementButtonStyle ButtonStyle
        {
            get
            {
                return this.buttonStyle;
            }

            set
            {
                if ( value == this.buttonStyle )
                    return;

				// Rejects integers that are not declared members of UIElementButtonStyle before
				// the field is changed.
				PagerInfo.VerifyIsValidEnum( typeof( UIElementButtonStyle ), (int)value );

                this.buttonStyle = value;
                this.NotifyPropChange( PagerInfoPropertyIds.ButtonStyle );
            }
        }

        /// <summary>
        /// Returns the resolved <see cref="UIElementButtonStyle"/> for {this}. This member is not intended to be used in an applications code."/>
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
				// The fallback when neither the app style nor this object picks a style: Button3D
				// when displayStyle equals DisplayStyleDefault, and Flat for every other display
				// style.
				UIElementButtonStyle defaultStyle;
				if ( PagerDisplayStyle.Office2003 != this.displayStyle )
					defaultStyle = UIElementButtonStyle.Flat;
				else
					defaultStyle = UIElementButtonStyle.Button3D;
                
                // The scroll button role cache is filled lazily and only once an active element
                // exists. Before the pager element is attached, resolution uses the local setting
                // alone.
                if ( this.roleCacheScrollButtonBase.IsEmpty && null != this.ActiveElement )
                    this.roleCacheScrollButtonBase = new UIRoleCache( this.ActiveElement, "PagerScrollButton" );
                
                UIElementButtonStyle resolvedStyle;
                // With a role and component available, CalculateResolvedValue combines the role's
                // style, the local buttonStyle and the fallback according to the component's
                // resolution order. Without them, Default maps to the fallback and any explicit
                // local style wins. For example, Default with a non-default display style gives
                // Flat.
                if ( false == this.roleCacheScrollButtonBase.IsEmpty && null != this.roleCacheScrollButtonBase.Component )
                {
                    UIElementButtonStyle roleButtonStyle = this.roleCacheScrollButtonBase.Role.GetButtonStyle( this.roleCacheScrollButtonBase.Component );
                    resolvedStyle = (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue(
                        this.roleCacheScrollButtonBase.Component.ResolutionOrder,
                        roleButtonStyle, this.buttonStyle, UIElementButtonStyle.Default, defaultStyle );
                }
                else
                    resolvedStyle = UIElementButtonStyle.Default == this.buttonStyle ? defaultStyle : this.buttonStyle;

                // The chosen style is passed through DrawUtility.AdjustedButtonStyle together with
                // the active element as the last step, so the value returned can differ from the
                // one resolved above.
                return DrawUtility.AdjustedButtonStyle( resolvedStyle, this.ActiveElement );
            }
        }

        #endregion

		#region BorderStyle / BorderStyleResolved

		/// <summary>
		/// Determines how to draw the border around a <see cref="PagerInfo.Control"/>.
		/// </summary>
		[ LocalizedDescription("LD_PagerInfo_P_BorderStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DefaultValue( UIElementBorderStyle.Default ) ]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			
			set
			{
				if ( value == this.borderStyle )
					return;

				PagerInfo.VerifyIsValidEnum( typeof( UIElementBorderStyle ), (int)value );

				this.borderStyle = value;
				this.NotifyPropChange( PagerInfoPropertyIds.BorderStyle );
			}
		}

		/// <summary>
		/// Default means "let resolution decide". BorderStyleResolved maps Default to None when no
		/// app-style role supplies a value.
		/// </summary>
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;


		/// <summary>
		/// Returns the resolved <see cref="UIElementBorderStyle"/> for {this}. This member is not intended to be used in an applications code."/>
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// The role is looked up only when an active element exists, because the UIRole
				// property needs that element to build its cache.
				UIRole uiRoleStyle = null;
				if ( null != this.ActiveElement )
					uiRoleStyle = this.UIRole;

				// Reads the Component from the same cache that the UIRole property fills, so
				// role-based resolution is used only once that cache has been populated.
				ComponentRole compRoleStyle = this.roleCache.Component;
				UIElementBorderStyle resolvedBorderStyle;
				// Both the role and the component are required. Otherwise the local borderStyle is
				// used directly, with Default becoming None, so an unstyled pager draws no outer
				// border by default.
				if ( null != uiRoleStyle && null != compRoleStyle )
				{
					UIElementBorderStyle uiRoleBorderStyle = uiRoleStyle.BorderStyle;
					resolvedBorderStyle = (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(
						compRoleStyle.ResolutionOrder,
						uiRoleBorderStyle, this.borderStyle, UIElementBorderStyle.Default, UIElementBorderStyle.None );
				}
				else
					resolvedBorderStyle = UIElementBorderStyle.Default == this.borderStyle ? UIElementBorderStyle.None : this.borderStyle;

				// The final value is adjusted for the active element by
				// DrawUtility.AdjustBorderStyle, as in ButtonStyleResolved.
				return DrawUtility.AdjustBorderStyle( resolvedBorderStyle, this.ActiveElement );
			}
		}

		#endregion // BorderStyle / BorderStyleResolved

		#region ContentAreaBorderStyle / ContentAreaBorderStyleResolved

		/// <summary>
		/// Determines how to draw the border around a <see cref="PagerInfo.Control"/>.
		/// </summary>
		[ LocalizedDescription("LD_PagerInfo_P_ContentAreaBorderStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		[ DefaultValue( UIElementBorderStyle.Default ) ]
		public UIElementBorderStyle ContentAreaBorderStyle
		{
			get
			{
				return this.contentAreaBorderStyle;
			}
			
			set
			{
				if ( value == this.contentAreaBorderStyle )
					return;

				PagerInfo.VerifyIsValidEnum( typeof( UIElementBorderStyle ), (int)value );

				this.contentAreaBorderStyle = value;
				this.NotifyPropChange( PagerInfoPropertyIds.ContentAreaBorderStyle );
			}
		}

		/// <summary>
		/// Border setting for the content area. IsScrollButtonVisible subtracts its resolved border
		/// widths from the available size before deciding whether a button is needed.
		/// </summary>
		private UIElementBorderStyle contentAreaBorderStyle = UIElementBorderStyle.Default;


		/// <summary>
		/// Returns the resolved <see cref="UIElementBorderStyle"/> for {this}. This member is not intended to be used in an applications code."/>
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UIElementBorderStyle ContentAreaBorderStyleResolved
		{
			get
			{
				UIRole uiRoleStyle = null;
				if ( null != this.ActiveElement )
					uiRoleStyle = this.UIRoleContentArea;

				// Depends on the content-area role cache that UIRoleContentArea fills. It falls
				// back to the local setting, with Default becoming None, exactly as
				// BorderStyleResolved does.
				ComponentRole compRoleStyle = this.roleCacheContentArea.Component;
				UIElementBorderStyle resolvedBorderStyle;
				if ( null != uiRoleStyle && null != compRoleStyle )
				{
					UIElementBorderStyle uiRoleBorderStyle = uiRoleStyle.BorderStyle;
					resolvedBorderStyle = (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(
						compRoleStyle.ResolutionOrder,
						uiRoleBorderStyle, this.contentAreaBorderStyle, UIElementBorderStyle.Default, UIElementBorderStyle.None );
				}
				else
					resolvedBorderStyle = UIElementBorderStyle.Default == this.contentAreaBorderStyle ? UIElementBorderStyle.None : this.contentAreaBorderStyle;

				return DrawUtility.AdjustBorderStyle( resolvedBorderStyle, this.ActiveElement );
			}
		}

		#endregion // ContentAreaBorderStyle / ContentAreaBorderStyleResolved

		#region ScrollIncrement
		/// <summary>
		/// -1 is a sentinel meaning "scroll by the button extent". ScrollIncrementResolved replaces
		/// it, and ShouldSerialize compares against it.
		/// </summary>
		private const int ScrollIncrementDefault = -1;
        private int scrollIncrement = -1;
		
		/// <summary>
		/// Returns or sets the amount of pixels to scroll by when scroll buttons are pressed
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property is -1, the value of <b>ButtonExtent</b> will be used.</p>
		/// <seealso cref="PagerInfo.ButtonExtent"/>
		/// </remarks>
		[ DefaultValue( ScrollIncrementDefault ) ]
        [ LocalizedDescription("LD_PagerInfo_P_ScrollIncrement") ]
        [ LocalizedCategory("LC_Behavior") ]
		public int ScrollIncrement
		{
			get{ return this.scrollIncrement; }
			set
			{
				if ( value == this.scrollIncrement )
					return;

                // Stored without range checks. Zero or negative values other than -1 are passed
                // through ScrollIncrementResolved unchanged, and ProcessScrollButtonClick adds or
                // subtracts whatever value results.
                this.scrollIncrement = value;
                this.NotifyPropChange( PagerInfoPropertyIds.ScrollIncrement );
			}
		}

        /// <summary>
        /// Returns the resolved value of ScrollIncrement
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public int ScrollIncrementResolved
        {
            get
            {
                // With the default -1 and ButtonExtent left at -1, one click scrolls 10 pixels.
                // With ScrollIncrement set to 40, it scrolls 40 regardless of the button extent.
                return ScrollIncrement == ScrollIncrementDefault		
                    ? ButtonExtentResolved : ScrollIncrement;
            }
        }

		#endregion

        #region Position
        /// <summary>
        /// Measured in pixels from the start of the scrolled control along the orientation axis.
        /// The field changes only through SetPosition, either directly or via the Position setter.
        /// </summary>
        private const int PositionDefault = 0;
		private int position = PositionDefault;

		/// <summary>
		/// Returns or sets the position (the top or left of the contained control depending on the orientation).
		/// </summary>
		/// <remarks>
		/// <p class="body">If the assigned value is greater than MaximumScrollPosition, then the Position is set to the MaximumScrollPosition. <see cref="PagerInfo.MaximumScrollPosition"/></p>
		/// </remarks>
		[ DefaultValue( PositionDefault ) ]
        [ LocalizedDescription("LD_PagerInfo_P_Position") ]
        [ LocalizedCategory("LC_Behavior") ]
		public int Position
		{
			get{ return this.position; }
			set
			{
				// The public setter always notifies. Layout code calls SetPosition with notify
				// false when it only needs to reset the offset silently.
				this.SetPosition( value, true );
			}
		}

		#endregion

        #region ContentControl
		/// <summary>
		/// When set, this control receives orientation and position, and its events drive Position
		/// and Control. When it is null, SetPosition does not clamp to a maximum and
		/// DrawContentArea raises PaintContentArea.
		/// </summary>
		private UltraPagerContentControl contentControl;

        /// <summary>
		/// Returns or sets a reference to the child contentControl of the pager
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ Browsable( false ) ]
        public UltraPagerContentControl ContentControl
		{
			get{ return this.contentControl; }
			set
            {
                // Handlers are removed from the old content control before the field is replaced,
                // so an outgoing control can no longer push positions into this object.
                this.UnhookContentControl();

                this.contentControl = value;

                this.HookContentControl();

                // Control is refreshed only when a non-null content control is assigned. Setting
                // null leaves the previous Control reference in place.
                if ( null != this.ContentControl )
                {
                    this.ContentControl.Orientation = this.Orientation;
                    this.ContentControl.Position = this.Position;

                    // Keep track of the control being scrolled so the scroll buttons keep
                    // working when the content control gets associated with a new control.
                    // 
                    this.control = this.ContentControl.ControlToScroll;
                }
            }
        }

        #endregion //ContentControl

        #region MaximumScrollPosition

        /// <summary>
        /// int.MaxValue without a content control means no upper limit. Otherwise the content
        /// control's cached MaxScrollPosition is returned.
        /// </summary>
        internal int MaximumScrollPosition
        {
            get
            {
                if ( null == this.ContentControl )
                    return int.MaxValue;
                
				return this.ContentControl.MaxScrollPosition;
            }
        }

        #endregion //MaximumScrollPosition

        #region ColorTable

        /// <summary>
        /// Picks the color table from displayStyle by checking the styles in a fixed order, with
        /// the first match winning. It returns null for any display style not listed, and the color
        /// properties below then fall back to system or XP item colors.
        /// </summary>
        private MicrosoftColorTable ColorTable
        {
            get 
            {
                if ( this.IsWindowsVista )
                    return WindowsVistaColorTable.Colors;
                else if ( this.IsOffice2007 )
                    return Office2007ColorTable.Colors;
                else if ( this.IsVisualStudio2005 )
                    return VisualStudio2005ColorTable.Colors;
                else if ( this.IsOffice2003 )
                    return Office2003ColorTable.Colors;
                else if ( this.IsScenicRibbon )
                    return ScenicRibbonColorTable.Colors;
				else if ( this.IsOffice2010 )
					return Office2010ColorTable.Colors;
				else if ( this.IsOffice2013 )
					return Office2013ColorTable.Colors;
                
                return null;
            }
        }

        private bool IsVisualStudio2005
        {
            get { return PagerDisplayStyle.VisualStudio2005 == this.displayStyle; }
        }

        private bool IsOffice2003
        {
            get { return PagerDisplayStyle.Office2003 == this.displayStyle; }
        }

        private bool IsOffice2007
        {
            get { return PagerDisplayStyle.Office2007 == this.displayStyle; }
        }

        private bool IsScenicRibbon
        {
            get { return PagerDisplayStyle.ScenicRibbon == this.displayStyle; }
        }

        private bool IsWindowsVista
        {
            get { return PagerDisplayStyle.WindowsVista == this.displayStyle; }
        }

        private bool IsOffice2010
        {
            get { return PagerDisplayStyle.Office2010 == this.displayStyle; }
        }

        private bool IsOffice2013
        {
            get { return PagerDisplayStyle.Office2013 == this.displayStyle; }
        }

        /// <summary>
        /// Without a color table the button background falls back to SystemColors.Control, and its
        /// border falls back to SystemColors.ControlDark in the next property.
        /// </summary>
        private Color TaskPaneScrollButtonColor
        {
            get
            {
                if ( null != this.ColorTable )
                    return this.ColorTable.TaskPaneScrollButton;

                return SystemColors.Control;
            }
        }

        private Color TaskPaneScrollButtonBorderColor
        {
            get
            {
                if ( null != this.ColorTable )
                    return this.ColorTable.TaskPaneScrollButtonBorder;
                
                return SystemColors.ControlDark;
            }
        }

        /// <summary>
        /// With no color table, the XP highlight colors are used, except when displayStyle equals
        /// DisplayStyleDefault, where the non-hot-tracked button color is reused.
        /// </summary>
        private Color HotTrackTaskPaneScrollButtonColor
        {
            get
            {
                if ( null != this.ColorTable )
                    return this.ColorTable.HighlightTaskPaneScrollButton;

                return PagerDisplayStyle.Office2003 == this.DisplayStyle
                    ? this.TaskPaneScrollButtonColor : XPItemColor.HighlightMouseOver;
            }
        }

        private Color HotTrackTaskPaneScrollButtonBorderColor
        {
            get
            {
                if ( null != this.ColorTable )
                    return this.ColorTable.HighlightTaskPaneScrollButtonBorder;

                return PagerDisplayStyle.Office2003 == this.DisplayStyle 
                    ? this.TaskPaneScrollButtonBorderColor : XPItemColor.HighlightBorder;
            }
        }

        #endregion // ColorTable

        #region DisplayStyle

        /// <summary>
        /// The default display style is also what ButtonStyleResolved checks to choose a
        /// three-dimensional default button style, and what ShouldSerialize compares against.
        /// </summary>
        private const PagerDisplayStyle DisplayStyleDefault = PagerDisplayStyle.Office2003;
        private PagerDisplayStyle displayStyle = DisplayStyleDefault;

        /// <summary>
        /// Determines the how the <see cref="PagerInfo"/> is when drawn.
        /// </summary>
        [ DefaultValue( PagerDisplayStyle.Office2003 ) ]
        [ LocalizedCategory( "LC_Appearance" ) ]
        [ LocalizedDescription("LD_PagerInfo_P_DisplayStyle") ]
        public PagerDisplayStyle DisplayStyle
        {
            get
            {
                return this.displayStyle;
            }

            set
            {
                if ( value == this.displayStyle )
                    return;
                
                // Validated like the other enum setters. OnObjectPropChanged then dirties the
                // active element and invalidates the content control so the new colors are drawn.
                PagerInfo.VerifyIsValidEnum( typeof(PagerDisplayStyle), (int)value );
                
                this.displayStyle = value;
				this.NotifyPropChange( PagerInfoPropertyIds.DisplayStyle );
            }
        }
        
        #endregion // DisplayStyle

        #region ActiveElement

        /// <summary>
        /// The pager UI element this object currently serves. It is needed to build any
        /// UIRoleCache, to dirty the element tree, and as the gate in BeforePositionPagerElements,
        /// which ignores other elements.
        /// </summary>
        private PagerUIElement activeElement;

        internal PagerUIElement ActiveElement
        {
            get
            {
                return this.activeElement;
            }
            set
            {
                this.activeElement = value;
            }
        }

        #endregion //ActiveElement

        #region ScrollButtonResolveCallback & HotTrackScrollButtonResolveCallback

        /// <summary>
        /// Optional hooks run during the control-info stage of ResolveScrollButtonAppearance,
        /// before the matching appearance holder is merged. Setting either one raises no
        /// notification and dirties nothing.
        /// </summary>
        private ResolveAppearanceCallback scrollButtonResolveCallback;
        private ResolveAppearanceCallback hotTrackScrollButtonResolveCallback;

		/// <summary>
		/// Delegate for resolving the appearance of the button based on its UIElementButtonState.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public ResolveAppearanceCallback ScrollButtonResolveCallback
		{
			get
			{
				return this.scrollButtonResolveCallback;
			}
			set
			{
				this.scrollButtonResolveCallback = value;
			}
		}

        /// <summary>
        /// Delegate for resolving the appearance of the button based on its UIElementButtonState.
        /// </summary>
        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public ResolveAppearanceCallback HotTrackScrollButtonResolveCallback
		{
			get
			{
				return this.hotTrackScrollButtonResolveCallback;
			}
			set
			{
				this.hotTrackScrollButtonResolveCallback = value;
			}
		}

		#endregion // ScrollButtonResolveCallback & HotTrackScrollButtonResolveCallback


        #region UIRole

        /// <summary>
        /// Each cache starts at its default value and is filled the first time its role or a
        /// resolved style is requested while activeElement is set. Once filled, this class does not
        /// rebuild it, even if ActiveElement later changes.
        /// </summary>
        private UIRoleCache roleCache;
        private UIRoleCache roleCacheContentArea;
        private UIRoleCache roleCacheScrollButtonBase;
        private UIRoleCache roleCacheScrollButtonUp;
        private UIRoleCache roleCacheScrollButtonDown;

        internal Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Builds the cache for the "Pager" role on first use with an element. The resolved
                // border style reads this cache's Component as well.
                if ( this.roleCache.IsEmpty && this.activeElement != null )
                    this.roleCache = new UIRoleCache( this.activeElement, "Pager" );
                
                return this.roleCache.Role;
            }
        }

        #endregion // UIRole

        #region UIRoleContentArea

        internal Infragistics.Win.AppStyling.UIRole UIRoleContentArea
        {
            get
            {
                if ( this.roleCacheContentArea.IsEmpty && this.activeElement != null )
                    this.roleCacheContentArea = new UIRoleCache( this.activeElement, "PagerContentArea" );
                
                return this.roleCacheContentArea.Role;
            }
        }

        #endregion // UIRoleContentArea

        #region UIRoleScrollButtonUp

        internal Infragistics.Win.AppStyling.UIRole UIRoleScrollButtonUp
        {
            get
            {
                if ( this.roleCacheScrollButtonUp.IsEmpty && this.activeElement != null )
                    this.roleCacheScrollButtonUp =
                        new UIRoleCache( this.activeElement, "PagerScrollButtonUp" );
                
                return this.roleCacheScrollButtonUp.Role;
            }
        }

        #endregion // UIRoleScrollButtonUp

        #region UIRoleScrollButtonDown

        internal Infragistics.Win.AppStyling.UIRole UIRoleScrollButtonDown
        {
            get
            {
                if ( this.roleCacheScrollButtonDown.IsEmpty && this.activeElement != null )
                    this.roleCacheScrollButtonDown = new UIRoleCache(
                        this.activeElement, "PagerScrollButtonDown" );
                
                return this.roleCacheScrollButtonDown.Role;
            }
        }

        #endregion // UIRoleScrollButtonDown

        #endregion
        #region Methods

        #region UnhookContentControl

        /// <summary>
        /// Safe to call when no content control is attached. It mirrors HookContentControl one
        /// handler at a time, so the two methods must change together.
        /// </summary>
        private void UnhookContentControl()
        {
            if ( null == this.contentControl )
                return;

            // Removing a newly created delegate works because delegates compare equal when they
            // wrap the same target and method.
            this.contentControl.PositionChanged -= new EventHandler( this.OnContentControlPositionChanged );

            this.contentControl.ControlToScrollChanged -= 
                new EventHandler( this.OnContentControlContainedControlChanged );

            this.contentControl.MaxScrollPositionChanged -= 
                new EventHandler( this.OnContentControlMaxScrollPositionChanged );
        }

        #endregion //UnhookContentControl

        #region HookContentControl

        /// <summary>
        /// Position changes feed OnContentControlPositionChanged, and a new ControlToScroll updates
        /// Control. Maximum-position changes only dirty elements and raise PositionInfoChanged.
        /// </summary>
        private void HookContentControl()
        {
            if ( null == this.contentControl )
                return;

            // Repaint the content area when the position changes on
            // the content control.
            // 
            this.contentControl.PositionChanged += new EventHandler( this.OnContentControlPositionChanged );

            this.contentControl.ControlToScrollChanged += 
                new EventHandler( this.OnContentControlContainedControlChanged );

            // Hook into the MaxScrollPositionChanged so we can dirty the elements
            // when the MaxScrollPosition changes.
            // 
            this.contentControl.MaxScrollPositionChanged += 
                new EventHandler( this.OnContentControlMaxScrollPositionChanged );
        }

        #endregion //HookContentControl

        #region GetRoleFromScrollButtonType
        
        /// <summary>
        /// Both role properties are evaluated, so both up and down caches are filled on this call.
        /// Up and Left map to the up role, and every other button type maps to the down role.
        /// </summary>
        internal UIRole GetRoleFromScrollButtonType( System.Windows.Forms.ScrollButton buttonType )
        {
            UIRole uiRole = this.UIRoleScrollButtonUp;
            UIRole uiRoleDown = this.UIRoleScrollButtonDown;

            return System.Windows.Forms.ScrollButton.Up == buttonType || System.Windows.Forms.ScrollButton.Left == buttonType
                ? uiRole : uiRoleDown;
        }

        #endregion // GetRoleFromScrollButtonType

        #region ResolveContentAreaAppearance

        /// <summary>
        /// Layers content-area appearance data into the ref arguments. Each step fills only
        /// properties still requested, so earlier layers take priority over later ones.
        /// </summary>
        internal void ResolveContentAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UIRole uiRole = this.UIRoleContentArea;
            // Without a role or component, the method returns before any layer runs, so the
            // centered text defaults below are not applied either.
            if ( null == uiRole || null == this.roleCacheContentArea.Component )
                return;

            ResolutionOrderInfo resolutionOrderInfo = this.roleCacheContentArea.Component.GetResolutionOrderInfo();

            // The component's resolution order decides whether the app-style role is applied
            // before the control's own ContentAreaAppearance, after it, or both.
            if ( resolutionOrderInfo.UseStyleBefore )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if ( resolutionOrderInfo.UseControlInfo && this.HasContentAreaAppearance)
                this.ContentAreaAppearance.MergeData( ref appearance, ref requestedProps );

            if ( resolutionOrderInfo.UseStyleAfter )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Center the text horizontally and vertically unless it has been set already.
            // 
            if ( ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.TextHAlign ) )
            {
                // Centering applies only when TextHAlign is still requested and not yet set. The
                // flag is then cleared so later resolvers treat it as settled, and TextVAlign gets
                // Middle the same way.
                appearance.TextHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ( ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.TextVAlign ) )
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
        }

        #endregion // ResolveContentAreaAppearance
        
        #region ResolveScrollButtonAppearance
        
        /// <summary>
        /// Resolves colors for one scroll button in a given state. When the mouse is over the
        /// button, hot-tracked values are layered first, and the normal-state layers then fill
        /// whatever is still requested.
        /// </summary>
        internal void ResolveScrollButtonAppearance( 
            System.Windows.Forms.ScrollButton buttonType, UIElementButtonState state,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            UIRole uiRole = this.GetRoleFromScrollButtonType( buttonType );
            // The resolution order is taken from the up-button cache's component for both button
            // types. Until that cache has a component, the method returns without applying any
            // layer or default color.
            if ( null == uiRole || null == this.roleCacheScrollButtonUp.Component )
                return;

            ResolutionOrderInfo resolutionOrderInfo = this.roleCacheScrollButtonUp.Component.GetResolutionOrderInfo();

            // MouseOver is tested as a bit within the state, so a state that combines MouseOver
            // with other flags still counts as hot-tracked.
            bool mouseOver = UIElementButtonState.MouseOver == ( state & UIElementButtonState.MouseOver );
            // Within the hot-tracked stage the order is style before, then the hot-track callback
            // and hot-track appearance, then style after. The hot-track fallback colors are
            // written at the end so the normal defaults cannot overwrite them.
            if ( mouseOver )
            {
                if ( resolutionOrderInfo.UseStyleBefore )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

                if ( resolutionOrderInfo.UseControlInfo )
                {
                    if ( null != this.hotTrackScrollButtonResolveCallback )
                        this.hotTrackScrollButtonResolveCallback.Invoke( ref appearance, ref requestedProps );

                    if ( true == this.HasHotTrackScrollButtonAppearance )
                        this.HotTrackScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );
                }

                if ( resolutionOrderInfo.UseStyleAfter )
                    uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );

                // Back and border colors get the hot-track color-table values only if no earlier
                // layer set them. Clearing the request flag keeps the normal-state default below
                // from replacing them.
                if ( PagerInfo.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
                {
                    appearance.BackColor = this.HotTrackTaskPaneScrollButtonColor;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ( PagerInfo.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor ) )
                {
                    appearance.BorderColor = this.HotTrackTaskPaneScrollButtonBorderColor;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
            }

            // The normal-state pass runs for every button state, including hot-tracked ones,
            // filling only properties that the hot-tracked pass left requested.
            if ( resolutionOrderInfo.UseStyleBefore )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if ( resolutionOrderInfo.UseControlInfo )
            {
                if ( null != this.scrollButtonResolveCallback )
                    this.scrollButtonResolveCallback.Invoke( ref appearance, ref requestedProps );

                if ( true == this.HasScrollButtonAppearance )
                    this.ScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );
            }

            if ( resolutionOrderInfo.UseStyleAfter )
                uiRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Use the pager scroll button colors for anything not resolved yet.
            // 
            if ( PagerInfo.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
            {
                // Remaining back and border colors come from the color table selected by
                // DisplayStyle, or from system colors when DisplayStyle selects none.
                appearance.BackColor = this.TaskPaneScrollButtonColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ( PagerInfo.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor ) )
            {
                appearance.BorderColor = this.TaskPaneScrollButtonBorderColor;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            // A ThemedElementAlpha not yet resolved is set to Transparent, so the themed button
            // part is not drawn over these colors.
            if ( PagerInfo.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ThemedElementAlpha ) )
            {
                appearance.ThemedElementAlpha = Alpha.Transparent;
                requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
            }
        }

        #endregion // ResolveScrollButtonAppearance

        #region OnDispose

        /// <summary>
        /// Called when the object is disposed.
        /// </summary>
        protected override void OnDispose( )
        {
            // Each holder is unsubscribed and reset before the references are cleared, then the
            // base class finishes disposal.
            this.DisposeAppearanceHolder( ref this.contentAreaAppearanceHolder );
            this.DisposeAppearanceHolder( ref this.hotTrackScrollButtonAppearanceHolder );
            this.DisposeAppearanceHolder( ref this.scrollButtonAppearanceHolder );

            // Clearing control and contentControl drops the references only. The event handlers
            // added by HookContentControl are not removed here.
            this.control = null;
            this.contentControl = null;
            // Null out the active element so we don't keep a reference to it.
            // 
            this.activeElement = null;

            base.OnDispose( );
        }

        #endregion //OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a sub object property has changed
        /// </summary>
        /// <param name="propChangeInfo">The PropChangeInfo associated with the notification</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // Maps a change raised inside an appearance to the property id of the holder whose
            // RootAppearance is the source, checking content area, then scroll button, then
            // hot-track. Holders without an appearance are skipped, and unmatched changes go to
            // the base class.
            if ( this.HasContentAreaAppearance && this.contentAreaAppearanceHolder.RootAppearance == propChangeInfo.Source )
                this.NotifyPropChange( PagerInfoPropertyIds.ContentAreaAppearance, propChangeInfo );
            else
            if ( this.HasScrollButtonAppearance && this.scrollButtonAppearanceHolder.RootAppearance == propChangeInfo.Source )
                this.NotifyPropChange( PagerInfoPropertyIds.ScrollButtonAppearance, propChangeInfo );
            else
            if ( this.HasHotTrackScrollButtonAppearance 
                && this.hotTrackScrollButtonAppearanceHolder.RootAppearance == propChangeInfo.Source )
                this.NotifyPropChange( PagerInfoPropertyIds.HotTrackScrollButtonAppearance, propChangeInfo );
            else
                base.OnSubObjectPropChanged (propChangeInfo);
        }

        #endregion //OnSubObjectPropChanged

        #region ShouldSerialize

        /// <summary>
        /// Used by the TypeDescriptor to determine whether to persist the Control Appearance object. 
        /// Returns true if any property has been set (i.e. is not default).
        /// </summary>
        /// <returns>True if any property has been set (i.e. is not default)</returns>
        public bool ShouldSerialize()
        {
            // True when any appearance or the tag needs persisting, or when any simple property
            // differs from its default. The display style is compared with the same value as
            // DisplayStyleDefault, and the orientation with Vertical.
            return this.ShouldSerializeContentAreaAppearance() ||
                   this.ShouldSerializeHotTrackScrollButtonAppearance() ||
                   this.ShouldSerializeScrollButtonAppearance() ||
                   this.ShouldSerializeTag() ||
                   !this.autoScroll ||
                   this.borderStyle != UIElementBorderStyle.Default ||
                   this.buttonExtent != ButtonExtentDefault ||
                   this.buttonStyle != UIElementButtonStyle.Default ||
                   this.contentAreaBorderStyle != UIElementBorderStyle.Default ||
                   this.displayStyle != PagerDisplayStyle.Office2003 ||
                   this.orientation != System.Windows.Forms.Orientation.Vertical ||
                   this.position != PositionDefault ||
                   this.scrollIncrement != ScrollIncrementDefault;
        }

        #endregion //ShouldSerialize

        #region Reset
        /// <summary>
        /// Resets all appearances and properties of pager to their default values
        /// </summary>
        public void Reset()
        {
            #region Reset All Appearances
            // Appearances and the tag are reset first. Each reset raises a notification only if
            // something was set.
            this.ResetContentAreaAppearance();
            this.ResetHotTrackScrollButtonAppearance();
            this.ResetScrollButtonAppearance();
            this.ResetTag();
            #endregion

            #region Reset All Properties
            // Going through the public setters means each property notifies only if it actually
            // changes. Position is routed through SetPosition with notification, and that call
            // also moves the content control.
            this.AutoScroll = AutoScrollDefault;
			this.BorderStyle = UIElementBorderStyle.Default;
            this.ButtonExtent = ButtonExtentDefault;
            this.ButtonStyle = UIElementButtonStyle.Default;
			this.ContentAreaBorderStyle = UIElementBorderStyle.Default;
            this.DisplayStyle = PagerDisplayStyle.Office2003;
            this.Orientation = OrientationDefault;
            this.Position	 = PositionDefault;
            this.ScrollIncrement = ScrollIncrementDefault;
            #endregion

        }
        #endregion //Reset

		/// <summary>
		/// Any integer that is not a declared member of enumType throws
		/// InvalidEnumArgumentException naming "value", before the caller changes any state.
		/// </summary>
		private static void VerifyIsValidEnum(System.Type enumType, int value)
		{
			if ( System.Enum.IsDefined( enumType, value ) == false )
				throw new System.ComponentModel.InvalidEnumArgumentException( "value", value, enumType );
		}

        #region SetPosition

        /// <summary>
        /// Central setter for position. It clamps the request to zero and the content control's
        /// maximum for the current Control, pushes the result into the content control, and
        /// optionally notifies.
        /// </summary>
        private void SetPosition( int newPosition, bool notify )
        {
            // The early exit compares the raw request. A request of 250 with the position already
            // clamped at 200 continues, clamps back to 200, and then raises no notification
            // because nothing changed.
            if ( this.position == newPosition )
                return;

            // Save a copy of the Position so we can compare the finally set Position with
            // it for notification purposes.
            // 
            int origPosition = this.position;

            // With no control to scroll, the value is stored unclamped, including negative values,
            // and no notification is raised even when notify is true.
            if ( null == this.Control )
            {
                this.position = newPosition;
                return;
            }

            // The maximum is asked of the content control for the current Control. For example,
            // with a maximum of 200, a request of 250 becomes 200.
            if ( null != this.ContentControl )
            {
                int maxScrollPosition = this.ContentControl.GetMaxScrollPosition( this.Control );
                newPosition = Math.Min( maxScrollPosition, newPosition );
            }

            // The lower bound applies after the upper one, so a request of -5 becomes 0 even when
            // the reported maximum is negative.
            newPosition = Math.Max( 0, newPosition );

            this.position = newPosition;

            if ( null != this.ContentControl )
            {
                // Setting the content control's Position may raise its PositionChanged event,
                // which routes back through OnContentControlPositionChanged before the value is
                // read back here.
                this.ContentControl.Position = newPosition;

                // Get the position back from the content control since it may adjust it.
                // 
                this.position = this.ContentControl.Position;
            }

            // Notify only if the new position is different from the old position.
            // 
            if ( notify && origPosition != this.Position )
                this.NotifyPropChange( PagerInfoPropertyIds.Position );
        }

        #endregion //SetPosition

        #region IsScrollButtonVisible

        /// <summary>
        /// Decides whether the start (leftTop) or end scroll button should show for a given
        /// available size. The start button depends only on Position. The end button compares the
        /// remaining length of the control with the space left inside the content-area border and
        /// the start button.
        /// </summary>
        internal bool IsScrollButtonVisible( bool leftTop, Size sizeAvailable, bool isFlatMode )
        {
            // If control is null, there is nothing to scroll.
            //
            if ( null == this.Control )
                return false;

            // The start button shows whenever the view has scrolled at all, regardless of the
            // available size.
            if ( true == leftTop )
                return this.Position > 0;
            
            // containedSize is the scrolled control's length along the orientation axis: height
            // when vertical, width when horizontal.
            int containedSize = this.Orientation == System.Windows.Forms.Orientation.Vertical ? 
                this.Control.Height : this.Control.Width;

            // Content-area border widths are subtracted from the passed-in Size copy, which is a
            // value type, so the caller's size is unchanged.
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(
                this.ContentAreaBorderStyleResolved, isFlatMode );

            sizeAvailable.Width -= borderWidths.Left + borderWidths.Right;
            sizeAvailable.Height -= borderWidths.Top + borderWidths.Bottom;

			// The recursive call with leftTop true returns on the Position check immediately, so
			// it cannot recurse further.
			bool leftTopButtonVisible = this.IsScrollButtonVisible( true, sizeAvailable, isFlatMode );

            // A visible start button takes ButtonExtentResolved pixels from the scrolled axis.
            // Example, vertical: control height 300, available height 100 and borders of 1 pixel
            // each leave 98. At Position 150 this becomes 88, and 88 < 300 - 150, so the end
            // button shows.
            if ( leftTopButtonVisible )
            {
                if ( this.Orientation == System.Windows.Forms.Orientation.Vertical )
                    sizeAvailable.Height -= this.ButtonExtentResolved;
                else
                    sizeAvailable.Width -= this.ButtonExtentResolved;
            }
            
            int availableSizeContent = this.Orientation == System.Windows.Forms.Orientation.Vertical ?
                sizeAvailable.Height : sizeAvailable.Width;

            // If the rest of the control being scrolled fits without the scroll
            // button, the button is not needed.
            //
            if ( availableSizeContent >= containedSize - this.Position )
                return false;

            // If the end of the control is within a button extent, then we don't need this button 
            // to point further to empty space.
            // 
            if ( this.Position > 0 && ( containedSize - ( availableSizeContent + this.Position ) ) <= this.ButtonExtentResolved )
                return false;

            // Continuing the example at Position 205: 88 < 95 passes the first test, but 300 - (88
            // + 205) = 7 is within the 10-pixel extent, so the method returns false before
            // reaching this line.
            return true;
        }

        #endregion // IsScrollButtonVisible
        
        #region OnContentControlPositionChanged

        /// <summary>
        /// Mirrors the content control's position back into Position, which clamps and notifies
        /// through SetPosition.
        /// </summary>
        private void OnContentControlPositionChanged( object sender, EventArgs e )
        {
            int position = this.ContentControl.Position;
            // A move back toward the start that lands within one button extent snaps to 0. For
            // example, with Position 30, a reported 8 and an extent of 10, the position becomes 0.
            if ( position < this.Position && position <= this.ButtonExtentResolved )
                position = 0;
            this.Position = position;
        }

        #endregion //OnContentControlPositionChanged

        #region OnContentControlContainedControlChanged

        /// <summary>
        /// Keeps Control in step with the content control's new ControlToScroll.
        /// </summary>
        private void OnContentControlContainedControlChanged( object sender, EventArgs e )
        {
            this.control = this.ContentControl.ControlToScroll;
            // With no control, SetPosition stores 0 through its no-control branch and therefore
            // raises no Position notification, even though notify is true.
            if ( null == this.control )
                this.SetPosition( 0, true );

            this.OnPositionInfoChanged( EventArgs.Empty );
        }

        #region OnContentControlMaxScrollPositionChanged

        /// <summary>
        /// A new maximum does not clamp Position here. It only dirties the parent elements and
        /// raises PositionInfoChanged so listeners can re-lay-out.
        /// </summary>
        private void OnContentControlMaxScrollPositionChanged( object sender, EventArgs e )
        {
            this.OnPositionInfoChanged( EventArgs.Empty );
        }

        #endregion // OnContentControlMaxScrollPositionChanged

        #endregion //OnContentControlContainedControlChanged

		#region ProcessScrollButtonClick

        /// <summary>
        /// Turns a scroll button click into a new Position and raises Scrolling before the change
        /// and Scrolled after it.
        /// </summary>
        internal void ProcessScrollButtonClick( PagerScrollButtonUIElement scrollButton )
        {
            if ( null == scrollButton )
                return;

            int newPosition = this.Position;
            bool isEnd = false;

            // The start buttons move back by ScrollIncrementResolved. The end buttons move forward
            // by it, and button types not listed leave newPosition unchanged.
            switch ( scrollButton.ScrollButtonType )
            {
                case System.Windows.Forms.ScrollButton.Up:
                case System.Windows.Forms.ScrollButton.Left:
                    newPosition -= this.ScrollIncrementResolved;
                    break;
				case System.Windows.Forms.ScrollButton.Down:
				case System.Windows.Forms.ScrollButton.Right:
                    isEnd = true;
                    
                    // From inside the first button extent, the first forward step jumps past that
                    // extent. Example: Position 5, extent 10 and increment 10 give 20, while
                    // Position 25 gives 35.
                    if ( this.Position < this.ButtonExtentResolved )
                        newPosition = this.ButtonExtentResolved + this.ScrollIncrementResolved;
                    else
						newPosition += this.ScrollIncrementResolved;
					break;
			}
				
			// When scrolling towards the start, go to the first position once
			// within a button extent of it.
			// 
			int startScrollButtonExtent = ButtonExtentResolved;
			// Backward steps that end within one button extent of the start snap to 0. For
			// example, 18 - 10 = 8 becomes 0, while 25 - 10 = 15 stays 15.
			if ( ! isEnd && newPosition <= startScrollButtonExtent )
				newPosition = 0;

            // Only raise the Scrolled event if the scrolling actually takes place.
            // 
            if ( newPosition != this.Position )
            {
                // Scrolling handlers can set Cancel to stop the move, in which case Position is
                // unchanged and Scrolled is not raised.
                CancelEventArgs boCancel = new CancelEventArgs( );
                
                this.OnScrolling( boCancel );
                if ( boCancel.Cancel )
                    return;

                // The setter may clamp newPosition to the content control's maximum. Scrolled is
                // still raised afterwards, even if clamping left Position unchanged.
                this.Position = newPosition;

                this.OnScrolled( EventArgs.Empty );
            }
		}
        
		#endregion //ProcessScrollButtonClick

        #region ShouldSetAppearanceProperty

        /// <summary>
        /// True only when the property has not been set in appearance and every bit of
        /// appearanceProperty is present in requestedProps. The resolve methods use this before
        /// writing a default value.
        /// </summary>
        internal static bool ShouldSetAppearanceProperty( 
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            AppearancePropFlags appearanceProperty )
        {
            if ( true == appearance.HasPropertyBeenSet( appearanceProperty ) )
                return false;
            else
                return appearanceProperty == ( requestedProps & appearanceProperty );
        }

        #endregion // ShouldSetAppearanceProperty

        #region OnPositionInfoChanged

        /// <summary>
        /// Called when position-related layout data changes. It dirties and re-verifies the pager
        /// element's parent, then raises PositionInfoChanged.
        /// </summary>
        internal void OnPositionInfoChanged( EventArgs e )
        {
            // The parent check skips dirtying for an element not yet placed in a tree. The event
            // is raised either way.
            if ( null != this.activeElement && null != this.activeElement.Parent )
                this.DirtyElements( true, true, true );

            if ( null != this.PositionInfoChanged )
                this.PositionInfoChanged( this, e );
        }
        
        #endregion // OnPositionInfoChanged

        #region DirtyElements

        /// <summary>
        /// parent selects whether the active element or its parent is dirtied. invalidate is passed
        /// to DirtyChildElements, and verify additionally rebuilds the children immediately.
        /// </summary>
        private void DirtyElements( bool parent, bool invalidate, bool verify )
        {
            if ( null == this.activeElement )
                return;
            
            // When the parent is requested but missing, nothing is dirtied.
            UIElement uiElement = parent ? this.activeElement.Parent : this.activeElement;
            if ( null != uiElement )
            {
                uiElement.DirtyChildElements( invalidate );
                if ( verify )
                    uiElement.VerifyChildElements( );
            }
        }

        #endregion // DirtyElements
        
		#region OnObjectPropChanged
		/// <summary>
		/// Called when a property of the object has changed.
		/// </summary>
		/// <param name="propChangeInfo">Property Change Notification Information.</param>		
		protected override void OnObjectPropChanged(PropChangeInfo propChangeInfo)
		{
            // Only notifications carrying a PagerInfoPropertyIds value are handled here. Every
            // notification, handled or not, still reaches the base class at the end.
            if ( propChangeInfo.PropId is PagerInfoPropertyIds )
            {
                PagerInfoPropertyIds id = (PagerInfoPropertyIds)propChangeInfo.PropId;

                switch ( id )
                {
                    case PagerInfoPropertyIds.ScrollButtonAppearance:
                    case PagerInfoPropertyIds.HotTrackScrollButtonAppearance:
                    case PagerInfoPropertyIds.ContentAreaAppearance:
                    case PagerInfoPropertyIds.ButtonExtent:
                    case PagerInfoPropertyIds.BorderStyle: 
					case PagerInfoPropertyIds.ContentAreaBorderStyle:
					case PagerInfoPropertyIds.ButtonStyle:
                    case PagerInfoPropertyIds.DisplayStyle:
						// Visual properties dirty and invalidate the active element's children
						// without re-verifying them. An existing content control with a created
						// handle is also invalidated so it repaints.
						this.DirtyElements( false, true, false );
                        
                        if ( null != this.ContentControl && this.ContentControl.IsHandleCreated )
                            this.ContentControl.Invalidate( );
                        break;
                    // An orientation change resizes the content control to the active element's
                    // inside-border rectangle. This needs both the content control and the active
                    // element, and otherwise does nothing.
                    case PagerInfoPropertyIds.Orientation:
                        if ( null != this.ContentControl && null != this.ActiveElement )
                        {
                            this.ContentControl.Bounds = this.ActiveElement.RectInsideBorders;
							this.DirtyElements( false, true, false );
                        }
                        break;
                    // Position changes dirty the child elements without invalidating, because the
                    // content control moves its own content.
                    case PagerInfoPropertyIds.Position:
						this.DirtyElements( false, false, false );
                        break;
                    // These ids require no element update here.
                    case PagerInfoPropertyIds.AutoScroll:
                    case PagerInfoPropertyIds.ScrollIncrement:
                    case PagerInfoPropertyIds.PagerInfo:
                        break;
                }
            }
			
			base.OnObjectPropChanged( propChangeInfo );
		}
		#endregion // OnObjectPropChanged
		
		#endregion
		
        #region Events

        #region PositionInfoChanged
        
        /// <summary>
        /// Raised by OnPositionInfoChanged after a new control to scroll or a new maximum scroll
        /// position.
        /// </summary>
        internal event EventHandler PositionInfoChanged;

        #endregion // PositionInfoChanged
        
        #region Scrolling

        /// <summary>
        /// Cancelable, raised by ProcessScrollButtonClick before Position changes.
        /// </summary>
        internal event CancelEventHandler Scrolling;

        #region OnScrolling

        internal void OnScrolling( CancelEventArgs e )
        {
            if ( null != this.Scrolling )
                this.Scrolling( this, e );
        }

        #endregion // OnScrolling

        #endregion // Scrolling

        #region Scrolled

        /// <summary>
        /// Raised after a scroll button click has assigned Position. It is not raised when
        /// Scrolling is canceled or when the computed position equals the current one.
        /// </summary>
        internal event EventHandler Scrolled;

        #region OnScrolled

        internal void OnScrolled( EventArgs e )
        {
            if ( null != this.Scrolled )
                this.Scrolled( this, e );
        }

        #endregion // OnScrolled

        #endregion // Scrolled

        #region PagerControlResize
        
        /// <summary>
        /// Raised from BeforePositionPagerElements so handlers can change NewControlSize before it
        /// is applied to Control.
        /// </summary>
        internal event PagerControlResizeEventHandler PagerControlResize;

        #region OnPagerControlResize

        private void OnPagerControlResize( PagerControlResizeEventArgs e )
        {
            if ( null != this.PagerControlResize )
                this.PagerControlResize( this, e );
        }

        #endregion // OnPagerControlResize

        #region BeforePositionPagerElements

        /// <summary>
        /// Inputs of the last resize pass: the control's hash code, the element's available size
        /// and the proposed control size. BeforePositionPagerElements compares against them to skip
        /// repeated passes.
        /// </summary>
        private int lastResizeHashCode;
        private Size lastResizeAvailableSize;
        private Size lastResizeCalculatedSize;
        /// <summary>
        /// Sizes the scrolled control during layout of the active pager element. The cross axis is
        /// stretched to the available size, handlers may adjust the result, and Position is reset
        /// to 0 when the control fits along the scrolled axis.
        /// </summary>
        internal void BeforePositionPagerElements( PagerUIElement pagerElement )
        {
            // Only the element stored in ActiveElement triggers resizing, so another pager element
            // laid out with this object is ignored.
            if ( pagerElement != this.activeElement )
                return;

            // Only resize the Control if it is not null
			if ( this.Control == null )
				return;

            Rectangle rect = pagerElement.Rect;
            Size sizeAvailable = rect.Size;
            Size sizeOfControl = this.Control.Size;

            // Only the cross axis is forced: width when vertical, height when horizontal. The
            // scrolled axis keeps the control's current length.
            if (this.Orientation == System.Windows.Forms.Orientation.Vertical)
                sizeOfControl.Width = sizeAvailable.Width;
            else
                sizeOfControl.Height = sizeAvailable.Height;

            // Only the cross-axis dimension is compared with the previous proposal, because the
            // scrolled-axis dimension is not set by this method.
            bool isNewCalculatedSize = Orientation == System.Windows.Forms.Orientation.Vertical
                ? sizeOfControl.Width != this.lastResizeCalculatedSize.Width
                : sizeOfControl.Height != this.lastResizeCalculatedSize.Height;

            // Check if the size has already been calculated based on the size, layout settings
            // of the control and the available size. If so then no need to raise the pager control resize 
            // etc... events.
            // 
            if ( this.lastResizeAvailableSize == sizeAvailable && false == isNewCalculatedSize
                && this.lastResizeHashCode == this.Control.GetHashCode( ) )
                return;

            // The pass is skipped only when the available size, the cross-axis proposal and the
            // control's GetHashCode result all match the stored values. Otherwise the stored
            // values are updated here, before the event is raised.
            this.lastResizeAvailableSize = sizeAvailable;
            this.lastResizeCalculatedSize = sizeOfControl;
            this.lastResizeHashCode = this.Control.GetHashCode( );

            // Let the user tweak the new size of the control via an event.
            // 
            PagerControlResizeEventArgs evArgs = new PagerControlResizeEventArgs( this.Orientation, sizeAvailable, sizeOfControl, this.Control );
            this.OnPagerControlResize( evArgs );

            // The size comes back from the event arguments, so a handler's change to
            // NewControlSize is what gets applied.
            this.Control.Size = evArgs.NewControlSize;

            // When the resized control fits along the scrolled axis, the position is reset to 0
            // without notification, since no scrolling is possible. For example, a horizontal
            // control 80 wide in 100 available pixels resets to 0.
            if ( ( this.Orientation == System.Windows.Forms.Orientation.Horizontal ) 
                && ( this.Control.Width <= sizeAvailable.Width ) )
            {
                this.SetPosition( 0, false );
            }
            else if ( this.Orientation == System.Windows.Forms.Orientation.Vertical && this.Control.Height <= sizeAvailable.Height )
            {
                this.SetPosition( 0, false );
            }
        }
        
        #endregion // BeforePositionPagerElements

        #endregion // PagerControlResize

        #region PaintContentArea

        /// <summary>
        /// Raised only when no content control is attached. It lets the owner paint the content
        /// area itself.
        /// </summary>
        internal event System.Windows.Forms.PaintEventHandler PaintContentArea;

        #region OnPaintContentArea

        private void OnPaintContentArea( System.Windows.Forms.PaintEventArgs e )
        {
            if ( null != this.PaintContentArea )
                this.PaintContentArea( this, e );
        }

        #endregion // OnPaintContentArea

        #region DrawContentArea

        /// <summary>
        /// Converts the element's draw parameters into a PaintEventArgs carrying the graphics and
        /// the invalid rectangle, then raises PaintContentArea.
        /// </summary>
        internal void DrawContentArea( ref UIElementDrawParams drawParams )
        {
            // If there is a content control then the control itself will be
            // painting the content area.
            // 
            if ( null != this.ContentControl )
                return;

            this.OnPaintContentArea( new System.Windows.Forms.PaintEventArgs( drawParams.Graphics, drawParams.InvalidRect ) );
        }

        #endregion // DrawContentArea

        #endregion // PaintContentArea

        #endregion // Events
    }

    #endregion
}
