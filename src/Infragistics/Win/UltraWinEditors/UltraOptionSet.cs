using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// A control for performing single selections out of many options.
    /// </summary>
    /// <remarks>
    /// <p class="body">UltraOptionSet allows users to select a single choice out of many options.  They are similar to UltraCheckEditors, in that the user can click or use the arrow keys to select an item.  Only one item can be selected at a time.  The selected item is stored in the UltraOptionSet's <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.CheckedIndex"/> property.</p>
    /// <p class="body">Like UltraCheckEditors, UltraOptionSets also expose a <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.Value"/> property.  The value represents the data in the current check item.</p>	
    /// <p class="body">By default, an UltraOptionSet will bind to an internal ValueList.  This ValueList can be modified using the <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueList"/> property.  Alternatively the <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DataSource"/> property can be set to an external datasource and <i>optionally</i> the <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DisplayMember"/>, <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueMember"/>, and <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DataMember"/> properties can be set to bind with the external datasource.  <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DataMember"/> is the only required property in this scenario.</p>
    /// <p class="body">Datasources can be external to the Control themselves (e.g., Datasets, Control Arrays, or any IList implementation) or data sources internal to other controls (e.g., other Data-Bound Controls).  If it is desireable to keep an external datasource in sync with the UltraOptionSet (for example, filling a Dataset with the contents of the UltraOptionSet) then on the ValueChanged event of the UltraOptionSet a call to dataSet.AcceptChanges() would (depending on your datasource structure) handle this.</p>
    /// </remarks>
    [Designer("Infragistics.Win.UltraWinEditors.UltraOptionSetControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [DefaultProperty("Items")]
    [DefaultEvent("ValueChanged")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
	[Infragistics.Shared.ProductLicense("UltraOptionSet")]
    [ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraOptionSet.png")]
    [Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet")]
    [DefaultBindingProperty("Value")]
    [LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "Value")]    
    public class UltraOptionSet : UltraControlBase, Infragistics.Win.IProvidesEmbeddableEditor
		, IUltraLicensedComponent, ISupportInitialize
    {
        private const int defaultCheckedIndex = -1;
        private static readonly bool defaultUseMnemonics = false;
        private static readonly object EVENT_VALUECHANGED = new object();
        private static readonly object EVENT_INITIALIZEDATAITEM = new object();

        /// <summary>
        /// Child ids sent with accessibility notifications: 0 when nothing is checked, 2 when the
        /// checked item's control has focus, 1 otherwise.
        /// </summary>
        private const int noneSelected = 0;
        private const int itemSelected = 1;
        private const int itemSelectedAndFocused = 2;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of an UltraOptionSet
        /// </summary>
        public UltraOptionSet()
            : base()
        {
			// Validation failure from a missing file leaves license null instead of failing
			// construction. The IUltraLicensedComponent.License property then returns null. Other
			// exceptions from Validate propagate.
			try
			{
				this.license = System.ComponentModel.LicenseManager.Validate(typeof(UltraOptionSet), this) as Infragistics.Shared.UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
				// Happens when a license has not bene set up for the right
				// version of Infragistics.
			}

            // Without this style, WinForms rejects a transparent BackColor with an
            // ArgumentException.
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// Creates the container that Dispose releases.
			this.InitializeComponent();
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
        }

        #endregion Constructor

        #region ValueChanged

        /// <summary>
        /// Occurs when the value of the control changes.
        /// </summary>
        [Infragistics.Shared.LocalizedDescription("LD_UltraOptionEditor_E_ValueChanged")]
        public event EventHandler ValueChanged
        {
            add { this.Events.AddHandler(EVENT_VALUECHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_VALUECHANGED, value); }
        }

        #endregion ValueChanged

        #region OnKeyDown

        /// <summary>
        /// Called when a key is pressed.
        /// </summary>
        /// <param name="e">Describes key-related event parameters.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Although we are delegating support to the OptionSetEditor, we must call OnKeyDown on the owner
            // before the base class's OnKeyDown.
            this.OwnerInfo.RaiseKeyDown(e);
            base.OnKeyDown(e);
        }

        #endregion OnKeyDown

        #region OnGotFocus

        /// <summary>
        /// Called when the control's focus changes.
        /// </summary>
        /// <param name="e">Standard event parameters</param>
        protected override void OnGotFocus(EventArgs e)
        {
			// We need to forward focus request to the child so that the control is focused.
			this.OptionSetEditor.Focus();

			// Announces focus only after focus has moved to the editor. The call does nothing
			// until the window handle exists.
			OnEditorAccessibleEventOccurred(AccessibleEvents.Focus);

            base.OnGotFocus(e);

            // If none of the check boxes are selected, the base.OnEnter()
            // will set the focused item.Therefore, make sure that all the check boxes are sync'ed to this.
            if (this.UIElement != null)
                this.UIElement.DirtyChildElements(true);
        }

        #endregion OnGotFocus

        #region Dispose

        /// <summary>
        /// Called when the control is being disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

				// The ValueChanged handler is removed before disposing, so the editor cannot call
				// back into this control while it is torn down.
				if (this.optionSetEditor != null)
				{
					this.optionSetEditor.ValueChanged -= this.OptionEditor_ValueChanged;
					this.optionSetEditor.Dispose();
					this.optionSetEditor = null;
				}

				if (this.providedEditor != null)
				{
					this.providedEditor.Dispose();
					this.providedEditor = null;
				}

				// cycle ref
                if (this.mainElement != null)
                {
                    this.mainElement.Dispose();
                    this.mainElement = null;
                }

                // Disposes whichever list is held, including one assigned through the ValueList
                // setter. A later ValueList read creates a new internal list.
                if (this.internalValueList != null)
                {
                    this.internalValueList.Dispose();

                    this.internalValueList = null;
                }
            }
			// Runs last so the members above are released before the base control tears down.
			base.Dispose(disposing);
        }

        #endregion Dispose

        #region OnCreateControl

        /// <summary>
        /// Called after the control has been created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

			// Gives keyboard navigation a starting item once the control exists. An empty item
			// list keeps FocusedIndex at -1.
			if ( this.Items.Count > 0 && this.FocusedIndex == -1 )
            {
				this.FocusedIndex = 0;
            }

            // Resolves BackColor once the control is created, so app style and appearance colors
            // apply from the start.
            SyncBackColor();
        }

        #endregion OnCreateControl

        /// <summary>
		/// Returns the ControlUIElement of the object as a ControlUIElementBase.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property provides access to the control's 'ControlUIElement' more generically, as a ControlUIElementBase. The object returned from this property does not necessarily have the same dimensions as the control itself.</p>
		/// </remarks>
		protected override ControlUIElementBase ControlUIElement
		{
			get 
            {
				// The main element is created on an as needed basis.
				//
                if (this.mainElement == null)                    
				    this.mainElement = new UltraOptionSetUIElement(this);

				return this.mainElement; 
            }
		}

        #region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic character.
        /// </summary>
        /// <param name="ch">Character to process</param>
        /// <returns>true if the character was processed as a mnemonic by the control; otherwise, false.</returns>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permissions.</exception>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode"/>
        /// <IPermission class="System.Security.Permissions.UIPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Window="AllWindows"/>
        /// </PermissionSet>
        [UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char ch)
        {

            // With UseMnemonics off, or when no item matches, the character goes to the base
            // class.
            if (this.UseMnemonics)
            {
                // Items are scanned in order, so when two display texts share a mnemonic the
                // earlier item wins.
                for (int i = 0; i < this.ValueList.ValueListItems.Count; i++)
                {
                    string mnemonicChars = this.ValueList.ValueListItems[i].DisplayText; ;

                    if (Control.IsMnemonic(ch, mnemonicChars))
                    {
                        // The item is checked and focused only if focus could be taken. On failure
                        // the character is reported unhandled without trying the base class.
                        if (this.Focus())
                        {    
                            this.CheckedIndex = i;
                            this.FocusedIndex = i;
                            return true;
                        }
                        return false;
                    }

                }
            }
            return base.ProcessMnemonic(ch);
        }

        #endregion ProcessMnemonic

		#region CreateAccessibilityInstance

		/// <summary>
		/// Constructs the new instance of the accessibility object for this control. Subclasses
		/// should not call base.CreateAccessibilityObject.
		/// </summary>
		/// <returns>AccessibleObject for this instance of the control</returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraOptionSetControlAccessibleObject(this);
		}

		#endregion //CreateAccessibilityInstance

		#region IsInputChar

		// Override IsInputChar to return true on non_alt chars.
		// OnKeyDown and OnKeyPress do not fire if another control has processed the character. 
		/// <summary>
		/// Called when an input character is found.
		/// </summary>
		/// <param name="charCode">Character that was input</param>
		/// <returns>true if it is to be consumed by the control; otherwise, false.</returns>
		protected override bool IsInputChar(char charCode)
		{
			// if the alt key is pressed then return false
			if ( (Control.ModifierKeys & Keys.Alt) == Keys.Alt )
				return false;
			
			// Every character without Alt counts as input, so OnKeyDown and OnKeyPress still fire
			// for it. Alt combinations are left to mnemonic processing.
			return true;
		}

		#endregion IsInputChar

		#region OnLeave

		/// <summary>
		/// Overridden. Called when the focus changes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLeave(EventArgs e)
		{
			this.UIElement.DirtyChildElements();
			base.OnLeave(e);
		}

		#endregion OnLeave

		#region CreateComponentRole

		/// <summary>
		/// Creates and returns a ComponentRole object that is associated with this control.
		/// </summary>
		/// <returns>A ComponentRole instance to be associated with this control.</returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraOptionSet);
		}

		#endregion //CreateComponentRole

		#region BackColor

		/// <summary>
		/// Returns/sets the background color of the control
		/// </summary>
		/// <remarks>
		/// The BackColor works in conjuction with the BackColorInternal property as follows (note: BCI = BackColorInternal):
		/// <list type="bullet">
		/// <item><description>Getting BackColor returns the BackColor set by the developer via the forms designer (or, if not set, the BCI).</description></item>
		/// <item><description>Setting BackColor sets the BCI.<br/>Note: We don't report our appearance's BackColor unless it has been set because if we always report the appearance property, then the classes that expose it will serialize based on if the property has been set and always serialize the appearance bag behind the scenes. This way we can keep the properties safely forwarded to our appearance properties and only serialize when appropriate.</description></item>
		/// <item><description>BCI is declared DesignerSerializationVisibility Hidden, so it will be the BackColor that gets scripted in Windows Form Designer generated code.</description></item>
		/// </list>
		/// </remarks>
		/// <value>Color value</value>
        public override Color BackColor
		{ 
			get
			{
				return base.BackColor;
			}

			set
			{
				// The base setter runs first. BackColorInternal then calls SyncBackColor when the
				// value differs, which may replace base.BackColor with a color resolved from the
				// Appearance or the app style. The getter therefore returns the resolved color,
				// not necessarily the one assigned.
				base.BackColor = value;
				this.BackColorInternal = value;
			}
		}

		#endregion BackColor

		#region OnChangeUICues

        /// <summary>
        /// Called when the ui cues for the window have changed.
        /// </summary>
        /// <param name="e"><see cref="UICuesEventArgs"/> indicating the changes</param>
        protected override void OnChangeUICues(UICuesEventArgs e)
        {
            // pass along to base impl
            base.OnChangeUICues(e);

            // if the keyboard is changed then regenerate our ui elements
            // so the underlined text goes away
            if (e.ChangeKeyboard && this.ControlUIElement != null)
            {
                // make sure the child elements are resynchronized
                // during this layout bounds check
                this.ControlUIElement.DirtyChildElements(true);
            }
        }

		#endregion // OnChangeUICues

		#region ResetMethods

		/// <summary>
		/// Resets the ValueList property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValueList()
		{
			this.ValueList.Reset();
		}

		/// <summary>
		/// Resets the BorderStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
		}

		#endregion ResetMethods

		#region ShouldSerialize Methods

		/// <summary>
		/// Returns if BorderStyle should be serialized
		/// </summary>
		/// <returns>true if the BorderStyle property has been changed, otherwise false.</returns>
		protected bool ShouldSerializeBorderStyle()
		{
			// Only a non-default border style is written out.
			return this.borderStyle != UIElementBorderStyle.Default;
		}

		#endregion ShouldSerialize Methods		

        #region OptionSetEditor 
	
		internal OptionSetEditor OptionSetEditor
		{
			get
			{
				// Created once and wired to OptionEditor_ValueChanged once. Dispose unhooks and
				// drops it, and a later read would create a new one.
				if (this.optionSetEditor == null)
				{
					this.optionSetEditor = new OptionSetEditor(this.OwnerInfo);
					this.optionSetEditor.ValueChanged +=new EventHandler(OptionEditor_ValueChanged);
				}
				return this.optionSetEditor;
			}
		}

        /// <summary>
        /// Keeps Text equal to the selected item's display text. Writing base.Text skips the
        /// overridden Text setter, which would otherwise look the item up and reselect it.
        /// </summary>
        private void OptionEditor_ValueChanged(object sender, System.EventArgs e)
        {
			IValueList list = this.ValueList;
            string text = list.GetText(this.ValueList.SelectedIndex);
            if( this.Text != text )
            {
                base.Text = text;
            }
			
			// Forwards the editor's event arguments unchanged to ValueChanged subscribers.
			EventHandler handler = (EventHandler)this.Events[EVENT_VALUECHANGED];
			if(handler != null)
				handler(this, e);
        }
        #endregion //OptionSetEditor
		
		#region IsDesignMode
		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}
		#endregion IsDesignMode

		#region BorderStyleResolved

		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// When neither the property nor the app style supplies a border style, Inset is
				// used.
				return StyleUtils.GetResolvedBorderStyle( this,
					StyleUtils.GetMainRole( this ),
					this.borderStyle,
					UIElementBorderStyle.Inset );
			}
		}

		#endregion // BorderStyleResolved

		#region ImageTransparentColorResolved

		internal Color ImageTransparentColorResolved
		{
			get
			{
				object cachedValue;

				// Cached per control; the ImageTransparentColor setter clears the cache before
				// rebuilding the elements.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.ImageTransparentColor, out cachedValue ) )
				{
					cachedValue = StyleUtils.CachePropertyValue( this,
						StyleUtils.CachedProperty.ImageTransparentColor,
						this.ImageTransparentColor,
						Color.Transparent,
						Color.Transparent );
				}

				return (Color)cachedValue;
			}
		}

		#endregion // ImageTransparentColorResolved

		#region ShowKeyboardCuesResolved
		internal bool ShouldShowKeyboardCues
		{
			get
			{
				return this.ShowKeyboardCues;
			}
		}
		#endregion ShowKeyboardCuesResolved		

        #region ImageTransparentColor
        /// <summary>
        /// Returns/sets the color to use when drawing the associated image 
        /// since the transparent color will not always be the color used to 
        /// construct the image.
        /// </summary>
        /// <remarks>
        /// <para class="body">This value works in conjunction with the <see cref="System.Windows.Forms.Control.BackColor"/>. If the image drawn in this control has a transparent area in it, use the ImageTransparentColor to indicate to the control how to draw the image when it is disabled and the other color to change the background color.</para>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_UltraTextEditor_P_ImageTransparentColor")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public Color ImageTransparentColor
        {
            get
            {
                return this.transparentColor;
            }
            set
            {
                if (value != this.transparentColor)
                {
                    this.transparentColor = value;

					// Invalidate cached props when properties change
					StyleUtils.DirtyCachedPropertyVals( this );

                    // Tell the child elements to recalculate because the ImageTransparentColor affects the calculated ImageBackground appearance property.
                    this.ControlUIElement.DirtyChildElements(true);

                    this.NotifyPropChange(PropertyID.ImageTransparentColor);
                }
            }
        }		
		#endregion //transparentColor

		#region Value

		/// <summary>
		/// Gets/sets the current selection's DataValue within the UltraOptionSet
		/// </summary>
		/// <remarks>
		/// <p class="body">The Value property gets and sets the current selection's DataValue.</p>
		/// </remarks>
		[Bindable(true)]
		[Browsable(false),  
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Value
		{
			get
			{
				if ( this.CheckedItem == null )
					return null;

				// The checked item's DataValue passes through the data filter in the EditorToOwner
				// direction, so the getter returns the owner-side value.
				return this.OptionSetEditor.GetDataFilteredDestinationValue(
					this.CheckedItem.DataValue, ConversionDirection.EditorToOwner,
					this.OwnerInfo, this );
						
			}
			set
			{
				// Compares with the filtered Value, so assigning what the getter already returns
				// is a no-op and raises nothing.
				if ( object.Equals( this.Value, value ) )
					return;

				ValueListItem oldCheckedItem = this.CheckedItem;

				this.VerifyEditorIsInEditMode( );
				if ( this.OptionSetEditor.IsInEditMode )
				{
					// Value assignment will automatically fire the change
					// notifications.
					//
					this.OptionSetEditor.Value = value;
				}
				else
				{
					int index = -1;
					( (IValueList)this.ValueList ).GetText( value, ref index );
					this.ValueList.SelectedIndex = index;
				}

				// The editor or list does not update CheckState here, so the old and new items are
				// switched explicitly.
				if ( null != oldCheckedItem && oldCheckedItem != this.CheckedItem )
					oldCheckedItem.CheckState = CheckState.Unchecked;

				if ( null != this.CheckedItem )
					this.CheckedItem.CheckState = CheckState.Checked;
					
				// Update the UI Element.
				if ( null != this.UIElement )
					this.UIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.Value);
			}
		}

		#endregion Value

		#region CheckedItem

		/// <summary>
		/// Gets/sets the checked item.
		/// </summary>
		[Browsable(false),  
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueListItem CheckedItem
		{
			get
			{
				// Clamps a stale index first; the ValueListItems lookup below depends on it being
				// -1 or in range.
				this.VerifyCheckedIndex( );
				return this.ValueList.SelectedIndex == -1 ? null : this.ValueList.ValueListItems[ this.ValueList.SelectedIndex ];
			}
			set
			{
				if ( this.CheckedItem == value )
					return;

				ValueListItem oldCheckedItem = this.CheckedItem;

				this.VerifyEditorIsInEditMode( );

				// If we are clearing the CheckedItem, then set
				// the selected index to -1.
				//
				if (null == value && this.CheckedIndex != -1)
				{
					this.ValueList.SelectedIndex = -1;
				}
				else
				{
					// Find the index of the item. We want to make sure that we are setting
					// the checked index to the index of the valuelist item in the collection.
					//
					int index = 0;
					while (index < this.ValueList.ValueListItems.Count)
					{
						// Uses Equals against each item. A value that is not in the list finds no
						// index and leaves the current selection untouched.
						if (this.ValueList.ValueListItems[index].Equals(value))
						{
							this.ValueList.SelectedIndex = index;
							break;
						}
						index++;
					}
				}

				// sync up the selected and focused items
				//
				if (this.FocusedIndex == -1 && this.CheckedIndex > -1)
					this.FocusedIndex = this.CheckedIndex;

				// ok, all went well; update CheckState of ValueListItems in the list
				//
				if (this.CheckedItem == value)
				{
					if (null != oldCheckedItem)
						oldCheckedItem.CheckState = CheckState.Unchecked;

					if (null != this.CheckedItem)
						this.CheckedItem.CheckState = CheckState.Checked;
				}

				this.NotifyPropChange(PropertyID.CheckedItem);
			}
		}

		#endregion CheckedItem

		#region CheckedIndex

		/// <summary>
		/// Returns/Sets the index of the selected item in the ValueList.  Only one index can be selected at a time in an UltraOptionSet.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is the same index as the CheckedIndex of the ValueList property.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_CheckedIndex")]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int CheckedIndex
		{
			get
			{
				// Between BeginInit and EndInit the index is kept aside, because designer code can
				// set CheckedIndex before the items it refers to exist. EndInit applies it once.
				if (this.inInit)
					return this.storedCheckedIndex;

				this.VerifyCheckedIndex( );
				return this.ValueList.SelectedIndex;
			}
			set
			{
				if ( this.CheckedIndex == value )
					return;

				if (this.inInit)
				{
					this.storedCheckedIndex = value;
					return;
				}

				this.VerifyEditorIsInEditMode( );

				ValueListItem oldCheckedItem = this.CheckedItem;

				if ( this.OptionSetEditor.IsInEditMode )
				{
					object v;

					// In edit mode an out-of-range index maps to a null value. For example, with 3
					// items, index 3 or -5 gives null, and index 2 gives the third item's
					// DataValue.
					if ( value != -1 && value <= this.Items.Count - 1 )
						v = this.ValueList.ValueListItems[ value ].DataValue;
					else
						v = null;

					// Value assignment will automatically fire the change
					// notifications.
					//
					this.OptionSetEditor.Value = v;
				}
				else if ( value != this.ValueList.SelectedIndex )
				{
					this.ValueList.SelectedIndex = value;
					
					// The editor is bypassed on this branch, so ValueChanged is raised here
					// directly with EventArgs.Empty.
					EventHandler handler = (EventHandler)this.Events[EVENT_VALUECHANGED];
					if(handler != null)
					{
						EventArgs e = EventArgs.Empty;
						handler(this, e);
					}		
				}
				if (this.FocusedIndex == -1 && this.CheckedIndex > -1)
					this.FocusedIndex = this.CheckedIndex;

				// make sure the value really got set before updating
				// the check states of the items
				//
				if ( this.CheckedIndex == value )
				{
					if ( null != oldCheckedItem )
						oldCheckedItem.CheckState = CheckState.Unchecked;

					if ( null != this.CheckedItem )
						this.CheckedItem.CheckState = CheckState.Checked;
				}

                this.NotifyPropChange(PropertyID.CheckedIndex);
			}
		}

		#endregion CheckedIndex

		#region FocusedIndex

		/// <summary>
		/// Returns/sets the index of the item that has focus.
		/// </summary>
		[Browsable(false),  
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FocusedIndex
		{
			// The focused item lives on the editor; this control only forwards it and announces
			// changes.
			get { return this.OptionSetEditor.FocusedIndex; }
			set
			{
				if ( this.FocusedIndex == value )
					return;

				this.OptionSetEditor.FocusedIndex = value;

				this.NotifyPropChange(PropertyID.FocusedIndex);
			}
		}

		#endregion FocusedIndex

		#region Items

		/// <summary>
		/// A collection of the available options to choose in the UltraOptionSet.
		/// </summary>
		/// <remarks>
		/// <p class="body">Items represents the ValueListItems collection of the UltraOptionSet's ValueList.</p>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_Items")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Editor("Infragistics.Win.UltraWinEditors.ItemsUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ValueListItemsCollection Items
		{
			get { return this.ValueList.ValueListItems; }
		}

		#endregion Items

		#region ValueList

		/// <summary>
		/// Gets/sets the UltraOptionSet's ValueList.
		/// </summary>
		/// <remarks>
		/// <p class="body">By default, an UltraOptionSet will bind to an internal ValueList.  This ValueList can be modified using the ValueList property.  Alternatively the <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.DataSource"/> property can be set to an external datasource and <i>optionally</i> the <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DisplayMember"/>, <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueMember"/>, and <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DataMember"/> properties can be set to bind with the external datasource.  DataMember is the only required property in this scenario.</p>
		/// <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.DataMember"/>
		/// <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DisplayMember"/>
		/// <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueMember"/>
		/// <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.DataSource"/>
		/// </remarks>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValueList ValueList 
		{
			get 
			{ 
				// Created lazily on first read. Every path that touches Items, CheckedIndex or the
				// check states therefore ends up with a BindableValueList that uses this control
				// as its binding context.
				if (null == this.internalValueList)
				{
					BindableValueList bindableValueList = new BindableValueList();

					// Assign the binding control.
					// 
					bindableValueList.BindingContextControl = this;
					bindableValueList.InitializeDataItem += this.OnBindableValueListInitializeDataItem;

					this.internalValueList = bindableValueList;

					( (IValueList)this.internalValueList ).Activate( this.OptionSetEditor );

					this.internalValueList.ListChanged +=new ValueListChangedEventHandler(this.ValueList_ListChanged);
					this.internalValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					ICheckedItemList checkedItemList = this.internalValueList;
					checkedItemList.CheckStateChanged += new EditorCheckedListSettings.CheckStateChangedHandler( this.valueList_CheckStateChanged );
				}
				return this.internalValueList; 
			}
			set 
			{ 
                // Throw an exception if the control is currently bound
                //
				if ( this.IsBound )
					throw new System.InvalidOperationException( Infragistics.Shared.SR.GetString("LE_UltraOptionSet_ValueList_NotWhenBound") );

				// Only if the valuelist is changing
				//
				if ( this.internalValueList == value ) 
					return;

                // Unwire events if the old valuelist is not null
                //
                if ( this.internalValueList != null )
                {
					// The old list is only unhooked here. It is not deactivated or disposed, so it
					// stays usable by whoever else holds it.
					this.internalValueList.ListChanged -= new ValueListChangedEventHandler(this.ValueList_ListChanged);

					this.internalValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					ICheckedItemList checkedItemList = this.internalValueList;
					if ( null != checkedItemList )
						checkedItemList.CheckStateChanged -= new EditorCheckedListSettings.CheckStateChangedHandler( this.valueList_CheckStateChanged );

					if ( this.internalValueList is BindableValueList )
						this.BindableValueList.InitializeDataItem -= this.OnBindableValueListInitializeDataItem;
                }

                // Wire events if the new valuelist is not null
                //
                if ( value != null )
                {
					this.internalValueList = value;

					( (IValueList)this.internalValueList ).Activate( this.OptionSetEditor );

					this.internalValueList.ListChanged += new ValueListChangedEventHandler(this.ValueList_ListChanged);

					this.internalValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					ICheckedItemList checkedItemList = this.internalValueList;
					if ( null != checkedItemList )
						checkedItemList.CheckStateChanged += new EditorCheckedListSettings.CheckStateChangedHandler( this.valueList_CheckStateChanged );

					if ( this.internalValueList is BindableValueList )
						this.BindableValueList.InitializeDataItem += this.OnBindableValueListInitializeDataItem;
                }
				else
				{
					this.internalValueList = value;
				}

				// Reset to nothing
				this.CheckedItem = null;

				// Update the UI Element.
				this.ControlUIElement.DirtyChildElements( true );
				this.NotifyPropChange(PropertyID.ValueList);
			}
		}

		#endregion ValueList

		#region ItemAppearance

		/// <summary>
		/// Returns/Sets the appearance of the displayed items in the UltraOptionSet.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_ItemAppearance")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public AppearanceBase ItemAppearance
		{
			get{ return this.ValueList.Appearance; }
			set
			{
				if ( this.ItemAppearance == value )
					return;

				// set the valuelist appearance
				//
				if ( value != this.ValueList.Appearance )
					this.ValueList.Appearance = value;
				
				this.NotifyPropChange(PropertyID.ItemAppearance);
			}
		}

		#endregion ItemAppearance

		#region Appearance

		/// <summary>
		/// An AppearanceHolder which holds and resolves the actual Appearance. Only valid for Appearance that are collection owners.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_Appearance")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get 
			{

				// Reading Appearance creates the holder. HasAppearance checks the holder, so a
				// read alone does not make the control report an appearance.
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();

					// wire the new properties' events
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
					
				return this.appearanceHolder.Appearance; 
			}
			set
			{
				// don't do anything if the appearance is the same
				if (this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || ( value != this.appearanceHolder.Appearance ) )
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();

						// wire the new properties' events
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					this.appearanceHolder.Appearance = value;

					// make sure the back color of this control matches the appearance
					this.SyncBackColor();

					this.NotifyPropChange(PropertyID.Appearance);
				}
			} 
		}

		/// <summary>
		/// Indicates whether the appearance has been set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get{ return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}
		#endregion Appearance	

		#region BorderStyle
	
		/// <summary>
		/// Returns/sets the border style for the UltraOptionSet
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_BorderStyle")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get  
			{ 
				return this.borderStyle;
			}

			set 
			{ 
				if ( value != this.borderStyle )
				{
					// Undefined enum values throw InvalidEnumArgumentException. The check runs
					// only when the value differs from the current one.
					if ( !Enum.IsDefined(typeof(UIElementBorderStyle), value) )
						throw new InvalidEnumArgumentException("BorderStyle", (int)value, typeof(UIElementBorderStyle));

					this.borderStyle = value;
					// update the element & notify property changed listeners

					this.ControlUIElement.DirtyChildElements();
					this.NotifyPropChange(PropertyID.BorderStyle);
				}
			}
		}

		#endregion BorderStyle

        #region IsInputKey

        /// <summary>
        /// Processes a key message and generates the appropriate control events.
        /// </summary>
        /// <param name="keyData">One of the Keys values that represents the key to process.</param>
        /// <returns>true if the key is an input key; otherwise, false.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // The option set editor determines which keys, such as the arrow keys,
            // are handled by the control.
            return this.OptionSetEditor.IsInputKey(keyData);
        }

        #endregion IsInputKey

		#region UseMnemonics

		/// <summary>
		/// Returns/sets a value indicating whether a control's text may contain an ampersand character (&amp;) to indicate a Windows mnemonic.
		/// </summary>
		/// <remarks>
		/// <p>If this property is true, then the control is aware that its text may contain an ampersand that is to be interpreted as a Windows mnemonic character and that it should handle processing the keys associated with the mnemonic by forcing focus to a specified location.</p>
		/// <seealso cref="UltraCheckEditor.Text"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_UseMnemonics")]
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool UseMnemonics
		{
			get
			{
				return this.useMnemonics;
			}
			set
			{
				if ( value != this.useMnemonics )
				{
					this.useMnemonics = value;

					this.NotifyPropChange(PropertyID.UseMnemonics);
                
						
					if (this.UIElement != null)
						this.UIElement.DirtyChildElements(true);

				}
			}
		}

        /// <summary>
        /// Returns True if <see cref="UseMnemonics"/> should be serialized
        /// </summary>
		/// <returns>true if the UseMnemonics property has been changed (default value false), otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeUseMnemonics()
		{
			// Serialized only when different from the default false.
			return !(this.UseMnemonics == UltraOptionSet.defaultUseMnemonics);
		}

		/// <summary>
		/// Resets the <see cref="UseMnemonics"/> property to it's default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUseMnemonics()
		{
			this.UseMnemonics = UltraOptionSet.defaultUseMnemonics;
		}

		#endregion UseMnemonics

		#region BackColorInternal

		/// <summary>
		/// Used by the designer to persist the BackColor property when it is set to the most common color it is to be set to.
		/// </summary>
		/// <remarks>
		/// <p class="body">The BackColorInternal property can be used to programmatically inspect the 'raw' background color assigned by design time.</p>
		/// <p class="body">The BackColor works in conjuction with the BackColorInternal property as follows (note: BCI = BackColorInternal):
		/// <list type="bullet">
		/// <item><description>Getting BackColor returns the BackColor set by the developer via the forms designer (or, if not set, the BCI).</description></item>
		/// <item><description>Setting BackColor sets the BCI.<br/>Note: We don't report our appearance's BackColor unless it has been set because if we always report the appearance property, then the classes that expose it will serialize based on if the property has been set and always serialize the appearance bag behind the scenes. This way we can keep the properties safely forwarded to our appearance properties and only serialize when appropriate.</description></item>
		/// <item><description>BCI is declared DesignerSerializationVisibility Hidden, so it will be the BackColor that gets scripted in Windows Form Designer generated code.</description></item>
		/// </list>
		/// </p>
		/// </remarks>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[System.ComponentModel.DefaultValueAttribute(typeof(System.Drawing.Color), "")]
		public Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				// The DefaultValue of an empty color means an unset BackColorInternal is not
				// serialized. Any change resolves BackColor again.
				if ( value != this.backColorInternal )
				{
					this.backColorInternal = value;

					this.SyncBackColor();
				}
			}
		}

		#endregion //BackColorInternal

		#region OnLeaveEditor

		/// <summary>
		/// Called when an embeddable editor is being exited.
		/// </summary>
		/// <param name="editor">The associated EmbeddableEditorBase</param>
		public void OnLeaveEditor( EmbeddableEditorBase editor )
		{
			if (this.OptionSetEditor.IsInEditMode)
			{
				// Pass in true for discardValue so the changes are not reverted.
				//
                Editor.ExitEditMode(false, true);

				this.ControlUIElement.DirtyChildElements();
			}
		}

		#endregion //OnLeaveEditor	

		#region OwnerInfo

		// Returns the embeddable editor's owner info.
		//
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal EmbeddableEditorOwnerBase OwnerInfo
		{
			get
			{
				if ( null == this.ownerInfo )
					this.ownerInfo = new UltraOptionSetControlOwnerInfo( this );

				return this.ownerInfo;
			}
		}

		#endregion // OwnerInfo

		#region Editor

        /// <summary>
        /// A provided editor for option set functionality.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable (false),
        EditorBrowsable( EditorBrowsableState.Advanced)]
        public Infragistics.Win.EmbeddableEditorBase Editor
        {
			get
			{
				// A clone with the same owner, so it is a separate instance from OptionSetEditor.
				// Settings that both must honor, such as DataFilter and touch metrics, are pushed
				// to each.
				if ( null == this.providedEditor )
					this.providedEditor = this.OptionSetEditor.Clone( this.OwnerInfo ) as OptionSetEditor;

				return this.providedEditor;
			}
        }

		#endregion Editor

		#region ResolveItemAppearance

		/// <summary>
        /// Used to reuqest the resolution of the unresolved appearance data for the items in this instance.
		/// </summary>
		/// <param name="appearance">An instance of an <see cref="AppearanceData"/> structure that is to have its members resolved.  </param>
		/// <param name="requestedProps">A value of <see cref="AppearancePropFlags"/> used to determine which properties of the <see cref="AppearanceData"/> should be resolved.</param>
		public void ResolveItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The value list appearance is merged before the control Appearance, so item settings
            // take precedence for the properties they set.
            if ( this.ValueList.HasAppearance )
                this.ValueList.Appearance.MergeData(ref appearance, ref requestedProps);

			if ( this.HasAppearance )
			{
				// save off the image stuff so that it doesn't get overridden
				AppearancePropFlags originalFlags = requestedProps 
					& (AppearancePropFlags.ImageBackground 
					| AppearancePropFlags.BackGradientStyle
					| AppearancePropFlags.ImageBackgroundDisabled 
					);

				requestedProps &= ~AppearancePropFlags.ImageBackground;
				this.Appearance.MergeData(ref appearance, ref requestedProps );

				// Puts back whichever of the three bits were requested, even if the control
				// Appearance resolved them. BackGradientStyle and ImageBackgroundDisabled
				// therefore stay requested for later resolution.
				requestedProps |= originalFlags;
			}


			// Fallback alignment applies only to properties still requested and not set by either
			// appearance: text Left/Middle, images Left/Middle.
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
        
			if (( requestedProps & AppearancePropFlags.ImageHAlign ) != 0  &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.ImageHAlign;
			}
        

			if (( requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.ImageVAlign;
			}
			
		}

		#endregion //ResolveItemAppearance

        #region ResolveAppearance
        /// <summary>
        /// Used to reuqest the resolution of the unresolved appearance data for this instance.
        /// </summary>
        /// <param name="appearance">An instance of an <see cref="AppearanceData"/> structure that is to have its members resolved.  </param>
        /// <param name="requestedProps">A value of <see cref="AppearancePropFlags"/> used to determine which properties of the <see cref="AppearanceData"/> should be resolved.</param>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
			// Use resolution order and don't resolve the "Disabled" color properties because
			// we do that below w/ an appearance.
			//
			ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder( this );
			UIRole mainRole = StyleUtils.GetMainRole( this );

			// The app style is applied before or after the control Appearance depending on the
			// resolution order. A role is consulted only when one exists.
			if ( orderInfo.UseStyleBefore && null != mainRole )
				mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if (this.HasAppearance && orderInfo.UseControlInfo )
                this.Appearance.MergeData(ref appearance, ref requestedProps );
            
			if ( orderInfo.UseStyleAfter && null != mainRole )
				mainRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Disabled colors are resolved last. They default to SystemColors.Control and
            // ControlDark only when nothing above set them.
            if ( ( requestedProps & AppearancePropFlags.BackColorDisabled ) != 0                  &&
                ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
            {
                appearance.BackColorDisabled = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColorDisabled;
            }


            if ( ( requestedProps & AppearancePropFlags.ForeColorDisabled ) != 0                  &&
                ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
            {
                appearance.ForeColorDisabled = SystemColors.ControlDark;
                requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
            }
        }

        #endregion ResolveAppearance

		#region SubObjectPropChangeHandler

		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Cached so every subscription and removal made by this control uses the same
				// delegate instance.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		protected void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// If the DataValue of the checked item changes, the selection is cleared, because
			// Value would otherwise change silently.
			PropChangeInfo trigger = propChangeInfo.FindTrigger( null ); 
			if ( trigger.PropId.Equals( ValueListPropIds.DataValue ) )
			{
				ValueListItem valueListItem = trigger.Source as ValueListItem;
				if ( null != valueListItem && this.CheckedItem == valueListItem )
					this.CheckedItem = null;
			}

			// Redraws and property-change notifications are held back until the control is
			// created. The DataValue check above runs regardless.
			if (this.Created)
			{
				PropertyID propID = PropertyID.Appearance;

				if (this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance)
					this.ControlUIElement.DirtyChildElements();

				// Changes coming from the ValueList are reported as PropertyID.ValueList;
				// everything else is reported as Appearance.
				if ( propChangeInfo.Source == this.ValueList )
				{
					propID = PropertyID.ValueList;
					this.ControlUIElement.DirtyChildElements();
				}
				this.NotifyPropChange( propID, propChangeInfo );
			}
		}

		#endregion SubObjectPropChangeHandler	
    
		#region ShouldSerializeAppearance

		/// <summary>
		/// Returns whether to serialize the Appearance property.
		/// </summary>
        /// <returns>True if any of the properties of the appearance object have been set and the Appearance property [is not null and the HasAppearance property is true], otherwise False.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

        #endregion ShouldSerializeAppearance

		#region ResetAppearance

		/// <summary>
		/// Resets the Appearance property to its default value by releasing all of the values cached in the AppearanceHolder.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange(PropertyID.Appearance);
                
                // Need to redraw the control after resetting
                // the property
                Invalidate();                
			}
		}

		#endregion ResetAppearance		

		#region ShouldSerializeItemAppearance

		/// <summary>
		/// Returns whether to serialize the ItemAppearance property.
		/// </summary>
        /// <returns>True if any of the properties of the appearance object have been set and the Appearance property [is not null and the HasAppearance property is true], otherwise False.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeItemAppearance()
		{
			return this.ValueList.HasAppearance && this.ValueList.Appearance.ShouldSerialize();
		}

		#endregion ShouldSerializeItemAppearance

		#region ResetItemAppearance

		/// <summary>
		/// Resets the ItemAppearance property to its default value by releasing all of the values cached in the valuelist's AppearanceHolder.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemAppearance()
		{
			if (this.ValueList.HasAppearance)
			{
				this.ValueList.ResetAppearance();

				this.NotifyPropChange(PropertyID.ItemAppearance);
                
                // Need to redraw the control after resetting
                // the property
                Invalidate();                
			}
		}

		#endregion ResetItemAppearance		

		#region GetItemText

		/// <summary>
		/// Returns the item text based on the object passed in. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used to retrieve the DisplayText of a ValueListItem in the UltraOptionSet.  A trivial example would be a ValueListItem with the DataValue "1" and DisplayText "Monday" - passing in "1" would return "Monday".  This is most useful for complex ValueList scenarios where multiple items could share the same DataValue but have seperate DisplayText.</p>
		/// </remarks>
		/// <param name="item">The dataValue of the item to retrieve.</param>
		/// <returns>A string for the corresponding item text.</returns>
		public string GetItemText(object item)
		{
			return this.ValueList.GetItemText( item );
		}

		#endregion GetItemText

		#region Private Methods

		#region VerifyCheckedIndex
		private void VerifyCheckedIndex()
		{
			// Items can be removed while SelectedIndex stays put. For example, with 3 items left
			// and SelectedIndex 3, it becomes -1, so CheckedItem never indexes past the end.
			if ( this.ValueList.SelectedIndex >= this.ValueList.ValueListItems.Count )
				this.ValueList.SelectedIndex = -1;
		}
		#endregion VerifyCheckedIndex

		#region ResyncValueListContents
	
		private void ResyncValueListContents()
		{
			if ( null != this.internalValueList )
			{
				// The selected item is remembered before the resync so it can be found again if it
				// moved. If it is gone, SelectedIndex stays as the resync left it, and
				// VerifyCheckedIndex clears it if it is past the end.
				ValueListItem old = this.ValueList.SelectedItem;
				this.internalValueList.ReSyncContents();

				// adjust selected index in case the item that was
				// selected moved
				//
				for (int i = 0; i < this.ValueList.ValueListItems.Count; i++)
				{
					if (this.ValueList.ValueListItems[i].Equals(old))
					{
						this.ValueList.SelectedIndex = i;
						break;
					}
				}
			}
		}

		#endregion // ResyncValueListContents

		#region VerifyEditorIsInEditMode
		// <summary>
		// Verifies that the value editor is in edit mode.
		// </summary>
		// <remarks>
		// Forces the editor control into edit mode. Force cell into edit mode will cause the
		// sub elements to recreate themselves which is the reason we have to call this whenever
		// any of the embeddable editor properties get hooked into.
		// </remarks>
		private void VerifyEditorIsInEditMode()
		{	
			// Skips the rebuild when the editor is already editing; rebuilding would recreate the
			// sub elements for nothing.
			if( this.OptionSetEditor.IsInEditMode )
				return;

			if ( null != this.UIElement )
			{
				// Dirty, then verify recursively, so the element tree is rebuilt now rather than
				// on the next paint.
				this.UIElement.DirtyChildElements( false );
				this.UIElement.VerifyChildElements( true );
			}
		}
		#endregion VerifyEditorIsInEditMode

		#endregion Private Methods	

		#region OnAppStyleChanged

		internal void OnAppStyleChanged( )
		{
			this.SyncBackColor( );
		}
		#endregion OnAppStyleChanged

		#region SyncBackColor

		private void SyncBackColor()
		{
            // Assigns base.BackColor rather than BackColor. The overridden setter writes
            // BackColorInternal, whose setter calls back into this method, so going through the
            // override would recurse. The result comes from the UltraOptionSet role, the
            // resolution order, the Appearance (only when set) and BackColorInternal.
            base.BackColor = Infragistics.Win.Utilities.ResolveControlBackColor(               
                StyleUtils.GetRole(this, StyleUtils.Role.UltraOptionSet), 
                StyleUtils.GetResolutionOrder(this),
                this.HasAppearance ? this.Appearance : null,
                this.BackColorInternal
                );
        }
		
		#endregion //SyncBackColor

        #region ValueList_ListChanged

        private void ValueList_ListChanged(object sender, ValueListChangedEventArgs e)
        {
            // Ignored until the main element exists; the first layout reads the list contents
            // anyway.
            if ( null != this.mainElement && null != this.internalValueList)
            {
                  this.ResyncValueListContents();
                  this.mainElement.DirtyChildElements(true);
            }
        }

        #endregion // ValueList_ListChanged	 

		#region Version
		/// <summary>
		/// Returns the current version of the assembly.
		/// </summary>
		[System.ComponentModel.DesignOnly(true),
		Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_About"),
		Infragistics.Shared.LocalizedCategory("LC_Design"),
		EditorBrowsable( EditorBrowsableState.Never),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		ParenthesizePropertyName( true ),      
		Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public object About
		{
			get { return null; }
		}
		#endregion Version

		#region IUltraLicensedComponent.License

		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion // IUltraLicensedComponent.License

		#region Unwanted control properties (BackgroundImage, Text, ForeColor, Font)

		// Hide unused properties.
		/// <summary>
		/// Not used. Use the Appearances instead.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced) ]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		/// <summary>
		/// Not currently used.
		/// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
                // Returns early on equal text, which also avoids forcing edit mode for no change.
                if (this.Text == value)
                    return;

				VerifyEditorIsInEditMode();

				IValueList valueList = this.ValueList;

				if ( null != valueList )
				{
					// The current CheckedIndex is passed as the starting index to the text lookup.
					// An index above -1 afterwards counts as a match.
					int index = this.CheckedIndex;
					object v = valueList.GetValue( value, ref index );

					// Text that matches no item is stored as an empty string, not as the assigned
					// text.
					if ( index > -1 )
						base.Text = value;
					else
						base.Text = string.Empty;

					if ( this.OptionSetEditor.IsInEditMode )
					{
						// Value assignment will automatically convert from item's text 
						// to the item's datavalue and set it on the editor.
						// 
						this.OptionSetEditor.Value = v;
					}
					else
					{
						// Outside edit mode the lookup result is stored as is, so unmatched text
						// also sets SelectedIndex to -1.
						this.ValueList.SelectedIndex = index;						
					}
				}

			}
		}

		/// <summary>
		/// Not currently used.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced) ]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			
			set
			{
				base.ForeColor = value;
			}
		}

        /// <summary>
        /// Gets or sets the font of the text displayed by the control.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}


		#endregion //Unwanted control properties (BackgroundImage, Text, ForeColor, Font)

		#region ItemSpacing

        /// <summary>
        /// Gets/sets the horizontal spacing between the items in pixels.
        /// </summary>
		/// <remarks>
		/// <para class="body">By default when the ItemOrigin is set to it <i>Empty</i> setting (e.g. <b>new Point()</b> 
		/// or <b>Point.Empty</b>), the OptionSet calculate the origin of the items so that it is centered. 
		/// If either or both the X and Y coordinates are greater than zero, then the option set will position 
		/// the items starting from top left corner of the ItemOrigin rectangle. The bottom left corner of 
		/// the ItemOrigin rectangle will be aribtrary.</para>
		/// <para class="body">When the ItemOrigin is not set, by default, the items will be arranged in a rectangular
		/// grid calculated as follows: if the item orientation is set to be horizontal, the option set calulates 
		/// how many columns it can fit on a single line of the option set. Each line in the grid becomes a row. 
		/// If the orientation is vertical, it calculates how many rows it can fit in the height of the option 
		/// set and each item becomes a column. If the <see cref="MinColumnWidth"/> property is set greater than 
		/// zero, then it's taken into account when caluclating the number of colunns.</para>
		/// <para class="body">If both <see cref="ItemSpacingHorizontal"/> and <see cref="ItemSpacingVertical"/>
		/// properties are set, then this property overrides the ItemSpacingVertical property. In other words items
		/// in a column will use the ItemSpacingHorizontal spacing instead of the ItemSpacingVertical value.</para>
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_ItemSpaceHorizontal")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int ItemSpacingHorizontal
		{
			get{ return this.OptionSetEditor.HorizontalItemSpacing; }
			set
			{
				if ( this.ItemSpacingHorizontal == value )
					return;

				this.OptionSetEditor.HorizontalItemSpacing = value;

				// Spacing, indentation, origin and column widths all change the item layout, so
				// each setter rebuilds the child elements.
				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.ItemSpacingHorizontal);
			}
		}

        /// <summary>
        /// Gets/sets the vertical spacing between the items in pixels.
        /// </summary>
		/// <remarks>
		/// <para class="body">By default when the ItemOrigin is set to it <i>Empty</i> setting (e.g. <b>new Point()</b> 
		/// or <b>Point.Empty</b>), the OptionSet calculate the origin of the items so that it is centered. 
		/// If either or both the X and Y coordinates are greater than zero, then the option set will position 
		/// the items starting from top left corner of the ItemOrigin rectangle. The bottom left corner of 
		/// the ItemOrigin rectangle will be aribtrary.</para>
		/// <para class="body">When the ItemOrigin is not set, by default, the items will be arranged in a rectangular
		/// grid calculated as follows: if the item orientation is set to be horizontal, the option set calulates 
		/// how many columns it can fit on a single line of the option set. Each line in the grid becomes a row. 
		/// If the orientation is vertical, it calculates how many rows it can fit in the height of the option 
		/// set and each item becomes a column. If the <see cref="MinColumnWidth"/> property is set greater than 
		/// zero, then it's taken into account when caluclating the number of colunns.</para>
		/// <para class="body">If both <see cref="ItemSpacingHorizontal"/> and <see cref="ItemSpacingVertical"/>
		/// properties are set, then the ItemSpacingHorizontal property overrides this property. In other words items
		/// in a column will use the ItemSpacingHorizontal spacing instead of the ItemSpacingVertical value.</para>
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_ItemSpacingVertical")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int ItemSpacingVertical
		{
			get{ return this.OptionSetEditor.VerticalItemSpacing; }
			set
			{
				if ( this.ItemSpacingVertical == value )
					return;

				this.OptionSetEditor.VerticalItemSpacing = value;

				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.ItemSpacingVertical);
			}
		}

        /// <summary>
        /// Gets/sets the amount of text indentation.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property is used to indent the text within each item.</para>
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_TextIndentation")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public int TextIndentation
		{
			get{ return this.OptionSetEditor.TextIndentation; }
			set
			{
				if ( this.TextIndentation == value )
					return;

				this.OptionSetEditor.TextIndentation = value;

				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.TextIndentation);
			}
		}

        /// <summary>
        /// Gets/sets the origin of the items inside the option set.
        /// </summary>
		/// <remarks>
		/// <para class="body">By default when the ItemOrigin is set to it <i>Empty</i> setting (e.g. <b>new Point()</b> 
		/// or <b>Point.Empty</b>), the OptionSet calculate the origin of the items so that it is centered. 
		/// If either or both the X and Y coordinates are greater than zero, then the option set will position 
		/// the items starting from top left corner of the ItemOrigin rectangle. The bottom left corner of 
		/// the ItemOrigin rectangle will be aribtrary.</para>
		/// <para class="body">When the ItemOrigin is not set, by default, the items will be arranged in a rectangular
		/// grid calculated as follows: if the item orientation is set to be horizontal, the option set calulates 
		/// how many columns it can fit on a single line of the option set. Each line in the grid becomes a row. 
		/// If the orientation is vertical, it calculates how many rows it can fit in the height of the option 
		/// set and each item becomes a column. If the <see cref="MinColumnWidth"/> property is set greater than 
		/// zero, then it's taken into account when caluclating the number of colunns.</para>
		/// <para class="body">If both <see cref="ItemSpacingHorizontal"/> and <see cref="ItemSpacingVertical"/>
		/// properties are set, then the ItemSpacingHorizontal property overrides the ItemSpacingVertical property. In other words items
		/// in a column will use the ItemSpacingHorizontal spacing instead of the ItemSpacingVertical value.</para>
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_ItemOrigin")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public Point ItemOrigin
		{
			get{ return this.OptionSetEditor.ItemOrigin; }
			set
			{
				if ( this.ItemOrigin == value )
					return;

				this.OptionSetEditor.ItemOrigin = value;

				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.ItemOrigin);
			}
		}

        /// <summary>
        /// Gets/sets the minimum width of a column in the (OptionSet's) virtual rectangular grid of items.
        /// </summary>
		/// <remarks>
		/// <para class="body">In an OptionSet the items are arranged in grid like structure. In horizontal orientation
		/// each row (starting from top) comprises of items that are laid out horizontally from left to right (provided
		/// the OptionSet is not Right to Left) and the number of items per row is determined by the width of the OptionSet
		/// and the value set for this property. Therefore this property determines the minimum width of a column in 
		/// the grid of items.</para>		
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_MinColumnWidth")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DefaultValue( 0 )]
		public int MinColumnWidth
		{
			get{ return this.OptionSetEditor.MinColumnWidth; }
			set
			{
				if ( this.MinColumnWidth == value )
					return;

				this.OptionSetEditor.MinColumnWidth = value;

				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.MinColumnWidth);
			}
		}

        /// <summary>
        /// Gets/sets the maxmimum width of a column in the (OptionSet's) virtual rectangular grid of items.
        /// </summary>
		/// <remarks>
		/// <para class="body">In an OptionSet the items are arranged in grid like structure. In horizontal orientation
		/// each row (starting from top) comprises of items that are laid out horizontally from left to right (provided
		/// the OptionSet is not Right to Left) and the number of items per row is determined by the width of the OptionSet
		/// and the value set for MinColumnWidth property. If the items in a column are unequal in width (due to item images
		/// or text differences), then this property comes into play. This property specifies the maximum width of a column.
		/// Any extra space in the columns is left blank. The actual width and height of a column will be determined at 
		/// painting time by the column's maximum item's width and maximum item's height.</para>		
		/// <seealso cref="ItemSpacingHorizontal"/>
		/// <seealso cref="ItemSpacingVertical"/>
		/// <seealso cref="ItemOrigin"/>
		/// <seealso cref="MinColumnWidth"/>
		/// <seealso cref="MaxColumnWidth"/>
		/// <seealso cref="TextIndentation"/>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_MaxColumnWidth")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DefaultValue( 0 )]
		public int MaxColumnWidth
		{
			get{ return this.OptionSetEditor.MaxColumnWidth; }
			set
			{
				if ( this.MaxColumnWidth == value )
					return;

				this.OptionSetEditor.MaxColumnWidth = value;

				this.ControlUIElement.DirtyChildElements( true );

				this.NotifyPropChange(PropertyID.MaxColumnWidth);
			}
		}
		#endregion //ItemSpacing

		#region ShouldSerialize/Reset methods

		/// <summary>
		/// Returns if ImageTransparentColor should be serialized
		/// </summary>
		/// <returns>If the ImageTransparentColor has been set to a non-default value true is returned, otherwise false.</returns>
		protected bool ShouldSerializeImageTransparentColor()
		{
			// Transparent is the field's initial value, so only other colors are written out.
			return Color.Transparent != this.transparentColor;
		}

		/// <summary>
		/// Resets the ImageTransparentColor property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageTransparentColor()
		{
			this.ImageTransparentColor = Color.Transparent;
		}

		/// <summary>
		/// Returns whether the ItemSpacingHorizontal was changed from its default value (0).
		/// </summary>
		/// <returns>true if the property has been changed from its default value, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeItemSpacingHorizontal()
		{
			return this.OptionSetEditor.ShouldSerializeHorizontalItemSpacing( );
		}

		/// <summary>
		/// Resets the ItemSpacingHorizontal property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSpacingHorizontal()
		{
			this.ItemSpacingHorizontal = 0;
		}

		/// <summary>
		/// Returns whether the ItemSpacingVertical was changed from its default value (0).
		/// </summary>
		/// <returns>true if the property has been changed from its default value, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeItemSpacingVertical()
		{
			return this.OptionSetEditor.ShouldSerializeVerticalItemSpacing( );
		}

		/// <summary>
		/// Resets the ItemSpacingVertical property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSpacingVertical()
		{
			this.ItemSpacingVertical = 0;
		}

		/// <summary>
		/// Returns whether the ItemOrigin was changed from its default value (Point.Empty).
		/// </summary>
		/// <returns>true if the property has been changed from its default value, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeItemOrigin()
		{
			return this.OptionSetEditor.ShouldSerializeItemOrigin( );
		}

		/// <summary>
		/// Resets the ItemOrigin property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemOrigin()
		{
			this.ItemOrigin = Point.Empty;
		}

		/// <summary>
		/// Returns whether the TextIndentation was changed from its default value (0).
		/// </summary>
		/// <returns>true if the property has been changed from its default value, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeTextIndentation()
		{
			return this.OptionSetEditor.ShouldSerializeTextIndentation( );
		}

		/// <summary>
		/// Resets the TextIndentation property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextIndentation()
		{
			this.TextIndentation = 0;
		}

		/// <summary>
		/// Returns if CheckedIndex should be serialized
		/// </summary>
		/// <returns>If the CheckedIndex property has been changed from its default value (-1) true is returned, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeCheckedIndex()
		{
			// -1 means no selection and is the unserialized default.
			return this.CheckedIndex != -1;
		}

		/// <summary>
		/// Resets the CheckedIndex property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCheckedIndex()
		{
			this.CheckedIndex = -1;
		}
		#endregion ShouldSerialize/Reset methods

        #region DefaultSize
        /// <summary>
        /// Returns the default control size
        /// </summary>
        protected override System.Drawing.Size DefaultSize
        {
            // The size a new control gets when dropped without explicit dimensions.
            get { return new System.Drawing.Size(96, 32); }
        }
		#endregion DefaultSize

		#region UIElement

		/// <summary>
		/// Returns the UIElement
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElement UIElement
		{			
			get	
			{				
				return this.ControlUIElement;
			}
		}
		#endregion UIElement
		
		#region BeginInit
		/// <summary>
		/// Called when control is begining initialization.
		/// </summary>
		public void BeginInit( )
		{
			this.inInit = true;
		}
		#endregion BeginInit

		#region EndInit
		/// <summary>
		/// Called when control is done initialization, sets CheckedIndex based on previous value.
		/// </summary>
		public void EndInit( )
		{
			this.inInit = false;

			// -1 means no selection and is never replayed. inInit is cleared first so the
			// assignment takes the normal setter path instead of being stored again.
			if (this.storedCheckedIndex != defaultCheckedIndex)
				this.CheckedIndex = this.storedCheckedIndex;
		}
		#endregion //EndInit
		
		#region DataFilter
		/// <summary>
		/// The editor's data filter.
		/// </summary>
		/// <remarks>
		/// <p class="body">The DataFilter property gets and sets the IDataFilter interface for the control.  The DataFilter is used to intercept and transform data that goes between the UltraOptionSet and the underlying dataType value for the control.</p>
		/// <p class="body">See the IDataFilter Interface for more information about implementing the functionality.</p>		
		/// </remarks>
		[DefaultValue( null ) ]
		[ Infragistics.Shared.LocalizedDescription("LD_UltraEditorControl_P_DataFilter") ]        
		public Infragistics.Win.IEditorDataFilter DataFilter
		{
			get
			{
				IEditorDataFilter optionSetDataFilter = this.Editor.DataFilter;
				return optionSetDataFilter;
			}
			set
			{
				if ( this.DataFilter == value )
					return;

				// ------------------------------------------------------------------------------
				this.Editor.DataFilter = value;

				// Call it on the OptionSetEditor as well, otherwise it won't apply the
				// filter as the OptionSetEditor is the one who executes the logic to
				// actually performing updates when checked index changes.
				// 
				this.OptionSetEditor.DataFilter = value;
				// ------------------------------------------------------------------------------

				this.NotifyPropChange(PropertyID.DataFilter);
			}
		}
		#endregion DataFilter	
	
		#region OnEditorAccessibleEventOccurred

		/// <summary>
		/// Notifies the child when an accessibility event occurs on the owner
		/// </summary>
		/// <param name="eventId">The event id.</param>
		internal protected virtual void OnEditorAccessibleEventOccurred( AccessibleEvents eventId)
		{
			// AccessibilityNotifyClients needs a window handle, so events are dropped before it
			// exists. Events other than the four below are ignored.
			if ( !this.IsHandleCreated )
				return;

			switch ( eventId )
			{
				case AccessibleEvents.Reorder:
					this.AccessibilityNotifyClients( eventId, noneSelected );
					break;
				case AccessibleEvents.Focus:
					// focus/hot-tracking changed 
					this.AccessibilityNotifyClients( eventId, this.AccessibleIndexFocusedItem );
					break;
				case AccessibleEvents.Selection:
					// selection is now the current item
					this.AccessibilityNotifyClients( eventId, this.AccessibleIndexCheckedItem );
					break;
				case AccessibleEvents.ValueChange:
					// text/selection changed
					this.AccessibilityNotifyClients( eventId, this.AccessibleIndexCheckedItem );
					break;
			}
		}

		#endregion //OnEditorAccessibleEventOccurred

		#region AccessibleIndex

		private int AccessibleIndexCheckedItem
		{
			get 
			{
				// With no checked item the id is noneSelected (0); otherwise it depends only on
				// whether the control has focus.
				if ( this.CheckedItem == null )
					return noneSelected;

				return this.Focused
					? itemSelectedAndFocused
					: itemSelected;
			}
		}

		private int AccessibleIndexFocusedItem
		{			
			get { return itemSelected; }
		}

		#endregion //AccessibleIndex

		#region DataBind

		/// <summary>
		/// Force a rebind of items (currently not bound to UltraCombo).
		/// </summary>
		/// <remarks>
		/// <p>You can call this method to force an UltraOptionSet to rebind its items. Note, the UltraOptionSet is not currently bound to UltraCombo so this method should not be called.</p>
		/// </remarks>
		public void DataBind()
		{
			// Past this check DataSource is non-null, which implies the list is a
			// BindableValueList. The BindableValueList call below cannot see null.
			if ( !this.ShouldSerializeDataSource() )
				throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_UltraOptionSet_M_DataBind_NotBound") );

			this.BindableValueList.RefreshDataItems( );
			
			// Update the UI elements.
			//
			if ( null != this.UIElement )
			{
				// Dirty then verify, so the element tree is rebuilt right away from the refreshed
				// items instead of at the next paint.
				this.UIElement.DirtyChildElements( true );
				this.UIElement.VerifyChildElements( true );
			}
		}


        /// <summary>
		/// The source of data for a data-bound UltraOptionSet.
		/// </summary>
		/// <remarks>
		/// <p class="body">Datasources can be external to the Control themselves (e.g., Datasets, Control Arrays, or any IList implementation) or data sources internal to other controls (e.g., other Data-Bound Controls).  If it is desireable to keep an external datasource in sync with the UltraOptionSet (for example, filling a Dataset with the contents of the UltraOptionSet) then on the ValueChanged event of the UltraOptionSet a call to dataSet.AcceptChanges() would (depending on your datasource structure) handle this.</p>
		/// <p class="body">This code assumes that records and myOptionSet have been instantiated.</p>
		/// <p class="body">For example:</p>
		/// <p class="body">
        /// [Visual Basic]<br/>
		/// <code>
		/// myOptionSet.DataSource = records<br/>
		/// myOptionSet.DataMember = "Montana"
		/// </code></p>
        /// <br/>
		/// <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueList"/>
		/// <seealso cref="T:Infragistics.Win.UltraWinEditors.UltraOptionSet.DataMember"/>
		/// <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.DisplayMember"/>
		/// <seealso cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.ValueMember"/>
		/// </remarks>
		[AttributeProvider(typeof(IListSource))]
		[RefreshProperties( RefreshProperties.All )]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]		
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_DataSource")]
		public object DataSource
		{
			get
			{
                if (this.HasBindableValueList)
                    return this.BindableValueList.DataSource;

				return null;
			}
			set
			{
                // return if there is no value list yet and no data source
                // is being assigned
                //
                if ( this.internalValueList == null )
	                if  ( value == null)
		                return;
	                
                // Runs before the equality check, so any assignment here, null included, replaces
                // a ValueList that is not a BindableValueList. That list's items are then gone.
                this.VerifyValueListIsBindable();
            
                if ( this.DataSource == value)
                    return;

                    // Clear the internalValueList if user is removing a strings list
					if( this.DesignMode && this.internalValueList != null && !this.internalValueList.IsBound )
						this.internalValueList.ValueListItems.Clear();

                this.BindableValueList.DataSource = value;

				this.NotifyPropChange(PropertyID.DataSource);

			}
		}

        /// <summary>
		/// Returns True if <see cref="DataSource"/> should be serialized
		/// </summary>
		/// <returns>true if the DataSource property has been changed, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataSource()
		{
            if (this.HasBindableValueList)
			    return ( this.DataSource != null );

            return false;
		}

        /// <summary>
		/// Resets the DataSource property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataSource()
		{
            if (this.HasBindableValueList)
			    this.DataSource = null;
		}

        /// <summary>
		/// The point in a data source that the UltraOptionSet should bind to.
		/// </summary>
		/// <remarks>
		/// <p class="body">See the sample application that comes with the Data-Bound Controls.</p>
		/// </remarks>
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[RefreshProperties( RefreshProperties.All )]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]		
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_DataMember")]
		public string DataMember
		{
			get
			{
                if (this.HasBindableValueList)
                    return this.BindableValueList.DataMember;

				return null;
			}
			set
			{	
                // return if there is no value list yet and no data member
                // is being assigned
                //
                if ( this.internalValueList == null )
	                if  ( value == null)
		                return;
	                
                this.VerifyValueListIsBindable();
            
                if ( this.DataMember == value)
                    return;

                this.BindableValueList.DataMember = value;

				this.NotifyPropChange(PropertyID.DataMember);

			}
		}

		/// <summary>
		/// Returns True if <see cref="DataMember"/> should be serialized
		/// </summary>
		/// <returns>true if the DataMember property has been changed, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataMember()
		{
            // An empty DataMember counts as unset and is not serialized.
            if (this.HasBindableValueList)
			    return ( this.DataMember != null && this.DataMember.Length != 0 );

            return false;
		}
		
		/// <summary>
		/// Resets the DataMember property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataMember()
		{
            if (this.HasBindableValueList)
			    this.DataMember = null;
		}

		/// <summary>
		/// A string representing the data from a data-bound UltraOptionSet that should be displayed to the end user.
		/// </summary>
		[DefaultValue( null ) ]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]		
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]        
		[Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_DisplayMember")]
		public string DisplayMember
		{
			get
			{
                if (this.HasBindableValueList)
                    return this.BindableValueList.DisplayMember;

                return null;
			}
			set
			{
					
                // return if there is no value list yet and no display member
                // is being assigned
                //
                if ( this.internalValueList == null )
	                if  ( value == null)
		                return;
	                
                this.VerifyValueListIsBindable();
            
                // The member is stripped before the equality check, so the comparison and the
                // stored value both use the stripped form.
                if ( value != null )
					value = DataBindingUtils.StripMember(value);

                if ( this.DisplayMember == value)
                    return;

				this.BindableValueList.DisplayMember = value;

				this.NotifyPropChange(PropertyID.DisplayMember);

			}
		}

		/// <summary>
		/// Occurs when respective item from the data source is being bound to the UltraOptionSet.
		/// </summary>
		/// <remarks>
		/// <p class="body">An event that fires after the record is loaded and a chance to modify the data based on conditional criteria.</p>
		/// <p class="body">An application can intercept this event and programmatically 'calculate' a value based on complex rules before the display is filled. This event will fire for every field in the recordset which is displayed.</p>
		/// </remarks>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_E_InitializeDataItem") ]
		public event InitializeDataItemHandler InitializeDataItem
		{
			add	{ this.Events.AddHandler(EVENT_INITIALIZEDATAITEM, value); }
			remove { this.Events.RemoveHandler(EVENT_INITIALIZEDATAITEM, value); }
		}

		/// <summary>
		/// Sets the DataSource and DataMember properties
		/// </summary>
		/// <remarks>
		/// <p class="body">This overload of SetDataBinding is used to set both DataSource and DataMember at the same time.</p>
		/// </remarks>
		/// <param name="dataSource">The DataSource to set</param>
		/// <param name="dataMember">the DataMember to set</param>
		public void SetDataBinding( object dataSource, string dataMember )
		{
			// Set both properties to sync the 2nd setting
			this.DataSource = dataSource;
			// DataSource is set first, so DataMember is applied against the new source.
			this.DataMember = dataMember;
		}

        /// <summary>
		/// The value to return in the 'Value' property of the UltraOptionSet.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value which should be returned from a data-bound UltraOptionSetControl.</p>
		/// </remarks>
		[ DefaultValue( null ) ]
		[ Infragistics.Shared.LocalizedCategory("LC_Data") ]		
		[ Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing") ]
		[ Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_ValueMember") ]        
		public string ValueMember
		{
			get
			{
                if (this.HasBindableValueList)
                    return this.BindableValueList.ValueMember;

                return null;
			}
			set
			{
					
                // return if there is no value list yet and no value member
                // is being assigned
                //
                if ( this.internalValueList == null )
	                if  ( value == null)
		                return;
	                
                this.VerifyValueListIsBindable();
            
                // Same stripping as DisplayMember, applied before comparison and assignment.
                if ( value != null )
					value = DataBindingUtils.StripMember(value);

                if ( this.ValueMember == value)
                    return;

				this.BindableValueList.ValueMember = value;

				this.NotifyPropChange(PropertyID.ValueMember);
			}
		}

		/// <summary>
		/// Null when the current list is a plain ValueList. Callers check HasBindableValueList or
		/// call VerifyValueListIsBindable before using it.
		/// </summary>
		private BindableValueList BindableValueList
		{
			get{ return this.ValueList as BindableValueList; }
		}
		
		/// <summary>
		/// Used to raise the InitializeDataItem event.
		/// </summary>
		protected internal virtual void FireInitializeDataItem(InitializeDataItemEventArgs e)
		{
			InitializeDataItemHandler handler = (InitializeDataItemHandler)this.Events[EVENT_INITIALIZEDATAITEM];
				
			if ( handler != null )
				handler( this, e);
		}

		private bool HasBindableValueList
		{
			get{ return this.internalValueList is BindableValueList; }
		}

		private bool IsBound
		{ 
			get { return this.ShouldSerializeDataSource(); }
		}

        private void OnBindableValueListInitializeDataItem(object sender, InitializeDataItemEventArgs e)
        {
            this.FireInitializeDataItem(e);
        }

        private void VerifyValueListIsBindable()
        {
            if (this.HasBindableValueList)
                return;

            // Assigning null makes the next ValueList read create an internal BindableValueList,
            // and the setter itself triggers that read. Callers can use BindableValueList right
            // after this returns. A bound list never reaches this line, because
            // HasBindableValueList returned above.
            this.ValueList = null;
        }

		#endregion //DataBind



		#region GlyphStyle

        [Infragistics.Shared.LocalizedDescription("LD_UltraOptionSet_P_GlyphStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Obsolete("The GlyphStyle property has been replaced by the GlyphInfo property.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GlyphStyle GlyphStyle
        {
            get
            {
                return this.glyphStyle;
            }
            set
            {
                if (this.glyphStyle == value)
                    return;

                this.glyphStyle = value;

                // The cached resolved values are cleared before the elements are rebuilt, so the
                // new layout reads the new glyph.
                StyleUtils.DirtyCachedPropertyVals(this);
                // Tell the child elements to recalculate because the GlyphStyle affects the ImageBackground appearance property.
                this.ControlUIElement.DirtyChildElements(true);

                this.NotifyPropChange(PropertyID.GlyphStyle);

                #region Convert glyph style to glyph info
                // The obsolete style is translated into GlyphInfo. Default clears GlyphInfo,
                // Standard and Office2007 assign the matching radio button glyph, and any other
                // value leaves GlyphInfo unchanged.
                switch (this.glyphStyle)
                {
                    case GlyphStyle.Default:
                        this.ResetGlyphInfo();
                        break;
                    case GlyphStyle.Standard:
                        this.GlyphInfo = UIElementDrawParams.StandardRadioButtonGlyphInfo;
                        break;
                    case GlyphStyle.Office2007:
                        this.GlyphInfo = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
                        break;
                    default:
                        break;
                }
                #endregion //Convert glyph style to glyph info
            }
        }

        /// <summary>
		/// Returns True if <see cref="GlyphStyle"/> should be serialized
		/// </summary>
		/// <returns>true if the GlyphStyle property has been changed from its default value, otherwise false.</returns>
		protected bool ShouldSerializeGlyphStyle()
		{
			return this.glyphStyle != GlyphStyle.Default ;
		}

		/// <summary>
		/// Resets the GlyphStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGlyphStyle()
		{
            this.GlyphStyle = GlyphStyle.Default;
		}

		internal GlyphStyle GlyphStyleResolved
		{
			get
			{
				object cachedValue;

				// Cached per control; the GlyphStyle and GlyphInfo setters clear the cache.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.GlyphStyle, out cachedValue ) )
				{
					cachedValue = StyleUtils.CachePropertyValue( this,
						StyleUtils.CachedProperty.GlyphStyle,
						this.GlyphStyle,
						GlyphStyle.Default,
						GlyphStyle.Default );
				}

				return (GlyphStyle)cachedValue;
			}
		}
		#endregion //GlyphStyle

		#region GlyphInfo

		/// <summary>
		/// Returns/sets the glyph information used to draw the vertical radio
		/// button.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property has not been set, the glyph will be resolved using
		/// the <see cref="Infragistics.Win.UltraWinEditors.UltraOptionSet.GlyphStyle"/> property.</p>
		/// </remarks>
		[Editor("Infragistics.Win.SupportDialogs.Glyphs.Design.RadioButtonGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public GlyphInfoBase GlyphInfo
		{
			get
			{
				return this.glyphInfo;
			}
			set
			{
				if (this.glyphInfo == value)
					return;

				this.glyphInfo = value;

				StyleUtils.DirtyCachedPropertyVals(this);
				this.ControlUIElement.DirtyChildElements(true);

				this.NotifyPropChange(PropertyID.GlyphInfo);
			}
		}

		/// <summary>
		/// Returns True if <see cref="GlyphInfo"/> should be serialized
		/// </summary>
		/// <returns>true if the GlyphInfo property has been changed from its default value, otherwise false.</returns>
		protected bool ShouldSerializeGlyphInfo()
		{
			return this.glyphInfo != null;
		}

		/// <summary>
		/// Resets the GlyphInfo property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetGlyphInfo()
		{
			this.GlyphInfo = null;
		}

		internal GlyphInfoBase GlyphInfoResolved
		{
			get
			{
				object cachedValue;

				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.RadioButtonGlyphInfo, out cachedValue ) )
				{
					cachedValue = StyleUtils.CachePropertyValue( this,
						StyleUtils.CachedProperty.RadioButtonGlyphInfo,
						this.GlyphInfo,
						null,
						null );
				}

				// An explicit or style-supplied GlyphInfo wins. Only when none resolves is the
				// glyph derived from GlyphStyleResolved, and Default leaves the result null.
				if (cachedValue == null)
				{
					switch (this.GlyphStyleResolved)
					{
						case GlyphStyle.Standard:
							cachedValue = UIElementDrawParams.StandardRadioButtonGlyphInfo;
							break;
						case GlyphStyle.Office2007:
							cachedValue = UIElementDrawParams.Office2007RadioButtonGlyphInfo;
							break;
						case GlyphStyle.Default:
						default:
							break;
					}
				}

				return (GlyphInfoBase)cachedValue;
			}
		}
		#endregion // GlyphInfo

        #region OnTouchProviderRegistrationChanged
        /// <summary>
        /// Invoked when a new touch provider has been registered.
        /// </summary>
        /// <param name="touchProvider">The new instance of ITouchProvide</param>
        /// <param name="touchProviderListVersion">The version number of the registration.</param>
        protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
        {
            bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);

            // The internal editor and the provided Editor are separate instances, and each needs
            // the touch setting. Reading Editor here creates the clone if it does not exist yet.
            this.OptionSetEditor.OnTouchMetricsChanged(touchMetricsEnabled);
			Editor.OnTouchMetricsChanged(touchMetricsEnabled);

            base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
        }
        #endregion //OnTouchProviderRegistrationChanged

        #region OnTouchProviderStateChange
        /// <summary>
        /// Invoked when a touch provider associated with the control was changed.
        /// </summary>
        /// <param name="invalidate">True if onchange processing for the control's appearance should be invalidated on the control and subordinate elements.</param>
        protected internal override void OnTouchProviderStateChange(bool invalidate)
        {
            bool touchMetricsEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this);

            this.OptionSetEditor.OnTouchMetricsChanged(touchMetricsEnabled);
			Editor.OnTouchMetricsChanged(touchMetricsEnabled);

            base.OnTouchProviderStateChange(invalidate);
        }
        #endregion //OnTouchProviderStateChange

		#region valueList_CheckStateChanged
        private void valueList_CheckStateChanged( object sender, EditorCheckedListSettings.CheckStateChangedEventArgs e )
        {
            // The CheckedItem setter sets CheckState on items itself, which can raise this event
            // again. The re-entry ends at the setter's equality check, and an unchecked item that
            // is no longer SelectedItem is ignored. Only unchecking the selected item clears the
            // selection.
            if ( !( e.Item is ValueListItem ) )
                return;

            ValueListItem item = (ValueListItem)e.Item;
            if ( item.CheckState == CheckState.Checked )
                this.CheckedItem = item;
            else if ( this.ValueList.SelectedItem == item )
            {
                this.CheckedItem = null;
            }
		}
		#endregion // valueList_CheckStateChanged

		#region CreateUIAutomationProvider
		/// <summary>
		/// Returns an instance of ControlUIAProvider for the control.
		/// </summary>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider(object context)
		{
			// If this stub is being requested, it means that UIA is still querying the structure and has not
			// gotten to our stub child, so we will return the provider from our stub object.
			if (context == this)
			{
				// Created once and reused for later requests for this stub's provider.
				if (this.optionSetEditorUIAutomationStub == null)
					this.optionSetEditorUIAutomationStub = new OptionSetEditorUIAutomationStub(this, this.OptionSetEditor, this.ownerInfo);

				return this.optionSetEditorUIAutomationStub.Provider;
			}

			return base.CreateUIAutomationProvider(context);
		}

		/// <summary>
		/// A stub object to use for exposing the OptionSetEditor UI Automation elements.
		/// </summary>
		internal class OptionSetEditorUIAutomationStub : Infragistics.Win.UIAutomation.Stubs.EditorControlUIAProviderStub
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="OptionSetEditorUIAutomationStub"/> class.
			/// </summary>
			/// <param name="ultraOptionSet">The control whose UI Automation data will be exposed.</param>
			/// <param name="editor">The editor that on of the supporting editors of the control.</param>
			/// <param name="editorOwner">Editor owner of the editor.</param>
			internal OptionSetEditorUIAutomationStub(UltraOptionSet ultraOptionSet, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner)
				: base(ultraOptionSet, editor, editorOwner)
			{
			}

			/// <summary>
			/// Gets the control whose ui automation data is being exposed.
			/// </summary>
			private UltraOptionSet UltraOptionSet { get { return this.UltraControl as UltraOptionSet; } }
		}
		#endregion //CreateUIAutomationProvider

		#region UltraOptionSetControlAccessibleObject

		/// <summary>
		/// Accessible object for the UltraOptionSet control.
		/// </summary>
		protected class UltraOptionSetControlAccessibleObject : Control.ControlAccessibleObject
		{
			System.Windows.Forms.AccessibleObject editor;

			#region constructor
			/// <summary>
			/// Creates a new instance of UltraOptionSetControlAccessibleObject
			/// </summary>
			public UltraOptionSetControlAccessibleObject( UltraOptionSet ownerControl ) : base(ownerControl) 
			{
			}
			#endregion //constructor

			#region Role

			public override System.Windows.Forms.AccessibleRole Role
			{
				get 
				{
					// An AccessibleRole set by the owner wins; otherwise the control reports
					// itself as a list.
					if( Owner.AccessibleRole != AccessibleRole.Default )
						return Owner.AccessibleRole;
					else
						return AccessibleRole.List;
				}
			}


			#endregion //Role

			#region GetChild

			/// <summary>
			/// Returns the array of child accessible objects
			/// </summary>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// return the editor peer first
				if ( index == 0 )
				{
                    // The editor peer is created on first request and kept, so child 0 is always
                    // the same object.
                    if (editor == null)
                            editor = 
								((UltraOptionSet)this.Owner).OptionSetEditor.CreateAccessibilityInstance( 
									this, ((UltraOptionSet)this.Owner).OwnerInfo, this.Owner );

					return editor;
				}
				// decrement the incoming index to ignore the first element ( the control itself )
				index--;		

				// If the UltraOptionSet owner has focus, we need to expose
				// a focus element in the children collection and adjust the index
				// accordingly.
				//
				if ( ( index == 0 ) && Owner.Focused )
				{
					// The focused and selected children come from the editor peer. Their positions
					// shift depending on whether the control has focus.
					return this.GetFocused();
				}
				else
					--index;

				// If there is a current selection, we need to expose a
				// selection element in the children collection and adjust the index
				// accordingly.
				//
				if ( ( index == 0 ) && ( ((UltraOptionSet)this.Owner).CheckedItem != null ) )
				{
					return this.GetSelected();
				}
				else
					--index;

				// If neither of the above returns, pass the call on to the base
				//
				return base.GetChild (index);
			}

			#endregion // GetChild			
    
			#region GetChildCount

			/// <summary>
			/// Gets the child count
			/// </summary>
			public override int GetChildCount()
			{
				// The editor peer is always a child; the focused and the
				// checked item are offered up as children when present.
				//
				int count = 1;

				if ( Owner.Focused )
					++count;

				if ( ((UltraOptionSet)this.Owner).CheckedItem != null )
					++count;

				return count;
			}

			#endregion //GetChildCount

            #region Value

            public override string Value
            {
                get
                {
					if ( this.GetChildCount() > 0 ) 
						return this.GetChild( 0 ).Value;

                    return base.Value;
                }
                set
                {
					if ( this.GetChildCount() > 0 )
						this.GetChild( 0 ).Value = value;

                    base.Value = value;
                }
			}
			#endregion //Value

			#region GetFocused
			/// <summary>
			/// Gets the child that has the keyboard focus.
			/// </summary>
			/// <returns>The accessible object with keyboard focus.</returns>
			public override  System.Windows.Forms.AccessibleObject GetFocused() 
            {
                return this.GetChild(0).GetFocused();
            }
			#endregion GetFocused

			#region GetSelected

			/// <summary>
			/// Gets accessibility information about the currently selected child.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				return this.GetChild(0).GetSelected();
			}
			#endregion GetSelected
		}

		#endregion //UltraOptionSetControlAccessibleObject

		#region Nested Member Variables

		private Infragistics.Shared.UltraLicense license = null;
		private ValueList internalValueList;
		/// <summary>
		/// Starts at UIElementBorderStyle.Default in practice, and BorderStyleResolved turns that
		/// into Inset when nothing else applies.
		/// </summary>
		private UIElementBorderStyle borderStyle;
		private System.ComponentModel.Container components;
		private UltraOptionSetUIElement mainElement;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private OptionSetEditor optionSetEditor;
		private OptionSetEditor providedEditor;
		private AppearanceHolder appearanceHolder;
		private UltraOptionSetControlOwnerInfo ownerInfo;
		private GlyphStyle glyphStyle;
		private GlyphInfoBase glyphInfo;
		private bool inInit;
		private OptionSetEditorUIAutomationStub optionSetEditorUIAutomationStub;

		private Color transparentColor = Color.Transparent;
		private bool useMnemonics = UltraOptionSet.defaultUseMnemonics;
		private Color backColorInternal = Color.Empty;
		/// <summary>
		/// Holds the CheckedIndex assigned during initialization until EndInit applies it.
		/// </summary>
		private int storedCheckedIndex = defaultCheckedIndex;

		#endregion Nested Member Variables
    }
}
