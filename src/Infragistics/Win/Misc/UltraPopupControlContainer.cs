 using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Reflection;

using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A windowless control that can display another control in a popup window.
	/// </summary>
	/// <remarks>
	/// <p class="body">A windowless control that can display another control in a popup window.</p>
	/// </remarks>
	[LicenseProvider( typeof( UltraLicenseProvider ) )]
	[DefaultEvent("Opening")]
	[ToolboxItemFilter("System.Windows.Forms", System.ComponentModel.ToolboxItemFilterType.Allow)]
	[DefaultProperty("PopupControl")]
	[ToolboxBitmap( typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraPopupControlContainer.png" )]
	[Designer( "Infragistics.Win.Misc.Design.UltraPopupControlContainerDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.ComponentModel.Design.IDesigner ) )]
	[ ComponentName( "UltraPopupControlContainer" ) ]
	[ LocalizedDescription("LD_UltraPopupControlContainer") ]
	public class UltraPopupControlContainer : 
		UltraStylableComponent, IPopupItemProvider, IPopupItem, IUltraLicensedComponent
      , IDropDownResizeHandleOwner
	{
		/// <summary>
		/// Shared by every instance: maps each control currently shown in a popup to the container
		/// that shows it. It stays null until the first popup opens, and FromControl treats null
		/// the same as empty.
		/// </summary>
		private static Hashtable dropDownTable = null;
		
		#region Nested class - ToolWindow
		/// <summary>
		/// Form used as the owner when Show is called without one. The tool-window extended style
		/// keeps it out of the taskbar and the Alt+Tab list.
		/// </summary>
		private class ToolWindow : System.Windows.Forms.Form
		{

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cParams = base.CreateParams;
                    // The flag is ORed in so the styles the base Form already sets are kept.
                    cParams.ExStyle |= (int)WS_EX.TOOLWINDOW;
                    return cParams;
                }
            } 
		}
		#endregion Nested class - ToolWindow

		#region PopupControlConverter Class

		[ PermissionSet( SecurityAction.LinkDemand, Name = "FullTrust" ) ]
		[ PermissionSet( SecurityAction.InheritanceDemand, Name = "FullTrust" ) ]
		internal class PopupControlConverter : ReferenceConverter
		{
			public PopupControlConverter( Type type ) : base( type ) { }
			
			/// <summary>
			/// The designer's drop-down of candidate controls leaves out UltraPanelClientArea.
			/// </summary>
			protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
			{
				// Popup controls that are UltraPanelClientAreas are not supported
				// because of the recursion they cause.
				//
				if ( value is UltraPanelClientArea )
					return false;
				
				return true;
			}
		}
		#endregion PopupControlConverter Class

		#region Constructor

		/// <summary>
		/// Creates an instance of an UltraPopupControlContainer.
		/// </summary>
		public UltraPopupControlContainer() : base()
		{
			// Perform license validation. Do not perform in the dispose pattern
			// that takes a disposed flag because if the class libraries are referenced
			// the dispose pattern with the disposed flag doesn't get called.
			//
			this.license = Utilities.ValidateLicense( 
				typeof(UltraPopupControlContainer), this );
		}

		/// <summary>
		/// Creates an instance of an UltraPopupControlContainer.
		/// </summary>
		/// <param name="container">The UltraPopupControlContainer to append this UltraPopupControlContainer to.</param>
		public UltraPopupControlContainer( System.ComponentModel.IContainer container ) : this()
		{
			// Adding to the container lets the container dispose this component along with itself.
			this.container = container;
			if ( this.container != null )
				this.container.Add( this );
		}

		#endregion Constructor

		#region Public Properties

		#region PopupControl

		/// <summary>
		/// Specifies the control that will be displayed in the popup.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_PopupControl") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DefaultValue( null ) ]
		[ TypeConverter( typeof( PopupControlConverter ) ) ]
		public Control PopupControl
		{
			get { return this.popupControl; }
			set 
			{
				// Setting the same control again does nothing, so it is not hidden a second time
				// and no change notification is raised.
				if ( value == this.popupControl )
					return;

				// The control cannot be swapped while a popup is open, because the drop-down
				// manager still holds the old control and the lookup table is keyed by it.
				if ( this.isDisplayed )
					throw new InvalidOperationException( Shared.SR.GetString("LE__Exception_7") );

				this.popupControl = value;

				// The control is hidden as soon as it is assigned, so it is not visible on its own
				// form before it is popped up. Null is ignored.
				HideControl( value );

				this.NotifyPropChange( PopupControlContainerPropertyIds.PopupControl );
			}
		}
		#endregion PopupControl

		#region DropDownResizeHandleStyle

		/// <summary>
		/// Specifies the dropdown resize handle style.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_DropDownResizeHandleStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		public DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get
			{
				return this.dropDownResizeHandleStyle;
			}
			set
			{
				if ( this.dropDownResizeHandleStyle != value )
				{
					// Only a real change is checked, so setting the current value again never
					// throws, even if that value is undefined.
					if ( !Enum.IsDefined( typeof( DropDownResizeHandleStyle ), value ) )
						throw new InvalidEnumArgumentException( "DropDownResizeHandleStyle", (int)value, typeof( DropDownResizeHandleStyle ) );

					this.dropDownResizeHandleStyle = value;

					this.NotifyPropChange( PopupControlContainerPropertyIds.DropDownResizeHandleStyle );
				}
			}
		}

        /// <summary>
        /// Resets the DropDownResizeHandleStyle to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDropDownResizeHandleStyle()
		{
			 this.DropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.Default;
		}

		/// <summary>
		/// Returns true if the DropDownResizeHandleStyle property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownResizeHandleStyle()
		{
			return this.dropDownResizeHandleStyle != Infragistics.Win.DropDownResizeHandleStyle.Default;
		}

		#endregion // DropDownResizeHandleStyle

		#region DropDownResizeHandleStyleResolved

		/// <summary>
		/// Returns the resolved <see cref="DropDownResizeHandleStyle"/>. If the <see cref="DropDownResizeHandleStyle"/> property is set to <b>default</b>, this property returns the resolved default style.
		/// </summary>
		[ Browsable( false ) ]
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_DropDownResizeHandleStyleResolved") ]
		[ LocalizedCategory("LC_Behavior") ]
		public DropDownResizeHandleStyle DropDownResizeHandleStyleResolved
		{
			get
			{
				return DropDownManager.GetResolvedDropDownHandleStyle( this.DropDownResizeHandleStyle ); 
			}
		}

		#endregion // DropDownResizeHandleStyleResolved

		#region DropDownResizeHandleAppearance

		/// <summary>
		/// Specifies the appearance of the dropdown resize handle.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_DropDownResizeHandleAppearance") ]
		[ LocalizedCategory("LC_DropDownResizeHandleAppearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public AppearanceBase DropDownResizeHandleAppearance
		{
			get
			{
				// The holder is created on first access and subscribed once. The setter below
				// repeats the same lazy creation.
				if ( this.dropdownResizeHandleAppearanceHolder == null )
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.dropdownResizeHandleAppearanceHolder.Appearance;				
			}
			set
			{
				if ( this.dropdownResizeHandleAppearanceHolder == null )
				{
					this.dropdownResizeHandleAppearanceHolder = new AppearanceHolder();
					this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.dropdownResizeHandleAppearanceHolder.Appearance = value;

				// This notification uses the style id, not the appearance id that Reset and
				// OnSubObjectPropChanged use.
				this.NotifyPropChange( PopupControlContainerPropertyIds.DropDownResizeHandleStyle, null );
			}
		}

		/// <summary>
		/// Resets the DropDownResizeHandleAppearance property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDropDownResizeHandleAppearance()
		{
			if ( this.HasDropdownResizeHandleAppearance )
			{
				this.dropdownResizeHandleAppearanceHolder.Reset();
				this.NotifyPropChange( PopupControlContainerPropertyIds.DropDownResizeHandleAppearance );
			}
		}

		/// <summary>
		/// Returns true if the DropDownResizeHandleAppearance property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDropDownResizeHandleAppearance()
		{
			if ( this.HasDropdownResizeHandleAppearance )
				return this.dropdownResizeHandleAppearanceHolder.ShouldSerialize() ;

			return false;
		} 
		#endregion  DropDownResizeHandleAppearance DropDownResizeHandleAppearance

		#region HasDropdownResizeHandleAppearance
		/// <summary>
		/// Indicates if the DropDownResizeHandleAppearance has been set.
		/// </summary>
		[ Browsable( false ) ]
		public bool HasDropdownResizeHandleAppearance
		{ 
			get 
			{
				// False until the holder exists and holds an appearance, so reading this never
				// creates the holder.
				return ( null != this.dropdownResizeHandleAppearanceHolder ) && this.dropdownResizeHandleAppearanceHolder.HasAppearance;
			}
		}

		#endregion // HasDropdownResizeHandleAppearance 

		#region PreferredDropDownSize

		/// <summary>
		/// Specifies the preferred size of the dropdown area which contains the <b>PopupControl</b>.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_PreferredDropDownSize") ]
		[ LocalizedCategory("LC_Behavior") ]
		public Size PreferredDropDownSize
		{
			get
			{
				return this.preferredDropDownSize;
			}
			set
			{
                // The stored value is scaled down by the popup control's zoom factor. With a
                // factor of 2 and no resize handle, setting 200x100 stores 100x50. If the popup
                // control is not an UltraControlBase, or its zoom is 1, the value is stored
                // unchanged.
                Size sizeToUse = ((Infragistics.Win.IDropDownResizeHandleOwner)this).GetScaledSize(value, true);

				// The comparison uses the scaled size, so two inputs that scale to the same size
				// cause no notification and no resize.
				if (this.preferredDropDownSize != sizeToUse)
				{
                    this.preferredDropDownSize = sizeToUse;

					this.NotifyPropChange( PopupControlContainerPropertyIds.PreferredDropDownSize );
					
					// See if the drop down has been dropped down.
					this.RefreshDropDownSize( );
				}				
			}
		}

        EmbeddableElementDisplayStyle IDropDownResizeHandleOwner.DisplayStyle
        {
            get
            {
                return this.DisplayStyleResolved;
            }
        }

        // Resolves the display style from the component role.
        internal EmbeddableElementDisplayStyle DisplayStyleResolved
        {
            get
            {
                // Falls back to Default when there is no component role, or when the role's view
                // style maps to no display style.
                EmbeddableElementDisplayStyle? displayStyle = null;

                AppStyling.ComponentRole componentRole = this.ComponentRole;
                if (componentRole != null)
                {
                    displayStyle = AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle(componentRole);
                }

                if (displayStyle == null)
                    displayStyle = EmbeddableElementDisplayStyle.Default;

                return (EmbeddableElementDisplayStyle)displayStyle;
            }
        }

        /// <summary>
        /// Resets the PreferredDropDownSize property to its default value.
        /// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPreferredDropDownSize( )
		{
			// Size.Empty means no preferred size, so ShouldSerialize returns false and the value
			// is not written out.
			this.PreferredDropDownSize = Size.Empty;
		}

		/// <summary>
		/// Returns true if the PreferredDropDownSize property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializePreferredDropDownSize( )
		{
			return this.preferredDropDownSize != Size.Empty;
		}
		#endregion PreferredDropDownSize

		#endregion Public Properties

		#region Private methods

        private void OnDropDownManagerCloseUp( object sender, EventArgs e )
        {
            // This handler runs whenever the drop-down manager closes the popup, whether by auto
            // close-up or by Close, so it clears the state for every path.
            this.isDisplayed = false;
            this.popupOwner = null;

            // Keep track of drop downs participating in this class.
            //
            RemoveFromDropDownList( this, popupControl );
            
			// When popup owner is null, then we create a tool window. These tool windows
			// need to be closed and disposed when the popup closes up.
			// 
			if ( null != nullOwnerForm )
			{
				// Close is skipped if the temporary form is already being disposed, because
				// closing a disposed form throws.
				if ( !nullOwnerForm.Disposing && !nullOwnerForm.IsDisposed )
					nullOwnerForm.Close( );

				nullOwnerForm = null;
			}
            
            // Closed is raised only after all state has been reset, so a handler may call Show
            // again.
            this.OnClosed( EventArgs.Empty );
        }

		private void HideControl( Control control )
		{
			if ( control != null )
			{
				// Setting Visible through the type descriptor first lets a designer-filtered
				// Visible property take the value, so design-time shadowing is honored. Setting
				// control.Visible directly is the fallback.
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( control );
				PropertyDescriptor visibleProperty = null != properties ? properties["Visible"] : null;

				if ( null != visibleProperty )
				{
					visibleProperty.SetValue( control, false );
					return;
				}

				control.Visible = false;
			}
		}

		#endregion Private methods

		#region Public methods

		/// <summary>
		/// Displays the PopupControl.
		/// </summary>
		public void Show( )
		{
			// The popup opens at the cursor position, with no owner.
			this.Show( Control.MousePosition );
		}

		/// <summary>
		/// Displays the PopupControl at the specified location.
		/// </summary>
		/// <param name="location">Screen position at which to position the popup control's upper left corner.</param>
		public void Show( Point location )
		{
			// The null owner makes Show(PopupInfo) create the temporary tool-window owner.
			this.Show( null, location );
		}

		/// <summary>
		/// Displays the PopupControl.
		/// </summary>
		/// <param name="owner">Owner Control of the PopupControl.</param>
		public void Show( Control owner )
		{
			this.Show( owner, Control.MousePosition );
		}

		/// <summary>
		/// Displays the PopupControl.
		/// </summary>
		/// <param name="owner">Owner Control of the PopupControl.</param>
		/// <param name="location">Screen position at which to position the popup control's upper left corner.</param>
		public void Show( Control owner, Point location )
		{
			// Creates an instance of the PopupInfo
			PopupInfo info = new PopupInfo( owner );
            
			// Specifies the location of the popup
			info.PreferredLocation = location;
            
			// Specify the source control if any.
			info.SourceControl = owner;
			// PopupInfo defaults such as the exclusion rectangle, alignment and position come from
			// its own constructor.
			this.Show( info );
		}

		/// <summary>
		/// Closes the drop down.
		/// </summary>
        public virtual void Close()
		{
			// This does nothing when not shown. isDisplayed is cleared before CloseDropDown, so a
			// re-entrant Close returns at once. The close-up handler then clears it again and
			// raises Closed.
			if ( !this.IsDisplayed )
				return;

			this.isDisplayed = false;

			DropDownManager.CloseDropDown( this.popupOwner );
		}

		/// <summary>
		/// Displays the PopupControl.
		/// </summary>
		/// <param name="info">PopupInfo specifying parameters by which to show the popup.</param>
		public virtual void Show( PopupInfo info )
		{
            // If the popup is already dropped down then close it first.
            //
            if ( this.IsDisplayed )
                this.Close();

			// Opening is raised even when info or PopupControl is null. In that case nothing opens
			// afterward and Opened is never raised.
			CancelEventArgs cancelArgs = new CancelEventArgs( );
			this.OnOpening( cancelArgs );

			if ( cancelArgs.Cancel )
				return;
			
            if ( info != null && this.popupControl != null  )
            {
                Control owner = info.Owner;
                Form tmpForm;

                if ( owner == null )
                {
					// Use a tool window as the owner when no owner is specified.
					// 
					owner = tmpForm = this.CreateNullOwnerForm( );
					// This is stored so the close-up handler can close it. If the drop-down fails
					// to open, the form stays shown off-screen until the next close-up.
					this.nullOwnerForm = tmpForm;

					tmpForm.ShowInTaskbar = false;
					tmpForm.StartPosition = FormStartPosition.Manual;
					// Move it off the screen so it doesn't show for a split second.
					tmpForm.Location = new Point( -10000, -10000 );
					tmpForm.TopMost = true;
					// The form has to be shown and activated before it can own the drop-down; the
					// earlier off-screen location keeps it out of view.
					tmpForm.Show( );
					tmpForm.Activate( );
                }

				this.popupOwner = owner;

                EventHandler eventHandler = new EventHandler( this.OnDropDownManagerCloseUp );

                // The popup opens at PreferredDropDownSize when it is set, otherwise at the
                // control's current size.
                Size size = this.preferredDropDownSize.IsEmpty ? this.popupControl.Size : this.preferredDropDownSize;

                DropDownPosition position = info.Position;
                
				// Source control is used for desktop alert control in button
				// popups when user moves the mouse over other buttons.
				//
				this.sourceControl = info.SourceControl;

				// Drops down the form
				DropDownManagerParameters par = new DropDownManagerParameters( 
					this.popupOwner, this.popupControl, null,eventHandler, info.ExclusionRect, size,
					info.PreferredLocation, info.AlignRight );

				// ClearExisting closes any other open drop-down first. AutoCloseUp closes the
				// popup when focus or clicks leave it. Clicks inside the exclusion rectangle do
				// not close it, and the mouse message that closes it is not passed on.
				par.ClearExisting = true;
				par.AutoCloseUp = true;
				par.IgnoreClicksInExclusionArea = true;
				par.DropDownPosition = position;
				par.EatMouseMessageOnAutoCloseup = true;
                par.DropDownResizeHandleOwner = this;

				// We need to keep track of last parameters used so we can later
				// reposition the drop down when the PreferredDropDownSize changes.
				//
				this.lastExclusionRect = info.ExclusionRect;
				this.lastLocation = info.PreferredLocation;
				this.lastRightAlign = info.AlignRight;
												
				DropDownManager.DropDown( par );

				// The state is read back from the manager rather than assumed, because DropDown
				// may not open the popup.
				this.isDisplayed = DropDownManager.IsDroppedDown( this.popupOwner );

            	// We need to keep track of drop downs participating in this class.
            	//
                if ( this.isDisplayed )
                {
                    // Hashtable.Add throws on a duplicate key. The earlier Close removed this
                    // control's entry, but another container already showing the same control
                    // would make this throw.
                    AddToDropDownList( this, this.popupControl );

					this.OnOpened( EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Occurs when the PopupContainer is closed
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_E_Closed") ]
		[ LocalizedCategory("LC_Action") ]
		public event EventHandler Closed
		{
			add { this.Events.AddHandler( EventClosed, value ); }
			remove { this.Events.RemoveHandler( EventClosed, value ); }
		}

		#endregion Public methods

		#region Public properties

		#region IsDisplayed
		/// <summary>
		/// Returns true if the PopupControlContainer is displayed.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDisplayed
		{
			get
			{
				return this.isDisplayed;
			}
		}
		#endregion IsDisplayed
		
		#region IPopupItem.IsDisplayed
		/// <summary>
		/// Property of the IPopupItem interface.
		/// </summary>
		bool IPopupItem.IsDisplayed
		{
			get
			{
				return this.IsDisplayed;
			}
		}
		#endregion IPopupItem.IsDisplayed
		
		#region IPopupItem.SourceControl
		/// <summary>
		/// Property of the IPopupItem interface.
		/// </summary>
		Control IPopupItem.SourceControl
		{
			get
			{
				return this.sourceControl;
			}
		}
		#endregion IPopupItem.SourceControl

		#region SourceControl

		/// <summary>
		/// Indicates the control which is source of the popup control. This property is set in the Show method of UltraPopupControlContainer.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public Control SourceControl
		{
			get { return this.sourceControl; }
		}

		#endregion SourceControl

		#region IPopupItemProvider.Implementation

		#region GetPopupItem

		/// <summary>
		/// A container holds only one popup control, so the key is ignored and the container itself
		/// is returned.
		/// </summary>
		IPopupItem IPopupItemProvider.GetPopupItem( string key )
		{
			return this;
		}

		#endregion GetPopupItem

		#region GetPopupList

		/// <summary>
		/// Always returns one entry. That entry is null when no popup control is set, or when the
		/// control has no site and no name.
		/// </summary>
		string[] IPopupItemProvider.GetPopupList( )
		{
            string key = null;

			if ( null != this.popupControl )
			{
				if (this.popupControl.Site != null)
					key = this.popupControl.Site.Name;
				else
					key = this.popupControl.Name;

            }

            return new string[] { key };
		}

		#endregion GetPopupList

		#region VerifyPopupItemKey

		/// <summary>
		/// The key passed in is ignored; the current popup control's site name, or else its own
		/// name, is returned as the valid key.
		/// </summary>
		string IPopupItemProvider.VerifyPopupItemKey( string key )
		{
            string newKey = null; 
            
            if ( null != this.popupControl )
			{
				if (this.popupControl.Site != null)
					newKey = this.popupControl.Site.Name;
				else
					newKey = this.popupControl.Name;

            }

            return newKey;
		}
		#endregion VerifyPopupItemKey

		#endregion IPopupItemProvider.Implementation


		#region FromControl

		/// <summary>
		/// Returns the parent popup container given the control.
		/// </summary>
		/// <param name="control">Control to find the associated popup container.</param>
		public static UltraPopupControlContainer FromControl( Control control )
		{
			// Only controls in open popups are searched. The control matches if it is the popup
			// control itself or is nested at any depth inside it. The first match wins, and the
			// Hashtable gives no fixed order.
			if ( null != dropDownTable && DropDownList.Count > 0 )
			{
				foreach ( Control parentControl in dropDownTable.Keys )
				{
					if ( control == parentControl ||
						UltraPopupControlContainer.IsChildControl( parentControl, control ) )
					{
						return DropDownList[ parentControl ] as UltraPopupControlContainer;
					}
				}
			}

			return null;
		}

		#endregion FromControl

		#endregion Public properties

		#region Internal methods

        /// <summary>
        /// Adds the control to the table. This is so we can look up the popup object given the control.
        /// </summary>
        /// <param name="popup">UltraPopupControlContainer</param>
        /// <param name="droppedDownControl">Control corresponding to the popup container</param>
		private static void AddToDropDownList( UltraPopupControlContainer popup, Control droppedDownControl )
		{
			DropDownList.Add( droppedDownControl, popup );
		}

		/// <summary>
		/// Removes the control - popup container pair from the hash table.
		/// </summary>
		/// <param name="popup"></param>
		/// <param name="droppedDownControl"></param>
		private static void RemoveFromDropDownList( UltraPopupControlContainer popup, Control droppedDownControl )
		{
			DropDownList.Remove( droppedDownControl );
		}

		/// <summary>
		/// Table to keep track of controls hosted in drop downs of the popup control container.
		/// </summary>
		private static Hashtable DropDownList
		{
			get
			{
				if ( null == dropDownTable )
					dropDownTable = new Hashtable( 4 );

				return dropDownTable;
			}
		}

		#endregion Internal methods

        #region Private methods

        // Helper method that checks whether childControl is nested inside control.
		//
		private static bool IsChildControl( Control control, Control childControl )
		{
			// A depth-first search through every descendant. Its cost grows with the size of the
			// popup's control tree.
			for ( int i = 0; i < control.Controls.Count; i++ )
			{
				Control tmpControl = control.Controls[i];

				if ( childControl == tmpControl )
					return true;
				else if ( IsChildControl( tmpControl, childControl ) )
					return true;
			}

			return false;
		}

		private Form CreateNullOwnerForm( )
		{
			Form result;

			try
			{
				// The tool-window form is built in its own method so that a SecurityException
				// raised for it can be caught here. A plain Form is the fallback.
				result = this.CreateNullOwnerFormUnsafe( );
			}
			catch ( System.Security.SecurityException )
			{
				result = new Form( );
			}

			return result;
		}

		private Form CreateNullOwnerFormUnsafe( )
		{
			return new ToolWindow( );
		}

        #endregion Private methods

        #region Implementation


        #region Base class overrides

        /// <summary>
        /// Releases all managed and unmanaged resources used by this object and child objects.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
            // The appearance holder is unsubscribed after base disposal so it does not keep this
            // component alive through the handler.
            base.Dispose(disposing);

            if (null != this.dropdownResizeHandleAppearanceHolder)
            {
                this.dropdownResizeHandleAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.dropdownResizeHandleAppearanceHolder = null;
            }
		}

        #endregion Base class overrides

		/// <summary>
		/// Event fired when the drop down is about to be opened.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_E_Opening") ]
		[ LocalizedCategory("LC_Action") ]
		public event CancelEventHandler Opening
		{
			add { this.Events.AddHandler( EventOpening, value ); }
			remove { this.Events.RemoveHandler( EventOpening, value ); }
		}

		/// <summary>
		/// Event fired when the drop down is opened.
		/// </summary>
		[ LocalizedDescription("LD_UltraPopupControlContainer_E_Opened") ]
		[ LocalizedCategory("LC_Action") ]
		public event EventHandler Opened
		{
			add { this.Events.AddHandler( EventOpened, value ); }
			remove { this.Events.RemoveHandler( EventOpened, value ); }
		}

		/// <summary>
		/// Called when the control is about to be displayed. This fires the Opening event
		/// which allows the developer to cancel the operation by setting the Cancel
		/// property of the CancelEventArgs instance to true.
		/// </summary>
		/// <param name="e">An instance of CancelEventArgs specifying the Cancel property which allows the developer to cancel
		/// the operation.</param>
		protected virtual void OnOpening( CancelEventArgs e )
		{ 
			// Call the event delegate
			CancelEventHandler eventDelegate = (CancelEventHandler) this.Events[UltraPopupControlContainer.EventOpening];

			// If not null, call the delegate
			if ( eventDelegate != null )
				eventDelegate( this, e );
		}

		/// <summary>
		/// Called when the control is visible on the screen. This is called after the Opening event has been fired if the operation
		/// wasn't cancelled.
		/// </summary>
		/// <param name="e">Empty event args.</param>
		protected virtual void OnOpened( EventArgs e )
		{ 
			// Call the event delegate
			EventHandler eventDelegate = (EventHandler) this.Events[UltraPopupControlContainer.EventOpened];

			// If not null, call the delegate
			if ( eventDelegate != null )
				eventDelegate( this, e );
		}

		/// <summary>
		/// Raises the Closed event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnClosed( EventArgs e )
		{
			EventHandler eventDelegate = (EventHandler)this.Events[ UltraPopupControlContainer.EventClosed ];

			// If not null, call the delegate
			if ( eventDelegate != null )
				eventDelegate( this, e );
		}

		private static readonly object EventOpening = new object( );
		private static readonly object EventOpened  = new object( );
		private static readonly object EventClosed  = new object( );

		/// <summary>
		/// Creates the component role used for application styling.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraPopupControlContainerComponentRole( this );
		}

		#region UltraPopupControlContainerComponentRole
		/// <summary>
		/// Application-styling role for this component. Its role names are computed once per
		/// instance and then cached.
		/// </summary>
		private class UltraPopupControlContainerComponentRole : Infragistics.Win.AppStyling.ComponentRole
		{
			private string[] cachedRoleNames;

			internal UltraPopupControlContainerComponentRole( UltraPopupControlContainer ultraPopupControlContainer )
				: base( ultraPopupControlContainer, StyleUtils.GetComponentName(StyleUtils.ComponentType.UltraPopupControlContainer) )
			{
			}

			/// <summary>
			/// Left empty on purpose: a style change needs no work here, because appearances are
			/// resolved when they are used.
			/// </summary>
			protected override void OnStyleChanged()
			{
			}

			protected override string[] GetRoleNames()
			{
				if ( this.cachedRoleNames == null )
					this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

				return this.cachedRoleNames;
			}

			internal UltraPopupControlContainer PopupControlContainer
			{
				get
				{
					return (UltraPopupControlContainer)this.Component;
				}
			}

			protected override System.ComponentModel.ISynchronizeInvoke SynchronizingObject
			{
				get
				{
					// Style notifications are marshalled through the popup control. This is null
					// when no control is set.
					return this.PopupControlContainer.PopupControl;
				}
			}
		}
		#endregion UltraPopupControlContainerComponentRole
		#endregion Implementation

        
        // PopupControlContainer members
        #region Private Variables

        private bool isDisplayed;
		private Control popupOwner;
		private Control popupControl;
		private UltraLicense license;

		// This will hold the non-visible Form when using the overload of the Show method
		// that doesn't take in the owner because in that case we need to create a non-visible
		// owner control for the popup's client area to avoid the recursion.
		//
		private Form nullOwnerForm = null;
		
		private Control sourceControl = null;

		private Rectangle lastExclusionRect;
		private bool lastRightAlign;
		private Point lastLocation;
		#endregion Private Variables

		#region Constructor Logic and Defaults

		private System.ComponentModel.IContainer container = null;

		#endregion Constructor Logic and Defaults

		#region UIElement-set Properties

        private DropDownResizeHandleStyle dropDownResizeHandleStyle = Infragistics.Win.DropDownResizeHandleStyle.Default;
		private AppearanceHolder dropdownResizeHandleAppearanceHolder = null;
		private System.Drawing.Size preferredDropDownSize = Size.Empty;

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		#endregion UIElement-set Properties

		#region Protected Properties

		/// <summary>
		/// delegate used for sub object notifications
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// A single cached delegate, so the -= in Dispose removes exactly the handler that
				// was added.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion Protected Properties

		#region IDropDownResizeHandleOwner Implementation

		void IDropDownResizeHandleOwner.FireBeforeDropDownResizeStart( )
		{
			this.OnBeforeDropDownResizeStart( EventArgs.Empty );
		}

		/// <summary>
		/// Called to fire the BeforeDropDownResizeStart event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeDropDownResizeStart( EventArgs e )
		{
			if ( null != this.BeforeDropDownResizeStart )
				this.BeforeDropDownResizeStart( this, e );
		}

		/// <summary>
		/// Fired before resizing starts.
		/// </summary>
		/// <remarks>
		/// <p class="body">The BeforeDropDownResizeStart event is fired before resizing starts. Cancellation is not supported.</p>
		/// </remarks>
		public event System.EventHandler BeforeDropDownResizeStart;
	
		void IDropDownResizeHandleOwner.FireAfterDropDownResize( )
		{
			this.OnAfterDropDownResize( EventArgs.Empty );
		}

		/// <summary>
		/// Called to fire the AfterDropDownResize event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnAfterDropDownResize( EventArgs e )
		{
			if ( null != this.AfterDropDownResize )
				this.AfterDropDownResize( this, e );
		}

		/// <summary>
		/// Fired after drop down's size changes after the drop down has been dropped down. 
		/// This event is not fired if the drop down is resized before user resizes it. 
		/// i.e. If the drop down is resized after it is dropped down either through the drag
		/// handle or programmaticaly.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AfterDropDownResize event is fired after the drop down
		/// is resized and after the drop down has been dropped down. It's not fired
		/// before the drop down is dropped down.
		/// </p>
		/// </remarks>
		public event System.EventHandler AfterDropDownResize;

        void IDropDownResizeHandleOwner.ResolveDropDownResizeHandleAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags appearancePropFlags )
        {
			AppStyling.ResolutionOrderInfo order;
            // Precedence for the resize handle: the role before the control's own appearance if
            // UseStyleBefore is set, then the control appearance if UseControlInfo is set, then
            // the role again if UseStyleAfter is set. MergeData only fills properties not yet set,
            // so the earlier sources win.
            AppStyling.UIRole resizeHandleRole = StyleUtils.GetRole(this.ComponentRole, StyleUtils.Role.PopupControlContainerDropDownResizeHandle, out order);

			if (order.UseStyleBefore && resizeHandleRole != null)
        	    resizeHandleRole.ResolveAppearance(ref appearanceData, ref appearancePropFlags, AppStyling.RoleState.Normal );

			// We shouldn't look at the PopupControlContainer's appearance if it is owned by a control that is using styles.
			// For example, a PCC may be used as a dropdown for a UltraComboEditor, and since we respect that the roles might take
			// precedence over the appearances, we should give them the chance to take effect.
			// 
			if (order.UseControlInfo)
			{
				if (this.HasDropdownResizeHandleAppearance)
					this.DropDownResizeHandleAppearance.MergeData( ref appearanceData, ref appearancePropFlags);
			}

			if( order.UseStyleAfter && resizeHandleRole != null )
				resizeHandleRole.ResolveAppearance(ref appearanceData, ref appearancePropFlags, AppStyling.RoleState.Normal );
        }

		/// <summary>
		/// Returns the size of the preferred drop down area scaled from the specified size
		/// based on the popup control's ZoomFactor.
		/// </summary>
		/// <param name="originalSize"></param>
		/// <param name="scaleDown"></param>
		/// <returns></returns>
		/// <seealso cref="Size"/>
		/// <seealso cref="PreferredDropDownSize"/>
		/// <seealso cref="UltraControlBase.ZoomFactor"/>
		Size IDropDownResizeHandleOwner.GetScaledSize( Size originalSize, bool scaleDown )
		{
            UltraControlBase ctl = this.PopupControl as UltraControlBase;

            if (ctl == null || ctl.ZoomFactor == 1f)
				return originalSize;

			Size result = originalSize;
            // The handle height is not zoomed. It is taken out before scaling and added back
            // afterward. With a zoom factor of 2, a height of 220 and a handle of 20, the result
            // is 200 / 2 + 20 = 120.
            int dropdownResizeHandleHeight = DropDownManager.GetDropdownResizeHandleHeight(this.popupOwner);
            
			if ( this.DropDownResizeHandleStyleResolved != DropDownResizeHandleStyle.None )
                result.Height = result.Height - dropdownResizeHandleHeight;

			result.Width = Infragistics.Win.Utilities.GetZoomedValue( result.Width, ctl.ZoomFactor, scaleDown );
            result.Height = Infragistics.Win.Utilities.GetZoomedValue( result.Height, ctl.ZoomFactor, scaleDown );

            if ( this.DropDownResizeHandleStyleResolved != DropDownResizeHandleStyle.None )
                result.Height = result.Height + dropdownResizeHandleHeight;

			return result;
		}
		#endregion // IDropDownResizeHandleOwner Implementation

		#region Drop Down Resizing

		#region RefreshDropDownSize

		private void RefreshDropDownSize( )
		{
            // This only acts while the popup is open. Otherwise the new preferred size is simply
            // stored for later.
            if (!this.IsDisplayed)
				return;
			
			if ( null == this.popupControl || null == this.popupOwner )
				return;

			bool lastRightAlign = this.lastRightAlign;

			// Make a copy of the exclusion rect so it doesn't get affected by our calls to CalculateDropRect.
			Rectangle exclusionRect = this.lastExclusionRect;

			// The original location is used together with the new size, and the result is placed
			// below the exclusion rectangle whatever the position was when it first opened.
			Rectangle dropRect = new Rectangle( this.lastLocation, this.PreferredDropDownSize );

            DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo();
			Rectangle repositionRect = DropDownManager.CalculateDropRect( exclusionRect, dropRect, 
                this.popupOwner, lastRightAlign, DropDownPosition.BelowExclusionRect, repositionInfo );
                

			DropDownManager.ResetDropDownPositionAndSize( popupOwner, repositionRect, exclusionRect );
		}

		#endregion // RefreshDropDownSize

		#endregion // Drop Down Resizing

		#region Events

		/// <summary>
		/// Called when a subobject's property has changed.
		/// </summary>
		/// <param name="propChange">PropChangeInfo object representing the event.</param>
		protected void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes coming from the resize-handle appearance itself are forwarded. Other
			// sub-objects are ignored.
			if ( !this.HasDropdownResizeHandleAppearance || this.dropdownResizeHandleAppearanceHolder.RootAppearance != propChange.Source )
				return;

			// Notify the control of the change in the appearance
			this.NotifyPropChange ( PopupControlContainerPropertyIds.DropDownResizeHandleAppearance, propChange);
		}

		#endregion Events

		#region Browsable properties

		#region About property
		/// <summary>
		/// Used to display about box. Do not remove even though it isn't publicly browsable.
		/// </summary>
		[ DesignOnly( true ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ ParenthesizePropertyName( true ) ]
		[ LocalizedDescription("LD_UltraPopupControlContainer_P_About")]
		[ LocalizedCategory("LC_Design")]		
		[ Editor(typeof(AboutDialogEditor), typeof(UITypeEditor)) ]
		[ MergableProperty( false ) ]
		public object About{ get{ return null; }}

		#endregion About property

		#endregion Browsable properties

		#region IUltraLicensedComponent Members

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{ 
			get{ return this.license; }
		}

		#endregion
	}
}
