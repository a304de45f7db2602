using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Control that allows a user to pick a font name from a list of available fonts
	/// </summary>
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraFontNameEditor.png")]
	[ LicenseProvider(typeof(UltraLicenseProvider)),
	Designer("Infragistics.Win.UltraWinEditors.UltraComboEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[ DefaultProperty("Text"),
	 DefaultEvent("ValueChanged")]
	[LocalizedDescription("LD_UltraFontNameEditor")]
	[LookupBindingProperties()]
	public class UltraFontNameEditor : UltraComboEditor, IProvidesEmbeddableEditor, IUltraLicensedComponent
	{
		#region Private Member Variables

		/// <summary>
		/// These defaults are shared by the fields, the Reset methods and the ShouldSerialize
		/// methods, which must agree.
		/// </summary>
		private const bool defaultShowFontTypeIndicator = true;
		private const bool defaultShowFontNamesInFont = true;
		
		private UltraLicense license;

		/// <summary>
		/// This guards against adding the handler more than once; Dispose removes the handler only
		/// when this flag is set.
		/// </summary>
		private bool isValueListSubObjectPropChangeEventHooked = false;

		private bool showFontTypeIndicator = UltraFontNameEditor.defaultShowFontTypeIndicator;
		private bool showFontNamesInFont   = UltraFontNameEditor.defaultShowFontNamesInFont;
		
		#endregion Private Member Variables

		
		#region Constructor
		
		/// <summary>
		/// Constructor for UltraFontNameEditor
		/// </summary>
		public UltraFontNameEditor()
		{
			// A missing license file is ignored, which leaves license null.
			try
			{
				this.license = LicenseManager.Validate(typeof(UltraFontNameEditor), 
					this) as UltraLicense;
			}
			catch(System.IO.FileNotFoundException)
			{
			}
		}

		#endregion Constructor

		#region EditorWithCombo		
	
		/// <summary>
		/// Returns the FontNameEditor
		/// </summary>
		protected internal virtual FontNameEditor FontNameEditor 
		{ 
			get
			{ 
				return this.EditorWithCombo as FontNameEditor;
			}
		}	
	
		#endregion // EditorWithCombo

		#region ValueList
  	
		/// <summary>
		/// Returns the ValueList that contains the items for the control.
		/// </summary>
		[ Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]	
		public override ValueList ValueList
		{
			get 
			{ 
				// The handler is added on the first get, so no prop-change notices arrive until
				// something reads ValueList.
				ValueList valueList = this.FontNameEditor.InternalValueList;
				if (!this.isValueListSubObjectPropChangeEventHooked)
				{
					// Reading ValueList also reapplies the checked-list settings on every get.
					this.FontNameEditor.InternalValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.isValueListSubObjectPropChangeEventHooked = true;
				}

				// Apply the settings here so the properties on the value list
				// are automatically synchronized.
				//
				this.ApplyCheckedListSettings( valueList );

				return valueList;
			}
		}  

		#endregion // ValueList

		#region FontNameEditorCopy
		internal FontNameEditor FontNameEditorCopy 
		{ 
			get
			{ 
				return this.ProvidedEditor as FontNameEditor;
			}
		}
		#endregion // EditorCopy

		#region Items
		/// <summary>
		/// This property will always return an empty ValueListItemsCollection for UltraFontNameEditor.  The list of items for
		/// the combo will always reflect the font names.
		/// </summary>
		/// <remarks>
		/// <para class="body">The list of items for the combo will always reflect the font names.</para>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public override ValueListItemsCollection Items
		{
			get
			{
				// The list is filled from the installed fonts, not from this collection, and
				// ShouldSerializeItems keeps it out of serialization.
				return base.Items;
			}

		}

		#endregion // Items

		#region ShowFontTypeIndicator

		/// <summary>
		///	<p class="body">A value indicating whether the type indicator icon will be displayed to the left of
		/// the font name.</p>
		///	<p class="body">'True' will indicate that the Font Type will be displayed to the left of the font name is the
		/// list/drop-down list.  'False' will hide the Font Type indicator.</p>
		///	</summary>
		[ LocalizedCategory("LC_Appearance"),
		  LocalizedDescription("LD_UltraFontNameEditor_P_ShowFontTypeIndicator") ]
		public bool ShowFontTypeIndicator
		{
			get { return this.showFontTypeIndicator; }
			set
			{
				// Both the control editor and the copy are updated, so later synchronization has
				// nothing to change.
				if (value != this.showFontTypeIndicator)
				{
					this.showFontTypeIndicator = value;
					// This property now returns a copy editor instead of the original one. Sync the
					// property of the control editor so we don't unncessarily do an automatic synchronization
					// later on.
					//
					this.FontNameEditor.ShowFontTypeIndicator = this.showFontTypeIndicator;
					this.FontNameEditorCopy.ShowFontTypeIndicator = this.showFontTypeIndicator;
					
					this.NotifyPropChange( PropertyID.ShowFontTypeIndicator );
				}
			}
		}

		#endregion // ShowFontTypeIndicator

		#region ShowFontNamesInFont

		/// <summary>
		///	<p class="body">A value indicating whether the Font NAmes will be displayed
		/// using the font itself.</p>
		///	<p class="body">'True' will indicate that the item text will be displayed in the font it represents.
		/// 'False' will show the item text using the font specified in the Appearance.</p>
		///	</summary>
		[ LocalizedCategory("LC_Appearance"),		  
		  LocalizedDescription("LD_UltraFontNameEditor_P_ShowFontNamesInFont") ]
		public bool ShowFontNamesInFont
		{
			get { return this.showFontNamesInFont; }
			set
			{
				// This follows the same pattern as ShowFontTypeIndicator: both editors are set
				// before the change notice.
				if (value != this.showFontNamesInFont)
				{
					this.showFontNamesInFont = value;
					// This property now returns a copy editor instead of the original one. Sync the
					// property of the control editor so we don't unncessarily do an automatic synchronization
					// later on.
					//
					this.FontNameEditor.ShowFontNamesInFont = this.showFontNamesInFont;
					this.FontNameEditorCopy.ShowFontNamesInFont = this.showFontNamesInFont;
					
					this.NotifyPropChange( PropertyID.ShowFontNamesInFont );
				}
			}
		}

		#endregion // ShowFontNamesInFont


		
        #region OnEnter

        /// <summary>
        /// Called when the control receives focus
        /// </summary>
        /// <param name="e">Contains arguments pertaining to the event</param>
        protected override void OnEnter( System.EventArgs e )
        {
            base.OnEnter( e );

            // Selecting all text on entry lets a typed name replace the current one.
            if ( this.AlwaysInEditMode )
				this.EditorWithCombo.TextBox.SelectAll();
	}
		#endregion // OnEnter

		
		#region Base class overrides	
	



		#region DefaultDropDownListWidth
	
		/// <summary>
		/// Returns the value used to autosize the drop down.  Returns -1.
		/// </summary>
		protected internal override int DefaultDropDownListWidth
		{
			// -1 makes the drop-down size itself to fit the widest font name.
			get { return -1; }
		}

		#endregion DefaultDropDownListWidth


		#region DefaultHasMRUList
	
		/// <summary>
		/// Returns whether the editor has a mru list.
		/// </summary>
		protected internal override bool DefaultHasMRUList
		{
			get { return true; }
		}

		#endregion DefaultHasMRUList


		#region DefaultMaxMRUItems
	
		/// <summary>
		/// Returns the value used to determine the maximum number of items for the MRU list.  Returns 10.
		/// </summary>
		protected internal override int DefaultMaxMRUItems
		{
			get { return 10; }
		}

		#endregion DefaultMaxMRUItems


		#region DefaultMaxDropDownItems
	
		/// <summary>
		/// Returns the value used to autosize the drop down.  Returns 12.
		/// </summary>
		protected internal override int DefaultMaxDropDownItems
		{
			get 
			{
				return 12;
			}
		}

		#endregion DefaultMaxDropDownItems
		
		
		#region DropDownResizeHandleStyle
		//
		/// <summary>
		///	<p class="body">Accessor method for the DropDownResizeHandleStyle on the 'ValueList' object.</p>
		///	</summary>
		///  <returns>The drop-down resize style for the current value list.</returns>
		[ Browsable( false ),
		  EditorBrowsable( EditorBrowsableState.Never ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
		  DefaultValue( DropDownResizeHandleStyle.Default )]
		public override DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get
			{
				// This setting lives on the ValueList, so reading it also hooks the prop-change
				// handler.
				return this.ValueList.DropDownResizeHandleStyle;
			}
			set
			{
				this.ValueList.DropDownResizeHandleStyle = value;
			}
		}
		#endregion // DropDownResizeHandleStyle

		#region Resets

		/// <summary>
		/// Resets ShowFontTypeIndicator to its default Value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowFontTypeIndicator( )
		{
			// The Reset methods go through the property setters, which sync the editors and raise
			// the change notice.
			this.ShowFontTypeIndicator = UltraFontNameEditor.defaultShowFontTypeIndicator;
		}

		/// <summary>
		/// Resets ShowFontNamesInFont to its default Value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowFontNamesInFont( )
		{
			this.ShowFontNamesInFont = UltraFontNameEditor.defaultShowFontNamesInFont;
		}
		#endregion // Resets

		#region ResetItems
   
		/// <summary>
		///  Refreshes the Items collection.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public override void ResetItems( )
		{
			FontNameEditor fontNameEditor = this.ControlEditor as FontNameEditor;
			// Nothing is refreshed if the control editor is not a FontNameEditor.
			if ( null != fontNameEditor )
				fontNameEditor.RefreshList( );
		}

		#endregion // ResetItems


		#region ShouldSerialize

		/// <summary>
		/// Determines if ShowFontTypeIndicator needs to be serialized
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeShowFontTypeIndicator( )
		{
			// Only a value that differs from its default is written to the designer code.
			return UltraFontNameEditor.defaultShowFontTypeIndicator != this.showFontTypeIndicator;
		}

		/// <summary>
		/// Determines if ShowFontNamesInFont needs to be serialized
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeShowFontNamesInFont( )
		{
			return UltraFontNameEditor.defaultShowFontNamesInFont != this.showFontNamesInFont;
		}
		#endregion // ShouldSerialize

		/// <summary>
		/// This method has no effect on UltraFontNameEditor.
		/// </summary>
		/// <returns></returns>
		protected override bool ShouldSerializeItems()
		{
			return false;
		}
		
		
		#region IProvidesEmbeddableEditor.Editor

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{ 
				IProvidesEmbeddableEditor ipee = this;

				// ipee is this, so the check always passes and the copy editor is always returned.
				return ipee != null ? this.FontNameEditorCopy : null;
			}
		}

		#endregion // IProvidesEmbeddableEditor.Editor


		#region IUltraLicensedComponent.License

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{ 
				return this.license; 
			}
		}

		#endregion // IUltraLicense.License

		#endregion // Base class overrides
        


		#region Public methods

		#region IsSymbolFont

		/// <summary>
		/// Determines if the specified font is a symbol font.
		/// </summary>
		/// <param name="fontName">The name of the font.</param>
		/// <returns>True if the font is a symbol font.</returns>
		public bool IsSymbolFont( string fontName )
		{
			return this.FontNameEditor.IsSymbolFont( fontName );
		}

		/// <summary>
		/// Determines if the specified font is a symbol font.
		/// </summary>
		/// <param name="font">A font object specifying a font.</param>
		/// <returns>True if the font is a symbol font.</returns>
		public bool IsSymbolFont( System.Drawing.Font font )
		{
			return font != null && this.FontNameEditor.IsSymbolFont( font.Name );
		}

		#endregion // IsSymbolFont

		#region Find

		/// <summary>
		/// Finds an item in the list that matches the specified string
		/// </summary>
		/// <param name="s">The String to search for. The search is not case sensitive.</param>
		/// <returns>The zero-based index of the first item found; returns -1 if no match is found.</returns>
		public override int FindString(string s)
		{
			// An empty list is filled first, so a search made before the list first drops down can
			// still find a match.
			if ( this.FontNameEditor.InternalValueList.ValueListItems.Count == 0 )
				this.RefreshList( );

			int index = -1;
			// index holds the start position on input and the found position on output; it stays
			// -1 when nothing matches.
			this.FontNameEditor.ValueList.GetValue( s, ref index );
			return index;
		}

		/// <summary>
		/// Finds an item in the list that matches the specified string
		/// </summary>
		/// <param name="s">The String to search for. The search is not case sensitive.</param>
		/// <param name="startIndex">The zero-based index of the item before the first item to be searched. If -1, the entire collection is searched. Searching continues from the first item to the end of the collection.</param>
		/// <returns>The zero-based index of the first item found; returns -1 if no match is found.</returns>
		public override int FindString(string s, int startIndex)
		{           
			if ( this.FontNameEditor.InternalValueList.ValueListItems.Count == 0 )
				this.RefreshList( );

			int index = startIndex;
			this.FontNameEditor.ValueList.GetValue( s, ref index );
			return index;
		}

		/// <summary>
		/// Finds an item in the list that matches the specified string
		/// </summary>
		/// <param name="s">The String to search for. The search is not case sensitive.</param>
		/// <returns>The zero-based index of the first item found; returns -1 if no match is found.</returns>
		public override int FindStringExact(string s)
		{
			if ( this.FontNameEditor.InternalValueList.ValueListItems.Count == 0 )
				this.RefreshList( );

			int index = -1;
			object val = null;
			val = this.FontNameEditor.ValueList.GetValue( s, ref index );
			// A null value or an index of -1 both mean no match.
			if ( val == null || index == -1 )
				return -1;

			// The match from GetValue ignores case, so this ordinal comparison keeps only exact
			// matches; for example "arial" finds "Arial" but returns -1 here.
			return s.Equals( this.FontNameEditor.InternalValueList.ValueListItems[index].DisplayText ) ? index : -1;
		}

		/// <summary>
		/// Finds an item in the list that matches the specified string
		/// </summary>
		/// <param name="s">The String to search for. The search is not case sensitive.</param>
		/// <param name="startIndex">The zero-based index of the item before the first item to be searched. If -1, the entire collection is searched. Searching continues from the first item to the end of the collection.</param>
		/// <returns>The zero-based index of the first item found; returns -1 if no match is found.</returns>
		public override int FindStringExact(string s, int startIndex)
		{
			if ( this.FontNameEditor.InternalValueList.ValueListItems.Count == 0 )
				this.RefreshList( );

			// startIndex is passed in as the item before the first one searched; -1 means the
			// whole list is searched.
			int index = startIndex;
			object val = null;
			val = this.FontNameEditor.ValueList.GetValue( s, ref index );
			if ( val == null || index == -1 )
				return -1;

			return s.Equals( this.FontNameEditor.InternalValueList.ValueListItems[index].DisplayText ) ? index : -1;
		}

		#endregion // Find
		
		#endregion // Public methods
		 
		 
		
		#region Base Class Overrides

		#region RefreshList

		/// <summary>
		/// Refreshes the internal list of font names.
		/// </summary>
		/// <remarks>
		/// If this method is called the internal list of fonts is destroyed and recreated. 
		/// It then restores the existing Text if it can, otherwise it sets it to the first item in the list.
		/// </remarks>
		public override void RefreshList()
		{
			// delegate the refreshing to the editor
			this.FontNameEditor.RefreshList();
		}

		#endregion // RefreshList

		#region OnSubObjectPropChanged

		/// <summary>
		/// OnSubObjectPropChanged
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Refresh the item list when fonts have changed.
			//
			if ( propChangeInfo.Source is ValueList && null != propChangeInfo.Trigger 
				&& AppearancePropIds.FontData == (AppearancePropIds)(object)propChangeInfo.Trigger.PropId )
				this.FontNameEditor.RefreshList( );

			// Prevent the base class from generating a PropertyChanged notification on the owner
			// for collections used in data-binding.
			//
			if ( ValueListPropIds.ValueListItems == (ValueListPropIds)(object)propChangeInfo.PropId )
				return;

			// Any other property change goes on to the base class as usual.
			base.OnSubObjectPropChanged( propChangeInfo );
		}

		#endregion // OnSubObjectPropChanged

		#region CreateComponentRole
		
		/// <summary>
		/// Returns new role appropriate for this object.
		/// </summary>
		/// <returns></returns>
		protected override ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraFontNameEditor );
		}

		#endregion // CreateComponentRole

		#region Dispose

		/// <summary>
		/// Cleans up the resources used by the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The handler is removed only if the ValueList getter added it.
				if (this.isValueListSubObjectPropChangeEventHooked)
				{
					this.FontNameEditor.InternalValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.isValueListSubObjectPropChangeEventHooked = false;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Dispose


		#region SynchronizeEditorProperties

		/// <summary>
		/// Internal method to synchtonize the editors properties to match the control's properties.
		/// </summary>
		protected internal override void SynchronizeEditorProperties()
		{
			// The copy editor is brought in line with the control editor before the base class
			// syncs the shared properties.
			FontNameEditor controlEditor = this.EditorWithCombo as FontNameEditor;
			FontNameEditor editorCopy = this.EditorWithComboCopy as FontNameEditor;
			
			editorCopy.ShowFontNamesInFont = controlEditor.ShowFontNamesInFont;
			editorCopy.ShowFontTypeIndicator = controlEditor.ShowFontTypeIndicator;

			base.SynchronizeEditorProperties();
		}

		#endregion // SynchronizeEditorProperties


		#region CreateEditorWithText
	
		/// <summary>
		/// Abstract method that must be overridden to create an editor object that derives from Embeddable, TextBoxBase derived
		/// </summary>
		/// <returns>EmbeddableEditorBase</returns>
		protected override EditorWithText CreateEditorWithText()
		{
			// Both overloads create a FontNameEditor, so the FontNameEditor property's cast gets
			// the type it expects.
			return new FontNameEditor();  
		}


		/// <summary>
		/// Abstract method that must be overridden to create an editor object that derives from Embeddable, TextBoxBase derived
		/// </summary>
		/// <returns></returns>
		protected override EditorWithText CreateEditorWithText( EmbeddableEditorOwnerBase owner )
		{
			return new FontNameEditor( owner );
		}

		#endregion // CreateEditorWithText
	
		#endregion // Base Class Overrides

		#region Hidden Properties
		//
		/// <summary>
		/// Occurs when the ColumnSet is retrieving its ValueList
		/// </summary>
		/// <remarks>
		/// <p class="body">If Initialize the InitializeDataItem event will be raised when the InitializeDataItems
		/// notification is received from the ColumnSet.</p>
		/// </remarks>
		[Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public new event InitializeDataItemHandler InitializeDataItem
		{
			add    { base.InitializeDataItem += value; }
			remove { base.InitializeDataItem -= value; }
		}

		/// <summary>
		/// <p class="body">Gets/Sets the name of the property of the underlying data object which will be used to get the value of the Item.</p>
		/// </summary>
		/// <remarks>
		/// If ValueMember is set to an empty string and DataSource, and DataMember are both not empty then the ValueMember
		/// property is used for the ValueMember of the underlying ValueList. 
		/// If ValueMember is set to an empty string then the value of DisplayMember will be used as the ValueMember.  
		/// When set, it must be a valid member of the DataSource.
		/// <br/><br/>
		/// Note: If you are already assigned a data source to this control at design-time, then you may be prompted with a
		/// list to select items for the ValueMember and DisplayMember properties at design-time. When you are asigning
		/// the data source at run-time, you must ensure that the data source is 
		/// asigned before you assing a value to the ValueMember.
		/// </remarks>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ValueMember
		{
			get 
			{ 
				return base.ValueMember;
			}

			set
			{
				base.ValueMember = value;
			}
		}

		/// <summary>
		/// <p class="body">Gets/Sets the name of the property of the underlying data object which will be used to get the display text of the Item.</p>
		/// </summary>
		/// <remarks>
		/// If DisplayMember isn't set the the text representative of the underlying data object will be shown 
		/// within the displayable text area when that data object in the list is selected. When set, it must be a valid 
		/// member of the DataSource.
		/// </remarks>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string DisplayMember
		{
			get 
			{ 
				return base.DisplayMember;
			}

			set
			{
				base.DisplayMember = value;
			}
		}        


		/// <summary>
		/// <p class="body">Gets/Sets the name of the list or table in the DataSource the UltraCombo will bind to</p>
		/// </summary>
		/// <remarks>
		/// Note: If you are already assigned a data source to this control at design-time, then you may be prompted with a
		/// list to select items for the ValueMember and DisplayMember properties at design-time. When you are asigning
		/// the data source at run-time, you must ensure that the data source is 
		/// asigned before you assing a value to the ValueMember.
		/// </remarks>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string DataMember
		{
			get 
			{ 
				return base.DataMember;
			}

			set
			{
				base.DataMember = value;
			}
		}

		/// <summary>
		/// <p class="body">Gets/Sets the DataSource this control will get its list of data from</p>
		/// </summary>
		/// <remarks>
		/// This property may only be set to object that the DataSourceConverter can convert to an IList object
		/// (i.e. DataView, DataTable, DataSet, DataViewManager, and objects that implement the IList interface).
		/// <br/><br/>
		/// Note: If you are already assigned a data source to this control at design-time, then you may be prompted with a
		/// list to select items for the ValueMember and DisplayMember properties at design-time. When you are asigning
		/// the data source at run-time, you must ensure that the data source is 
		/// asigned before you assing a value to the ValueMember.
		/// </remarks>
		[Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object DataSource
		{
			get 
			{ 
				return base.DataSource;
			}

			set
			{
				base.DataSource = value;
			}
		}		

		#endregion // Hidden Properties
	}
}
