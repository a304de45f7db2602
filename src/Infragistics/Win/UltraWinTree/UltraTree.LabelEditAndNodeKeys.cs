using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Configuration; 
using System.ComponentModel.Design;


using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;



namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// An ultra-fast, virtual mode tree control
	/// </summary>
	public partial class UltraTree : Infragistics.Win.UltraControlBase, Infragistics.Shared.IUltraLicensedComponent,
		ISelectionManager, ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider, Design.ITreeDesignInfo,
		IPersistComponentSettings, IValidatorClient, IGestureConsumer
	{


		internal bool EndEdit( UltraTreeNode node, bool cancel, bool callExitEditMode )
		{
			// if the events are in progress, we want to exit quickly, in case we are being
			// called from endedit from lost focus. being that this is an event handler,
			// we have no idea if we are being called as the result of not specifying the
			// stay in edit mode option
			if(EventManager.InProgress(TreeEventIds.ValidateLabelEdit) ||
				EventManager.InProgress(TreeEventIds.AfterLabelEdit) )
				return false;

			inEndEdit = true;
            ValidateLabelEditEventArgs e = null;
			bool stayInEditMode = false;
            bool redirtiedNode = false;

			try
			{
				if( this.LabelEditNode.Active )
				{
					// give the app the opportunity to cancel
					//
					if( !cancel && this.LabelEditNode.Text != oldLabelEditText )
					{
						e = new ValidateLabelEditEventArgs(this.LabelEditNode.Text, oldLabelEditText, node );
						FireEvent( TreeEventIds.ValidateLabelEdit, e );

						// The node text is only written when the handler neither cancels nor keeps
						// the edit open, so a rejected edit leaves the node text unchanged.
						if( !e.Cancel && !e.StayInEditMode )
							node.Text = e.LabelEditText;
					}

					// e is null when the edit was cancelled or the text did not change, so in
					// those cases the label editor is always hidden.
					stayInEditMode = e != null && e.StayInEditMode;
					if( !stayInEditMode )
						this.LabelEditNode.Show( false );
				}
				else
				{
					EmbeddableEditorBase editor = node.EditorResolved;
                    // Check the editing element's owning context is this node. This can happen if an element
                    // other than one of the node embeddable elements is using this node's embeddable editor.
                    // 
                    if ( null != editor && editor.IsInEditMode && editor.ElementBeingEdited.OwnerContext == node )
					{
						if ( !cancel && editor.IsInEditMode )
						{
							// If the value is valid then allow the cell to exit edit mode. If the
							// edit is not valid though, then we want to give the user the option of
							// either keeping the edit mode or not based on the StayInEdit mode of
							// the ValidatingCell event args.
							// 
							// ------------------------------------------------------------------
							
							bool isValueValid = true;
                            String text;
							if ( editor.IsValid )
							{
								object cellValue = editor.Value;
                                text = editor.DataValueToText( cellValue, this.EditorOwner, node );
							}
                            else
                            {
                                text = editor.CurrentEditText;
                                isValueValid = false;
                            }

                            if ( text != oldLabelEditText )
                            {
                                // The event gets the editor's formatted value when it is valid, or
                                // the raw typed text when it is not, so handlers see what the user
                                // sees.
                                e = new ValidateLabelEditEventArgs(text, oldLabelEditText, node );
                                FireEvent( TreeEventIds.ValidateLabelEdit, e );
                                // The handler's Cancel replaces the incoming cancel flag, so a
                                // cancel set here also cancels the ExitEditMode call further down.
                                cancel = e.Cancel;
                                stayInEditMode = null != e && e.StayInEditMode;

                                if ( !cancel )
                                {
                                    // A handler that changed LabelEditText has its value pushed
                                    // back into the editor; if the editor rejects it, the node
                                    // text is left alone.
                                    if ( text != e.LabelEditText )
                                    {
                                        // A replacement value gets a fresh validity check, even if
                                        // the typed text was invalid.
                                        isValueValid = true;
                                        try
                                        {
                                            editor.Value = e.LabelEditText;
                                        }
                                        catch
                                        {
                                            isValueValid = false;
                                        }
                                    }

                                    if ( isValueValid )
                                    {
                                        if (node.IsBound())
                                        {
                                            // Call the events of the hierarchical grid prior to
                                            // the actual events.
                                            // 
                                            UltraTreeColumnSet dataColumnSet = node.DataColumnSetResolved;
                                            UltraTreeNodeColumn textColumn = ( null != dataColumnSet ) ? dataColumnSet.SettingsResolved.NodeTextColumn : null;
                                            if ( null != textColumn )
                                            {
                                                bool _redirtiedNode = textColumn.BeforeCellExitEditModeHelper( node, textColumn, editor );
                                                // When the column helper reports that the node was
                                                // dirtied again, the edit stays open and the method
                                                // returns true.
                                                stayInEditMode |= _redirtiedNode;
                                                redirtiedNode = stayInEditMode;
                                            }
                                        }

										// The node text is taken again from the editor value, not
										// from the event text, so it matches the editor's own
										// formatting.
										if ( editor.IsValid )
											node.Text = editor.DataValueToText( editor.Value, this.EditorOwner, node );
									}
								}
							}

							// ------------------------------------------------------------------
						}

						// The editor is only told to exit when the caller asked for it and the
						// edit is not being kept open; with stayInEditMode it remains in edit
						// mode.
						if ( callExitEditMode && !stayInEditMode )
							editor.ExitEditMode( cancel, false );
					}
				}
				
				if( !stayInEditMode )
					oldLabelEditText = null;

				// AfterLabelEdit fires only for the label text box path and only when the edit
				// really ends.
				if( this.LabelEditNode.Active && !stayInEditMode )
				{
					NodeEventArgs aLEe = new NodeEventArgs( this.ActiveNode );
					FireEvent( TreeEventIds.AfterLabelEdit, aLEe );

					AccessibilityNotifyClientsInternal(AccessibleEvents.Reorder, -1);
				}

                // Keeps the active node's editing flag in line with the outcome: set again when
                // the edit stays open, cleared otherwise.
                if ( null != ActiveNode )
                {
                    if ( stayInEditMode )
                        ActiveNode.InternalSetEditing( true );
                    else
                        ActiveNode.ClearIsEditingFlag( );
                }

                // Mark the active node re-calc size flag so the node gets resized
                // according to its new contents.
                //
                if ( null != this.ActiveNode )
                    this.ActiveNode.RecalcSize = true;

				if( this.LabelEditNode.Active )
				{
					// mark the active node as needing an autosize recalc if
					// the control needed to be moved down or up
					//
					if( this.ActiveNode.MultilineCached )
						this.ActiveNode.RecalcSize = true;

					if( !stayInEditMode )
						this.LabelEditNode.Active = false;
				}
            }
			finally
			{
				// Runs even if an event handler throws, so the element chain is rebuilt and
				// inEndEdit is always reset.
				if( this.UIElement != null )
				{
                    // SSP 12/10/01
                    // When the text clipping flag is true, wee need to dirty overlay part of the
                    // ui element chain. Not doing so results in stale appearance not getting
                    // re-resolved.
                    //
                    // Also verify child elements.
                    //
					this.UIElement.DirtyChildElements( false );
                    this.UIElement.VerifyChildElements( true );

					Refresh();
				}

				inEndEdit = false;
			}

			// True only when the bound text column asked to keep the edit open; a cancel or a
			// plain commit returns false.
			return redirtiedNode;
		}

		internal void LabelEdit_KeyDown( object sender, KeyEventArgs e )
		{
			// call the protected OnKeyDown
			//
			this.OnKeyDown( e );

			// check to see if this is the escape key, if it is, we want
			// to cancel the edit.  if it is the return or F2 key, it means
			// to end the edit.
			//
			if( e.KeyCode == Keys.Escape )
				this.ActiveNode.EndEdit( true );
			else if( e.KeyData == Keys.Return || e.KeyCode == Keys.F2 )
				this.ActiveNode.EndEdit( false );

		}

		internal void LabelEdit_KeyUp( object sender, KeyEventArgs e )
		{
			// call the protected OnKeyUp
			//
			this.OnKeyUp( e );
		}

		internal void LabelEdit_KeyPress( object sender, KeyPressEventArgs e )
		{
			// call the protected OnKeyPress
			//
			this.OnKeyPress( e );
		}

        static int nextHandle = 0;

        // CDS NAS v9.1 Header CheckBoxSynchronization
        /// <remarks><para class="body">This nextHandle property allows us to assign a unique int to an object for hashing purposes, which
        /// is used for CheckBox Synchronization.</para></remarks>
        internal int NextHandle
        {
            get
            {
                // Locks on the type object, not on an instance, so every tree in the process
                // shares one counter and no two calls return the same value.
                System.Threading.Monitor.Enter(typeof(UltraTree));

                int retval;

                try
                {
                    // The counter starts at 0 and is incremented before it is read, so the first
                    // value handed out is 1.
                    ++nextHandle;
                    retval = nextHandle;
                }
                finally
                {
                    System.Threading.Monitor.Exit(typeof(UltraTree));
                }

                return retval;
            }
        } // NextHandle		


        internal Rectangle ViewableArea
        {
            get
            {
                Rectangle ca = ((IScrollableControl)this).RectInsideBorders;

                // With auto-fit columns no horizontal scrollbar is shown, so its height is only
                // taken away when columns can overflow.
                if (!ColumnSettings.SettingsResolved.AutoFitColumns)
                    ca.Height -= this.ScrollbarControl.HScrollRect.Height;

                ca.Width -= this.ScrollbarControl.VScrollRect.Width;

                // With a separate header area in the Outlook Express view style, the header is cut
                // from the top. For a 20-pixel header, Y moves down by 20 and Height shrinks by
                // 20.
                if ( ColumnSettings.SettingsResolved.HasSeparateHeaderAreaInOutlookExpressViewStyle
                    && null != ColumnSettings.OutlookExpressDisplayColumnSet )
                {
                    Size size = ColumnSettings.OutlookExpressDisplayColumnSet.LayoutManager.HeaderAreaSize;
                    int height = size.Height;
                    ca.Height -= height;
                    ca.Y += height;
                }

                return ca;
            }
        }

        
#region PublicProperties

		/// <summary>
        /// Returns a Rectangle that represents the client Area of the control within the borders of the control. 
        /// </summary>
        /// <remarks>This is equivalent to the <see cref="UIElement.ClientRect"/> of the <see cref="NodeClientAreaUIElement"/> element which is a descendant of the main uielement.</remarks>
		[LocalizedDescription("LD_UltraTree_P_DisplayRectangle")]
        [LocalizedCategory("LC_Data")]
		public override Rectangle DisplayRectangle
		{
			get
			{
				NodeClientAreaUIElement nodeClientElement = this.ControlUIElement.GetDescendant(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;
				
				// Before the element chain has created the client area element, an empty rectangle
				// is returned instead of null.
				if ( nodeClientElement == null )
					return new Rectangle( 0,0,0,0 );

				return nodeClientElement.DrawingRect;
			}
		}
		#endregion PublicProperties
//
#region PrivateOrInternalProperties

		internal void LabelEdit_LostFocus( object sender, EventArgs e )
		{
			// Losing focus commits the edit; it never cancels it.
			if( this.ActiveNode.IsEditing )
				this.ActiveNode.EndEdit( false );
		}

		internal bool LabelEditResolved
		{
			get
			{
				// Label editing is off unless an override explicitly sets it to True.
				if (HasOverride && overrideObj.ShouldSerializeLabelEdit())
				{
					if (overrideObj.LabelEdit == DefaultableBoolean.True)
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		#endregion PrivateOrInternalProperties

#region PrivateOrInternalMethods

        internal void AddNodeKey( UltraTreeNode node, bool addChildKeys )
        {
            // Nodes with no key are never indexed. A key already in the table is replaced, so the
            // last node added with a key wins.
            if (node.Key != null && node.Key.Length > 0)
            {
                if (this.TreeNodeKeys.Contains(node.Key))
                    this.TreeNodeKeys.Remove(node.Key);

                this.TreeNodeKeys.Add(node.Key, node);
            }

            if ( addChildKeys && node.HasNodes )
            {
                foreach ( UltraTreeNode childNode in node.Nodes )
                    this.AddNodeKey( childNode, true );
            }
        }

		internal void RemoveNodeKey( UltraTreeNode node, bool removeChildKeys )
		{
			if( node.Key != null && node.Key.Length > 0 )
				this.TreeNodeKeys.Remove( node.Key );

            // SSP 3/22/04
            // We have to remove child keys recursively.
            //
            if ( removeChildKeys && node.HasNodesWithoutVerification )
            {
                TreeNodesCollection childNodes = node.GetNodesWithoutVerification( );

                int count = childNodes.ListCount;
                for ( int i = 0; i < count; i++ )
                    this.RemoveNodeKey( childNodes.GetNodeWithoutVerification( i ), true );
            }
		}

		
		internal HybridDictionary TreeNodeKeys
		{
			get 
			{
				if( treeNodeKeys == null )
					treeNodeKeys = new HybridDictionary( true );

				return treeNodeKeys; 
			}
		}

        internal void ValidateKeyDoesNotExist(string key)
        {
			// collection must exist first
			//
			if (this.treeNodeKeys == null)
				return;

			// null or empty key is always ok as long as they
			// are not found in the collection already
			//
            if (key == null || key.Length < 1)
                return;
			
			// if the key is already in the collection throw
			// an exception.
			//
            if (this.treeNodeKeys.Contains(key))
                throw new ArgumentException(SR.GetString("LE_ArgumentException_28", key));
        }

		#endregion PrivateOrInternalMethods

		#region ShowExpansionIndicatorResolved

		internal ShowExpansionIndicator ShowExpansionIndicatorResolved
		{
			get
			{
				// With no explicit override, data-bound trees use CheckOnExpand and unbound trees
				// use CheckOnDisplay.
				if (HasOverride && overrideObj.ShouldSerializeShowExpansionIndicator())
					return overrideObj.ShowExpansionIndicator;
				else if (this.DataSource != null)
					// AS 7/8/03
					// This should default to CheckOnExpand when data-bound.
					//
                    return ShowExpansionIndicator.CheckOnExpand;
				else
					return ShowExpansionIndicator.CheckOnDisplay;
			}
		}

		#endregion ShowExpansionIndicatorResolved
//
		#region HotTrackingResolved

		internal bool HotTrackingResolved
		{
			get
			{
				// An explicit True or False override wins; any other override value falls through
				// to the display-style default.
				if (HasOverride && overrideObj.ShouldSerializeHotTracking())
				{
					if (overrideObj.HotTracking == DefaultableBoolean.True)
						return true;
					else
					{
						if (overrideObj.HotTracking == DefaultableBoolean.False)
							return false;
					}
				}

				switch (DisplayStyleResolved)
				{
					case UltraTreeDisplayStyle.Default:
					case UltraTreeDisplayStyle.Standard:
						return false;
					case UltraTreeDisplayStyle.WindowsVista:
						return true;
				}

				return false;
			}
		}

		#endregion HotTrackingResolved
//
		#region AllowDeleteResolved	

		internal bool AllowDeleteResolved
		{
			get
			{
				if (HasOverride && overrideObj.ShouldSerializeAllowDelete())
				{
					if (overrideObj.AllowDelete == DefaultableBoolean.True)
						return true;
					else
						return false;
				}
				else
					return false;
			}
		}

		#endregion AllowDeleteResolved

		#region NodeDoubleClickActionResolved	

		internal NodeDoubleClickAction NodeDoubleClickActionResolved
		{
			get
			{
				if (HasOverride && overrideObj.ShouldSerializeNodeDoubleClickAction())
					return overrideObj.NodeDoubleClickAction;
				else
					return NodeDoubleClickAction.ToggleExpansion;
			}
		}

		#endregion NodeDoubleClickActionResolved	

        #region AllowAutoDragExpandResolved	

        internal AllowAutoDragExpand AllowAutoDragExpandResolved
        {
            get
            {
                if (HasOverride && overrideObj.ShouldSerializeAllowAutoDragExpand())
                    return overrideObj.AllowAutoDragExpand;
                else
                    return AllowAutoDragExpand.ExpandOnDragHover;
            }
        }

        #endregion AllowAutoDragExpandResolved	

		#region DrawImageBackgroundResolved	

		internal DefaultableBoolean DrawImageBackgroundResolved
		{
			get
			{
				if (HasOverride && overrideObj.ShouldSerializeDrawImageBackground())
					return overrideObj.DrawImageBackground;
				else
					return DefaultableBoolean.False;
			}
		}

		#endregion DrawImageBackgroundResolved

		#region TipStyleNodeResolved

		internal TipStyleNode TipStyleNodeResolved
		{
			get
			{
				if (HasOverride && overrideObj.ShouldSerializeTipStyleNode())
					return overrideObj.TipStyleNode;
				else
					return TipStyleNode.Show;
			}
		}

		#endregion TipStyleNodeResolved

        /// <summary>
        /// Retrieves a <see cref="UltraTreeNode"/> by its key
        /// </summary>
        /// <remarks>The <see cref="UltraTreeNode.Key"/> property must be manually set to use this method.</remarks>
        public UltraTreeNode GetNodeByKey( string key )
        {
            // Before any key has been indexed, or when the key is unknown, the result is null.
            if (this.treeNodeKeys != null)
                return (UltraTreeNode)this.treeNodeKeys[key];

            return null;
        }

        /// <summary>
        /// Sets the Padding to be added above and below the image assigned to a node.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_P_ImagePadding")]
        [LocalizedCategory("LC_Appearance")]
        public int ImagePadding
        {
            get { return this.imagePadding; }
            set
            {
                if (value != this.imagePadding)
                {
                    this.imagePadding = value;

                    // AS 11/1/07 
                    // Reset any managers we have.
                    //
                    this.BumpMetricsVersion();

                    this.NotifyPropChange(PropertyIds.ImagePadding);
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the ImagePadding property has been modified.
        /// </summary>
        protected bool ShouldSerializeImagePadding()
        {
            // The default is 3; the ShouldSerialize and Reset methods must use the same value.
            return this.ImagePadding != 3;
        }

        /// <summary>
        /// Resets the ImagePadding property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImagePadding()
        {
            this.ImagePadding = 3;
            this.NotifyPropChange(PropertyIds.ImagePadding);
        }

        // Moved this code into this function so we can use it in 2 different functions.
        // 
        internal void InternalDeleteNodesHelper(SelectedNodesCollection nodes)
        {
            UltraTreeNode newActiveNode = this.GetNewActiveNodeAfterDeletion(this.ActiveNode);

            // AS 1/10/08
            if (this.hideSelection)
                this.Invalidate();

            if (nodes == null || nodes.Count < 1)
                return;

            // define a bool just incase in the future we allow dialog to be something other
            // than batch-propmt
            //
            bool displayPrompt = true;

            // build an array of nodes that are allowed to be deleted.
            // if none of the nodes are allowed to be deleted, we  don't
            // need to continue.
            //
            ArrayList visibleNodesAllowDelete = new ArrayList(5);
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].AllowDeleteResolved)
                    visibleNodesAllowDelete.Add(nodes[i]);
            }

            // Only nodes whose AllowDeleteResolved is true go into BeforeDelete and the prompt
            // count; when none qualify, nothing fires.
            if (visibleNodesAllowDelete.Count < 1)
                return;

            // Allow the user to cancel the delete
            //
            BeforeNodesDeletedEventArgs e = new BeforeNodesDeletedEventArgs((UltraTreeNode[]) visibleNodesAllowDelete.ToArray(typeof(UltraTreeNode)), displayPrompt);
            this.FireEvent(TreeEventIds.BeforeDelete, e);
            if (e.Cancel)
                return;

            // if the BeforeNodesDeleted DisplayPromptMsg member is set, we want to 
            // display a dialog asking the user to confirm the delete.
            //
            if (e.DisplayPromptMsg)
            {
                // The message takes the number of nodes to be removed as a param.
                String mesg = SR.GetString( "BeforeNodesDeletedMessage", visibleNodesAllowDelete.Count);

                DialogResult whatDoIDo =

                    Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(
                    mesg, SR.GetString( "BeforeNodesDeletedTitle"),

                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Anything except Yes, including closing the dialog, leaves every node in place.
                if (whatDoIDo != DialogResult.Yes)
                    return;
            }

            // lets loop backwards so that we start at the bottom-most node to put a little less
            // stress on the recursion for when it does a reindex after each removal..
            //
            for (int i = visibleNodesAllowDelete.Count - 1; i >= 0; i--)
                ((UltraTreeNode)visibleNodesAllowDelete[i]).Remove();

            // The new active node comes from outside the selected branches, so it is never one of
            // the nodes just removed.
            if (newActiveNode != null)
                this.ActiveNode = newActiveNode;

            // AfterDelete fires even when the user's selection had nodes that were not allowed to
            // be deleted.
            this.FireEvent(TreeEventIds.AfterDelete, EventArgs.Empty);

            //
            this.UIElement.DirtyChildElements();
        }

        // This code is similar to GetActivateableSiblingDescendant though it starts at the
        // specified node (for deletion) and uses a different check for whether the node can
        // be selected.
        //
        internal UltraTreeNode GetNewActiveNodeAfterDeletion(UltraTreeNode node)
        {
            return this.GetNewActiveNodeAfterDeletion(node, true);
        }

        internal UltraTreeNode GetNewActiveNodeAfterDeletion(UltraTreeNode node, bool checkSelected)
        {
            UltraTreeNode originalNode = node;

            // The recursion climbs through Parent, so reaching past the root returns null and ends
            // the search.
            if (node == null)
                return null;

            // if this node isn't being deleted, then use it
            if (checkSelected && !IsMarkedForDeletion(node))
                return node;

            // get the next node
            node = node.GetActivateableSibling(NodePosition.Next);
            if (node != null)
            {
                // if it's not being deleted, use it
                if (!checkSelected || !IsMarkedForDeletion(node))
                    return node;
            }

            // restore the node
            node = originalNode;

            // get the previous node
            node = node.GetActivateableSibling(NodePosition.Previous);
            if (node != null)
            {
                // if it's not being deleted, use it
                if (!checkSelected || !IsMarkedForDeletion(node))
                    return node;
            }

            // restore the node
            node = originalNode;

            // go up a level and try again
            node = node.Parent;

            return GetNewActiveNodeAfterDeletion(node, checkSelected);
        }

        // Check if this node or any of its parents is about to be deleted.
        //
        internal bool IsMarkedForDeletion(UltraTreeNode node)
        {
            // A node counts as marked when it is selected itself or when any ancestor is selected,
            // because removing an ancestor removes the whole branch.
            foreach (UltraTreeNode selectedNode in this.SelectedNodes)
            {
                if (node == selectedNode)
                    return true;
            }

            // go up the branch to try and find out if any of our
            // parents nodes are being deleted
            while (node != null)
            {
                node = node.Parent;

                // check our parents to see if any are selected
                if (node != null && node.Selected)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether typing while the control has focus searches for and activates a matching node.
        /// </summary>
        [LocalizedDescription("LD_Ultratree_P_AllowKeyboardSearch")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowKeyboardSearch
        {
            get { return this.allowKeyboardSearch; }
            set
            {
                if (this.allowKeyboardSearch == value)
                    return;

                this.allowKeyboardSearch = value;
                this.NotifyPropChange(PropertyIds.AllowKeyboardSearch);
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the AllowKeyboardSearch property has been modified.
        /// </summary>
        protected bool ShouldSerializeAllowKeyboardSearch()
        {
            // The default is true, so only false needs to be serialized.
            return !this.allowKeyboardSearch;
        }

        /// <summary>
        /// Resets the AllowKeyboardSearch property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowKeyboardSearch()
        {
            this.AllowKeyboardSearch = true;
        }

        /// <summary>
        /// Determines whether the control scrolls automatically while dragging over it.
        /// </summary>
        [LocalizedDescription("LD_Ultratree_P_AllowAutoDragScrolling")]
        [LocalizedCategory("LC_Behavior")]
        public bool AllowAutoDragScrolling
        {
            get { return this.allowAutoDragScrolling; }
            set
            {
                if (this.allowAutoDragScrolling == value)
                    return;

                this.allowAutoDragScrolling = value;
                this.NotifyPropChange(PropertyIds.AllowAutoDragScrolling);
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the AllowAutoDragScrolling property has been modified.
        /// </summary>
        protected bool ShouldSerializeAllowAutoDragScrolling()
        {
            // The default is true, so only false needs to be serialized.
            return !this.allowAutoDragScrolling;
        }

        /// <summary>
        /// Resets the AllowAutoDragScrolling property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowAutoDragScrolling()
        {
            this.AllowAutoDragScrolling = true;
        }

        /// <summary>
        /// Resets the AutoDragExpandDelay property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoDragExpandDelay()
        {
            this.AutoDragExpandDelay = AUTO_DRAG_HOVER_INTERVAL_DEFAULT;
        }

        /// <summary>
        /// Sets the delay before a node is expanded while dragging over it.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_P_AutoDragDelay")]
        [LocalizedCategory("LC_Appearance")]
        public int AutoDragExpandDelay
        {
            get { return this.autoDragExpandDelay; }
            set
            {
                if (value != this.autoDragExpandDelay)
                {
                    // Negative delays are rejected; 0 is allowed. Setting the current value does
                    // nothing, even if it is invalid.
                    if (value < 0)
                        throw new ArgumentException(SR.GetString("LE_ArgumentException_33"));

                    this.autoDragExpandDelay = value;
                    this.NotifyPropChange(PropertyIds.AutoDragExpandDelay);
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the AutoDragExpandDelay property has been modified.
        /// </summary>
        protected bool ShouldSerializeAutoDragExpandDelay()
        {
            return this.autoDragExpandDelay != AUTO_DRAG_HOVER_INTERVAL_DEFAULT;
        }

        /// <summary>
        /// Determines whether the selection of a node extends over the full row.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_P_FullRowSelect")]
        [LocalizedCategory("LC_Appearance")]
        public bool FullRowSelect
        {
            get { return this.fullRowSelect; }
            set
            {
                if (value != this.fullRowSelect)
                {
                    this.fullRowSelect = value;
                    this.NotifyPropChange(PropertyIds.FullRowSelect);
                    // The row width affects node metrics, so cached layout is thrown away and the
                    // elements are rebuilt.
                    this.BumpMetricsVersion();
                    this.ControlUIElement.DirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the FullRowSelect property has been modified.
        /// </summary>
        protected bool ShouldSerializeFullRowSelect()
        {
            return this.fullRowSelect;
        }

        /// <summary>
        /// Resets the FullRowSelect property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFullRowSelect()
        {
            this.FullRowSelect = false;
        }

        /// <summary>
        /// Sets the color treated as transparent in node images.
        /// </summary>
        [LocalizedDescription("LD_UltraTree_P_ImageTransparentColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color ImageTransparentColor
        {
            get { return this.imageTransparentColor; }
            set
            {
                if (value != this.imageTransparentColor)
                {
                    this.imageTransparentColor = value;
                    this.NotifyPropChange(PropertyIds.ImageTransparentColor);
                }
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the ImageTransparentColor property has been modified.
        /// </summary>
        protected internal bool ShouldSerializeImageTransparentColor()
        {
            // Color.Empty means not set; in that case the resolved value falls back to
            // defaultImageTransparentColor.
            return !this.imageTransparentColor.IsEmpty;
        }

        /// <summary>
        /// Resets the ImageTransparentColor property to its original value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageTransparentColor()
        {
            this.ImageTransparentColor = Color.Empty;
        }

        internal Color ImageTransparentColorResolved
        {
            get
            {
                Color color = this.ImageTransparentColor;
                UltraTreeRole role = this.ComponentRole as UltraTreeRole;
                // A value from application styling wins over both the property and the default.
                object styledValue = role.GetPropertyValue(UltraTreeApplicationStylingCustomProperty.ImageTransparentColor, color);

                if (styledValue is Color)
                    return (Color)styledValue;

                return color.IsEmpty ? defaultImageTransparentColor : color;
            }
        }
		
		#region Mouse Handling

		/// <summary>
		/// Overridable; called when the mouse enters an element.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseEnterElement(UIElementEventArgs e)
		{
            // Only one tooltip is shown at a time, and none appears while the active node is being
            // edited.
            if ( null == this.showingTipForNode )
            {
                if ( null == this.ActiveNode || !this.ActiveNode.IsEditing )
                {
                    UIElement element = e.Element;
                    if ( this.IsTooTipElement( element ) )
                    {
                        NodeSelectableAreaUIElement selectableElement = element.GetAncestor( typeof(NodeSelectableAreaUIElement) ) as NodeSelectableAreaUIElement;
                        if ( null != selectableElement && null != selectableElement.Node )
                        {
                            UltraTreeNode node = selectableElement.Node;

                            if ( node.TipStyleNodeResolved != TipStyleNode.Hide )
                            {
                                if ( null != this.UIElement && node.HasHotTrackingNodeAppearance )
                                {
                                    // Nodes with a hot-tracking appearance need their elements
                                    // rebuilt so the hover look is applied.
                                    this.UIElement.DirtyChildElements( false );
                                    this.UIElement.VerifyChildElements( );
                                }

                                if ( node.ShowTooltipIfNeeded() )
                                {
                                    this.showingTipForNode = node;
                                    this.lastTooltipNodeElementEntered = selectableElement;
                                }
                            }
                        }
                    }
                }
            }

            if (e.Element is UltraTreeUIElement)
            {
                this.IsMouseOverControl = true;
            }

            if ( this.AutoScrollHorizontalResolved )
            {
                TreeNodeUIElement treenodeme = e.Element as TreeNodeUIElement;
                if ( null != treenodeme )
                {
                    // horizontalScrollPositionTarget is int.MinValue when no arrow scroll is
                    // running. While one is still scrolling toward its target, entering a node
                    // does not scroll it into view.
                    bool wasArrowHovering = int.MinValue != this.horizontalScrollPositionTarget && this.ScrollbarControl.HScrollPosition < this.horizontalScrollPositionTarget;
                    if ( !wasArrowHovering )
                        treenodeme.Node.BringIntoViewHelper( false, true, false, true );
                }
            }

            // When the event cannot fire, the base handler is skipped altogether.
            if ( !this.EventManager.CanFireEvent( TreeEventIds.MouseEnterElement ) )
                return;

			base.OnMouseEnterElement (e);
		}
		
		/// <summary>
		/// Overridable; called when the mouse leaves an element.
		/// </summary>
		/// <param name="e">Event args</param>
		protected override void OnMouseLeaveElement(UIElementEventArgs e)
		{
            // Cleared on every element leave, so OnMouseLeave only guards against the element most
            // recently entered.
            this.lastTooltipNodeElementEntered = null;

            if ( null != this.showingTipForNode )
            {
                if ( null == this.ActiveNode || !this.ActiveNode.IsEditing )
                {
                    UIElement element = e.Element;
                    if ( this.IsTooTipElement( element ) )
                    {
                        this.showingTipForNode = null;
                        this.ToolTip.Hide();
                    }
                }
            }

            if (e.Element is UltraTreeUIElement)
            {
                this.IsMouseOverControl = false;
            }

            if ( !this.EventManager.CanFireEvent( TreeEventIds.MouseLeaveElement ) )
                return;

			base.OnMouseLeaveElement (e);
		}

		/// <summary>
		/// Overridden. Called when the mouse has left the control or the associated window has been deactivated.
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnMouseLeave(EventArgs e)
		{
            // SSP 4/26/05 - NAS 5.2 Balloon Tool Tip
            // 
            if ( null != this.lastTooltipNodeElementEntered )
            {
                // Leave is ignored while the pointer is still inside the last tooltip node's
                // element, which happens when a balloon tip window takes the mouse.
                Point pos = this.PointToClient( Form.MousePosition );
                Rectangle rect = this.lastTooltipNodeElementEntered.Rect;
                if ( rect.Contains( pos ) )
                    return;
            }
            base.OnMouseLeave(e);
        }
		#endregion // Mouse Handling

		/// <summary>
		/// Determines if character code should be sent to the control. Overridden to include characters that might be handled by TreeNodes or its children.
		/// </summary>
		/// <param name="charCode">Character to test</param>
		/// <returns>True if the character should be sent directly to the control, otherwise False.</returns>
		protected override bool IsInputChar(char charCode)
		{
            // CDS NAS 9.1 KeyPress event
            // In a similar manner as the grid, if the Alt key is down, do not give it to uielements to process.
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                return false;
            else
                return true;
		}

        #region CellOwnerForEditModeKeyEvents
        private EmbeddableEditorOwnerBase CellOwnerForEditModeKeyEvents(Keys keyData)
        {
            if (this.IsCellInEditMode)
            {
                UltraTreeNode activenode = this.ActiveNode;
                UltraTreeNodeColumn col = this.ActiveCellColumn;

                EmbeddableUIElementBase cellElem = activenode.GetCellEmbeddableElement(col);
                EmbeddableEditorBase editor = cellElem == null ? null : cellElem.Editor;

                // Keys are routed to the cell editor only when it cannot take focus itself; an
                // editor that has focus gets its keys directly. Keys.None asks for any key.
                if (editor != null && !editor.CanFocus && !editor.Focused)
                    if (keyData == Keys.None || editor.IsInputKey(keyData))
                        return cellElem.Owner;
            }
            return null;
        } 
        #endregion CellOwnerForEditModeKeyEvents

		// RND: UltraWinMaskedEdit support
		//
		#region RaiseKeyPress

		internal void RaiseKeyPress(KeyPressEventArgs args)
		{
			this.OnKeyPress( args );
		}
		#endregion

        /// <summary>
        /// Indicates that a key was pressed while the UltraTree had the focus.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // If the control is already handled, just return.
            //
            if (e.Handled)
                return;

            // First we need to check if a cell element wants to handle key messages. Only let
            // cells handle the key messages. If a node handles the key messages, the node can
            // decide not to have any interaction with the cells and use them for something else.
            //
            if (KeyMessageType.Cell == (this.keyMessageType & KeyMessageType.Cell) ||
                KeyMessageType.Node == (this.keyMessageType & KeyMessageType.Node))
                return;

            // RND: Editor support
            // Don't pass this handling on to the node if its cell editor wants it
            //
            EmbeddableEditorOwnerBase cellEditorOwner = this.CellOwnerForEditModeKeyEvents(Keys.None);
            if (cellEditorOwner != null)
            {
                // Marked as handled so the type-ahead search below does not also see the
                // character.
                cellEditorOwner.RaiseKeyPress(e);
                e.Handled = true;
                return;
            }

            UltraTreeNode activeNode = this.ActiveNode;

            bool keyboardNavigatableElementUtilized = false;

            if (activeNode != null && activeNode.IsEditing)
            {
                EmbeddableEditorBase nodeEditor = activeNode.EditorResolved;

                keyboardNavigatableElementUtilized = (nodeEditor != null && nodeEditor.IsInEditMode && !nodeEditor.CanFocus && !nodeEditor.Focused);
            }

            if (keyboardNavigatableElementUtilized)
            {
                this.EditorOwner.RaiseKeyPress(e);
                e.Handled = true;
            }

            // Implement keyboard search.  Must assign respective ASCII values for each character
            // typed and do FindNodeFromActiveNode on ASCII value
            //
            if (null != this.ActiveNode && !this.ActiveNode.IsEditing && this.allowKeyboardSearch)
            {
                // Build the incremetal string to find
                //
                // FxCop says to always pass an IFormatProvider to this method.
                this.keyboardSearchString += e.KeyChar.ToString(CultureInfo.CurrentCulture);

                // Find the first node that matches, beginning with the active node
                //
                UltraTreeNode theNode = this.FindNodeFromActiveNode(this.keyboardSearchString);

                // If a matching node wasn't found, then reset the search string to start a
                // fresh incremental search and try again
                //
                if (null == theNode)
                {
                    // FxCop says to always pass an IFormatProvider to this method.
                    this.keyboardSearchString = e.KeyChar.ToString(CultureInfo.CurrentCulture);
                    theNode = this.FindNodeFromActiveNode(this.keyboardSearchString);
                }

                // Get out the length of the incremental search string
                //
                int searchStringLen = this.keyboardSearchString.Length;

                // The found node should be selected unless the active node already starts
                // with the same text as the found node.
                bool doSelectTheNode = true;

                // Avoids moving away from an active node that already matches the prefix; this
                // check applies only to prefixes of two or more characters.
                if (theNode != null && searchStringLen > 1 &&
                    searchStringLen <= theNode.Text.Length &&
                    searchStringLen <= this.ActiveNode.Text.Length)
                {
                    string foundSubstr = theNode.Text.Substring(0, searchStringLen).ToLower(CultureInfo.CurrentCulture);
                    string activeNodeSubstr = this.ActiveNode.Text.Substring(0, searchStringLen).ToLower(CultureInfo.CurrentCulture);

                    if (foundSubstr == activeNodeSubstr)
                        doSelectTheNode = false;
                }

                if (theNode != null && doSelectTheNode)
                {
                    this.SelectNode(theNode, false, false);
                    this.ScrollNodeIntoView(theNode, true);
                }

                // The timer is created and its handler attached only once; OnKeyboardTimerTick
                // does whatever resetting of the search string happens.
                if (this.keyboardTimer == null)
                {
                    this.keyboardTimer = Utilities.CreateTimer();
                    this.keyboardTimer.Enabled = false;
                    this.keyboardTimer.Interval = keyboardSearchInterval;
                    this.keyboardTimerTickHandler = new EventHandler(this.OnKeyboardTimerTick);
                    this.keyboardTimer.Tick += this.keyboardTimerTickHandler;
                    this.keyboardTimer.Enabled = true;
                }
            }
        }
        
        
        /// <summary>
        /// Indicates that a key was pressed.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // RND: Editor support
            this.isEditorInputKey = false;

            base.OnKeyDown(e);

            // If the control is already handled, just return.
            //
            if (e.Handled)
			{
                // SSP 4/24/02
                // Added code so SpanSelectDown and SpanSelectUp work with the windows space key.
                //
                if (e.KeyCode == Keys.Space)
                {
                    SpecialKeys specialKeys = 0;

                    if (e.Control)
                        specialKeys |= SpecialKeys.Ctrl;

                    if (e.Shift)
                        specialKeys |= SpecialKeys.Shift;

                    if (e.Alt)
                        specialKeys |= SpecialKeys.Alt;

                    KeyActionMappingBase[] mappings = this.KeyActionMappings.GetActionMappings(
                        Keys.Space, (int)this.CurrentState, specialKeys);

                    if (null != mappings && mappings.Length > 0)
                        e.SuppressKeyPress = true;
                }

                return;
            }

            // CDS NAS 9.1 KeyPress event
            // First we need to check if a cell element wants to handle key messages. Only let
            // cells handle the key messages. If a node handles the key messages, the node can
            // decide not to have any interaction with the cells and use them for something else.
            //
            if (KeyMessageType.Cell == (this.keyMessageType & KeyMessageType.Cell) ||
                KeyMessageType.Node == (this.keyMessageType & KeyMessageType.Node))
                return;

            // RND: Editor support
            // Don't pass this handling on to the node if its cell editor wants it
            //
            EmbeddableEditorOwnerBase cellEditorOwner = this.CellOwnerForEditModeKeyEvents(e.KeyData);
            if (cellEditorOwner != null)
            {
                // Key down is passed on without setting Handled, so the node editor checks and the
                // Ctrl toggle below still run.
                this.isEditorInputKey = true;
                cellEditorOwner.RaiseKeyDown(e);
            }

            UltraTreeNode activeNode = this.ActiveNode;

            bool keyboardNavigatableElementUtilized = false;

            if (activeNode != null && activeNode.IsEditing)
            {
                EmbeddableEditorBase nodeEditor = activeNode.EditorResolved;

                keyboardNavigatableElementUtilized = (nodeEditor != null && nodeEditor.IsInEditMode && !nodeEditor.CanFocus && !nodeEditor.Focused && nodeEditor.IsInputKey(e.KeyData));
            }

            if (keyboardNavigatableElementUtilized)
            {
                this.EditorOwner.RaiseKeyDown(e);
                e.Handled = true;
            }

            // Checck toggle control key
            // check for pressing the control key down as it has the special
            // function of starting group selects
            //
            if (TreeUtils.IsControlKeyDown)
                this.OnToggleControlKey();
        }
        
        /// <summary>
        /// Indicates that a key was released.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // If the control is already handled, just return.
            //
            if (e.Handled)
                return;

            // CDS NAS 9.1 KeyPress event
            // First we need to check if a cell element wants to handle key messages. Only let
            // cells handle the key messages. If a node handles the key messages, the node can
            // decide not to have any interaction with the cells and use them for something else.
            //
            if (KeyMessageType.Cell == (this.keyMessageType & KeyMessageType.Cell) ||
                KeyMessageType.Node == (this.keyMessageType & KeyMessageType.Node))
                return;

            // RND: Editor support
            // Don't pass this handling on to the node if its cell editor wants it
            //
            EmbeddableEditorOwnerBase cellEditorOwner;

            // Use the IsEditorInputKey flag.
            // 
            if (this.isEditorInputKey)
            {
                cellEditorOwner = this.CellOwnerForEditModeKeyEvents(Keys.None);
                if (null != cellEditorOwner)
                    cellEditorOwner.RaiseKeyUp(e);
            }

            UltraTreeNode activeNode = this.ActiveNode;

            bool keyboardNavigatableElementUtilized = false;

            if (activeNode != null && activeNode.IsEditing)
            {
                EmbeddableEditorBase nodeEditor = activeNode.EditorResolved;

                keyboardNavigatableElementUtilized = (nodeEditor != null && nodeEditor.IsInEditMode && !nodeEditor.CanFocus && !nodeEditor.Focused && nodeEditor.IsInputKey(e.KeyData));
            }

            if (keyboardNavigatableElementUtilized)
            {
                this.EditorOwner.RaiseKeyUp(e);
                e.Handled = true;
            }

            // Check toggle control
            // Check for releasing the control key as it has the special
            // function of ending a group select operation
            //
            if (e.KeyData == Keys.ControlKey)
            {
                this.OnToggleControlKey();
            }
        }
    }
}
