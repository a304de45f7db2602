using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree.Design;
using Infragistics.Win.UltraMessageBox;

namespace Infragistics.Win.UltraWinTree
{
	#region UltraTree Class

	/// <summary>
	/// An advanced Windows Tree control.
	/// </summary>
	public partial class UltraTree : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider, ITreeDesignInfo, System.Configuration.IPersistComponentSettings, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer
	{
		#region CopySelectedNodesHelper

		private bool CopySelectedNodesHelper(bool allowExceptions, bool honorAllowCopy)
		{
			// Returns false without firing any events when nothing is selected.
			if (null == this.selectedNodes || this.selectedNodes.Count < 1)
				return false;

			// Loop through the selected nodes and collect the ones that may be copied.
			//
			ArrayList nodesToCopy = new ArrayList(5);
				
			for (int i = 0; i < this.selectedNodes.Count; ++i)
			{
				// In the public path (honorAllowCopy false), each node is verified before it is
				// added, so a node that cannot be copied throws and no copy events fire. In the
				// honoring path, disallowed nodes are silently skipped instead.
				if ( ! honorAllowCopy )
					// Verifies that cut/copy/paste operations are allowed on this node case
					// when the SelectionType is None.
					//
					this.selectedNodes[i].VerifyCanCutCopyOrPaste( );

				if ( ! honorAllowCopy || this.selectedNodes[i].AllowCopyResolved)
					nodesToCopy.Add( this.selectedNodes[i] );
			}

			if (0 == nodesToCopy.Count)
				return false;

			SelectedNodesCollection copyNodesCollection = new SelectedNodesCollection( true );
			copyNodesCollection.AddNodes( nodesToCopy );

			// make sure that they are ordered correctly
			//
			copyNodesCollection.SortByPosition();

			// Fire the BeforeCopy event to allow the end programmer to
			// suppress the copy operation, or perform their own cut,
			// copy, paste logic.
			//
			BeforeCopyEventArgs beforeCopyArgs = new BeforeCopyEventArgs(copyNodesCollection);

			this.FireEvent(TreeEventIds.BeforeCopy, beforeCopyArgs);

			// BeforeCopy is cancellable
			//
			if (beforeCopyArgs.Cancel)
				return false;

			// If the clipboard operation throws and exceptions are suppressed, the method returns
			// false, yet AfterCopy still fires.
			bool returnValue = false;

			// Put the selected node on the clipboard
			//
			try
			{
				returnValue = copyNodesCollection.CopyToClipboard();

			}
			catch
			{
				// When exceptions are allowed, the rethrow skips AfterCopy, so handlers see
				// AfterCopy only when no exception escaped.
				if (allowExceptions)
					throw;
			}

			// Fire the AfterCopy event. This provides the end programmer 
			// the opportunity to do their own cleanup.
			//
			AfterCopyEventArgs afterCopyArgs = new AfterCopyEventArgs(copyNodesCollection);
			FireEvent(TreeEventIds.AfterCopy, afterCopyArgs);

			return returnValue;
		}

		#endregion // CopySelectedNodesHelper

		#region CutSelectedNodes

		/// <summary>
		/// Copies the currently selected nodes to the clipboard and removes
		/// them from the tree.
		/// </summary>
		/// <returns>Returns true if the cut operation was done, otherwise false if the operation was suppressed by the BeforeCut event.</returns>
		public bool CutSelectedNodes()
		{
			return this.CutSelectedNodesHelper(true, false);
		}

		private bool CutSelectedNodesHelper(bool allowExceptions, bool honorAllowCut)
		{
			if (null == this.selectedNodes || this.selectedNodes.Count < 1)
				return false;

			// Loop through the selected nodes and collect the ones that may be cut.
			//
			ArrayList nodesToCut = new ArrayList(5);
				
			for (int i = 0; i < this.selectedNodes.Count; ++i)
			{
				// Same rule as for copy: the public path verifies every node and throws on the
				// first node that is not allowed, while the honoring path filters by
				// AllowCutResolved.
				if ( ! honorAllowCut )
					// Verifies that cut/copy/paste operations are allowed on this node case
					// when the SelectionType is None.
					//
					this.selectedNodes[i].VerifyCanCutCopyOrPaste( );

				if ( ! honorAllowCut || this.selectedNodes[i].AllowCutResolved)
					nodesToCut.Add( this.selectedNodes[i] );
			}

			if (0 == nodesToCut.Count)
				return false;

			SelectedNodesCollection cutNodesCollection = new SelectedNodesCollection( true );
			cutNodesCollection.AddNodes( nodesToCut );

			// make sure that they are ordered correctly
			//
			cutNodesCollection.SortByPosition();

			// Fire the before cut event. Before actually clearing the nodes,
			// fire a BeforeCut event to allow the end programmer to
			// suppress the cut operation, or perform their own cut,
			// copy, paste logic.
			//
			BeforeCutEventArgs beforeCutArgs = new BeforeCutEventArgs(cutNodesCollection);

			this.FireEvent(TreeEventIds.BeforeCut, beforeCutArgs);

			// BeforeCut is cancellable
			//
			if (beforeCutArgs.Cancel)
				return false;

			bool returnValue = false;

			// Put the selected nodes on the clipboard and then remove them from the control
			//
			try
			{
				// The nodes are both placed on the clipboard and removed inside this one call. If
				// it throws partway, the tree state depends on how far it got.
				returnValue = cutNodesCollection.CutToClipboard();
			}
			catch
			{
				// The rethrow bypasses AfterCut. With exceptions suppressed, AfterCut still fires
				// and false is returned.
				if (allowExceptions)
					throw;
			}

			// Fire the AfterCut event. This provides the end programmer 
			// the opportunity to do their own cleanup.
			//
			AfterCutEventArgs afterCutArgs = new AfterCutEventArgs(cutNodesCollection);
			FireEvent(TreeEventIds.AfterCut, afterCutArgs);

			return returnValue;
		}
		#endregion // CutSelectedNodes

