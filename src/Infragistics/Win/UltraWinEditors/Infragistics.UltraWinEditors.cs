using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.Resources;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	#region EditorButtonControlBase

	/// <summary>
	/// Represents the abstract base class for the embeddable Editor Button controls.
	/// </summary>
	public abstract class EditorButtonControlBase : UltraControlBase, IImageListProvider
	{
		/// <summary>
		/// Collection of shared appearances
		/// </summary>
		private AppearancesCollection appearances = null;

		/// <summary>
		/// Image list for checkbox images.
		/// </summary>
		private System.Windows.Forms.ImageList					imageList = null;

		#region EditorButtonControlBaseNativeWindow (nested class)

		/// <summary>
		/// Subclassing the window needs unmanaged-code permission, both from callers and from
		/// derived types.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode),
		SecurityPermission(SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		private class EditorButtonControlBaseNativeWindow : NativeWindow
		{
			private EditorButtonControlBase	control;
			internal EditorButtonControlBaseNativeWindow( EditorButtonControlBase control )
			{
				this.control = control;
				// If the control already has a window, it is subclassed at once. Otherwise
				// subclassing waits for HandleCreated.
				if ( this.control.IsHandleCreated )
					this.AssignHandle( this.control.Handle );
				else
					this.control.HandleCreated += new EventHandler( this.control_HandleCreated );
			}
			/// <summary>
			/// Only WM_GETTEXT and WM_GETTEXTLENGTH are answered here, both from the control's Text
			/// property. Every other message goes to base.WndProc.
			/// </summary>
			protected override void WndProc(ref System.Windows.Forms.Message msg)
			{
				// IsDefined guards the cast below. Messages that are not in the enum go straight
				// to the default handling.
				if ( Enum.IsDefined( typeof( NativeWindowMethods.WindowMessages ), msg.Msg ) )
				{
					switch( (NativeWindowMethods.WindowMessages)msg.Msg )
					{
						case NativeWindowMethods.WindowMessages.WM_GETTEXT:
						{
							// WParam is the caller's buffer size in characters, including the
							// terminating null. Reducing it by one keeps the copied text one
							// character short of that size. A size of 0 stays 0, so the text
							// becomes empty and no bytes are copied.
							long length = msg.WParam.ToInt64();
							if( length > 0 )
								--length;

							string text = this.control.Text;
							if( text == null )
								text = string.Empty;

							// Text shorter than the allowed length is copied whole; only longer
							// text is cut to fit the buffer.
							if( length < text.Length )
								text = text.Substring( 0, (int) length );

							// The buffer is filled with UTF-16 code units, two bytes per
							// character. For example, wParam 10 with Text "HelloWorld!" copies 9
							// characters, which is 18 bytes.
							byte[] buffer = System.Text.Encoding.Unicode.GetBytes( text );

							System.Runtime.InteropServices.Marshal.Copy( buffer, 0, msg.LParam, buffer.Length );

							// The result is the number of characters copied, not counting the
							// terminator and not the byte count.
							int result = text.Length;
							msg.Result = new IntPtr( result );
							return;
						}
						case NativeWindowMethods.WindowMessages.WM_GETTEXTLENGTH:
						{
							string text = this.control.Text;
							// A null Text reports a length of 0, the same as an empty string.
							int result = (text == null) ? 0 : text.Length;
							msg.Result = new IntPtr( result );
							return;
						}
					}
				}
				base.WndProc( ref msg );
			}

			private void control_HandleCreated( object sender, System.EventArgs e )
			{
				// The handler detaches itself, so it subclasses the handle only once.
				this.control.HandleCreated -= new EventHandler( this.control_HandleCreated );
				// The given handle could be invalid. For example, DataGridView wants to RecreateHandle() on the style change.
				// We are getting a call to our HandleCreated event before that happens, right here, and our assignment get's 
				// set to the old value.
				this.AssignHandle( this.control.Handle );
			}
		}
		#endregion //EditorButtonControlBaseNativeWindow (nested class)

		/// <summary>
		/// Holds the subclasser for the life of the control; it is typed as object.
		/// </summary>
		private object nativeWindow = null;

		/// <summary>
		/// Creates the object that implements the nativewindow functionality.
		/// </summary>
		private void CreateSubclasser( )
		{
			// The permission is asserted only where Utilities.CanAssert allows it. If the
			// subclasser can't be created, the SecurityException is swallowed and text messages
			// get the default window handling.
			try
			{
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				if (Infragistics.Win.Utilities.CanAssert)
					perm.Assert();

				this.CreateSubclasserUnsafe();
			}
			catch(System.Security.SecurityException)
			{
			}
		}

		#region CreateSubclasserUnsafe
		/// <summary>
		/// Creates the object that implements the nativewindow functionality.
		/// </summary>
		private void CreateSubclasserUnsafe( )
		{
			this.nativeWindow = new EditorButtonControlBaseNativeWindow( this );
		}
		#endregion //CreateSubclasserUnsafe

		#region OnHandleCreated

		/// <summary>
		/// Called when the control's window handle has been created.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnHandleCreated( System.EventArgs e )
		{
			// No subclasser is created during a handle recreation.
			if ( !this.RecreatingHandle )
			{
				this.CreateSubclasser();
			}

			// The subclasser is created before the base class raises HandleCreated.
			base.OnHandleCreated( e );
		}
		#endregion //OnHandleCreated

		#region OnTouchProviderRegistrationChanged

		/// <summary>
		/// Called when a class changes its registration with the TouchProviderManager
		/// </summary>
		protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
		{

			// Calc the touchMetrics from the control and pass to editors
			bool touchMetrics = Touch.TouchProviderManager.AreTouchMetricsEnabled(this);

			// Both editors receive the same touch-metrics flag before the base class handles the
			// change.
			if (null != this.InternalEditor)
				this.InternalEditor.OnTouchMetricsChanged( touchMetrics );

			if (null != this.ExternalEditor)
				this.ExternalEditor.OnTouchMetricsChanged( touchMetrics );

			base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
		}
		#endregion //OnTouchProviderRegistrationChanged

		#region OnTouchProviderStateChange

		/// <summary>
		/// Called when a class detects a potential that Metrics need updating. Performs required processing to ensure metrics are correct
		/// </summary>
		/// <param name="invalidate">If the touch provider should be marked as invalid</param>
		protected internal override void OnTouchProviderStateChange( bool invalidate )
		{
			// Calc the touchMetrics from the control and pass to editors
			bool touchMetrics = Touch.TouchProviderManager.AreTouchMetricsEnabled(this);

			// Same as above: both editors receive the same flag before the base class runs.
			if (null != this.InternalEditor)
				this.InternalEditor.OnTouchMetricsChanged( touchMetrics );

			if (null != this.ExternalEditor)
				this.ExternalEditor.OnTouchMetricsChanged( touchMetrics );

			base.OnTouchProviderStateChange(invalidate);
		}
		#endregion //OnTouchProviderStateChange

		/// <summary>
		/// Default starting value for ReadOnly
		/// </summary>
		private const bool				defaultReadOnly = false;

		/// <summary>
		/// Member variable for ReadOnly
		/// </summary>
		private bool					readOnly = false;


	#region InternalEditor

		/// <summary>
		/// Returns the instance of the internal editor.
		/// </summary>
		protected abstract EmbeddableEditorButtonBase InternalEditor
		{
			get;
		} 

	#endregion //InternalEditor

	#region HasInternalEditor

		/// <summary>
		/// Indicates whether the internal editor has already been created.
		/// </summary>
		protected abstract bool HasInternalEditor
		{
			get;
		} 

	#endregion //HasInternalEditor

	#region ExternalEditor

		/// <summary>
		/// Returns the instance of the external editor.
		/// </summary>
		protected abstract EmbeddableEditorButtonBase ExternalEditor
		{
			get;
		} 

	#endregion //ExternalEditor

	#region HasExternalEditor

		/// <summary>
		/// Indicates whether the external editor has already been created.
		/// </summary>
		protected abstract bool HasExternalEditor
		{
			get;
		} 

	#endregion //HasExternalEditor

	#region EditorOwner

		/// <summary>
		/// Returns the owner of the editor
		/// </summary>
		protected abstract EmbeddableEditorOwnerBase EditorOwner
		{
			get;
		} 

	#endregion //EditorOwner

		#region EditorButtonControlAccessibleObject

		/// <summary>
		/// Accessible object for the editor button control.
		/// </summary>
		protected class EditorButtonControlAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			/// <summary>
			/// Initializes an instance of the EditorButtonControlAccessibleObject class.
			/// </summary>
			public EditorButtonControlAccessibleObject( EditorButtonControlBase ownerControl ) : base( ownerControl )
			{
			}

			// The editor accessibility instance is kept in a field so that it can be reused
			// by the GetChild method.
			//
			private System.Windows.Forms.AccessibleObject editor = null;    

			/// <summary>
			/// Returns the internal editor of the owner control.
			/// </summary>
			private EmbeddableEditorBase Editor
			{
				get
				{
					return ((EditorButtonControlBase)this.Owner).InternalEditor;
				}
			}

			/// <summary>
			/// Property: Value
			/// </summary>
			public override string Value
			{
				get
				{
					// While the editor is exiting edit mode, no value is reported, and the
					// children are never asked for one.
					if (this.Editor.IsExitingEditMode)
						return null;

					if ( GetChildCount() > 0 )
						return GetChild(0).Value;

					return base.Value;
				}
				set
				{
					// Delegate to the first child.
					if ( GetChildCount() > 0 )
						this.GetChild(0).Value = value;

					// The value is stored on the base object as well as on the first child.
					base.Value = value;
				}
			}

			/// <summary>
			/// Property: Name
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
					// The child's name is used only when no name is set on the control itself.
					if ( null == name &&
						GetChildCount() > 0 )
						name = GetChild(0).Name;

					return name;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Property: Role
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{   
				get
				{
					// An explicit AccessibleRole on the owner control takes precedence over the
					// editor's role.
					if (Owner.AccessibleRole != AccessibleRole.Default)
						return Owner.AccessibleRole;

					if ( GetChildCount() > 0 )
						return GetChild(0).Role;

					return base.Role;
				}
			}

			/// <summary>
			/// Returns the child at the given index.
			/// </summary>
			public override AccessibleObject GetChild(int index)
			{
				if ( 0 == index )
				{
					// Create the editor accessibility instance only if needed and only once.
					//
					if ( null == this.editor )
						this.editor = this.Editor.CreateAccessibilityInstance( this, ((EditorButtonControlBase)this.Owner).EditorOwner, this.Owner );

					return this.editor;
				}
				else
				{
					// Child indexes are laid out as: 0 is the editor, then for a masked editor 1
					// is the selected element, then 2 is the focused element (only while the owner
					// has focus), then the base children. For example, with a focused masked
					// editor, index 3 maps to base child 0.
					index -= 1;

					// Also account for the masked editor selected element.
					//
					bool isMaskedEditor = this.Editor is EditorWithMask;
					if ( isMaskedEditor )
					{
						if ( 0 == index )
							return this.GetSelected();

						index--;

						// The ValueChanged event will be fired when focus is entering the
						// masked edit when MaskInputType is DateTime. However we seemed to have
						// a bug that when you set focus to it, the value changed event did not
						// fire. That would cause the display value to appear as blank when the
						// MaskInputType is DateTime. So we are only exposing the focused child
						// but if the masked edit does not have the focus we will not expose it.
						if ( Owner.Focused )
						{
							if ( 0 == index )
								return this.GetFocused();

							index--;
						}
					}

					return base.GetChild( index );
				}
			}

			/// <summary>
			/// Returns child count
			/// </summary>
			public override int GetChildCount()
			{
				// This count must match the layout in GetChild. It is 1 for the editor, plus 1 for
				// the selected element of a masked editor, plus 1 more when that masked editor has
				// focus, plus the base children.
				int count = 1; // for the editor element.

				// Also account for the masked editor selected element.
				//
				if ( this.Editor is EditorWithMask )
				{
					count++; // Account for the masked editor selected element.

					// Add 1 for the masked editor focused element if the focus is in the masked
					// edit. Otherwise we should not expose it.
					//
					if ( Owner.Focused )
						count ++;
				}

				count += base.GetChildCount();

				return count;
			}

			/// <summary>
			/// Returns the accessibility object of the item that has the focus.
			/// </summary>
			public override AccessibleObject GetFocused()
			{
				// While the control has focus, the focused item comes from the editor's accessible
				// object.
				if ( Owner.Focused )
					return  this.GetChild(0).GetFocused();

				return base.GetFocused();
			}

			/// <summary>
			/// Returns the accessibility object of the currently selected child.
			/// </summary>
			public override AccessibleObject GetSelected( )
			{
				// Selection always comes from the editor's accessible object.
				return this.GetChild(0).GetSelected();
			}
		}
		#endregion //EditorButtonControlAccessibleObject

		#region EditorButtonOwnerInfo

		/// <summary>
		/// Abstract base class for the editor button control's owner context info.
		/// </summary>
		public abstract class EditorButtonOwnerInfo : EmbeddableEditorOwnerBase
		{
			private EditorButtonControlBase control;

			/// <summary>
			/// Constructor.
			/// </summary>
			protected EditorButtonOwnerInfo( EditorButtonControlBase control )
			{
				this.control = control;
			}

			/// <summary>
			/// Posts a notification to clients to invoke their AccessibilityObjects.
			/// </summary>
			public override void AccessibilityNotifyClients(object ownerContext, System.Windows.Forms.AccessibleEvents eventId)
			{
				// Editor accessibility events are forwarded to the control, which maps them to
				// child ids.
				control.OnEditorAccessibleEventOccurred( eventId );
			}

			public override EmbeddableEditorBase GetEditor( object ownerContext )
			{
				// Always answers with the internal editor, whatever ownerContext is passed.
				return control.InternalEditor;
			}

			public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
			{
				UIElement controlElem = ((IUltraControlElement)control).MainUIElement;

				// Returns null before the control's main element exists.
				if ( controlElem == null )
					return null;

				// Make the search recursive since when the control is placed in a
				// ultra grid for instance the first child will be the button 
				// collection element
				//
				return controlElem.GetDescendant( typeof(EmbeddableUIElementBase) ) as EmbeddableUIElementBase;
			}

			public override bool DesignMode { get { return control.DesignMode; } }

			public override Control GetControl( object ownerContext ) { return control; }

			/// <summary>
			/// Returns true if the control is enabled.
			/// </summary>
			public override bool IsEnabled( object ownerContext )
			{
				return this.control.Enabled;
			}

			/// <summary>
			/// Called when the editor's element receives a mouse down.
			/// </summary>
			public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
			{
				Control controlTmp = this.control;
				// By default the mouse down is eaten. It is passed on only when the click lands
				// inside this enabled control and the control then has focus.
				bool eatMessage = true;

				if ( controlTmp != null && controlTmp.Enabled &&
					embeddableElem != null &&
					embeddableElem.HasAncestor( ((IUltraControlElement)controlTmp).MainUIElement ) )
				{
					if ( ! controlTmp.ContainsFocus )
					{
						// A failure while taking focus is ignored. The check below then decides
						// from the resulting focus state.
						try
						{
							UltraControlBase.FocusHelper(controlTmp);
						}
						catch
						{
						}
					}

					// This is recomputed after the focus attempt, because focusing can fail or can
					// disable the control.
					eatMessage = !controlTmp.Enabled || !controlTmp.ContainsFocus;
				}

				e.EatMessage = eatMessage;
			}

			public override bool EnterEditModeOnClick( object ownerContext )
			{
				// A click enters edit mode only if focus is already inside the control.
				return this.control.ContainsFocus;
			}
		}
		#endregion //EditorButtonOwnerInfo

		#region EDITOR BUTTON EVENTS

			#region Static Variables

		private static readonly object EVENT_EDITORBUTTONCLICK					= new object();
		private static readonly object EVENT_AFTEREDITORBUTTONCLOSEUP			= new object();
		private static readonly object EVENT_BEFOREEDITORBUTTONDROPDOWN			= new object();
		private static readonly object EVENT_EDITORSPINBUTTONCLICK				= new object();
		private static readonly object EVENT_INITIALIZEEDITORBUTTONCHECKSTATE	= new object();
		private static readonly object EVENT_BEFORECHECKSTATECHANGED			= new object();
		private static readonly object EVENT_AFTERCHECKSTATECHANGED			= new object();

			#endregion // Static Variables

		#region EditorButtonClick

		/// <summary>
		/// Event is fired whenever an embedded editor button is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">EditorButtonClick is fired whenever an embedded editor button is clicked. An embedded editor button can be a: <see cref="PopupButton"/>, <see cref="DropDownButton"/>, <see cref="PopupListButton"/>, or <see cref="CheckBoxButton"/> that has been added to either the <see cref="ButtonsLeft"/> or <see cref="ButtonsRight"/> collections. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the EditorButtonEventArgs will contain the particular button that was clicked in the Button property.</p>
		/// <p class="body">Note: Clicking on a DropDownButton or PopupListButton will only trigger this event once the control has been dropped open.</p>
		/// <seealso cref="ButtonsLeft"/>
		/// <seealso cref="ButtonsRight"/>
		/// <seealso cref="PopupButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="CheckBoxButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="EditorSpinButtonClick"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_EditorButtonClick")]
		[LocalizedCategory("LC_Action")]
		public event EditorButtonEventHandler EditorButtonClick
		{
			add
			{
				// Handlers are kept in the component's Events list under a static key, so no
				// delegate field is needed for each event.
				this.Events.AddHandler( EditorButtonControlBase.EVENT_EDITORBUTTONCLICK, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_EDITORBUTTONCLICK, value );
			}
		}
		
		#endregion //EditorButtonClick

		#region InitializeEditorButtonCheckState

		/// <summary>
		/// Event is fired once for each embedded CheckBoxButton when the control is first initialized.
		/// </summary>
		/// <remarks>
		/// <p class="body">InitializeEditorButtonCheckState is fired once for every embedded CheckBoxButton when it is first dropped open and is used to initialize its initial CheckState. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the InitializeCheckStateEventArgs will contain the CheckBoxButton in the Button property and the ListItem, if defined, in the ListItem property.</p>
		/// <seealso cref="InitializeCheckStateEventArgs"/>
		/// <seealso cref="CheckBoxButton"/>
		/// <seealso cref="PopupListButton"/>		
		/// <seealso cref="DropDownButton"/>		
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="AfterEditorButtonCheckStateChanged"/>
		/// <seealso cref="BeforeEditorButtonCheckStateChanged"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_InitializeEditorButtonCheckState")]
		[LocalizedCategory("LC_Action")]
		public event InitializeCheckStateEventHandler InitializeEditorButtonCheckState
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_INITIALIZEEDITORBUTTONCHECKSTATE, value );
			}
		}
		
		#endregion //InitializeEditorButtonCheckState

		#region BeforeEditorButtonCheckStateChanged

		/// <summary>
		/// Event is fired before an embedded CheckBoxButton changes its CheckState property.
		/// </summary>
		/// <remarks>
		/// <p class="body">BeforeEditorButtonCheckStateChanged is fired before an embedded CheckBoxButton changes its CheckState property and allows the cancelling of the event through the Cancel property. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the BeforeCheckStateChangedEventArgs will contain the CheckBoxButton in the Button property and the ListItem, if defined, in the ListItem property.</p>
		/// <seealso cref="BeforeCheckStateChangedEventArgs"/>
		/// <seealso cref="CheckBoxButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="BeforeEditorButtonCheckStateChanged"/>
		/// <seealso cref="BeforeEditorButtonDropDown"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_BeforeEditorButtonCheckStateChanged")]
		[LocalizedCategory("LC_Action")]
		public event BeforeCheckStateChangedEventHandler BeforeEditorButtonCheckStateChanged
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_BEFORECHECKSTATECHANGED, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_BEFORECHECKSTATECHANGED, value );
			}
		}
		
		#endregion //BeforeEditorButtonCheckStateChanged

		#region AfterEditorButtonCheckStateChanged

		/// <summary>
		/// Event is fired after an embedded CheckBoxButton has changed its CheckState property.
		/// </summary>
		/// <remarks>
		/// <p class="body">AfterEditorButtonCheckStateChanged is fired after an embedded CheckBoxButton has changed its CheckState property. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the EditorButtonEventArgs will contain the particular CheckBoxButton that changed its CheckState property in the Button property.</p>
		/// <seealso cref="CheckBoxButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="EditorButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="InitializeEditorButtonCheckState"/>
		/// <seealso cref="BeforeEditorButtonCheckStateChanged"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_AfterEditorButtonCheckStateChanged")]
		[LocalizedCategory("LC_Action")]
		public event EditorButtonEventHandler AfterEditorButtonCheckStateChanged
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_AFTERCHECKSTATECHANGED, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_AFTERCHECKSTATECHANGED, value );
			}
		}
		
		#endregion //AfterEditorButtonCheckStateChanged

			#region OnBeforeEditorButtonCheckStateChanged

		/// <summary>
		/// Fires the BeforeCheckStateChanged event.
		/// </summary>
		protected virtual void OnBeforeEditorButtonCheckStateChanged( BeforeCheckStateChangedEventArgs e )
		{
			// The handler is read when the event is raised. With no subscribers it is null, and
			// nothing is raised.
			BeforeCheckStateChangedEventHandler handler = (BeforeCheckStateChangedEventHandler)this.Events[EVENT_BEFORECHECKSTATECHANGED];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnBeforeEditorButtonCheckStateChanged

			#region OnAfterEditorButtonCheckStateChanged

		/// <summary>
		/// Fires the AfterCheckStateChanged event.
		/// </summary>
		protected virtual void OnAfterEditorButtonCheckStateChanged( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_AFTERCHECKSTATECHANGED];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnAfterEditorButtonCheckStateChanged

			#region OnEditorButtonClick

		/// <summary>
		/// Fires the EditorButtonClick event.
		/// </summary>
		protected virtual void OnEditorButtonClick( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_EDITORBUTTONCLICK];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnEditorButtonClick

			#region OnInitializeEditorButtonCheckState

		/// <summary>
		/// Fires the InitializeCheckState event.
		/// </summary>
		protected virtual void OnInitializeEditorButtonCheckState(  InitializeCheckStateEventArgs e )
		{
			InitializeCheckStateEventHandler handler = (InitializeCheckStateEventHandler)this.Events[EVENT_INITIALIZEEDITORBUTTONCHECKSTATE];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnInitializeEditorButtonCheckState

		#region EditorSpinButtonClick

		/// <summary>
		/// Event is fired whenever an internal SpinButtonDown or SpinButtonUp is clicked.
		/// </summary>
		/// <remarks>
		/// <p class="body">EditorSpinButtonClick is fired whenever an internal SpinButtonDown or SpinButtonUp is clicked. Clicking on the SpinButtonDown or SpinButtonUp buttons will cause the SpinDone bit to be set to true in the passed into the event. The control passed in the sender will either be a <b>UltraTextEditor</b> or <b>UltraMaskedEditor</b> and the SpinButtonClickEventArgs will contain the particular user-inputted text that was clicked.</p>		
		/// <seealso cref="InputText"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="EditorButtonClick"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_EditorSpinButtonClick")]
		[LocalizedCategory("LC_Action")]
		public event SpinButtonClickEventHandler EditorSpinButtonClick
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_EDITORSPINBUTTONCLICK, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_EDITORSPINBUTTONCLICK, value );
			}
		}
		
		#endregion //EditorSpinButtonClick

			#region OnEditorSpinButtonClick

		/// <summary>
		/// Fires the EditorSpinButtonClick event.
		/// </summary>
		protected virtual void OnEditorSpinButtonClick( SpinButtonClickEventArgs e )
		{
			SpinButtonClickEventHandler handler = (SpinButtonClickEventHandler)this.Events[EVENT_EDITORSPINBUTTONCLICK];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnEditorSpinButtonClick

		#region BeforeEditorButtonDropDown

		/// <summary>
		/// Event is fired before a drop down embedded editor button control has dropped down its drop down.
		/// </summary>
		/// <remarks>
		/// <p class="body">BeforeEditorButtonDropDown is fired before a drop down embedded editor button control has dropped down its drop down and allows the cancelling of the event through the Cancel property. Examples of drop down embedded editor button controls are: <see cref="PopupButton"/>, <see cref="DropDownButton"/>, <see cref="PopupListButton"/>. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the BeforeEditorButtonDropDownEventArgs will contain the drop down embedded editor button control in the DropDownControl property.</p>
		/// <seealso cref="PopupButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="CloseEditorButtonDropDowns"/>
		/// <seealso cref="AfterEditorButtonCloseUp"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_BeforeEditorButtonDropDown")]
		[LocalizedCategory("LC_Action")]
		public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_BEFOREEDITORBUTTONDROPDOWN, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_BEFOREEDITORBUTTONDROPDOWN, value );
			}
		}
		
		#endregion //BeforeEditorButtonDropDown

			#region OnBeforeEditorButtonDropDown

		/// <summary>
		/// Called when before an embedded editor button control drops down its drop down portion.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnBeforeEditorButtonDropDown( BeforeEditorButtonDropDownEventArgs e )
		{
			BeforeEditorButtonDropDownEventHandler handler = (BeforeEditorButtonDropDownEventHandler)this.Events[EVENT_BEFOREEDITORBUTTONDROPDOWN];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnBeforeEditorButtonDropDown

		#region AfterEditorButtonCloseUp

		/// <summary>
		/// Event is fired after a drop down embedded editor button control has dropped up its down.
		/// </summary>
		/// <remarks>
		/// <p class="body">AfterEditorButtonCloseUp is fired after a drop down embedded editor button control has dropped up its drop down. Examples of drop down embedded editor button controls are: <see cref="PopupButton"/>, <see cref="DropDownButton"/>, <see cref="PopupListButton"/>. The control passed in the sender will either be a <b>UltraTextEditor</b>, <b>UltraMaskedEditor</b>, or <b>UltraCalendarCombo</b> and the EditorButtonEventArgs will contain the drop down embedded editor button that had its drop down dropped up in the Button property.</p>
		/// <seealso cref="PopupButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="CloseEditorButtonDropDowns"/>
		/// <seealso cref="BeforeEditorButtonDropDown"/>
		/// </remarks>
		[LocalizedDescription("LD_EditorButtonControlBase_E_AfterEditorButtonCloseUp")]
		[LocalizedCategory("LC_Action")]
		public event EditorButtonEventHandler AfterEditorButtonCloseUp
		{
			add
			{
				this.Events.AddHandler( EditorButtonControlBase.EVENT_AFTEREDITORBUTTONCLOSEUP, value );
			}

			remove
			{
				this.Events.RemoveHandler( EditorButtonControlBase.EVENT_AFTEREDITORBUTTONCLOSEUP, value );
			}
		}
		
		#endregion //AfterEditorButtonCloseUp

			#region OnAfterEditorButtonCloseUp

		/// <summary>
		/// Called when an embedded editor button control has closed up its drop down portion.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void OnAfterEditorButtonCloseUp( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = (EditorButtonEventHandler)this.Events[EVENT_AFTEREDITORBUTTONCLOSEUP];
	
			if ( handler != null )
				handler( this, e );
		}
		
			#endregion //OnAfterEditorButtonCloseUp

		#endregion // EDITOR BUTTON EVENTS

		#region Editor Events (delegates)

			#region OnEditorCreated

		/// <summary>
		/// Called when an editor is created.
		/// </summary>
		protected virtual void OnEditorCreated( EmbeddableEditorBase editor, bool controlEditor )
		{

			// Only button editors are wired up; other editor types are ignored.
			EmbeddableEditorButtonBase editorBaseTmp = editor as EmbeddableEditorButtonBase;

			if ( editorBaseTmp != null )
			{
				editorBaseTmp.AfterEditorButtonCloseUp += new EditorButtonEventHandler(this.internalOnEditorButtonAfterCloseUp);
				editorBaseTmp.BeforeEditorButtonDropDown += new BeforeEditorButtonDropDownEventHandler(this.internalOnEditorButtonDropDown);
				editorBaseTmp.EditorButtonClick += new EditorButtonEventHandler(this.internalOnEditorButtonClick);
				editorBaseTmp.EditorSpinButtonClick += new SpinButtonClickEventHandler(this.internalOnEditorButtonSpinClick);
				editorBaseTmp.InitializeEditorButtonCheckState += new InitializeCheckStateEventHandler(this.internalOnInitializeCheckState);
				editorBaseTmp.BeforeEditorButtonCheckStateChanged += new BeforeCheckStateChangedEventHandler(this.internalBeforeCheckStateChanged);
				editorBaseTmp.AfterEditorButtonCheckStateChanged += new EditorButtonEventHandler(this.internalAfterCheckStateChanged);
				editorBaseTmp.SubObjectDisposed += new SubObjectDisposedEventHandler(this.OnEditorDisposed);

				// Property-change and edit-mode events are hooked only for the control's own
				// editor.
				if ( controlEditor )
					editorBaseTmp.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnEditorPropertyChanged);

				if ( controlEditor )
				{
					editorBaseTmp.AfterEnterEditMode += new System.EventHandler(this.OnAfterEditorEnterEditMode);
					editorBaseTmp.AfterExitEditMode += new System.EventHandler(this.OnAfterEditorExitEditMode);
				}

				// Every button added to the editor is given the control's shared Appearances
				// collection.
				editorBaseTmp.EditorButtonAdded += new EditorButtonEventHandler(this.internalOnEditorButtonAdded);
			}
		}
		
			#endregion //OnEditorCreated

		#region internalOnInitializeCheckState

		private void internalOnInitializeCheckState( object sender, InitializeCheckStateEventArgs e )
		{
			this.OnInitializeEditorButtonCheckState( e );
		}
		
		#endregion //internalOnInitializeCheckState

		#region internalOnEditorButtonClick

		private void internalOnEditorButtonClick( object sender, EditorButtonEventArgs e )
		{
			this.OnEditorButtonClick( e );
		}
		
		#endregion //internalOnEditorButtonClick

		#region internalOnEditorButtonDropDown

		private void internalOnEditorButtonDropDown( object sender, BeforeEditorButtonDropDownEventArgs e )
		{
			this.OnBeforeEditorButtonDropDown( e );
		}
		
		#endregion //internalOnEditorButtonDropDown

		#region internalOnEditorButtonAfterCloseUp

		private void internalOnEditorButtonAfterCloseUp( object sender, EditorButtonEventArgs e )
		{
			this.OnAfterEditorButtonCloseUp( e );
		}
		
		#endregion //internalOnEditorButtonAfterCloseUp

		#region internalOnEditorButtonSpinClick

		private void internalOnEditorButtonSpinClick( object sender, SpinButtonClickEventArgs e )
		{
			this.OnEditorSpinButtonClick( e );
		}
		
		#endregion //internalOnEditorButtonSpinClick

		#region internalBeforeCheckStateChanged

		private void internalBeforeCheckStateChanged( object sender, BeforeCheckStateChangedEventArgs e )
		{
			this.OnBeforeEditorButtonCheckStateChanged( e );
		}
		
		#endregion //internalBeforeCheckStateChanged

		#region internalAfterCheckStateChanged

		private void internalAfterCheckStateChanged( object sender, EditorButtonEventArgs e )
		{
			this.OnAfterEditorButtonCheckStateChanged( e );
		}
		
		#endregion //internalAfterCheckStateChanged

			#region OnEditorDisposed

		private void OnEditorDisposed( SubObjectBase editor )
		{
			EmbeddableEditorButtonBase editorBaseTmp = editor as EmbeddableEditorButtonBase;

			if ( editorBaseTmp != null )
			{
				editorBaseTmp.AfterEditorButtonCloseUp				-= new EditorButtonEventHandler( this.internalOnEditorButtonAfterCloseUp );
				editorBaseTmp.BeforeEditorButtonDropDown			-= new BeforeEditorButtonDropDownEventHandler( this.internalOnEditorButtonDropDown );
				editorBaseTmp.EditorButtonClick						-= new EditorButtonEventHandler( this.internalOnEditorButtonClick );
				editorBaseTmp.EditorSpinButtonClick					-= new SpinButtonClickEventHandler( this.internalOnEditorButtonSpinClick );
				editorBaseTmp.InitializeEditorButtonCheckState			-= new InitializeCheckStateEventHandler( this.internalOnInitializeCheckState );
				editorBaseTmp.BeforeEditorButtonCheckStateChanged		-= new BeforeCheckStateChangedEventHandler( this.internalBeforeCheckStateChanged );
				editorBaseTmp.AfterEditorButtonCheckStateChanged			-= new EditorButtonEventHandler( this.internalAfterCheckStateChanged );
				editorBaseTmp.AfterEnterEditMode					-= new EventHandler( this.OnAfterEditorEnterEditMode );
				editorBaseTmp.AfterExitEditMode						-= new EventHandler( this.OnAfterEditorExitEditMode );
				editorBaseTmp.EditorButtonAdded						-= new EditorButtonEventHandler( this.internalOnEditorButtonAdded );
			}

			// The disposed and property-change handlers are detached for any editor, even one that
			// is not a button editor.
			editor.SubObjectDisposed -= new SubObjectDisposedEventHandler( this.OnEditorDisposed );
			editor.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnEditorPropertyChanged );
			
		}
		
			#endregion //OnEditorDisposed

		#region internalOnEditorButtonAdded

		private void internalOnEditorButtonAdded(object sender, EditorButtonEventArgs e)
		{
			// Assigning this.Appearances creates the shared collection if it doesn't exist yet.
			e.Button.Appearances = this.Appearances;
		}
		
		#endregion //internalOnEditorButtonAdded

			#region OnAfterEditorEnterEditMode (event handler delegate)

		private void OnAfterEditorEnterEditMode(object sender, System.EventArgs e)
		{
			// Notifies a reorder so that the accessible children are fetched again. The
			// masked-editor children depend on focus and edit state.
			if ( this.IsHandleCreated )
				this.AccessibilityNotifyClients( System.Windows.Forms.AccessibleEvents.Reorder, -1 );
		}

			#endregion // OnAfterEditorEnterEditMode (event handler delegate)

			#region OnAfterEditorExitEditMode (event handler delegate)

		private void OnAfterEditorExitEditMode(object sender, System.EventArgs e)
		{
			if ( this.IsHandleCreated )
				this.AccessibilityNotifyClients( System.Windows.Forms.AccessibleEvents.Reorder, -1 );
		}

			#endregion // OnAfterEditorExitEditMode (event handler delegate)

			#region OnEditorPropertyChanged (event handler delegate)

		/// <summary>
		/// Called when a property of the embeddable editor owner object has changed
		/// </summary>		
		/// <param name="propChangeInfo">Contains information about the property which has changed and what caused the change</param>		
		protected virtual void OnEditorPropertyChanged( PropChangeInfo propChangeInfo )
		{
			PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

			// A change in any editor-button property makes the child UI elements rebuild.
			if ( trigger.PropId is EditorButtonPropertyId && this.ControlUIElement != null )
			{
				this.ControlUIElement.DirtyChildElements( );
			}

			PropChangeInfo subInfo = propChangeInfo.Trigger;

			if ( subInfo != null )
			{
				// Button collection changes are raised again under the control's own ButtonsLeft
				// and ButtonsRight ids. Changes from any other source are not raised again here.
				if ( subInfo.Source == this.InternalEditor.ButtonsLeft )
					this.NotifyPropChange( EditorButtonPropertyId.ButtonsLeft, subInfo );
				else if ( subInfo.Source == this.InternalEditor.ButtonsRight )
					this.NotifyPropChange( EditorButtonPropertyId.ButtonsRight, subInfo );
			}
		}

			#endregion // OnEditorPropertyChanged (event handler delegate)

		#endregion // Editor Events (delegates)

		#region Methods

			#region CloseDropDownHelper

		private static void CloseDropDownHelper( EditorButtonsCollection buttons )
		{
			foreach ( EditorButtonBase button in buttons )
			{
				DropDownEditorButtonBase dropDownButton = button as DropDownEditorButtonBase;

				// Only buttons that are actually dropped down get CloseUp.
				if ( dropDownButton != null && dropDownButton.IsDroppedDown )
					dropDownButton.CloseUp( );
			}
		}

			#endregion // CloseDropDownHelper

			#region CloseEditorButtonDropDowns

		/// <summary>
		/// Closes the drop down of all embedded editor buttons control if any are dropped down.
		/// </summary>
		/// <remarks>
		/// <p class="body">CloseEditorButtonDropDowns is used to close the drop down of all embedded editor button controls if any of them are dropped down. Examples of drop down embedded editor button controls are: <see cref="PopupButton"/>, <see cref="DropDownButton"/>, <see cref="PopupListButton"/>. Programmatically call this method to close any embedded editor button's drop down that is currently dropped down.</p>
		/// <seealso cref="PopupButton"/>
		/// <seealso cref="DropDownButton"/>
		/// <seealso cref="PopupListButton"/>
		/// <seealso cref="UltraTextEditor"/>
		/// <seealso cref="UltraMaskedEditor"/>
		/// <seealso cref="UltraCalendarCombo"/>
		/// <seealso cref="BeforeEditorButtonDropDown"/>
		/// <seealso cref="AfterEditorButtonCloseUp"/>
		/// </remarks>
		public void CloseEditorButtonDropDowns( )
		{
			// The Has checks avoid creating an editor just to close its drop-downs.
			if ( this.HasInternalEditor )
			{
				// The internal editor is checked with the ForDisplay flags, while the external
				// editor uses HasButtonsLeft and HasButtonsRight.
				if ( this.InternalEditor.HasButtonsLeftForDisplay )
					CloseDropDownHelper( this.InternalEditor.ButtonsLeft );

				if ( this.InternalEditor.HasButtonsRightForDisplay )
					CloseDropDownHelper( this.InternalEditor.ButtonsRight );
			}

			if ( this.HasExternalEditor )
			{
				if ( this.ExternalEditor.HasButtonsLeft )
					CloseDropDownHelper( this.ExternalEditor.ButtonsLeft );

				if ( this.ExternalEditor.HasButtonsRight )
					CloseDropDownHelper( this.ExternalEditor.ButtonsRight );
			}
		}

			#endregion // CloseEditorButtonDropDowns

			#region CreateAccessibilityInstance

		/// <summary>
		/// Override from UltraControlBase. Gets the new instance of the accessibility object for this control.
		/// </summary>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			// Every control gets the editor-aware accessible object.
			return new EditorButtonControlBase.EditorButtonControlAccessibleObject( this );
		}

			#endregion // CreateAccessibilityInstance

			#region OnEditorAccessibleEventOccurred

		/// <summary>
		/// Deal with an accessible event that occurred in the editor.
		/// </summary>
		protected internal virtual void OnEditorAccessibleEventOccurred(System.Windows.Forms.AccessibleEvents eventId)
		{
			// No accessibility notifications are sent before the window exists.
			if ( ! this.IsHandleCreated )
				return;

			// Special handling for masked edit.
			//
			bool isMaskedEditControlBase = this.InternalEditor is EditorWithMask;

			switch( eventId )
			{
				case System.Windows.Forms.AccessibleEvents.Focus:
					// For a masked editor, Focus and Selection are reported with child ids 1 and
					// 2. For other editors they are reported with 0.
					this.AccessibilityNotifyClients( eventId, isMaskedEditControlBase ? 1 : 0 );
					break;

				case System.Windows.Forms.AccessibleEvents.Selection:
					// Special handling for masked edit.
					//
					this.AccessibilityNotifyClients( eventId, isMaskedEditControlBase ? 2 : 0 );
					break;

				case System.Windows.Forms.AccessibleEvents.ValueChange:
					// ValueChange is always reported with child id -1. Other event ids are
					// ignored.
					this.AccessibilityNotifyClients( eventId, -1 );
					break;
			}
		}

			#endregion // OnEditorAccessibleEventOccurred
		#endregion Methods

		#region OnGotFocus

		/// <summary>
		/// Called when the control has gotten focus.
		/// </summary>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
		}
		#endregion //OnGotFocus

		#region IImageListProvider Members

		System.Windows.Forms.ImageList IImageListProvider.ImageList
		{
			get { return this.ImageList; }
		}

		#endregion

		#region ImageList

		/// <summary>
		/// Gets or sets image list for checkbox images.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_ImageList")]
		[LocalizedCategory("LC_Data")]
		public System.Windows.Forms.ImageList ImageList 
		{ 
			get{ return this.imageList; }

			set
			{
				// Assigning the same list does nothing. A change makes the child elements rebuild
				// and raises ImageList.
				if ( value != this.imageList )
				{
					this.imageList = value;

					this.ControlUIElement.DirtyChildElements( this.IsHandleCreated );

					this.NotifyPropChange( PropertyID.ImageList );
				}
			}
		}
		
		#endregion //ImageList

		#region ResetImageList 

		/// <summary>
		/// Resets ImageList to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageList()
		{
			// The setter already dirties the elements; they are dirtied again here even when the
			// list was already null.
			this.ImageList = null;

			this.ControlUIElement.DirtyChildElements();
		}
		
		#endregion // ResetImageList 

		#region ShouldSerializeImageList

		/// <summary>
		/// Determines if the ImageList should be serialized. Returns true if the ImageList
		/// has been assigned a value.
		/// </summary>
		/// <returns>True if the ImageList was modified.</returns>
		protected bool ShouldSerializeImageList()
		{
			// Only a non-null image list is persisted.
			return null != this.imageList;
		}
		
		#endregion //ShouldSerializeImageList

		#region ButtonsLeft

		/// <summary>
		/// Collection of embedded buttons.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_ButtonsLeft")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[MergableProperty( false )]
		public EditorButtonsCollection ButtonsLeft
		{
			get
			{
				// Returns null when there is no internal editor, rather than throwing.
				EmbeddableEditorButtonBase editor = this.InternalEditor;

				if ( editor == null )
					return null;

				return editor.ButtonsLeft;
			}
		}

		#endregion //ButtonsLeft

		#region ShouldSerializeButtonsLeft

		/// <summary>
		/// Determines if the ButtonsLeft property should be persisted.
		/// </summary>
		protected bool ShouldSerializeButtonsLeft()
		{
			// Without an internal editor there is nothing to persist, and none is created just to
			// check.
			if ( this.HasInternalEditor )
				return this.InternalEditor.HasButtonsLeft;

			return false;
		}

		#endregion //ShouldSerializeButtonsLeft

		#region ResetButtonsLeft

		/// <summary>
		/// Resets the ButtonsLeft property to its default value. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonsLeft()
		{
			// Resetting does nothing if the internal editor was never created.
			if ( this.HasInternalEditor )
				this.InternalEditor.ButtonsLeft.Clear();
		}

		#endregion //ResetButtonsLeft

		#region ButtonsRight

		/// <summary>
		/// Collection of embedded buttons.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_ButtonsRight")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[MergableProperty( false )]
		public EditorButtonsCollection ButtonsRight
		{
			get
			{
				EmbeddableEditorButtonBase editor = this.InternalEditor;

				if ( editor == null )
					return null;

				return editor.ButtonsRight;
			}
		}

		#endregion //ButtonsRight

		#region ShouldSerializeButtonsRight

		/// <summary>
		/// Determines if the ButtonsRight collection should be serialized. By default the property
		/// is not serialized if the collection is empty.
		/// </summary>
		protected bool ShouldSerializeButtonsRight()
		{
			if ( this.HasInternalEditor )
				return this.InternalEditor.HasButtonsRight;

			return false;
		}

		#endregion //ShouldSerializeButtonsRight

		#region ResetButtonsRight

		/// <summary>
		/// Resets the collection to its default value, (empty).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonsRight()
		{
			if ( this.HasInternalEditor )
				this.InternalEditor.ButtonsRight.Clear();
		}

		#endregion //ResetButtonsRight

		#region Appearances

		/// <summary>
		/// Collection of shared appearances
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public AppearancesCollection Appearances 
		{ 
			get
			{
				// The collection is created on first access, so reading this property always
				// returns a non-null collection.
				if (this.appearances == null)
					this.appearances = new AppearancesCollection( this );

				return this.appearances;
			}
		}

		#endregion //Appearances
		#region ShouldSerializeAPpearances

		/// <summary>
		/// Determines if the appearances collection with serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearances()
		{
			// Persisted only when the collection exists and holds at least one appearance.
			if ( null != this.appearances &&
				this.appearances.Count > 0 )
				return true;

			return false;
		}
		#endregion //ShouldSerializeAPpearances

		#region ResetAppearances

		/// <summary>
		/// Resets the collection to its default state.
		/// </summary>
		public void ResetAppearances()
		{
			if ( null != this.appearances )
				this.appearances.Clear();
		}
		#endregion //ResetAppearances

		#region ImageTransparentColor

		/// <summary>
		/// Member variable for ImageTransparentColor.
		/// </summary>
		private Color transparentColor = Color.Transparent;

				/// <summary>
		/// Colors that will appear transparent when images in the image list are rendered.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_ImageTransparentColor")]
		[LocalizedCategory("LC_Appearance")]
		public Color ImageTransparentColor
		{
			get
			{
				return this.transparentColor;
			}

			set
			{
				// Only a real change dirties the elements and notifies listeners.
				if ( value != this.transparentColor )
				{
					this.transparentColor = value;

					this.ControlUIElement.DirtyChildElements( this.IsHandleCreated );

					// notify listeners of prop change
					//
					this.NotifyPropChange( PropertyID.ImageTransparentColor );
				}
			}
		}
		
		#endregion //ImageTransparentColor

		#region ResetImageTransparentColor 

		/// <summary>
		/// Reset's ImageTransparentColor to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageTransparentColor()
		{
			this.ImageTransparentColor = Color.Transparent;

			this.ControlUIElement.DirtyChildElements();
		}	
		#endregion // ResetImageTransparentColor 

		#region ShouldSerializeImageTransparentColor

		/// <summary>
		/// Determines if the ImageTransparentColor should be serialized. Returns true if the ImageTransparentColor
		/// has been assigned a value.
		/// </summary>
		/// <returns>True if the ImageTransparentColor was modified.</returns>
		protected bool ShouldSerializeImageTransparentColor()
		{
			// Transparent is the default value, so only another color is persisted.
			return this.transparentColor != Color.Transparent;
		}
		#endregion //ShouldSerializeImageTransparentColor

		#region DataFilter

		/// <summary>
		/// Specifies the data filter to be used by the editor.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_DataFilter")]
		[DefaultValue( null )]
		public IEditorDataFilter DataFilter
		{
			get
			{
				// The getter reads only the internal editor.
				IEditorDataFilter dataFilter = this.InternalEditor.DataFilter;
				return dataFilter;
			}
			set
			{
				// Assigning the current filter does nothing.
				if ( this.InternalEditor.DataFilter == value )
					return;

				this.InternalEditor.DataFilter = value;

				// The external editor gets the filter only if it already exists, so none is
				// created just for this.
				if ( this.HasExternalEditor )
					this.ExternalEditor.DataFilter = value;

				this.NotifyPropChange( PropertyID.DataFilter );
			}
		}

		#endregion //DataFilter

		#region ReadOnly

		/// <summary>
		/// This modifies how the control will react when a value in the control is changed.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonControlBase_P_ReadOnly")]
		[LocalizedCategory("LC_Behavior")]
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}

			set
			{
				// A change only raises the ReadOnly notification; ResetReadOnly also dirties the
				// elements.
				if (value != this.readOnly )
				{
					this.readOnly = value;

					this.NotifyPropChange( PropertyID.ReadOnly );
				}
			}
		}

		#endregion //ReadOnly

		#region ResetReadOnly

		/// <summary>
		/// Resets the ReadOnly property to false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetReadOnly()
		{
			this.ReadOnly = false;

			this.ControlUIElement.DirtyChildElements();
		}	
		#endregion //ResetReadOnly

		#region ShouldSerializeReadOnly

		/// <summary>
		/// Determines if the ReadOnly should be serialized. Returns true if the ReadOnly
		/// has been assigned a value.
		/// </summary>
		/// <returns>True if the ReadOnly was modified.</returns>
		protected bool ShouldSerializeReadOnly()
		{
			// Since the default is false, only a true value is persisted.
			return this.ReadOnly;
		}
		#endregion //ShouldSerializeReadOnly

		#region CreateUIAutomationInstance

		/// <summary>
		/// Creates an instance of an EditorButtonControlBaseUIAutomationStub object as a response to a RawElementBasedAutomationPeer request.
		/// </summary>
		/// <returns>An IRawElementProviderFragment provider.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider( object context )
		{
			// A stub is built only when the request is for this control itself. Other contexts go
			// to the base class.
			if ( context == this )
				return new EditorButtonControlBaseUIAutomationStub( this, this.InternalEditor, this.EditorOwner ).Provider;

			return base.CreateUIAutomationProvider( context );
		}

		#endregion //CreateUIAutomationInstance

		#region EditorButtonControlBaseUIAutomationStub

		/// <summary>
		/// <see cref="Infragistics.Win.UIAutomation.Stubs.EditorControlUIAProviderStub"/>
		/// </summary>
		protected class EditorButtonControlBaseUIAutomationStub : Infragistics.Win.UIAutomation.Stubs.EditorControlUIAProviderStub
		{
			/// <summary>
			/// Initializes a new instance of the EditorButtonControlBaseUIAutomationStub class.
			/// </summary>
			public EditorButtonControlBaseUIAutomationStub( EditorButtonControlBase editorButtonControlBase, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner )
				: base( editorButtonControlBase, editor, editorOwner )
			{
			}
		}
		#endregion //EditorButtonControlBaseUIAutomationStub
	}
	#endregion //EditorButtonControlBase
}
