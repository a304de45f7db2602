using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
		#region UltraExplorerBarEmbeddableEditorOwner


    /// <summary>
    /// Embeddable editor owner used by the UltraExplorerBar to display and edit the text of its items and groups.
    /// </summary>
    public class UltraExplorerBarEmbeddableEditorOwner : EmbeddableEditorOwnerBase 
        {

        #region Private Members


        /// <summary>
        /// Called by an editor when it checks to see with to show an ink button. Override this if you need to customize when
        /// ink buttons show.
        /// </summary>
        /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
        public override ShowInkButton GetShowInkButton(Object ownerContext)
        {
            // Default is a sentinel meaning the item or group has no opinion; it is replaced by
            // the base class answer at the end, never returned as is.
            ShowInkButton showInkButton = ShowInkButton.Default;

            // Any context that is neither an item nor a group, such as a header UI element, gets
            // Never rather than falling back to the base class.
            if (ownerContext is UltraExplorerBarItem)
            {
                UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                showInkButton = item.SettingsResolved.ShowInkButton;
            }
            else if (ownerContext is UltraExplorerBarGroup)
            {
                UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                showInkButton = group.SettingsResolved.ShowInkButton;
            }
            else
                return ShowInkButton.Never;

            // Only an explicit per-item or per-group setting wins; Default defers to the base
            // class so a global rule still applies.
            if (showInkButton != ShowInkButton.Default)
                return showInkButton;

            return base.GetShowInkButton(ownerContext);
        }
        
        /// <summary>
        /// Set once in the constructor and never reassigned, so every member below can dereference
        /// it without a null check.
        /// </summary>
        private UltraExplorerBar explorerBar;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraExplorerBarEmbeddableEditorOwner class.
        /// </summary>
		public UltraExplorerBarEmbeddableEditorOwner(UltraExplorerBar explorerBar) 
		{
			// A null bar is rejected here because almost every override dereferences this field
			// without checking it.
			if ( explorerBar == null )
				throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_0") );

            
            this.explorerBar = explorerBar;
		}
		#endregion //Constructor

        #region Methods

        #region Base Class Overrides

            #region GetComponentRole

            /// <summary>
            /// Returns the ComponentRole object based on the component's States and chosen Style. 
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
            public override Infragistics.Win.AppStyling.ComponentRole GetComponentRole(object ownerContext)
            {
                // The same role is returned for every context, so items and group headers share
                // one app-styling role.
                return this.explorerBar.ComponentRole;
            }

            #endregion GetComponentRole

            #region GetControl

            /// <summary>
            /// Returns the control associated with the editor.
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
            /// <returns>A control</returns>
            public override Control GetControl (object ownerContext)
            {
                // When the navigation pane flyout is visible, the flyout container has to be
                // used so that the editor embeddable element can work.
                // 
                if ( this.explorerBar.IsNavigationPaneFlyoutVisible )
                    return this.explorerBar.NavigationPaneExpansionManager.FlyoutContainerControl;

                // Outside the flyout, editors are hosted directly on the bar, so coordinates and
                // focus are relative to the bar.
                return this.explorerBar;
            }

            #endregion GetControl

            #region GetDataType

            /// <summary>
            /// Returns the underlying data type
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override System.Type GetDataType( object ownerContext )
			{
				// Text of items and groups is always edited as a string, whatever the owner
				// context.
				return typeof( string );
			}
            #endregion GetDataType

            #region GetMaxLines

			/// <summary>
			/// Returns the maxlines for this element
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			/// <param name="maxLines">Receives the maximum number of lines.</param>
			public override bool GetMaxLines( object ownerContext, out int maxLines )
            {
                // The out value must be assigned on every path; zero is what callers see when
                // false is returned.
                maxLines = 0;

                if (ownerContext is UltraExplorerBarItem)
                {
                    UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                    maxLines = item.SettingsResolved.MaxLines;
                    // Returning true tells the editor to honour maxLines, even when the resolved
                    // value is zero or one.
                    return true;
                }
                else if (ownerContext is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                    maxLines = group.SettingsResolved.MaxLines;
                    return true;
                }

                // False means this owner gives no line limit for the context and the editor uses
                // its own default.
                return false;
            }

            #endregion GetMaxLines

            #region GetValue

            /// <summary>
            /// Returns the actual value used by the editor
            /// </summary>
            public override Object GetValue(Object ownerContext)
            {
                if (ownerContext is UltraExplorerBarItem)
                {
                    UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                    return item.Text;
                }
                else if (ownerContext is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                    return group.Text;
                }
                
                // Unknown contexts show an empty string instead of null, which matches IsNullable
                // returning false.
                return string.Empty;
            }

			#endregion GetValue

            #region IsEnabled

            /// <summary>
            /// Returns whether the control is enabled
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override bool IsEnabled( object ownerContext )
			{
                if (ownerContext is UltraExplorerBarItem)
                {
                    UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                    // Items use their resolved settings, while groups use EnabledResolved; the two
                    // are resolved differently.
                    return item.SettingsResolved.Enabled;
                }
                else if (ownerContext is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                    return group.EnabledResolved;
                }

				// Contexts that are neither item nor group are treated as enabled.
				return true;
			}

			#endregion IsEnabled

            #region IsNullable

            /// <summary>
            /// Returns whether this element's value is nullable
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override bool IsNullable( object ownerContext )
			{
				// The value is never null for this owner; GetValue falls back to an empty string
				// for unknown contexts.
				return false;
			}

			#endregion IsNullable

            #region ResolveAppearance

            /// <summary>
			/// Called by an px.embeddableeditorbase derived object when it needs to
            /// have the owner resolve the appearance for a given UI element.
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			/// <param name="appearance">Reference to a data in which property values
			/// are to be exchanged with the owner. This may either be the appearance of the
			/// owner itself or a sub-object, depending on the implementation. To determine the
			/// actual object, the owner must of the owner must cache some kind of data in it's
			/// implementation of ResolveAppearance that it can subsequently use back in the
			/// ApplyAppearanceToEditingControl method.</param>
			/// <param name="requestedProps">Specifies one or more AppearanceProp values
			/// indicating what properties of the appearance object are being requested by
			/// the editor.</param> 
			/// <param name="area">The area to resolve from.</param> 
			/// <param name="hotTracking">Indicates whether the element is requesting the hot
			/// tracking appearance. This is a convenience that is the same as specifying
			/// UIElementState.HotTracking.</param> 
            /// <param name="customArea">The name of the custom area to resolve from, if area == .custom</param> 
            /// <returns>Returns true if the appearance was resolved. Otherwise, returns false and indicates 
            /// that the default behavior (or colors) should be used.</returns>
            /// <remarks>
            /// <p>This method is called before each paint operation to allow the owner to resolve any applicable 
            /// appearance data. The embeddable UIElement will only query for the specific properties indicated 
            /// in the requestedProps parameter. The AppearancePropFlags enumeration value specified by that 
            /// parameter can consist of any combination of bit flags, and acts as a bit mask specifying which 
            /// appearance properties are being requested.</p>
            /// <p>The ResolveAppearance method is typically the central location where your code will resolve 
            /// and cache appearance data for use by the editor. When the ApplyAppearanceToEditingControl 
            /// method is subsequently called, the editor will specify a reference to an AppearanceData structure, 
            /// which is the same object passed in to this method. You can use this to pass the object that was 
            /// ultimately resolved ether back to the editor. (Or you can indicate that you've resolved the 
            /// appearance data to a structure with the AppearanceData type in cache that is available to 
            /// the  ApplyAppearanceToEditingControl method).</p>
            /// <p>You should check the hotTracking and customArea parameters and use them appropriately when 
            /// resolving the data - if hotTracking is true, you should be sure to resolve any appearance 
            /// information that is specific to the element when the mouse hovers over it. The same holds 
            /// true for the area - there are five enumerated areas, 
            /// <see cref="Infragistics.Win.EmbeddableEditorArea"/>, and while the editor will only ever 
            /// choose one of these areas it resolves for, your code should resolve as much data as it can. 
            /// Generally speaking, even if you're only implementing a custom editor for one part of your 
            /// object (such as the button area) you should, if possible, handle all five values of the area 
            /// enumeration and return the correct appearance data for each one, possibly including custom 
            /// areas as well.</p>
            /// </remarks>
            public override bool ResolveAppearance( object ownerContext,
				ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
				EmbeddableEditorArea area, bool hotTracking, string customArea )
			{
                // Only the default and text areas are resolved; every other area returns false so
                // the editor uses its own defaults.
                if ((area == EmbeddableEditorArea.Default) ||
                    (area == EmbeddableEditorArea.Text))
                {
                    // Decides below whether the background is made transparent; it stays false for
                    // contexts that are not items or groups.
                    bool isInEditMode = false;

                    if (ownerContext is UltraExplorerBarItem)
                    {
                        UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                        item.ResolveAppearance(ref appearance, ref requestedProps);
                        isInEditMode = item.IsInEditMode;
                    }
                    else if (ownerContext is UltraExplorerBarGroup)
                    {
                        UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;

                        // In the Outlook navigation pane style a selected group forces its
                        // selected look even when the other flags would not.
                        bool forceSelectedProps = this.explorerBar != null && this.explorerBar.IsOutlookNavigationPaneStyle && group != null && group.Selected;

                        // The header appearance depends on edit, hot-track, active and selected
                        // state, so all of them are passed in.
                        group.ResolveHeaderAppearance(ref appearance, ref requestedProps,
                            group.IsInEditMode, group.IsHeaderHotTracking,
                            group.Active,
                            group.Selected,
                            group.IsDisplayingLargeHeaderImages, forceSelectedProps);

                        // Read after resolving so the transparency step below uses the same edit
                        // state the header was resolved with.
                        isInEditMode = group.IsInEditMode;
                    }
                    else
                        return false;

                    // Clear the image and image background settings that may have been resolved above
                    // for the Text area. We don't want those appearance properties applied to the editor control.
                    //
                    appearance.Image = null;
                    // Removing the flag as well as nulling the value stops later resolution from
                    // filling the image back in.
                    requestedProps &= ~AppearancePropFlags.Image;
                    appearance.ImageBackground = null;
                    requestedProps &= ~AppearancePropFlags.ImageBackground;
                    appearance.ImageBackgroundDisabled = null;
                    requestedProps &= ~AppearancePropFlags.ImageBackgroundDisabled;

					// Outside edit mode the text paints over the item or header background, so a
					// solid fill would hide that background.
					if ( ! isInEditMode )
					{
						// If not in edit mode make the background transparent.
						// 
						appearance.BackColorAlpha = Alpha.Transparent;
						// The flag is cleared so the transparent alpha set above is not
						// overwritten by later resolution.
						requestedProps &= ~AppearancePropFlags.BackColorAlpha;
					}

					// True tells the editor these values are final for the text area.
					return true;
                }

                // Areas other than default and text, such as buttons, are left to the editor.
                return false;
            }

			#endregion ResolveAppearance

            #region ShouldDrawFocus

            /// <summary>
			/// Called by the UI elements after they have finished drawing themselves and their appearances to indicate that 
			/// the focus rect should be drawn. An object implementing this interface and indicating that the focus needs to 
			/// be drawn (by returning true) will have the focus rect drawn in it's clip region.
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			/// <returns>True if the focus rect should be drawn; otherwise false.</returns>
            public override bool ShouldDrawFocus( object ownerContext )
            {                
                // We know that when the user presses tab, that passes focus to our group header. And when this happens, 
                // we should not draw the focus rect since that would be confusing to the user because we are not yet 
                // able to handle arrows or some other keys, to navigate about, since that's not what we allow to set
                // focus to our group header.
                //
                return false;
			}

			#endregion ShouldDrawFocus

			#region IsMultiLine

			/// <summary>
			/// Returns whether the element is multi-lined
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
            public override bool IsMultiLine( object ownerContext )
            {
                // Multi-line means more than one line; a MaxLines of 0 or 1 gives a single-line
                // editor.
                if (ownerContext is UltraExplorerBarItem)
                {
                    UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                    return item.SettingsResolved.MaxLines > 1;
                }
                else if (ownerContext is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                    return group.SettingsResolved.MaxLines > 1;
                }
                
                return false;
            }

			#endregion IsMultiLine

			#region IsReadOnly

			/// <summary>
			/// Returns whether the element is read only
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
            public override bool IsReadOnly( object ownerContext )
            {
                // Only a header UI element context is read-only; item and group contexts stay
                // editable here.
                if (ownerContext is UltraExplorerBarGroupHeaderUIElement)
                    return true;

                return false;
            }

			#endregion IsReadOnly

            #region GetBorderStyle

            /// <summary>
            /// Called by the ValueUIElement and the PasteFromClipboard method to determine the appropriate 
            /// borderStyle to use when entering edit mode for a given owner context. 
            /// </summary>
            /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
            /// <param name="borderStyle">BorderStyle the editor will have when visible.</param>
            public override bool GetBorderStyle( object ownerContext, out 
                                                Infragistics.Win.UIElementBorderStyle borderStyle )
            {
                // Every path must assign the out value; None is the fallback, including when false
                // is returned.
                borderStyle = UIElementBorderStyle.None;

				if ( ownerContext is UltraExplorerBarItem )
                {
                    UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                    // The solid border appears only while an item is being renamed; an item at
                    // rest draws without a border.
                    if ( item.IsInEditMode )
						borderStyle = UIElementBorderStyle.Solid;
                }
                else if ( ownerContext is UltraExplorerBarGroup ||
						  ownerContext is UltraExplorerBarGroupHeaderUIElement )
				{
					// Header is never in edit mode though set up in a generic way..
					// 
					borderStyle = UIElementBorderStyle.None;
				}
				else
					return false;
                		
				// True means the owner supplied a border style for this context, including the
				// None chosen for headers.
				return true;
            }

            #endregion GetBorderStyle

            #region GetDisplayStyle

			/// <summary>
			/// Called by the editor to determine how the object should be displayed (ie. Standard, Embedded, Card, etc.)
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
            {
				// Every context is drawn in the standard display style.
				return EmbeddableElementDisplayStyle.Standard;
            }

            #endregion GetDisplayStyle

            #region GetImageList

            /// <summary>
			/// Returns the imagelist object associated with the embeddable context
            /// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override ImageList GetImageList( object ownerContext )
			{
				// Editor images do not come from an image list; ResolveAppearance also clears the
				// image properties.
				return null;
			}

			#endregion GetImageList

            #region GetContextMenu

            /// <summary>
			/// Returns the context menu associated with the embeddable context
            /// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override ContextMenu GetContextMenu( object ownerContext )
			{
				// No context menu is given to the editor; the bar handles its own menus
				// separately.
				return null;
			}

			#endregion GetContextMenu

            #region GetImageTransparentColor

            /// <summary>
			/// Returns the transparency color associated with the embeddable context
            /// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override Color GetImageTransparentColor( object ownerContext )
			{
                // Images in every context use the bar's transparent colour.
                return this.explorerBar.ImageTransparentColor;
            }

			#endregion GetImageTransparentColor

            #region UseDefaultEditorCursor

			/// <summary>
			/// Determines if the default cursor for the editor should be used verses the current one by default.
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override bool UseDefaultEditorCursor( object ownerContext )
			{
				// The editor keeps the current cursor and does not switch to its default one.
				return false;
			}

			#endregion UseDefaultEditorCursor

            #region EnterEditModeOnClick

			/// <summary>
			/// Indicates whether an element that responds to clicking should automatically enter edit mode when clicked upon.
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param>
			public override bool EnterEditModeOnClick( object ownerContext )
			{
                // Clicking never starts editing on its own; OnEditorMouseDown starts a rename for
                // items explicitly.
                return false;
			}

            #endregion EnterEditModeOnClick

            #region OnLeaveEditor

			/// <summary>
			/// Called when an embeddable editor associated with the owner is leaving edit mode.
			/// </summary>
			/// <param name="editor">The editor that is leaving edit mode.</param>
			public override void OnLeaveEditor( EmbeddableEditorBase editor )
			{
				// The bar can set this flag to stop the automatic exit below, for example while it
				// changes edit state itself.
				if(this.explorerBar.dontProcessOnLeaveEditor)
					return;

				// Exit edit mode automatically when the focus goes away.
				//
				if ( this.explorerBar.ActiveGroup != null && 
					this.explorerBar.ActiveGroup.IsInEditMode )
				{
					// The active group is checked first, so if both a group and an item report
					// edit mode only the group is exited.
					this.explorerBar.ActiveGroup.SettingsResolved.Editor.ExitEditMode( false, true );
				}
				else if ( this.explorerBar.ActiveItem != null &&
					this.explorerBar.ActiveItem.IsInEditMode )
				{
					this.explorerBar.ActiveItem.SettingsResolved.Editor.ExitEditMode( false, true );
				}
			}

			#endregion OnLeaveEditor

            #region OnEditorMouseDown

            /// <summary>
            /// Called after the embeddable editor has processed a MouseDown event.
            /// </summary>
            /// <param name="embeddableElem">The UIElement that had the mouse down.</param>
            /// <param name="e">The mouse args.</param>
            /// <remarks>
            /// <p>All UIElements and controls that a user can interact with by clicking with the mouse 
            /// have a 'MouseDown' method that handles this processing. Most of the MouseDown 
            /// implementations for the Infragistics controls call the equivalent method of the object 
            /// being referenced by the element or control, and take specific actions that will correspond 
            /// to the UIElement or control being clicked upon. In the case of embeddable UIElements and 
            /// embeddable UIManagers, those objects will call the OnEditorMouseDown method of the Owner 
            /// after performing their core processing - the processing that they perform is object 
            /// specific: UIElements will only execute the code of their own type and subsequently call 
            /// the owner, and UIManagers will execute the code of their type within any nested UIElements 
            /// and subsequently call the owner.</p>
            /// <p>As an example, UltraGrid rows are derived from UIElement objects, and, when clicked with 
            /// the mouse, they will attempt to activate and select the corresponding row before calling 
            /// the owner's OnEditorClick method, which then puts the editor into an 'editable' state.</p>
            /// <p class="note"><b>Note: </b>This method will ONLY be called when the MouseDown method 
            /// of an embeddable UIElement or embeddable UIManager executes that code. You must call the 
            /// OnEditorMouseDown method of the owner to make use of the full embeddable element MouseDown 
            /// event model.</p>
            /// </remarks>
            public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
            {
                // Every path below reads OwnerContext, so a null element is ignored.
                if (null == embeddableElem)
                    return;

                // Header UI element contexts are handled elsewhere; neither the button record nor
                // activation below applies to them.
                if (embeddableElem.OwnerContext is UltraExplorerBarGroupHeaderUIElement)
                    return;
                
                UltraExplorerBarGroup group = embeddableElem.OwnerContext as UltraExplorerBarGroup;
                UltraExplorerBarItem item = embeddableElem.OwnerContext as UltraExplorerBarItem;

                // A group or item no longer attached to a bar is ignored, since activation and
                // rename below need a bar.
                if ( null != group && null == group.ExplorerBar ||
                     null != item && null == item.ExplorerBar )
                    return;

				// Set the lastMouseButtonDownOnHeader. We need this for checking what mouse button was
				// used to activate deactivate the group on mouse up (see the comments for
				// UltraExplorerBarGroup.lastMouseButtonDownOnHeader).
				//
				if ( null != group )
					group.lastMouseButtonDownOnHeader = e.MouseArgs.Button;

                // We only want to handle the left button clicks.
                //
                if ((e.MouseArgs.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    // Items are checked before groups; only one of them can be non-null, because
                    // both come from the same context.
                    if (item != null)
                    {
                        // If a user singe clicks on a selected item, we want to drop into edit mode.
                        //
                        if ( item == this.explorerBar.ActiveItem && item.SettingsResolved.AllowEdit )
                            item.Rename( );
                        
                        // Runs after any rename, so the item still gets its normal mouse-down
                        // handling.
                        item.DoMouseDown(e.MouseArgs);
                    }
                    else if (group != null)
                    {
                        // We only want to allow activation if we know it was a mouse down 
                        // on the header (vs. the group area) since we don't want to allow
						// activation by dropping down the window.

                        if (group.IsActivateable && group.ExplorerBar != null)
                        {
                            // Uses the owner's bar field, which the null check just above assumes
                            // is the bar the group belongs to.
                            explorerBar.ActiveGroup = group;
                        }
                            
                        if (group.UltraExplorerBarGroupHeaderUIElement != null)
                        {
                            // The header button state is synced to the header state and the
                            // children are dirtied so the header repaints at once.
                            group.UltraExplorerBarGroupHeaderUIElement.ButtonState = group.UltraExplorerBarGroupHeaderUIElement.HeaderState;
                            group.UltraExplorerBarGroupHeaderUIElement.DirtyChildElements(true);
                        }
                    }
                }
            }

            #endregion OnEditorMouseDown

            #region OnEditorMouseUp

            /// <summary>
            /// Called after the control has processed a MouseUp event.
            /// </summary>
            /// <param name="embeddableElem">The UIElement.</param>
            /// <param name="e">The mouse args.</param>
            /// <remarks>
            /// <p><b>Note: </b>This method will ONLY be called when the MouseUp method of an embeddable 
            /// UIElement or embeddable UIManager executes that code. You must call the OnEditorMouseUp 
            /// method of the owner to make use of the full embeddable element MouseUp event model. This 
            /// is necessary as well to aid in tracking user interactions that include different buttons 
            /// being pressed prior to the mouse up event (such as pressing the left mouse button, 
            /// moving the mouse while holding it down, then pressing the right button before releasing it).</p>
            /// </remarks>
            public override void OnEditorMouseUp(EmbeddableUIElementBase embeddableElem, EmbeddableMouseEventArgs e)
            {
                // A null element is ignored, as in OnEditorMouseDown.
                if (null == embeddableElem)
                    return;

                // Header UI element contexts are ignored here, matching OnEditorMouseDown.
                if (embeddableElem.OwnerContext is UltraExplorerBarGroupHeaderUIElement)
                    return;
                
                UltraExplorerBarGroup group = embeddableElem.OwnerContext as UltraExplorerBarGroup;
                UltraExplorerBarItem item = embeddableElem.OwnerContext as UltraExplorerBarItem;

                // We only want to handle the left button clicks.
                //
                if (item != null && e.MouseArgs.Button == MouseButtons.Left)
                {
                    // Only a plain left release repaints the item; unlike mouse down, no other
                    // button may be held down with it.
                    ItemUIElementBase itemElem = item.UIElement;
                    if ( null != itemElem )
                        itemElem.DirtyChildElements( true );
                }
            }

            #endregion OnEditorMouseUp

        #endregion //Base Class Overrides

        #region UltraExplorerBarEmbeddableEditorOwner Specific


		#region ShowHotkeyPrefix

			/// <summary>
			/// Called by the editor to determine whether an ampersand in the text is interpreted as a prefix
			/// that marks the following character as a hotkey.
			/// </summary>
			/// <param name="ownerContext">The context of the owner (i.e. column header, etc.).</param>
			/// <returns>True if the resolved settings of the group or item use mnemonics; otherwise false.</returns>
			public override bool ShowHotkeyPrefix( object ownerContext )
			{
                // Both casts are tried once; a context that is neither type falls through to
                // false.
                UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
                UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
                if (group != null)
                    return group.SettingsResolved.UseMnemonics;
                else if (item != null)
                    return item.SettingsResolved.UseMnemonics;

                return false;
            }

			#endregion ShowHotkeyPrefix

		/// <summary>
		/// Returns the scrollbar look in effect.
		/// </summary>
        /// <param name="ownerContext">The context of the owner (i.e. column header, etc.</param> 
		/// <remarks>
		/// <p class="body">Owner object can dictate the scrollbar look to use for the scrollbars that
		/// appear inside the editor (multi-line editors typically display the scrollbars in edit mode).</p>
		/// </remarks>
		public override UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			// The cast is a no-op on a field already of this type, so the null check below is the
			// real guard.
			UltraExplorerBar grid = this.explorerBar;
			if (null == grid)
				return null;

			return grid.ScrollBarLook;
		}

		#region DesignMode 
		/// <summary>
		/// Property: IsInDesignMode 
		/// </summary>
		public override bool DesignMode
		{
			// Reports the bar's design-mode state so editors act the same way the bar does in the
			// designer.
			get { return explorerBar.IsDesignMode; }
		}

		#endregion DesignMode

		#region GetEditor

		/// <summary>
		/// Returns the editor associated with the item or group.
		/// </summary>
		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			// Each item or group uses the editor from its resolved settings, so it can differ per
			// item or group.
			if ( ownerContext is UltraExplorerBarItem )
			{
				UltraExplorerBarItem item = ownerContext as UltraExplorerBarItem;
				return item.SettingsResolved.Editor;
			}
			else if ( ownerContext is UltraExplorerBarGroup )
			{
				UltraExplorerBarGroup group = ownerContext as UltraExplorerBarGroup;
				return group.SettingsResolved.Editor;
			}

			return null;
		}

		#endregion // GetEditor

		#region GetEditorElement

		/// <summary>
		/// Returns the embeddable editor element that's being edited in edit mode.
		/// </summary>
		/// <param name="ownerContext">The context of the owner (i.e. column header, etc).</param>
		/// <returns>Returns the embeddable editor element that's currently in edit mode.</returns>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			// Items are searched from their item element and groups from their header element;
			// anything else returns null.
			UIElement element = null;

			if ( ownerContext is UltraExplorerBarItem )
				element = ( (UltraExplorerBarItem)ownerContext ).UIElement;
			else if ( ownerContext is UltraExplorerBarGroup )
				element = ( (UltraExplorerBarGroup)ownerContext ).UltraExplorerBarGroupHeaderUIElement;

			if ( null == element )
				return null;

			// Returns the first embeddable descendant found, or null when the element holds no
			// editor.
			return element.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
		}

		#endregion // GetEditorElement

		#endregion //UltraExplorerBarEmbeddableEditorOwner Specific

        #endregion //Methods
	}

    #endregion // UltraExplorerBarEmbeddableEditorOwner

}