		#region PasteNodes

		/// <summary>
		/// Paste the nodes on the clipboard to the parent of the currently active node.
		/// If the active node is null then the nodes are pasted to the control.
		/// </summary>
		/// <returns>true if paste succeeded, otherwise false.</returns>
		public bool PasteNodes()
		{
			return this.PasteNodes( this.ActiveNode );
		}

		/// <summary>
		/// Paste the nodes on the clipboard to the specified parent node. If the parentNode
		/// is null then the nodes are pasted to the control.
		/// </summary>
		/// <param name="parentNode">The parent node. May be null.</param>
		/// <returns>true if paste succeeded, otherwise false.</returns>
		public bool PasteNodes( UltraTreeNode parentNode )
		{
			return this.PasteNodes( parentNode, this.GetNodeCollectionNextIndex( parentNode ) );
		}

		/// <summary>
		/// Returns the append position. A parent without children gives 0 without touching its
		/// Nodes collection.
		/// </summary>
		private int GetNodeCollectionNextIndex( UltraTreeNode parentNode )
		{
			if ( null == parentNode )
				return this.Nodes.Count;
				
			return parentNode.HasNodes ? parentNode.Nodes.Count : 0;
		}

		/// <summary>
		/// Paste the nodes on the clipboard to the specified parent node at the
		/// given index. If the parentNode is null then the nodes are pasted to 
		/// the control.
		/// </summary>
		/// <param name="parentNode">The parent node. Pass null to paste the nodes at the control level.</param>
		/// <param name="index">The index where the nodes should be placed within the parent node.</param>
		/// <returns>true if paste succeeded, otherwise false.</returns>
		public bool PasteNodes( UltraTreeNode parentNode, int index )
		{
			// Make sure the node, if any, is OK to do this operation on (must belong to the same control)
			//
			if ( null != parentNode && parentNode.Control != this )
				throw new ArgumentException(SR.GetString("LE_V3_Exception_46"));

			// Make sure that this operation is allowed
			//
			this.VerifyCanCutCopyOrPaste( parentNode );

			// The collection is created before the try block so the finally block can report it in
			// PasteError even when the clipboard read fails.
			SelectedNodesCollection pastedNodes = new SelectedNodesCollection( true );

			Exception exception = null;

			try
			{
				// Get any UltraTreeNode objects that are present on the clipboard
				//
				TreeNodesCollection nodesFromClipboard = null;
				IDataObject dataObject;

				try
				{
					dataObject = Clipboard.GetDataObject();

					if (dataObject != null && dataObject.GetDataPresent(typeof(TreeNodesCollection)))
					{
						nodesFromClipboard = dataObject.GetData(typeof(TreeNodesCollection)) as TreeNodesCollection;

						if (nodesFromClipboard != null)
						{
							// pastedNodes is filled from the clipboard before BeforePaste fires,
							// so handlers see the exact nodes that will be inserted. If the
							// clipboard held none, the collection stays empty and paste still
							// proceeds.
							pastedNodes.InternalAddRange(nodesFromClipboard.All);
							pastedNodes.Tag = nodesFromClipboard.Tag;
						}
					}
				}
				catch (Exception ex)
				{
					exception = ex;
					// Returning here still runs the outer finally block, so a clipboard read
					// failure raises PasteError before false is returned, and BeforePaste never
					// fires.
					return false;
				}

				// Fire the before paste event. This allows the end programmer to
				// suppress a given paste operation or play with the target node
				// or index
				//
				BeforePasteEventArgs beforePasteArgs = new BeforePasteEventArgs(pastedNodes, parentNode, index);
				FireEvent(TreeEventIds.BeforePaste, beforePasteArgs);

				// BeforePaste is cancellable
				//
				if (beforePasteArgs.Cancel)
					return false;

				// get the possibly modified values (If the event was not suppressed they will be the same values set above) 
				//
				parentNode = beforePasteArgs.ParentNode;
				index = beforePasteArgs.Index;

				// Wrap in a try catch, and fire the error event if
				// the insert fails
				//
				try
				{
					// Validate that the pasted nodes have keys that don't exist in the control already.
					TreeNodesCollection.ValidateChildKeysDontExist(nodesFromClipboard, this);

					// Paste the nodes
					//
					TreeNodesCollection nodes;

					if (parentNode != null)
						nodes = parentNode.Nodes;
					else
						nodes = this.Nodes;

					if (nodesFromClipboard	!= null)
						nodes.PasteNodes(index, nodesFromClipboard.All);
				}
				catch (Exception ex)
				{
					exception = ex;
					// Only failures from reading the clipboard or from inserting are captured for
					// PasteError. An exception thrown by a BeforePaste or AfterPaste handler
					// propagates with exception still null, so no PasteError fires.
					return false;
				}

				// Fire the AfterPaste event. This gives the end programmer a chance to set
				// the SelectedNew property to true so that selection is set.
				//
				AfterPasteEventArgs afterPasteArgs = new AfterPasteEventArgs(pastedNodes);
				FireEvent(TreeEventIds.AfterPaste, afterPasteArgs);

				// Selection changes only when an AfterPaste handler opts in through
				// SelectPastedNodes.
				if (afterPasteArgs.SelectPastedNodes)
					// Select the new nodes
					//
					this.SelectNewSelection(pastedNodes);

				return true;
			}
			finally
			{
				// Fire the PasteError events to notify the end programmer that some form of error
				// occurred. This will be fired whether the paste operation failed, the BeforePaste
				// event failed, or the AfterPaste event fails.
				//
				if (exception != null)
				{
					PasteErrorEventArgs pasteErrorArgs = new PasteErrorEventArgs(pastedNodes, exception);
					FireEvent(TreeEventIds.PasteError, pasteErrorArgs);

					if (pasteErrorArgs.DisplayErrorMessage)
					{
						// Display a standard message box containing the error
						String msg = SR.GetString("PasteErrorMessage", exception.Message);
						String caption =  SR.GetString("PasteErrorMessageCaption");
						UltraMessageBoxManager.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Paste the nodes on the clipboard to the specified relative position inside
		/// the specified node. 
		/// </summary>
		/// <param name="relativeNode">The node to paste at or near.</param>
		/// <param name="relativePosition">The position of the pasted nodes in relation to the relative node.</param>
		/// <returns>true if paste succeeded, otherwise false.</returns>
		public bool PasteNodes( UltraTreeNode relativeNode, NodePosition relativePosition )
		{
			// Make sure the node is not null
			//
			if ( null == relativeNode )
				throw new ArgumentNullException(SR.GetString("LE_V3_Exception_47"));

			// Make sure the node is in this control,
			//
			if ( relativeNode.Control != this )
				throw new ArgumentException(SR.GetString("LE_V3_Exception_48"));

			// If relativePosition is none of the four handled values, index stays -1 and is passed
			// through unchanged to PasteNodes.
			int index = -1;

			switch (relativePosition)
			{
				case NodePosition.First:
					index = 0;
					break;
				case NodePosition.Last:
					// Last appends to the end of the relative node's sibling collection. Relative
					// nodes at the root resolve to this.Nodes.Count because their Parent is null.
					index = this.GetNodeCollectionNextIndex( relativeNode.Parent );
					break;
				case NodePosition.Previous:
					index = relativeNode.Index;
					break;
				case NodePosition.Next:
					index = relativeNode.Index + 1;
					break;
			}

			return this.PasteNodes( relativeNode.Parent, index );
		}
		#endregion // PasteNodes

		#region RefreshMetrics

		/// <summary>
		/// Forces a recalculation of visible nodes, tile sizes etc when the image
		/// is already in the cache.
		/// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void RefreshMetrics()
		{
			this.BumpMetricsVersion();

			// Invalidate all child elements since their layout information depends on the 
			// metrics of the tree.
			//
			if ( null != this.UIElement)
				this.UIElement.DirtyChildElements(true);
		}

		#endregion // RefreshMetrics

		#region Adding Support for keyboard interaction

		internal System.Windows.Forms.Control EditorControlContainer
		{
			get
			{
				// An explicitly assigned container is held weakly so that this control does not
				// keep it alive. Once it is collected, the getter falls back to the top-level
				// ancestor.
				if ( this.editorControlForm != null && this.editorControlForm.IsAlive )
					return this.editorControlForm.Target as System.Windows.Forms.Control;

				// This requires the control to have a Parent; on an unparented control, container
				// is null and the loop dereferences it.
				System.Windows.Forms.Control container = this.Parent;
				while ( container.Parent != null )
					container = container.Parent;

				return container;
			}
			set
			{
				// Assigning null clears the override and restores the top-level-ancestor fallback.
				this.editorControlForm = value != null ? new WeakReference( value ) : null;
			}
		}

		#endregion Adding Support for keyboard interaction

		#region Accessibility

		/// <summary>
		/// Returns the accessible object for UltraTree.
		/// </summary>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance() 
		{
			return new TreeAccessibleObject( this );
		}

		/// <summary>
		/// Returns the accessible object for the specified node.
		/// </summary>
		/// <param name="node">The node to create the accessible object for.</param>
		/// <returns>The accessible object of the node.</returns>
		protected internal virtual System.Windows.Forms.AccessibleObject CreateNodeAccessibilityInstance( UltraTreeNode node )
		{
			UltraTreeNode.NodeAccessibleObject nao = new UltraTreeNode.NodeAccessibleObject( node );
			return nao.AccessibleObject;
		}

		/// <summary>
		/// Notifies the accessibility client applications of the specified <see cref="System.Windows.Forms.AccessibleEvents"/>.
		/// </summary>
		internal void AccessibilityNotifyClientsInternal( System.Windows.Forms.AccessibleEvents accEvent, int childID )
		{
			// Notifications are dropped before a handle exists or during disposal, because the
			// accessibility notification needs a live window handle.
			if ( this.IsDisposed || this.Disposing || ! this.IsHandleCreated )
				return;

			// Focus events are raised only while the control actually has focus, so that clients
			// are not told about focus that another control holds.
			if ( accEvent == System.Windows.Forms.AccessibleEvents.Focus && !this.Focused )
				return;

			this.AccessibilityNotifyClients ( accEvent, childID );
		}

		#endregion Accessibility

		#region SaveSettingsFormat

		/// <summary>
		/// Returns or sets the format to be used while storing component settings.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_SaveSettingsFormat")]
		[LocalizedCategory("LC_Serialization")]
		public SaveSettingsFormat SaveSettingsFormat
		{
			get
			{
				return this.saveSettingsFormat;
			}
			set
			{
				if (this.saveSettingsFormat == value)
					return;

				// Undefined enum values, such as casts of arbitrary integers, are rejected before
				// being stored.
				if (false == Enum.IsDefined(typeof(SaveSettingsFormat), value))
					throw new InvalidEnumArgumentException("SaveSettingsFormat", (int)value, typeof(SaveSettingsFormat));

				this.saveSettingsFormat = value;

				this.NotifyPropChange(PropertyIds.SaveSettingsFormat);
			}
		}

		/// <summary>
		/// Indicates whether the <b>SaveSettingsFormat</b> property should be persisted.
		/// </summary>
		/// <returns>True if the <b>SaveSettingsFormat</b> property is not equal to <b>SaveSettingsFormat.Binary</b></returns>
		/// <seealso cref="SaveSettingsFormat"/>
		/// <seealso cref="ResetSaveSettingsFormat"/>
		protected bool ShouldSerializeSaveSettingsFormat()
		{
			// Binary is the default and is therefore not persisted; ResetSaveSettingsFormat
			// restores it.
			return this.SaveSettingsFormat != SaveSettingsFormat.Binary;
		}

		/// <summary>
		/// Resets the SaveSettingsFormat property to its default value.
		/// </summary>
		/// <seealso cref="SaveSettingsFormat"/>
		/// <seealso cref="ShouldSerializeSaveSettingsFormat"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSaveSettingsFormat()
		{
			this.SaveSettingsFormat = SaveSettingsFormat.Binary;
		}
		#endregion //SaveSettingsFormat


		#region UltraTreeApplicationSettings

		private UltraTreeApplicationSettings Settings
		{
			get
			{
				// Created lazily with the SettingsKey current at first use. Changing SettingsKey
				// afterward does not recreate this instance.
				if (this.settings == null)
					this.settings = new Infragistics.Win.UltraWinTree.UltraTree.UltraTreeApplicationSettings(this, this.settingsKey);

				return this.settings;
			}
		}

		#region IPersistComponentSettings Members

		#region LoadComponentSettings

		///<summary>
		/// Loads the component settings from the Application's user settings file.
		///</summary>
		public void LoadComponentSettings()
		{
			bool loaded = false;
			bool tryBinary = false;
			bool tryXml = false;

			// decide which format to try first based on the current
			// format that has been set on the UltraTree.
			bool tryCurrentFormatFirst = true;

			// Any value other than Binary or Xml keeps the default and tries Binary first.
			switch (this.saveSettingsFormat)
			{
				case(SaveSettingsFormat.Binary):
					tryCurrentFormatFirst = true;
					break;
				case(SaveSettingsFormat.Xml):
					tryCurrentFormatFirst = false;
					break;
			}

			// try the current format, if that fails
			// try the other format
			if (tryCurrentFormatFirst)
			{
				tryBinary = true;
				loaded = this.LoadComponentSettingsFromBinary();

				// The tryXml and tryBinary flags are never true here, so the other format is
				// always tried as a fallback when the first one fails. The fallback's result is
				// not used.
				if (!loaded && !tryXml)
				{
					this.LoadComponentSettingsFromXml();
				}
			}
			else
			{
				tryXml = true;
				loaded = this.LoadComponentSettingsFromXml();
				if (!loaded && !tryBinary)
					this.LoadComponentSettingsFromBinary();


			}
		}

		private bool LoadComponentSettingsFromBinary()
		{
			bool loaded = false;

			byte[] data = this.Settings.BinaryData;

			// Null or empty saved data counts as not loaded without attempting to deserialize.
			if (data != null && data.Length > 0)
			{				
					// The stream is closed in the finally block even if LoadFromBinary throws.
					MemoryStream stream = new MemoryStream();
					try
					{
						stream.Write(data, 0, data.Length);
						stream.Position = 0;
						try
						{
							// A failed binary load is swallowed and reported as false, so corrupt
							// binary data falls through to the XML attempt.
							this.LoadFromBinary(stream);
							loaded = true;
						}
						catch
						{
						}
					}
					finally
					{
						stream.Close();
					}
				

			}
			return loaded;
		}

		#endregion LoadComponentSettings

		#region ResetComponentSettings

		/// <summary>
		/// Resets the component settings for the key specified by the SettingsKey property.
		/// </summary>
		public void ResetComponentSettings()
		{
			this.Settings.Reset();
		}

		#endregion //ResetComponentsSettings

		#region SaveSettings

		/// <summary>
		/// Returns or sets whether the settings are to be saved.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_SaveSettings")]
		[LocalizedCategory("LC_Serialization")]
		public bool SaveSettings
		{
			get
			{
				return this.saveSettings;
			}
			set
			{
				if (this.saveSettings == value)
					return;

				this.saveSettings = value;

				this.NotifyPropChange(PropertyIds.SaveSettings);
			}
		}

		/// <summary>
		/// Indicates whether the <b>SaveSettings</b> property should be persisted.
		/// </summary>
		/// <returns>True if the <b>SaveSettings</b> property is not equal to <b>False</b></returns>
		/// <seealso cref="SaveSettings"/>
		/// <seealso cref="ResetSaveSettings"/>
		protected bool ShouldSerializeSaveSettings()
		{
			return this.SaveSettings;
		}

		/// <summary>
		/// Resets the SaveSettings property to its default value.
		/// </summary>
		/// <seealso cref="SaveSettings"/>
		/// <seealso cref="ShouldSerializeSaveSettings"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSaveSettings()
		{
			this.SaveSettings = false;
		}

		#endregion //SaveSettings

		#region SettingsKey

		/// <summary>
		/// Returns or sets the Application's settings key to be used while storing or retreiving
		/// UI state information.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_SettingsKey")]
		[LocalizedCategory("LC_Serialization")]
		public string SettingsKey
		{
			get
			{
				return this.settingsKey;
			}
			set
			{
				if (this.settingsKey == value)
					return;

				this.settingsKey = value;

				this.NotifyPropChange(PropertyIds.SettingsKey);
			}
		}

		/// <summary>
		/// Indicates whether the <b>SettingKey</b> property should be persisted.
		/// </summary>
		/// <returns>True if the <b>SettingKey</b> property is not equal to <see cref="String.Empty" xrefType="field" /></returns>
		/// <seealso cref="SettingsKey"/>
		/// <seealso cref="ResetSettingsKey"/>
		protected bool ShouldSerializeSettingsKey()
		{
			// A null key differs from string.Empty, so a null SettingsKey is reported as needing
			// serialization.
			return this.SettingsKey != string.Empty;	
		}

		/// <summary>
		/// Resets the SettingsKey property to its default value.
		/// </summary>
		/// <seealso cref="SettingsKey"/>
		/// <seealso cref="ShouldSerializeSettingsKey"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettingsKey()
		{
			this.SettingsKey = string.Empty;
		}

		#endregion //SettingsKey
 
		#endregion //IPersistComponentSettings Members

		#endregion //UltraTreeApplicationSettings

		#region ColumnSettings

		/// <summary>
		/// A collection of settings related to columns, like column sets, columns scrolling etc..
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraTree_P_ColumnSettings")]
		[LocalizedCategory("LC_Behavior")]
		public UltraTreeColumnSettings ColumnSettings
		{
			get
			{
				if (null == this.columnSettings)
				{
					this.columnSettings = new UltraTreeColumnSettings(this);
					// The change handler is attached only once, when the instance is created, so
					// repeated getter calls do not stack subscriptions.
					this.columnSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Re-initializes the control link if the settings object has lost it, so the
				// returned object is always bound to this tree.
				if (null == this.columnSettings.Control)
					this.columnSettings.InitControl(this);

				return this.columnSettings;
			}
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeColumnSettings()
		{
            if (null != this.columnSettings)
				return this.columnSettings.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnSettings()
		{
			// We should always call reset on column settings. Column settings actually resets
			// sub objects like column sets and whatnot.
			if ( null != this.columnSettings )
			{
				this.columnSettings.Reset();
			}
		}

		#endregion // ColumnSettings

		#region DataSource
		/// <summary>
		/// Returns or sets the data used to populate the tree.
		/// </summary>
		/// <seealso cref="DataMember"/>
		/// <seealso cref="SetDataBinding"/>
		/// <seealso cref="Nodes"/>
		/// <seealso cref="UltraTreeNode.Nodes"/>
		/// <seealso cref="Infragistics.Win.UltraWinTree.Override.NodeBindingCollection"/>
		[RefreshProperties(RefreshProperties.All)]
		[AttributeProvider( typeof ( System.ComponentModel.IListSource) )]
		[LocalizedDescription("LD_UltraTree_P_DataSource")]
        [LocalizedCategory("LC_Behavior")]
		public object DataSource
		{
			get 
			{ 
				return this.Nodes.DataSource;
			}
			set 
			{  
				this.Nodes.DataSource = value;
			}
		}

		/// <summary>
		/// Used by the property serialization architecture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataSource( )
		{
			return this.Nodes.ShouldSerializeDataSource( );
		}

		/// <summary>
		/// Used by the property serialization architecture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataSource( )
		{
			this.Nodes.ResetDataSource( );
		}
		#endregion // DataSource

		#region DataMember
		/// <summary>
		/// Returns or sets a specific table for a data source that contains more than one data member(i.e. Dataset).
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]		
		[LocalizedDescription("LD_UltraTree_P_DataMember")]
        [LocalizedCategory("LC_Behavior")]
		public string DataMember
		{
			get 
			{ 
				return this.Nodes.DataMember;
			}
			set 
			{ 
				this.Nodes.DataMember = value;
			}
		}

		/// <summary>
		/// Used by the property serialization architecture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataMember( )
		{
			return this.Nodes.ShouldSerializeDataMember( );
		}

		/// <summary>
		/// Used by the property serialization architecture.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataMember( )
		{
			this.Nodes.ResetDataMember( );
		}

		#endregion // DataMember

		#region		SynchronizeCurrencyManager
		/// <summary>
		/// Returns or sets whether to synchronize the tree's bound nodes collection with a table(member) in a data source.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property determines whether the tree and the data source are always in sync. When True, the tree
		/// just synchronizes its <see cref="TreeNodesCollection"/> with the list manager's "current item" member. When False,
		/// the list manager doesn't track changes in the tree and visa versa. This property defaults to false.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_UltraTree_P_SynchronizeCurrencyManager")]
        [LocalizedCategory("LC_Behavior")]
		public bool SynchronizeCurrencyManager
		{
			get
			{
				return synchronizeCurrencyManager;
			}
			set
			{
				if ( value != this.synchronizeCurrencyManager )
				{
					this.synchronizeCurrencyManager = value;
					NotifyPropChange( PropertyIds.SynchronizeCurrencyManager );
				}
			}
		}

		/// <summary>
		/// Used by the property serialization framework to determine when to persist the SynchronizeCurrencyManager property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeSynchronizeCurrencyManager(  )
		{
			return this.synchronizeCurrencyManager;
		}


		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSynchronizeCurrencyManager(  )
		{
			this.SynchronizeCurrencyManager = false;
		}
		#endregion // SynchronizeCurrencyManager

		#region ViewStyle

		/// <summary>
		/// Returns or sets the UltraTree's view style.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ViewStyle")]
		[LocalizedCategory("LC_Behavior")]
		public ViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				if ( value != this.viewStyle )
				{
					if ( ! Enum.IsDefined( typeof( ViewStyle ), value ) )
						throw new InvalidEnumArgumentException( "ViewStyle", (int)value, typeof( ViewStyle ) );

					this.viewStyle = value;

					// The metrics version is bumped on every real change because resolved layout
					// depends on the view style.
					this.BumpMetricsVersion( );

					// DirtyBorderStyleNodeVersion takes the view style into account.
					// 
					this.DirtyBorderStyleNodeVersion( );

					// The visible-node list and the scroll bounds are rebuilt immediately only in
					// ScrollToFill mode, where the top node must be re-validated against the new
					// row heights.
					if ( Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill == this.ScrollBoundsResolved )
					{
						this.VisibleNodesManager.IsDirty = true;
						this.ScrollbarControl.SetVScrollbarDirty(true);
						this.VisibleNodesManager.VerifyScrollBoundsForTopNode( );

						// This is needed because nodes in the tree (UI elements) query the
						// view style in their GetDefaultTextLeftMargin. Since we don't
						// rebuild the tree's ui element hierarchy, those nodes would use
						// a cached text left margin.
						// 
						// --------------------------------------------------------
						if ( null != this.UIElement )
						{
							// Dirties the children and then forces a synchronous re-verify, so
							// node elements drop their cached text margin before the next paint.
							this.UIElement.DirtyChildElements( false );
							this.UIElement.VerifyChildElements( true );
						}
						// --------------------------------------------------------
					}

					NotifyPropChange( PropertyIds.ViewStyle );
				}

			}
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeViewStyle( )
		{
			return this.viewStyle != ViewStyle.Default;	
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetViewStyle( )
		{
			this.ViewStyle = ViewStyle.Default;
		}

		/// <summary>
		/// Returns the resolved view style.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ViewStyle ViewStyleResolved
		{
			get
			{
				ViewStyle viewStyle = this.ViewStyle;
				if ( viewStyle != ViewStyle.Default )
					return viewStyle;

				// With no explicit style, the tree resolves to Grid if any column set, data
				// source, or bound root descendant exists; otherwise it resolves to Standard.
				if ( this.ColumnSettings.ColumnSets.Count > 0 || null != this.Nodes.DataSource
					|| this.BoundRootDescendantCount > 0 )
					return ViewStyle.Grid;

				return ViewStyle.Standard;
			}
		}

        internal bool IsViewStyleStandard
        {
            get
            {
                return ViewStyle.Standard == this.ViewStyleResolved;
            }
        }

		internal bool IsViewStyleGrid
		{
			get
			{
				return ViewStyle.Grid == this.ViewStyleResolved;
			}
		}

		internal bool IsViewStyleOutlookExpress
		{
			get
			{
				return ViewStyle.OutlookExpress == this.ViewStyleResolved;
			}
		}

		internal bool IsViewStyleFreeForm
		{
			get
			{
				return ViewStyle.FreeForm == this.ViewStyleResolved;
			}
		}

		#endregion // ViewStyle

		#region ScrollBounds

		/// <summary>
		/// Returns or sets an enumeration specifying whether the control has a fixed number of visible nodes or is scrollable.
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_ScrollBounds")]
		[LocalizedCategory("LC_Behavior")]
		public ScrollBounds ScrollBounds
		{
			get
			{
				return this.scrollBounds;
			}
			set
			{
				if ( value != this.scrollBounds )
				{
					if ( ! Enum.IsDefined( typeof( ScrollBounds ), value ) )
						throw new InvalidEnumArgumentException( "ScrollBounds", (int)value, typeof( ScrollBounds ) );

					this.scrollBounds = value;

					// Only invalidating the data when this property is set.
					//
					this.VisibleNodesManager.IsDirty = true;

					this.NotifyPropChange( PropertyIds.ScrollBounds );
				}
			}
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeScrollBounds( )
		{
			return scrollBounds != Infragistics.Win.UltraWinTree.ScrollBounds.Default;	
		}

		/// <summary>
		/// Used by the property serialization framework.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollBounds( )
		{
			this.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.Default;
		}

		#endregion // ScrollBounds

		internal bool ThemesActive
		{
			get
			{
				// OS themes count as active only when they are requested, supported, currently
				// active, and applied to application controls.
				if ( this.UseOsThemesResolved )
					return XPThemes.ThemesSupported && XPThemes.IsThemeActive
						&&  XPThemes.AppControlsThemeThemed
						;

				return false;
			}
		}

		#region GetAssociatedNodesCollections

		internal void GetAssociatedNodesCollections( ref ArrayList list, 
			UltraTreeNode node, UltraTreeColumnSet columnSet, bool includeDescendantsOfCollapsedNodes )
		{
			// Uses GetCount(false) to match the per-level loop below. The empty-root check
			// short-circuits every recursive call, not just the first.
			if ( null == list || 0 == this.Nodes.GetCount( false ) )
				return;

			// A null node means the root collection. A node without children yields null so that
			// no child collection is created just for the scan.
			TreeNodesCollection nodesColl = null != node ? ( node.HasNodes ? node.Nodes : null ) : this.Nodes;

			if ( null == nodesColl )
				return;

			bool found = false;

			if ( nodesColl.ColumnSetResolved == columnSet )
			{
				found = true;

				list.Add( nodesColl );
			}

			// Recursion into children happens when collapsed descendants are included, when the
			// node is expanded, or, in collapsed-excluded mode, only while this level did not
			// match. So a matching collapsed collection stops the descent.
			if ( includeDescendantsOfCollapsedNodes || ( null != node && node.Expanded ) 
				// Keep looking through the descendants while no match has been found.
				// 
				|| ( ! found && ! includeDescendantsOfCollapsedNodes )
				)
			{
				int count = nodesColl.GetCount( false );

				for ( int i = 0; i < count; i++ )
				{
					UltraTreeNode childNode = nodesColl.GetItem( i ) as UltraTreeNode;

					this.GetAssociatedNodesCollections( ref list, childNode, columnSet, includeDescendantsOfCollapsedNodes );
				}
			}
		}

		#endregion // GetAssociatedNodesCollections

		#region GetAssociatedNodes

		internal void GetAssociatedNodes( ref ArrayList list, UltraTreeNode node,
			UltraTreeColumnSet columnSet )
		{
			if ( null == list || 0 == this.Nodes.Count )
				return;

			// A node is listed only when it has its own override that explicitly names this column
			// set; column sets inherited from an ancestor are not matched here.
			if ( null != node && node.HasOverride 
				&& node.Override.HasColumnSet && node.Override.ColumnSet == columnSet )
			{
				list.Add( node );				
			}

			TreeNodesCollection nodesColl = null != node ? ( node.HasNodes ? node.Nodes : null ) : this.Nodes;

			if ( null == nodesColl )
				return;

			int count = nodesColl.Count;

			for ( int i = 0; i < count; i++ )
			{
				UltraTreeNode childNode = nodesColl[ i ];

				GetAssociatedNodes( ref list, childNode, columnSet );				
			}
		}

		#endregion // GetAssociatedNodes

		#region SetSelectedColumn

		// Specifies the column on which the last MouseDown/MouseUp was performed.
		// 
		internal void SetSelectedColumn( UltraTreeNodeColumn column )
		{
			this.selectedColumn = column;
		}

		#endregion // SetSelectedColumn

		#region SpanResizeCursors

		internal UltraTreeGridBagLayoutDragManager GridBagLayoutDragManager
		{
			get
			{
				if ( null == this.gridBagLayoutDragManager )
					this.gridBagLayoutDragManager = new UltraTreeGridBagLayoutDragManager( this );

				return this.gridBagLayoutDragManager;
			}
		}

		internal Cursor SpanResizeCursorHorz
		{
			get
			{
				if ( null == this.spanResizeCursorHorz )
				{
					// The cursor is loaded once and cached. If the resource stream is missing, it
					// is null, and the Cursor constructor receives null rather than this getter
					// reaching the fallback below.
					Stream stream = typeof(UltraTree).Module.Assembly.GetManifestResourceStream( typeof( UltraTree ), "SpanResizeHorz.cur" );
					this.spanResizeCursorHorz = new Cursor( stream );
					stream.Close();
				}

				// Return the default cursor if the resource could not be found
				if ( null == this.spanResizeCursorHorz )
					return Cursors.SizeWE;

				return this.spanResizeCursorHorz;
			}
		}
		
		internal Cursor SpanResizeCursorVert
		{
			get
			{
				if ( null == this.spanResizeCursorVert )
				{
					// Same caching as the horizontal cursor; the system SizeNS fallback applies
					// only when the field is still null.
					Stream stream = typeof(UltraTree).Module.Assembly.GetManifestResourceStream( typeof( UltraTree ), "SpanResizeVert.cur" );
					this.spanResizeCursorVert = new Cursor( stream );
					stream.Close();
				}

				// Return the default cursor if the resource could not be found
				if ( null == this.spanResizeCursorVert )
					return Cursors.SizeNS;

				return this.spanResizeCursorVert;
			}
		}

		#endregion // SpanResizeCursors

		#region GetDragScrollTimerIntervalHorz

		
		private static int GetDragScrollTimerIntervalHorz( int delta )
		{
			int maxInterval = HORIZONTAL_SCROLL_TIMER_MAX_INTERVAL;
			int minInterval = 5;

			Rectangle workingArea = Utilities.GetPrimaryScreen( ).WorkingArea;

			// Scales the drag distance against 40% of the primary screen's working-area width.
			// With a width of 1920, prominence is 768.
			double prominence = workingArea.Width * .4F;

			// The integer division happens before Log, so the ratio is truncated. For a max of 100
			// and a min of 5 this gives ln(20), about 3.0.
			double logFun = Math.Log( maxInterval / minInterval );

			double ratio = delta / prominence;
			ratio = Math.Abs( ratio * logFun ); 

			// The interval decays exponentially from maxInterval when delta is 0 toward
			// maxInterval/(max/min) when |delta| equals prominence. With max 100, min 5 and delta
			// 768 on a 1920-wide screen, that is 100/e^3.0, about 5. Larger deltas keep shrinking
			// the interval, down to the clamp of 1.
			int expVal = (int) (maxInterval / Math.Pow(2.718281828459045235360,ratio));

			// The floor of 1 stops a very large drag delta from producing a zero or negative timer
			// interval.
			if ( expVal < 1 )
				expVal = 1;

			return expVal;
		}

		#endregion // GetDragScrollTimerIntervalHorz

		#region OnToggleControlKey

		private void OnToggleControlKey( )
		{
			// Runs only with focus and a live handle. The cursor is re-set at its current position
			// only over an adjustable element, presumably so that the resize cursor is
			// re-evaluated under the new modifier state.
			if ( this.ContainsFocus && this.IsHandleCreated )
			{
				UIElement mainElement = this.UIElement;

				if ( null != mainElement )
				{
					Point mousePt = this.PointToClient( Control.MousePosition );

					AdjustableUIElement uiElem = mainElement.AdjustableElementFromPoint( mousePt ) as AdjustableUIElement;
					if ( null != uiElem )
					{
						// ----------------------------------------------------------------------
						TreeUtils.SetCursorPosition( Cursor.Position );
						// ----------------------------------------------------------------------
					}
				}
			}
		}

		#endregion // OnToggleControlKey

		#region SetDataBinding

		/// <summary>
		/// Sets the data source and the data member.
		/// </summary>
		/// <param name="dataSource">Specifies the DataSource that the manager is to represent</param>
		/// <param name="dataMember">Specifies the DataMember that the manager is to represent</param>
		public void SetDataBinding( Object dataSource, string dataMember )
		{
			this.SetDataBindingHelper( dataSource, dataMember, false );
		}

		#endregion // SetDataBinding

		#region InternalDesignerChangeNotificationsDisabled

		// Added a helper property to simplify the code.
		// 
		internal bool InternalDesignerChangeNotificationsDisabled
		{
			get
			{
				return this.DesignerChangeNotificationsDisabled;
			}
			// Acts as a nesting counter: each true must be balanced by a false. Two sets to true
			// followed by one false leave the counter at 1, so notifications stay disabled until
			// the outer caller also sets false.
			set
			{
				if ( value )
					this.internalDesignerChangeNotificationsDisabled++;
				else
					this.internalDesignerChangeNotificationsDisabled--;

				this.DesignerChangeNotificationsDisabled = 0 != this.internalDesignerChangeNotificationsDisabled;
			}
		}

		#endregion // InternalDesignerChangeNotificationsDisabled

		#region BoundRootDescendantCount

		internal int BoundRootDescendantCount
		{
			get
			{
				return this.boundRootDescendantCount;
			}
			set
			{
				if ( this.boundRootDescendantCount == value )
					return;

				// Negative values clamp to 0 instead of being stored, so an over-decrement, such
				// as removing 3 from a count of 2, ends at 0 and returns early. It skips the
				// metrics bump that a transition to 0 would otherwise cause.
				if ( value < 0 )
				{
					this.boundRootDescendantCount = 0;
					return;
				}

				// Metrics are bumped only when the count crosses zero in either direction, because
				// only that crossing can change ViewStyleResolved between Standard and Grid. A
				// change from 3 to 4 needs no bump.
				if ( 0 == value || 0 == this.boundRootDescendantCount )
					this.BumpMetricsVersion( );

				this.boundRootDescendantCount = value;
			}
		}

		internal void DecrementBoundRootDescendantCount( )
		{
			this.DecrementBoundRootDescendantCount( 1 );
		}

		internal void DecrementBoundRootDescendantCount( int count )
		{
			// A zero count returns early; negative results are clamped to 0 by the setter.
			if ( 0 == count )
				return;

			this.BoundRootDescendantCount = this.BoundRootDescendantCount - count;
		}

		internal void IncrementBoundRootDescendantCount( )
		{
			this.BoundRootDescendantCount = this.BoundRootDescendantCount + 1;
		}

		#endregion // BoundRootDescendantCount

		#region ColumnStructureVersion

		// A version for column structures so height calculations can return 
		// grid view's height right away and not having to loop through entire hierarchy of nodes.
		// This is just like metrics version.


		internal int ColumnStructureVersion { get { return this.columnStructureVersion; } }

		private void BumpColumnStructureVersion( )
		{
			// Wraps to 0 instead of overflowing, so the version keeps changing; consumers only
			// compare for inequality against a cached value.
			if ( int.MaxValue == this.columnStructureVersion )
				this.columnStructureVersion = 0;
			else
				this.columnStructureVersion = this.columnStructureVersion + 1;
		}

		#endregion // ColumnStructureVersion

		#region PropertyDescriptorManager

		/// <summary>
		/// Returns a instance of PropertyDescriptorManager object that caches the 
		/// PropertyDescriptors per band optionally using the current override.
		/// </summary>
		internal PropertyDescriptorManager PropertyDescriptorManager
		{
			get
			{
				if ( null == this.propertyDescriptorManager )
					this.propertyDescriptorManager = new PropertyDescriptorManager( );

				return this.propertyDescriptorManager;
			}
		}

		/// <summary>
		/// Disposes of the existing instance so a new one may be created with the 
		/// up to date info.
		/// </summary>
		internal void ResetPropertyDescriptorManager()
		{
			// Disposing and nulling lets the getter lazily build a fresh manager on next access.
			if ( null == this.propertyDescriptorManager )
				return;

			this.propertyDescriptorManager.Dispose( );
			this.propertyDescriptorManager = null;
		}

		#endregion // PropertyDescriptorManager

		#region SetDataBindingHelper

		private void SetDataBindingHelper( Object dataSource, string dataMember
			, bool forceUpdate )
		{
			this.Nodes.SetDataBindingHelper( dataSource, dataMember, forceUpdate );
		}

		#endregion // SetDataBindingHelper

		internal ShowBandNodes ShowBandNodes
		{
			get { return this.ColumnSettings.ShowBandNodes; }
		}

		#region EnsureTreeColumnSetsGenerated

		internal void EnsureTreeColumnSetsGenerated( bool ignoreDesignMode = false )
		{
			// Column sets are generated only when auto-generation is on and the tree is in design
			// mode, unless the caller passes ignoreDesignMode.
			if ( !this.ColumnSettings.AutoGenerateColumnSets )
				return;

            // We should only generate columnsets if the control is in design mode and
            // the designer has determined it needs to do so.
            if ( !this.IsDesignMode && !ignoreDesignMode )
				return;

			ArrayList nodesWithOverrides = new ArrayList();
			this.EnsureTreeColumnSetsGeneratedHelper(this.Nodes, nodesWithOverrides);
		}

		#endregion // EnsureTreeColumnSetsGenerated

		#region Hooking Into HostEvents

		private void HookDesignerHostLoaded( )
		{
			if ( ! this.DesignMode )
				return;

			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null == host )
				return;

			// Only one of the two events is hooked: an open transaction takes precedence over
			// loading, and if the host is neither in a transaction nor loading, no deferred data
			// source initialization happens at all.
			if ( host.InTransaction )
				host.TransactionClosing += new DesignerTransactionCloseEventHandler( this.OnDesignerTransactionClosing );
			else if ( host.Loading )
				host.LoadComplete += new EventHandler( this.OnDesignerHostLoadComplete );
		}

		/// <summary>
		/// Runs at most once per transaction close because the handler unsubscribes itself after
		/// initializing; a later transaction needs HookDesignerHostLoaded to be called again to
		/// re-hook.
		/// </summary>
		private void OnDesignerTransactionClosing( object sender, DesignerTransactionCloseEventArgs e )
		{
			this.DesignTimeDataSourceInitialization( );

			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != host )
				host.TransactionClosing -= new DesignerTransactionCloseEventHandler( this.OnDesignerTransactionClosing );
		}

		private void DesignTimeDataSourceInitialization( )
		{
			// We don't want to generate any events when we are inside of the
			// event firing as a result of setting the bound properties like DataSource,
			// Visible( DataBindings) or Enabled( DataBindings ), because that will again 
			// put the control into design-mode which will result in endless loop of
			// because of the designer reacting.
			this.preventPropChangeNotification = true;

			try
			{
				this.SetDataBindingHelper( this.DataSource, this.DataMember, true );

				// Any bound data source counts as one bound root descendant, which is enough for
				// ViewStyleResolved to pick Grid and for the count setter to bump the metrics
				// version on the 0-to-1 transition.
				this.BoundRootDescendantCount = null != this.DataSource ? 1 : 0;
			}
			finally
			{
				this.preventPropChangeNotification = false;
			}
		}

		private void OnDesignerHostLoadComplete( object sender, EventArgs e )
		{
			this.DesignTimeDataSourceInitialization( );

			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != host )
				host.LoadComplete -= new EventHandler( this.OnDesignerHostLoadComplete );
		}

		#endregion // Hooking Int oHostEvents
	}
	#endregion // UltraTree Class
}
