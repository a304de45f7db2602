using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using System.Drawing;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase,
		Infragistics.Shared.IUltraLicensedComponent,
		System.ComponentModel.ISupportInitialize,
		IToolsCollectionOwner, System.ComponentModel.IExtenderProvider,
		System.Windows.Forms.IMessageFilter,
		IImageListProvider, IPopupItemProvider,
		IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, System.Configuration.IPersistComponentSettings,
		IValidatorClient, IHandleUserPreferenceChanged
		, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Touch

		#region AdjustHeightForTouchMode

		/// <summary>
		/// Only ever grows the extent, and only when touch metrics are on. For example, 20 with a
		/// touch height of 32 becomes 32, while 40 stays 40.
		/// </summary>
		internal int AdjustHeightForTouchMode( int extent, bool useLargeTouchSize )
		{
			if ( this.TouchMetricsEnabledResolved )
			{
				Size touchSize = useLargeTouchSize
					? this.ResolvedImageSizeTouchLarge
					: this.ResolvedImageSizeTouchSmall;

				extent = Math.Max( extent, touchSize.Height );
			}

			return extent;
		}

		#endregion // AdjustHeightForTouchMode

		#region AdjustWidthForTouchMode

		internal int AdjustWidthForTouchMode( int extent, bool useLargeTouchSize )
		{
			if ( this.TouchMetricsEnabledResolved )
			{
				Size touchSize = useLargeTouchSize
					? this.ResolvedImageSizeTouchLarge
					: this.ResolvedImageSizeTouchSmall;

				extent = Math.Max( extent, touchSize.Width );
			}

			return extent;
		}

		/// <summary>
		/// Unlike the overload above, this one takes its size for the requested element size from
		/// the dock container each time and does not use the cached image sizes.
		/// </summary>
		internal int AdjustWidthForTouchMode( int extent, TouchElementSizes elementSizes )
		{
			if ( this.TouchMetricsEnabledResolved )
			{
				Size touchSize = TouchUtilities.GetTouchElementSize( this.DockWithinContainer, elementSizes );
				return Math.Max( extent, touchSize.Width );
			}

			return extent;
		}

		#endregion // AdjustWidthForTouchMode

		#region AdjustSizeForTouchMode

		internal Size AdjustSizeForTouchMode( Size size, bool useLargeTouchSize )
		{
			return this.AdjustSizeForTouchMode( size, useLargeTouchSize, true, true );
		}

		/// <summary>
		/// The flags let a caller enlarge one dimension only. Each enlarged dimension becomes the
		/// larger of its current value and the touch image size, so nothing is ever shrunk.
		/// </summary>
		internal Size AdjustSizeForTouchMode( Size size, bool useLargeTouchSize, bool adjustWidth, bool adjustHeight )
		{
			if ( this.TouchMetricsEnabledResolved )
			{
				Size touchSize = useLargeTouchSize
					? this.ResolvedImageSizeTouchLarge
					: this.ResolvedImageSizeTouchSmall;

				if ( adjustWidth )
					size.Width = Math.Max( size.Width, touchSize.Width );

				if ( adjustHeight )
					size.Height = Math.Max( size.Height, touchSize.Height );
			}

			return size;
		}

		/// <summary>
		/// Both dimensions are raised to the touch element size for the container. For example,
		/// 20x50 against 32x32 becomes 32x50.
		/// </summary>
		internal Size AdjustSizeForTouchMode( Size size, TouchElementSizes elementSizes )
		{
			if ( this.TouchMetricsEnabledResolved )
			{
				Size touchSize = TouchUtilities.GetTouchElementSize( this.DockWithinContainer, elementSizes );
				return new Size( Math.Max( size.Width, touchSize.Width ), Math.Max( size.Height, touchSize.Height ) );
			}

			return size;
		}

		#endregion // AdjustSizeForTouchMode

		#region OnTouchModeChanged

		/// <summary>
		/// The cached touch provider flag is set back to Default so that it is resolved again under
		/// the new mode.
		/// </summary>
		internal void OnTouchModeChanged()
		{
			this.cachedTouchProviderTouchEnabled = DefaultableBoolean.Default;

			if ( this.ribbon != null )
			{
				// Ribbon metrics and gallery caches hold sizes computed for the old mode, so they
				// are dirtied before the elements are redrawn.
				this.ribbon.DirtyAllMetrics();

				foreach ( ToolBase tool in this.Tools )
				{
					PopupGalleryTool galleryTool = tool as PopupGalleryTool;

					if ( galleryTool != null )
						galleryTool.ResetExtraSharedPropsCache();
				}
			}

			this.DirtyAllElements();
		}

		#endregion // OnTouchModeChanged

		#region ResolvedImageSizeTouchSmall

		/// <summary>
		/// Cached until the field is reset to Size.Empty. Each dimension is the larger of the
		/// minimum touch element size and the configured small touch image size. For example, a
		/// minimum of 32x32 and an image size of 24x40 gives 32x40.
		/// </summary>
		private Size ResolvedImageSizeTouchSmall
		{
			get
			{
				// An empty size means the value has not been computed yet, so a result that is
				// itself empty would be computed again on every read.
				if ( this.resolvedImageTouchSizeSmall.IsEmpty )
				{
					Size minimumSize = TouchUtilities.GetTouchElementSize( this.DockWithinContainer, TouchElementSizes.Minimum );
					this.resolvedImageTouchSizeSmall = new Size(
						Math.Max( minimumSize.Width, this.imageSizeTouchSmall.Width ),
						Math.Max( minimumSize.Height, this.imageSizeTouchSmall.Height ) );
				}

				return this.resolvedImageTouchSizeSmall;
			}
		}

		#endregion // ResolvedImageSizeTouchSmall

		#region ResolvedImageSizeTouchLarge

		/// <summary>
		/// Same caching and rule as the small size, applied to the large touch image size.
		/// </summary>
		private Size ResolvedImageSizeTouchLarge
		{
			get
			{
				if ( this.resolvedImageTouchSizeLarge.IsEmpty )
				{
					Size minimumSize = TouchUtilities.GetTouchElementSize( this.DockWithinContainer, TouchElementSizes.Minimum );
					this.resolvedImageTouchSizeLarge = new Size(
						Math.Max( minimumSize.Width, this.imageSizeTouchLarge.Width ),
						Math.Max( minimumSize.Height, this.imageSizeTouchLarge.Height ) );
				}

				return this.resolvedImageTouchSizeLarge;
			}
		}

		#endregion // ResolvedImageSizeTouchLarge

		#region GesturesEnabled

		/// <summary>
		/// Gets or sets whether gestures are enabled for the component.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_P_GesturesEnabled") ]
		[ LocalizedCategory("LC_Touch") ]
		public DefaultableBoolean GesturesEnabled
		{
			get
			{
				return this.gesturesEnabled;
			}
			set
			{
				// Validation runs only when the value changes, and assigning the current value
				// raises no notification.
				if ( value != this.gesturesEnabled )
				{
					if ( !Enum.IsDefined( typeof(DefaultableBoolean), value ) )
						throw new InvalidEnumArgumentException( "GesturesEnabled", (int)value, typeof(DefaultableBoolean) );

					this.gesturesEnabled = value;
					this.NotifyPropChange( PropertyIds.GesturesEnabled );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="GesturesEnabled"/> property needs to be serialized.
		/// </summary>
		/// <returns>True if the property is not set to its default value.</returns>
		protected bool ShouldSerializeGesturesEnabled()
		{
			return this.gesturesEnabled != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="GesturesEnabled"/> property to its default value.
		/// </summary>
		public void ResetGesturesEnabled()
		{
			this.GesturesEnabled = DefaultableBoolean.Default;
		}

		#endregion // GesturesEnabled

		#region GesturesEnabledResolved

		/// <summary>
		/// Returns the resolved value of the <see cref="GesturesEnabled"/> property.
		/// </summary>
		[ Browsable(false) ]
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool GesturesEnabledResolved
		{
			get
			{
				// An explicit True or False on this component wins. Default falls back to the
				// shared UltraControlBase setting.
				if ( this.gesturesEnabled != DefaultableBoolean.Default )
					return this.gesturesEnabled == DefaultableBoolean.True;

				return UltraControlBase.GesturesEnabled;
			}
		}

		#endregion // GesturesEnabledResolved

		#region GestureInProgress

		internal bool GestureInProgress
		{
			get;
			set;
		}

		#endregion // GestureInProgress

		#endregion // Touch

		#region INotificationBadgeSettingsOwner

		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get
			{
				return this.ShouldSerializeNotificationBadgeSettings();
			}
		}

		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			get
			{
				return this.notificationBadgeSettings;
			}
		}

		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			get
			{
				// This component is the top of the badge settings owner chain, so it has no parent
				// to inherit from.
				return null;
			}
		}

		#endregion // INotificationBadgeSettingsOwner

		#region Private Methods

		#region SubclassMdiParent

		#region MdiClientSubClasser Class

		[System.Security.SuppressUnmanagedCodeSecurity()]
		[ComVisible(false)]
		[System.Security.SecurityCritical]
		private partial class MdiClientSubClasser : NativeWindow
		{
			#region Private Vars

			private UltraToolbarsManager toolbarsManager;
			private bool active;
			private MdiClient mdiClient;
			private bool isInMdiDestroy;

			#endregion // Private Vars
		}

		#endregion

		#endregion // SubclassMdiParent

		#region MouseHookEventArgs

		/// <summary>
		/// Carries one mouse hook notification to the handlers. EatMessage is the only member they
		/// can change, and it is read back after all handlers have run.
		/// </summary>
		internal sealed class MouseHookEventArgs : EventArgs
		{
			private int hookCode;
			private int messageId;
			private Point point;
			private IntPtr hwnd;
			private bool eatMessage;

			public MouseHookEventArgs( int hookCode, int messageId, Point point, IntPtr hwnd )
			{
				this.hookCode = hookCode;
				this.messageId = messageId;
				this.point = point;
				this.hwnd = hwnd;
			}

			public int HookCode
			{
				get
				{
					return this.hookCode;
				}
			}

			public int MessageId
			{
				get
				{
					return this.messageId;
				}
			}

			public IntPtr Hwnd
			{
				get
				{
					return this.hwnd;
				}
			}

			public Point Point
			{
				get
				{
					return this.point;
				}
			}

			public bool EatMessage
			{
				get
				{
					return this.eatMessage;
				}
				set
				{
					this.eatMessage = value;
				}
			}
		}

		#endregion // MouseHookEventArgs

		#region MouseHookManager

		/// <summary>
		/// Wraps a thread-local WH_MOUSE hook whose callback raises the manager's static mouse hook
		/// event for every mouse message on the thread.
		/// </summary>
		private class MouseHookManager
		{
			#region Constructor

			internal MouseHookManager()
			{
				// The delegate is kept in a field because the native hook holds only a function
				// pointer to it. If the delegate were created inline, the garbage collector could
				// reclaim it while the hook is still installed.
				this.hookProc			= new NativeWindowMethods.HookProc( HookProc );
			}

			#endregion Constructor	

			#region Private Vars

			private const int WH_MOUSE						= 7;

			private IntPtr hookHandle						= IntPtr.Zero;
			private bool hookfailed							= false;
			private NativeWindowMethods.HookProc hookProc;

			#endregion

			#region Internal Methods


			internal void SetHook()
			{
				// Once installation has thrown, the hook is never tried again, and a second call
				// while a handle is held is a no-op.
				if ( this.hookfailed ||
					this.hookHandle != IntPtr.Zero )
					return;

				try
				{
					// The hook is installed for the current thread only, so it sees mouse messages
					// for this thread's windows and no others.
					this.hookHandle					= NativeWindowMethods.SetWindowsHookExApi( WH_MOUSE, hookProc, IntPtr.Zero, NativeWindowMethods.GetCurrentThreadIdApi( ) );
				}
				catch ( System.Exception )
				{
					this.hookfailed					= true;
				}
			}

			internal void ReleaseHook()
			{
				// A failed install leaves no handle to release. The handle is cleared only when
				// the unhook call returns without throwing, so a throwing unhook leaves it set.
				if ( this.hookfailed ||
					this.hookHandle == IntPtr.Zero )
					return;

				try
				{
					NativeWindowMethods.UnhookWindowsHookExApi( this.hookHandle );
					this.hookHandle					= IntPtr.Zero;
				}
				catch ( Exception )
				{
				}
			}

			#endregion Internal Methods		
	
			#region Private Methods

			private IntPtr HookProc( int ncode, IntPtr wparam, IntPtr lparam )
			{		
				// lparam points to a MOUSEHOOKSTRUCT for this hook type. It is copied into a
				// managed struct before the handlers run.
				NativeWindowMethods.MOUSEHOOKSTRUCT mouhookstruct = (NativeWindowMethods.MOUSEHOOKSTRUCT) Marshal.PtrToStructure(lparam, typeof(NativeWindowMethods.MOUSEHOOKSTRUCT));	

				MouseHookEventArgs e = new MouseHookEventArgs( ncode, wparam.ToInt32(), new Point( mouhookstruct.pt.X, mouhookstruct.pt.Y ), mouhookstruct.hwnd );

				UltraToolbarsManager.RaiseMouseHookEvent( e );

				// A handler may ask for the message to be eaten, but this is honoured only for a
				// non-negative hook code. Windows requires negative codes to be passed straight on
				// to the next hook, and a nonzero return stops the message from reaching its
				// target window.
				if ( e.EatMessage && ncode >= 0 )
					return (IntPtr)1;
				
				return NativeWindowMethods.CallNextHookExApi( hookHandle, ncode, wparam, lparam );
			}

			#endregion // Private Methods
		}

		#endregion // MouseHookManager

		#region KeyDownInfo

		private class KeyDownInfo
		{
			#region Private Vars
            
			private char[] characters;
			private DeadKeyInfo currentDeadKeyInfo;
            private IntPtr wParam;

			#endregion // Private Vars

			#region Constructor

			public KeyDownInfo( char[] characters, IntPtr wParam, DeadKeyInfo currentDeadKeyInfo )
			{
				this.characters = characters;
                this.wParam = wParam;
				this.currentDeadKeyInfo = currentDeadKeyInfo;
			}

			#endregion // Constructor

			#region Methods
            
			#region RestoreDeadKeys

			/// <summary>
			/// Restores pending dead key state in one of two cases. In the first, this key produced
			/// characters and an earlier dead key is pending; the key is translated again and
			/// compared. In the second, this key is itself a dead key; its state is restored and
			/// remembered for the next key.
			/// </summary>
			public void RestoreDeadKeys( )
			{
				try
				{
					// previousDeadKeyInfo is reached without an instance, so it is shared by all
					// KeyDownInfo objects. It links one key press to the next.
					if ( characters.Length > 0 && null != previousDeadKeyInfo )
					{
						DeadKeyInfo prevDeadKeyInfo;
						// The key is translated again, and the result is compared with the
						// characters first recorded for this key.
						char[] prevCharacters = NativeWindowMethods.VKeyToAscii( this.wParam, out prevDeadKeyInfo );
                        
						bool prevDiffers;
                        
						// If there is info about a dead key, them prev and current dead keys
						// differ.
						//
						if ( null != prevDeadKeyInfo )
						{
							prevDiffers = true;

							prevDeadKeyInfo.RestoreState();
						}
						else
						{
							// If no dead key comes back, the two character arrays must match in
							// length and in every position to count as the same. For example, 'é'
							// against 'e' differs, and 'e' against 'e' does not.
							if ( prevCharacters.Length != characters.Length )
								prevDiffers = true;
							else
							{
								prevDiffers = false;

								for ( int i = 0; i < prevCharacters.Length; i++ )
								{
									if ( prevCharacters[i] != characters[i] )
									{
										prevDiffers = true;
										break;
									}
								}
							}
						}
                        
						// If prev and current dead keys differ then restore prev dead keys.
						//
						if ( prevDiffers )
							previousDeadKeyInfo.RestoreState();

						// The pending dead key is consumed whether or not it was restored, so it
						// is never applied twice.
						previousDeadKeyInfo = null;
					}
					else if ( null != this.currentDeadKeyInfo )
					{
						this.currentDeadKeyInfo.RestoreState( );

						// Remembered so that the next key press can decide whether this dead key
						// still needs restoring.
						previousDeadKeyInfo = this.currentDeadKeyInfo;
					}
				}
				catch ( System.Security.SecurityException ) 
				{
					// Ignore
				}
			}

			#endregion // RestoreDeadKeys

			#endregion // Methods

			#region Properties
            
			#region Characters

			public char[] Characters
			{
				get
				{
					return this.characters;
				}
			}

			#endregion // Characters

			#endregion // Properties
		}

		#endregion // KeyDownInfo

		#region ToolListComparer

		private class ToolListComparer : IComparer<ToolBase>
		{
			public static readonly ToolListComparer Instance = new ToolListComparer();

			private ToolListComparer()
			{
			}

			/// <summary>
			/// Sorts tools by lowercase key. Tools with the same key are ordered by the index of
			/// their underlying tool type, and a null type sorts before any type.
			/// </summary>
			int IComparer<ToolBase>.Compare( ToolBase tool1, ToolBase tool2 )
			{
				string key1 = ((IKeyedSubObjectEx)tool1).KeyLowercaseInterned;
				string key2 = ((IKeyedSubObjectEx)tool2).KeyLowercaseInterned;

				// The keys are interned so a reference comparison is enough.
				if ( key1 == (object)key2 )
				{
					ToolTypeID typeId1 = tool1.UnderlyingToolTypeID;
					ToolTypeID typeId2 = tool2.UnderlyingToolTypeID;

					// The same reference, including both being null, is equal. This check must
					// come before the index comparison, which would dereference null.
					if ( typeId1 == typeId2 )
						return 0;

					if ( typeId1 == null )
						return typeId2 == null ? 0 : -1;

					if ( typeId2 == null )
						return 1;

					if ( typeId1.Index < typeId2.Index )
						return -1;

					if ( typeId1.Index > typeId2.Index )
						return 1;

					return 0;
				}

				// Only reached when the interned keys differ. The comparison is culture-aware and
				// case-sensitive, though the keys are already lowercase.
				return string.Compare( key1, key2, false, System.Globalization.CultureInfo.CurrentCulture );
			}
		}

		#endregion // ToolListComparer

		#endregion // Private Methods

		#region Member Variables

			#region Token List

            #region ContextMenuUltraData

            /// <summary>
            /// Pairs a key with a context menu strip. The key may be changed later, but the menu is
            /// fixed at construction.
            /// </summary>
            private class ContextMenuUltraData
            {
                internal ContextMenuUltraData(string key, ContextMenuStrip menu)
                {
                    this.key = key;
                    this.menu = menu;
                }

                internal ContextMenuStrip Menu
                {
                    get
                    {
                        return this.menu;
                    }
                }

                internal string Key
                {
                    get
                    {
                        return this.key;
                    }
                    set
                    {
                        this.key = value;
                    }
                }

                private string key;
                private ContextMenuStrip menu;
            }
        #endregion //ContextMenuUltraData

            #region EditorOwner class
            
		/// <summary>
		/// Bridges embedded editors to tools. Each callback maps the owner context to a tool
		/// through GetTool and defers to the base class when no matching tool is found.
		/// </summary>
		private class EditorOwner : EmbeddableEditorOwnerBase
		{
			private UltraToolbarsManager toolbarsManager;


			internal EditorOwner( UltraToolbarsManager toolbarsManager )
			{
				this.toolbarsManager = toolbarsManager;
			}

			/// <summary>
			/// Notifies accessibility clients of the specified event.
			/// </summary>
			public override void AccessibilityNotifyClients(object ownerContext, AccessibleEvents eventId)
			{
				this.toolbarsManager.NotifyAccessibilityClients(eventId);
			}

			public override bool AreTouchMetricsEnabled(object ownerContext)
			{
				if (this.toolbarsManager == null)
					return false;

				return this.toolbarsManager.TouchMetricsEnabledResolved;
			}

			/// <summary>
			/// Returns true if the control is in design time mode.
			/// </summary>
			public override bool DesignMode
			{
				get{ return this.toolbarsManager.DesignMode; }
			}

			/// <summary>
			/// Indicates whether the item is drawn using the active appearance
			/// </summary>
			public override DefaultableBoolean DrawAsActive(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool)
				{
					if ( true == tool.DrawAsActive)
						return DefaultableBoolean.True;
					else
						return DefaultableBoolean.False;
				}
				else
					return base.DrawAsActive(ownerContext);
			}

			/// <summary>
			/// Returns false.
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>False.</returns>
			public override bool EnterEditModeOnClick(object ownerContext)
			{
				return false;
			}

			/// <summary>
			/// Returns the tools ComboBoxTool.AutoComplete setting.
			/// </summary>
			/// <param name="ownerContext">This is the tool.</param>
			/// <returns>True if the combobx is to autocomplete. Otherwise returns false.</returns>
			public override bool GetAutoEdit(object ownerContext)
			{
				// Auto-complete is turned off while the toolbars are being customized.
				if ( this.toolbarsManager.Customizing )
					return false;

				ToolBase tool = GetTool(ownerContext);

				if ( null != tool && tool.UnderlyingTool is ComboBoxTool )
					return ((ComboBoxTool)tool.UnderlyingTool).AutoComplete;

				return base.GetAutoEdit(ownerContext);
			}

			/// <summary>
			/// Retrieves the CharacterCasing for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>An enum representing the CharacterCasing for the specified owner.</returns>
			public override System.Windows.Forms.CharacterCasing GetCharacterCasing(object ownerContext)
			{
				TextBoxTool textboxTool = null;
				ToolBase tool = GetTool(ownerContext);

				if (tool != null)
					textboxTool = tool.UnderlyingTool as TextBoxTool;

				if (textboxTool != null)
					return textboxTool.CharacterCasing;
				else
					return base.GetCharacterCasing(ownerContext);
			}

			/// <summary>
			/// Returns the component role that should be used for the container.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <returns>The container's <see cref="ComponentRole"/>.</returns>
			public override ComponentRole GetComponentRole( object ownerContext )
			{
				return this.toolbarsManager.ComponentRole;
			}

			/// <summary>
			/// Returns the associated control.
			/// </summary>
			public override Control GetControl(object ownerContext)
			{
				ToolEditorAreaUIElement element = ownerContext as ToolEditorAreaUIElement;
				if (element != null)
					return element.Control;

				ToolBase tool = GetTool(ownerContext);

				if(null != tool)
				{
					UIElement ue = null;

					// The host control depends on the tool's owner: its toolbar, its menu item,
					// the first dock area, the application menu popup, or a ribbon group. Any
					// other owner gives null.
					if(tool.OwnerIsToolbarInternal)
						ue = this.toolbarsManager.GetUIElement(typeof(ToolbarUIElement), tool.OwningToolbarInternal);
					else if(tool.OwnerIsMenuInternal)
						ue = this.toolbarsManager.GetUIElement(typeof(PopupMenuItemUIElement), tool);
					else if(tool.OwnerIsToolbarsManager && null != this.toolbarsManager.dockAreas[0])
						ue = this.toolbarsManager.dockAreas[0].ControlElement;
					else if ( tool.OwnerIsApplicationMenuAreaBase )
					{
						return tool.OwningApplicationMenuAreaBase.FileMenu.MenuAgent.PopupControl;
					}
					else if ( tool.OwnerIsRibbonGroup )
					{
						// An open group popup hosts the tool on its own dock area instead of the
						// ribbon container.
						if ( tool.OwningRibbonGroup.IsGroupPopupOpen )
							return tool.OwningRibbonGroup.GroupMenuAgent.DockArea;
						else
						{
							// The element may be part of the ribbon tab's menu (for example a popup
							// gallery tool embedded in the tab menu), so check whether the tab's menu
							// agent is open and contains the tool before falling back to the ribbon.
							// 
							if ( toolbarsManager.Ribbon.HasTabMenuAgent 
								&& toolbarsManager.Ribbon.TabMenuAgent.IsOpen
								&& toolbarsManager.Ribbon.TabMenuAgent.ContainsTool( tool ) )
								return toolbarsManager.Ribbon.TabMenuAgent.DockArea;

							return this.toolbarsManager.Ribbon.RibbonContainer;
						}
					}
					else
						return null;

					if(null != ue)
						return ue.Control;
				}

				// Reached for a null tool, or when no element was found for a toolbar or menu
				// owner.
				return this.toolbarsManager.dockAreas[0];
			}

			/// <summary>
			/// Returns the data type for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>The data type for the specifed owner.</returns>
			public override Type GetDataType(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool)
					return tool.EditType;
				else
					return base.GetDataType(ownerContext);
			}

			/// <summary>
			/// Retrieves the DisplayStyle for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>An enum representing the DisplayStyle for the specified owner.</returns>
			public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
			{
				ToolbarStyle style = this.toolbarsManager.StyleResolved;
				// Any style not listed here falls back to the Office2000 display style.
				if ( ToolbarStyle.OfficeXP == style )
					return EmbeddableElementDisplayStyle.OfficeXP;
				else if ( ToolbarStyle.Office2003 == style )
					return EmbeddableElementDisplayStyle.Office2003;
				else if ( ToolbarStyle.VisualStudio2005 == style )
					return EmbeddableElementDisplayStyle.VisualStudio2005;
				else if ( ToolbarStyle.Office2007 == style )
					return EmbeddableElementDisplayStyle.Office2007;
				else if (ToolbarStyle.WindowsVista == style)
					return EmbeddableElementDisplayStyle.WindowsVista;
				else if (ToolbarStyle.ScenicRibbon == style)
					return EmbeddableElementDisplayStyle.ScenicRibbon;
				else if (ToolbarStyle.Office2010 == style)
					return EmbeddableElementDisplayStyle.Office2010;
				else if (ToolbarStyle.Office2013 == style)
					return EmbeddableElementDisplayStyle.Office2013;
				else
					return EmbeddableElementDisplayStyle.Office2000;
			}


			/// <summary>
			/// Returns the embeddable editor associated with the specified owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>The embeddable editor associated with the specified owner.</returns>
			public override EmbeddableEditorBase GetEditor(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool)
					return tool.Editor;
				else
					return null;
			}

			/// <summary>
			/// Returns the context associated with the specified owner.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <returns>The editor context.</returns>
			public override object GetEditorContext(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);
				EditorToolBase editorTool = tool.UnderlyingTool as EditorToolBase;
				if (null != editorTool)
					return editorTool.EditorContext;
				else
					return null;
			}

			/// <summary>
			/// Returns the EmbeddableUIElementBase.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>The EmbeddableUIElementBase instance.</returns>
			public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool)
				{
					UIElement toolUIElement = tool.UIElement;

					if (null != toolUIElement)
						return toolUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
					else
						return null;
				}
				else
					return null;
			}

			/// <summary>
			/// Retrieves the format string and the format provider for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="format">The format string.</param>
			/// <param name="provider">The format provider.</param>
			public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
			{
				format = String.Empty;
				provider = null;

				base.GetFormatInfo(ownerContext, out format, out provider);
			}

			/// <summary>
			/// Returns System.Windows.Forms.ImageList.
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>System.Windows.Forms.ImageList.</returns>
			public override System.Windows.Forms.ImageList GetImageList(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);
				// Without a tool, the manager's resolved toolbar image list is used.
				if (tool == null || tool.UnderlyingTool == null)
					return this.toolbarsManager.ImageListToolbarResolved;

				return tool.UnderlyingTool.ImageList;
			}

			/// <summary>
			/// Returns the transparent color of the image.
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>Returns the transparent color of the image.</returns>
			public override Color GetImageTransparentColor(object ownerContext)
			{
				if (null != this.toolbarsManager)
					return this.toolbarsManager.ImageTransparentColorResolved;

				return base.GetImageTransparentColor(ownerContext);
			}

			/// <summary>
			/// Retrieves masking information for the specified owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="mask">The mask string.</param>
			/// <param name="dataMode">The data mode.</param>
			/// <param name="displayMode">The display mode.</param>
			/// <param name="clipMode">The clip mode.</param>
			public override bool GetMaskInfo(object ownerContext, out string mask,
				out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, 
				out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, 
				out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
			{
				ToolBase tool = GetTool(ownerContext);

				MaskedEditToolBase maskTool = (null != tool) ? tool.UnderlyingTool as MaskedEditToolBase : null;

				if (null != maskTool)
				{
					mask = maskTool.MaskInputResolved;
					// The data mode is always Raw, whatever the tool's settings.
					dataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
					displayMode = maskTool.MaskDisplayMode;
					clipMode = maskTool.MaskClipMode;

					return true;
				}
				else
					return base.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);
			}

			/// <summary>
			/// Returns true and sets the maximum length whether the text box length is capped by this maximum length.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <param name="maxLength">The maximum length.</param>
			/// <returns>True if the text box length is capped by a specified maximum length; otherwise, false.</returns>
			public override bool GetMaxLength(object ownerContext, out int maxLength)
			{
				ToolBase tool = GetTool(ownerContext);
				TextBoxTool textBoxTool = tool.UnderlyingTool as TextBoxTool;

				if (textBoxTool != null)
				{
					maxLength = textBoxTool.MaxLength;
					// A MaxLength of zero or less means no cap. The out value is still set, but
					// false is returned.
					return (maxLength > 0);
				}

				return base.GetMaxLength(ownerContext, out maxLength);
			}

			/// <summary>
			/// Returns true and sets the password character.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="passwordChar">The password character.</param>
			public override bool GetPasswordChar(object ownerContext, out char passwordChar)
			{
				ToolBase tool = GetTool(ownerContext);
				TextBoxTool textBoxTool = tool.UnderlyingTool as TextBoxTool;
				if (textBoxTool != null)
				{
					string password = textBoxTool.PasswordChar;

					// Only the first character of the PasswordChar string is used, so "*#" gives
					// '*'. A null or empty string defers to the base class.
					if (password != null && password.Length > 0)
					{
						passwordChar = password[0];
						return true;
					}
				}

				return base.GetPasswordChar(ownerContext, out passwordChar);
			}

			/// <summary>
			/// Returns true and sets the prompt character.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="promptChar">The prompt character.</param>
			public override bool GetPromptChar(object ownerContext, out char promptChar)
			{
				ToolBase tool = GetTool(ownerContext);
				MaskedEditToolBase maskTool = (null != tool) ? tool.UnderlyingTool as MaskedEditToolBase : null;

				if (null != maskTool)
				{
					promptChar = maskTool.PromptChar;
					return true;
				}
				else
				{
					return base.GetPromptChar(ownerContext, out promptChar);
				}
			}

			/// <summary>
			/// Returns true and sets the size of the image.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <param name="sizeOfImages">The size of the image.</param>
			/// <returns>True.</returns>
			public override bool GetSizeOfImages(object ownerContext, out Size sizeOfImages)
			{
				ToolBase tool = GetTool(ownerContext);
				if (null != tool)
					sizeOfImages = tool.ImageSizeResolved;
				else
					sizeOfImages = Size.Empty;

				// Always returns true, even with Size.Empty when there is no tool.
				return true;
			}

			/// <summary>
			/// Retrieves the text rendering mode for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>A rendering mode enum.</returns>
			public override TextRenderingMode GetTextRenderingMode(object ownerContext)
			{
				return this.toolbarsManager.TextRenderingMode;
			}

			/// <summary>
			/// Returns the value for the specifed owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <returns>The value for the specifed owner.</returns>
			public override object GetValue(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null == tool)
					return null;

				object value = tool.EditValue;

				// When the tool has no edit value, fall back to the combo box text
				// or to an empty string for a text box.
				// 
				if ( null == value && null != tool.UnderlyingTool )
				{
					//Only ComboBoxTools and TextBoxTools should return a non-null value
					if ( tool.UnderlyingTool is ComboBoxTool )
					{
						ComboBoxTool comboTool = (ComboBoxTool)tool.UnderlyingTool;
						value = comboTool.Text;
					}
					else if ( tool.UnderlyingTool.GetType() == typeof(TextBoxTool))
						value = String.Empty;
				}

				if (null == value)
					return null;

				return value;
			}

			/// <summary>
			/// Returns the associated ValueList.
			/// </summary>
			public override Infragistics.Win.IValueList GetValueList(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool && tool.UnderlyingTool is ComboBoxTool)
					return ((ComboBoxTool)tool.UnderlyingTool).ValueList;
				else
					return base.GetValueList(ownerContext);
			}

			/// <summary>
			/// Returns true if the item is enabled; otherwise returns false.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <returns>True if the item is enabled; otherwise false.</returns>
			public override bool IsEnabled(object ownerContext)
			{
				// Editors are disabled during customization. A disabled manager also disables
				// every tool, whatever the tool's own setting.
				if ( this.toolbarsManager.Customizing )
					return false;

				ToolBase tool = GetTool(ownerContext);

				if ( null != tool )
				{
					if ( this.toolbarsManager.Enabled )
						return tool.EnabledResolved;
					else
						return false;
				}

				return this.toolbarsManager.Enabled;
			}

			/// <summary>
			/// Returns true if hot tracking is enabled; otherwise returns false.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <returns>True if hot tracking is enabled; otherwise false.</returns>
			public override bool IsHotTrackingEnabled(object ownerContext)
			{
				// Customization blocks hot tracking outright. A toolbar with capture is checked
				// before an owner with capture, and while a tool is being edited no other tool may
				// hot track.
				if ( this.toolbarsManager.Customizing )
					return false;

				ToolBase tool = GetTool(ownerContext);

				if ( null != this.toolbarsManager.ToolbarWithCapture )
				{
					// Only tools on the toolbar that has capture may hot track.
					if ( null == tool
						|| !tool.OwnerIsToolbarInternal
						|| tool.OwningToolbarInternal != this.toolbarsManager.ToolbarWithCapture )
						return false;
				}
				else if ( null != this.toolbarsManager.ToolOwnerWithCapture )
				{
					// Only tools within the owner that has capture may hot track.
					if ( null == tool || !tool.IsWithinOwner( this.toolbarsManager.ToolOwnerWithCapture ) )
						return false;
				}

				if ( null != this.toolbarsManager.ToolBeingEdited && this.toolbarsManager.ToolBeingEdited != tool )
					return false;

				return true;
			}

			/// <summary>
			/// Returns true for the escape key; otherwise defers to the base implementation.
			/// </summary>
			public override bool IsKeyMapped(System.Windows.Forms.Keys keyData, EmbeddableUIElementBase element)
			{
				// Escape is always claimed, so the editor handles it instead of the host.
				if ( keyData == System.Windows.Forms.Keys.Escape )
					return true;

				return base.IsKeyMapped(keyData, element);
			}

			/// <summary>
			/// Returns a bool indicating if a null value is ok.
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>Returns true if this is nullable; otherwise false.</returns>
			public override bool IsNullable(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool)
					return tool.IsEditValueNullable;
				else
					return base.IsNullable(ownerContext);
			}

			/// <summary>
			/// Returns true if the owner is read only; otherwise false.
			/// </summary>
			/// <param name="ownerContext">The owner context.</param>
			/// <returns>Returns true if owner is read only; otherwise false.</returns>
			public override bool IsReadOnly(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (tool.UnderlyingTool is TextBoxTool)
				{
					TextBoxTool textBoxTool = (TextBoxTool)tool.UnderlyingTool;
					return textBoxTool.Locked;
				}
				else
					return base.IsReadOnly(ownerContext);
			}

			/// <summary>
			/// Determines if the control is vertical.
			/// </summary>
			/// <param name="ownerContext">This is the ToolEditAreaUIElement.</param>
			/// <returns>True if is vertical otherwise false.</returns>
			public override bool IsVertical(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);
					
				if (null != tool)
					return tool.IsVertical;
				else
					return base.IsVertical(ownerContext);
			}

			/// <summary>
			/// Returns a bool indicating if the value must be selected from a list 
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>Returns true if the item is selected from a value list.</returns>
			public override bool MustSelectFromList(object ownerContext)
			{
				ToolBase tool = GetTool(ownerContext);

				if (null != tool && tool.UnderlyingTool is ComboBoxTool)
				{
					ComboBoxTool comboTool = tool.UnderlyingTool as ComboBoxTool;
					// Only the DropDownList style forces a choice from the list.
					if (comboTool != null && comboTool.DropDownStyle == DropDownStyle.DropDownList)
						return true;
				}

				return base.MustSelectFromList(ownerContext);
			}

			/// <summary>
			/// Called when the embeddable element is double clicked.
			/// </summary>
			/// <param name="embeddableElem">The EmbeddableUIElement that was double clicked.</param>
			/// <param name="e">EmbeddableClickEventArgs.</param>
			public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
			{
				Object ownerContext = embeddableElem.OwnerContext;
				ToolBase tool = GetTool(ownerContext);
				EditorToolBase editorBase = tool as EditorToolBase;

				// ToolDoubleClick is not raised during customization.
				if (null != editorBase && editorBase.CanRaiseToolDoubleClick && !this.toolbarsManager.Customizing)
					this.toolbarsManager.FireEvent(ToolbarEventIds.ToolDoubleClick, new ToolEventArgs(tool));
			}

			/// <summary>
			/// Raised when the embeddable element is mouse downed.
			/// </summary>
			/// <param name="embeddableElem">EmbeddableUIElement to delegate MouseDown event to.</param>
			/// <param name="e">EmbeddableMouseDownEventArgs.</param>
			public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
			{
				object ownerContext = embeddableElem.OwnerContext;

				// A text area inside a nested embeddable element lets its parent handle the click.
				// A link click is always eaten.
				if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Text &&
					embeddableElem.Parent != null &&
					embeddableElem.Parent.GetAncestor(typeof(EmbeddableUIElementBase)) != null)
				{
					e.NotifyParentElement = true;
					e.EatMessage = false;
				}
				else if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Link)
				{
					e.EatMessage = true;
				}
				else
				{
					ToolEditorAreaUIElement toolEditArea = ownerContext as ToolEditorAreaUIElement;

					ToolBase tool = toolEditArea.Tool;
					if (tool != null)
					{
						// A left click enters edit mode when the tool allows it and is not already
						// in edit mode.
						if (e.MouseArgs.Button == MouseButtons.Left &&
							tool.CanEnterEditMode && !tool.IsToolInEditMode)
							tool.EnterEditMode(EnterEditModeSource.ClickOnEditor, false, true);

						// Once the tool is in edit mode, the editor owns the click, so the parent
						// is not notified. Otherwise the parent handles it.
						if (tool.IsToolInEditMode)
						{
							e.EatMessage = true;
							e.NotifyParentElement = false;
						}
						else
						{
							e.EatMessage = false;
							e.NotifyParentElement = true;
						}

					}
				}
			}

			/// <summary>
			/// Determines if the appearance for the specifed owner will be resolved.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="appearance">Appearance for the specified owner.</param>
			/// <param name="requestedProps">Appearance properties.</param>
			/// <returns>If the appearance data was resolved returns true, otherwise returns false.</returns>
			public override bool ResolveAppearance(object ownerContext, 
				ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps,
				EmbeddableEditorArea area,
				bool hotTracking,
				string customArea)
			{
				ToolBase tool = GetTool(ownerContext);

				if ( null != tool )
				{
					if (tool.ResolveEditorAppearance(ref appearance,
						ref requestedProps, 
						area, 
						hotTracking,
						customArea))
						return true;
				}

				return base.ResolveAppearance(ownerContext, 
					ref appearance,
					ref requestedProps, 
					area, 
					hotTracking, customArea);
			}

			/// <summary>
			/// Sets the context for the specfied owner.
			/// </summary>
			/// <param name="ownerContext">Context for the owner.</param>
			/// <param name="editorContext">The new context.</param>
			public override void SetEditorContext(object ownerContext, object editorContext)
			{
				ToolBase tool = GetTool(ownerContext);
				EditorToolBase editorTool = tool.UnderlyingTool as EditorToolBase;

				if (null != editorTool)
					editorTool.EditorContext = editorContext;
			}

			/// <summary>
			/// Determines if the control should draw focus.
			/// </summary>
			/// <param name="ownerContext">Ownering control.</param>
			/// <returns>True if the control should draw focus, False otherwise.</returns>
			public override bool ShouldDrawFocus(object ownerContext)
			{
				// Never draw focus.
				return false;
			}

			/// <summary>
			/// Returns false. 
			/// </summary>
			/// <param name="ownerContext">Context.</param>
			/// <returns>False.</returns>
			public override bool ShowHotkeyPrefix(object ownerContext)
			{
				return false;
			}

			/// <summary>
			/// Called when the embeddable editor leaves edit mode.
			/// </summary>
			/// <param name="editor">The embeddable editor.</param>
			public override void OnLeaveEditor(EmbeddableEditorBase editor)
			{
				// Leaving the editor always forces the manager out of edit mode.
				this.toolbarsManager.ForceExitEditMode( );
			}

			/// <summary>
			/// Returns the actual ToolBase instance associated with a specific ownerContext
			/// </summary>
			private static ToolBase GetTool(object ownerContext)
			{
				// Accepts the tool itself, either automation stub, or an editor area element. Any
				// other context gives null.
				if (ownerContext is ToolBase)
					return (ToolBase)ownerContext;

				if (ownerContext is ToolBase.ToolBaseUiaProviderStub)
					return ((ToolBase.ToolBaseUiaProviderStub)ownerContext).Tool;

				if (ownerContext is MenuItemBase.MenuItemBaseUiaProviderStub)
					return ((MenuItemBase.MenuItemBaseUiaProviderStub)ownerContext).MenuItem.Tool;

				ToolEditorAreaUIElement toolEditArea = ownerContext as ToolEditorAreaUIElement;

				if (null != toolEditArea)
				{
					ToolBase tool = toolEditArea.Tool;
					return tool;
				}

				return null;
			}
		}
			#endregion //EditorOwner class	
    
            #endregion Token List

        #endregion Member Variables
    }
}
