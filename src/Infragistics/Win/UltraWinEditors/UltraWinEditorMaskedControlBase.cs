using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// This is the base class for standalone masked edit controls
	/// </summary>
	public abstract class UltraWinEditorMaskedControlBase :
		EditorButtonControlBase, ISupportInitialize
	{
		/// <summary>
		/// Auto-sizing is on by default, matching the DefaultValue attribute on AutoSize.
		/// </summary>
		private static readonly bool defaultAutoSize = true;
		private bool autoSize = UltraWinEditorMaskedControlBase.defaultAutoSize;

		private const bool defaultAlwaysInEditMode = false;

		private object nativeWindow = null;

		private bool isInitializing;

		private bool alwaysInEditMode;

		private Form parentForm = null;

		// Keeps track of whether a mouse down is in progress so that the Enter handler
		// doesn't call SelectAll.
		// 
		private bool inMouseDown;

		/// <summary>
		/// Indicates whether the edit area should be automatically selected when the control receives focus.
		/// </summary>
		/// <remarks>
		/// <para class="body">This member is used internally by the control.</para>
		/// </remarks>
		protected bool selectAllInGotFocus;

		// Set when the control is placed on a ToolStripOverflow before its handle is created.
		private bool layoutToolStripOnHandleCreate;

		/// <summary>
		/// Initializes a new instance of the control.
		/// </summary>
		protected UltraWinEditorMaskedControlBase( )
		{
		}

        #region Text Selection

        /// <summary>
        /// Gets or sets current selected text in the UltraMaskedEdit control. 
        /// </summary>
        /// <remarks>
		/// To get the selected text use <b>SelectedText</b> property. The selected text can be cut off to
		/// the clipboard by calling the <b>Cut</b> method or copied to the clipboard by calling the  
		/// <b>Copy</b> method.To replace the selected text set <b>SelectedText</b> property to a 
		/// new value.
        /// </remarks>
        /// <seealso cref="Copy"></seealso>
        /// <seealso cref="Cut"></seealso>
        /// <seealso cref="Paste"></seealso>
        /// <seealso cref="SelectionStart"></seealso>
        /// <seealso cref="SelectionLength"></seealso>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string SelectedText
        {
            get
            {
                return this.GetEditor( ).SelectedText;
            }

            set
            {
                if ( value != this.GetEditor( ).SelectedText )
                {
                    this.GetEditor( ).SelectedText = value;
					this.NotifyPropChange( PropertyID.SelectedText );
                }
            }
        }

        /// <summary>
        /// Gets or sets position of the start of the text selection in the UltraMaskedEdit control. 
        /// </summary>
        /// <remarks>
		/// The value of <b>SelectionStart</b> is 0 if the first character in 
		/// the <b>Text</b> is selected or if there is no text in the control 
		/// and the caret is at the start of the control.
        /// </remarks>
        /// <seealso cref="Copy"></seealso>
        /// <seealso cref="Cut"></seealso>
        /// <seealso cref="Paste"></seealso>
        /// <seealso cref="SelectedText"></seealso>
        /// <seealso cref="SelectionLength"></seealso>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public int SelectionStart
        {
			get
			{
				// Cache the editor and check the edit mode outside, since they are used multiple times.
				EditorWithMask editor = this.GetEditor();
				if ( false == editor.IsInEditMode )
					return this.cachedSelectionStart;

				return editor.SelectionStart;
			}
            set
            {
				// Cache the editor and isInEditMode outside, since they are used multiple times.
				EditorWithMask editor = this.GetEditor( );
				bool isInEditMode = editor.IsInEditMode;

                // Outside edit mode, the new value is stored in the cache and applied when edit
                // mode is entered. Setting it cancels select-all-on-focus so the explicit
                // selection survives. Negative values are ignored.
                int oldSel = isInEditMode ? editor.SelectionStart : this.cachedSelectionStart;
                if ( value != oldSel && value >= 0 )
                {
                    if ( isInEditMode )
						editor.SelectionStart = value;
                    else
                    {
                        this.cachedSelectionStart = value;
                        this.selectAllInGotFocus = false;
                    }
                    this.NotifyPropChange( PropertyID.SelectionStart );
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of characters selected in the UltraMaskedEdit control. 
        /// </summary>
        /// <remarks>
		/// If no characters are selected the number of characters selected is 0. 
		/// If the property <b>SelectionLength</b> is set to value 0 <b>SelectionStart</b>
		/// property value remains unchanged. 
        /// </remarks>
        /// <seealso cref="Copy"></seealso>
        /// <seealso cref="Cut"></seealso>
        /// <seealso cref="Paste"></seealso>
        /// <seealso cref="SelectedText"></seealso>
        /// <seealso cref="SelectionStart"></seealso>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public int SelectionLength
        {
			get
			{
				// Cache the editor and check the edit mode outside, since they are used multiple times.
				EditorWithMask editor = this.GetEditor();
				if ( false == editor.IsInEditMode )
					return this.cachedSelectionLength;

				return editor.SelectionLength;
			}
            set
            {
				// Cache the editor and isInEditMode outside, since they are used multiple times.
				EditorWithMask editor = this.GetEditor();
				bool isInEditMode = editor.IsInEditMode;

				// This follows the same caching rule as SelectionStart. A length set outside edit
				// mode is kept until edit mode is entered and disables select-all-on-focus.
				int oldSelLen = isInEditMode ? editor.SelectionLength : this.cachedSelectionLength;
                if ( value != oldSelLen && value >= 0 )
                {
                    if ( isInEditMode )
						editor.SelectionLength = value;
                    else
                    {
                        this.cachedSelectionLength = value;
                        this.selectAllInGotFocus = false;
                    }
                    this.NotifyPropChange( PropertyID.SelectionLength );
                }
            }
        }

        /// <summary>
        /// Gets or sets value that indicates how spinning behaves: wraps cyclically (adjacent items in a collection are navigated sequentially) or not. 
        /// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "This property is obsolete. Use SpinWrapBehavior, instead" )]
        [LocalizedDescription("LD_UltraWinEditorMaskedControlBase_P_SpinWrap")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue( false )]
        public bool SpinWrap 
        {
            get
            {
                return this.GetEditor( ).SpinWrapping;  
            }

            set
            {
                if ( value != this.GetEditor( ).SpinWrapping )
                {
                    this.GetEditor( ).SpinWrapping = value;
					if ( this.HasExternalEditor )
						((EditorWithMask)this.ExternalEditor).SpinWrapping = value;

					// The legacy flag is mapped onto SpinWrapBehavior: true becomes
					// WrapCurrentSection and false becomes NoWrapping. The SpinWrapBehavior setter
					// then updates the external editor too.
					this.SpinWrapBehavior = value
						? SpinWrapBehavior.WrapCurrentSection : SpinWrapBehavior.NoWrapping;

                    this.NotifyPropChange( PropertyID.SpinWrap );
                }
            }
        }

		/// <summary>
		/// Specifies how spinning behaves.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="SpinWrapBehavior"/> property specifies how spinning should be handled. Spinning allows the user to increment 
		/// or decrement the value of contained in the editor by clicking the 'up' 
		/// or 'down' spinner buttons or by using the up or down arrow key. 
		/// You can specify that spinning calculations do not wrap using the
		/// <v>NoWrapping</v> value, wrap on all sections using the <v>WrapAllSections</v> 
		/// value, or wrap the current section using the <v>WrapCurrentSection</v> value.
		/// </para>
		/// <para class="body">
		/// If an attempt is made to set a value that is out of range, the value will be set to 
		/// the its minimum or maximum value, whichever is applicable. If the up spinner button 
		/// is clicked while the value is set to the editor's maximum value, then the editor will 
		/// wrap around and set the value to the minimum if wrapping is allowed, otherwise
		/// the value will remain unchanged.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraWinEditorMaskedControlBase_P_SpinWrapBehavior")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinWrapBehavior.Default)]
		public SpinWrapBehavior SpinWrapBehavior 
		{
			get
			{
				return this.GetEditor().SpinWrapBehavior;  
			}

			set
			{
				EditorWithMask editor = this.GetEditor();
				if ( value != editor.SpinWrapBehavior ) 
				{
					editor.SpinWrapBehavior = value;

					// An external editor, when present, is kept in step with the internal one.
					if ( this.HasExternalEditor )
						((EditorWithMask)this.ExternalEditor).SpinWrapBehavior = value;

					this.NotifyPropChange( PropertyID.SpinWrapBehavior );                   
				}
			}
		}

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string Text
		{
			get
			{
				// In edit mode the text comes from the editor, including literals and prompts.
				// Otherwise it is formatted from the current value by the owner.
				if ( this.GetEditor( ).IsInEditMode )
					return this.GetEditor( ).GetText( MaskMode.IncludeBoth );

				object val = this.GetValue( );
				return this.GetEditor( ).DataValueToText( val, this.GetOwner( ), this );
			}

			set
			{
				if ( this.GetEditor( ).IsInEditMode )
					this.GetEditor( ).SetText( value );
				else
				{
					// A text assigned outside edit mode marks the next focus to select all. The
					// value is set first, and then TextChanged is raised directly.
					this.selectAllInGotFocus = true;

					this.SetValue( value );
					base.OnTextChanged( new EventArgs( ) );
				}
			}
		}

        #endregion //Text Selection

        /// <summary>
        /// Gets or sets value whether editor should be auto sized based on its current font and border.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If <see cref="AutoSize"/> property is set to <b>true</b> the editor auto-sizes based on its current font and 
        /// border settings.
        /// </para>
        /// </remarks>
        /// <seealso cref="Control.Font"/>
        [LocalizedDescription("LD_UltraNumericEditorBase_P_AutoSize")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }
            set
            {
                if (value != this.autoSize)
                {
                    this.autoSize = value;
                    this.AutoSizeControl();
                    this.NotifyPropChange(PropertyID.AutoSize);
                }
            }
        }

		/// <summary>
		/// Resets the <see cref="AutoSize"/> property to its default value.
		/// </summary>
		/// <seealso cref="AutoSize"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAutoSize( )
		{
			// This bypasses the AutoSize setter, so no resize runs and no property-change
			// notification is sent. Only the child elements are dirtied.
			this.autoSize = UltraWinEditorMaskedControlBase.defaultAutoSize;
			UIElement element = this.GetUIElement( );
			if ( element != null )
				element.DirtyChildElements( );
		}

		/// <summary>
		/// Returns true if the value has changed from the default value for the AutoSize property
		/// </summary>
		protected bool ShouldSerializeAutoSize( )
		{
			return this.autoSize != defaultAutoSize;
		}

		/// <summary>
		/// Gets or sets the value whether editor is always in the edit mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="AlwaysInEditMode"/> property allows a programmer to specify whether an input field is always 
		/// in the edit mode. The <see cref="AlwaysInEditMode"/> property determines whether the mask editor is always in edit mode, meaning that it will know about the mask. 
		/// </para>
		/// <para class="body">
		/// If <see cref="AlwaysInEditMode"/> is false, then mask editor will enter the edit mode and stop being in the edit mode 
		/// as needed and when possible. If a user clicks into a mask editor and then clicks into another window, then the masked editor will 
		/// leave the edit mode. If <see cref="AlwaysInEditMode"/> were true, then masked editor control would stay in the edit mode. Generally it 
		/// is good idea to keep the <see cref="AlwaysInEditMode"/> property to false. 
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_AlwaysInEditMode")]
		[LocalizedCategory("LC_Behavior")]
		public bool AlwaysInEditMode
		{
			get
			{
				return this.alwaysInEditMode;
			}

			set
			{
				if ( this.alwaysInEditMode != value )
				{
					this.alwaysInEditMode = value;
					this.NotifyPropChange( PropertyID.AlwaysInEditMode );

					// Switching on enters edit mode immediately. Switching off does not leave it;
					// the editor exits when it normally would.
					if ( this.alwaysInEditMode )
						this.EnterEditMode( );

					if ( this.GetUIElement( ) != null )
						this.GetUIElement( ).DirtyChildElements( );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="AlwaysInEditMode"/> property to its default value.
		/// </summary>
		/// <seealso cref="AlwaysInEditMode"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlwaysInEditMode( )
		{
			this.AlwaysInEditMode = false;
		}

		/// <summary>
		/// Returns true if the value has changed from the default value for the AlwaysInEditMode property
		/// </summary>
		protected bool ShouldSerializeAlwaysInEditMode( )
		{
			// The default is false, so true is exactly the non-default state.
			return this.alwaysInEditMode;
		}

		/// <summary>
		/// Gets or sets the value that determines how <b>Tab</b> key moves the focus.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="TabNavigation"/> property is used to determine how the tab key will move the focus, either to the next 
		/// section of the mask or to the next control.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraNumericEditorBase_P_TabNavigation")]
		[LocalizedCategory("LC_Behavior")]
		public MaskedEditTabNavigation TabNavigation
		{
			get
			{
				return this.tabNavigation;
			}

			set
			{
				if ( this.tabNavigation != value )
				{
					this.tabNavigation = value;

					// The value is stored even before an editor exists and pushed to the editor
					// only once there is one.
					if ( this.HasInternalEditor )
						this.GetEditor( ).TabNavigation = value;

					this.NotifyPropChange( PropertyID.TabNavigation );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="TabNavigation"/> property to its default value.
		/// </summary>
		/// <seealso cref="TabNavigation"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTabNavigation( )
		{
			this.TabNavigation = this.DefaultTabNavigation;
		}

		/// <summary>
		/// Returns true if the value has changed from the default value for the TabNavigation property
		/// </summary>
		protected bool ShouldSerializeTabNavigation( )
		{
			return this.TabNavigation != this.DefaultTabNavigation;
		}

		internal Form ParentForm
		{
			get
			{
				// The form is looked up once and cached. A later reparent to another form does not
				// refresh it.
				if ( this.parentForm == null )
					this.parentForm = TextEditorControlBase.GetParentForm( this );

				return this.parentForm;
			}
		}

		/// <summary>
		/// Returns the default tab navigation mode.
		/// </summary>
		/// <seealso cref="TabNavigation"/>
		protected virtual MaskedEditTabNavigation DefaultTabNavigation
		{
			get
			{
				return MaskedEditTabNavigation.NextSection;
			}
		}

		internal Color ImageTransparentColorResolved
		{
			get
			{
				object returnValue;
				if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ImageTransparentColor, out returnValue) == false)
				{
					returnValue = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.ImageTransparentColor,
						this.ImageTransparentColor, Color.Transparent, Color.Transparent);
				}

				return (Color)returnValue;
			}
		}

		/// <summary>
		/// Selects the text in the editing field.
		/// </summary>
		/// <seealso cref="SelectedText"/>
		/// <seealso cref="SelectionStart"/>
		/// <seealso cref="SelectionLength"/>
		public void SelectAll( )
		{
			// SelectAll tries to focus the control to enter edit mode, and does nothing if that
			// fails or the text is empty.
			if ( ! this.GetEditor( ).IsInEditMode )
				this.Focus( );

			if ( ! this.GetEditor( ).IsInEditMode )
				return;

			string text = this.Text;
			if ( text.Length == 0 )
				return;

			this.SelectionStart  = 0;
			this.SelectionLength = text.Length;
		}

		/// <summary>
		/// Gets the current edit state of an editing field. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="CurrentState"/> property contains the current <see cref="MaskedEditState"/> state. The
		/// value of this property is read only and is used to keep track of the state that an input control is in. 
		/// </para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public MaskedEditState CurrentState
		{
			get
			{
				return this.GetEditor( ).CurrentState;
			}
		}

		/// <summary>
		/// Gets the list of key mappings that are used to perform actions. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="KeyActionMappings"/> property is used to get a list of the key mapping objects used to process keys.
		/// Key mappings can be added for additional key combinations, or predefined key mappings can be removed.
		/// </para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public KeyActionMappings KeyActionMappings
		{
			get
			{
				return this.GetEditor( ).KeyActionMappings;
			}
		}

		/// <summary>
		/// Performs a specified action.
		/// </summary>
		/// <param name="actionCode">A <see cref="MaskedEditAction"/> enum value specifying the action to perform.</param>
		/// <param name="shift">Indicates whether the Shift key is pressed. Use this to specify whether text is selected while performing the action.</param>
		/// <param name="control">Indicates whether the Control key is pressed. Use this to specify that the action should extend to word boundaries.</param>
		/// <returns>Returns whether the requested action was performed or not.</returns>
		/// <remarks>
		/// <para class="body">Call the <see cref="PerformAction"/> method to perform actions that are associated with, and correspond to <see cref="Keys">keys</see>. Since <see cref="PerformAction"/> is public, you don't have to simulate a <see cref="Keys"/> to have it executed.</para>
		/// </remarks>
		public virtual bool PerformAction( MaskedEditAction actionCode, bool shift, bool control )
		{
			return this.GetEditor( ).PerformAction( actionCode, shift, control );
		}

		/// <summary>
		/// Copies the current selection to the clipboard. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Copy"/> method will place the current selection in the editor to the clipboard. If text is selected it will make a copy of the selected text and place it in the clipboard. If no text is selected then the clipboard will not be changed. 
		/// </para>
		/// </remarks>
		public void Copy( )
		{
			if ( this.GetEditor( ).IsInEditMode )
				this.GetEditor( ).Copy( );
		}

		/// <summary>
		/// Performs the Cut operation on the selected text.
		/// </summary>
		/// <remarks> 
		/// <para class="body">
		/// This method is used to cut (remove) the currently selected text from the editor field and place it in the system  
		/// clipboard for later pasting. If no editing is in progress then there is nothing to cut. 
		/// </para>
		/// </remarks>
		public void Cut( )
		{
			if ( this.GetEditor( ).IsInEditMode )
				this.GetEditor( ).Cut( );
		}

		/// <summary>
		/// Preforms the paste operation. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Paste"/> method is used to paste the contents of the clipboard into the control. Nothing is 
		/// pasted unless the editor is in edit mode.
		/// </para>
		/// </remarks>
		public void Paste( )
		{
			if ( this.GetEditor( ).IsInEditMode )
				this.GetEditor( ).Paste( );
		}

		/// <summary>
		/// The EditorWithMask passed as a parameter to each of the overrides to this method
		/// </summary>
		protected internal abstract EditorWithMask GetEditor( );

		/// <summary>
		/// Returns the MaskMode with which the text is display. It usually returns IncludeBoth. It returns IncludeLit
		/// in MonthViewCalendar display area.
		/// </summary>
		/// <returns></returns>
		protected internal abstract MaskMode GetMaskDisplayMode( );

		/// <summary>
		/// Returns true if null value is allowed in the editor
		/// </summary>
		/// <returns></returns>
		protected internal abstract bool GetNullable( );

		/// <summary>
		/// Returns the null text
		/// </summary>
		/// <returns></returns>
		protected internal abstract string GetNullText( );

		/// <summary>
		/// For every editor the value returned will probably be different, but it needs to be the 
		/// value that is passed into every call to get the text from the EditorWithMask
		/// </summary>
		/// <returns></returns>
		protected internal abstract object GetValue( );

		/// <summary>
		/// For every editor the value returned will probably be different, but it needs to be the 
		/// value that is passed into every call to set the value in the EditorWithMask
		/// </summary>
		/// <returns></returns>
		protected internal abstract void SetValue( object newVal );
		
		/// <summary>
		/// None of the derived classes expose a ControlUIElement, so we need the base call to pass in null so that the InitAppearance is never called
		/// to cache the ControlElement
		/// </summary>
		/// <returns></returns>
		protected internal abstract UIElement GetUIElement( );


        internal abstract bool ShouldAutoSizeHeight( out int height );

		/// <summary>
		/// Returns the owner that is passed to the editor.
		/// </summary>
		/// <returns></returns>
		protected internal abstract EmbeddableEditorOwnerBase GetOwner( );

		internal abstract bool EnterEditMode( );

		/// <summary>
		/// Determines if the control automatically resizes to fit its height if <see cref="AutoSize"/> property is set to true.
		/// </summary>
        /// <seealso cref="AutoSize"/>
        protected internal virtual void AutoSizeControl()
        {
            int height;
			if (this.ShouldAutoSizeHeightWithZoom(out height))
                this.SetBounds(this.Left, this.Top, this.Width, height, BoundsSpecified.Height);
        }

		private void ApplyBoundsConstraints( ref Size proposedSize )
		{
			Size minSize = this.MinimumSize;
			Size maxSize = this.MaximumSize;
			// A MaximumSize dimension of 0 means no limit. For example, a minimum of 20, a maximum
			// of 0 and a proposal of 500 give 500.
			if ( maxSize.Width == 0 )
				maxSize.Width = int.MaxValue;
			if ( maxSize.Height == 0 )
				maxSize.Height = int.MaxValue;
	
			proposedSize.Width = Math.Max( minSize.Width, Math.Min( proposedSize.Width, maxSize.Width ) );
			proposedSize.Height = Math.Max( minSize.Height, Math.Min( proposedSize.Height, maxSize.Height ) );
		}

		// Lays out the ToolStrip that owns the overflow this control is placed on.
		private void LayoutToolStripOwningOverflow()
		{
			// Only controls placed on a ToolStripOverflow have an owning ToolStrip to lay out.
			if (!(Utilities.GetParent(this) is ToolStripOverflow))
			{
				return;
			}

			try
			{
				ReflectionPermission permission = new ReflectionPermission(ReflectionPermissionFlag.MemberAccess);
				permission.Assert();
				// ParentToolStrip is non-public and is read by reflection. A missing property or a
				// denied permission silently skips the layout.
				PropertyInfo prop = typeof(ToolStripOverflow).GetProperty("ParentToolStrip", BindingFlags.NonPublic | BindingFlags.Instance);
				if (null != prop)
				{
					ToolStrip toolStrip = prop.GetValue(this.Parent, BindingFlags.NonPublic | BindingFlags.Instance, null, null, System.Globalization.CultureInfo.CurrentCulture) as ToolStrip;
					if (null != toolStrip)
					{
						toolStrip.PerformLayout();
					}
				}
			}
			catch (SecurityException)
			{
			}
		}

		private bool ShouldAutoSizeHeightWithZoom( out int height )
		{
			bool enclosed = this.ShouldAutoSizeHeight( out height );

			// The zoom factor is applied to the unscaled height and rounded. For example, 21 at
			// 1.25 gives 26.25, which becomes 26.
			if ( this.SupportsZooming )
				height = (int)Math.Round( this.ZoomFactor * height );

			return enclosed;
		}

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
			this.isInitializing = true;

			this.OnBeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			this.isInitializing = false;

			this.OnEndInit();
		}

		/// <summary>
		/// Method to allow derived controls to do something after ISupportInitialize.BeginInit() is called. Default implementation doesn't do anything.
		/// </summary>
		protected virtual void OnBeginInit( )
		{
		}

		/// <summary>
		/// Method to allow derived controls to do something after ISupportInitialize.EndInit() is called. Default implementation doesn't do anything.
		/// </summary>
		protected virtual void OnEndInit( )
		{
		}

        #endregion ISupportInitialize Members

		internal bool IsInitializing
		{
			get
			{
				return this.isInitializing;
			}
		}

		/// <summary>
		/// Indicates whether instances of this class can host masked edit text box.
		/// </summary>
		protected override bool SupportsEditorWithMask
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Raises Enabled changed event
		/// </summary>
		/// <param name="e">Parameter not used</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			// Disabling leaves edit mode. Re-enabling enters it again only when AlwaysInEditMode
			// is set.
			if ( !this.Enabled && this.GetEditor( ).IsInEditMode )
				this.GetEditor( ).ExitEditMode( false, true );
			else if ( this.Enabled && this.AlwaysInEditMode && !this.GetEditor( ).IsInEditMode )
				this.EnterEditMode( );
		}

        /// <summary>
        /// Called when the font changes.
        /// </summary>
        /// <param name="e">Standard event handler signature. Not used.</param>
        protected override void OnFontChanged(EventArgs e)
        {
            // Sizing runs before the base raises FontChanged, so handlers see the new height.
            this.AutoSizeControl();
            
            if (this.ControlUIElement != null)
                this.ControlUIElement.DirtyChildElements(true);

            base.OnFontChanged(e);
        }

        /// <summary>
        /// Called when the parent's font changes.
        /// </summary>
        /// <param name="e">Standard event handler signature. Not used.</param>
        protected override void OnParentFontChanged(EventArgs e)
        {
            // Recalculate the auto-size height.
            this.AutoSizeControl();
			
			// Dirty the control element to update its children mainly font changes to be passed
			//
			if (this.ControlUIElement != null)
                this.ControlUIElement.DirtyChildElements(true);
        }        

		/// <summary>
		/// Called when control creation is complete.
		/// </summary>
		protected override void OnCreateControl( )
		{
			if ( this.AlwaysInEditMode == true )
				this.EnterEditMode( );

			base.OnCreateControl( );
		}

		/// <summary>
		/// Attempt to measure how wide the control needs to be.
		/// </summary>
		/// <param name="proposedSize"></param>
		/// <returns></returns>
		public override Size GetPreferredSize( Size proposedSize )
		{
			// Use the control's own width if the proposedSize is 0.
            bool widthIsConstrained = true;
            bool heightIsConstrained = true;
            // Widths and heights of 0 or 1 are treated as unconstrained. They are replaced with a
            // huge bound, so the control's current size is used instead of the proposal.
            if (proposedSize.Width == 0 || proposedSize.Width == 1)
            {
                proposedSize.Width = 2000000000;
                widthIsConstrained = false;
            }

            if (proposedSize.Height == 0 || proposedSize.Height == 1)
            {
                proposedSize.Height = 2000000000;
                heightIsConstrained = false;
            }

			// Apply the min/max size constraints.
			// 
			this.ApplyBoundsConstraints( ref proposedSize );

			Size preferredSize = proposedSize;
            Control parent = Utilities.GetParent(this);

            // ToolStripOverflow is added because just showing the overflow does not seem to position the overflow
            // control before asking for it's PreferredSize 
            if (!widthIsConstrained || parent is ToolStrip || parent is ToolStripOverflow)
            {
                preferredSize.Width = (this.Width);
            }

            int height;
            if (this.ShouldAutoSizeHeightWithZoom(out height))
            {
                // The auto-size height only shrinks the proposal; it never exceeds it.
                preferredSize.Height = Math.Min(preferredSize.Height,
                    height);
            }
            else
            {
                if (!heightIsConstrained)
                {
                    preferredSize.Height = this.Height;
                }
            }

			// Apply the min/max size constraints.
			// 
			this.ApplyBoundsConstraints( ref preferredSize );

			return preferredSize;
		}

		/// <summary>
		/// Overridden. Called when the control is entered.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnEnter( EventArgs e )
		{
			// Don't select all when the mouse caused this control to get focus.
			// 
			if (this.selectAllInGotFocus && !this.inMouseDown && this.InternalEditor.SupportsSelectableText)
				this.SelectAll();

            this.selectAllInGotFocus = false;

			base.OnEnter( e );
		}

		/// <summary>
		/// Overridden. Called when the user clicks on the control.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e )
		{
			try
			{
				// The finally block guarantees the flag is reset even if a mouse handler throws.
				this.inMouseDown = true;

				base.OnMouseDown( e );
			}
			finally
			{
				this.inMouseDown = false;
			}
		}

		/// <summary>
		/// Overridden. Called when user shows or hides the control.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
		    // Each show or hide re-arms select-all for the next focus.
		    this.selectAllInGotFocus = true;
		}

		/// <summary>
		/// Resizes the control to fit all the text. Only single-line editors can be auto-sized.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			int suggestedHeight;
			// When auto-sizing applies, the computed height overrides any height the caller
			// passed, even if Height was not in the specified flags.
			if (this.ShouldAutoSizeHeightWithZoom(out suggestedHeight ) )
			{
				height = suggestedHeight;
			}
			
			base.SetBoundsCore(x, y, width, height, specified);
		}

		/// <summary>
		/// Called after the handle has been created
		/// </summary>
		protected override void OnHandleCreated( EventArgs e )
		{
			// A layout that was deferred in OnParentChanged runs here, posted through BeginInvoke
			// so it happens after handle creation completes.
			if ( this.layoutToolStripOnHandleCreate )
			{
				this.BeginInvoke( new MethodInvoker( this.LayoutToolStripOwningOverflow ) );

				this.layoutToolStripOnHandleCreate = false;
			}

			// The hook is created only on the first handle creation. A recreated handle is not
			// hooked again.
			if ( false == this.RecreatingHandle )
				this.CreateSubclasser();

			base.OnHandleCreated( e );
		}

		/// <summary>
		/// Called when the parent changes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged( EventArgs e )
		{
			// The flag is cleared on every parent change, so moving the control off an overflow
			// cancels any pending layout.
			this.layoutToolStripOnHandleCreate = false;

			if (Utilities.GetParent(this) is ToolStripOverflow )
			{
				if (this.IsHandleCreated )
				{
					// The layout is posted rather than run inline. BeginInvoke requires a handle,
					// which is why the not-created case is deferred.
					this.BeginInvoke( new MethodInvoker( this.LayoutToolStripOwningOverflow ) );
				}
				else
				{
					this.layoutToolStripOnHandleCreate = true;
				}
			}

			base.OnParentChanged( e );
		}

		/// <summary>
		/// Returns the editor used for this control
		/// </summary>
        protected override EmbeddableEditorButtonBase InternalEditor
		{
			get
			{
				return this.GetEditor( );
			}
		}

        /// <summary>
        /// Returns the owner used by the editor of this control
        /// </summary>
        protected override EmbeddableEditorOwnerBase EditorOwner
        {
            get
            {
                return this.GetOwner( );
            }
        }

		/// <summary>
		/// Applies the cached selection start and selection length to the specified editor if 
		/// entering edit mode and the below stated conditions are met. Otherwise this method 
		/// caches the current selection from the editor.
		/// <para>
		/// Conditions: inMouseDown == false and this.cachedSelectionStart and this.cachedSelectionLength != -1
		/// </para>
		/// </summary>
		/// <param name="editor">Editor to apply cached selection to when entering the edit mode.</param>
		/// <param name="enteringEditMode">Whether entering edit mode.</param>
		internal void ApplyCachedTextSelection( EmbeddableEditorBase editor, bool enteringEditMode )
		{
			if ( null == editor || ! editor.SupportsSelectableText )
				return;

			// A cached selection is restored only when both values are set (they start at -1 and
			// setters reject negatives) and the user is not clicking, so the click places the
			// caret instead. Otherwise the editor's current selection is cached.
			if ( enteringEditMode && this.cachedSelectionStart >= 0 && this.cachedSelectionLength >= 0 && !this.inMouseDown )
			{
				// If we are entering edit mode then try to restore the original selection in the editor.
				//
				editor.SelectionStart  = this.cachedSelectionStart;
				editor.SelectionLength = this.cachedSelectionLength;
			}
			else
            {
                // Ensure the cached values are updated to reflect any 
                // changes to the selection.
				this.cachedSelectionStart  = editor.SelectionStart;
				this.cachedSelectionLength = editor.SelectionLength;
			}
		}

		/// <summary>
		/// Creates an NativeWindow that will allow us to implement the following messages,
		/// which otherwise would not do anything at on auto-sized editors
		/// </summary>
		private void CreateSubclasser()
		{
			// Creating a NativeWindow needs unmanaged-code permission. If that permission is
			// denied, the control simply runs without the message hook.
			try
			{
                SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if (Utilities.CanAssert)
					perm.Assert();			

				this.CreateSubclasserUnsafe();
			}
			catch ( SecurityException )
			{
			}
		}

		/// <summary>
		/// [Security Permissions]
		/// UnmanagedCode permission are required to create a NativeWindow. 
		/// </summary>
		private void CreateSubclasserUnsafe()
		{
			this.nativeWindow = new UltraWinEditorMaskedControlBaseNativeWindow( this );
		}

		private Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation tabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextSection;


        /// <summary>
        /// A value of -1 means no cached selection yet. Selection is then not restored when edit
        /// mode is entered.
        /// </summary>
        private int cachedSelectionStart = -1;

        private int cachedSelectionLength = -1;

        #region NativeWindowEx
        /// <summary>
        /// NativeWindow derived class to handle messages for this control.  
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode )]
        [SecurityPermission( SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.UnmanagedCode )]
        private class UltraWinEditorMaskedControlBaseNativeWindow : NativeWindow
        {
            /// <summary>
            /// The control whose messages are handled
            /// </summary>
            private UltraWinEditorMaskedControlBase control;

            /// <summary>
            /// Constructs a new UltraWinEditorMaskedControlBaseNativeWindow                                                                    
            /// </summary>
            /// <param name="control"></param>
            internal UltraWinEditorMaskedControlBaseNativeWindow( UltraWinEditorMaskedControlBase control )
            {
                this.control = control;

                // If the handle does not exist yet, the hook attaches on HandleCreated. The
                // handler unsubscribes itself, so it attaches only once.
                if ( control.IsHandleCreated )
                {
                    this.AssignHandle( control.Handle );
                }
                else
                {
                    control.HandleCreated += new EventHandler( control_HandleCreated );
                }
            }

            /// <summary>
            /// Overridden.  Called to handle messages specific to this control.
            /// </summary>
            /// <param name="msg"></param>
            protected override void WndProc( ref Message msg )
            {
                // If the message is one which we custom handle, then
                // handle it appropriately.  If not then just let the base
                // NativeWindow's implementation handle it.
                //
                if ( Enum.IsDefined( typeof( NativeWindowMethods.WindowMessages ), msg.Msg ) )
                {
                    switch ( (NativeWindowMethods.WindowMessages)msg.Msg )
                    {
                        // These messages fall through to the default window handling unchanged.
                        case NativeWindowMethods.WindowMessages.WM_GETTEXT:
                        case NativeWindowMethods.WindowMessages.WM_GETTEXTLENGTH:
                        case NativeWindowMethods.WindowMessages.EM_GETCHARFORMAT:
                        case NativeWindowMethods.WindowMessages.EM_GETFIRSTVISIBLELINE:
                        case NativeWindowMethods.WindowMessages.EM_POSFROMCHAR:
                            break;

                        // Reports the selection as start and end offsets, writing each through its
                        // pointer only when that pointer is non-null. Editors without selectable
                        // text always report 0 and 0.
                        case NativeWindowMethods.WindowMessages.EM_GETSEL:
                        {
                            // get the start and the end ptr locations
                            // for writing information
                            //
                            int ibStart;
                            int ibEnd;
                            if ( control.InternalEditor.SupportsSelectableText )
                            {
                                ibStart = control.SelectionStart;
                                ibEnd = ibStart + control.SelectionLength;
                            }
                            else
                            {
                                ibStart = 0;
                                ibEnd = 0;
                            }


                            // write the information to the pointers, if they're valid
                            //
                            if ( msg.WParam != IntPtr.Zero )
                            {
                                Marshal.WriteInt32( msg.WParam, ibStart );
                            }

                            if ( msg.LParam != IntPtr.Zero )
                            {
                                Marshal.WriteInt32( msg.LParam, ibEnd );
                            }

                            // encode the return value according to the spec
                            //
                            msg.Result = (IntPtr)( ibStart + ( ibEnd << 16 ) );

                            return;
                        }
                        case NativeWindowMethods.WindowMessages.EM_SETSEL:
                        {
                            IntPtr wParam = msg.WParam;
                            int start = (int)wParam.ToInt64();
                            IntPtr lParam = msg.LParam;
                            int end = (int)lParam.ToInt64();

                            // special case for all selected
                            //
                            if ( start == 0 && end == -1 )
                            {
                                control.SelectAll();
                            }
                            else
                            {
                                // special case no selection
                                //
                                if ( start == -1 )
                                    control.SelectionLength = 0;
                                else
                                {
                                    // adjust for start > end scenario
                                    //
                                    if ( start > end )
                                    {
                                        int temp = start;
                                        start = end;
                                        end = temp;
                                    }

                                    control.SelectionStart = start;
                                    control.SelectionLength = end - start;
                                }
                            }

                            return;
                        }
                        // The replacement text is read as a native string from LParam. It is
                        // applied only in edit mode; otherwise the message is swallowed and
                        // nothing changes.
                        case NativeWindowMethods.WindowMessages.EM_REPLACESEL:
                            if ( control.GetEditor().IsInEditMode )
                            {
                                IntPtr textPtr = msg.LParam;
                                string text = Marshal.PtrToStringAuto( textPtr );

                                control.SelectedText = text;
                            }
                            return;
                        // The control is treated as a single-line box, so there is always one
                        // line, every character lies on line 0, and only line 0 starts at index 0.
                        case NativeWindowMethods.WindowMessages.EM_GETLINECOUNT:
                            msg.Result = new IntPtr( 1 );
                            return;
                        case NativeWindowMethods.WindowMessages.EM_LINEFROMCHAR:
                            msg.Result = new IntPtr( 0 );
                            return;
                        case NativeWindowMethods.WindowMessages.EM_LINEINDEX:
                        {
                            IntPtr wParam = msg.WParam;
                            int line = (int)wParam.ToInt64();
                            if ( line == 0 )
                                msg.Result = IntPtr.Zero;
                            else
                                msg.Result = new IntPtr( -1 );
                            return;
                        }
                        case NativeWindowMethods.WindowMessages.EM_LINELENGTH:
                        {
                            IntPtr wParam = msg.WParam;
                            int charIndex = (int)wParam.ToInt64();
                            int textLength = control.Text.Length;

                            // An index past the end of the text yields 0. An index of -1 yields
                            // the count of unselected characters. For example, text of 10 with 4
                            // selected gives 6.
                            if ( charIndex > textLength )
                                msg.Result = IntPtr.Zero;
                            else
                            {
                                // indicating that they want the entire control's text
                                //
                                if ( charIndex == -1 )
                                {
                                    int result = textLength - control.SelectionLength;

                                    msg.Result = (IntPtr)( result );
                                }
                                else
                                {
                                    // we can replace the editbox content with any
                                    // length of text, so return the requested number
                                    // of characters to get/set
                                    //
                                    msg.Result = (IntPtr)( textLength );
                                }
                            }

                            return;
                        }
                        // In edit mode, WM_CLEAR deletes the selection by assigning null as the
                        // selected text.
                        case NativeWindowMethods.WindowMessages.WM_CLEAR:
                        {
                            if ( control.GetEditor( ).IsInEditMode )
                            {
                                control.SelectedText = null;
                            }
                            return;
                        }
                        default:
                            break;
                    }
                }

                // Every message not returned early above reaches the default window procedure.
                base.WndProc( ref msg );
            }

            /// <summary>
            /// Handles the control's HandleCreated event.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void control_HandleCreated( object sender, EventArgs e )
            {
                control.HandleCreated -= new EventHandler( control_HandleCreated );
                this.AssignHandle( this.control.Handle );
            }
        }
        #endregion

        /// <summary>
        /// Called when a touch provider is registered or unregistered.
        /// </summary>
        /// <param name="touchProvider"></param>
        /// <param name="touchProviderListVersion"></param>
        protected internal override void OnTouchProviderRegistrationChanged( ITouchProvider touchProvider, int touchProviderListVersion )
        {
            base.OnTouchProviderRegistrationChanged( touchProvider, touchProviderListVersion );
            this.AutoSizeControl( );
        }

        /// <summary>
        /// Called when the touch provider state changes.
        /// </summary>
        /// <param name="invalidate"></param>
        protected internal override void OnTouchProviderStateChange( bool invalidate )
        {
            base.OnTouchProviderStateChange( invalidate );
            this.AutoSizeControl( );
        }
    }
}
