/*
 * Lets the user edit an UltraNavigationBar's selected location as a text path, or pick it from a
 * drop-down of previous locations, using one lazily created EditorWithCombo. BeginEdit puts that
 * editor into edit mode on a single cached embeddable element. OnEditorBeforeEnterEditMode then
 * hooks the editor events whose handlers raise the bar's EnteringEditMode, EnteredEditMode,
 * ExitingEditMode and ExitedEditMode events. Those handlers are unhooked again when entry is
 * cancelled or after exit. When changes are applied on exit, the edited text is resolved with
 * FromFullPath, the matching location becomes selected, and it may be added to the previous
 * locations. EndEdit records whether the list was open, so that a pick from the drop-down is
 * reported as a previous-location selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// An <see cref="EmbeddableEditorOwnerBase"/> derived implementation for an UltraNavigationBar
	/// which uses an <see cref="EditorWithCombo"/> to provide the user the ability to change
	/// the selected location's path.
	/// </summary>
	internal class NavigationBarEditorOwner : EmbeddableEditorOwnerBase
	{
		#region Private Variables

		/// <summary>
		/// Owning bar; it supplies the appearance, events, metrics, previous locations and the
		/// parent element used by the editor.
		/// </summary>
		private UltraNavigationBar navigationBar;
		private EditorWithCombo editorWithCombo;
		/// <summary>
		/// Created once by GetEmbeddableElement and reused for every edit session, whatever
		/// location is passed later.
		/// </summary>
		private EmbeddableUIElementBase embeddableElement;
		/// <summary>
		/// Created on first use; its items are rebuilt from the previous locations before every
		/// drop-down.
		/// </summary>
		private ValueList valueList;

		/// <summary>
		/// True only while EndEdit is inside ExitEditMode with the list open; OnBeforeExitEditMode
		/// reads it to choose the selection change kind.
		/// </summary>
		private bool editorWasDroppedDownWhenExitEditModeWasCalled = false;

		/// <summary>
		/// Text shown when edit mode starts. It is nulled before entry, filled from the
		/// EnteringEditMode args, replaced by the committed text on exit and nulled again after
		/// exit.
		/// </summary>
		private string editModeNavigationPath = String.Empty;

		/// <summary>
		/// Starts at Int32.MinValue and is passed by reference to PopulateValueList on every
		/// drop-down, so whatever value that call stores is kept between drop-downs.
		/// </summary>
		private int previousLocationsCollectionVersion = Int32.MinValue;

		#endregion //Private Variables

		#region Constructor

		internal NavigationBarEditorOwner( UltraNavigationBar navigationBar )
		{
			this.navigationBar = navigationBar;
		}

		#endregion //Constructor	
    
		#region Base class overrides

            #region GetEditorElement

		/// <summary>
		/// ownerContext is ignored. Because the element is cached, the selected location only
		/// matters on the first call.
		/// </summary>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			return this.GetEmbeddableElement( this.navigationBar.SelectedLocation );
		}

            #endregion //GetEditorElement

			#region GetEditor

		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return this.EditorWithCombo;
		}

			#endregion //GetEditor

			#region DesignMode

		public override bool DesignMode
		{
			get { return false; }
		}

			#endregion //DesignMode
    
			#region GetValue

		/// <summary>
		/// Uses the same EditMode path format as the initial text set in OnBeforeEnterEditMode.
		/// </summary>
		public override object GetValue( object ownerContext )
		{
			UltraNavigationBarLocation location = ownerContext as UltraNavigationBarLocation;
			return location.GetFullPath( FullPathFormat.EditMode );
		}

			#endregion //GetValue

			#region GetDataType

		public override Type GetDataType( object ownerContext ) 
		{
			return typeof( String );
		}

			#endregion //GetDataType

			#region GetImageTransparentColor

		public override Color GetImageTransparentColor( object ownerContext )
		{
			return Color.Transparent;
		}

			#endregion //GetImageTransparentColor

			#region GetValueList

		public override IValueList GetValueList( object ownerContext )
		{
			return this.ValueList;
		}

			#endregion //GetValueList
    
			#region GetSizeOfImages

		public override bool GetSizeOfImages( object ownerContext, out Size sizeOfImages )
		{
			sizeOfImages = Size.Empty;

			return true;
		}

			#endregion //GetSizeOfImages

			#region IsEnabled

		public override bool IsEnabled( object ownerContext )
		{
			return this.navigationBar.Enabled;
		}

			#endregion //IsEnabled
    
			#region IsReadOnly

		public override bool IsReadOnly( object ownerContext ) 
		{
			return false;
		}

			#endregion //IsReadOnly

			#region ResolveAppearance

		/// <summary>
		/// The whole editor and its text use the control's edit-mode appearance, and the drop-down
		/// uses the previous-locations list appearance. Any other area returns false and leaves the
		/// appearance untouched.
		/// </summary>
		public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea ) 
		{
			if ( EmbeddableEditorArea.All == area || 
				 EmbeddableEditorArea.Text == area )
			{
				this.navigationBar.AppearanceManager.ResolveControlAppearance( ref appearance, ref requestedProps, ControlUIState.EditMode );
				return true;
			}

			if ( EmbeddableEditorArea.DropDown == area )
			{	
				this.navigationBar.AppearanceManager.ResolvePreviousLocationsDropDownListAppearance( ref appearance, ref requestedProps );			
				return true;
			}

			return false;
		}

			#endregion //ResolveAppearance

			#region GetControl

		public override Control GetControl( object ownerContext )
		{
			return this.navigationBar;
		}

			#endregion //GetControl
    
			#region GetBorderStyle

		public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
		{
			borderStyle = UIElementBorderStyle.None;

			return true;
		}

			#endregion //GetBorderStyle

			#region ShouldDrawFocus

		public override bool ShouldDrawFocus( object ownerContext )
		{
			return false;
		}

			#endregion //ShouldDrawFocus

			#region OnEditorBeforeEnterEditMode

		/// <summary>
		/// Runs before each entry into edit mode and hooks the editor events for that session. They
		/// are removed in OnAfterExitEditMode, or in OnBeforeEnterEditMode if entry is cancelled.
		/// </summary>
		protected internal override bool OnEditorBeforeEnterEditMode( EmbeddableEditorBase editor, EmbeddableUIElementBase element )
		{
			this.editModeNavigationPath = null;

			this.HookEditorEvents( editor, true );

			return true;
		}

			#endregion //OnEditorBeforeEnterEditMode		

			#region GetDisplayStyle

		public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
		{
			return EmbeddableElementDisplayStyle.WindowsVista;
		}

			#endregion //GetDisplayStyle

			#region OnLeaveEditor

		/// <summary>
		/// Leaving the editor commits without forcing, so an ExitingEditMode handler or the parse
		/// error event can still keep the editor in edit mode.
		/// </summary>
		public override void OnLeaveEditor( EmbeddableEditorBase editor )
		{
			base.OnLeaveEditor( editor );

			this.EndEdit( false, true );
		}

			#endregion //OnLeaveEditor	

		#endregion //Base class overrides

		#region Properties

			#region EditorWithCombo

		/// <summary>
		/// Created on first access with its buttons hidden. Its drop-down, close-up and selection
		/// events are hooked here for the editor's lifetime and unhooked only in Dispose.
		/// </summary>
		internal EditorWithCombo EditorWithCombo
		{
			get
			{
				if ( null == this.editorWithCombo )
				{
					this.editorWithCombo = new EditorWithCombo( this );
					this.editorWithCombo.ButtonDisplayStyle = ButtonDisplayStyle.Never;

					this.HookEditorWithComboEvents( true );
				}

				return this.editorWithCombo;
			}
		}

		/// <summary>
		/// Must be called with false exactly once for each call with true, since each += adds
		/// another delegate to the event.
		/// </summary>
		private void HookEditorWithComboEvents( bool hook )
		{
			if ( hook )
			{
				this.editorWithCombo.BeforeDropDown += new CancelEventHandler( this.OnBeforeDropDown );
				this.editorWithCombo.AfterCloseUp += new EventHandler( this.OnAfterCloseUp );
				this.editorWithCombo.SelectionChangeCommitted += new EventHandler( this.OnSelectionChangeCommitted );
			}
			else
			{
				this.editorWithCombo.BeforeDropDown -= new CancelEventHandler( this.OnBeforeDropDown );
				this.editorWithCombo.AfterCloseUp -= new EventHandler( this.OnAfterCloseUp );
				this.editorWithCombo.SelectionChangeCommitted -= new EventHandler( this.OnSelectionChangeCommitted );
			}
		}

			#endregion //EditorWithCombo

			#region ValueList
		
		/// <summary>
		/// Centred list showing both text and picture. Its items are filled in OnBeforeDropDown.
		/// </summary>
		internal ValueList ValueList
		{
			get
			{
				if ( null == this.valueList )
				{
					this.valueList = new ValueList();
					this.valueList.DropDownListAlignment = DropDownListAlignment.Center;
					this.valueList.DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;
				}

				return this.valueList;
			}
		}

			#endregion //ValueList	

			#region IsInEditMode

		/// <summary>
		/// Reports false without creating the editor if it was never used.
		/// </summary>
		internal bool IsInEditMode
		{
			get
			{
				if(null != editorWithCombo)
					return this.editorWithCombo.IsInEditMode;
				return false;
			}
		}

			#endregion //IsInEditMode

			#region IsDroppedDown

		internal bool IsDroppedDown
		{
			get
			{
				if( null != this.editorWithCombo )
					return this.editorWithCombo.IsDroppedDown;
				
				return false;
			}
		}

			#endregion //IsDroppedDown	
    
		#endregion //Properties    		

		#region Methods

			#region HookEditorEvents

		/// <summary>
		/// A null editor is ignored. Every hook must be paired with one unhook, because subscribing
		/// twice would run each handler twice.
		/// </summary>
		internal void HookEditorEvents( EmbeddableEditorBase editor, bool hook )
		{
			if ( null == editor )
				return;

			if ( hook )
			{
				editor.BeforeEnterEditMode += new CancelEventHandler( this.OnBeforeEnterEditMode );
				editor.AfterEnterEditMode += new EventHandler( this.OnAfterEnterEditMode );
				editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler( this.OnBeforeExitEditMode );
				editor.AfterExitEditMode += new EventHandler( this.OnAfterExitEditMode );

				editor.KeyDown += new KeyEventHandler( this.OnKeyDown );
				editor.KeyPress += new KeyPressEventHandler( this.OnKeyPress );
				editor.KeyUp += new KeyEventHandler( this.OnKeyUp );

				editor.ValueChanged += new EventHandler( this.OnValueChanged );
			}
			else
			{
				editor.BeforeEnterEditMode -= new CancelEventHandler( this.OnBeforeEnterEditMode );
				editor.AfterEnterEditMode -= new EventHandler( this.OnAfterEnterEditMode );
				editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler( this.OnBeforeExitEditMode );
				editor.AfterExitEditMode -= new EventHandler( this.OnAfterExitEditMode );

				editor.KeyDown -= new KeyEventHandler( this.OnKeyDown );
				editor.KeyPress -= new KeyPressEventHandler( this.OnKeyPress );
				editor.KeyUp -= new KeyEventHandler( this.OnKeyUp );

				editor.ValueChanged -= new EventHandler( this.OnValueChanged );
			}
		}

			#endregion //HookEditorEvents		

			#region Event Handlers

				#region OnBeforeDropDown

		/// <summary>
		/// Sizes the list from the bar's metrics and item limit, then refills it. If there are no
		/// previous locations the drop-down is cancelled, so an empty list is never shown.
		/// </summary>
		void OnBeforeDropDown( object sender, CancelEventArgs e )
		{
			ValueList valueList = this.ValueList;
			valueList.DropDownListWidth = navigationBar.Metrics.PreviousLocationsDropDownListWidth;
			valueList.MaxDropDownItems = navigationBar.PreviousLocationsMaxDropDownItems;

			this.navigationBar.PreviousLocations.PopulateValueList( valueList, ref this.previousLocationsCollectionVersion );

			if ( 0 == valueList.ValueListItems.Count )
				e.Cancel = true;
		}

				#endregion //OnBeforeDropDown	
    
				#region OnAfterCloseUp

		void OnAfterCloseUp( object sender, EventArgs e )
		{
			this.navigationBar.RefreshPreviousLocationsDropDownButton();
		}

				#endregion //AfterCloseUp	

				#region OnSelectionChangeCommitted

		/// <summary>
		/// Selection changes committed while the list is closed leave the editor in edit mode.
		/// Because the list is still open when EndEdit runs, the exit is reported as
		/// PreviousLocationSelected.
		/// </summary>
		void OnSelectionChangeCommitted( object sender, EventArgs e )
		{
			// if the user selects an item in the drop down, commit the changes
			// and exit edit mode.
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			if ( null != editor && editor.IsDroppedDown )
				this.EndEdit( false, true );
		}

				#endregion //OnSelectionChangeCommitted	

				#region OnKeyDown

		/// <summary>
		/// Key events are forwarded to the bar's internal handlers, so the bar's keyboard handling
		/// keeps working while editing.
		/// </summary>
		internal void OnKeyDown( object sender, KeyEventArgs e )
		{
			this.navigationBar.InternalOnKeyDown( e );
		}

				#endregion //OnKeyDown
    
				#region OnKeyPress

		internal void OnKeyPress( object sender, KeyPressEventArgs e )
		{
			this.navigationBar.InternalOnKeyPress( e );
		}

				#endregion //OnKeyPress	

				#region OnKeyUp

		internal void OnKeyUp( object sender, KeyEventArgs e )
		{
			this.navigationBar.InternalOnKeyUp( e );
		}

				#endregion //OnKeyUp	
    
				#region OnValueChanged

		void OnValueChanged( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
		}

				#endregion //OnValueChanged	
    
				#region OnBeforeEnterEditMode

		/// <summary>
		/// Collapses any expanded location, then raises EnteringEditMode with the selected
		/// location's path. A handler may cancel, or may replace NavigationPath with other text to
		/// edit. On cancel, the events hooked in OnEditorBeforeEnterEditMode are removed here.
		/// </summary>
		internal void OnBeforeEnterEditMode( object sender, CancelEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			UltraNavigationBar navBar = this.navigationBar;

			navBar.ExpansionManager.Collapse();

			string initialNavigationPath = navBar.SelectedLocation.GetFullPath( FullPathFormat.EditMode );

			CancelableEditModeEventArgs args = new CancelableEditModeEventArgs( initialNavigationPath, editor );
			navBar.EventManager.FireEvent( UltraNavigationBarEventIds.EnteringEditMode, args );

			e.Cancel = args.Cancel;
			if ( e.Cancel )
			{
				this.HookEditorEvents( editor, false );
				return;
			}

			this.editModeNavigationPath = args.NavigationPath;
		}

				#endregion //OnBeforeEnterEditMode
    
				#region OnAfterEnterEditMode
 
		/// <summary>
		/// Shows the stored path fully selected, so typing replaces it, and dirties the bar's child
		/// elements before raising EnteredEditMode.
		/// </summary>
		internal void OnAfterEnterEditMode( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			editor.Value = this.editModeNavigationPath;
			editor.SelectAll();

			this.navigationBar.UIElement.DirtyChildElements( true );

			EditModeEventArgs args = new EditModeEventArgs();
			this.navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.EnteredEditMode, args );
		}

				#endregion //OnAfterEnterEditMode

				#region OnBeforeExitEditMode

		/// <summary>
		/// Raises ExitingEditMode with the current text and the apply flag, and a cancel from that
		/// event keeps the editor open. A path that resolves becomes the selected location. A path
		/// that does not resolve raises the parse error event, which can keep editing with
		/// replacement text.
		/// </summary>
		internal void OnBeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			UltraNavigationBarEventManager eventManager = this.navigationBar.EventManager;

			ExitingEditModeEventArgs args = new ExitingEditModeEventArgs( editor.CurrentEditText, editor, e.ApplyChanges );
			eventManager.FireEvent( UltraNavigationBarEventIds.ExitingEditMode, args );

			e.Cancel = args.Cancel;

			// if we have requested that the changes be applied but the event
			// has been cancelled, we don't need to do anything
			if ( e.ApplyChanges && false == args.Cancel )
			{
				this.editModeNavigationPath = editor.CurrentEditText;

				// FromFullPath returns null when no location matches the edited text.
				UltraNavigationBarLocation editedLocation = this.navigationBar.FromFullPath( this.editModeNavigationPath );

				if ( null == editedLocation )
				{
					// raise an event in case the user wants to specify an alternative
					// edit mode path
					NavigationPathParseErrorEventArgs parseErrorArgs = 
						new NavigationPathParseErrorEventArgs( this.editModeNavigationPath );

					eventManager.FireNavigationPathParseErrorEvent( parseErrorArgs );

					// If StayInEditMode is false, the exit proceeds and the previously selected
					// location stays selected.
					if ( parseErrorArgs.StayInEditMode )
					{
						// The suggested path replaces the typed text and is selected again, and
						// the exit is cancelled.
						editor.Value = parseErrorArgs.Path;
						editor.SelectAll();

						e.Cancel = true;
						return;
					}
				}
				else
				{
					// Example: a click in the drop-down ends edit through
					// OnSelectionChangeCommitted while the list is open, so
					// PreviousLocationSelected is used. Enter or losing focus uses EditModeExit.
					SelectedLocationChangeKind changeKind = 
						this.editorWasDroppedDownWhenExitEditModeWasCalled ? 
							SelectedLocationChangeKind.PreviousLocationSelected :
							SelectedLocationChangeKind.EditModeExit;						

					this.navigationBar.SetSelectedLocationHelper( editedLocation, changeKind, true, true );

					// add the location to the beginning of the previous locations list
					if ( args.AddToPreviousLocations )
						this.navigationBar.PreviousLocations.Insert( 0, editedLocation );
				}
			}			
		}

				#endregion //OnBeforeExitEditMode	
    
				#region OnAfterExitEditMode

		/// <summary>
		/// Unhooks this session's events first, so each entry starts with a single set of handlers.
		/// Then it clears the path, dirties the bar's elements and raises ExitedEditMode.
		/// </summary>
		internal void OnAfterExitEditMode( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;

			this.HookEditorEvents( editor, false );

			this.editModeNavigationPath = null;
			
			this.navigationBar.UIElement.DirtyChildElements( true );

			EditModeEventArgs args = new EditModeEventArgs();
			this.navigationBar.EventManager.FireEvent( UltraNavigationBarEventIds.ExitedEditMode, args );
		}

				#endregion //OnAfterExitEditMode


			#endregion //Event Handlers		
		
			#region Dispose

		/// <summary>
		/// Forces edit mode to end and discards typed text before the combo's events are unhooked
		/// and the editor, element and list are disposed.
		/// </summary>
		internal void Dispose()
		{
			if ( null != editorWithCombo )
			{														
				this.EndEdit( true, false );

				this.HookEditorWithComboEvents( false );

				editorWithCombo.Dispose();
				editorWithCombo = null;
			}
        
			if ( null != this.embeddableElement )
			{
				this.embeddableElement.Dispose();
				this.embeddableElement = null;
			}

			if ( null != this.valueList )
			{
				this.valueList.Dispose();
				this.valueList = null;
			}
		}

			#endregion //Dispose

			#region BeginEdit

		/// <summary>
		/// Enters edit mode without opening the previous-locations list.
		/// </summary>
		internal bool BeginEdit( UltraNavigationBarLocation selectedLocation )
		{
			return this.BeginEdit( selectedLocation, false );
		}

		/// <summary>
		/// The list is opened only if entry succeeded and previous locations exist. Before opening
		/// it, the bar's child elements are dirtied and rebuilt so the layout reflects edit mode
		/// when DropDown is called.
		/// </summary>
		internal bool BeginEdit( UltraNavigationBarLocation selectedLocation, bool dropDown )
		{
			EditorWithCombo editor = this.EditorWithCombo;
			EmbeddableUIElementBase embeddableElement = this.GetEmbeddableElement( selectedLocation );

			bool result = editor.EnterEditMode( embeddableElement, true );

			// if we are dropping down but there aren't any previous locations to drop down, then
			// don't drop down
			if ( dropDown && 0 == this.navigationBar.PreviousLocations.Count )
				dropDown = false;

			if ( result && dropDown )
			{
				UIElement control = this.navigationBar.UIElement;

				if ( null != control )
				{				
					control.DirtyChildElements( false );
					control.VerifyChildElements();
				}

				editor.DropDown();
			}

			return result;
		}

			#endregion //BeginEdit

			#region EndEdit

		/// <summary>
		/// Returns false without doing anything when the editor is missing or not in edit mode.
		/// Otherwise it returns ExitEditMode's result.
		/// </summary>
		internal bool EndEdit( bool forceExit, bool applyChanges )
		{
			if ( null == this.editorWithCombo || false == this.editorWithCombo.IsInEditMode )
				return false;

			bool result;

			try
			{
				// Captured before ExitEditMode, because OnBeforeExitEditMode runs inside that call
				// and needs to know whether the list was open.
				this.editorWasDroppedDownWhenExitEditModeWasCalled = this.editorWithCombo.IsDroppedDown;

				result = this.editorWithCombo.ExitEditMode( forceExit, applyChanges );
			}
			finally
			{
				// Reset in finally so that a later exit not made through EndEdit, or a thrown
				// exception, never sees a stale true.
				this.editorWasDroppedDownWhenExitEditModeWasCalled = false;
			}
						
			return result;
		}

			#endregion //EndEdit

			#region DropDown

		/// <summary>
		/// Outside edit mode nothing happens and false is returned. Opening returns the editor's
		/// DropDown result, and closing calls CloseUp and always returns true. Reading
		/// EditorWithCombo creates the editor if it did not exist.
		/// </summary>
		internal bool DropDown( bool dropDown )
		{
			bool droppedDown = false;
			EditorWithCombo editor = this.EditorWithCombo;

			if ( editor.IsInEditMode )
			{
				if ( dropDown )
				{
					droppedDown = editor.DropDown();
				}
				else
				{
					droppedDown = true;
					editor.CloseUp();
				}
			}
			
			return droppedDown;
		}

			#endregion //DropDown	

			#region GetEmbeddableElement

			/// <summary>
			/// Built once with the bar's element as parent and this owner. Only the ownerContext of
			/// the first call is used.
			/// </summary>
			internal EmbeddableUIElementBase GetEmbeddableElement( object ownerContext )
			{
				if ( null == this.embeddableElement )
				{
					EditorWithCombo comboEditor = this.EditorWithCombo;
					this.embeddableElement = comboEditor.GetEmbeddableElement( this.navigationBar.UIElement, this, ownerContext, false, false, false, null );					
				}

				return this.embeddableElement;
			}

			#endregion //GetEmbeddableElement

		#endregion //Methods
	}
}
