#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.Notifications;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinTabs;

#endregion

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The base class of all UltraTabControls.
	/// </summary>
	/// <seealso cref="UltraTabStripControl"/>
	/// <seealso cref="UltraInnerEdgeTabbedControlContainer"/>
	/// <seealso cref="UltraInnerEdgeTabbedControlContainerDocumentHost"/>
	/// <seealso cref="UltraTabPageControl"/>
	/// <seealso cref="UltraTabPageDocumentControl"/>
    public abstract partial class UltraTabControlBase 
		: UltraControlBase, IImageListProvider, ISupportInitialize, INotificationBadgeSettingsOwner

	{
		#region Constants

		private static Size DefaultImageSize = new Size(16,16);
		private static Size DefaultTabPadding = new Size(1,1);
		private static readonly object EVENT_ACTIVETABCHANGING		= new object();
		private static readonly object EVENT_ACTIVETABCHANGED		= new object();
		private static readonly object EVENT_SELECTEDTABCHANGING	= new object();
		private static readonly object EVENT_SELECTEDTABCHANGED		= new object();
		private static readonly object EVENT_TABCLOSING				= new object();
		private static readonly object EVENT_TABCLOSED				= new object();
		private static readonly object EVENT_TABMOVING				= new object();
		private static readonly object EVENT_TABMOVED				= new object();
		private static readonly object EVENT_TABPAGERESIZED			= new object();
		private static readonly object EVENT_TABSCROLLING			= new object();
		private static readonly object EVENT_TABSCROLLED			= new object();
		private static readonly object EVENT_PERFORMINGACTION		= new object();
		private static readonly object EVENT_PERFORMEDACTION		= new object();
		private static readonly object EVENT_BEFORENEWTABBUTTONCLICKED = new object();
		private static readonly object EVENT_AFTERNEWTABBUTTONCLICKED = new object();
		private static bool canAccessValidationCancelled = true;

		private const int WM_SETREDRAW = 0x000B;

		#endregion // Constants
			
        /// <summary>
        /// Sets the redraw.
        /// </summary>
        /// <param name="setRedrawOn">if set to <c>true</c> [set redraw on].</param>
        /// <param name="control">The control.</param>
        /// <remarks>
        /// Sends WM_SETREDRAW message
        /// </remarks>
        private void SetRedraw(bool setRedrawOn, Control control)
		{
            try
            {
                if (
                    control.Disposing ||
                    control.IsDisposed ||
                    !control.IsHandleCreated ||
                    this.Disposing ||
                    this.IsDisposed ||
                    !this.Initialized ||
                    !this.IsHandleCreated)
                    return;

                // If the control isn't visible (and not in design)
                // there's no benefit to toggling the redraw state.
                if (!this.Visible && !this.DesignMode)
                    return;

                SecurityPermission securityPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                
                if (Utilities.CanAssert)
                    securityPermission.Assert();

                NativeWindowMethods.SendMessageApi(control.Handle, WM_SETREDRAW, setRedrawOn ? NativeWindowMethods.TRUE : NativeWindowMethods.FALSE, IntPtr.Zero);

                if (setRedrawOn && control.Visible)
                    control.Invalidate(true);
            }
            catch (SecurityException)
            {
            }
		}
		
		private Control GetActiveControl( IContainerControl container )
		{
			try
			{
				if ( container != null )
				{
					Control ctrlActive = container.ActiveControl;
					if ( ctrlActive != null )
					{
						if ( ctrlActive.Focused )
							return ctrlActive;

						IContainerControl icc = ctrlActive as IContainerControl;
						if ( icc != null  )
						{
							Control ctrlActive2 = GetActiveControl( icc );

							if ( ctrlActive2 != null )
								return ctrlActive2;
						}
					}
				}
			}
			catch ( SecurityException )
			{
			}

			return null;
		}

		private void ReactivateControlIfVisible( Control controlToActivate )
		{
			if ( controlToActivate == null )
				return;

			try
			{
				IContainerControl icc = this.GetContainerControl();
				if ( icc != null )
				{
					if ( controlToActivate != icc.ActiveControl && controlToActivate.Visible )
					{
						icc.ActiveControl = controlToActivate;
					}
				}
			}
			catch ( SecurityException )
			{
			}
		}

		private Image GetCachedImage( CachedImageIndex index )
		{
			if ( this.cachedImages[ (int)index ] == null )
			{
				string resource;
				switch ( index )
				{
					case CachedImageIndex.NotePageEarMarkTopLeft:
						resource = "NotePageEarMark_TopLeft.ico";
						break;
					case CachedImageIndex.NotePageEarMarkTopRight:
						resource = "NotePageEarMark_TopRight.ico";
						break;
					case CachedImageIndex.ArrowLeft:
						resource = "ArrowLeft.ico";
						break;
					case CachedImageIndex.ArrowRight:
						resource = "ArrowRight.ico";
						break;
					default:
						return null;
				}

				this.cachedImageStreams[ (int)index ] = typeof( UltraTabControlBase ).Module.Assembly.GetManifestResourceStream( typeof( UltraTabControlBase ), resource );
				Stream stream = this.cachedImageStreams[ (int)index ];
				if ( stream != null )
					this.cachedImages[ (int)index ] = Image.FromStream( stream );
			}

			return this.cachedImages[ (int)index ];
		}

		private void SaveAsBinary( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( SR.GetString("LE_V2_Exception_7"), SR.GetString("LE_V2_Exception_8") );

			IFormatter formatter = CreateBinaryFormatter( );

			ObjectStreamer overallStreamer = this.CreateObjectStreamer();

			formatter.Serialize( stream, overallStreamer );
		}

		private static IFormatter CreateBinaryFormatter( )
		{
			BinaryFormatter formatter = new BinaryFormatter( );

			// use a simple style
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			return formatter;
		}

		private void LoadFromBinary( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( SR.GetString("LE_V2_Exception_7"), SR.GetString("LE_V2_Exception_8") );

			IFormatter formatter = CreateBinaryFormatter( );

            this.LoadHelper(stream, formatter);
		}

		private void LoadHelper( Stream stream, IFormatter formatter )
		{
			formatter.Binder = new TabOrderBinder( );

			ObjectStreamer overallStreamer = formatter.Deserialize( stream ) as ObjectStreamer;

			// Exact match not required. This maintains backwards compatibility with content 
			// loaded from v1.0.4 assembly structure. 
			//
			if ( overallStreamer == null || overallStreamer.AssemblyName == null || overallStreamer.AssemblyName.IndexOf( "Infragistics.Win.UltraWinTabControl" ) < 0 )
				// If the input stream is not a stream that was previously generated using SaveAsBinary method and
				// instead is a regular binary formatter serialized stream, a cast exception will be thrown.
				//
				throw new InvalidCastException( SR.GetString("LE_V2_Exception_9") );

			// clear the visible order serializers for the tabs, 
			// but only if the load is successful
			//
			this.Tabs.ClearVisibleOrderSerializers( );

			// This variable caches the count to prevent evaluate it everytime through
			// the for loops
			//
			int tabCount = this.Tabs.Count;

			IDictionary dictionary = overallStreamer.Dictionary;

			foreach ( DictionaryEntry item in dictionary )
			{
				if ( item.Value is SerializationEntry )
				{
					SerializationEntry entry = (SerializationEntry)item.Value;

					UltraTabVisibleOrderSerializer tabSerializer = Utils.DeserializeProperty( entry, typeof( UltraTabVisibleOrderSerializer ), null ) as UltraTabVisibleOrderSerializer;

					if ( tabSerializer != null )
					{
						// Check the index of the tab. It has to be the same as the visible order serializers's index.
						//
						if ( tabSerializer.Index >= 0 && tabSerializer.Index < tabCount )
							this.Tabs[tabSerializer.Index].VisibleOrderSerializer = tabSerializer;
					}
				}
			}

			// Reorder the tabs based on the visible indices. 
			//
			this.Tabs.CacheVisibleIndices( );

			// Call sort method with custom comparer so that the tab order is updated based
			// on the visible index of the tab
			//
			this.VisibleTabs.Sort( new VisibleOrderSortComparer( ) );

			// Clean up temporary data
			//
			this.Tabs.ClearVisibleOrderSerializers( );
		}

		private ObjectStreamer CreateObjectStreamer( )
		{
			ObjectStreamer overallStreamer = new ObjectStreamer( "Infragistics.Win.UltraWinTabControl", 25 );

			// iterate through all the tabs and serialize the visible order of each
			IDictionary itemsDictionary = overallStreamer.Dictionary;

			foreach ( UltraTab tab in this.Tabs )
			{
                itemsDictionary.Add(tab.Index.ToString(), tab.CreateVisibleOrderSerializer());
			}

			return overallStreamer;
		}

		private void HookComponentChangeService()
		{
			if ( this.hookedIntoComponentChangeService )
				return;

			IComponentChangeService serviceComponentChangeService = 
				this.GetService( typeof( IComponentChangeService )) as IComponentChangeService;

			if ( serviceComponentChangeService != null )
			{
				this.hookedIntoComponentChangeService = true;
				serviceComponentChangeService.ComponentRemoving += new ComponentEventHandler(this.OnComponentRemoving);
				serviceComponentChangeService.ComponentRemoved += new ComponentEventHandler(this.OnComponentRemoved);
			}
		}

		private void InternalFontChanged()
		{
			if ( null != this.tabManager )
				this.tabManager.DirtyFont( );

			this.PositionTabPages( false );
		}

		private void OnComponentRemoved(object sender, ComponentEventArgs e)		
		{
			if ( this.Disposing || this.IsDisposed )
				return;

			if ( this.Initializing )
				return;

			// When an UltraTabPageControl is removed from the designer, correspondingly remove the UltraTab.
			//
			UltraTabPageControl tpc = e.Component as UltraTabPageControl;
			if ( null != tpc && tpc.TabControl == this && null != tpc.Tab && !tpc.Disposing && !tpc.IsDisposed )
			{
				this.Tabs.Remove( tpc.Tab );
				this.BeginInvoke( new MethodInvoker( this.SelectTabPageAtDesignTime ) );
			}
		}
		
		private void OnComponentRemoving(object sender, ComponentEventArgs e)		
		{
			if ( e.Component == this )
			{
				this.UnhookComponentChangeService( );
				return;
			}

			if ( this.Disposing || this.IsDisposed )
				return;

			if ( this.Initializing )
				return;

			// Don't allow removing the shared controls page with the designer.
			//
			UltraTabPageControl tpc = e.Component as UltraTabPageControl;
			if ( null != tpc && tpc.TabControl == this && !tpc.Disposing && !tpc.IsDisposed )
			{
				if ( e.Component is UltraTabSharedControlsPage && !this.IsUndoInProgress( ) )
				{
					// When the shared controls page is removed by the undo engine,
					// no exception is thrown here.
					//
					throw new ArgumentException( SR.GetString( "LE_V2_Exception_10" ) );
				}
				if ( null != tpc.Tab )
					this.NotifyDesignEnvironmentOfChange( );
			}
		}

		private void OnTabControlAddedAfterLoad( )
		{
			if ( this.DesignMode )
			{
				// When we've added a tab control at design time let's make
				// sure that we hook into the componentchanged service so
				// that we properly cleanup when a tab page it hosted. This
				// should only be done at design time.
				//
				this.HookComponentChangeService( );
			}
		}

		private void PerformDelayedInitialize( )
		{
			if ( !this.delayedInitializePending )
				return;

			this.delayedInitializePending = false;

			if ( !( this is UltraTabStripControl ) )
			{
				if ( this.DesignMode )
				{
					this.PositionTabPages( false );
				}
				else
				{
					// Reset the visibility of the tab page panels so that only the page
					// of the persisted selected tab is visible.
					//
					this.SharedControlsPage.Visible = false;
					UltraTab tab = this.persistedSelectedTab;
					foreach ( UltraTab t in this.Tabs )
						t.TabPage.Visible = t == tab;
				}
			}

			if ( null != this.persistedSelectedTab )
				this.TabManager.SelectedTabItem = this.persistedSelectedTab;

			// If the selected tab hasn't been persisted then call the PerformAction
			// to select the first visible tab
			//
			if ( null == this.SelectedTab )
				this.PerformAction( UltraTabControlAction.SelectFirstTab );

			this.persistedSelectedTab = null;
			this.delayedInitializePerformed = true;
		}

		internal void ResetValidationCancelled( )
		{
			if ( System.Environment.Version.Major < 2 )
				return;

			if ( !UltraTabControlBase.canAccessValidationCancelled )
				return;

			try
			{
				BindingFlags bFlags = BindingFlags.NonPublic | BindingFlags.Instance;
				PropertyInfo property = typeof( Control ).GetProperty( "ValidationCancelled", bFlags );
				property.SetValue( this, false, bFlags, null, null, null );
			}
			catch
			{
				UltraTabControlBase.canAccessValidationCancelled = false;
			}
		}

		private void SelectTabPageAtDesignTime( )
		{
			// Only applicable at design time
			//
			if ( !this.DesignMode || ( this is UltraTabStripControl ) )
				return;

			ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;
			if ( null == selectionService )
				return;

			ICollection selectedComponents = selectionService.GetSelectedComponents( );

			UltraTabPageControl tabPage = null;

			// If there is an active tab, select the tab content area
			//
			UltraTab selectedTab = this.SelectedTab;

			if ( null != selectedTab )
			{
				tabPage = selectedTab.TabPage;
			}
			else
			{
				// If there are not active tabs then select the shared controls page
				//
				tabPage = this.SharedControlsPage;
			}

			if ( null == tabPage )
				return;

			// Set the selected component only if the tab page isn't already the only selected component
			//
			if ( selectedComponents.Count == 1 )
			{
				foreach ( Component component in selectedComponents )
				{
					if ( component == tabPage )
						return;
				}
			}

			ArrayList list = new ArrayList(1);

			list.Add( tabPage );

			selectionService.SetSelectedComponents( list, SelectionTypes.Replace );
		}

		private UltraTabControlAction TranslateNavigationAction( UltraTabControlAction actionCode )
		{
			bool isReversedKey = false;

			switch ( actionCode )
			{																	
				case UltraTabControlAction.ActivatePreviousTabSensitive:
				case UltraTabControlAction.ActivateNextTabSensitive:
					isReversedKey = actionCode == UltraTabControlAction.ActivateNextTabSensitive;

					switch ( this.tabOrientation )
					{
						case TabOrientation.TopRight:
						case TabOrientation.BottomRight:
							actionCode = UltraTabControlAction.ActivateNextTab;
							break;
						case TabOrientation.LeftTop:
						case TabOrientation.LeftBottom:
							actionCode = UltraTabControlAction.ActivateTabNextRow;
							break;
						case TabOrientation.RightTop:
						case TabOrientation.RightBottom:
							actionCode = UltraTabControlAction.ActivateTabPreviousRow;
							break;
						default:
							actionCode = UltraTabControlAction.ActivatePreviousTab;
							break;
					}
					break;

				case UltraTabControlAction.ActivateTabPreviousRowSensitive:
				case UltraTabControlAction.ActivateTabNextRowSensitive:
					isReversedKey = actionCode == UltraTabControlAction.ActivateTabNextRowSensitive;

					switch ( this.tabOrientation )
					{
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
							actionCode = UltraTabControlAction.ActivateTabNextRow;
							break;
						case TabOrientation.LeftTop:
						case TabOrientation.RightTop:
							actionCode = UltraTabControlAction.ActivateNextTab;
							break;
						case TabOrientation.LeftBottom:
						case TabOrientation.RightBottom:
							actionCode = UltraTabControlAction.ActivatePreviousTab;
							break;
						default:
							actionCode = UltraTabControlAction.ActivateTabPreviousRow;
							break;
					}
					break;

				case UltraTabControlAction.NavigateLastTab:
					actionCode = UltraTabControlAction.ActivateLastTab;
					break;

				case UltraTabControlAction.NavigateFirstTab:
					actionCode = UltraTabControlAction.ActivateFirstTab;
					break;

				case UltraTabControlAction.ActivateTabNextPageSensitive:
				case UltraTabControlAction.ActivateTabPreviousPageSensitive:
					isReversedKey = actionCode == UltraTabControlAction.ActivateTabPreviousPageSensitive;

					if ( this.IsMultiRow )
					{
						switch ( this.tabOrientation )
						{
							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								actionCode = UltraTabControlAction.ActivateTabNextPage;
								break;
							default:
								actionCode = UltraTabControlAction.ActivateTabPreviousPage;
								break;
						}
					}
					else
					{
						switch ( this.tabOrientation )
						{
							case TabOrientation.TopRight:
							case TabOrientation.BottomRight:
							case TabOrientation.LeftBottom:
							case TabOrientation.RightBottom:
								actionCode = UltraTabControlAction.ActivateTabPreviousPage;
								break;
							default:
								actionCode = UltraTabControlAction.ActivateTabNextPage;
								break;
						}
					}

					break;

				case UltraTabControlAction.NavigateTabNextRow:
					actionCode = UltraTabControlAction.ActivateTabNextRow;
					break;

				case UltraTabControlAction.NavigateTabPreviousRow:
					actionCode = UltraTabControlAction.ActivateTabPreviousRow;
					break;

				case UltraTabControlAction.NavigateNextTab:
					actionCode = UltraTabControlAction.ActivateNextTab;
					break;

				case UltraTabControlAction.NavigatePreviousTab:
					actionCode = UltraTabControlAction.ActivatePreviousTab;
					break;

				default:
					return actionCode;
			}

			// Reverse the direction for the keys that navigate the other way
			if ( isReversedKey )
			{
				switch ( actionCode )
				{
					case UltraTabControlAction.ActivateTabPreviousPage:
						actionCode = UltraTabControlAction.ActivateTabNextPage;
						break;
					case UltraTabControlAction.ActivateTabNextPage:
						actionCode = UltraTabControlAction.ActivateTabPreviousPage;
						break;
					case UltraTabControlAction.ActivatePreviousTab:
						actionCode = UltraTabControlAction.ActivateNextTab;
						break;
					case UltraTabControlAction.ActivateNextTab:
						actionCode = UltraTabControlAction.ActivatePreviousTab;
						break;
					case UltraTabControlAction.ActivateTabPreviousRow:
						actionCode = UltraTabControlAction.ActivateTabNextRow;
						break;
					case UltraTabControlAction.ActivateTabNextRow:
						actionCode = UltraTabControlAction.ActivateTabPreviousRow;
						break;
				}
			}

			// If AutoSelect, then change to the Selecting analog of the action
			if ( NavigationStyleResolved == NavigationStyle.AutoSelect )
			{
				switch ( actionCode )
				{
					case UltraTabControlAction.ActivateTabNextPage:
						actionCode = UltraTabControlAction.SelectTabNextPage;
						break;
					case UltraTabControlAction.ActivateTabPreviousPage:
						actionCode = UltraTabControlAction.SelectTabPreviousPage;
						break;
					case UltraTabControlAction.ActivateFirstTab:
						actionCode = UltraTabControlAction.SelectFirstTab;
						break;
					case UltraTabControlAction.ActivateLastTab:
						actionCode = UltraTabControlAction.SelectLastTab;
						break;
					case UltraTabControlAction.ActivateNextTab:
						actionCode = UltraTabControlAction.SelectNextTab;
						break;
					case UltraTabControlAction.ActivatePreviousTab:
						actionCode = UltraTabControlAction.SelectPreviousTab;
						break;
					case UltraTabControlAction.ActivateTabNextRow:
						actionCode = UltraTabControlAction.SelectTabNextRow;
						break;
					case UltraTabControlAction.ActivateTabPreviousRow:
						actionCode = UltraTabControlAction.SelectTabPreviousRow;
						break;
				}
			}

			return actionCode;
		}

		private void UnhookComponentChangeService()
		{
			if ( !this.hookedIntoComponentChangeService )
				return;

			IComponentChangeService serviceComponentChangeService = 
				this.GetService( typeof( IComponentChangeService )) as IComponentChangeService;

			if ( serviceComponentChangeService != null )
			{
				this.hookedIntoComponentChangeService = false;
				serviceComponentChangeService.ComponentRemoving -= new ComponentEventHandler(this.OnComponentRemoving);
				serviceComponentChangeService.ComponentRemoved -= new ComponentEventHandler(this.OnComponentRemoved);
			}
		}

		private UltraTab GetSelectedTab( bool allowSelectionReplacement )
		{
			// If didn't delay initialize yet or not initialized yet then return persisted selected tab.
			//
			if ( !this.Initialized || this.delayedInitializePending )
				return this.persistedSelectedTab;

			if ( allowSelectionReplacement && this.DesignMode && this.IsBound )
			{
				// if this tab control is data bound, it is not allowed to make a tab selected at
				// design-time, but it is allowed at runtime since the tab can become unselected
				// if its element is removed from list the tab is bound to.
				//
				if ( this.TabManager.SelectedTabItem != null )
					this.TabManager.SelectedTabItem = null;

				return null;
			}

			return this.TabManager.SelectedTabItem as UltraTab;
		}

		private bool IsUndoInProgress( )
		{
			bool ret = false;

			Type undoEngineType = Type.GetType( "System.ComponentModel.Design.UndoEngine, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false );

			if ( undoEngineType != null )
			{
				object undoEngine = this.GetService( undoEngineType );
				if ( null != undoEngine )
				{
					PropertyInfo propInfo = undoEngineType.GetProperty( "UndoInProgress" );

					if ( null != propInfo )
						ret = (bool)propInfo.GetValue( undoEngine, null );
				}
			}
			
			return ret;
		}


		#region CreateTabAccessibilityInstance

		/// <summary>
		/// Implements creation of accessibility object for a tab. For internal use only.
		/// </summary>
		/// <param name="tab">An <see cref="UltraTab"/>.</param>
		/// <returns>Accessibility instance for the tab.</returns>
		protected internal virtual AccessibleObject CreateTabAccessibilityInstance(UltraTab tab)
		{
			return new TabManager.TabItemAccessibleObject(tab, this.TabManager).AccessibleObject;
		}

		#endregion CreateTabAccessibilityInstance
		
		#region CreateAccessibilityInstance

		/// <summary>
		/// This member overrides <see cref="Control.CreateAccessibilityInstance"/>.
		/// </summary>
		/// <returns>AccessibleObject for this object.</returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new TabControlBaseAccessibleObject(this);
		}

		#endregion CreateAccessibilityInstance

		// We need to have a method which blocks notifying clients when control is disposed
		//
		internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
		{
			if ( this.IsDisposed || this.Disposing || !this.IsHandleCreated )
				return;

			if ( AccessibleEvents.Focus == accEvent && !this.Focused )
			{
				return;
			}

			this.AccessibilityNotifyClients( accEvent, childID );
		}

		/// <summary>
		/// Returns a rectangle corresponding to where the content of the selected tab page ought to be placed, in client coordinates. Please notice that the rect 
		///             is returned on the basis of the current visible state of the control and does not alter the properties and/or layout of the control. Also
		///             note that this method assumes that the control will be of the size of the client rectangle of this control.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/> measured in pixels</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Rectangle CalculateTabPageRect()
		{
			Rectangle rect = this.ClientRectangle;

			if ( rect.IsEmpty )
				return Rectangle.Empty;

			int tabHeaderExtent = this.TabHeaderAreaExtent;
			int borderWidth = this.BorderWidth;

			// Exclude the borders
			//
			if ( borderWidth > 0 )
			{
				Border3DSide borderSides = this.BorderSides;

				if ( borderSides == Border3DSide.All )
				{
					rect.Inflate( -borderWidth, -borderWidth );
				}
				else
				{
					if ( ( borderSides & Border3DSide.Top ) != 0 )
					{
						rect.Y += borderWidth;
						rect.Height -= borderWidth;
					}

					if ( ( borderSides & Border3DSide.Bottom ) != 0 )
						rect.Height -= borderWidth;

					if ( ( borderSides & Border3DSide.Left ) != 0 )
					{
						rect.X += borderWidth;
						rect.Width -= borderWidth;
					}

					if ( ( borderSides & Border3DSide.Right ) != 0 )
						rect.Width -= borderWidth;
				}
			}

			// Exclude the tab header area
			//
			if ( tabHeaderExtent > 0 )
			{
				switch ( this.tabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						rect.Height -= tabHeaderExtent;
						break;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						rect.X += tabHeaderExtent;
						rect.Width -= tabHeaderExtent;
						break;
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						rect.Width -= tabHeaderExtent;
						break;
					default:
						rect.Y += tabHeaderExtent;
						rect.Height -= tabHeaderExtent;
						break;
				}
			}

			// Exclude the tab page margins
			//
			if ( this.tabPageMargins != null )
			{
				if ( this.tabPageMargins.Top > 0 )
				{
					rect.Y += this.tabPageMargins.Top;
					rect.Height -= this.tabPageMargins.Top;
				}

				if ( this.tabPageMargins.Bottom > 0 )
					rect.Height -= this.tabPageMargins.Bottom;

				if ( this.tabPageMargins.Left > 0 )
				{
					rect.X += this.tabPageMargins.Left;
					rect.Width -= this.tabPageMargins.Left;
				}

				if ( this.tabPageMargins.Right > 0 )
					rect.Width -= this.tabPageMargins.Right;
			}

			switch ( this.StyleResolved )
			{
				case UltraTabControlStyle.PropertyPage:
				case UltraTabControlStyle.PropertyPageSelected:
					if ( this.UseOsThemesResolved && XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed )
					{
						AppearanceData appData = new AppearanceData();
						AppearancePropFlags flags = AppearancePropFlags.ThemedElementAlpha;

						this.ResolveClientAreaAppearance( ref appData, ref flags );

						if ( appData.ThemedElementAlpha != Alpha.Transparent )
							rect.Offset( -1, -1 );
					}
					break;

				case UltraTabControlStyle.NotePage:
				case UltraTabControlStyle.NotePageFlat:
					if ( this.tabPageMargins == null || this.tabPageMargins.Top < 0 )
					{
						rect.Y += this.NotePageEarMarkTopLeft.Height;
						rect.Height -= this.NotePageEarMarkTopLeft.Height;
					}
					break;
			}

			if ( this.UIElement.RightToLeftResolved )
				UIElementDrawParams.MirrorRect( this.DisplayRectangle, ref rect, false );

			return rect;
		}

		private DefaultableBoolean UseHotTrackingDefault
		{
			get
			{
				switch ( this.ViewStyleResolved)
				{
					case Infragistics.Win.UltraWinTabControl.ViewStyle.Standard:
					case Infragistics.Win.UltraWinTabControl.ViewStyle.SquareStacked:
					case Infragistics.Win.UltraWinTabControl.ViewStyle.RoundedStacked:
					{
						return DefaultableBoolean.False;
					}
					case Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio2005:
					{
						return DefaultableBoolean.True;
					}
					default:
					{
						Debug.Assert(false, "Unknown ViewStyle: " + this.ViewStyleResolved.ToString());
						return DefaultableBoolean.False;
					}
				}
			}
		}

		/// <summary>
		/// Scales the extent in accordance to the value of UsesTouchMetrics boolean property.
		/// </summary>
		internal int AdjustForTouchMode(int extent)
		{
			return this.AdjustForTouchMode(extent, 0);
		}

		/// <summary>
		/// Scales the extent in accordance to the value of UsesTouchMetrics boolean property.
		/// </summary>
		internal int AdjustForTouchMode(int extent, int padding)
		{
			return this.AdjustForTouchMode(extent, true, padding);
		}

		internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
		{
			UltraTabControlUIElement ultraTabStripUIElement = this.UIElement;

			return ultraTabStripUIElement != null
				? ultraTabStripUIElement.AdjustForTouchMode(extent, adjustByWidth, padding)
				: extent + padding;
		}

		internal Size AdjustForTouchMode(Size size)
		{
			UltraTabControlUIElement ultraTabStripUIElement = this.UIElement;

			return ultraTabStripUIElement != null
				? ultraTabStripUIElement.AdjustForTouchMode(size)
				: size;
		}

		internal bool AreTouchMetricsEnabled
		{
			get
			{
				UltraTabControlUIElement ultraTabStripUIElement = this.UIElement;

				return ultraTabStripUIElement != null
					? ultraTabStripUIElement.AreTouchMetricsEnabled
					: false;
			}
		}

		/// <summary>
		/// Raised when the touch provider registered with the parent Form is replaced or the availability to listen for touch events changes.
		/// </summary>
		/// <param name="touchProvider">The touch provider registered with the parent form.</param>
		/// <param name="touchProviderListVersion">The list version of touch providers registered with the parent's form touch provider list.</param>
		protected internal override void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, Int32 touchProviderListVersion)
		{
			base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);

			if (tabManager != null)
				tabManager.Dirty(true, false, true);

			this.PositionTabPages(false, this.Initialized);
		}

		/// <summary>
		/// Raised when the HasRegisteredTouchListener property value of the parent form's touch provider changes.
		/// Layout-related properties/metrics may change as a result of this notification, which may be broadcasted
		/// at any time.
		/// </summary>
		protected internal override void OnTouchProviderStateChange(Boolean invalidate)
		{
			base.OnTouchProviderStateChange(invalidate);

			if (tabManager != null)
				tabManager.Dirty(true, false, true);

			this.PositionTabPages(false, this.Initialized);
		}

		private void DirtyChildElementRecursive(UIElement element)
		{
			element.DirtyChildElements();

			foreach (UIElement childElement in element.ChildElements)
			{
				this.DirtyChildElementRecursive(childElement);
			}
		}

        #region INotificationBadgeSettingsOwner Members

        /// <summary>
        /// Used to specify how to render a NotificationBadge for a visual element.
        /// </summary>
        [LocalizedDescription("LD_UltraTabControlBase_P_NotificationBadgeSettings")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                if (notificationBadgeSettings == null)
                {
                    notificationBadgeSettings = new NotificationBadgeSettings();
                    notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return notificationBadgeSettings;
            }
            set
            {
                if (notificationBadgeSettings != value)
                {
                    if (notificationBadgeSettings != null)
                        notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    notificationBadgeSettings = value;

                    if (notificationBadgeSettings != null)
                        notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.NotifyPropChange(UltraTabControlPropertyId.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the control has any custom notification badge settings.
        /// </summary>
        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool HasNotificationBadgeSettings
        {
            get { return notificationBadgeSettings != null; }
        }

		/// <summary>
		/// Returns a boolean indicating whether the current <see cref="NotificationBadgeSettings"/> property value should be persisted during serialization.
		/// </summary>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			return this.HasNotificationBadgeSettings && notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeSettings"/> property to its default value.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			this.NotificationBadgeSettings = null;
		}

        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings { get { return notificationBadgeSettings; } }
        INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent { get { return null; } }
        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings { get { return this.HasNotificationBadgeSettings; } }

        #endregion //INotificationBadgeSettingsOwner

        /// <summary>
        /// This member overrides <see cref="ControlBase.NotifyDpiChanged"/>
        /// </summary>
        public override void NotifyDpiChanged()
        {
            base.NotifyDpiChanged();
            this.InternalFontChanged();
        }

		#region CreateUIAutomationProvider


		/// <summary>
		/// This member overrides <see cref="ControlBase.CreateUIAutomationProvider"/>.
		/// </summary>
		protected override IRawElementProviderFragment CreateUIAutomationProvider( Object context )
		{
			if ( context == this )
			{
				UltraTabControlBase.UltraTabControlBaseUIAutomationProviderStub control = new UltraTabControlBase.UltraTabControlBaseUIAutomationProviderStub( this );
				return control.Provider;
			}

			return base.CreateUIAutomationProvider( context );
		}

		#endregion CreateUIAutomationProvider


	}
}
