// Infragistics.Win.UltraWinToolbars.UltraToolbarsManager
#pragma warning disable 0108

using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager :
		UltraComponentControlManagerBase, 
		Infragistics.Shared.IUltraLicensedComponent,
		IToolsCollectionOwner, 
		System.Windows.Forms.IMessageFilter,
		System.ComponentModel.IExtenderProvider, 
		IImageListProvider, 
		IPopupItemProvider,
		IToolbarsManager,
		Infragistics.Shared.Serialization.ICodeDomSerializableEX, 
		Infragistics.Shared.Serialization.ICodeDomSerializable,
		ISupportInitialize,
		IValidatorClient,
		System.Configuration.IPersistComponentSettings,
		IHandleUserPreferenceChanged,
		Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region Private Methods

		#region PreFilterMessage

		/// <summary>
		/// Runs for each message on the thread before it is dispatched; returning true swallows the
		/// message so no window sees it, while false lets it continue. The checks below pass
		/// everything through untouched while the manager is disabled, its container is hidden, or
		/// Customizing is true, and they do so before any pending key flag is changed.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		bool IMessageFilter.PreFilterMessage( ref System.Windows.Forms.Message msg )
		{
			// Standard Win32 message identifiers; the SYSKEY variants arrive instead of the plain
			// key messages while Alt is held, and also for F10.
			const int WM_CONTEXTMENU = 0x007B;
			const int WM_NCLBUTTONDOWN = 0x00A1;
			const int WM_NCRBUTTONDOWN = 0x00A4;
			const int WM_NCMBUTTONDOWN = 0x00A7;
			const int WM_KEYDOWN = 0x0100;
			const int WM_KEYUP = 0x0101;
			const int WM_SYSKEYDOWN = 0x0104;
			const int WM_SYSKEYUP = 0x0105;
			const int WM_LBUTTONDOWN = 0x0201;
			const int WM_RBUTTONDOWN = 0x0204;
			const int WM_MBUTTONDOWN = 0x0207;
			const int WM_MOUSEWHEEL = 0x020A;

			if ( this.isEnabled == false )
				return false;

            // Check the DockWithinContainer's Visible property since we don't want to allow
            // a control to implement restricted visiblity
            if (null != this.DockWithinContainer && false == this.DockWithinContainer.Visible)
				return false;

			if ( this.Customizing )
				return false;

			switch ( msg.Msg )
			{
				// Any client-area button press cancels a pending Shift+F10 context-menu sequence
				// and clears the ribbon item that holds keyboard focus before anything else is
				// done.
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
					{
						this.contextMenuShiftF10KeyPending = false;
						this.ClearRibbonItemWithFocus();

						if (msg.Msg == WM_LBUTTONDOWN && this.IsDesignMode == false)
						{
							// Alt+left-click over a tool inside a dock area starts quick customize
							// mode at run time; returning true swallows the click so the tool
							// itself never receives the press.
							if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt && this.IsCustomizeOptionEnabled(RuntimeCustomizationOptions.AllowAltClickToolDragging))
							{
								System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;

								// Only enter the quick customize mode when the mouse is over a toolbars dock area.
								if( null != this.DockAreaElementFromScreenPoint(p))
								{
									ToolBase tempTool = this.ToolFromPoint(p);
									if (tempTool != null)
									{
										if (this.QuickToolCustomizer.EnterQuickCustomizeMode(tempTool))
											return true;
									}
								}
							}
						}

						// Every button press that quick customize did not consume goes through the
						// shared pre-mouse-down processing.
						this.ProcessPreMouseDown(ref msg);

						// A click that lands outside any dock area while no popup is open leaves
						// hotkey mode; clicks on a dock area, or clicks made while a popup is
						// shown, keep it.
						if (this.isInHotkeyMode)
						{
							UltraToolbarsDockArea dockArea = System.Windows.Forms.Control.FromHandle(msg.HWnd) as UltraToolbarsDockArea;

							if (null == dockArea && null == this.CurrentPopupControl)
								this.ExitHotkeyMode();
						}

						break;
					}

				// Non-client presses (caption, borders) get the same pre-mouse-down processing and
				// also hide any tooltip, but are never swallowed.
				case WM_NCLBUTTONDOWN:
				case WM_NCRBUTTONDOWN:
				case WM_NCMBUTTONDOWN:
					this.ClearRibbonItemWithFocus();
					this.ProcessPreMouseDown( ref msg );
					this.HideToolTip();
					break;

				case WM_MOUSEWHEEL:
					{
						// The wheel is left for other controls while a tool is being edited, an
						// embedded control has focus, a toolbar or tool is being dragged or
						// resized, or neither the form nor a hosting WPF window is active.
						if ( this.ToolBeingEdited != null || this.ActiveToolHasControlWithFocus ||
							this.ToolbarBeingDragged != null || this.ToolBeingResized != null ||
							this.ToolBeingDragged != null || 
							!IsFormActiveHelper(this.FindForm()) && !WPFInteropUtilities.IsControlOnActiveWpfWindow(this.dockWithinContainer, false))
							break;

						// For WM_MOUSEWHEEL the lParam carries the cursor position in screen
						// coordinates, so each control below converts it with PointToClient.
						System.Drawing.Point screenPoint = ToolbarsManagerUtilities.PointFromLParam(msg.LParam);

						// The wheel delta is the signed high word of the low 32 bits of the wParam.
						int wheelDelta = (short)(msg.WParam.ToInt64() >> 16);

						// With a popup open, the wheel is routed to the element under the cursor.
						// A gallery group area receives the negated delta: a wheel turn toward the
						// user (delta -120) becomes Scroll(120).
						if (this.CurrentPopupControl != null && this.CurrentPopupControl.IsHandleCreated)
						{
							System.Drawing.Point popupPoint = this.CurrentPopupControl.PointToClient(screenPoint);
							UIElement popupElement = this.CurrentPopupControl.ControlElement;
							UIElement elementAtPoint = popupElement != null ? popupElement.ElementFromPoint(popupPoint) : null;

							if (elementAtPoint != null)
							{
								PopupGalleryGroupAreaUIElement galleryGroupArea = elementAtPoint.GetAncestor(typeof(PopupGalleryGroupAreaUIElement)) as PopupGalleryGroupAreaUIElement;

								if (galleryGroupArea != null)
								{
									galleryGroupArea.Scroll(-wheelDelta);
									return true;
								}

								BackStageViewControlUIElement backStageElement = elementAtPoint.GetAncestor(typeof(BackStageViewControlUIElement)) as BackStageViewControlUIElement;

								if (backStageElement != null)
								{
									BackStageViewControl backStageControl = backStageElement.Control as BackStageViewControl;

									// The backstage control gets the raw message; a zero result
									// counts as handled and swallows the wheel, while any other
									// result falls through to the ribbon checks.
									if (backStageControl != null && backStageControl.OnMessageForwarded(msg, screenPoint) == IntPtr.Zero)
										return true;
								}
							}
						}

						// Switching tabs with the wheel happens only with no popup open, a visible
						// ribbon in normal display mode with at least two visible tabs and a
						// selected tab, nothing holding ribbon focus, and the tab area always
						// shown.
						if (this.CurrentPopupControl != null || 
							this.HasRibbon == false || 
							this.Ribbon.VisibleResolved == false ||
							this.Ribbon.DisplayModeResolved != RibbonDisplayMode.Normal ||
							this.Ribbon.Tabs.VisibleTabsCount <= 1 ||
							this.Ribbon.SelectedTab == null ||
							this.ObjectWithFocus != null ||
							this.Ribbon.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.Always)
						{
							return false;
						}

						System.Windows.Forms.Control ribbonContainer = this.Ribbon.RibbonContainer;
						IUltraControlElement ribbonControlElement = ribbonContainer as IUltraControlElement;

						// Leaving the switch here ends in the final return false, so the wheel
						// reaches the window.
						if (ribbonControlElement == null || ribbonContainer.IsHandleCreated == false)
							break;

						System.Drawing.Point ribbonPoint = ribbonContainer.PointToClient(screenPoint);
						UIElement mainElement = ribbonControlElement.MainUIElement;
						UIElement ribbonElement = mainElement != null ? mainElement.ElementFromPoint(ribbonPoint) : null;

						// Only turns over the ribbon area itself change tabs; elsewhere on the
						// ribbon container the wheel passes on.
						if (ribbonElement == null || ribbonElement.GetAncestor(typeof(RibbonAreaUIElement)) == null)
							break;

						// Scrolling down moves to the next tab, scrolling up to the previous one.
						Infragistics.Win.UltraWinTabs.ITabItem newTab;

						// Example: a delta of -120 selects the next visible tab and +120 the
						// previous one.
						if (wheelDelta < 0)
							newTab = this.Ribbon.TabManager.GetNextVisibleTabItem(this.Ribbon.SelectedTab, false);
						else
							newTab = this.Ribbon.TabManager.GetPreviousVisibleTabItem(this.Ribbon.SelectedTab, false);

						RibbonTab newRibbonTab = newTab as RibbonTab;

						// The designer's add-tab item is never selected, and true is returned even
						// when no tab changes so the wheel never reaches other controls once it is
						// over the ribbon area.
						if (newRibbonTab != null && newRibbonTab != this.Ribbon.DesignerAddTab)
							this.Ribbon.SelectedTab = newRibbonTab;

						return true;
					}

				case WM_SYSKEYDOWN:
				case WM_KEYDOWN:
					{
						// Keys go straight to the embedded control when the active container tool
						// holds focus.
						ControlContainerTool containerTool = this.ActiveTool as ControlContainerTool;

						if ( ToolbarsManagerUtilities.ContainsFocus( containerTool ) )
							return false;

						bool processedDuringPendingShow = false;

						// While key tips wait to appear after an Alt press, the first character of
						// any other key is handed to the key tip manager;
						// processedDuringPendingShow records this so the character is not
						// processed a second time further down.
						if (msg.WParam.ToInt32() != (int)Keys.Menu && this.HasRibbon)
						{
							if (this.Ribbon.HasKeyTipManager)
							{
								if (this.Ribbon.KeyTipManager.IsShowPending && null != this.currentKeyDownInfo && this.currentKeyDownInfo.Characters.Length > 0)
								{
									processedDuringPendingShow = this.Ribbon.KeyTipManager.ProcessKeyDuringPendingShow(this.currentKeyDownInfo.Characters[0]);
								}
							}
						}

						// We have to hide the tooltip because of the way the office look and feel works.
						// In that it uses a custom tooltip but it doesn't track key presses and go away.
						//
						if (this.EnforceOffice2007Resolution)
						{
							if (false == this.HasRibbon || false == this.Ribbon.HasKeyTipManager || false == this.Ribbon.KeyTipManager.DisplayingToolTip)
							{
								this.HideToolTip();
							}
						}

						// Track whether we had received an alt keydown before this key.
						bool lastAltKeyPending = this.altKeyPending;

						// Every key down clears altKeyPending and only the Menu branch sets it
						// again, so at key up it is still true only when Alt was released without
						// any other key pressed in between.
						this.altKeyPending = false;

						// The wParam of a key message holds the virtual-key code, whose values
						// match the Keys enumeration.
						int keyCode = (int)msg.WParam;

						switch (keyCode)
						{
							// Pressing Shift while Alt is held hides the key tips.
							case (int)Keys.ShiftKey:
								if ( this.HasRibbon == false || this.Ribbon.HasKeyTipManager == false )
									break;

								if ( (Control.ModifierKeys & Keys.Alt) == 0 )
									break;

								this.Ribbon.KeyTipManager.HideKeyTips();
								break;

							// Pressing Ctrl during the drag of a docked toolbar re-evaluates the
							// drag; while Alt is also held it hides key tips, but only at the top
							// container level 0.
							case (int)Keys.ControlKey:
								if ( this.toolbarBeingDragged != null && 
									this.toolbarBeingDragged.DockedPosition != DockedPosition.Floating )
								{
									this.OnDragToolbarMove(  );
								}

								if ( this.AreKeyTipsShown == false
									|| this.Ribbon.KeyTipManager.CurrentContainerLevel != 0 )
								{
									break;
								}

								if ( (Control.ModifierKeys & Keys.Alt) == 0 )
									break;

								this.Ribbon.KeyTipManager.HideKeyTips();
								break;

							// A lone Alt press is handled only on an active form; Alt combined
							// with Shift or Ctrl falls through unhandled.
							case (int)Keys.Menu:
								{
									if ( this.IsFormActiveInternal == false )
										break;

									// if the alt is pressed with the shift or control key let the normal checks take place
									if ( (Control.ModifierKeys & (Keys.Shift | Keys.Control)) != 0 )
										break;

									// With a popup other than the backstage open and no key tips
									// shown, Alt closes every popup, clears the active tool and
									// capture, leaves hotkey mode and swallows the key.
									if ( this.CurrentPopupControl != null && 
										!(this.CurrentPopupControl is BackStageViewControl) && 
										!this.AreKeyTipsShown )
									{
										this.PopupManager.CloseAllPopups( true );

										// make the toolbar not visible
										this.ActiveTool = null;
										this.ToolOwnerWithCapture = null;

										this.ExitHotkeyMode();

										return true;
									}

									this.altKeyPending = true;

									// With a visible ribbon, Alt schedules the key tips after a
									// delay (unless a tool is being edited) and hotkey mode is not
									// used.
									if ( this.HasRibbon && this.Ribbon.VisibleResolved )
									{
										if ( this.toolBeingEdited == null )
											this.Ribbon.KeyTipManager.ShowKeyTipsAfterDelay();

										break;
									}

									// Bit 30 of the lParam is set when the key was already down before this message.
									bool isFirstKeyDown = ((msg.LParam.ToInt32() >> 30) & 1) == 0;

									// Without a ribbon, a first (non-repeat) Alt press toggles
									// hotkey mode. Entering sets remainInHotkeyModeOnAltKeyUp so
									// the matching key up moves focus to the first menu item;
									// leaving clears it so the key up only finishes the exit.
									// Auto-repeat presses while not in hotkey mode enter it
									// without changing the flag.
									if ( this.isInHotkeyMode )
									{
										if ( isFirstKeyDown )
										{
											this.remainInHotkeyModeOnAltKeyUp = false;
											this.ExitHotkeyMode();
										}
									}
									else
									{
										if ( isFirstKeyDown )
											this.remainInHotkeyModeOnAltKeyUp = true;

										this.EnterHotkeyMode();
									}

									// The Alt key down itself is never swallowed, so the form
									// still receives it.
									return false;
								}

							// Escape first steps back through showing key tips; otherwise
							// ProcessEscapeKey's result decides whether the key is swallowed.
							case (int)Keys.Escape:
								if ( this.AreKeyTipsShown )
								{
									this.Ribbon.KeyTipManager.ProcessEscKey();
									return true;
								}

								return this.ProcessEscapeKey( true );

							// Navigation keys hide the key tips, then a matching tool shortcut
							// takes priority, and only then does navigation among tools run.
							case (int)Keys.Tab:
							case (int)Keys.Enter:
							case (int)Keys.Up:
							case (int)Keys.Down:
							case (int)Keys.Left:
							case (int)Keys.Right:
							case (int)Keys.Home:
							case (int)Keys.End:
							case (int)Keys.Prior:
							case (int)Keys.Next:
								this.HideRibbonKeyTips();

								if ( this.TryProcessShortcut( keyCode, Control.ModifierKeys ) )
									return true;

								return this.ProcessNavigationKey( (Keys)keyCode, true );

							case (int)Keys.Back:
							case (int)Keys.F1:
							case (int)Keys.F2:
							case (int)Keys.F3:
							case (int)Keys.F4:
							case (int)Keys.F5:
							case (int)Keys.F6:
							case (int)Keys.F7:
							case (int)Keys.F8:
							case (int)Keys.F9:
							case (int)Keys.F10:
							case (int)Keys.F11:
							case (int)Keys.F12:
								{
									// Backspace and function keys are ignored unless the owning
									// form is active.
									if ( this.IsFormActiveInternal == false )
										return false;

									Keys modifiers = Control.ModifierKeys;

									if ( this.TryProcessShortcut( keyCode, modifiers ) )
										return true;

									// Plain F10 not preceded by Alt: with a visible ribbon showing
									// key tips, hiding is deferred to the key up via
									// hideKeyTipsOnF10KeyUp; otherwise the tips are shown. Without
									// a ribbon it goes straight to toggling focus of the first
									// menu item.
									if ( !lastAltKeyPending && modifiers == Keys.None && keyCode == (int)Keys.F10 )
									{
										if ( this.HasRibbon && this.Ribbon.VisibleResolved )
										{
											if (this.AreKeyTipsShown)
											{
												// Don't hide the keytips until we receive the keyup.
												this.hideKeyTipsOnF10KeyUp = true;

												return true;
											}

											if (this.toolBeingEdited != null)
												return true;

											this.hideKeyTipsOnF10KeyUp = false;
											this.Ribbon.KeyTipManager.ShowKeyTips();
										}

										return this.ToggleFirstMenuItemFocus();
									}

									// The flag is consumed by the matching F10 key up or cleared
									// by the next mouse press.
									if ( !lastAltKeyPending && modifiers == Keys.Shift && keyCode == (int)Keys.F10 )
									{
										// When the shift+f10 is received, we'll flag that we recieved
										// it so that we can deal with the context menu key.
										this.contextMenuShiftF10KeyPending = true;
									}

									// Ctrl+F1 flips the ribbon's minimized state, except when the
									// ribbon is in auto-hide display mode.
									if ( modifiers == Keys.Control && keyCode == (int)Keys.F1 &&
										this.HasRibbon && this.Ribbon.VisibleResolved &&
										this.Ribbon.DisplayModeResolved != RibbonDisplayMode.AutoHide )
									{							
										this.Ribbon.IsMinimized_Legacy = !this.Ribbon.IsMinimized_Legacy;
										return true;
									}

									// dont eat alt+F4 because this should close the window
									if	( (modifiers & Keys.Alt) == Keys.Alt && 0 == ( modifiers & Keys.Control) &&
										keyCode == (int)Keys.F4 )
									{
										return false;
									}

									// Any other function key, or Backspace, is swallowed or passed
									// on as ShouldKeyMessageBeEaten decides.
									return this.ShouldKeyMessageBeEaten();
								}

							default:
								{
									// Space is skipped when there is no character information,
									// when it produced two or more characters, or when it just hid
									// the key tips; skipping ends in return false, so the space is
									// not swallowed.
									if ( keyCode == (int)Keys.Space )
									{
										if ( this.currentKeyDownInfo == null || this.currentKeyDownInfo.Characters.Length >= 2 )
											break;

										if ( this.HideRibbonKeyTips() )
											break;
									}

									if ( this.IsFormActiveInternal == false )
										break;

									// While a tool owns capture, a popup is open or key tips are
									// shown, typed characters go to the key tips or to mnemonics
									// before shortcuts are tried.
									if ( this.ToolOwnerWithCapture != null || this.CurrentPopupControl != null || this.AreKeyTipsShown )
									{
										if ( this.ToolBeingEdited == null && this.currentKeyDownInfo != null && this.currentKeyDownInfo.Characters.Length > 0 )
										{
											if ( this.AreKeyTipsShown )
											{
												// The first character was already handled while the key tips were pending.
												int startIndex = processedDuringPendingShow ? 1 : 0;

												// Example: characters "ab" with the 'a' already
												// handled during the pending show start at index 1,
												// so only 'b' reaches ProcessKey.
												for ( int index = startIndex; index < this.currentKeyDownInfo.Characters.Length; index++ )
													this.Ribbon.KeyTipManager.ProcessKey( this.currentKeyDownInfo.Characters[index] );

												return true;
											}

											bool mnemonicProcessed = false;

											// Every character is offered as a mnemonic; a match
											// does not stop the loop, and any single match
											// swallows the key.
											for ( int index = 0; index < this.currentKeyDownInfo.Characters.Length; index++ )
											{
												if ( this.ProcessMnemonic( this.currentKeyDownInfo.Characters[index] ) )
													mnemonicProcessed = true;
											}

											if ( mnemonicProcessed )
												return true;
										}
									}

									Keys modifiers = Control.ModifierKeys;

									// Alt with HanjaMode, or Alt with a numpad digit, hides the
									// key tips so the key combination can reach its normal
									// handler.
									if ( modifiers == Keys.Alt && keyCode == (int)Keys.HanjaMode )
										this.Ribbon.KeyTipManager.HideKeyTips();

									if ( modifiers == Keys.Alt && keyCode >= (int)Keys.NumPad0 && keyCode <= (int)Keys.NumPad9 )
									{
										if ( this.AreKeyTipsShown )
											this.Ribbon.KeyTipManager.HideKeyTips();
									}

									if ( this.TryProcessShortcut( keyCode, modifiers ) )
										return true;

									// A key following an Alt press that is not a tool shortcut
									// passes through to the form.
									if ( lastAltKeyPending )
										return false;

									if ( modifiers == Keys.None && keyCode == (int)Keys.Space && this.ProcessNavigationKey( (Keys)keyCode, true ) )
										return true;

									if ( modifiers == Keys.Shift && keyCode == (int)Keys.F10 )
									{
										this.contextMenuShiftF10KeyPending = true;
										break;
									}

									// The Apps key flags a pending context menu; if the topmost
									// popup's agent has a source control, hotkey mode is entered.
									// The key is not swallowed.
									if ( modifiers == Keys.None && keyCode == (int)Keys.Apps )
									{
										this.contextMenuShiftF10KeyPending = true;

										if ( this.PopupControls.Count > 0 )
										{
											PopupToolAgentBase agent = this.PopupControls[ 0 ].MenuAgent as PopupToolAgentBase;

											if ( agent != null && agent.SourceControl != null )
												this.EnterHotkeyMode();
										}

										break;
									}

									return this.ShouldKeyMessageBeEaten();
								}
						}
						break;
					}

				case WM_KEYUP:
				case WM_SYSKEYUP:
					{
						// Key releases reach the embedded control unchanged when the active
						// container tool holds focus.
						ControlContainerTool containerTool = this.ActiveTool as ControlContainerTool;

						if ( ToolbarsManagerUtilities.ContainsFocus( containerTool ) )
							return false;

						int keyCode = (int)msg.WParam;

						// An F10 release while key tips are shown is always swallowed; when the
						// key down deferred the work, focus is toggled and the tips are hidden
						// here.
						if ( keyCode == (int)Keys.F10 && this.AreKeyTipsShown )
						{
							if (this.hideKeyTipsOnF10KeyUp)
							{
								this.ToggleFirstMenuItemFocus();
								this.Ribbon.KeyTipManager.HideKeyTips();
							}
							return true;
						}
					
						// Swallows the F10 release that completes a Shift+F10 press and clears the
						// flag.
						if ( this.contextMenuShiftF10KeyPending && keyCode == (int)Keys.F10 )
						{
							this.contextMenuShiftF10KeyPending = false;
							return true;									
						}

						if ( this.altKeyPending )
						{
							this.altKeyPending = false;
				
							// Alt released with no other key in between. With a visible ribbon
							// this hides shown key tips, closing ribbon popups when hiding
							// succeeded, or, when the ribbon lacks focus, shows the tips (dropping
							// down an auto-hide ribbon first); focus is then toggled and the key
							// swallowed.
							if ( keyCode == (int)Keys.Menu )
							{
								if ( this.HasRibbon && this.Ribbon.VisibleResolved )
								{
									if (this.AreKeyTipsShown)
									{
										if (this.Ribbon.KeyTipManager.TryHideKeyTips())
										{
											// Hide the popups when the focus moves away from
											// the ribbon since the popups are floating.
											//
											this.Ribbon.CloseAllPopups();
										}
									}

									// If the ribbon does not already have focus, we need to 
									// give it focus since it is the first time it can appear.
									//
									else if ( this.ObjectWithFocus != this.Ribbon )
									{
										if (this.toolBeingEdited != null)
											return true;

										Ribbon ribbon = this.Ribbon;
										RibbonDisplayMode displayMode = ribbon.DisplayModeResolved;
										bool isPopupOpen = ribbon.IsAutoHidePopupOpen;

										// If auto hide mode is in effect and the popup is not 
										// already displayed, then we'll drop the popup down so 
										// that they are able to view it.
										//
										if (displayMode == RibbonDisplayMode.AutoHide && false == isPopupOpen)
										{
											ribbon.DropDown();
										}

										ribbon.KeyTipManager.ShowKeyTips();
									}

									this.ToggleFirstMenuItemFocus();
									return true;
								}

								// Without a ribbon, a release that was not meant to keep hotkey
								// mode exits it and swallows the key only if hotkey mode was still
								// active at that moment.
								if (this.remainInHotkeyModeOnAltKeyUp == false)
								{
									bool returnValue = this.IsInHotkeyMode;
									this.ExitHotkeyMode(false);
									return returnValue;
								}

								if ( this.ActiveTool != null )
									this.ActiveTool.HideToolTip( );

								// Let the form handle the alt key when it has a menu or main menu strip.
								Form form = this.DockWithinContainer as Form;

								if (form != null)
								{
									if ( form.Menu != null || form.MainMenuStrip != null )
									{
										return false;
									}
								}

								// Otherwise the Alt release moves focus to, or away from, the
								// first menu item, and that result decides whether the key is
								// swallowed.
								return this.ToggleFirstMenuItemFocus();
							}
						}

						// When the ctrl-key is released, update a floating toolbar being dragged.
						if ( keyCode == (int)Keys.ControlKey && this.toolbarBeingDragged != null &&
							this.toolbarBeingDragged.DockedPosition == DockedPosition.Floating )
						{
							// Releasing Ctrl during the drag of a floating toolbar re-evaluates
							// the drag.
							this.OnDragToolbarMove(  );
						}
                    
						break;
					}

				case WM_CONTEXTMENU:
					// A context menu request is swallowed while the topmost popup's agent has no
					// source control.
					if ( this.PopupControls.Count > 0 )
					{
						PopupToolAgentBase popupAgent = this.PopupControls[ 0 ].MenuAgent as PopupToolAgentBase;

						if ( popupAgent != null && null == popupAgent.SourceControl )
							return true;
					}
					break;
			}

			return false;
		}

		#endregion PreFilterMessage

		#region InstallHook

		/// <summary>
		/// The hook is only installed when the container is a Form; any exception from the native
		/// install is caught and reported as false.
		/// </summary>
		private bool InstallHook( )
		{
			System.Windows.Forms.Form theForm = dockWithinContainer as System.Windows.Forms.Form;

			if ( null == theForm )
				return false;

			try
			{
				this.InstallHookUnsafe( );
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion InstallHook

		#region RemoveHook

		/// <summary>
		/// Exceptions are swallowed so that HookProc and the thread-exit handler can always call
		/// this.
		/// </summary>
		private void RemoveHook( )
		{
			try
			{
				this.RemoveHookUnsafe( );
			}
			catch
			{
			}
		}

		#endregion RemoveHook

		#region InstallHookUnsafe

		/// <summary>
		/// Installs a WH_CALLWNDPROC hook for the current thread, which sees each message sent to
		/// the thread's windows before their window procedure runs. The work is done under
		/// HookSyncObject and any earlier hook is removed first, so only one handle is held at a
		/// time.
		/// </summary>
		private void InstallHookUnsafe( )
		{
			const int WH_CALLWNDPROC = 4;

			System.Threading.Monitor.Enter( HookSyncObject );

			try
			{
				if ( this.hookHandle != IntPtr.Zero )
					this.RemoveHookUnsafe( );

				// The delegate is kept in a field so it stays reachable while native code holds a
				// pointer to it.
				if ( this.hookCallBack == null )
					this.hookCallBack = new NativeWindowMethods.HookProc( this.HookProc );

				// Removing the hook on thread exit keeps a hook from outliving its thread;
				// RemoveHookUnsafe removes this subscription together with the handle.
				Application.ThreadExit += new EventHandler( this.OnApplicationThreadExit );

				int currentThreadId = NativeWindowMethods.GetCurrentThreadIdApi( );
				this.hookHandle = NativeWindowMethods.SetWindowsHookExApi( WH_CALLWNDPROC, this.hookCallBack, IntPtr.Zero, currentThreadId );
			}
			finally
			{
				System.Threading.Monitor.Exit( HookSyncObject );
			}
		}

		#endregion InstallHookUnsafe

		#region RemoveHookUnsafe

		/// <summary>
		/// Does nothing when no hook is held, so repeated calls are harmless. Unsubscribing with a
		/// new delegate instance works because delegate equality compares target and method.
		/// </summary>
		private void RemoveHookUnsafe( )
		{
			System.Threading.Monitor.Enter( HookSyncObject );

			try
			{
				if ( this.hookHandle != IntPtr.Zero )
				{
					Application.ThreadExit -= new EventHandler( this.OnApplicationThreadExit );
					NativeWindowMethods.UnhookWindowsHookExApi( this.hookHandle );
					this.hookHandle = IntPtr.Zero;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit( HookSyncObject );
			}
		}

		#endregion RemoveHookUnsafe

		#region HookProc

		/// <summary>
		/// lParam points to a CWPSTRUCT describing the sent message. The hook waits for the
		/// container form's first WM_NCCALCSIZE whose wParam is zero, meaning lParam holds a plain
		/// RECT, reacts to it once, then removes itself; every other message passes to the next
		/// hook unchanged.
		/// </summary>
		private IntPtr HookProc( int ncode, IntPtr wParam, IntPtr lParam )
		{
			const int WM_NCCALCSIZE = 0x0083;

			NativeWindowMethods.CWPSTRUCT win32Message = ( NativeWindowMethods.CWPSTRUCT ) Marshal.PtrToStructure( lParam, typeof( NativeWindowMethods.CWPSTRUCT ) );

			if ( win32Message.message == WM_NCCALCSIZE && win32Message.wParam == IntPtr.Zero )
			{
				Form fm = ToolbarsManagerUtilities.ControlFromHandle( win32Message.hwnd ) as Form;

				if (fm != null && fm == this.dockWithinContainer)
				{
					if ( Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard != this.FormDisplayStyleResolved )
					{
						this.CheckIfFormSubclasserNeeded();

						// Synchronize the resolved style after the CreateParams are 
						// finalized because things like CreateParams.Style and 
						// CreateParams.ExStyle can change without raising any events
						this.dockWithinContainer.BeginInvoke(new SynchronizeFormDisplayStyleDelegate(this.SynchronizeFormBorderStyle), new object[] { false });
					}

					// The next hook is called before RemoveHook so hookHandle is still valid for
					// CallNextHookEx.
					IntPtr result = NativeWindowMethods.CallNextHookExApi(this.hookHandle, ncode, wParam, lParam);

					// Now that we have hooked, we don't need any more messages
					this.RemoveHook();

					return result;
				}
			}

			return NativeWindowMethods.CallNextHookExApi(this.hookHandle, ncode, wParam, lParam);
		}

		#endregion HookProc

		#region OnApplicationThreadExit

		private void OnApplicationThreadExit( object sender, EventArgs e )
		{
			this.RemoveHook();
		}

		#endregion OnApplicationThreadExit

		#region HookGlowManager

		/// <summary>
		/// Keeps the glow manager matched to the container: one belonging to a different form is
		/// discarded, a Form container with glow borders gets one (created on first need), and in
		/// every other case it is disposed.
		/// </summary>
		private void HookGlowManager()
		{
			// Discard a glow manager that belongs to a different form.
			if (this.glowManager != null && this.glowManager.FormToShadow != this.dockWithinContainer)
			{
				this.glowManager.Dispose();
				this.glowManager = null;
			}

			if (this.HasGlowBorders)
			{
				Form form = this.dockWithinContainer as Form;

				if (form != null)
				{
					if (this.glowManager == null)
					{
						this.glowManager = new FormGlowManager(form);
						this.glowManager.HideOnNonActiveForm = true;
					}

					// Rounded sizable maps to True, the two rounded fixed styles to False and
					// Standard to Default; other styles leave IsFormSizable unchanged.
					switch (this.FormDisplayStyleResolved)
					{
						case FormDisplayStyle.RoundedSizable:
							this.glowManager.IsFormSizable = DefaultableBoolean.True;
							break;

						case FormDisplayStyle.RoundedFixed:
						case FormDisplayStyle.RoundedFixedDialog:
							this.glowManager.IsFormSizable = DefaultableBoolean.False;
							break;

						case FormDisplayStyle.Standard:
							this.glowManager.IsFormSizable = DefaultableBoolean.Default;
							break;
					}

					return;
				}
			}

			if (this.glowManager != null)
			{
				this.glowManager.Dispose();
				this.glowManager = null;
			}
		}

		#endregion HookGlowManager

		#region LoadComponentSettingsFromBinaryHelper

		/// <summary>
		/// Null or empty binary data returns false without loading; otherwise the bytes are copied
		/// into a stream rewound to position 0, and any exception from LoadFromBinary also yields
		/// false so the caller can try XML.
		/// </summary>
		private bool LoadComponentSettingsFromBinaryHelper()
		{
			bool loaded = false;
			byte[] binaryData = this.Settings.BinaryData;

			if (binaryData != null && binaryData.Length != 0)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					stream.Write(binaryData, 0, binaryData.Length);
					stream.Position = 0;

					try
					{
						this.LoadFromBinary(stream);
						loaded = true;
					}
					catch
					{
					}
				}
			}

			return loaded;
		}

		#endregion LoadComponentSettingsFromBinaryHelper

		#endregion Private Methods

		#region Literals

		/// <summary>
		/// Each literal is looked up in the localized resources by its key every time it is read.
		/// </summary>
		internal static string AddRemoveButtonsLiteral
		{
			get { return Shared.SR.GetString("AddRemoveButtons"); }
		}

		internal static string ResetToolbarLiteral
		{
			get { return Shared.SR.GetString("ResetToolbar"); }
		}

		internal static string CustomizeLiteral
		{
			get { return Shared.SR.GetString("Customize"); }
		}

		internal static string LockToolbarsLiteral
		{
			get { return Shared.SR.GetString("LockToolbars"); }
		}

		internal static string AddToQatLiteral
		{
			get { return Shared.SR.GetString("AddToQuickAccessToolbar"); }
		}

		internal static string AddToQatLiteralToolTip
		{
			get { return Shared.SR.GetString("AddToQuickAccessToolbarToolTip"); }
		}

		internal static string AddGalleryToQatLiteral
		{
			get { return Shared.SR.GetString("AddGalleryToQuickAccessToolbar"); }
		}

		internal static string RemoveFromQatLiteral
		{
			get { return Shared.SR.GetString("RemoveFromQuickAccessToolbar"); }
		}

		internal static string RemoveFromQatLiteralToolTip
		{
			get { return Shared.SR.GetString("RemoveFromQuickAccessToolbarToolTip"); }
		}

		internal static string QatAboveRibbonLiteral
		{
			get { return Shared.SR.GetString("QuickAccessToolbarAboveRibbon"); }
		}

		internal static string QatBelowRibbonLiteral
		{
			get { return Shared.SR.GetString("QuickAccessToolbarBelowRibbon"); }
		}

		internal static string CustomizeQatAboveRibbonLiteral
		{
			get { return Shared.SR.GetString("QuickAccessToolbarAboveRibbonCustomize"); }
		}

		internal static string CustomizeQatBelowRibbonLiteral
		{
			get { return Shared.SR.GetString("QuickAccessToolbarBelowRibbonCustomize"); }
		}

		internal static string MinimizeRibbonLiteral
		{
			get { return Shared.SR.GetString("MinimizeRibbon"); }
		}

		internal static string CustomizeTheRibbonLiteral
		{
			get { return Shared.SR.GetString("CustomizeTheRibbon"); }
		}

		internal static string CustomizeQATLiteral
		{
			get { return Shared.SR.GetString("CustomizeQAT"); }
		}

		internal static string MoreCommandsLiteral
		{
			get { return Shared.SR.GetString("MoreCommands"); }
		}

		#endregion Literals

		#region IPersistComponentSettings

		/// <summary>
		/// Loads the component's settings, falling back to the other storage format if the preferred one has no usable data.
		/// </summary>
		public void LoadComponentSettings()
		{
			// Nothing is loaded at design time. useBinary starts as true, so any format other than
			// Xml prefers binary.
			if (this.DesignMode)
				return;

			bool useBinary = true;

			switch (this.saveSettingsFormat)
			{
				case Infragistics.Win.SaveSettingsFormat.Binary:
					useBinary = true;
					break;
				case Infragistics.Win.SaveSettingsFormat.Xml:
					useBinary = false;
					break;
			}

			if (useBinary)
			{
				// Each format falls back to the other when its helper reports no usable data: with
				// the Xml format and no XML settings, the binary data is tried next.
				if (!this.LoadComponentSettingsFromBinaryHelper())
					this.LoadComponentSettingsFromXmlHelper();
			}
			else
			{
				if (!this.LoadComponentSettingsFromXmlHelper())
					this.LoadComponentSettingsFromBinaryHelper();
			}
		}

		/// <summary>
		/// Resets the component's stored settings.
		/// </summary>
		public void ResetComponentSettings()
		{
			this.Settings.Reset();
		}

		/// <summary>
		/// Saves the component's settings in the configured format.
		/// </summary>
		public void SaveComponentSettings()
		{
			// Nothing is saved at design time; the format choice mirrors LoadComponentSettings.
			if (this.DesignMode)
				return;

			// The stream lives only for this call and is disposed after the helper has written to
			// it.
			using (MemoryStream stream = new MemoryStream())
			{
				bool useBinary = true;

				switch (this.saveSettingsFormat)
				{
					case Infragistics.Win.SaveSettingsFormat.Binary:
						useBinary = true;
						break;
					case Infragistics.Win.SaveSettingsFormat.Xml:
						useBinary = false;
						break;
				}

				if (useBinary)
					this.SaveComponentSettingsAsBinaryHelper(stream);
				else
					this.SaveComponentSettingsAsXmlHelper(stream);
			}
		}

		#endregion IPersistComponentSettings

		#region Extended Properties

		/// <summary>
		/// Gets/Sets a value indicating whether the UltraToolbarsManager saves its settings.
		/// </summary>
		/// <seealso cref="SettingsKey"/>
		[ DefaultValue( false )]
		[Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_P_SaveSettings")]
		[Infragistics.Shared.LocalizedCategory("LC_Serialization")]
		public bool SaveSettings
		{
			get
			{
				return saveSettings;
			}
			set
			{
				// Only stores the flag; no other state changes when it is set.
				if (saveSettings != value)
					saveSettings = value;
			}
		}

		/// <summary>
		/// Gets/Sets the unique value used by the component to distinguish customization data.
		/// </summary>
		/// <seealso cref="SaveSettings"/>
		[Infragistics.Shared.LocalizedDescription("LD_UltraToolbarsManager_P_SettingsKey")]
		[Infragistics.Shared.LocalizedCategory("LC_Serialization")]
		public String SettingsKey
		{
			get
			{
				return this.settingsKey;
			}
			set
			{
				this.settingsKey = value;
			}
		}

		#endregion Extended Properties

		#region IValidatorClient interface implementation

		/// <summary>
		/// Returns true.
		/// </summary>
		bool IValidatorClient.IsValidatorSupported
		{
			get
			{
				return true;
			}
		}

		#endregion IValidatorClient interface implementation

		#region IHandleUserPreferenceChanged interface implementation

		void IHandleUserPreferenceChanged.OnUserPreferenceChanged( object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e )
		{
			// Forwards to the manager's own OnUserPreferenceChanged with the same arguments.
			OnUserPreferenceChanged( sender, e );
		}

		#endregion IHandleUserPreferenceChanged interface implementation

		#region BackStage Metrics

		internal BackStageMenuMetrics BackStageMetrics
		{
			get
			{
				// Created on first access and then reused for the manager's lifetime.
				if (this.backStageMenuMetrics == null)
					this.backStageMenuMetrics = new BackStageMenuMetrics(this);

				return this.backStageMenuMetrics;
			}
		}

		internal BackStageNavigationMenuMetrics BackStageNavigationMenuMetrics
		{
			get
			{
				// Created on first access and then reused for the manager's lifetime.
				if (this.backStageNavigationMenuMetrics == null)
					this.backStageNavigationMenuMetrics = new BackStageNavigationMenuMetrics(this);

				return this.backStageNavigationMenuMetrics;
			}
		}

		#endregion BackStage Metrics

		#region TouchMetricsEnabledResolved

		internal bool TouchMetricsEnabledResolved
		{
			get
			{
				// An explicit True or False in touchEnabled always wins over the touch provider.
				if (this.touchEnabled != DefaultableBoolean.Default)
					return this.touchEnabled == DefaultableBoolean.True;

				// Cache the value reported by the touch provider.
				if (this.cachedTouchProviderTouchEnabled == DefaultableBoolean.Default)
				{
					// The provider is queried only once; for example, if it reports true the cache
					// becomes True and later reads skip the query even if the container changes.
					this.cachedTouchProviderTouchEnabled = Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(this.dockWithinContainer)
						? DefaultableBoolean.True
						: DefaultableBoolean.False;
				}

				return this.cachedTouchProviderTouchEnabled == DefaultableBoolean.True;
			}
		}

		#endregion TouchMetricsEnabledResolved
	}
}
