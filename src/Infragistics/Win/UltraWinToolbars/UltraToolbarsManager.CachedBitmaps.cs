/*
 * Loads glyph images on demand from resources embedded in the toolbars assembly and keeps each
 * one, with the stream it was read from, in parallel arrays indexed by CachedBitmapIndex. Several
 * indexes share one resource, and the direction and vertical variants are produced by rotating the
 * shared image once at load time. The three default-image accessors go through that same cache, so
 * every caller receives the same Image instance. The rest of the file turns raw mouse window
 * message ids from the mouse hook into MouseButtons and MouseAction values. It also chooses the
 * control that parents hidden contained controls by probing the top, left, bottom and right dock
 * areas before falling back to FindContainer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using static Infragistics.Win.Utilities;
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A custom <see cref="Component"/> that manages tools and menus. It hosts an ImageList, contains a collection of tools and also provides a way to group multiple tools together.
	/// </summary>
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, System.Windows.Forms.IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// Returns the cached image for the index, loading it on first use; a null result means the
		/// index has no resource mapping, the resource was not found, or nothing has loaded yet.
		/// The returned Image is the shared cached instance, so a caller that rotates, draws onto
		/// or disposes it changes what every later caller receives.
		/// </summary>
		private System.Drawing.Image GetCachedBitmap( CachedBitmapIndex index )
		{
			// Only an empty slot triggers a load, so the rotation further down runs once per
			// index. A slot left null by a missing resource is retried on every call.
			if ( null == this.cachedBitmaps[ (int)index ] )
			{
				string resourceName = null;

				// Maps the index to a resource name. Direction or orientation variants map to the
				// same file and are told apart only by the rotation applied after loading.
				switch( index )
				{
					case CachedBitmapIndex.CloseWindow:
						resourceName = "CloseWindow.ico";
						break;

					// The Right variant uses the image as stored, while the Down variant shares
					// the file and is rotated 90 degrees clockwise after loading.
					case CachedBitmapIndex.ChevronDownLarge:
					case CachedBitmapIndex.ChevronRightLarge:
						resourceName = "ChevronLarge.ico";
						break;

					case CachedBitmapIndex.ChevronDownSmall:
					case CachedBitmapIndex.ChevronRightSmall:
						resourceName = "ChevronSmall.ico";
						break;

					// All four small arrows read one file: Right is used unrotated, and Down, Left
					// and Up are rotated clockwise by 90, 180 and 270 degrees in the second
					// switch. The medium, large and extra large groups below follow the same
					// scheme.
					case CachedBitmapIndex.ArrowRightSmall:
					case CachedBitmapIndex.ArrowDownSmall:
					case CachedBitmapIndex.ArrowLeftSmall:
					case CachedBitmapIndex.ArrowUpSmall:
						resourceName = "ArrowSmall.ico";
						break;

					case CachedBitmapIndex.ArrowRightMedium:
					case CachedBitmapIndex.ArrowDownMedium:
					case CachedBitmapIndex.ArrowLeftMedium:
					case CachedBitmapIndex.ArrowUpMedium:
						resourceName = "ArrowMedium.ico";
						break;

					case CachedBitmapIndex.ArrowRightLarge:
					case CachedBitmapIndex.ArrowDownLarge:
					case CachedBitmapIndex.ArrowLeftLarge:
					case CachedBitmapIndex.ArrowUpLarge:
						resourceName = "ArrowLarge.ico";
						break;


					case CachedBitmapIndex.ArrowRightExtraLarge:
					case CachedBitmapIndex.ArrowDownExtraLarge:
					case CachedBitmapIndex.ArrowLeftExtraLarge:
					case CachedBitmapIndex.ArrowUpExtraLarge:
						resourceName = "ArrowExtraLarge.ico";
						break;

					case CachedBitmapIndex.CheckMark:
						resourceName = "CheckMark.ico";
						break;

					case CachedBitmapIndex.DefaultButtonImage:
						resourceName = "DefaultButtonImage.ico";
						break;

					case CachedBitmapIndex.DefaultPopupColorPicker:
						resourceName = "PopupColorPicker.ico";
						break;

					case CachedBitmapIndex.RestoreWindow:
						resourceName = "RestoreWindow.ico";
						break;

					case CachedBitmapIndex.MinimizeWindow:
						resourceName = "MinimizeWindow.ico";
						break;

					case CachedBitmapIndex.MaximizeWindow:
						resourceName = "MaximizeWindow.ico";
						break;

					case CachedBitmapIndex.DefaultForm:
						resourceName = "DefaultForm.ico";
						break;

					case CachedBitmapIndex.DefaultVerticalTextboxToolImage:
						resourceName = "DefaultVerticalTextboxToolImage.ico";
						break;

					// Horz and Vert share a file. The Vert slot is transposed after loading by
					// Rotate90FlipX, while the Horz slot keeps the stored orientation. The three
					// QuickCustomize groups below follow the same rule.
					case CachedBitmapIndex.QuickCustomizeHorzSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertSmall2003:
						resourceName = "QuickCustomizeSmall2003.ico";
						break;

					case CachedBitmapIndex.QuickCustomizeHorzLarge2003:
					case CachedBitmapIndex.QuickCustomizeVertLarge2003:
						resourceName = "QuickCustomizeLarge2003.ico";
						break;

					case CachedBitmapIndex.QuickCustomizeHorzBumpedSmall2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003:
						resourceName = "QuickCustomizeBumpedSmall2003.ico";
						break;

					case CachedBitmapIndex.QuickCustomizeHorzBumpedLarge2003:
					case CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003:
						resourceName = "QuickCustomizeBumpedLarge2003.ico";
						break;

					// GetManifestResourceStream(Type, string) prefixes the name with the namespace
					// of the given type, so names beginning with "Images." resolve to that
					// namespace followed by ".Images." and the file name. Names without the prefix
					// resolve directly under the namespace.
					case CachedBitmapIndex.TaskPaneNavigationHome:
						resourceName = "Images.TaskPaneHome.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationBack:
						resourceName = "Images.TaskPaneBack.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationForward:
						resourceName = "Images.TaskPaneForward.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationHome2003:
						resourceName = "Images.TaskPaneHome2003.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationBack2003:
						resourceName = "Images.TaskPaneBack2003.ico";
						break;

					case CachedBitmapIndex.TaskPaneNavigationForward2003:
						resourceName = "Images.TaskPaneForward2003.ico";
						break;

					case CachedBitmapIndex.RibbonGroupDialogBoxLauncher:
						resourceName = "Images.DialogBoxLauncherGlyph.ico";
						break;

					// From here on most entries are PNG files that map one to one with their index
					// and receive no rotation in the second switch.
					case CachedBitmapIndex.CheckMarkOffice2007:
						resourceName = "Images.CheckMarkOffice2007.png";
						break;

					case CachedBitmapIndex.NewRibbonTab:
						resourceName = "Images.NewRibbonTab.png";
						break;

					case CachedBitmapIndex.ApplicationMenuNormalBlue:
						resourceName = "Images.ApplicationMenuNormalBlue.png";
						break;

					case CachedBitmapIndex.ApplicationMenuPressed:
						resourceName = "Images.ApplicationMenuPressed.png";
						break;

					case CachedBitmapIndex.ApplicationMenuHotTrack:
						resourceName = "Images.ApplicationMenuHotTrack.png";
						break;

					case CachedBitmapIndex.ApplicationMenuNormalBlack:
						resourceName = "Images.ApplicationMenuNormalBlack.png";
						break;

					case CachedBitmapIndex.CustomizeHorzSmall2007:
						resourceName = "Images.Office2007CustomizeSmall.ico";
						break;

					case CachedBitmapIndex.CustomizeHorzBumpedSmall2007:
						resourceName = "Images.Office2007BumpedSmall.ico";
						break;

					case CachedBitmapIndex.CloseWindow2007Blue:
						resourceName = "Images.CaptionClose2007Blue.png";
						break;

					case CachedBitmapIndex.MinimizeWindow2007Blue:
						resourceName = "Images.CaptionMinimize2007Blue.png";
						break;

					case CachedBitmapIndex.RestoreWindow2007Blue:
						resourceName = "Images.CaptionRestore2007Blue.png";
						break;

					case CachedBitmapIndex.MinimizeWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionMinimize2007Blue.png";
						break;

					case CachedBitmapIndex.MaximizeWindow2007Blue:
						resourceName = "Images.CaptionMaximize2007Blue.png";
						break;

					case CachedBitmapIndex.MaximizeWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionMaximize2007Blue.png";
						break;

					case CachedBitmapIndex.RestoreWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionRestore2007Blue.png";
						break;

					case CachedBitmapIndex.CloseWindowMdi2007Blue:
						resourceName = "Images.MdiCaptionClose2007Blue.png";
						break;

                    // The 2007 caption button images come in Blue, Black and Silver sets, each
                    // with separate MDI and non-MDI variants, and each index gets its own slot.
                    case CachedBitmapIndex.CloseWindow2007Black:
						resourceName = "Images.CaptionClose2007Black.png";
						break;

					case CachedBitmapIndex.MinimizeWindow2007Black:
						resourceName = "Images.CaptionMinimize2007Black.png";
						break;

					case CachedBitmapIndex.RestoreWindow2007Black:
						resourceName = "Images.CaptionRestore2007Black.png";
						break;

					case CachedBitmapIndex.MinimizeWindowMdi2007Black:
						resourceName = "Images.MdiCaptionMinimize2007Black.png";
						break;

					case CachedBitmapIndex.MaximizeWindow2007Black:
						resourceName = "Images.CaptionMaximize2007Black.png";
						break;

					case CachedBitmapIndex.MaximizeWindowMdi2007Black:
						resourceName = "Images.MdiCaptionMaximize2007Black.png";
						break;

					case CachedBitmapIndex.RestoreWindowMdi2007Black:
						resourceName = "Images.MdiCaptionRestore2007Black.png";
						break;

					case CachedBitmapIndex.CloseWindowMdi2007Black:
						resourceName = "Images.MdiCaptionClose2007Black.png";
						break;

					case CachedBitmapIndex.CloseWindow2007Silver:
						resourceName = "Images.CaptionClose2007Silver.png";
						break;

					case CachedBitmapIndex.MinimizeWindow2007Silver:
						resourceName = "Images.CaptionMinimize2007Silver.png";
						break;

					case CachedBitmapIndex.RestoreWindow2007Silver:
						resourceName = "Images.CaptionRestore2007Silver.png";
						break;

					case CachedBitmapIndex.MinimizeWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionMinimize2007Silver.png";
						break;

					case CachedBitmapIndex.MaximizeWindow2007Silver:
						resourceName = "Images.CaptionMaximize2007Silver.png";
						break;

					case CachedBitmapIndex.MaximizeWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionMaximize2007Silver.png";
						break;

					case CachedBitmapIndex.RestoreWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionRestore2007Silver.png";
						break;

					case CachedBitmapIndex.CloseWindowMdi2007Silver:
						resourceName = "Images.MdiCaptionClose2007Silver.png";
						break;
                        
                    case CachedBitmapIndex.ArrowUp:
                        resourceName = "Images.ArrowUp.png";
                        break;

                    case CachedBitmapIndex.ArrowDown:
                        resourceName = "Images.ArrowDown.png";
                        break;

                    case CachedBitmapIndex.InsertTool:
                        resourceName = "Images.InsertTool.png";
                        break;

					// The navigation toolbar buttons have a separate image for each visual state,
					// so the caller picks the state by choosing the index.
					case CachedBitmapIndex.NavigationToolbarBack:
						resourceName = "Images.NavigationToolbar_Back_Enabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarBackDisabled:
						resourceName = "Images.NavigationToolbar_Back_Disabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarBackHotTracked:
						resourceName = "Images.NavigationToolbar_Back_HotTracked.png";
						break;

					case CachedBitmapIndex.NavigationToolbarBackPressed:
						resourceName = "Images.NavigationToolbar_Back_Pressed.png";
						break;

					case CachedBitmapIndex.NavigationToolbarForward:
						resourceName = "Images.NavigationToolbar_Forward_Enabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarForwardDisabled:
						resourceName = "Images.NavigationToolbar_Forward_Disabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarForwardHotTracked:
						resourceName = "Images.NavigationToolbar_Forward_HotTracked.png";
						break;

					case CachedBitmapIndex.NavigationToolbarForwardPressed:
						resourceName = "Images.NavigationToolbar_Forward_Pressed.png";
						break;

                    case CachedBitmapIndex.CheckMarkWindowsVista:
                        resourceName = "Images.CheckMarkWindowsVista.png";
                        break;

                    case CachedBitmapIndex.CheckMarkOptionWindowsVista:
                        resourceName = "Images.CheckMarkOptionWindowsVista.png";
                        break;

					case CachedBitmapIndex.NavigationToolbarRecentHistoryDisabled:
						resourceName = "Images.NavigationToolbar_RecentHistory_Disabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarRecentHistoryEnabled:
						resourceName = "Images.NavigationToolbar_RecentHistory_Enabled.png";
						break;

					case CachedBitmapIndex.NavigationToolbarRecentHistoryHotTracked:
						resourceName = "Images.NavigationToolbar_RecentHistory_HotTracked.png";
						break;

					// The Pressed index loads a resource whose name ends in MouseDown rather than
					// Pressed.
					case CachedBitmapIndex.NavigationToolbarRecentHistoryPressed:
						resourceName = "Images.NavigationToolbar_RecentHistory_MouseDown.png";
						break;

					case CachedBitmapIndex.NavigationToolbarButtonArea:
						resourceName = "Images.NavigationToolbar_ButtonArea.png";
						break;

					case CachedBitmapIndex.NavigationToolbarRecentHistoryBack:
						resourceName = "Images.NavigationToolbar_RecentHistory_Back.png";
						break;

					case CachedBitmapIndex.NavigationToolbarRecentHistoryForward:
						resourceName = "Images.NavigationToolbar_RecentHistory_Forward.png";
						break;

					case CachedBitmapIndex.NavigationToolbarRecentHistorySelected:
						resourceName = "Images.NavigationToolbar_RecentHistory_Selected.png";
						break;

					case CachedBitmapIndex.TaskPaneNavigationHomeWindowsVista:
						resourceName = "Images.TaskPaneHomeWindowsVista.png";
						break;

					case CachedBitmapIndex.TaskPaneNavigationBackWindowsVista:
						resourceName = "Images.TaskPaneBackWindowsVista.png";
						break;

					case CachedBitmapIndex.TaskPaneNavigationForwardWindowsVista:
						resourceName = "Images.TaskPaneForwardWindowsVista.png";
						break;

                    case CachedBitmapIndex.ContextHelp2007Blue:
                        resourceName = "Images.ContextHelp2007Blue.png";
                        break;

                    case CachedBitmapIndex.ContextHelp2007Black:
                        resourceName = "Images.ContextHelp2007Black.png";
                        break;

                    case CachedBitmapIndex.ContextHelp2007Silver:
                        resourceName = "Images.ContextHelp2007Silver.png";
                        break;

                    case CachedBitmapIndex.ContextHelp:
                        resourceName = "Images.ContextHelp.png";
                        break;

                    case CachedBitmapIndex.MdiCaptionCloseRibbon:
                        resourceName = "Images.MdiCaptionCloseRibbon.png";
                        break;

                    case CachedBitmapIndex.MdiCaptionRestoreRibbon:
                        resourceName = "Images.MdiCaptionRestoreRibbon.png";
                        break;

                    case CachedBitmapIndex.MdiCaptionMinimizeRibbon:
                        resourceName = "Images.MdiCaptionMinimizeRibbon.png";
                        break;

                    case CachedBitmapIndex.ScenicApplicationMenu:
                        resourceName = "Images.ScenicApplicationMenu.png";
                        break;

                    case CachedBitmapIndex.QATTopSeparator:
                        resourceName = "Images.QATTopSeparator.png";
                        break;

                    // The same resource as QATTopSeparator, but in its own cache slot, so the two
                    // indexes hold separate Image instances read from separate streams.
                    case CachedBitmapIndex.Office2010QATTopSeparator:
                        resourceName = "Images.QATTopSeparator.png";
                        break;

                    case CachedBitmapIndex.Office2010RibbonPinButtonCollapse:
                        resourceName = "Images.Office2010RibbonPinButtonCollapse.png";
                        break;

                    case CachedBitmapIndex.Office2010RibbonPinButtonExpand:
                        resourceName = "Images.Office2010RibbonPinButtonExpand.png";
                        break;

                    case CachedBitmapIndex.Office2010RibbonPinButtonPin:
                        resourceName = "Images.Office2010RibbonPinButtonPin.png";
                        break; 

                    // This is the only 2010 customize glyph mapped here, and it is not rotated.
                    case CachedBitmapIndex.CustomizeHorzBumpedSmall2010:
                        resourceName = "Images.Office2010BumpedSmall.ico";
                        break;

                    case CachedBitmapIndex.CloseWindow2010:
                        resourceName = "Images.CaptionClose2010.png";
                        break;

                    case CachedBitmapIndex.MinimizeWindow2010:
                        resourceName = "Images.CaptionMinimize2010.png";
                        break;

                    case CachedBitmapIndex.RestoreWindow2010:
                        resourceName = "Images.CaptionRestore2010.png";
                        break;

                    case CachedBitmapIndex.MaximizeWindow2010:
                        resourceName = "Images.CaptionMaximize2010.png";
                        break;

                    case CachedBitmapIndex.ContextHelp2010:
                        resourceName = "Images.ContextHelp2010.png";
                        break;

                    case CachedBitmapIndex.Office2013RibbonPinButtonCollapse:
                        resourceName = "Images.Office2013RibbonPinButtonCollapse.png";
                        break;

                    case CachedBitmapIndex.Office2013RibbonPinButtonPin:
                        resourceName = "Images.Office2013RibbonPinButtonPin.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions:
                        resourceName = "Images.RibbonDisplayOptions.png";
                        break;

                    case CachedBitmapIndex.RibbonAutoHide:
                        resourceName = "Images.RibbonAutoHide.png";
                        break;

                    case CachedBitmapIndex.CloseWindow2013:
                        resourceName = "Images.CaptionClose2013.png";
                        break;

                    case CachedBitmapIndex.MinimizeWindow2013:
                        resourceName = "Images.CaptionMinimize2013.png";
                        break;

                    case CachedBitmapIndex.RestoreWindow2013:
                        resourceName = "Images.CaptionRestore2013.png";
                        break;

                    case CachedBitmapIndex.MaximizeWindow2013:
                        resourceName = "Images.CaptionMaximize2013.png";
                        break;

                    case CachedBitmapIndex.ApplicationMenuBack:
                        resourceName = "Images.ApplicationMenuBack.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptionsAutoHide:
                        resourceName = "Images.RibbonDisplayOptionAutoHide.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptionsTabsOnly:
                        resourceName = "Images.RibbonDisplayOptionTabsOnly.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptionsFull:
                        resourceName = "Images.RibbonDisplayOptionFull.png";
                        break;
                    
                    case CachedBitmapIndex.ContextHelp2013:
                        resourceName = "Images.ContextHelp2013.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions2007Blue:
                        resourceName = "Images.RibbonDisplayOptions2007Blue.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions2007Black:
                        resourceName = "Images.RibbonDisplayOptions2007Black.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions2007Silver:
                        resourceName = "Images.RibbonDisplayOptions2007Silver.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions2010:
                        resourceName = "Images.RibbonDisplayOptions2010.png";
                        break;

                    case CachedBitmapIndex.RibbonDisplayOptions2013:
                        resourceName = "Images.RibbonDisplayOptions2013.png";
                        break;

                    // An index with no mapping returns null immediately and nothing is stored, so
                    // every such call runs the switch again.
                    default:
                        return null;
                }

				// The type serves two purposes: it locates the assembly that holds the resources,
				// and it supplies the namespace that scopes resourceName.
				Type type = typeof( Infragistics.Win.UltraWinToolbars.UltraToolbarsManager );

				// The stream is kept in a field next to the image because an image created by
				// Image.FromStream needs its source stream to remain open for as long as the image
				// is in use.
				this.cachedBitmapStreams[ (int)index ] = type.Module.Assembly.GetManifestResourceStream( type, resourceName );

				System.IO.Stream stream = this.cachedBitmapStreams[ (int)index ];

				// A resource that is not found yields a null stream. The image slot then stays
				// null, and the method returns null.
				if (null != stream)
				{
					// Image.FromStream throws if the stream does not contain a valid image. The
					// exception propagates to the caller, and the image slot stays empty.
					this.cachedBitmaps[ (int)index ] = System.Drawing.Image.FromStream( stream );

                    // Rotation happens in place on the freshly cached image, so the slot holds the
                    // final orientation and later calls return it without rotating again.
                    switch (index)
                    {
                        // Down variants are rotated 90 degrees clockwise from the stored image.
                        // The Right variants are absent from this switch and keep the stored
                        // orientation.
                        case CachedBitmapIndex.ChevronDownLarge:
                        case CachedBitmapIndex.ChevronDownSmall:
                        case CachedBitmapIndex.ArrowDownExtraLarge:
                        case CachedBitmapIndex.ArrowDownLarge:
                        case CachedBitmapIndex.ArrowDownMedium:
                        case CachedBitmapIndex.ArrowDownSmall:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;

                        // A 180 degree turn gives the Left variants.
                        case CachedBitmapIndex.ArrowLeftExtraLarge:
                        case CachedBitmapIndex.ArrowLeftLarge:
                        case CachedBitmapIndex.ArrowLeftMedium:
                        case CachedBitmapIndex.ArrowLeftSmall:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;

                        // A 270 degree clockwise turn (a quarter turn counterclockwise) gives the
                        // Up variants.
                        case CachedBitmapIndex.ArrowUpExtraLarge:
                        case CachedBitmapIndex.ArrowUpLarge:
                        case CachedBitmapIndex.ArrowUpMedium:
                        case CachedBitmapIndex.ArrowUpSmall:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;

                        // Rotate90FlipX rotates 90 degrees clockwise and then mirrors
                        // horizontally, which transposes the image. For example, the pixel at x 3,
                        // y 1 ends up at x 1, y 3, and a W by H glyph becomes H by W.
                        case CachedBitmapIndex.QuickCustomizeVertSmall2003:
                        case CachedBitmapIndex.QuickCustomizeVertLarge2003:
                        case CachedBitmapIndex.QuickCustomizeVertBumpedSmall2003:
                        case CachedBitmapIndex.QuickCustomizeVertBumpedLarge2003:
                            this.cachedBitmaps[(int)index].RotateFlip(RotateFlipType.Rotate90FlipX);
                            break;
                    }
				}
			}

			// Either the newly loaded image or the one cached on an earlier call; null when
			// nothing could be loaded.
			return this.cachedBitmaps[ (int)index ];
		}      

		/// <summary>
		/// Shares the cache slot, so repeated calls return the same instance, or null if the
		/// resource is not found.
		/// </summary>
		internal System.Drawing.Image GetDefaultButtonBitmap( )
		{
			return this.GetCachedBitmap( CachedBitmapIndex.DefaultButtonImage );
		}

		/// <summary>
		/// Goes through the same lazy cache as the other default images.
		/// </summary>
		internal System.Drawing.Image GetDefaultPopupColorPickerBitmap( )
		{
			return this.GetCachedBitmap( CachedBitmapIndex.DefaultPopupColorPicker );
		}

		/// <summary>
		/// Like the two accessors above, a thin wrapper over the shared cache.
		/// </summary>
		internal System.Drawing.Image GetDefaultVerticalTextboxToolBitmap()
		{
			return GetCachedBitmap(CachedBitmapIndex.DefaultVerticalTextboxToolImage);
		}
            

		/// <summary>
		/// Converts the mouse message id (e.g. <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONDOWN"/> to an equivalent <see cref="MouseButtons"/> value.
		/// </summary>
		/// <param name="messageID">One of the following mouse related window messages: <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONUP"/>, 
		/// <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONUP"/>,
		/// <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONUP"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MOUSEMOVE"/></param>
		/// <returns>A <see cref="MouseButtons"/> value indicating which mouse button was pressed/released or that the mouse is being moved over an application thread.</returns>
		internal static MouseButtons GetMouseButtonFromMouseMessage(int messageID) 
		{
			// Client-area messages and their NC (non-client) counterparts for down, up and
			// double-click all map to the same button.
			switch (messageID)
			{
				// In Win32, WM_MOUSEFIRST has the same value as WM_MOUSEMOVE, so this case covers
				// client-area moves, which report no button.
				case Infragistics.Win.NativeWindowMethods.WM_MOUSEFIRST:
				case Infragistics.Win.NativeWindowMethods.WM_NCMOUSEMOVE:
					return MouseButtons.None;

				// Every left-button message, whether down, up or double-click and whether in the
				// client or the non-client area, reports Left.
				case Infragistics.Win.NativeWindowMethods.WM_LBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_LBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_LBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_NCLBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_NCLBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_NCLBUTTONDBLCLK:
					return MouseButtons.Left;

				case Infragistics.Win.NativeWindowMethods.WM_RBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_RBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_RBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_NCRBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_NCRBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_NCRBUTTONDBLCLK:
					return MouseButtons.Right;

				case Infragistics.Win.NativeWindowMethods.WM_MBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_MBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_MBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_NCMBUTTONDOWN:
				case Infragistics.Win.NativeWindowMethods.WM_NCMBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_NCMBUTTONDBLCLK:
					return MouseButtons.Middle;
			}

			// An id not listed above, such as a wheel message, fails the assertion in debug builds
			// and falls through to Left in release builds.
			System.Diagnostics.Debug.Assert(false, "We should have found a match");

			// assume MouseButtons.Left by default
			return System.Windows.Forms.MouseButtons.Left;
		}

		/// <summary>
		/// Returns the <see cref="MouseAction"/> from the Windows message.
		/// </summary>
		/// <param name="e">
		/// The mouse hook arguments whose message id is one of the following mouse related window messages: <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_LBUTTONUP"/>, 
		/// <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_RBUTTONUP"/>,
		/// <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONDOWN"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONDBLCLK"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MBUTTONUP"/>, <see cref="Infragistics.Win.NativeWindowMethods.WM_MOUSEMOVE"/>
		/// </param>
		/// <returns>A <see cref="MouseAction"/> value.</returns>
		internal static MouseAction GetMouseActionFromMouseMessage(UltraToolbarsManager.MouseHookEventArgs e)
		{
            // Only the message id and the hook code from the hook arguments affect the result.
            int wm = e.MessageId;

			// Only moves, button-ups and double-clicks are listed. Every other id, including all
			// button-down messages, falls through to MouseDown.
			switch (wm)
			{			
				// Client-area and non-client moves both count as a move.
				case Infragistics.Win.NativeWindowMethods.WM_NCMOUSEMOVE:
				case Infragistics.Win.NativeWindowMethods.WM_MOUSEMOVE:
					return MouseAction.MouseMove;

				// Releases of any of the three buttons, in either the client or the non-client
				// area, map to MouseUp.
				case Infragistics.Win.NativeWindowMethods.WM_NCLBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_LBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_NCRBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_RBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_NCMBUTTONUP:
				case Infragistics.Win.NativeWindowMethods.WM_MBUTTONUP:					
					return MouseAction.MouseUp;

                // A double-click is reported as one only for HC_ACTION. With any other hook code
                // the same message is reported as MouseUp, not MouseDown.
                case Infragistics.Win.NativeWindowMethods.WM_NCLBUTTONDBLCLK:
                case Infragistics.Win.NativeWindowMethods.WM_LBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_NCRBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_RBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_NCMBUTTONDBLCLK:
				case Infragistics.Win.NativeWindowMethods.WM_MBUTTONDBLCLK:
                    if (e.HookCode == Infragistics.Win.NativeWindowMethods.HC_ACTION)
                        return MouseAction.MouseDoubleClick;
					return MouseAction.MouseUp;
			}
			// Reached by the button-down messages and also by any unlisted id. For example, a
			// wheel message would come back as MouseDown, not as an error.
			return MouseAction.MouseDown;
		}

		/// <summary>
		/// Returns the control that should parent contained controls while they are hidden.
		/// </summary>
		/// <returns></returns>
		private Control GetParentForHiddenContainedControls()
		{
            // While the manager is disposed or disposing, the dock areas are not consulted at all,
            // and the container found by FindContainer is used.
            if (this.IsDisposed || this.IsDisposing)
                return this.FindContainer();

            // Dock areas are tried in the fixed order Top, Left, Bottom, Right. The first one that
            // exists and is not disposing decides the result, even if its own lookup returns null.
            Control parent = null;
            if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Top, out parent))
                return parent;
            if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Left, out parent))
                return parent;
            if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Bottom, out parent))
                return parent;
            if (this.GetParentForHiddenContainedControlsHelper(DockedPosition.Right, out parent))
				return parent;

			// Reached when none of the four dock areas exists or all of them are disposed or
			// disposing.
			return this.FindContainer();
		}

		/// <summary>
		/// Returns false, with parent set to null, when the dock area for the position is missing
		/// or disposed or disposing. Otherwise it returns true with whatever the dock area
		/// supplies, and that value can itself be null.
		/// </summary>
		private bool GetParentForHiddenContainedControlsHelper(DockedPosition dockedPosition, out Control parent)
		{
			// The out parameter must be assigned on every path, including the early false returns.
			parent = null;
			// The dockAreas array is indexed by the numeric value of DockedPosition, so its layout
			// must follow that enum's order.
			UltraToolbarsDockArea dockArea = this.dockAreas[(int)dockedPosition];

			if (dockArea == null)
				return false;

			// Both IsDisposed and Disposing are checked, so a dock area partway through disposal
			// is skipped just like one that has finished.
			if (dockArea.IsDisposed || dockArea.Disposing)
				return false;

			// Returning true here stops the caller's search at this dock area, whatever parent it
			// produced.
			parent = dockArea.GetParentForHiddenContainedControls(true);
			return true;
		}
	}
}
