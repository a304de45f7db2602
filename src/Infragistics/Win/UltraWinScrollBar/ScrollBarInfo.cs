using System;
using Infragistics.Shared;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Infragistics.Win.Layout;
using System.Reflection;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using System.Security;
using System.Security.Cryptography;
using System.Globalization;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Class that encapsulates ScrollBar state.
	/// </summary>
    [Serializable]
    public class ScrollBarInfo : SubObjectBase
	{
		#region Constructor

        /// <summary>
        /// Initializes a new <see cref="ScrollBarInfo"/>
        /// </summary>        
        /// <param name="owningControl">Owning control</param>
        /// <param name="orientation">Orientation</param>
        /// <param name="appearances">Appearances collection</param>
        public ScrollBarInfo(Control owningControl, Orientation orientation, AppearancesCollection appearances)
        {
            // Activate must run first, because the default sizes below are scaled for the owning
            // control.
            this.Activate(owningControl);            

            // set the appearances if they are passed in
            this.appearances = appearances;

            // Subscribing to system events can throw under restricted permissions. The scroll bar
            // then works without reacting to system setting changes.
            try
            {
                this.InitUserPreferenceChanged();
            }
            catch
            {
                // don't throw because it may be in an intranet zone
            }

            this.orientation = orientation;

            this.scrollButtonSize = new Size(this.GetDefaultVerticalScrollBarWidth(), this.GetDefaultHorizontalScrollBarHeight());

        }

        /// <summary>
        /// Gets the owning control.
        /// </summary>
        public Control OwningControl
        {
            get { return this.owningControl; }
        }

		#endregion // Constructor

		#region Private Vars

		private EventHandler enableChangedHandler;
		private SubObjectDisposedEventHandler subObjectDisposedHandler;
		private EventHandler rightToLeftChangedHandler;

		internal const Orientation orientationDefault = Orientation.Horizontal;
		private Orientation orientation;

		private const int minimumDefault = 0;
		private int minimum;
		private const int maximumDefault = 100;
		private int maximum = 100;
		private const int scrollValueDefault = 0;
		private int scrollValue;
		private int thumbDragScrollValue;
		private const int smallChangeDefault = 1;
		private int smallChange = 1;
		private const int largeChangeDefault = 10;
		private int largeChange = 10;

		/// <summary>
		/// The minimum size of the scroll thumb.
		/// </summary>
		public const int MinimumThumbSize = 8;

		private UserPreferenceChangedEventHandler userPreferenceChangedHandler;
		private UserPrefChangedEventSink userPreferenceEventSink;
		private int valueAtStartDrag;
		private int offsetAtStartDrag;
		private ScrollBarLook scrollBarLook;

		private const RightToLeft rightToLeftDefault = RightToLeft.No;
		private RightToLeft rightToLeft;
		private UIElementButtonStyle buttonStyle;
		private Control owningControl;
		private bool draggingThumb;

		private const bool showFocusDefault = false;
		private bool showsFocus;
		private AppearancesCollection appearances;
		private Size scrollButtonSize;
		private bool visible;

		private const bool autoDisableDefault = false;
		private bool autoDisable;
		private bool scrollCancelled;
		private bool preventScrollNotifications;
		private bool scrollInProgress;

		private const int AutoRepeatDelayDefault = 50;
		private int autoRepeatDelay = AutoRepeatDelayDefault;
		private const bool PriorityScrollingDefault = false;
		private bool priorityScrolling;
		private bool forceMouseOverBorders;

		private WeakReference scrollBarElement;
		private Rectangle lastThumbRect;
		private string accessibleDescription;
		private string accessibleName;
		private ScrollBarViewStyle viewStyle;

		/// <summary>
		/// A placeholder until the first thumb calculation. ThumbDragMove reads this size, so a
		/// drag should only begin after the thumb has been laid out at least once.
		/// </summary>
		private Size scrollThumbSize = new Size( -1, -1 );
		/// <summary>
		/// Starts one above lastScrollThumbSizeVersion so that the two differ. The first
		/// GetScrollThumbRect call therefore always computes the thumb size instead of using the -1
		/// by -1 placeholder.
		/// </summary>
		private int scrollThumbSizeVersion = int.MinValue + 1;
		private int lastScrollThumbSizeVersion = int.MinValue;
		private bool enabled = true;
		private bool autoFocus = true;
		
        private bool scrollTipsEnabled = false;
        private ToolTip toolTipTool = null;

		// Thumb images used by the Office2007 and scenic ribbon scrollbars.
		//
		private Bitmap office2007HorizontalScrollThumbImage;
		private Bitmap office2007VerticalScrollThumbImage;
        private Bitmap scenicRibbonHorizontalScrollThumbImage;
		private Bitmap scenicRibbonVerticalScrollThumbImage;

		// Office2010 scrollbars.
		// 
		private Bitmap office2010HorizontalScrollThumbImage;
		private Bitmap office2010VerticalScrollThumbImage;

		// Office2013 scrollbars.
		private Bitmap office2013HorizontalScrollThumbImage;
		private Bitmap office2013VerticalScrollThumbImage;

		// Windows Vista thumb images for the normal, hot tracked and pressed states.
		private Bitmap windowsVistaHorizontalScrollThumbNormalImage;
		private Bitmap windowsVistaHorizontalScrollThumbHotTrackedImage;
		private Bitmap windowsVistaHorizontalScrollThumbPressedImage;
		private Bitmap windowsVistaVerticalScrollThumbNormalImage;
		private Bitmap windowsVistaVerticalScrollThumbHotTrackedImage;
		private Bitmap windowsVistaVerticalScrollThumbPressedImage;
        
        #endregion //Private Vars                                

        #region IUltraAutomationProvider Members

        /// <summary>
        /// Creates the automation stub object
        /// </summary>
        /// <param name="parent">Automation parent stub object</param>
        /// <returns><see cref="FragmentUIAProviderStub"/></returns>
        public FragmentUIAProviderStub CreateAutomationProvider(FragmentUIAProviderStub parent)
        {
            // The fragment root is taken from the parent's root stub, so children created later
            // share one root.
            return new ScrollBarInfoUIAutomationProvider(this, this.ScrollBarElement, parent, Infragistics.Win.UIAutomation.Utilities.GetStub(parent.GetFragmentRoot()) as FragmentRootUIAProviderStub);
        }

        #endregion //IUltraAutomationProvider Members

		#region Orientation

		/// <summary>
		/// Gets or sets the orientation of the scrollbar.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_Orientation") ]
		[ Shared.LocalizedCategory("LC_Appearance") ]
		public Orientation Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				if ( value == this.orientation )
					return;

				if ( !Enum.IsDefined( typeof( Orientation ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(Orientation));

				this.orientation = value;

				this.ScrollThumbVersionChanged( );
				this.NotifyPropChange( ScrollBarPropertyIds.Orientation );
			}
		}

		/// <summary>
		/// Determines if the Orientation needs to be serialized
		/// </summary>
		/// <returns>True if the Orientation differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeOrientation( )
		{
			return this.orientation != orientationDefault;
		}

		/// <summary>
		/// Resets the Orientation to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetOrientation( )
		{
			this.Orientation = orientationDefault;
		}

		#endregion // Orientation

		#region Minimum

		/// <summary>
		/// Gets or sets the minimum value of the scrollbar.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_Minimum") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ RefreshProperties( RefreshProperties.All ) ]
		public int Minimum
		{
			get
			{
				return this.minimum;
			}
			set
			{
				if ( this.minimum == value )
					return;

				// Raising Minimum above Maximum first pushes Maximum up, so the invariant Minimum
				// <= Maximum always holds. Value is then pulled into range.
				if ( value > this.maximum )
					this.Maximum = value;

				// The field is assigned before Value is checked, because the Value setter
				// validates against the new bounds.
				this.minimum = value;

				if ( this.Value < this.minimum )
					this.Value = this.minimum;

				this.ScrollThumbVersionChanged( );
				this.NotifyPropChange( ScrollBarPropertyIds.Minimum );
			}
		}

		/// <summary>
		/// Determines if the Minimum needs to be serialized
		/// </summary>
		/// <returns>True if the Minimum differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeMinimum( )
		{
			return this.Minimum != minimumDefault;
		}

		/// <summary>
		/// Resets the Minimum to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMinimum( )
		{
			// The minimum is capped at Maximum, so resetting cannot push Maximum up as a side
			// effect.
			this.Minimum = Math.Min( minimumDefault, this.Maximum );
		}

		#endregion // Minimum

		#region Maximum

		/// <summary>
		/// Gets or sets the maximum value of the scrollbar.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_Maximum") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ RefreshProperties( RefreshProperties.All ) ]
		public int Maximum
		{
			get
			{
				return this.maximum;
			}
			set
			{
				if ( this.maximum == value )
					return;

				// This mirrors the Minimum setter. A Maximum below Minimum drags Minimum down
				// before Value is clamped.
				if ( value < this.minimum )
					this.Minimum = value;

				this.maximum = value;

				if ( this.Value > this.maximum )
					this.Value = this.maximum;

				this.ScrollThumbVersionChanged( );
				this.NotifyPropChange( ScrollBarPropertyIds.Maximum );
			}
		}

		/// <summary>
		/// Determines if the Maximum needs to be serialized
		/// </summary>
		/// <returns>True if the Maximum differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeMaximum( )
		{
			return this.Maximum != maximumDefault;
		}

		/// <summary>
		/// Resets the Maximum to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaximum( )
		{
			this.Maximum = maximumDefault;
		}

		#endregion // Maximum

		#region Value

		/// <summary>
		/// Gets or sets the current position of the scrollbar.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_Value") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ Bindable( true ) ]
		public int Value
		{
			get
			{
				return this.scrollValue;
			}
			set
			{
				if ( this.scrollValue == value )
					return;

				// Out-of-range values throw instead of being clamped. Callers that compute
				// positions must clamp first, as the increment methods do.
				if ( value > this.Maximum || value < this.Minimum )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_106"), SR.GetString("LE_ArgumentOutOfRangeException_107") );

				int oldValue = this.scrollValue;
				this.scrollValue = value;

				// UI Automation clients are told about the value change only after the control's
				// handle exists; earlier there is nobody to notify.
				UltraControlBase ultraControlBase = this.owningControl as UltraControlBase;
				if ( null != ultraControlBase && ultraControlBase.IsHandleCreated )
					ultraControlBase.RaiseUIAutomationPropertyChangedEvent( AutomationPropertyIds.RangeValuePatternValuePropertyId, (double)oldValue, (double)this.scrollValue, null );

				this.NotifyPropChange( ScrollBarPropertyIds.Value );
				this.OnValueChanged( EventArgs.Empty );
			}
		}

		/// <summary>
		/// Determines if the Value needs to be serialized
		/// </summary>
		/// <returns>True if the Value differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeValue( )
		{
			return this.scrollValue != scrollValueDefault;
		}

		/// <summary>
		/// Resets the Value to the Minimum.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValue( )
		{
			this.Value = this.Minimum;
		}

		#endregion // Value

		#region SmallChange

		/// <summary>
		/// Gets or sets the amount the value changes by when a scroll arrow is clicked.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_SmallChange") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		public int SmallChange
		{
			get
			{
				// The step for the arrows is never larger than a page. For example, with
				// smallChange 20 and LargeChange 10, arrows move by 10.
				return Math.Min( this.smallChange, this.LargeChange );
			}
			set
			{
				if ( this.smallChange == value )
					return;

				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_110"), SR.GetString("LE_ArgumentOutOfRangeException_111") );

				this.smallChange = value;
				this.NotifyPropChange( ScrollBarPropertyIds.SmallChange );
			}
		}

		/// <summary>
		/// Determines if the SmallChange needs to be serialized
		/// </summary>
		/// <returns>True if the SmallChange differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeSmallChange( )
		{
			return this.SmallChange != smallChangeDefault;
		}

		/// <summary>
		/// Resets the SmallChange to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSmallChange( )
		{
			this.SmallChange = smallChangeDefault;
		}

		#endregion // SmallChange

		#region LargeChange

		/// <summary>
		/// Gets or sets the amount the value changes by when the scroll track is clicked.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_LargeChange") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ RefreshProperties( RefreshProperties.All ) ]
		public int LargeChange
		{
			get
			{
				// A page can never exceed the number of values in the range. For example, Minimum
				// 0 and Maximum 4 cap LargeChange at 5.
				return Math.Min( this.largeChange, this.Maximum - this.Minimum + 1 );
			}
			set
			{
				if ( this.largeChange == value )
					return;

				if ( value < 0 )
					throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112"), SR.GetString("LE_ArgumentOutOfRangeException_111") );

				this.largeChange = value;

				this.ScrollThumbVersionChanged( );
				this.NotifyPropChange( ScrollBarPropertyIds.LargeChange );
			}
		}

		/// <summary>
		/// Determines if the LargeChange needs to be serialized
		/// </summary>
		/// <returns>True if the LargeChange differs from its default value</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeLargeChange( )
		{
			return this.LargeChange != largeChangeDefault;
		}

		/// <summary>
		/// Resets the LargeChange to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLargeChange( )
		{
			this.LargeChange = largeChangeDefault;
		}

		#endregion // LargeChange

		#region ShowsFocus

		/// <summary>
		/// Gets or sets whether the scrollbar shows focus.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool ShowsFocus
		{
			get
			{
				return this.showsFocus;
			}
			set
			{
				if ( this.showsFocus == value )
					return;

				this.showsFocus = value;
				this.NotifyPropChange( ScrollBarPropertyIds.ShowsFocus );
			}
		}

		#endregion // ShowsFocus

		#region Visible

		/// <summary>
		/// Gets or sets whether the scrollbar is visible.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if ( this.visible == value )
					return;

				this.visible = value;
				this.NotifyPropChange( ScrollBarPropertyIds.Visible );
			}
		}

		#endregion // Visible

		#region MaximumDragValue

		/// <summary>
		/// Returns the largest value that can be reached by dragging the thumb.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public int MaximumDragValue
		{
			get
			{
				// For example, Maximum 100 and LargeChange 10 give 91. The result is kept within
				// Minimum through Maximum, so an empty or tiny range still returns a valid value.
				int maxDragValue = this.Maximum - this.LargeChange + 1;
				return Math.Max( this.Minimum, Math.Min( maxDragValue, this.Maximum ) );
			}
		}

		#endregion // MaximumDragValue

		#region Enabled

		/// <summary>
		/// Gets or sets whether the scrollbar is enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if ( this.enabled == value )
					return;

				this.enabled = value;

				UltraControlBase ultraControlBase = this.owningControl as UltraControlBase;
				if ( null != ultraControlBase && ultraControlBase.IsHandleCreated )
					ultraControlBase.RaiseUIAutomationPropertyChangedEvent( AutomationPropertyIds.IsEnabledPropertyId, !this.enabled, this.enabled, null );

				this.NotifyPropChange( ScrollBarPropertyIds.Enabled );
			}
		}

		/// <summary>
		/// Returns whether the scrollbar is enabled, taking the AutoDisable setting into account.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool EnabledResolved
		{
			get
			{
				if ( !this.enabled )
					return false;

				if ( !this.autoDisable )
					return true;

				// When AutoDisable is on, the bar is enabled only if the range holds more values
				// than a page. For example, 0..9 with a page of 10 has 10 values and is disabled.
				return this.Maximum - this.Minimum + 1 > this.LargeChange;
			}
		}

		#endregion // Enabled

        #region Internal AutomationProvider Class
        /// <summary>
        /// ScrollBarInfo automation provider class
        /// </summary>
        protected internal class ScrollBarInfoUIAutomationProvider : FragmentUIAProviderStubWithParent
            , System.Windows.Automation.Provider.IRangeValueProvider
            , IAutomationProviderFromPoint
        {
            #region Private Members

            //Private member array
            private Dictionary<ItemType, FragmentUIAProviderStub> childItems;
            
            private FragmentRootUIAProviderStub fragmentRoot;

            private const int MAX_CHILD_ITEMS = 11; //Total number of possible child items

            #endregion //Private Members

            #region Constructor

            /// <summary>
            /// Initializes a new <see cref="ScrollBarInfoUIAutomationProvider"/>
            /// </summary>
            /// <param name="scrollBarInfo"><see cref="ScrollBarInfo"/></param>
            /// <param name="scrollBarElement"><see cref="UIElement"/></param>
            /// <param name="parent"><see cref="FragmentUIAProviderStub"/></param>
            /// <param name="fragmentRoot"><see cref="FragmentRootUIAProviderStub"/></param>
            internal ScrollBarInfoUIAutomationProvider(ScrollBarInfo scrollBarInfo, UIElement scrollBarElement, FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot)
                : base(new ScrollBarInfoUIAutomationProvider.ScrollBarContext(scrollBarInfo, scrollBarElement), parent)
            {
                this.fragmentRoot = fragmentRoot;
            }


            #endregion //Constructor

            #region Private\Internal Properties

            private ScrollBarContext ScrollBarContextInst
            {
                get { return (ScrollBarContext)this.Context; }
            }

            private UIElement ScrollBarElement
            {
                get
                {
                    // The element captured at creation is preferred. When none was given, the live
                    // element held by the ScrollBarInfo is used, and it may be null once
                    // collected.
                    return this.ScrollBarContextInst.ScrollBarElement != null 
                        ? this.ScrollBarContextInst.ScrollBarElement 
                        : this.ScrollBarContextInst.ScrollBarInfo.ScrollBarElement;
                }
            }

            private ScrollBarInfo ScrollBarInfo
            {
                get { return this.ScrollBarContextInst.ScrollBarInfo; }
            }

            private bool HasMinMax
            {
                get
                {
                    ComponentRole componentRole = (null != this.ScrollBarElement) ? this.ScrollBarElement.GetComponentRole() : null;
                    ScrollBarArrowStyle arrowStyle = ScrollBarLook.GetScrollBarArrowStyleResolved(this.ScrollBarInfo.ScrollBarLook, componentRole);

                    // The arrow style computed above does not affect the result; only the min and
                    // max buttons setting does.
                    return ScrollBarLook.GetShowMinMaxButtonsResolved(this.ScrollBarInfo.ScrollBarLook, componentRole);
                }
            }

            private ScrollBarArrowStyle ArrowStyle
            {
                get 
                {
                    ComponentRole componentRole = (null != this.ScrollBarElement) ? this.ScrollBarElement.GetComponentRole() : null;

                    return ScrollBarLook.GetScrollBarArrowStyleResolved(this.ScrollBarInfo.ScrollBarLook, componentRole); 
                }
            }

            #endregion //Private\Internal Properties

            #region Base class overrides

            #region GetBoundingRectangle

            /// <summary>
            /// Returns the bounding rectangle of the element.
            /// </summary>
            /// <returns>Boundign Rectangle Of the <see cref="ScrollBarInfo"/> item</returns>		
            public override Rectangle GetBoundingRectangle()
            {
                UIElement element = this.ScrollBarElement;

                //If not element or control return Empty
                if (element == null)
                    return Rectangle.Empty;

                Control control = element.Control;

                if (control == null)
                    return Rectangle.Empty;

                // Return bounding rectangle in screen coordinate
                return control.RectangleToScreen(element.Rect);
            }

            #endregion //GetBoundingRectangle

            #region GetControlType

            /// <summary>
            /// Returns the control type for the element.
            /// </summary>
            /// <returns></returns>		
            public override System.Windows.Automation.ControlType GetControlType()
            {
                // Return the control type for the element
                return System.Windows.Automation.ControlType.ScrollBar;
            }

            #endregion //GetControlType

            #region GetFragmentRoot

            /// <summary>
            /// Returns the fragment root for the element.
            /// </summary>
            /// <returns><see cref="System.Windows.Automation.Provider.IRawElementProviderFragmentRoot"/></returns>		
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // return the fragment root
                return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)this.fragmentRoot.Provider;
            }

            #endregion //GetFragmentRoot

            #region GetIsContentElement

            /// <summary>
            ///  Determines if element is a content element.
            /// </summary>
            /// <returns>Should be false because it is a container type</returns>		
            protected override bool GetIsContentElement()
            {
                // Scrollbars are not content elments, but container elements
                return false;
            }

            #endregion //GetIsContentElement

            #region GetIsEnabled

            /// <summary>
            /// Provides a value that indicates whether the automation element is enabled.
            /// </summary>
            /// <returns>True if the scrollbars is enabled</returns>		
            protected override bool GetIsEnabled()
            {
                // Return if the scrollbar is enabled
                return this.ScrollBarInfo.Enabled;
            }

            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable

            /// <summary>
            /// Determines if an element is keyboard focusable.
            /// </summary>
            /// <returns>False</returns>		
            protected override bool GetIsKeyboardFocusable()
            {
                //Scrollbars are never keyboard focusable
                return false;
            }

            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl

            /// <summary>
            /// Retrieves the owning control.
            /// </summary>
            /// <returns><see cref="Control"/></returns>
            protected override Control GetMarshallingControl()
            {
                // This dereferences the element without a null check, so it assumes the element
                // exists.
                return this.ScrollBarElement.Control;
            }

            #endregion //GetMarshallingControl

            #region GetOrientation

            /// <summary>
            /// Returns the orientation of the element.
            /// </summary>
            /// <returns><see cref="System.Windows.Automation.OrientationType"/></returns>		
            protected internal override System.Windows.Automation.OrientationType GetOrientation()
            {
                // Return the scrollbar's orientation
                switch (this.ScrollBarInfo.Orientation)
                {
                    case Orientation.Horizontal:
                        return System.Windows.Automation.OrientationType.Horizontal;
                    case Orientation.Vertical:
                        return System.Windows.Automation.OrientationType.Vertical;
                    default:
                        // if not vertical or horozontal, then return None
                        return System.Windows.Automation.OrientationType.None;
                }
            }

            #endregion //GetOrientation

            #region GetFirstChild

            /// <summary>
            /// Provides the element's first child.
            /// </summary>
            /// <returns><see cref="System.Windows.Automation.Provider.IRawElementProviderFragment"/></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                // First child will be in min\max mode
                ItemType rootItemType = ItemType.Min;

                // If the scrollbar has no min\max, then change root item to the previous
                if (!this.HasMinMax)
                    rootItemType = ItemType.Previous;

                // Lazy load of child items
                if (this.childItems == null)
                    this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>(ScrollBarInfoUIAutomationProvider.MAX_CHILD_ITEMS);

                // If we havent already added the item to the childItem dictionary, then add it now
                if (!this.childItems.ContainsKey(rootItemType))
                    this.childItems.Add(rootItemType, new ScrollBarInfoUIAutomationItem(rootItemType, this, this.fragmentRoot));

                // Return the provider for the first child item
                return this.childItems[rootItemType].Provider;
            }

            #endregion //GetFirstChild

            #region GetLastChild

            /// <summary>
            /// Provides the element's last child.
            /// </summary>
            /// <returns><see cref="System.Windows.Automation.Provider.IRawElementProviderFragment"/></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                // Last child will be in min\max mode
                ItemType rootItemType = ItemType.Max;

                // If the scrollbar has no min\max, then change root item to the next button
                if (!this.HasMinMax)
                    rootItemType = ItemType.Next;

                // Lazy load of child items
                if (this.childItems == null)
                    this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>(ScrollBarInfoUIAutomationProvider.MAX_CHILD_ITEMS);

                // If we havent already added the item to the childItem dictionary, then add it now
                if (!this.childItems.ContainsKey(rootItemType))
                    this.childItems.Add(rootItemType, new ScrollBarInfoUIAutomationItem(rootItemType, this, this.fragmentRoot));

                // Return the provider for the last child item
                return this.childItems[rootItemType].Provider;
            }

            #endregion //GetLastChild

            #region IsDelegatingProvider

            /// <summary>
            /// Indicates whether this <see cref="ScrollBarInfoUIAutomationProvider"/> is a delegating provider
            /// </summary>
            public override bool IsDelegatingProvider
            {
                get
                {
                    //The parent of the scroll bar will be itself if it is delegating
                    return this.GetParent() == this.fragmentRoot.Provider;
                }
            }

            #endregion //IsDelegatingProvider

            #region NavigateChildren

            /// <summary>
            /// Navigation for items in the scrollbar controllers
            /// </summary>
            /// <param name="childStub"><see cref="FragmentUIAProviderStub"/></param>
            /// <param name="forward">Direction to navigate</param>
            /// <returns><see cref="System.Windows.Automation.Provider.IRawElementProviderFragment"/></returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                //If the child isn't scrollbarinfo item beacause it is strongly typed then return null
                ScrollBarInfoUIAutomationProvider.ScrollBarInfoUIAutomationItem childItem = childStub as ScrollBarInfoUIAutomationProvider.ScrollBarInfoUIAutomationItem;

                if (childItem == null)
                    return null;

                // The switch below defines the navigation order Min, Previous, PreviousPage,
                // NextPage, Thumb, Next, Max. Each end stops at Min or Previous and at Max or
                // Next, depending on HasMinMax.
                ItemType destType = ItemType.Min;

                switch (childItem.ChildItemType)
                {
                    //Min item, can't go previous
                    case ItemType.Min:
                        if (forward)
                            destType = ItemType.Previous;
                        else
                            return null;
                        break;
                    //Previous item to either PreviousPage or Min
                    case ItemType.Previous:
                        if (forward)
                            destType = ItemType.PreviousPage;
                        else
                        {
                            if (!this.HasMinMax)
                                return null;

                            destType = ItemType.Min;
                        }
                        break;
                    //PreviousPage item to NextPage or Previous
                    case ItemType.PreviousPage:
                        destType = forward ? ItemType.NextPage : ItemType.Previous;
                        break;
                    //Thumb to Next or NextPage
                    case ItemType.Thumb:
                        destType = forward ? ItemType.Next : ItemType.NextPage;
                        break;
                    //NextPage to Thumb or PreviousPage
                    case ItemType.NextPage:
                        destType = forward ? ItemType.Thumb : ItemType.PreviousPage;
                        break;
                    //Next to Max or Thumb
                    case ItemType.Next:
                        if (forward)
                        {
                            if (!this.HasMinMax)
                                return null;
                            
                            destType = ItemType.Max;
                        }
                        else
                            destType = ItemType.Thumb;
                        break;
                    //Max to Nothing, can't go Next
                    case ItemType.Max:
                        if (forward)
                            return null;
                        else
                            destType = ItemType.Next;
                        break;
                }

                // Lazy load of child items
                if (this.childItems == null)
                    this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>(ScrollBarInfoUIAutomationProvider.MAX_CHILD_ITEMS);

                // If we havent already added the item to the childItem dictionary, then add it now
                if (!this.childItems.ContainsKey(destType))
                {
                    // Make sure we add the thumb item correctly
                    if (destType == ItemType.Thumb)
                        this.childItems.Add(destType, new ScrollBarThumbUIAutomationItem(this, this.fragmentRoot));
                    else
                        this.childItems.Add(destType, new ScrollBarInfoUIAutomationItem(destType, this, this.fragmentRoot));
                }

                // Finally return the provider for the next node
                return this.childItems[destType].Provider;
            }

            #endregion //NavigateChildren

            #endregion //Base class overrides	

            #region Private\Internal Methods

            #region GetBounds

            private Rectangle GetBounds(ScrollBarInfoUIAutomationProvider.ScrollBarInfoUIAutomationItem context)
            {
                //Get the element for the enumerated type from this.Context
                UIElement element = this.GetItemElement(context.ChildItemType); 

                //Get the marshalling control
                Control control = element != null ? element.Control : null;

                //If not null, then return the screen coordinates of the element
                if (control != null && control.IsHandleCreated)
                    return control.RectangleToScreen(element.Rect);

                //Otherwise we return an empty rectangle
                return Rectangle.Empty;
            }

            /// <summary>
            /// Retrieves the element associated with the request item type
            /// </summary>
            /// <param name="childItemType"><see cref="ItemType"/></param>
            /// <returns><see cref="UIElement"/></returns>
            private UIElement GetItemElement(ScrollBarInfoUIAutomationProvider.ItemType childItemType)
            {
                //Create result UIElement
                UIElement result = null;

                UIElement scrollBarElement = this.ScrollBarElement;

                //If no current scrollbar element, then return null
                if (scrollBarElement == null)
                    return null;

                //If this scrollbar is vertical
                bool vertical = this.ScrollBarInfo.Orientation == Orientation.Vertical;

                //Determine the scroll button item types to check for
                ScrollButton scrollButton;
                // Min through Thumb belong to the leading end of the bar, and the rest to the
                // trailing end. The button direction is chosen to match.
                switch (childItemType)
                {
                    case ItemType.Min:
                    case ItemType.Previous:
                    case ItemType.PreviousPage:
                    case ItemType.Thumb:
                        scrollButton = !vertical ? ScrollButton.Left : ScrollButton.Up;
                        break;
                    case ItemType.NextPage:
                    case ItemType.Next:
                    case ItemType.Max:
                        scrollButton = !vertical ? ScrollButton.Right : ScrollButton.Down;
                        break;
                    default:
                        scrollButton = !vertical ? ScrollButton.Left : ScrollButton.Up;
                        break;
                }

                switch (childItemType)
                {
                    case ItemType.Min:
                    case ItemType.Previous:
                    case ItemType.Next:
                    case ItemType.Max:
                        {
                            //Check for BoxArrow
                            bool bothAtEachEndCheck = this.ArrowStyle == ScrollBarArrowStyle.BothAtEachEnd;

                            //Min and Max are the min\max buttons, Previous and Next the scroll arrows
                            bool minMaxButton = childItemType == ItemType.Min || childItemType == ItemType.Max;

                            foreach (UIElement child in scrollBarElement.ChildElements)
                            {
                                //Item must be a button
                                if (!(child is ButtonUIElementBase))
                                    continue;

                                if (minMaxButton)
                                {
                                    //Cast the child as it should be a MinMaxButtonUIElement
                                    MinMaxButtonUIElement minMaxButtonUIElem = child as MinMaxButtonUIElement;

                                    if (minMaxButtonUIElem != null)
                                    {
                                        //Found the correct interface element and it the same direction as specified
                                        if (minMaxButtonUIElem.Direction == scrollButton)
                                        {
                                            //check if the arrow style is there and we havent reached the second button
                                            if (bothAtEachEndCheck)
                                            {
                                                bothAtEachEndCheck = false;
                                                continue;
                                            }

                                            result = minMaxButtonUIElem;
                                        }
                                    }
                                }
                                else
                                {
                                    //Cast the child as it should be a ScrollArrowUIElement
                                    ScrollArrowUIElement scrollArrowUIElem = child as ScrollArrowUIElement;

                                    if (scrollArrowUIElem != null && scrollArrowUIElem.Direction == scrollButton)
                                    {
                                        //No longer need to check because its the second button
                                        if (bothAtEachEndCheck)
                                        {
                                            bothAtEachEndCheck = false;
                                            continue;
                                        }

                                        result = scrollArrowUIElem;
                                    }
                                }
                            }
                        }
                        break;
                    //Get the ScrollTrackSubArea using the scrollbarinfo's scrollbarelement
                    case ItemType.PreviousPage:
                    case ItemType.NextPage:
                        // The page areas are the track's sub-areas. They are told apart by the
                        // direction each one scrolls.
                        ScrollTrackUIElement scrollTrackUIElem = scrollBarElement.GetDescendant(typeof(ScrollTrackUIElement)) as ScrollTrackUIElement;

                        if (scrollTrackUIElem == null)
                            return null;

                        foreach (UIElement child in scrollTrackUIElem.ChildElements)
                        {
                            //Cast the child as it should be a ScrollTrackSubAreaUIElement
                            ScrollTrackSubAreaUIElement sTrackSubAreaUIElem = child as ScrollTrackSubAreaUIElement;

                            if (sTrackSubAreaUIElem != null && sTrackSubAreaUIElem.Direction == scrollButton)
                                result = sTrackSubAreaUIElem;
                        }
                        break;
                    //Get the ScrollThumb
                    case ItemType.Thumb:
                        result = scrollBarElement.GetDescendant(typeof(ScrollThumbUIElement));
                        break;
                }

                return result;
            }

            /// <summary>
            /// Returns a provider correpsonding with the UIElement provided
            /// </summary>
            /// <param name="element">UIElement to return the automation element for</param>
            /// <returns>The automation element for the given UIElement</returns>
            public System.Windows.Automation.Provider.IRawElementProviderFragment GetElementProviderFromUIElement(UIElement element)
            {
                //Holds the element for each item type
                UIElement itemElement = null;

                ItemType itemType = ItemType.Min;
                bool foundElem = false;

                //Looping over each type, to find what matches the passed in element
                foreach (ItemType type in (ItemType[])Enum.GetValues(typeof(ItemType)))
                {
                    // Get the item element
                    itemElement = this.GetItemElement(type);

                    // If the element matches the current element then set values and break
                    if (itemElement != null && itemElement.Equals(element))
                    {
                        //Set local vars
                        foundElem = true;
                        itemType = type;
                        break;
                    }
                }

                //If no element found return null
                if (foundElem)
                {
                    // Lazy load of child items
                    if (this.childItems == null)
                        this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>(ScrollBarInfoUIAutomationProvider.MAX_CHILD_ITEMS);

                    // If we havent already added the item to the childItem dictionary, then add it now
                    if (!this.childItems.ContainsKey(itemType))
                    {
                        if (itemType == ItemType.Thumb)
                        {
                            this.childItems.Add(itemType, new ScrollBarThumbUIAutomationItem(this, this.fragmentRoot));
                        }
                        else
                        {

                            this.childItems.Add(itemType, new ScrollBarInfoUIAutomationItem(itemType, this, this.fragmentRoot));
                        }
                    }

                    //Return the item provider
                    return this.childItems[itemType].Provider;
                }

                return null;
            }

            /// <summary>
            /// Automation support to determine if item is enabled.
            /// </summary>
            /// <param name="context">The context of the scrollbarinfo</param>
            /// <returns>True if the item is enabled</returns>
            private bool GetIsEnabled(ScrollBarInfoUIAutomationProvider.ScrollBarInfoUIAutomationItem context)
            {
                // An item counts as enabled only if the whole bar is enabled and the item's
                // element exists, has a visible size and is enabled.
                bool enabled = this.GetIsEnabled();

                //If our parent class is explicitly disabled, we know the scrollbarinfoitem is as well
                if (!enabled)
                    return false;

                //If context is not null, check the scrollbarinfo item element
                if (context != null)
                {
                    UIElement element = this.GetItemElement(context.ChildItemType);
                    if (element == null || element.ClipRect.Size.IsEmpty)
                        return false;

                    //Return if the scrollbarinfo item element is enabled
                    return element.Enabled;
                }

                //Without an item there is nothing to enable
                return false;
            }

            #endregion //GetBounds

            #endregion //Private\Internal Methods

            #region IRangeValueProvider Members

            bool System.Windows.Automation.Provider.IRangeValueProvider.IsReadOnly
            {
                get
                {
                    // Clients may write the value only when the bar is effectively enabled, with
                    // AutoDisable taken into account.
                    return !this.ScrollBarInfo.EnabledResolved;
                }
            }

            double System.Windows.Automation.Provider.IRangeValueProvider.LargeChange
            {
                get
                {
                    return this.ScrollBarInfo.LargeChange;
                }
            }

            double System.Windows.Automation.Provider.IRangeValueProvider.Maximum
            {
                get
                {
                    return this.ScrollBarInfo.Maximum;
                }
            }

            double System.Windows.Automation.Provider.IRangeValueProvider.Minimum
            {
                get
                {
                    return this.ScrollBarInfo.Minimum;
                }
            }

            void System.Windows.Automation.Provider.IRangeValueProvider.SetValue(double value)
            {
                // The value is rounded to an int, and the Value setter throws if it is outside the
                // range.
                int newValue = Convert.ToInt32(value, CultureInfo.CurrentCulture);
                this.ScrollBarInfo.Value = newValue;
            }

            double System.Windows.Automation.Provider.IRangeValueProvider.SmallChange
            {
                get
                {
                    return this.ScrollBarInfo.SmallChange;
                }
            }

            double System.Windows.Automation.Provider.IRangeValueProvider.Value
            {
                get
                {
                    return this.ScrollBarInfo.Value;
                }
            }

            #endregion //IRangeValueProvider Members

            #region IAutomationProviderFromPoint Members

            System.Windows.Automation.Provider.IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(System.Drawing.Point clientPoint)
            {
                if (this.ScrollBarElement == null)
                    return null;
                
                // The point is in client coordinates of the scroll bar's control.
                UIElement element = this.ScrollBarElement.ElementFromPoint(clientPoint);

                if (element != null)
                    return this.GetElementProviderFromUIElement(element);

                return null;
            }

            #endregion //IAutomationProviderFromPoint Members

            #region Nested Classes
            #region ItemType Enum
            /// <summary>
            /// Enumeration type of the ScrollBarInfoUIAutomationProvider Item Type
            /// </summary>
            internal enum ItemType
            {
                //Scrollbar items
                /// <summary>
                /// The MIN scrollbar element
                /// </summary>
                Min,

                /// <summary>
                /// The UP or LEFT(based on orientation) scrollbar element
                /// </summary>
                Previous,

                /// <summary>
                /// The UP or LEFT(based on orientation) pageturn scrolltrack element
                /// </summary>
                PreviousPage,

                /// <summary>
                /// The thumb scrollbar element
                /// </summary>
                Thumb,

                /// <summary>
                /// The DOWN or RIGHT(based on orientation) pageturn scrolltrack element
                /// </summary>
                NextPage,

                /// <summary>
                /// The DOWN or RIGHT(based on orientation) scrollbar element
                /// </summary>
                Next,

                /// <summary>
                /// The MAX scrollbar element
                /// </summary>
                Max
            }
            #endregion //ItemType Enum

            #region ScrollBarInfoUIAutomationItem Class

            /// <summary>
            /// The member of the ScrollBarInfoUIAutomationProvider, which represents the various ItemType
            /// </summary>
            internal class ScrollBarInfoUIAutomationItem : FragmentUIAProviderStubWithParent
            {
                #region Private Members

                private FragmentRootUIAProviderStub fragmentRoot;
                #endregion //Private Members

                #region Constructor

                /// <summary>
                /// Initializes a new <see cref="ScrollBarInfoUIAutomationItem"/>
                /// </summary>
                /// <param name="itemType"><see cref="ItemType"/></param>
                /// <param name="parent"><see cref="ScrollBarInfoUIAutomationProvider"/></param>
                /// <param name="fragmentRoot"><see cref="FragmentRootUIAProviderStub"/></param>
                internal ScrollBarInfoUIAutomationItem(ScrollBarInfoUIAutomationProvider.ItemType itemType, ScrollBarInfoUIAutomationProvider parent, FragmentRootUIAProviderStub fragmentRoot)
                    : base(itemType, parent)
                {
                    this.fragmentRoot = fragmentRoot;
                }

                #endregion //Constructor

                #region Private\Internal Properties

                internal ItemType ChildItemType
                {
                    get { return (ItemType)this.Context; }
                }

                private ScrollBarInfoUIAutomationProvider ParentFragment
                {
                    get { return this.GetParentStub() as ScrollBarInfoUIAutomationProvider; }
                }

                #endregion //Private\Internal Properties

                #region Base class overrides	

                /// <summary>
                /// Provides a value that identifies the element in the UI.
                /// </summary>
                /// <remarks>
                /// <para class="body">
                /// Automation ids are the primary value used for a test tool to uniquely identify the user interface element, and can be used in test results and logs. In some cases a Test tool can use the AutomationId as the primary way to find or select an automation element. It is therefore very useful to the testing algorithm that this field is defined, reliable (will not change between sessions or when a control is moved), and human readable (e.g.. 'OKButton' instead of 'Element0012354')
                /// </para>
                /// </remarks>
                protected override string CreateAutomationId()
                {
                    // The item type name serves as a stable automation id, for example "Thumb".
                    return this.ChildItemType.ToString();
                }

                #region GetControlType

                /// <summary>
                /// Returns the control type for the element.
                /// </summary>
                /// <returns></returns>	
                public override System.Windows.Automation.ControlType GetControlType()
                {
                    ItemType itemType = this.ChildItemType;

                    //If it is the thumbitem type return the control type Thumb, because the thumb doesnt actually scroll, it drags 
                    //the scroll area
                    if (itemType == ItemType.Thumb)
                        return System.Windows.Automation.ControlType.Thumb;
                    
                    //Otherwise the item it will always be scrolling in some direction and 
                    //should be considered the same as a button
                    return System.Windows.Automation.ControlType.Button;
                }

                #endregion //GetControlType

                #region GetIsContentElement

                /// <summary>
                ///  Determines if item is a content element.
                /// </summary>
                /// <returns>False</returns>	
                protected override bool GetIsContentElement()
                {
                    // Scrollbar items are not content elments
                    return false;
                }

                #endregion //GetIsContentElement

                #region GetBoundingRectangle

                /// <summary>
                /// Retrieves the bounding rectangle of the given element
                /// </summary>
                /// <returns><see cref="Rectangle"/>The Bounding Rectangle of the given element</returns>
                public override System.Drawing.Rectangle GetBoundingRectangle()
                {
                    return this.ParentFragment.GetBounds(this);
                }

                #endregion //GetBoundingRectangle

                #region GetFragmentRoot

                /// <summary>
                /// Returns the fragment root for the element.
                /// </summary>
                /// <returns><see cref="System.Windows.Automation.Provider.IRawElementProviderFragmentRoot"/></returns>		
                public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
                {
                    // return the fragment root
                    return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)this.fragmentRoot.Provider;
                }

                #endregion //GetFragmentRoot

                #region GetIsEnabled

                /// <summary>
                /// Provides a value that indicates whether the automation element is enabled.
                /// </summary>
                /// <returns>True if the element is currently enabled.</returns>		
                protected override bool GetIsEnabled()
                {
                    return this.ParentFragment.GetIsEnabled(this);
                }

                #endregion //GetIsEnabled

                #region GetIsKeyboardFocusable

                /// <summary>
                /// Determines if an element is keyboard focusable.
                /// </summary>
                /// <returns><see cref="Boolean"/></returns>		
                protected override bool GetIsKeyboardFocusable()
                {
                    //Scrollbar items are focusable the same way as the scrollbar itself
                    return this.ParentFragment.GetIsKeyboardFocusable();
                }

                #endregion //GetIsKeyboardFocusable

                #region GetMarshallingControl

                /// <summary>
                /// Retrieves the owning control.
                /// </summary>
                /// <returns><see cref="Control"/></returns>
                protected override Control GetMarshallingControl()
                {
                    return this.ParentFragment.GetMarshallingControl();
                }

                #endregion //GetMarshallingControl

                #endregion //Base class overrides	
            }

            #endregion //ScrollBarInfoUIAutomationItem Class

            #region ScrollBarThumbUIAutomationItem Class

            internal class ScrollBarThumbUIAutomationItem : ScrollBarInfoUIAutomationProvider.ScrollBarInfoUIAutomationItem, System.Windows.Automation.Provider.ITransformProvider
            {
                #region Constructor

                /// <summary>
                /// Initializes a new <see cref="ScrollBarThumbUIAutomationItem"/>
                /// </summary>
                /// <param name="parent"><see cref="ScrollBarInfoUIAutomationProvider"/></param>
                /// <param name="fragmentRoot"><see cref="FragmentRootUIAProviderStub"/></param>
                internal ScrollBarThumbUIAutomationItem(ScrollBarInfoUIAutomationProvider parent, FragmentRootUIAProviderStub fragmentRoot)
                    : base(ItemType.Thumb, parent, fragmentRoot)
                { }

                #endregion //Constructor

                #region Private\Internal Properties

                private ScrollBarInfoUIAutomationProvider ParentFragment
                {
                    get { return this.GetParentStub() as ScrollBarInfoUIAutomationProvider; }
                }

                #endregion //Private\Internal Properties

                #region ITransformProvider Members

                bool System.Windows.Automation.Provider.ITransformProvider.CanMove
                {
                    get { return this.ParentFragment.ScrollBarInfo.EnabledResolved; }
                }

                bool System.Windows.Automation.Provider.ITransformProvider.CanResize
                {
                    get { return false; }
                }

                bool System.Windows.Automation.Provider.ITransformProvider.CanRotate
                {
                    get { return false; }
                }

                /// <summary>
                /// The x and y coordinates are passed straight to ThumbDragMove as control
                /// coordinates. The drag offset and start value from the last drag remain in
                /// effect.
                /// </summary>
                void System.Windows.Automation.Provider.ITransformProvider.Move(double x, double y)
                {
                    //Find the ScrollTrackUIElement
                    ScrollTrackUIElement trackUIElement = this.ParentFragment.ScrollBarElement.GetDescendant(typeof(ScrollTrackUIElement)) as ScrollTrackUIElement;

                    if (trackUIElement == null)
                        return;

                    //Move the thumb
                    this.ParentFragment.ScrollBarInfo.ThumbDragMove(trackUIElement, (int)x, (int)y);
                }

                void System.Windows.Automation.Provider.ITransformProvider.Resize(double width, double height)
                {
                    throw new NotSupportedException();
                }

                void System.Windows.Automation.Provider.ITransformProvider.Rotate(double degrees)
                {
                    throw new NotSupportedException();
                }

                #endregion
            }

            #endregion //ScrollBarThumbUIAutomationItem Class

            #region ScrollBarContext Struct

            /// <summary>
            /// Defines the automation provider context for <see cref="ScrollBarInfoUIAutomationProvider"/>
            /// </summary>
            internal struct ScrollBarContext
            {
                #region Member Variables

                private ScrollBarInfo scrollBarInfo;
                private UIElement scrollBarElement;

                #endregion //Member Variables

                #region Constructor

                internal ScrollBarContext(ScrollBarInfo scrollBarInfo, UIElement scrollBarElement)
                {
                    this.scrollBarInfo = scrollBarInfo;
                    this.scrollBarElement = scrollBarElement;
                }

                #endregion //Constructor

                #region Public Properties

                /// <summary>
                /// <see cref="ScrollBarInfo"/>
                /// </summary>
                public ScrollBarInfo ScrollBarInfo
                {
                    get { return this.scrollBarInfo; }
                }

                /// <summary>
                /// <see cref="UIElement"/>
                /// </summary>
                public UIElement ScrollBarElement
                {
                    get { return this.scrollBarElement; }
                }

                #endregion //Public Properties

            }

            #endregion //ScrollBarContext Struct

            #endregion //Nested Classes
        }
        #endregion //Internal UIAutomationProvider class

        #region ScrollPatternProviderBase
        /// <summary>
        /// Provides the base implementation for <see cref="System.Windows.Automation.Provider.IScrollProvider"/>
        /// </summary>
        public abstract class ScrollPatternProviderBase : System.Windows.Automation.Provider.IScrollProvider
        {
            #region Constructor

            /// <summary>
            /// Creates a new <see cref="ScrollPatternProviderBase"/> instance.
            /// </summary>
            public ScrollPatternProviderBase(ScrollBarInfo horizontalScrollBarInfo, ScrollBarInfo verticalScrollBarInfo)
            {
                this.horizontalScrollBarInfo = horizontalScrollBarInfo;
                this.verticalScrollBarInfo = verticalScrollBarInfo;
            }

            #endregion //Constructor

            #region Private/Internal Properties

            private ScrollBarInfo horizontalScrollBarInfo;
            private ScrollBarInfo verticalScrollBarInfo;

            private static bool IsScrollable(ScrollBarInfo scrollBarInfo)
            {
                // A missing bar is reported as not scrollable. Only Enabled is checked here, not
                // EnabledResolved.
                return scrollBarInfo == null ? false : scrollBarInfo.Enabled;
            }

            private bool IsHorizontallyScrollable { get { return ScrollPatternProviderBase.IsScrollable(this.horizontalScrollBarInfo); } }

            private bool IsVerticallyScrollable { get { return ScrollPatternProviderBase.IsScrollable(this.verticalScrollBarInfo); } }

            private double GetHorizontalScrollPercent()
            {
                return this.horizontalScrollBarInfo.GetScrollPercent();
            }

            private double GetVerticalScrollPercent()
            {
                return this.verticalScrollBarInfo.GetScrollPercent();
            }

            private static Nullable<ScrollBarAction> GetScrollBarAction(System.Windows.Automation.ScrollAmount scrollAmount)
            {
                switch (scrollAmount)
                {
                    case System.Windows.Automation.ScrollAmount.LargeDecrement:
                        return new Nullable<ScrollBarAction>(ScrollBarAction.LargeDecrement);
                    case System.Windows.Automation.ScrollAmount.SmallDecrement:
                        return new Nullable<ScrollBarAction>(ScrollBarAction.SmallDecrement);
                    case System.Windows.Automation.ScrollAmount.NoAmount:
                        return null;
                    case System.Windows.Automation.ScrollAmount.LargeIncrement:
                        return new Nullable<ScrollBarAction>(ScrollBarAction.LargeIncrement);
                    case System.Windows.Automation.ScrollAmount.SmallIncrement:
                        return new Nullable<ScrollBarAction>(ScrollBarAction.SmallIncrement);
                    default:
                        return null;

                }
            }
            private int GetNewHorizontalScrollPosition(double percent)
            {
                return ScrollPatternProviderBase.GetNewScrollPostion(this.horizontalScrollBarInfo, percent);
            }

            private int GetNewVerticalScrollPosition(double percent)
            {
                return ScrollPatternProviderBase.GetNewScrollPostion(this.verticalScrollBarInfo, percent);
            }
            private static int GetNewScrollPostion(ScrollBarInfo scrollBarInfo, double percent)
            {
                // The percent maps onto Minimum through the drag maximum, and the result is
                // truncated. For example, 50 percent of 0..91 gives 45.
                double max = scrollBarInfo.MaximumDragValue;
                double min = scrollBarInfo.Minimum;

                double range = max - min;
                double newPosition = min + (range * (percent / 100d));

                return (int)newPosition;
            }
            private double GetHorizontalViewSize()
            {
                // UI Automation expects a view size of 100 percent when there is nothing to
                // scroll.
                if (!this.IsHorizontallyScrollable)
                    return 100;

                return ScrollPatternProviderBase.GetViewSize(this.horizontalScrollBarInfo, this.GetVisibleRangeHorizontal());
            }

            private double GetVerticalViewSize()
            {
                if (!this.IsVerticallyScrollable)
                    return 100;

                return ScrollPatternProviderBase.GetViewSize(this.verticalScrollBarInfo, this.GetVisibleRangeVertical());
            }
            private static double GetViewSize(ScrollBarInfo scrollBarInfo, double visibleRange)
            {
                double max = scrollBarInfo.MaximumDragValue;
                double min = scrollBarInfo.Minimum;

                double range = max - min;

                // The visible range is given as a percentage of the drag span. For example, a
                // visible range of 10 over 0..91 is about 11 percent.
                return visibleRange / range * 100d;
            }
            #endregion //Private/Internal Properties

            #region IScrollProvider Members

            double System.Windows.Automation.Provider.IScrollProvider.HorizontalScrollPercent
            {
                get
                {
                    // UI Automation uses -1 to mean that the direction cannot be scrolled.
                    if (!this.IsHorizontallyScrollable)
                        return -1;

                    return this.GetHorizontalScrollPercent();
                }
            }

            double System.Windows.Automation.Provider.IScrollProvider.HorizontalViewSize
            {
                get
                {
                    return this.GetHorizontalViewSize();
                }
            }

            bool System.Windows.Automation.Provider.IScrollProvider.HorizontallyScrollable
            {
                get
                {
                    return this.IsHorizontallyScrollable;
                }
            }

            void System.Windows.Automation.Provider.IScrollProvider.Scroll(System.Windows.Automation.ScrollAmount horizontalAmount, System.Windows.Automation.ScrollAmount verticalAmount)
            {
                Nullable<ScrollBarAction> horzontalScrollBarAction = ScrollBarInfo.ScrollPatternProviderBase.GetScrollBarAction(horizontalAmount);
                Nullable<ScrollBarAction> verticalScrollBarAction = ScrollBarInfo.ScrollPatternProviderBase.GetScrollBarAction(verticalAmount);

                this.Scroll(horzontalScrollBarAction, verticalScrollBarAction);
            }

            void System.Windows.Automation.Provider.IScrollProvider.SetScrollPercent(double horizontalPercent, double verticalPercent)
            {
                int newHorizontalPosition = this.GetNewHorizontalScrollPosition(horizontalPercent);
                int newVerticalPosition = this.GetNewVerticalScrollPosition(verticalPercent);

                this.SetScrollValue(newHorizontalPosition, newVerticalPosition);
            }

            double System.Windows.Automation.Provider.IScrollProvider.VerticalScrollPercent
            {
                get
                {
                    if (!this.IsVerticallyScrollable)
                        return -1;

                    return this.GetVerticalScrollPercent();
                }
            }

            double System.Windows.Automation.Provider.IScrollProvider.VerticalViewSize
            {
                get
                {
                    return this.GetVerticalViewSize();
                }
            }

            bool System.Windows.Automation.Provider.IScrollProvider.VerticallyScrollable
            {
                get
                {
                    return this.IsVerticallyScrollable;
                }
            }

            #endregion //IScrollProvider Members

            #region Abstract Members

            /// <summary>
            /// Defines the visible vertical range of the underlying control.
            /// </summary>
            /// <returns></returns>
            protected abstract double GetVisibleRangeVertical();
            /// <summary>
            /// Defines the visible horiztonal range of the underlying control.
            /// </summary>
            /// <returns></returns>
            protected abstract double GetVisibleRangeHorizontal();

            /// <summary>
            /// Allows the underlying control to perform a scroll action.
            /// If null is passed for the action, it indicates the particular scrollbar should ignore the event.
            /// </summary>
            /// <param name="horizontalScrollBarAction">ScrollAmount indicating the action that should be taken for the horizontal scrollbar.</param>
            /// <param name="verticalScrollBarAction">ScrollAmount indicating the action that should be taken for the vertical scrollbar.</param>
            protected abstract void Scroll(Nullable<ScrollBarAction> horizontalScrollBarAction, Nullable<ScrollBarAction> verticalScrollBarAction);

            /// <summary>
            /// Allows the underlying control to set the scroll values for the underlying scrollbar.
            /// </summary>
            /// <param name="newHorizontalPosition"></param>
            /// <param name="newVerticalPosition"></param>
            protected abstract void SetScrollValue(int newHorizontalPosition, int newVerticalPosition);
            #endregion //Abstract Members
        } 
        #endregion //ScrollPatternProviderBase


		// Event that the component can fire to show custom scroll tips for 
		// scrolling with the scroll thumb.
		//
		#region ScrollTipShown Delegate and EventArgs

		/// <summary>
		/// EventArgs passed to the <see cref="System.EventHandler&lt;T&gt;"/> delegate parameter of the <see cref="ScrollBarInfo.ScrollTipShown"/> event.
		/// </summary>
		public class ScrollTipShownEventArgs : EventArgs
		{
			#region Member Vars

			/// <summary>
			/// The text that will be shown in the scroll tip. Handlers may replace it.
			/// </summary>
			[Shared.LocalizedDescription("LD_ScrollBarInfo_P_ScrollTipText")]
			private string scrollTipText;

			/// <summary>
			/// Defaults to true. Handlers set it to false to hide the tip.
			/// </summary>
			[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_ShowScrollTip")]
			private bool showScrollTip = true;

			#endregion // Member Vars

			#region Constructor

			/// <summary>
			/// Constructs an instance of ScrollTipShownEventArgs.
			/// </summary>
			/// <param name="scrollTipText">Scroll tip text.</param>
			public ScrollTipShownEventArgs( string scrollTipText )
			{
				this.scrollTipText = scrollTipText;
			}

			#endregion // Constructor

			#region ScrollTipText

			/// <summary>
			/// Scroll tip text.
			/// </summary>
			public string ScrollTipText
			{
				get
				{
					return this.scrollTipText;
				}
				set
				{
					this.scrollTipText = value;
				}
			}

			#endregion // ScrollTipText

			#region ShowScrollTip

			/// <summary>
			/// Indicates whether the scroll tip will shown or not.
			/// </summary>
			/// <remarks>
			/// <para class="note"><b>Note: </b> <see cref="ScrollBarInfo.ScrollTipsEnabled"/> must be
			/// true in order for the scroll tip to get shown. 
			/// </para>
			/// </remarks>
			public bool ShowScrollTip
			{
				get
				{
					return this.showScrollTip;
				}
				set
				{
					this.showScrollTip = value;
				}
			}

			#endregion // ShowScrollTip
		}

		#endregion // ScrollTipShown Delegate and EventArgs

		#region Events

		/// <summary>
		/// Occurs when the scrollbar is scrolled.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_E_Scroll") ]
		public event ScrollEventHandler Scroll;

		/// <summary>
		/// Occurs when the Value changes.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_E_ValueChanged") ]
		public event EventHandler ValueChanged;

		/// <summary>
		/// Occurs before a scroll tip is shown while dragging the thumb.
		/// </summary>
		public event EventHandler<ScrollTipShownEventArgs> ScrollTipShown;

		/// <summary>
		/// Raises the Scroll event and applies the new value.
		/// </summary>
		/// <param name="e">Scroll event arguments</param>
		protected virtual void OnScroll( ScrollEventArgs e )
		{
			// The proposed value is kept so that a handler that rewrote e.NewValue can be detected
			// afterwards. The flag is also captured before EndScroll clears it, so the scroll that
			// ends a cancelled sequence is still suppressed.
			int newValue = e.NewValue;
			bool preventNotifications = this.preventScrollNotifications;
			bool fireEvent = null != this.Scroll && !preventNotifications;

			// EndScroll closes the scroll sequence: the in-progress flag is cleared and
			// suppression is lifted for the next sequence. IsScrollCancelled survives into the
			// EndScroll handler only when a handler is going to see it.
			if ( e.Type == ScrollEventType.EndScroll )
			{
				this.scrollInProgress = false;

				if ( !fireEvent )
					this.scrollCancelled = false;

				this.preventScrollNotifications = false;
			}
			else
				this.scrollInProgress = true;

			// After CancelScroll(true) the remaining events of the sequence neither fire nor
			// change Value.
			if ( preventNotifications )
				return;

			// With no subscriber the proposed value is applied directly.
			if ( !fireEvent )
			{
				this.Value = e.NewValue;
				return;
			}

			try
			{
				this.Scroll( this, e );
			}
			finally
			{
				// These flags are reset in finally, so an exception in a handler cannot leave a
				// scroll stuck as in progress or cancelled.
				if ( e.Type == ScrollEventType.EndScroll )
				{
					this.scrollInProgress = false;
					this.scrollCancelled = false;
					this.preventScrollNotifications = false;
				}

				// Value takes whatever the handler left in e.NewValue, so handlers can redirect or
				// veto a scroll. The Value setter throws if that value is outside Minimum through
				// Maximum.
				this.Value = e.NewValue;

				// A handler that changed the new value invalidates the thumb size.
				if ( e.Type != ScrollEventType.ThumbTrack && e.NewValue != newValue )
					this.ScrollThumbVersionChanged( );
			}
		}

		/// <summary>
		/// Raises the ValueChanged event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnValueChanged( EventArgs e )
		{
			if ( null == this.ValueChanged )
				return;

			this.ValueChanged( this, e );
		}

		/// <summary>
		/// Raises the ScrollTipShown event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnScrollTipShown( ScrollTipShownEventArgs e )
		{
			EventHandler<ScrollTipShownEventArgs> handler = this.ScrollTipShown;

			if ( null != handler )
				handler( this, e );
		}

		#endregion // Events

		#region GetScrollPercent

		/// <summary>
		/// Returns the current position as a percentage of the scrollable range.
		/// </summary>
		/// <returns>Scroll position in percent</returns>
		public double GetScrollPercent( )
		{
			double max = this.MaximumDragValue;
			double min = this.Minimum;
			double value = this.Value;

			// For example, Value 45 with Minimum 0 and a drag maximum of 90 gives 50 percent.
			if ( max == min )
				return 0;

			return ( value - min ) / ( max - min ) * 100d;
		}

		#endregion // GetScrollPercent

        #region Activate

        /// <summary>
        /// Activates the ScrollBar for the specified control
        /// </summary>
        /// <param name="owningControl">Owning control</param>
        /// <remarks>
        /// <p class="body">This method is used to host an UltraScrollBar implementation within a container other than an UltraPanel</p>
        /// </remarks>
        public void Activate(Control owningControl)
        {
            // A ScrollBarInfo can be bound to a single control only. A second Activate call
            // throws.
            if (null != this.owningControl)
                throw new NotSupportedException(SR.GetString("LE_NotSupportedException_114"));

            // A null control leaves the instance unbound, so OwningControl stays null.
            if (null == owningControl)
            {                
                Debug.Assert(false, "Owning control can't be null in ScrollBarInfo.Activate");
                return;
            }

            this.owningControl = owningControl;

            // RightToLeft is copied from the control and refreshed only through
            // RightToLeftChanged.
            this.rightToLeft = this.owningControl.RightToLeft;
            this.owningControl.RightToLeftChanged += this.RightToLeftChangedHandler;
            this.owningControl.EnabledChanged += this.EnableChangedHandler;
            
        }
        #endregion // Activate

        #region GetDefaultVerticalScrollBarWidth

        /// <summary>
        /// The size is scaled for the owning control. It is also used before any look exists.
        /// </summary>
        private int GetDefaultVerticalScrollBarWidth()
        {
            // Use it from the ScaledSystemInformation class which does scaling.
            //
            return ScaledSystemInformation.GetVerticalScrollBarWidth( this.owningControl );
        }

        #endregion // GetDefaultVerticalScrollBarWidth

        #region GetDefaultHorizontalScrollBarHeight

        private int GetDefaultHorizontalScrollBarHeight()
        {
            // Use it from the ScaledSystemInformation class which does scaling.
            //
            return ScaledSystemInformation.GetHorizontalScrollBarHeight( this.owningControl );
        }

        #endregion // GetDefaultHorizontalScrollBarHeight

        #region OnSubObjectPropChanged
        /// <summary>
        /// Overridden. SubObjects should call this method when any of their properties have changed.
        /// </summary>
        /// <param name="propChangeInfo">The notifications that changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Only ScrollBarLook property ids are wrapped and forwarded. View style and arrow
			// style changes alter the button layout and so also invalidate the thumb size.
			if (propChangeInfo.PropId is ScrollBarPropertyIds)
			{
				ScrollBarPropertyIds id = (ScrollBarPropertyIds) propChangeInfo.PropId;

				switch ( id )
				{
					case ScrollBarPropertyIds.ViewStyle:
					case ScrollBarPropertyIds.ScrollBarArrowStyle:
						this.ScrollThumbVersionChanged( );
						break;
				}

				// propogate this message to the observers of this object by 
				// calling NotifyPropChange.  The original prop id must be wrapped
				// as a sub object.
				//
				this.NotifyPropChange(ScrollBarPropertyIds.ScrollBarLook, propChangeInfo);
			}
			
			// call the base class to propagate the event up the chain.
			//
			base.OnSubObjectPropChanged(propChangeInfo);
		}
        #endregion // OnSubObjectPropChanged

        #region OnSubObjectDisposed

        private void OnSubObjectDisposed(SubObjectBase subObject)
        {
            if (subObject == this.scrollBarLook)
            {
				// Both handlers are detached before the reference is dropped, so a disposed look
				// cannot raise events into this object.
				this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;

                // null it out so the accessor property can re-allocate it
                //
				this.scrollBarLook = null;

                // Observers are not notified during this object's own disposal.
                if (!this.Disposed)
                    this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook ); 
            }
        }

        #endregion // OnSubObjectDisposed

        #region OnRightToLeftChanged

        private void OnRightToLeftChanged(object sender, EventArgs e)
        {
            if (sender == this.owningControl)
            {
                this.rightToLeft = this.OwningControl.RightToLeft;

                NotifyPropChange(ScrollBarPropertyIds.RightToLeft);
            }
        }

        #endregion // OnRightToLeftChanged

        #region OnEnabledChanged

		private void OnEnabledChanged( object sender, EventArgs e )
		{
			if ( sender == this.owningControl )
				this.NotifyPropChange( ScrollBarPropertyIds.Enabled );
		}

        #endregion // OnEnabledChanged

		#region ScrollBarResized

		internal void ScrollBarResized( )
		{
			this.ScrollThumbVersionChanged( );
		}

        #endregion // ScrollBarResized

        #region DoesScrollThumbNeedRecalculation

		private bool DoesScrollThumbNeedRecalculation( )
		{
			return scrollThumbSizeVersion != lastScrollThumbSizeVersion;
		}

        #endregion // DoesScrollThumbNeedRecalculation

        #region ScrollThumbVersionChanged

		/// <summary>
		/// Advances the version that GetScrollThumbRect compares against its last computed version.
		/// Any change that affects the thumb length must call this, or the cached thumb size will
		/// be reused. At int.MaxValue the counter wraps to int.MinValue instead of overflowing.
		/// Only inequality with the stored version matters, so the wrap keeps working.
		/// </summary>
		private void ScrollThumbVersionChanged( )
		{
			if ( this.scrollThumbSizeVersion == int.MaxValue )
				this.scrollThumbSizeVersion = int.MinValue;
			else
				this.scrollThumbSizeVersion++;
		}

		#endregion // ScrollThumbVersionChanged

		#region GetScrollThumbRect

		// Internal because the track bar requires it as well.
		//
		internal Rectangle GetScrollThumbRect( Rectangle scrollTrackRect )
		{
			// While dragging, the thumb follows thumbDragScrollValue rather than Value. This lets
			// the thumb track the mouse even when a Scroll handler leaves Value unchanged.
			int v = this.IsThumbInDrag ? this.thumbDragScrollValue : this.Value;

			// This is the last value the thumb's leading edge can reach. With Minimum 0, Maximum
			// 100 and LargeChange 10 it is 91, so m is 91.
			int maxDragValue = this.Maximum + 1 - this.LargeChange;
			int min = this.Minimum;
			int m = maxDragValue - min;

			int trackLength = this.orientation == Orientation.Vertical ? scrollTrackRect.Height : scrollTrackRect.Width;
			int l;
			Size size;
			// The size is recomputed only when the version has moved. The position below is always
			// recomputed, because it depends on the value and on the track rectangle passed in.
			if ( this.DoesScrollThumbNeedRecalculation( ) )
			{
				// A LargeChange of zero gives no proportion to size the thumb from, so it uses the
				// scroll bar's thickness and comes out square.
				if ( this.LargeChange == 0 )
				{
                    UltraControlBase ultraControlBase = this.owningControl as UltraControlBase;

                    if ( null != ultraControlBase )
                    {
                        if ( this.orientation == Orientation.Vertical )
                            l = ScrollBarLook.GetHorizontalScrollBarHeightResolved( this.owningControl, this.scrollBarLook, ultraControlBase.ComponentRole );
                        else
                            l = ScrollBarLook.GetVerticalScrollBarWidthResolved( this.owningControl, this.scrollBarLook, ultraControlBase.ComponentRole );
                    }
                    else
                    {
                        l = this.orientation != Orientation.Vertical
                         ? this.GetDefaultVerticalScrollBarWidth( )
                         : this.GetDefaultHorizontalScrollBarHeight( );
                    }
				}
				else if ( this.Minimum == this.Maximum )
					l = trackLength;
				else
				{
					// The thumb length is the share one page takes of the whole range. For
					// example, with LargeChange 10, m 91 and a 200 pixel track, s is 10/101 and l
					// is (int)(19.8 + 0.5) = 20.
					float s = this.LargeChange / (float)( m + this.LargeChange );
					l = (int)( trackLength * s + 0.5 );

					// The length is clamped between the minimum thumb extent and the track length.
					// The style's minimum extent is used when the element is alive; otherwise
					// MinimumThumbSize (8) applies.
					ScrollBarUIElement sbEl = this.ScrollBarElement as ScrollBarUIElement;
					if ( null != sbEl )
						l = Math.Min( Math.Max( sbEl.StyleInfo.MinThumbExtentResolved, l ), trackLength );
					else
						l = Math.Min( Math.Max( ScrollBarInfo.MinimumThumbSize, l ), trackLength );
				}

				size = this.orientation == Orientation.Vertical
					? new Size( scrollTrackRect.Width, l )
					: new Size( l, scrollTrackRect.Height );
            
				// Recording the version marks the cached size as current until the next
				// ScrollThumbVersionChanged.
				this.lastScrollThumbSizeVersion = this.scrollThumbSizeVersion;
				this.scrollThumbSize = size;
			}
			else
			{
                size = this.scrollThumbSize;                

				l = this.orientation == Orientation.Vertical ? size.Height : size.Width;
            }
            
			// p is the fraction of the drag range already travelled, capped at 1. When m is 0 the
			// thumb stays at the start, which avoids a division by zero.
			double p = 0;
			if ( m != 0 )
				p = Math.Min( v - min, m ) / (double)m;

			// The thumb moves over the track length minus its own length. For example, with p 0.5,
			// a 200 pixel track and a 20 pixel thumb, it starts at (int)(90 + 0.5) = 90.
			int thumbStart = (int)( p * ( trackLength - l ) + 0.5 );
			// In right-to-left mode a horizontal thumb is mirrored and measured back from the
			// track's right edge. A vertical thumb is placed the same way in both modes.
			Point location = this.RightToLeft != RightToLeft.No ? 
				( orientation == Orientation.Vertical ? new Point( scrollTrackRect.X, scrollTrackRect.Y + thumbStart ) 
				: new Point( scrollTrackRect.Right - ( thumbStart + l ), scrollTrackRect.Y ) ) : 
				( orientation == Orientation.Vertical ? new Point( scrollTrackRect.X, scrollTrackRect.Y + thumbStart ) 
				: new Point( scrollTrackRect.X + thumbStart, scrollTrackRect.Y ) );
			Rectangle r = new Rectangle( location, size );

			Rectangle oldRect = this.lastThumbRect;
			this.lastThumbRect = r;

			// Fire an interface notification (PropChangeInfo) for this property so artists can 
			// redraw the focus rect for the scrollbar thumb.
			// 
			if ( r != oldRect && this.ShowsFocus )
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbRect );

			return this.lastThumbRect;
		}

		#endregion // GetScrollThumbRect

		#region Initialize

		/// <summary>
        /// Invoked by a client to initialize the Scrollbar Min, Max, SmallChange and LargeChange.
		/// This method was added because each of these properties must meet a constraint 
		/// check but does not result in appropriate exception during assignment.
        /// </summary>
        /// <param name="minimum">New value for the Min property.</param>
        /// <param name="maximumDragValue">New value for the Max property.</param>
		/// <param name="smallChange">New value for the SmallChange property.</param>
        /// <param name="largeChange">New value for the LargeChange property.</param>
        public void Initialize( int minimum, int maximumDragValue, int smallChange, int largeChange )
        {
            // The caller supplies the drag maximum, not the scroll Maximum. All arguments are
            // checked before any field is touched, so a throw leaves the state unchanged.
            if ( smallChange < 0 )
                throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_110"), smallChange, SR.GetString("LE_ArgumentOutOfRangeException_115") );

            if ( largeChange < 0 )
                throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112"), largeChange, SR.GetString("LE_ArgumentOutOfRangeException_116") );

            // A drag maximum below the minimum cannot describe any position.
            if ( maximumDragValue < minimum )
                throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_117"), maximumDragValue, SR.GetString("LE_ArgumentOutOfRangeException_118") );

            // This turns the drag maximum back into the scroll Maximum, the inverse of
            // MaximumDragValue. For example, a drag maximum of 91 with LargeChange 10 gives a
            // Maximum of 100. With LargeChange 0 the two are the same.
            int maxScrollValue = largeChange == 0 ? maximumDragValue : maximumDragValue - 1 + largeChange;

            // This can only trigger when the drag maximum plus the page is below the minimum.
            if ( maxScrollValue < minimum )
            {
                string s = SR.GetString( "LE_ArgumentException_185", maxScrollValue );
                throw new ArgumentException( s );
            }


			// The changes are detected before the fields are assigned, so that the notifications
			// below fire only for values that actually changed.
			bool prop1 = this.minimum != minimum;
			bool prop2 = this.maximum != maxScrollValue;
			bool prop3 = this.smallChange != smallChange;
			bool prop4 = this.largeChange != largeChange;

			// The fields are written directly rather than through the properties. This skips the
			// cross-adjustments the Minimum and Maximum setters make, which could throw or reorder
			// values when all four change together.
			this.minimum = minimum;
			this.maximum = maxScrollValue;
			this.smallChange = smallChange;
			this.largeChange = largeChange;

			if ( prop1 || prop2 || prop4 )
				this.ScrollThumbVersionChanged( );

			// Notify the property change after setting all the values,
			// so that count listeners get the correct counts with each
			// event trigger.
			//
            if ( prop1 )
				this.NotifyPropChange( ScrollBarPropertyIds.Minimum );

			if ( prop2 )
				this.NotifyPropChange( ScrollBarPropertyIds.Maximum );

			if ( prop4 )
				this.NotifyPropChange( ScrollBarPropertyIds.LargeChange );

			if ( prop3 )
				this.NotifyPropChange( ScrollBarPropertyIds.SmallChange );

			// Value is clamped against the drag maximum, not Maximum, so the thumb cannot sit past
			// the last full page. Direct assignment raises no ValueChanged event, only the
			// property notification.
			if ( this.scrollValue > maximumDragValue ) 
            {
				this.scrollValue = maximumDragValue;
				this.NotifyPropChange( ScrollBarPropertyIds.Value );
			} 
            else if ( this.scrollValue < minimum ) 
            {
				this.scrollValue = minimum;
				this.NotifyPropChange( ScrollBarPropertyIds.Value );
			}
		}

		/// <summary>
		/// Return the maximum drag value which needs to be calculated from the passed in minimum, maximum and largechange values.
		/// </summary>
		/// <param name="minimum">Minimum</param>
		/// <param name="maximum">Maximum</param>
		/// <param name="largeChange">Large change </param>
		/// <returns>Maximum drag value.</returns>
		public int GetMaximumDragValue( int minimum, int maximum, int largeChange )
		{
			// Sanity checks ...
			//
			if ( largeChange < 0 )
                throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_112"), largeChange, SR.GetString("LE_ArgumentOutOfRangeException_111") );

			// If the range is empty or inverted, the maximum itself is the only reachable value.
			if ( minimum >= maximum )
				return maximum;

			if ( 0 == largeChange )
				return minimum;

			// The page size is capped at the range size, just as the LargeChange getter does. For
			// example, minimum 0, maximum 100 and a page of 10 give 100 - 10 + 1 = 91.
			int c = Math.Min( largeChange, maximum - minimum + 1 );

			return maximum - c + 1;
		}

		#endregion // Initialize

        #region MinMaxButtonPressed

		internal void MinMaxButtonPressed( ScrollButton direction )
		{
            int value = this.Value;

			// In right-to-left mode Left and Right are swapped, so the leftmost button moves
			// toward the end. Up and Down are never swapped.
			direction = this.ToggleDirectionForRightToLeft( direction );
			ScrollEventType sType;
			switch (direction)
			{
				case ScrollButton.Up:
				case ScrollButton.Left:
					value = this.Minimum;
					sType = ScrollEventType.First;
					break;
                case ScrollButton.Down:
				case ScrollButton.Right:
					// Last means the final full page, not Maximum. For example, Maximum 100 and
					// LargeChange 10 give 91.
					value = this.Maximum + 1 - this.LargeChange;
					sType = ScrollEventType.Last;
					break;
                default:
                    value = this.Minimum;
					sType = ScrollEventType.First;
                    break;
			}

            // This clamp guards against a page larger than the range, which would otherwise put
            // the target below Minimum.
            value = Math.Min( Math.Max( value, this.Minimum ), this.Maximum );

            this.OnScrollHelper( sType, value );
		}

		#endregion // MinMaxButtonPressed

		#region SmallIncrement

		internal void SmallIncrement( ScrollButton direction )
		{
            int value = this.Value;
            
            // Added support for right to left scrolling.
            //
            direction = this.ToggleDirectionForRightToLeft( direction );

			ScrollEventType sType;
			switch (direction)
			{
				case ScrollButton.Up:
				case ScrollButton.Left:
					// Only values at or above Minimum are stepped. The clamps below then fix any
					// value the step pushes out of range.
					if ( value >= this.Minimum )
						value -= this.SmallChange;
					
                    sType = ScrollEventType.SmallDecrement;
					break;
                case ScrollButton.Down:
				case ScrollButton.Right:
					if ( value <= this.Maximum )
						value += this.SmallChange;
					
                    sType = ScrollEventType.SmallIncrement;
					break;
                default:
                    if ( value >= this.Minimum )
						value -= this.SmallChange;
					
                    sType = ScrollEventType.SmallDecrement;
                    break;
			}

			// The value is clamped so the thumb never passes the last full page. For example,
			// Maximum 100 and LargeChange 10 keep a step at or beyond 91 at 91. The following
			// clamps keep the result at or above Minimum.
			if ( value > this.Maximum - this.LargeChange )
				value = this.Maximum - this.LargeChange + 1;

            if ( value < this.Minimum )
                value = this.Minimum; 

            value = Math.Min( Math.Max( value, this.Minimum ), this.Maximum );

            this.OnScrollHelper( sType, value );
		}

		#endregion // SmallIncrement

		#region LargeIncrement

		internal void LargeIncrement( ScrollButton direction )
		{
            int value = this.Value;

            // Added support for right to left scrolling.
            //
            direction = this.ToggleDirectionForRightToLeft( direction );
            
            ScrollEventType sType;
			switch( direction )
			{
				case ScrollButton.Up:
				case ScrollButton.Left:
					if ( value >= this.Minimum )
						value -= this.LargeChange;
					
                    sType = ScrollEventType.LargeDecrement;
					break;
				case ScrollButton.Down:
				case ScrollButton.Right:
					if ( value <= this.Maximum )
						value += this.LargeChange;
					
                    sType = ScrollEventType.LargeIncrement;
					break;
				default:
					if ( value >= this.Minimum )
						value -= this.LargeChange;
					
                    sType = ScrollEventType.LargeDecrement;
					break;
			}

			// The clamping matches SmallIncrement. When the page would not move the value, no
			// scroll event is raised at all.
			if ( value > this.Maximum - this.LargeChange )
				value = this.Maximum - this.LargeChange + 1;

            if ( value < this.Minimum )
                value = this.Minimum; 

			value = Math.Min( Math.Max( value, this.Minimum ), this.Maximum );

			if ( this.Value == value )
				return;

            this.OnScrollHelper( sType, value );
		}
        #endregion // LargeIncrement

        #region EndScroll

		internal void EndScroll( )
		{
			// EndScroll reports the current value, so subscribers see the final position. The drag
			// offset is cleared so the next drag does not inherit it.
			this.OnScrollHelper( ScrollEventType.EndScroll, this.Value );

			this.offsetAtStartDrag = 0;
		}

		#endregion // EndScroll

		#region OnScrollHelper

		internal void OnScrollHelper( ScrollEventType type, int newValue )
		{
			ScrollOrientation orientation = this.orientation == Orientation.Vertical ?
				ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll;

            // The old value in the event is the current Value. The new value is only a proposal
            // that OnScroll may see rewritten.
            this.OnScroll( new ScrollEventArgs( type, this.Value, newValue, orientation ) );
		}
        #endregion // OnScrollHelper

		#region StartThumbDrag

        internal void StartThumbDrag( int offsetX, int offsetY )
        {
			// A new drag lifts any earlier suppression left by CancelScroll. The start value is
			// saved so a drag that leaves the capture zone can return to it.
			this.preventScrollNotifications = false;

            this.valueAtStartDrag = this.Value;
			this.thumbDragScrollValue = this.Value;

			this.draggingThumb = true;

			this.offsetAtStartDrag = this.orientation == Orientation.Vertical ? offsetY : offsetX;
            this.OnScrollHelper( ScrollEventType.ThumbTrack, this.Value );

			this.ShowScrollTip( );
        }
        #endregion // StartThumbDrag

        #region ThumbDragMove

        internal void ThumbDragMove( ScrollTrackUIElement trackElement, int x, int y )
        {
			if ( null == trackElement )
				return;

			ScrollBarUIElement scrollbarElement = trackElement.GetAncestor( typeof( ScrollBarUIElement ) ) as ScrollBarUIElement;
			if ( null == scrollbarElement )
			{
				Debug.Assert( false, "If we got here then the code was changed after this code was written." );
				return;
			}

			// Since all the rectangle calculations are done using pre-scaled rectangles, we need to
			// take the zoom factor into account.
			// 
			float zf = scrollbarElement.ControlElement.ZoomFactor;
			Rectangle valueSetZone = scrollbarElement.DrawingRect;            

            Point downPoint = new Point( x, y );
            
            ControlUIElementBase controlElement = scrollbarElement.ControlElement;
            IUltraControl ultraControl = controlElement.UltraControl;

			// The capture zone is the scroll bar widened to 8 times its thickness across the bar
			// and to 2 button sizes along it. Dragging outside the zone snaps back to the value
			// the drag started from.
			if ( this.orientation == Orientation.Vertical )
				valueSetZone.Inflate( 8 * valueSetZone.Width, 2 * ScrollBarLook.GetHorizontalScrollBarHeightResolved( this.owningControl, this.scrollBarLook, ultraControl.ComponentRole ) );
			else
				valueSetZone.Inflate( 2 * ScrollBarLook.GetVerticalScrollBarWidthResolved( this.owningControl, this.scrollBarLook, ultraControl.ComponentRole ), 8 * valueSetZone.Height );

			int valueSet;
			if ( !valueSetZone.Contains( downPoint ) )
			{
				// Outside the zone the scrollbar goes back to the value
				// it had when the drag started
				//
				valueSet = this.valueAtStartDrag;
			}
			else
			{
                Rectangle innerArea = trackElement.DrawingRectInsideBorders;

				int size, range, vertNorm;
				if ( this.orientation == Orientation.Vertical )
				{
					// The grab offset recorded by StartThumbDrag is subtracted, so the thumb keeps
					// the same relation to the cursor as when the drag began.
					downPoint.Y -= this.offsetAtStartDrag;
					// The cached thumb size is unzoomed while the drawing rectangles are zoomed,
					// so the size is scaled to match before it is compared with them.
					size = Utilities.GetZoomedValue( this.scrollThumbSize.Height, zf, false );
					range = innerArea.Height - size;
					vertNorm = downPoint.Y - innerArea.Top;
				}
				else
				{
					downPoint.X -= this.offsetAtStartDrag;
					size = Utilities.GetZoomedValue( this.scrollThumbSize.Width, zf, false );

					if ( this.RightToLeft == RightToLeft.No )
						vertNorm = downPoint.X - innerArea.Left;
					else
						// for right to left align the end of the thumb
						// with the passed in x coord.
						//
						vertNorm = innerArea.Right - downPoint.X - size;
					range = innerArea.Width - size + 1;
				}

				// The pixel offset is clamped to 0 through range, so a point beyond either end
				// yields Minimum or the drag maximum.
				vertNorm = Math.Max( Math.Min( range, vertNorm ), 0 );

				int max = this.Maximum + 1 - this.LargeChange;
				int min = this.Minimum;

				int scrollRange = max - min;

				// This is a linear map from pixels to values, rounded. For example, scrollRange
				// 91, offset 90 and range 180 give (int)(45.5 + 0.5) + Minimum = 46.
				valueSet = (int)( scrollRange * (float)vertNorm / range + .5f ) + this.Minimum;
				
				valueSet = Math.Min( Math.Max( valueSet, this.Minimum ), this.Maximum );
			}

			// Only a real change is reported, so hovering in place raises no repeated ThumbTrack
			// events. Because the comparison is with Value, the same drag value may be reported
			// again if a handler kept Value unchanged.
			if ( valueSet == this.Value )
				return;

			this.thumbDragScrollValue = valueSet;

			// The thumb is repositioned and UpdateHelper forces an immediate repaint, so the thumb
			// follows the mouse while the scroll is still in progress.
			this.NotifyPropChange( ScrollBarPropertyIds.ThumbReposition );
			this.OnScrollHelper( ScrollEventType.ThumbTrack, valueSet );
			if ( null != this.OwningControl )
				UltraControlBase.UpdateHelper( this.OwningControl );
			this.ShowScrollTip( );
        }
        #endregion // ThumbDragMove

        #region EndThumbDrag

        internal void EndThumbDrag()
        {
			// The drag flag is cleared first, so thumb rectangles computed during the
			// ThumbPosition and EndScroll handlers use Value and not the drag value.
			this.draggingThumb = false;

            this.OnScrollHelper(ScrollEventType.ThumbPosition, this.Value );
            this.EndScroll();
			this.ToolTipTool.Hide( );
        }
		#endregion // EndThumbDrag

        #region ToggleDirectionForRightToLeft

        private ScrollButton ToggleDirectionForRightToLeft(ScrollButton direction)
        {
            if (this.RightToLeft == RightToLeft.Yes)
            {
                switch (direction)
                {
                    case ScrollButton.Left:
                        return ScrollButton.Right;
                    case ScrollButton.Right:
                        return ScrollButton.Left;
                }
            }
            return direction;
        }
        #endregion // ToggleDirectionForRightToLeft

		#region OnUserPreferenceChanged

		/// <summary>
		/// Only the Window category affects scroll button metrics. A notification goes out only
		/// when the scaled size actually differs.
		/// </summary>
		private void OnUserPreferenceChanged( object sender, UserPreferenceChangedEventArgs e )
		{
			// We only care about Window preference changed
			// 
			if ( e.Category != UserPreferenceCategory.Window )
				return;
			
            // Use it from the ScaledSystemInformation class which does scaling.
            // 
            Size newButtonSize = ScaledSystemInformation.GetScrollButtonSize( this.owningControl );

            if ( newButtonSize.Width != this.scrollButtonSize.Width ||
                 newButtonSize.Height != this.scrollButtonSize.Height )
            {
                this.scrollButtonSize = newButtonSize;
                this.NotifyPropChange( ScrollBarPropertyIds.ScrollButtonSize );
            }
		}

		#endregion // OnUserPreferenceChanged

		#region InitUserPreferenceChanged

		private void InitUserPreferenceChanged( )
		{
			// The delegate is stored in a field because the sink refers to it only weakly. Without
			// this reference the delegate could be collected and notifications would stop.
			this.userPreferenceChangedHandler = new UserPreferenceChangedEventHandler( this.OnUserPreferenceChanged );
			this.userPreferenceEventSink = new UserPrefChangedEventSink( this.userPreferenceChangedHandler );
		}

		#endregion // InitUserPreferenceChanged

		#region ShouldSerialize

		/// <summary>
		/// Indicates if any property on the object has been modified from its default value.
		/// </summary>
		/// <returns>True if any field of the object has been changed.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerialize( )
		{
			// Serialization is needed when any persisted property differs from its default. The
			// accessible strings count when they are non-null, even if empty.
			return this.ShouldSerializeLargeChange( ) ||
				this.ShouldSerializeMaximum( ) ||
				this.ShouldSerializeMinimum( ) ||
				this.ShouldSerializeOrientation( ) ||
				this.ShouldSerializeSmallChange( ) ||
				this.ShouldSerializeScrollBarLook( ) ||
				this.ShouldSerializeButtonStyle( ) ||
				this.ShouldSerializeValue() ||
				this.ShouldSerializeAutoDisable() ||
							null != this.accessibleDescription || null != this.accessibleName
				|| this.AutoRepeatDelay != AutoRepeatDelayDefault
				|| this.ShouldSerializeViewStyle()
				;
		}

		#endregion // ShouldSerialize
        
		#region Reset

		/// <summary>
		/// Resets the object to default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Reset( )
		{
			this.ResetOrientation( );
			this.ResetButtonStyle( );

			// Widen the range first so that resetting the minimum and the maximum
			// below is not constrained by the current values.
			//
			this.minimum = int.MinValue;
			this.maximum = int.MaxValue;

			this.AutoRepeatDelay = AutoRepeatDelayDefault;

			this.ResetMinimum( );
			this.ResetMaximum( );
			this.ResetValue( );
			this.ResetLargeChange( );
			this.ResetSmallChange( );			
			this.ResetAutoDisable( );

			this.accessibleDescription = null;
			this.accessibleName = null;
		}

		#endregion // Reset

		#region OnDispose

        /// <summary>
        /// Overridden. Called when the ScrollBarInfo is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // The control events hold this object through its delegates. Detaching them keeps the
            // control from reaching a disposed instance.
            if ( null != this.owningControl )
            {
				this.owningControl.EnabledChanged -= this.EnableChangedHandler;
                this.owningControl.RightToLeftChanged -= this.RightToLeftChangedHandler;
                this.owningControl = null;
            }

            if (this.scrollBarLook != null)
            {
				this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
				this.scrollBarLook = null;
            }

			// Dispose the bitmaps we have allocated.
			//
			if ( null != this.office2007HorizontalScrollThumbImage )
				this.office2007HorizontalScrollThumbImage.Dispose( );

			if ( null != this.office2007VerticalScrollThumbImage )
				this.office2007VerticalScrollThumbImage.Dispose( );

			if ( null != this.scenicRibbonHorizontalScrollThumbImage )
				this.scenicRibbonHorizontalScrollThumbImage.Dispose( );

			if ( null != this.scenicRibbonVerticalScrollThumbImage )
				this.scenicRibbonVerticalScrollThumbImage.Dispose( );

			if ( null != this.office2010HorizontalScrollThumbImage )
				this.office2010HorizontalScrollThumbImage.Dispose( );

			if ( null != this.office2010VerticalScrollThumbImage )
				this.office2010VerticalScrollThumbImage.Dispose();

			if (null != this.office2013HorizontalScrollThumbImage)
				this.office2013HorizontalScrollThumbImage.Dispose();

			if (null != this.office2013VerticalScrollThumbImage)
				this.office2013VerticalScrollThumbImage.Dispose();

			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaHorizontalScrollThumbNormalImage );
			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaHorizontalScrollThumbHotTrackedImage );
			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaHorizontalScrollThumbPressedImage );
			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaVerticalScrollThumbNormalImage );
			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaVerticalScrollThumbHotTrackedImage );
			Infragistics.Win.Utilities.DisposeBitmap( ref this.windowsVistaVerticalScrollThumbPressedImage );

            // The try block allows the code to run in the intranet zone.
            //
            try
            {
                // Unhooking the static event may need UI permission. The assertion is made only
                // where allowed, and failures are swallowed so disposal always completes.
                UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
                if ( Utilities.CanAssert )
                    permission.Assert( );

				this.DisposeUserPrefChanged( );

                System.Security.CodeAccessPermission.RevertAssert( );
            }
            catch
            {
            }

            base.OnDispose();
        }
		#endregion // OnDispose

		#region DisposeUserPrefChanged

		private void DisposeUserPrefChanged( )
		{
			if ( null != this.userPreferenceChangedHandler )
			{
				if ( null != this.userPreferenceEventSink )
				{
					this.userPreferenceEventSink.Release( );
					this.userPreferenceEventSink = null;
				}

				this.userPreferenceChangedHandler = null;
			}
		}

		#endregion // DisposeUserPrefChanged

        #region Show, Hide

		/// <summary>
		/// Makes the scrollbar visible
		/// </summary>
        public void Show()
        {
            this.Visible = true;
        }

		/// <summary>
		/// Makes the scrollbar invisible
		/// </summary>
        public void Hide()
        {
            this.Visible = false;
        }

        #endregion // Show, Hide
        
        #region CancelScroll Methods

        /// <summary>
        /// Cancels a currently active scroll operation.
        /// </summary>
        public void CancelScroll( )
        {
            this.CancelScroll( true );
        }

        /// <summary>
        /// Cancels a currently active scroll operation.
        /// </summary>
        /// <param name="preventScrollNotifications">True if the scroll tracking events should be suppressed</param>
        public void CancelScroll( bool preventScrollNotifications )
        {
            // Cancelling does nothing outside a scroll. When suppression is on, the rest of the
            // sequence is dropped by OnScroll until EndScroll arrives.
            if ( !this.IsScrollInProgress )
                return;

            this.preventScrollNotifications = preventScrollNotifications;
            this.scrollCancelled = true;

			this.draggingThumb = false;
 
            this.NotifyPropChange( ScrollBarPropertyIds.CancelScroll );
        }

        #endregion CancelScroll Methods

        #region CreateAccessibilityInstance methods
		
		/// <summary>
        /// Creates an AccessibleObject for this object
        /// </summary>
        /// <returns>An AccessibleObject that represents this scroll bar.</returns>
		public virtual AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, UIElement scrollBarElement )
		{
			return new ScrollBarAccessibleObject( this, parent, scrollBarElement ).AccessibleObject;
		}

		/// <summary>
		/// Creates an AccessibleObject for this object
		/// </summary>
		/// <returns>An AccessibleObject that represents this scroll bar.</returns>
		public virtual AccessibleObject CreateAccessibilityInstance( AccessibleObject parent )
		{
			return this.CreateAccessibilityInstance( parent, null );
		}

		/// <summary>
        /// Creates an AccessibleObject for this object
        /// </summary>
        /// <returns>An AccessibleObject that represents this scroll bar.</returns>
        public AccessibleObject CreateAccessibilityInstance()
        {
			return this.CreateAccessibilityInstance( null );
        }

		#endregion // CreateAccessibilityInstance methods

        #region PerformAction

		/// <summary>
		/// Performs the specified scroll action.
		/// </summary>
		/// <param name="actionCode">Specifies a ScrollBarAction</param>
		/// <returns>Returns true if any action was performed</returns>
        /// <remarks>
        /// <p class="body">This method allows custom code to any of the actions possible on the scrollbar from a UI perspective.
        /// For example, if an outlook bar tab is clicked, the outlook bar will call the PerformAction method to activate
        /// the relevant scrollbar so that the whole view scrolls to a certain tab.</p>
        /// </remarks>
        public bool PerformAction( ScrollBarAction actionCode )
        {
            // call the internal method passing in true so the method
            // fires EndScroll after the action
            //
			return this.PerformAction(actionCode, true);
        }
        #endregion // PerformAction

		#region PerformAction(ScrollBarAction)

		// The track bar and the accessibility support don't want the scroll to be ended
		// after the action, so they pass false for fireEndScroll.
		//
		internal bool PerformAction(ScrollBarAction actionCode, bool fireEndScroll)
		{
			// First and Last map to the min and max buttons, and Small or Large Increment to the
			// down or right buttons, in the bar's own orientation.
			Orientation scrollBarAxis = this.Orientation;
			ScrollButton scrollBarButtonUp = scrollBarAxis == Orientation.Vertical ? ScrollButton.Up : ScrollButton.Left;
			ScrollButton scrollBarButtonDown = scrollBarAxis == Orientation.Vertical ? ScrollButton.Down : ScrollButton.Right;
            
            switch (actionCode)
            {
                case ScrollBarAction.First:
					this.MinMaxButtonPressed(scrollBarButtonUp);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                 case ScrollBarAction.Last:
                this.MinMaxButtonPressed(scrollBarButtonDown);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                case ScrollBarAction.SmallIncrement:
                    this.SmallIncrement(scrollBarButtonDown);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                case ScrollBarAction.SmallDecrement:
                    this.SmallIncrement(scrollBarButtonUp);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                case ScrollBarAction.LargeIncrement:
                    this.LargeIncrement(scrollBarButtonDown);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                case ScrollBarAction.LargeDecrement:
                    this.LargeIncrement(scrollBarButtonUp);
					if ( fireEndScroll )
						this.EndScroll();
                    return true;
                default:
                    return false;
            }
        }

		// Note that the ButtonStyleResolved property is kept for backwards compatibility.
		//
		/// <summary>
		/// Returns the resolved value of the ButtonStyle property.
		/// </summary>
		/// <param name="owningControl"></param>
		/// <returns></returns>
		public UIElementButtonStyle GetButtonStyleResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			ComponentRole componentRole = owningControl.ComponentRole;

			return ScrollBarInfo.GetButtonStyleResolved( 
				this, 
                componentRole,
                null != componentRole ? componentRole.GetRole( "ScrollBarButton" ) : null,
                this.viewStyle );
		}

		internal static UIElementButtonStyle GetButtonStyleResolved( ScrollBarInfo scrollInfo, ComponentRole componentRole, UIRole scrollButtonRole, ScrollBarViewStyle viewStyle )
		{
			// The role value and the control value are combined according to the component role's
			// resolution order. Default means unset, and the final fallback is Button3D.
			object roleValue = null != scrollButtonRole ? scrollButtonRole.GetButtonStyle( componentRole ) : null;
			object controlValue = null != scrollInfo ? scrollInfo.ButtonStyle : null;

			// Without an explicit button style the view style determines it.
			//
			if ( null == controlValue || UIElementButtonStyle.Default == (UIElementButtonStyle)controlValue )
			{
				switch ( viewStyle )
				{
					case ScrollBarViewStyle.Office2007:
					case ScrollBarViewStyle.Office2003:
						controlValue = UIElementButtonStyle.Office2007ScrollbarButton;
						break;
					case ScrollBarViewStyle.WindowsVista:
						controlValue = UIElementButtonStyle.WindowsVistaButton;
						break;
					case ScrollBarViewStyle.ScenicRibbon:
						controlValue = UIElementButtonStyle.ScenicRibbonScrollbarButton;
						break;
					case ScrollBarViewStyle.Office2010:
						controlValue = UIElementButtonStyle.Office2010ScrollbarButton;
						break;
					case ScrollBarViewStyle.Office2013:
						controlValue = UIElementButtonStyle.Office2013ScrollbarButton;
						break;
					case ScrollBarViewStyle.Windows8:
						controlValue = UIElementButtonStyle.Flat;
						break;
				}
			}

			ResolutionOrder order = null != componentRole ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;

			return (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue( order, roleValue, controlValue, UIElementButtonStyle.Default, UIElementButtonStyle.Button3D );
		}
		#endregion // PerformAction(ScrollBarAction)

        #region GetScrollBarLookIfAllocated

        /// <summary>
        /// Returns the ScrollBarLook without allocating it.
        /// </summary>
        /// <returns>The ScrollBarLook or null if it has not been allocated</returns>
        public ScrollBarLook GetScrollBarLookIfAllocated()
        {
            return this.scrollBarLook;
        }
        #endregion // GetScrollBarLookIfAllocated

        #region ShowScrollTip
		
		private void ShowScrollTip( )
		{
			if ( !this.ScrollTipsEnabled )
				return;

			// The tip text defaults to the committed Value, not the value being dragged to. A
			// handler may rewrite it or hide the tip.
			ScrollTipShownEventArgs args = new ScrollTipShownEventArgs( this.scrollValue.ToString( ) );
			this.OnScrollTipShown( args );

			if ( !args.ShowScrollTip )
			{
				if ( null != this.toolTipTool && this.toolTipTool.IsVisible )
					this.toolTipTool.Hide( );

				return;
			}

			Control scrollTipParent = this.OwningControl;

			ToolTip tool = this.ToolTipTool;

			// An AutoPopDelay of 0 keeps the tip up for the whole drag. EndThumbDrag hides it.
			tool.AutoPopDelay = 0;
			tool.ToolTipText = args.ScrollTipText;

			// The tip is positioned once at the cursor when it first appears. Later drags update
			// only its text.
			if ( !tool.IsVisible )
			{
				Point mousePos = Cursor.Position;
				
				Rectangle bounds = scrollTipParent.DisplayRectangle;
				bounds = scrollTipParent.RectangleToScreen( bounds );
				
				bool horzBorder = true, vertBorder = true;

				switch ( this.Orientation )
				{
					// The allowed bounds are doubled across the bar, so the tip can sit beside the
					// scroll bar without being pushed inside the control.
					case Orientation.Vertical:
						bounds.Width = bounds.Width * 2;
						vertBorder = false;
						break;
					case Orientation.Horizontal:
						bounds.Height = bounds.Height * 2;
						horzBorder = false;
						break;
				}

				tool.Show( new Rectangle( mousePos, Size.Empty ), 0, horzBorder, vertBorder, true, bounds, true, true );
			}
		}

		#region ScrollTipsEnabled

		/// <summary>
		/// Gets or sets whether the scroll tool tip should be shown while scrolling with the thumb.
		/// </summary>
		public bool ScrollTipsEnabled
		{
			get
			{
				return this.scrollTipsEnabled;
			}
			set
			{
				if ( this.scrollTipsEnabled == value )
					return;

				this.scrollTipsEnabled = value;

				this.NotifyPropChange( ScrollBarPropertyIds.ScrollTipEnabled );
			}
		}

		#endregion // ScrollTipsEnabled

		#region ToolTipTool

		internal ToolTip ToolTipTool
		{
			get
			{
				// The tool tip is created on first use, when a scroll tip is shown or EndThumbDrag
				// hides it.
				if ( null == this.toolTipTool )
					this.toolTipTool = new ToolTip( OwningControl );

				return this.toolTipTool;
			}
		}

		#endregion // ToolTipTool

		#endregion // ShowScrollTip

		#region EnableChangedHandler

		private EventHandler EnableChangedHandler
		{
			get
			{
				if ( null == this.enableChangedHandler )
					this.enableChangedHandler = new EventHandler( this.OnEnabledChanged );

				return this.enableChangedHandler;
			}
		}

		#endregion // EnableChangedHandler

		#region RightToLeftChangedHandler

		private EventHandler RightToLeftChangedHandler
		{
			get
			{
				if ( null == this.rightToLeftChangedHandler )
					this.rightToLeftChangedHandler = new EventHandler( this.OnRightToLeftChanged );

				return this.rightToLeftChangedHandler;
			}
		}

		#endregion // RightToLeftChangedHandler

		#region SubObjectDisposedHandler

		private SubObjectDisposedEventHandler SubObjectDisposedHandler
		{
			get
			{
				if ( null == this.subObjectDisposedHandler )
					this.subObjectDisposedHandler = new SubObjectDisposedEventHandler( this.OnSubObjectDisposed );

				return this.subObjectDisposedHandler;
			}
		}

		#endregion // SubObjectDisposedHandler

		#region draggingThumb

		/// <summary>
		/// Returns whether the scrollbar thumb is being dragged with mouse.
		/// </summary>
		public bool IsThumbInDrag
		{
			get
			{
				return this.draggingThumb;
			}
		}

		#endregion // draggingThumb

		#region ScrollBarLook

		/// <summary>
		/// Gets or sets appearance properties for the ScrollBar
		/// </summary>
		public ScrollBarLook ScrollBarLook
		{
			get
			{
				// if it has been disposed, create a new one
				//
                if ( this.scrollBarLook == null || this.scrollBarLook.Disposed )
                {
                    if ( this.scrollBarLook != null )
                    {
						this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
						this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
                    }

                    this.scrollBarLook = new ScrollBarLook( this.appearances );

					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed += this.SubObjectDisposedHandler;
                }

                return this.scrollBarLook;
			}
			set
			{
				// Reassigning the same instance is ignored, so handlers are never attached twice.
				if ( object.ReferenceEquals( this.scrollBarLook, value ) )
					return;

				if ( null != this.scrollBarLook )
				{
					this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed -= this.SubObjectDisposedHandler;
				}

				this.scrollBarLook = value;

				if ( null != this.scrollBarLook )
				{
					this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.scrollBarLook.SubObjectDisposed += this.SubObjectDisposedHandler;

					if ( null != this.appearances )
						scrollBarLook.InitializeAppearances( this.appearances );
				}

				// notify change
				//
                this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook );
			}
		}

		/// <summary>
		/// Returns true if any of the properties of the object need to be persisted.
		/// </summary>
		/// <returns>True if any field needs to be persisted.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeScrollBarLook( )
		{
			// An unallocated look holds only defaults and needs no serialization.
			return null == this.scrollBarLook ? false : this.scrollBarLook.ShouldSerialize();
		}

		/// <summary>
		/// Resets the appearance to its default values
		/// </summary>
		public void ResetScrollBarLook()
		{
			if ( null != this.scrollBarLook )
				this.scrollBarLook.Reset();
		}

		#endregion // ScrollBarLook

		#region RightToLeft

		private RightToLeft RightToLeft
		{
			get
			{
				return this.rightToLeft;
			}
		}

		#endregion // RightToLeft

		#region ButtonStyle

		/// <summary>
		/// Used to specify the scrollbutton style used in the UltraScrollBar.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_ScrollBarInfo_P_ButtonStyle") ]         
		[ Infragistics.Shared.LocalizedCategory("LC_Appearance") ] 
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}
			set
			{
				if ( this.buttonStyle != value )
				{
					if ( !Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

					this.buttonStyle = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ButtonStyle );
				}
			}
		}

        /// <summary>
        /// Determines if the button style needs to be serialized
        /// </summary>
        /// <returns>True if button style should be serialized, false if it should not</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeButtonStyle()
		{
			// Default is the unset value, and only explicit styles are persisted.
			return UIElementButtonStyle.Default != this.buttonStyle;
		}

        /// <summary>
        /// Resets the ButtonStyle to the default value
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetButtonStyle()
		{
			this.ButtonStyle = UIElementButtonStyle.Default;
		}

		/// <summary>
		/// Returns the resolved value of the ButtonStyle property.
		/// <para />Note that if the UsingSystemVisualStyles property on the UltraWinScrollBar is true the ButtonStyle property will always be ignored since it comes from the Windows XP Style theme.
		/// <para />Note that if UsingSystemVisualStyles is disabled and if the ButtonStyle is set to Default, the ButtonStyleResolved property will end up returning Button3D as the ButtonStyle.
		/// </summary>
		[System.Obsolete("This property has been deprecated since additional information is required to calculate the resolved value. Use the GetButtonStyleResolved method instead.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElementButtonStyle ButtonStyleResolved
		{
			get
			{
				return UIElementButtonStyle.Default == this.ButtonStyle 
					? UIElementButtonStyle.Button3D
					: this.ButtonStyle;
			}
		}

		#endregion // ButtonStyle

		#region IsScrollCancelled

		/// <summary>
		/// Returns true if the scroll was cancelled.
		/// </summary>
		[Browsable(false)]
		public bool IsScrollCancelled
		{
			get
			{
				return this.scrollCancelled;
			}
		}

		#endregion // IsScrollCancelled

		#region IsScrollInProgress
		/// <summary>
		/// Returns true if a scroll is in progress.
		/// </summary>
		[Browsable(false)]
		public bool IsScrollInProgress
		{
			get
			{
				return this.scrollInProgress;
			}
		}
		#endregion // IsScrollInProgress

		#region AutoDisable


		/// <summary>
		/// Returns or sets set a value indicating if the ScrollBar automantically disables itself if there is no data to scroll.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_AutoDisable") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		public bool AutoDisable
		{
			get
			{
				return this.autoDisable;
			}
			set
			{
				if ( this.autoDisable == value )
					return;

				this.autoDisable = value;
				this.NotifyPropChange( ScrollBarPropertyIds.AutoDisable );
			}
		}
		// ------------------------------------------------------------------------------------
		/// <summary>
		/// Indicates if the Infragistics.Win.UltraWinScrollBar.ScrollBarInfo.AutoDisable property has been changed from its default value.
		/// </summary>
		/// <returns>True if AutoDisable is set</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAutoDisable( )
		{
			// The default is false, so only true is persisted.
			return this.autoDisable;
		}
		// ------------------------------------------------------------------------------------
		/// <summary>
		/// Resets the Infragistics.Win.UltraWinScrollBar.ScrollBarInfo.AutoDisable property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAutoDisable()
		{
			this.AutoDisable = false;
		}
		#endregion
		#region AutoRepeatDelay

		/// <summary>
		/// Returns or sets the time in milliseconds that is required to before scrolling automatically occurs when the mouse is held down on the scroll bar's scroll arrows or pagetrack.
		/// Has no effect on UltraScrollBars but does affect auto-scolling of the grid, scrollable toolbar dock areas and visible list.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_AutoRepeatDelay") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ DefaultValue( AutoRepeatDelayDefault ) ]
		public int AutoRepeatDelay
		{
			get
			{
				return this.autoRepeatDelay;
			}
			set
			{
				if ( this.autoRepeatDelay == value )
					return;

				// Negative delays are rejected. Zero is accepted.
				if ( value < 0 )
					throw new NotSupportedException( SR.GetString("LE_NotSupportedException_113") );
				
				this.autoRepeatDelay = value;
				this.NotifyPropChange( ScrollBarPropertyIds.AutoRepeatDelay );
			}
		}

		#endregion // AutoRepeatDelay

		#region PriorityScrolling

		/// <summary>
		/// Returns or sets a value that indicates whether to do priority scrolling.
		/// </summary>
		[ Shared.LocalizedDescription("LD_ScrollBarInfo_P_PriorityScrolling") ]
		[ Shared.LocalizedCategory("LC_Behavior") ]
		[ DefaultValue( PriorityScrollingDefault ) ]
		public bool PriorityScrolling
		{
			get
			{
				return this.priorityScrolling;
			}
			set
			{
				if ( this.priorityScrolling == value )
					return;

				this.priorityScrolling = value;
				this.NotifyPropChange( ScrollBarPropertyIds.PriorityScrolling );
			}
		}

		#endregion // PriorityScrolling

		#region ForceMouseOverBorders

		internal bool ForceMouseOverBorders
		{
			get
			{
				return this.forceMouseOverBorders;
			}
			set
			{
				this.forceMouseOverBorders = value;
			}
		}

		#endregion // ForceMouseOverBorders

  #region ScrollBarElement

		internal UIElement ScrollBarElement
		{
			get
			{
				return Utilities.GetWeakReferenceTarget( this.scrollBarElement ) as UIElement;
			}
			set
			{
                // The element is held weakly so this state object does not keep a discarded
                // element tree alive. Readers get null once it has been collected.
                this.scrollBarElement = new WeakReference( value );
			}
		}

		#endregion // ScrollBarElement

		#region ThumbRect

		// Returns the last computed thumb rect.
		// 
		internal Rectangle ThumbRect
		{
			get
			{
				return this.lastThumbRect;
			}
		}

		#endregion // ThumbRect

		#region AccessibleName

		/// <summary>
		/// Gets or sets the localizable string used by accessibility client applications
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In some cases it is useful for an application to change the AccessibleName of a UI element to something more appropriate to the context that it is being used. For instance, in a paint program the AccessibleName of a 'Resize' button may be changed to 'Increase Brush Size'. This assures that the text will be localized by the application vendor and will be most meaningful for blind users.
		/// For several UI elements the AccessibleName has been assigned a reasonable default. In cases where it has been exposed as an ambient property, it's default value is a null string.
		/// </para>
		/// </remarks>
		[ DefaultValue( null ) ]
		public string AccessibleName
		{
			get
			{
				return this.accessibleName;
			}
			set
			{
				this.accessibleName = value;
			}
		}

		#endregion // AccessibleName

		#region AccessibleDescription

		/// <summary>
		/// Gets or sets the local string used by accessibility client applications
		/// </summary>
		/// <remarks>
		/// <para class="body">
        /// In some cases it is useful for an application to change the AccessibleDescription of a UI element to something more appropriate to the context that it is being used. 
		/// For several UI elements the AccessibleDescription has been assigned a reasonable default.
		/// </para>
		/// </remarks>
		[ DefaultValue( null ) ]
		public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				this.accessibleDescription = value;
			}
		}

		#endregion // AccessibleDescription

        #region SetFocusOnClick

		/// <summary>
		/// Gets or sets a value indicating if the underlying container should receive focus when scrollbar is clicked/mouse down
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note: </b>This is a property intended for internal usage. It specifies 
		/// if the container of the UltraScrollbar should receive focus when the scrollbar is clicked.</para>
		/// </remarks>
		[ Browsable( false ) ]
        public bool SetFocusOnClick
		{
			get
			{
				return this.autoFocus;
			}
			set
			{
				this.autoFocus = value;
			}
		}		
		#endregion // SetFocusOnClick
        
		#region ViewStyle

		/// <summary>
		/// Gets or sets the view style for the scrollbar.
		/// </summary>
		public ScrollBarViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				if ( this.viewStyle != value )
				{
					if ( !Enum.IsDefined( typeof( ScrollBarViewStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ScrollBarViewStyle));

					this.viewStyle = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ViewStyle );
				}
			}
		}

        /// <summary>
        /// Determines if the ViewStyle needs to be serialized
        /// </summary>
        /// <returns>True if ViewStyle should be serialized, false if it should not</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeViewStyle()
		{
			return ScrollBarViewStyle.Default != this.viewStyle;
		}

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetViewStyle()
		{
			// This writes the field directly, so no ViewStyle change notification is raised.
			this.viewStyle = ScrollBarViewStyle.Default;
		}

		#endregion // ViewStyle

		#region Office2007 Scrollbar source images

		#region Images

		#region Office2007HorizontalScrollThumbImage

		internal Bitmap Office2007HorizontalScrollThumbImage
		{
			get
			{
				if ( null == this.office2007HorizontalScrollThumbImage )
				{
					System.Type basetype = typeof(UltraControlBase);
					// These images are loaded once from the assembly resources that hold
					// UltraControlBase, cached, and disposed in OnDispose. Magenta pixels become
					// transparent.
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream(basetype, "Graphics.UltraScrollBarHorizontalGrip.bmp");
					this.office2007HorizontalScrollThumbImage = new Bitmap(stream);
					this.office2007HorizontalScrollThumbImage.MakeTransparent(Color.Magenta);
				}

				return this.office2007HorizontalScrollThumbImage;
			}
		}

		#endregion // Office2007HorizontalScrollThumbImage

		#region Office2007VerticalScrollThumbImage

		internal Bitmap Office2007VerticalScrollThumbImage
		{
			get
			{
				if ( null == this.office2007VerticalScrollThumbImage )
				{
					System.Type basetype = typeof(UltraControlBase);
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream(basetype, "Graphics.UltraScrollBarVerticalGrip.bmp");
					this.office2007VerticalScrollThumbImage = new Bitmap(stream);
					this.office2007VerticalScrollThumbImage.MakeTransparent(Color.Magenta);
				}

				return this.office2007VerticalScrollThumbImage;
			}
		}

		#endregion // Office2007VerticalScrollThumbImage

		#region ScenicRibbonHorizontalScrollThumbImage

        internal Bitmap ScenicRibbonHorizontalScrollThumbImage
		{
			get
			{
				if ( null == this.scenicRibbonHorizontalScrollThumbImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.ScenicRibbonScrollBarHorizontalThumb.png" );
					this.scenicRibbonHorizontalScrollThumbImage = new Bitmap( stream );
				}

				return this.scenicRibbonHorizontalScrollThumbImage;
			}
		}

		#endregion // ScenicRibbonHorizontalScrollThumbImage

		#region ScenicRibbonVerticalScrollThumbImage

		internal Bitmap ScenicRibbonVerticalScrollThumbImage
		{
			get
			{
				if ( null == this.scenicRibbonVerticalScrollThumbImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.ScenicRibbonScrollBarVerticalThumb.png" );
					this.scenicRibbonVerticalScrollThumbImage = new Bitmap( stream );
				}

				return this.scenicRibbonVerticalScrollThumbImage;
			}
		}

		#endregion // ScenicRibbonVerticalScrollThumbImage

		#region Office2010HorizontalScrollThumbImage

		internal Bitmap Office2010HorizontalScrollThumbImage
		{
			get
			{
				if ( null == this.office2010HorizontalScrollThumbImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					// The Office 2010 and 2013 thumbs reuse the scenic ribbon resources, each as
					// its own Bitmap instance.
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.ScenicRibbonScrollBarHorizontalThumb.png" );
					this.office2010HorizontalScrollThumbImage = new Bitmap( stream );
				}

				return this.office2010HorizontalScrollThumbImage;
			}
		}

		#endregion // Office2010HorizontalScrollThumbImage

		#region Office2010VerticalScrollThumbImage

		internal Bitmap Office2010VerticalScrollThumbImage
		{
			get
			{
				if ( null == this.office2010VerticalScrollThumbImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.ScenicRibbonScrollBarVerticalThumb.png" );
					this.office2010VerticalScrollThumbImage = new Bitmap( stream );
				}

				return this.office2010VerticalScrollThumbImage;
			}
		}

		#endregion // Office2010VerticalScrollThumbImage

		#region Office2013HorizontalScrollThumbImage

		internal Bitmap Office2013HorizontalScrollThumbImage
		{
			get
			{
				if (null == this.office2013HorizontalScrollThumbImage)
				{
					System.Type basetype = typeof(UltraControlBase);
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream(basetype, "Graphics.ScenicRibbonScrollBarHorizontalThumb.png");
					this.office2013HorizontalScrollThumbImage = new Bitmap(stream);
				}

				return this.office2013HorizontalScrollThumbImage;
			}
		}

		#endregion // Office2013HorizontalScrollThumbImage

		#region Office2013VerticalScrollThumbImage

		internal Bitmap Office2013VerticalScrollThumbImage
		{
			get
			{
				if (null == this.office2013VerticalScrollThumbImage)
				{
					System.Type basetype = typeof(UltraControlBase);
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream(basetype, "Graphics.ScenicRibbonScrollBarVerticalThumb.png");
					this.office2013VerticalScrollThumbImage = new Bitmap(stream);
				}

				return this.office2013VerticalScrollThumbImage;
			}
		}

		#endregion // Office2013VerticalScrollThumbImage

		#region WindowsVistaHorizontalScrollThumbImage

		internal Bitmap WindowsVistaHorizontalScrollThumbNormalImage
		{
			get
			{
				if ( null == this.windowsVistaHorizontalScrollThumbNormalImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarHorizontalThumbNormal.png" );
					this.windowsVistaHorizontalScrollThumbNormalImage = new Bitmap( stream );
				}

				return this.windowsVistaHorizontalScrollThumbNormalImage;
			}
		}

		internal Bitmap WindowsVistaHorizontalScrollThumbHotTrackedImage
		{
			get
			{
				if ( null == this.windowsVistaHorizontalScrollThumbHotTrackedImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarHorizontalThumbHotTracked.png" );
					this.windowsVistaHorizontalScrollThumbHotTrackedImage = new Bitmap( stream );
				}

				return this.windowsVistaHorizontalScrollThumbHotTrackedImage;
			}
		}

		internal Bitmap WindowsVistaHorizontalScrollThumbPressedImage
		{
			get
			{
				if ( null == this.windowsVistaHorizontalScrollThumbPressedImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarHorizontalThumbPressed.png" );
					this.windowsVistaHorizontalScrollThumbPressedImage = new Bitmap( stream );
				}

				return this.windowsVistaHorizontalScrollThumbPressedImage;
			}
		}

		#endregion // WindowsVistaHorizontalScrollThumbImage

		#region WindowsVistaVerticalScrollThumbImage

		internal Bitmap WindowsVistaVerticalScrollThumbNormalImage
		{
			get
			{
				if ( null == this.windowsVistaVerticalScrollThumbNormalImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarVerticalThumbNormal.png" );
					this.windowsVistaVerticalScrollThumbNormalImage = new Bitmap( stream );
				}

				return this.windowsVistaVerticalScrollThumbNormalImage;
			}
		}

		internal Bitmap WindowsVistaVerticalScrollThumbHotTrackedImage
		{
			get
			{
				if ( null == this.windowsVistaVerticalScrollThumbHotTrackedImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarVerticalThumbHotTracked.png" );
					this.windowsVistaVerticalScrollThumbHotTrackedImage = new Bitmap( stream );
				}

				return this.windowsVistaVerticalScrollThumbHotTrackedImage;
			}
		}

		internal Bitmap WindowsVistaVerticalScrollThumbPressedImage
		{
			get
			{
				if ( null == this.windowsVistaVerticalScrollThumbPressedImage )
				{
					System.Type basetype = typeof( UltraControlBase );
					Stream stream = basetype.Module.Assembly.GetManifestResourceStream( basetype, "Graphics.WindowsVistaScrollBarVerticalThumbPressed.png" );
					this.windowsVistaVerticalScrollThumbPressedImage = new Bitmap( stream );
				}

				return this.windowsVistaVerticalScrollThumbPressedImage;
			}
		}

		#endregion // WindowsVistaVerticalScrollThumbImage
		
		#endregion // Images

		#endregion // Office2007 Scrollbar source images

		#region Other Nested Classes

		/// <summary>
		/// Class used to subscribe to the statc UserPreferenceChanged event with a 
		/// weak reference.
		/// </summary>
		internal class UserPrefChangedEventSink
		{
			private System.WeakReference handlerRef = null;

			/// <summary>
			/// The static SystemEvents event holds this sink, and the sink holds the handler only
			/// weakly. The ScrollBarInfo can therefore be collected even if Release is never
			/// called.
			/// </summary>
			internal UserPrefChangedEventSink( UserPreferenceChangedEventHandler handler )
			{
				this.handlerRef = new System.WeakReference( handler );
				SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler( this.OnUserPreferenceChanged );
			}
			private void OnUserPreferenceChanged( object sender, UserPreferenceChangedEventArgs e )
			{
				if ( null == this.handlerRef )
					return;

				UserPreferenceChangedEventHandler handler = Utilities.GetWeakReferenceTarget( this.handlerRef ) as UserPreferenceChangedEventHandler;

				// Once the handler has been collected, the sink unhooks itself on the next
				// notification.
				if ( null == handler )
				{
					this.Release( );
					return;
				}

				handler( sender, e );
			}

			private void UnhookUserPreferenceChanged( )
			{
				SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler( this.OnUserPreferenceChanged );
			}

			internal void Release()
			{
				// The reference is cleared before unhooking, so a notification racing with Release
				// finds no handler.
				this.handlerRef = null;

				// The try block allows the code to run in the intranet zone.
				//
				try
				{
					UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
					if ( Utilities.CanAssert )
						permission.Assert( );

					this.UnhookUserPreferenceChanged( );
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Scroll bar accessible object.
		/// </summary>
		public class ScrollBarAccessibleObject : AccessibleObjectWrapper
		{
			#region Nested Item Class

			internal class ScrollBarItemAccessibleObject : AccessibleObjectWrapper
			{
				#region Member Vars

				private ScrollBarAccessibleObject parent;
				private int index;

				#endregion // Member Vars

				#region Constructor

				internal ScrollBarItemAccessibleObject( ScrollBarInfo.ScrollBarAccessibleObject parent, int index )
				{
					this.index = index;
					this.parent = parent;
				}

				#endregion // Constructor

				#region Base Class Overrides

				#region Bounds

				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Gets the bounding rectangle for this object.
				/// </summary>
				public override Rectangle Bounds { get { return this.parent.GetBounds( this.index ); } }
				#endregion Bounds

				#region Control
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Returns the control for this scroll bar.
				/// </summary>
				protected override Control GetMarshallingControl()
				{
					return this.parent.GetMarshallingControl( );
				}
				#endregion Control

				#region Name
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Gets the localizable string used by accessibility client applications
				/// </summary>
				/// <remarks>
				/// <para class="body">
				/// In some cases it is useful for an application to change the AccessibleName of a UI element to something more appropriate to the context that it is being used. For instance, in a paint program the AccessibleName of a 'Resize' button may be changed to 'Increase Brush Size'. This assures that the text will be localized by the application vendor and will be most meaningful for blind users.
				/// For several UI elements the AccessibleName has been assigned a reasonable default. In cases where it has been exposed as an ambient property, it's default value is a null string.
				/// </para>
				/// </remarks>
				public override string Name
				{
					get
					{
						string retVal = base.Name;

						if ( retVal == null )
							retVal = this.parent.GetName( this.index );

						return retVal;
					}
					set { base.Name = value; }
				}
				#endregion Name

				#region Parent
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Gets the parent of an accessible object.
				/// </summary>
				public override AccessibleObject Parent { get { return this.parent.AccessibleObject; } }
				#endregion Parent

				#region Role
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Gets the role of this accessible object.
				/// </summary>
				public override AccessibleRole Role { get { return this.parent.GetRole( this.index ); } }
				#endregion Role

				#region DoDefaultAction
				// ------------------------------------------------------------------------------------
				///<summary>
				///Performs the object's default action.
				///</summary>
				public override void DoDefaultAction()
				{
					this.parent.DoDefaultAction( this.index );
				}
				#endregion DoDefaultAction

				#region GetChildCount
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Returns the number of children belonging to the accessible object.
				/// </summary>
				/// <returns>Always returns 0</returns>
				public override int GetChildCount()
				{
					return 0;
				}
				#endregion GetChildCount
			
				#region Navigate
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Navigates to another accessible object.
				/// </summary>
				public override AccessibleObject Navigate(AccessibleNavigation navdir)
				{
					return this.parent.Navigate( navdir, this.index );
				}
				#endregion Navigate

				#region DefaultAction
				// ------------------------------------------------------------------------------------
				/// <summary>
				/// Gets a string that describes the default action of the object. Not all objects have a default action.
				/// </summary>
				public override string DefaultAction
				{
					get
					{
						return this.parent.GetDefaultAction( this.index );
					}
				}
				#endregion DefaultAction

				#region Description
				///<summary>
				///Returns a description of what the object does.
				///</summary>
				public override string Description
				{
					get
					{
						return this.parent.GetDescription( this.index );
					}
				}
				#endregion Description

				#region State
				///<summary>
				///Returns the state of this accessible object.
				///</summary>
				public override AccessibleStates State
				{
					get
					{
						return this.parent.GetState( this.index );
					}
				}
				#endregion State
				#endregion // Base Class Overrides
			}
			#endregion Nested Item Class

			#region ItemType Enum

			private enum ItemType
			{
				Min,
				Previous,
				PreviousPage,
				Thumb,
				NextPage,
				Next,
				Max
			}

			#endregion // ItemType Enum

			#region Member Vars
			ScrollBarInfo scrollInfo;
			AccessibleObject parent;
			ScrollBarItemAccessibleObject[]	 items;
			ItemType[] itemTypes;
			
			// Cache whether a scroll bar has min max and what scroll bar arrow style it uses
			// and call VerifyItemTypeCache at appropriate places to keep the cache up to 
			// date on demand.
			// 
			private bool hasMinMax;			
			private ScrollBarArrowStyle arrowStyle;
			private UIElement scrollBarElement;
			#endregion Member Vars
			
			#region ScrollBarInfoAccessibleObject
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="scrollInfo">The state of the scroll bar.</param>
			/// <param name="parent">Parent accessible object.</param>
			public ScrollBarAccessibleObject( ScrollBarInfo scrollInfo, AccessibleObject parent ) 
				: this( scrollInfo, parent, null )
			{
			}

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="scrollInfo">The state of the scroll bar.</param>
			/// <param name="parent">Parent accessible object.</param>
			/// <param name="scrollBarElement">The element belonging to the scroll bar.</param>
			public ScrollBarAccessibleObject( ScrollBarInfo scrollInfo, AccessibleObject parent, UIElement scrollBarElement ) 
			{
				this.scrollInfo = scrollInfo;
				this.parent = parent;
				this.scrollBarElement = scrollBarElement;
			}

			#endregion // ScrollBarInfoAccessibleObject

			#region Base Class Overrides

			/// <summary>
			/// Gets the bounding rectangle of the scroll bar.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					UIElement element = this.ScrollBarElement;
					if ( null == element )
						return Rectangle.Empty;

					Control control = element.Control;
					if ( null == control )
						return Rectangle.Empty;

					return control.RectangleToScreen( element.Rect );
				}
			}

			/// <summary>
			/// Returns the control for this scroll bar.
			/// </summary>
			protected override Control GetMarshallingControl( )
			{
				UIElement element = this.ScrollBarElement;
				if ( null != element && !element.Disposed )
					return element.Control;

				// Once the element is gone or disposed, calls are marshalled to the owning
				// control.
				return this.scrollInfo.OwningControl;
			}

			/// <summary>
			/// Gets the localizable string used by accessibility client applications
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// An explicitly set name comes first, then AccessibleName, then a localized
					// default for the orientation.
					if ( null != name && name.Length > 0 )
						return name;

					if ( null != this.scrollInfo.AccessibleName )
						return this.scrollInfo.AccessibleName;

					if ( this.scrollInfo.Orientation == Orientation.Vertical )
						return SR.GetString( "AccessibleNameScrollbar_Vert" );

					return SR.GetString( "AccessibleNameScrollbar_Horz" );
				}
				set { base.Name = value; }
			}

			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				UIElement element = this.ScrollBarElement;
				if ( null != element && !element.Disposed )
					return element.Navigate( navdir );

				return base.Navigate( navdir );
			}

			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					if ( null != this.parent )
						return this.parent;

					UIElement element = this.ScrollBarElement;
					if ( null != element )
					{
						UIElement parentElement = element.Parent;
						if ( null != parentElement )
							return parentElement.AccessibilityInstanceResolved;
					}

					return null;
				}
			}

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.ScrollBar; }
			}

			/// <summary>
			/// Returns the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;
					UIElement element = this.ScrollBarElement;

					// A missing element or one with no visible area is reported as Invisible.
					if ( null == element || element.ClipRect.Size.IsEmpty )
						state |= AccessibleStates.Invisible;

					if ( !this.scrollInfo.EnabledResolved || ( null != element && !element.Enabled ) )
						state |= AccessibleStates.Unavailable;

					if ( this.scrollInfo.ShowsFocus )
					{
						state |= AccessibleStates.Focusable;

						if ( null != element && element.Control.Focused )
							state |= AccessibleStates.Focused;
					}

					return state;
				}
			}

			/// <summary>
			/// Returns a description of what the object does.
			/// </summary>
			public override string Description
			{
				get
				{
					if ( null != this.scrollInfo.AccessibleDescription )
						return this.scrollInfo.AccessibleDescription;

					if ( this.scrollInfo.Orientation == Orientation.Vertical )
						return SR.GetString( "AccessibleDescScrollbar_Vert" );

					return SR.GetString( "AccessibleDescScrollbar_Horz" );
				}
			}

			/// <summary>
			/// Gets or sets the value of the scroll bar.
			/// </summary>
			public override string Value
			{
				get
				{
					return this.scrollInfo.Value.ToString( );
				}
				set
				{
					// The value is parsed in the current culture. The Value setter throws if it is
					// outside the range.
					this.scrollInfo.Value = Convert.ToInt32( value, CultureInfo.CurrentCulture );
				}
			}

			/// <summary>
			/// Returns the accessible child at the specified index.
			/// </summary>
			public override AccessibleObject GetChild( int index )
			{
				// There are 11 slots, the largest possible child count: 3 track parts plus 8
				// buttons with BothAtEachEnd and min and max buttons. Items are created on first
				// request.
				if ( null == this.items )
					this.items = new ScrollBarItemAccessibleObject[11];

				if ( index < 0 || index >= this.GetChildCount( ) )
					return null;

				if ( null == this.items[index] )
					this.items[index] = new ScrollBarItemAccessibleObject( this, index );

				return this.items[index].AccessibleObject;
			}

			/// <summary>
			/// Returns the number of children belonging to the accessible object.
			/// </summary>
			public override int GetChildCount( )
			{
				// The two page areas and the thumb are always there.
				int count = 3;

				ScrollBarLook look = this.scrollInfo.ScrollBarLook;
				if ( null != look )
				{
					UIElement element = this.ScrollBarElement;
					ComponentRole componentRole = ( null != element ) ? element.GetComponentRole( ) : null;
					ScrollBarArrowStyle style = ScrollBarLook.GetScrollBarArrowStyleResolved( look, componentRole );
					int buttonCount = ScrollBarLook.GetShowMinMaxButtonsResolved( look, componentRole ) ? 4 : 2;

					switch ( style )
					{
						case ScrollBarArrowStyle.Default:
						case ScrollBarArrowStyle.BothAtLeftTop:
						case ScrollBarArrowStyle.BothAtRightBottom:
						case ScrollBarArrowStyle.OneAtEachEnd:
							count += buttonCount;
							break;
						case ScrollBarArrowStyle.BothAtEachEnd:
							count += buttonCount * 2;
							break;
					}
				}

				return count;
			}

			#endregion // Base Class Overrides

			#region Private/Internal Properties/Methods

			#region ScrollBarElement

			private UIElement ScrollBarElement
			{
				get
				{
					return this.scrollBarElement != null
						? this.scrollBarElement
						: this.scrollInfo.ScrollBarElement;
				}
			}

			#endregion // ScrollBarElement

			#region VerifyItemTypeCache

			private void VerifyItemTypeCache( )
			{
				UIElement element = this.ScrollBarElement;
                
                ComponentRole componentRole = (null != element) ? element.GetComponentRole() : null;
                ScrollBarArrowStyle arrowStyle = ScrollBarLook.GetScrollBarArrowStyleResolved(this.scrollInfo.ScrollBarLook, componentRole);
                
                bool hasMinMax = ScrollBarLook.GetShowMinMaxButtonsResolved(this.scrollInfo.ScrollBarLook, componentRole);
				
				// The map from index to item type is rebuilt only when the arrow style or the min
				// and max buttons setting changes.
				if ( null != this.itemTypes && this.hasMinMax == hasMinMax && this.arrowStyle == arrowStyle )
					return;

				// With BothAtLeftTop all buttons come before the track, and with BothAtRightBottom
				// all come after it. BothAtEachEnd places a full set at each end; None places no
				// buttons.
				bool prev = true, next = true;
				bool prevsTogether = false;
				switch ( arrowStyle )
				{
					case ScrollBarArrowStyle.BothAtLeftTop:
						prev = true;
						next = false;
						prevsTogether = true;
						break;
					case ScrollBarArrowStyle.BothAtRightBottom:
						prevsTogether = true;
						prev = false;
						next = true;
						break;
					case ScrollBarArrowStyle.BothAtEachEnd:
						prevsTogether = true;
						break;
					case ScrollBarArrowStyle.None:
						next = false;
						prev = false;
						break;
				}

				List<ItemType> itemTypeArray = new List<ItemType>( 6 );

				// Create an index - ItemType map
				if ( prev )
				{
					if ( hasMinMax )
						itemTypeArray.Add( ItemType.Min );

					itemTypeArray.Add( ItemType.Previous );

					if ( prevsTogether )
					{
						itemTypeArray.Add( ItemType.Next );

						if ( hasMinMax )
							itemTypeArray.Add( ItemType.Max );
					}
				}

				itemTypeArray.Add( ItemType.PreviousPage );
				itemTypeArray.Add( ItemType.Thumb );
				itemTypeArray.Add( ItemType.NextPage );

				if ( next )
				{
					if ( prevsTogether )
					{
						if ( hasMinMax )
							itemTypeArray.Add( ItemType.Min );

						itemTypeArray.Add( ItemType.Previous );
					}

					itemTypeArray.Add( ItemType.Next );

					if ( hasMinMax )
						itemTypeArray.Add( ItemType.Max );
				}

				this.itemTypes = itemTypeArray.ToArray( );
				this.arrowStyle = arrowStyle;
				this.hasMinMax = hasMinMax;
			}
			#endregion VerifyItemTypeCache

			#region GetItemType
			private ItemType GetItemType( int index )
			{
				// For indexes above the count this returns an invalid item type. GetName and the
				// other lookups treat that as unknown and return null.
				if ( index > this.GetChildCount( ) )
					return (ItemType)(-1);

				this.VerifyItemTypeCache( );

				return this.itemTypes[index];
			}
			#endregion GetItemType

			#region GetBounds
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Returns the bounding rectangle of the specified item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>Bounding rectangle of the specified item</returns>
			private Rectangle GetBounds( int childIndex )
			{
				UIElement element = this.GetItemElement( childIndex );

				Control marshallingControl = element == null ? null : element.Control;
				if ( null != marshallingControl && marshallingControl.IsHandleCreated )
					return marshallingControl.RectangleToScreen( element.Rect );

				// If we can't figure out the scrollbar's bounding rectangle, return empty
				// rectangle.
				return Rectangle.Empty;
			}
			#endregion GetBounds

			#region GetName
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Returns the name of specified item.
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>Name of the specified item</returns>
			private string GetName( int childIndex )
			{
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;
				int index = childIndex;
				ItemType itemType = this.GetItemType( index );

				switch ( itemType )
				{
					case ItemType.Min:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarMin_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarMin_Horz" );
					case ItemType.Previous:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarPrev_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarPrev_Horz" );
					case ItemType.PreviousPage:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarPrevPage_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarPrevPage_Horz" );
					case ItemType.Thumb:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarThumb_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarThumb_Horz" );
					case ItemType.NextPage:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarNextPage_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarNextPage_Horz" );
					case ItemType.Next:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarNext_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarNext_Horz" );
					case ItemType.Max:
						return vertical
							? SR.GetString ( "AccessibleNameScrollbarMax_Vert" )
							: SR.GetString ( "AccessibleNameScrollbarMax_Horz" );
					default:
						return null;
				}
			}
			#endregion GetName

			#region GetRole
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Return the role of the specified item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>Role of the specified item</returns>
			private AccessibleRole GetRole( int childIndex )
			{
				ItemType itemType = this.GetItemType( childIndex );

				if ( itemType == ItemType.Thumb )
					return AccessibleRole.Indicator;
				else
					return AccessibleRole.PushButton;
			}
			#endregion GetRole

			#region DoDefaultAction
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Perform the default action of an item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			private void DoDefaultAction( int childIndex )
			{
				ItemType itemType = this.GetItemType( childIndex );
				bool vertical		= this.scrollInfo.Orientation == Orientation.Vertical;

				switch ( itemType )
				{
					case ItemType.Min:
					case ItemType.Max:
					{
						// Each default action performs its scroll and then ends it immediately, as
						// a single click would.
						ScrollButton direction = ( ItemType.Min == itemType ) 
							? vertical ? ScrollButton.Up : ScrollButton.Left
							: vertical ? ScrollButton.Down : ScrollButton.Right;
						this.scrollInfo.MinMaxButtonPressed( direction );
						this.scrollInfo.EndScroll( );
						break;
					}
					case ItemType.Previous:
					case ItemType.Next:
					{
						ScrollButton direction = ( ItemType.Previous == itemType ) 
							? vertical ? ScrollButton.Up : ScrollButton.Left
							: vertical ? ScrollButton.Down : ScrollButton.Right;
						this.scrollInfo.SmallIncrement( direction );
						this.scrollInfo.EndScroll( );
						break;
					}
					case ItemType.PreviousPage:
					case ItemType.NextPage:
					{
						ScrollButton direction = ( ItemType.PreviousPage == itemType ) 
							? vertical ? ScrollButton.Up : ScrollButton.Left
							: vertical ? ScrollButton.Down : ScrollButton.Right;
						this.scrollInfo.LargeIncrement( direction );
						this.scrollInfo.EndScroll( );
						break;
					}
					// The thumb has no default action.
					//
					case ItemType.Thumb:
						break;
				}
			}
			#endregion DoDefaultAction

			#region Navigate
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Perform navigation
			/// </summary>
			/// <param name="direction">Accessible navigation value</param>
			/// <param name="childIndex">Index of item.</param>
			/// <returns>Accessible object of the navigation result.</returns>
			private AccessibleObject Navigate( AccessibleNavigation direction, int childIndex )
			{
				int click;
				switch (direction)
				{
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Previous:
						click = -1;
						break;

					case AccessibleNavigation.Down:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Next:
						click = 1;
						break;

					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
					default:
						return null;
				}

				bool vertical		= this.scrollInfo.Orientation == Orientation.Vertical;
				if (vertical)
				{
					if (direction == AccessibleNavigation.Left || direction == AccessibleNavigation.Right)
						return null;
				}

				if (!vertical)
				{
					if (direction == AccessibleNavigation.Up || direction == AccessibleNavigation.Down)
						return null;
				}
				// Navigation moves through children by index, and a move along the wrong axis
				// returns null.
				int newIndex	= childIndex + click;
			
				if (newIndex < 0 || newIndex >= this.GetChildCount())
					return null;

				return this.GetChild(newIndex);
			}
			#endregion Navigate

			#region GetDescription
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Return the description of the item specified
			/// </summary>
			/// <param name="childIndex">Index of the item</param>
			/// <returns>Description of the item specified</returns>
			private string GetDescription( int childIndex )
			{
				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;
				ItemType itemType = this.GetItemType( childIndex );

				switch ( itemType )
				{
					case ItemType.Min:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarMin_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarMin_Vert" );
					case ItemType.Previous:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarPrev_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarPrev_Vert" );
					case ItemType.PreviousPage:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarPrevPage_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarPrevPage_Vert" );
					case ItemType.Thumb:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarThumb_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarThumb_Vert" );
					case ItemType.NextPage:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarNextPage_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarNextPage_Vert" );
					case ItemType.Next:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarNext_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarNext_Vert" );
					case ItemType.Max:
						return !vertical
							? SR.GetString ( "AccessibleDescScrollbarMax_Horz" )
							: SR.GetString ( "AccessibleDescScrollbarMax_Vert" );
					default:
						return null;
				}
			}
			#endregion GetDescription

			#region GetDefaultAction
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Return the name of the default action of the specified item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>Name of default action</returns>
			private string GetDefaultAction( int childIndex )
			{
				ItemType itemType = this.GetItemType( childIndex );

				switch ( itemType )
				{
					case ItemType.Thumb:
						return null;
					default:
						return SR.GetString ( "AccessibleActionPush" );
				}
			}
			#endregion GetDefaultAction

			#region GetItemElement
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Return the element for the specified item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>UIElement for the item</returns>
			private UIElement GetItemElement( int childIndex )
			{
				UIElement elem = this.ScrollBarElement;
				if ( null == elem )
					return null;

				ItemType itemType = this.GetItemType( childIndex );
				if ( itemType == ItemType.Thumb )
				{
					return elem.GetDescendant( typeof( ScrollThumbUIElement ) );
				}

				bool vertical = this.scrollInfo.Orientation == Orientation.Vertical;
				ScrollButton direction = itemType == ItemType.NextPage || itemType == ItemType.Next
					|| itemType == ItemType.Max
					? vertical ? ScrollButton.Down : ScrollButton.Right
						: vertical ? ScrollButton.Up : ScrollButton.Left;

				if ( itemType == ItemType.PreviousPage || itemType == ItemType.NextPage )
				{
					ScrollTrackUIElement ute = elem.GetDescendant( typeof( ScrollTrackUIElement ) ) as ScrollTrackUIElement;
					if ( null == ute )
						return null; 

					foreach ( UIElement e in ute.ChildElements )
					{
						ScrollTrackSubAreaUIElement subArea = e as ScrollTrackSubAreaUIElement;
						if ( null != subArea )
						{
							if ( subArea.Direction == direction )
								return subArea;
						}
					}
				}
				else
				{
					// Check for the arrow style and whether the item is a min max button
					//
					bool hasBoxArrows = childIndex > 3 && this.arrowStyle == ScrollBarArrowStyle.BothAtEachEnd;
					bool isMinMax     = ItemType.Min == itemType || ItemType.Max == itemType;

					foreach ( UIElement e in elem.ChildElements )
					{
						if ( e is ButtonUIElementBase )
						{
							MinMaxButtonUIElement btn = e as MinMaxButtonUIElement;

							if ( isMinMax && null != btn )
							{
								if ( btn.Direction == direction )
								{
									if ( hasBoxArrows )
									{
										hasBoxArrows = false;
										continue;
									}
									else
										return btn;
								}
							}
							else
							{
								if ( !isMinMax )
								{
									ScrollArrowUIElement arrow = e as ScrollArrowUIElement;
									if ( null != arrow && arrow.Direction == direction )
									{
										if ( hasBoxArrows )
										{
											hasBoxArrows = false;
											continue;
										}
										return arrow;
									}
								}
							}
						}
					}
				}
				return null;
			}
			#endregion GetItemElement

			#region GetState
			// ------------------------------------------------------------------------------------
			/// <summary>
			/// Returns the state of the specified item
			/// </summary>
			/// <param name="childIndex">Index of item</param>
			/// <returns>State of the specified item</returns>
			private AccessibleStates GetState( int childIndex )
			{
				// Check for other states pretinent to overall
				// object.
				AccessibleStates state = AccessibleStates.None;
				AccessibleStates parentState = this.State;

				// An item inherits Unavailable from the bar. Items that are hidden or disabled add
				// their own state.
				if ( ( ( parentState & AccessibleStates.Unavailable )
					!= AccessibleStates.None ) )
				{
					state |= AccessibleStates.Unavailable;
				}

				UIElement elem = this.GetItemElement( childIndex );

				// Take the size into account when determining if
				// the element is visible
				//
				if ( elem == null || elem.ClipRect.Size.IsEmpty )
					state |= AccessibleStates.Invisible;
				else if ( !elem.Enabled )
					state |= AccessibleStates.Unavailable;

				if ( ( state & AccessibleStates.Unavailable ) == AccessibleStates.None )
				{
					ItemType itemType = this.GetItemType( childIndex );
					// The thumb is reported as focused whenever the bar shows focus.
					if ( itemType == ItemType.Thumb && this.scrollInfo.ShowsFocus )
						state |= AccessibleStates.Focused;

					ButtonUIElementBase btn = elem as ButtonUIElementBase;
					if ( null != btn )
					{
						if ( btn.IsMouseDownAndOver )
							state |= AccessibleStates.Pressed;
						else if ( btn.IsMouseOver )
							state |= AccessibleStates.HotTracked;
					}
				}

				return state;
			}
			#endregion GetState

			#endregion // Private/Internal Properties/Methods
		}
		#endregion // Other Nested Classes
    }
}
