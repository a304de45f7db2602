namespace Infragistics.Win.UltraWinEditors
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.CalcEngine;
	using Infragistics.Win.Design;
	using Infragistics.Win.UltraWinToolTip;
	using TimeZoneInfo = Infragistics.Win.TimeZoneInfo;

	#region TimeSpanEditorValidationErrorEventArgs class

	/// <summary>
	/// Arguments for the <see cref="TimeSpanEditor.ValidationError"/> event.
	/// </summary>
	public class TimeSpanEditorValidationErrorEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Private Vars

		private TimeSpanEditorInvalidValueReason reason;

		/// <summary>
		/// Both flags default to true: unless a handler changes them, the user is prompted and
		/// focus stays on the control.
		/// </summary>
		private bool	promptUser		= true;
		private bool	retainFocus		= true;

		private string	messageBoxTitle = string.Empty;
		/// <summary>
		/// Hand is the default icon when a handler does not choose another.
		/// </summary>
		private MessageBoxIcon	messageBoxIcon = MessageBoxIcon.Hand;
		private string  message			= string.Empty;
		
		private string invalidText		= string.Empty;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TimeSpanEditorValidationErrorEventArgs"/> instance.
		/// </summary>
		/// <param name="invalidText">The invalid text.</param>
		/// <param name="reason">The reason the text is invalid</param>
		/// <param name="message">The message that will be shown if the <see cref="PromptUser"/> property is set to true.</param>
		public TimeSpanEditorValidationErrorEventArgs( string invalidText, TimeSpanEditorInvalidValueReason reason, string message )
		{
			this.invalidText  = invalidText;
			this.reason  = reason;
			this.message = message;
		}
		
		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Determines if the user is prompted dialog.
		/// </summary>
		public bool PromptUser
		{
			get { return this.promptUser; }
			set { this.promptUser = value; }
		}

		/// <summary>
		/// Gets or sets whether the control retains focus after the <see cref="ValidationError"/> event fires.
		/// </summary>
        /// <remarks>
        /// <para class="body">If this event is fired in response to actions involving the forms designer of Visual Studio .NET (e.g. loading or saving), 
        /// then this property is always reset to false, to avoid annoying users with message boxes while working with Visual Studio interface.</para>
        /// </remarks>
		public bool RetainFocus
		{
			get { return this.retainFocus; }
			set 
			{
				this.retainFocus = value; 				
			}
		}

		/// <summary>
		/// Gets or sets the title text of the message box shown to 
		/// the user if the validation fails and the end-user input is rejected.
		/// </summary>
		public string MessageBoxTitle
		{
			get
			{
				// A null or empty title falls back to the localized default, so this getter never
				// returns the stored empty value.
				if (this.messageBoxTitle == null ||
					this.messageBoxTitle.Length == 0)
				{
					return SR.GetString("TimeSpanEditorValidationErrorEventArgs_MessageBoxTitle");
				}
				else
				{
					return this.messageBoxTitle;
				}
			}
			set { this.messageBoxTitle  = value; }
		}

		/// <summary>
		/// Gets or sets the icon shown to the user
		/// if the validation fails and the end-user input is rejected.
		/// </summary>
		public MessageBoxIcon MessageBoxIcon
		{
			get { return this.messageBoxIcon; }
			set { this.messageBoxIcon = value; }
		}

		/// <summary>
		/// Gets or sets the text shown to
		/// the user if the validation fails and the end-user input is rejected.
		/// </summary>
		public string Message
		{
			get
			{
				return this.message;
			}
			set { this.message = value; }
		}

		/// <summary>
		/// Gets the end-user's input.
		/// </summary>
		public string InvalidText
		{
			get { return this.invalidText; }
			set { this.invalidText = value; }
		}

		/// <summary>
		/// Gets a value indicating the reason the validation failed.
		/// </summary>
		public TimeSpanEditorInvalidValueReason Reason
		{
			// The reason is fixed at construction and has no setter, unlike the text and message.
			get { return this.reason; }
		}
		#endregion Public Properties


	}

    #endregion // TimeSpanEditorValidationErrorEventArgs class


    #region UltraTimeZoneEditor class

    /// <summary>
	/// <!-- since 7.2 -->
    /// Binds to various sources and displays a list of time zones.
	///</summary>
	/// <remarks>
    /// <para class="body"><b>UltraTimeZoneEditor</b> binds to various data sources and displays a time zones
	/// at design-time or run-time. The underlying list is displayed according to values 
	/// in the <b>DisplayMember</b> and <b>ValueMember</b> properties.</para>
	/// <para class="body"><b>UltraTimeZoneEditor</b> supports the <b>MaskInput</b> and 
	/// the <see cref="EmbeddableTextEditor.MaskEditMode"/> properties, which can be 
	/// used to implement real-time validation.</para>
	/// <para class="body">See <see cref="EmbeddableEditorBase.Value"/> property for information on editing numeric values with an associated prompt character.</para>
	/// </remarks>
	[LicenseProvider( typeof(Infragistics.Shared.UltraLicenseProvider ) )]
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraTimeZoneEditor.png")]
	[Infragistics.Shared.ClassInfo(FullyQualifiedTypeName= Infragistics.Shared.AssemblyRef.Editors + "UltraWinEditors.UltraTimeZoneEditor", 
		 AutoGeneratedPropertyList = new string[] {
													 "DropDownStyle",
													 "ControlAppearance",
													 "SelectionOnFocus",
													 "SelectionStart",
													 "SelectionLength",
													 "MaxLength",
													 "KeyRepeatDelay",
													 "KeyRepeatRate",
													 "Text"
												 })]
	[Designer("Infragistics.Win.UltraWinEditors.UltraComboEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[DefaultProperty("Text")]
	[DefaultEvent("ValueChanged")]
	[LocalizedDescription("LD_UltraTimeZoneEditor")]
	[LookupBindingProperties()]
	public class UltraTimeZoneEditor : UltraComboEditor, IProvidesEmbeddableEditor, IUltraLicensedComponent
	{
		#region Constants
		
		private const bool defaultShowFontTypeIndicator = true;
		private const bool defaultShowTimeZonesInFont = true;

		#endregion Constants


		#region Private Vars

		// Cached the license instance
		private UltraLicense license;

		bool isValueListSubObjectPropChangeEventHooked;

		#endregion Private Vars


		#region Constructor

		/// <summary>
		/// Initializes a new <b>UltraTimeZoneEditor</b>.
		/// </summary>
		public UltraTimeZoneEditor()		
		{
			try
			{
				// If the license file cannot be found, license stays null and the control is still
				// built. Any other failure to validate the license propagates out of the
				// constructor.
				this.license = LicenseManager.Validate(typeof(UltraTimeZoneEditor), this) as UltraLicense;
			}catch( System.IO.FileNotFoundException )  
			{
			}
		}
		#endregion Constructor

		#region Controls

		#region Common

		internal protected virtual TimeZoneEditor TimeZoneEditor
		{
            // This is null when EditorWithCombo is not a TimeZoneEditor. Every member below
            // dereferences it, so the editor factories further down must keep returning
            // TimeZoneEditor.
            get { return this.EditorWithCombo as TimeZoneEditor; }
		}

		#endregion // Common

		#endregion // Controls

		#region Base Class Overridden Properties

		#region ValueList
        /// <summary>
        /// <!-- since 7.2 -->
        /// Returns or sets the ValueList to be used to display editor items.
        /// </summary>
        /// <remarks>
        /// <para class="body">Use ValueList when you need to perform unbound drop down operations and only need to provide a collection of items to display and select from.</para>
        /// <para class="body">Setting both ValueList and DataSource properties is not allowed. The code that sets one of these properties clears the other.</para>
        /// </remarks>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ValueList ValueList
		{
			get
			{
				// The list belongs to the embedded TimeZoneEditor. This property has no setter, so
				// callers cannot swap in their own list.
				ValueList valueList = this.TimeZoneEditor.InternalValueList;
				// The handler is attached on the first read only, and the flag guards against
				// adding it twice. Dispose relies on the same flag to detach it exactly once.
				if (!this.isValueListSubObjectPropChangeEventHooked)
				{
					this.TimeZoneEditor.InternalValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.isValueListSubObjectPropChangeEventHooked = true;
				}

				// Checked-list settings are applied again on every read, so a caller always
				// receives the list with the current settings, not only the settings from the
				// first access.
				this.ApplyCheckedListSettings( valueList );

                return valueList;
			}			
		}

		internal TimeZoneEditor TimeZoneEditorCopy
		{
			// This is null if the provided editor is not a TimeZoneEditor.
			get { return this.ProvidedEditor as TimeZoneEditor; }
		}
		#endregion ValueList

		#region DefaultDropDownListWidth
		/// <summary>
		/// Returns -1
		/// </summary>
		protected internal override int DefaultDropDownListWidth
		{
			// -1 is returned instead of a fixed pixel width for the drop-down.
			get { return -1;}
		}
		#endregion DefaultDropDownListWidth

		#region DefaultHasMRUList
		/// <summary>
		/// Returns false
		/// </summary>
		protected internal override bool DefaultHasMRUList
		{
			get { return false; }
		}

		#endregion DefaultHasMRUList

		#region DefaultMaxMRUItems
		/// <summary>
		/// Returns 5
		/// </summary>
		protected internal override int DefaultMaxMRUItems
		{
			get { return 5; }
		}
		#endregion DefaultMaxMRUItems

		#region DefaultMaxDropDownItems
		/// <summary>
		/// Returns 15
		/// </summary>
		protected internal override int DefaultMaxDropDownItems
		{
			get { return 15;}
		}
		#endregion DefaultMaxDropDownItems

		#region DefaultDropDownStyle
		protected internal override Infragistics.Win.DropDownStyle DefaultDropDownStyle
		{
			get
			{
				// List-only style: the text has to be one of the listed time zones.
				return Infragistics.Win.DropDownStyle.DropDownList;
			}
		}
		#endregion DefaultDropDownStyle

        /// <summary>
        /// Returns or sets a value which determines the size that is available to display the dropdown's resize handle.
        /// </summary>
        /// <value>A <see cref="Infragistics.Win.DropDownResizeHandleStyle"/> that determines the size that is available to display the dropdown's resize handle</value>
        /// <remarks>
        /// <p class="body">Attaches a resize handle to the bottom right corner of the drop-down window.  This value can be specified to determine the size of the drop-down resize handle.</p>
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(DropDownResizeHandleStyle.Default)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override DropDownResizeHandleStyle DropDownResizeHandleStyle
        {
            get
            {
                // The resize handle style lives on the internal list. Reading it through ValueList
                // also attaches the change handler on first use.
                return this.ValueList.DropDownResizeHandleStyle;
            }

            set
            {
                this.ValueList.DropDownResizeHandleStyle = value;
            }
        }

		#region Items

		/// <summary>
		/// Retieves the value list items which comprise the drop down portion of the control
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Items</b> property retrieves a <see cref="ValueListItemsCollection"/> object which is used creates and add <see cref="ValueListItem"/> objects to the editor items.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public override ValueListItemsCollection Items
		{
			get
			{
				return base.Items;
			}
		}
		#endregion Items

		#endregion // Base Class Overridden Properties

		#region Base Class Overridden Methods

        /// <summary> 
        /// Called when the control is activated.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // In always-in-edit mode, entering the control selects all of its text, so the first
            // keystroke replaces the current zone name.
            if (this.AlwaysInEditMode)
                this.EditorWithCombo.TextBox.SelectAll();
        }

		/// <summary>
		/// After the current window is created, forces the control to refresh the list of items
		/// and, if nothing is selected yet, selects the local time zone.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// The list is filled before the lookup below, because FindByStandardName searches the
			// items the editor already holds.
			this.RefreshList();						

			// The base control sets cachedSelectedIndex to -1 while no item is selected; only then
			// is the local zone preselected, so a selection made before the window exists is kept.
			if (this.cachedSelectedIndex == -1)
			{
				// The local zone is matched by its standard name, and the first zone with that
				// name wins. When no zone matches, Text is set to an empty string instead of a
				// display name.
				TimeZoneInfo localTimeZone = this.TimeZoneEditor.FindByStandardName(System.TimeZone.CurrentTimeZone.StandardName);
				string text = localTimeZone == null ? string.Empty : localTimeZone.DisplayName;
				this.Text = text;
			}
		}

		/// <summary>
		/// Place holder that has been overridden in dervied editor types so that any code with it can be run.
		/// </summary>
		protected override void OnBeginInit()
		{
			base.OnBeginInit();

			// The list is filled again at the start of designer or ISupportInitialize
			// initialization, so that values restored during that phase can match items.
			this.RefreshList();	
		}

		#region IProvidesEmbeddableEditor interface implementation

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				// This cast is always true for this class, so the shared editor copy is returned,
				// typed as TimeZoneEditor.
				return this != null ? this.TimeZoneEditorCopy : null;
			}
		}
		#endregion IProvidesEmbeddableEditor interface implementation

		#region IUltraLicensedComponent interface implementation
		
		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}
		#endregion IUltraLicensedComponent interface implementation

		#region RefreshList
		/// <summary>
		/// Refreshes the list of time zones to be displayed.
		/// </summary>
		public override void RefreshList()
		{
			// There is really nothing to refresh as we don't cache anything but we can keep the
			// option open to cache in the future so just delegate to the embeddable editor.
			this.TimeZoneEditor.RefreshList();
		}
		#endregion RefreshList

		#region FindString

		/// <summary>
		/// Finds the first item that begins with the characters in the specified string.
		/// </summary>
		/// <param name="s">String containing the time zone(s) to be searched.</param>
		public override int FindString(string s)
		{
			// The list may still be empty if no search has run before the control was created. It
			// is filled on demand so the search has items to match.
			if (this.TimeZoneEditor.InternalValueList.ValueListItems.Count == 0)
				this.RefreshList();

			// Starting at -1 makes GetValue search from the first item. The index it leaves
			// behind, -1 when nothing matches, is returned as it stands.
			int index = -1;
			this.TimeZoneEditor.ValueList.GetValue(s, ref index);

			return index;
		}		
		#endregion FindString

		#region FindString (overload with startIndex)
		/// <summary>
		/// Finds the first item after the specified index that begins with the characters in the specified string.
		/// </summary>
		/// <param name="s">String containing the time zone(s) to be searched.</param>
		/// <param name="startIndex">The zero-based index of the item preceding the first item to be searched. Set to -1 to search from the beginning of the control.</param>
		public override int FindString(string s, int startIndex)
		{
			if (this.TimeZoneEditor.InternalValueList.ValueListItems.Count == 0)
				this.RefreshList();

			// The caller's startIndex is passed in as the position just before the first item to
			// search, and the index found is written back into it.
			int index = startIndex;
			this.TimeZoneEditor.ValueList.GetValue(s, ref index);

			return index;
		}
		#endregion

		#region FindStringExact
		/// <summary>
		/// Finds the first item in the control that exactly matches the specified string. 
		/// </summary>
		/// <param name="s">String containing the time zone to search for.</param>
		public override int FindStringExact(string s)
		{
			if (this.TimeZoneEditor.InternalValueList.ValueListItems.Count == 0)
				this.RefreshList();

			int index = -1;
			object item = null;
			item = this.TimeZoneEditor.ValueList.GetValue(s, ref index);

			// A null item or an index of -1 means there was no prefix match. In that case no exact
			// comparison is tried, and the item collection is never indexed with -1.
			if (item == null || index == -1)
				return -1;

			// GetValue can return a partial match, so the display text is compared exactly and
			// case-sensitively. For example, a search string that is only the start of a display
			// text finds an item but returns -1.
			return (s.Equals(this.TimeZoneEditor.InternalValueList.ValueListItems[index].DisplayText)) ? index : -1;
		}
		#endregion FindStringExact

		#region FindStringExact (overload with startIndex)

		/// <summary>
		/// Finds the first item in the control that exactly matches the specified string. 
		/// </summary>
		/// <param name="s">String containing the time zone to search for.</param>
		/// <param name="startIndex">The zero-based index of the item preceding the first item to be searched. Set to -1 to search from the beginning of the control.</param>
		public override int FindStringExact(string s, int startIndex)
		{
			if (this.TimeZoneEditor.InternalValueList.ValueListItems.Count == 0)
				this.RefreshList();

			int index = startIndex;
			object item = null;
			item = this.TimeZoneEditor.ValueList.GetValue(s, ref index);

			if (item == null || index == -1)
				return -1;

			// Same exact check as the overload without a start index: a prefix match found after
			// startIndex counts only if its display text equals s exactly.
			return (s.Equals(this.TimeZoneEditor.InternalValueList.ValueListItems[index].DisplayText)) ? index : -1;
		}
		#endregion FindStringExact (overload with startIndex)

		#region FindByStandardName
		/// <summary>
		/// Finds the <see cref="TimeZoneInfo"/> that has the matching <see cref="TimeZoneInfo.StandardName"/>. If more than one item in the list matches the supplied name the first time zone is returned. If no matching time zone is found null is returned.
		/// </summary>
		/// <param name="standardName">String containing the standard name of the time zone to search for.</param>
		public TimeZoneInfo FindByStandardName(string standardName)
		{
			return this.TimeZoneEditor.FindByStandardName(standardName);
		}
		#endregion FindByStandardName

		#region OnSubObjectPropChanged

		/// <summary>
		/// Performs processing when the value at a first-level or nested subordinate object property has changed.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// A font change on the list changes how the time zone items are drawn, so the list is
			// rebuilt. The null check on Trigger must come before the cast of its PropId.
			if (propChangeInfo.Source is ValueList &&
				propChangeInfo.Trigger != null &&
				(AppearancePropIds)propChangeInfo.Trigger.PropId == AppearancePropIds.FontData)
			{
				this.TimeZoneEditor.RefreshList();
			}


			// Changes to the items collection stop here and never reach the base handler, so
			// filling or refreshing the time zone list raises no item-change notifications for
			// clients.
			if ((ValueListPropIds)propChangeInfo.PropId == ValueListPropIds.ValueListItems)	
			{
				// Do nothing since the time zone list is not ussable by clients so changes to it
				// dont really matter.
				return;
			}

			
			// Every other notification, including the font change handled above, still goes
			// through to the base class.
			base.OnSubObjectPropChanged(propChangeInfo);
		}

        #endregion //OnSubObjectPropChanged

		#region CreateComponentRole
        /// <summary>
        /// Called by the style component to create an appropriate <see cref="ComponentRole"/> object.
        /// </summary>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinEditorsControlRole(this, StyleUtils.ComponentType.UltraTimeZoneEditor);
        }        
        #endregion //CreateComponentRole

		#region Dispose
		/// <summary>
        /// Releases the unmanaged resources used by the <b>UltraTimeZoneEditor</b> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// The handler is removed only when disposing managed state and only if it was
			// attached, so the list keeps no reference back to a disposed control.
			if ( this.isValueListSubObjectPropChangeEventHooked && disposing )
			{
				this.TimeZoneEditor.InternalValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.isValueListSubObjectPropChangeEventHooked = false;
			}

			base.Dispose(disposing);
		}
		#endregion Dispose

		/// <summary>
		/// Returns an <see cref="EmbeddableEditorBase"/> to be used within this control. This method will only be called once and the returned editor will be shared across all controls that support displaying text.
		/// </summary>
		/// <returns></returns>
		protected override EditorWithText CreateEditorWithText()
		{
			// The shared editor must be a TimeZoneEditor, because the TimeZoneEditor property
			// casts to that type.
			return new TimeZoneEditor();
		}

		/// <summary>
		/// Returns an <see cref="EmbeddableEditorBase"/> to be used within this control. This method will be called whenever an instance explicitly needs its own private editor since the shared editor can't be used.
		/// </summary>
		/// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> instance that this editor will be shared within.</param>
		/// <returns></returns>
		protected override EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
		{
			// A private editor for one owner, of the same type as the shared one for the same
			// reason.
			return new TimeZoneEditor(owner);			
		}
 
		#endregion Base Class Overridden Methods

		#region Events

		#region InitializeDataItem
		/// <summary>
		/// Occurs when an item is being added to the drop down list.
		/// </summary>
		/// <remarks>
		///	<p class="body">The initialize data item event is fired after an item has been added to the list. This event can be used to access the <see cref="ValueListItem"/> just added and perform 
		///	processing on it, for example setting style or appearance related properties to give some items a unique appearance. 
		/// </p>  
		/// </remarks>
		/// <seealso cref="InitializeDataItemEventArgs"/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event InitializeDataItemHandler InitializeDataItem
		{
			add
			{
				base.InitializeDataItem += value;
			}
			remove
			{
				base.InitializeDataItem -= value;
			}
		}
		#endregion InitializeDataItem

		#endregion Events

		#region ValueMember
		/// <summary>
		/// Not applicable
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ValueMember
		{
			get { return base.ValueMember; }
			set	{ base.ValueMember = value; }
		}
		#endregion ValueMember

		#region DisplayMember
		/// <summary>
		/// Not applicable
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string DisplayMember
		{
			get { return base.DisplayMember; }
			set	{ base.DisplayMember = value; }
		}
		#endregion DisplayMember

		#region DataMember
		/// <summary>
		/// Not applicable
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string DataMember
		{
			get { return base.DataMember; }
			set { base.DataMember = value; }
		}
		#endregion DataMember

		#region DataSource
		/// <summary>
		/// Not applicable
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object DataSource
		{
			get { return base.DataSource; }
			set { base.DataSource = value; }
		}
		#endregion DataSource
    }

    #endregion //UltraTimeZoneEditor Class
}
