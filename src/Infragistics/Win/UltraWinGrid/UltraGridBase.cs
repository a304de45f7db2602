using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid.Design;

namespace Infragistics.Win.UltraWinGrid {
	using System;
	using System.Data;
	using System.Drawing.Design;
	using System.Drawing;
	using Infragistics.Win.AppStyling;
	using Infragistics.Win.AppStyling.Definitions;
	using Infragistics.Win.AppStyling.Runtime;
	using Infragistics.Shared.Serialization;
	using System.Collections;
	using System.Reflection;
	using System.Collections.Generic;

	/// <summary>
	/// Base class for the grid, combo and dropdown controls.
	/// </summary>
	[ Infragistics.Shared.LocalizedPropertyPage(
		 "PropertyPageCaptionGroupsAndColumns",
		 "Infragistics.Win.UltraWinGrid.Design.UltraGridGroupColumnsPropControl, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" ),
	  DesignerSerializer(
		 "Infragistics.Win.UltraWinGrid.GridControlCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
		 "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ) ]
	public abstract class UltraGridBase : Infragistics.Win.UltraControlBase,
		IUIElementTextProvider,
		IUIElementProvider, 
		System.ComponentModel.ISupportInitialize, 
		Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo,
		Infragistics.Shared.Serialization.ICodeDomSerializable,
		ISupportPresets,
		Infragistics.Win.CalcEngine.IUltraCalcParticipant
	{
		#region Member Variables

		private UltraGridDisplayLayout layout;
		private LayoutsCollection layouts;
		private bool initializing;
		private bool initializeLayoutFired;
		/// <summary>
		/// True while the control is drawing.
		/// </summary>
		protected bool drawingValue;
		private object dataSource;
		private System.Windows.Forms.BindingManagerBase bindingManager;
		internal bool inSet_ListManager;
		private ColScrollRegion activeColScrollRegion;
		private RowScrollRegion activeRowScrollRegion;
		/// <summary>
		/// The current active row.
		/// </summary>
		protected UltraGridRow currentActiveRow;
		private UltraGridRow tempActiveRow;
		private System.Windows.Forms.Timer paintTimer;
		internal bool tempActiveRow_ScrollIntoView;
		private System.Windows.Forms.ImageList imageList;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private bool in_getActiveRow;
		private bool in_VerifyDataSourceAttached;
		private bool isSerializing;
		private bool rowSynchronizationSuspended;
		private bool summaryUpdatesSuspended;
		private Infragistics.Win.CalcEngine.IUltraCalcManager calcManager;
		private Infragistics.Win.CalcEngine.IUltraCalcManager lastCalcManagerGridRegisteredTo;
		private bool forceDesignMode;
		internal bool dontLoadDataSource;
		private System.Windows.Forms.Cursor hideColumnCursor;
		private ColumnChooserDialog cachedColumnChooserDialog;
		private List<UltraGridColumnChooser> registeredColumnChoosers;
		internal UltraGridBase.ColumnChooserCache cachedColumnChooserDragInfo;
		internal bool columnChooserHasBeenDispalyedAtLeastOnce;
		/// <summary>
		/// The value list used for the filter dropdown.
		/// </summary>
		protected ValueList filterDropDown;
		internal const System.Windows.Forms.ControlStyles DoubleBufferControlStyle = System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer;
		internal GridBagLayoutDragStrategy gridBagLayoutDragStrategy;
		internal Dictionary<UltraGridColumn, UltraGridColumn> deserializedColumnsToActualColumnsMap;
		internal int tmp;
		private bool preventPropChangeNotification;
		private bool delayDesignTimeDataSourceInitialization;
		private bool firstDraw = true;
		private string dataMember = string.Empty;

		#endregion // Member Variables

		#region Abstract Members

		/// <summary>
		/// Returns the key action mappings of the control.
		/// </summary>
		protected internal abstract KeyActionMappingsBase GetKeyActionMappings();

		/// <summary>
		/// Returns the current state of the control.
		/// </summary>
		protected internal abstract long GetCurrentState();

		/// <summary>
		/// Performs the specified key action.
		/// </summary>
		protected internal abstract bool PerformKeyAction(System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown);

		/// <summary>
		/// Returns true while the InitializeLayout event is being raised.
		/// </summary>
		protected internal abstract bool InInitializeLayout { get; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal abstract HeaderClickAction HeaderClickActionDefault { get; }

		#endregion // Abstract Members

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Constructor
		/// </summary>
		protected UltraGridBase() : base() 
		{
			// init the flags that were previously init by the control style
			// bits so that we no longer need the style bit values
			//
			this.SetStyle( ControlStyles.AllPaintingInWmPaint,	true );
			this.SetStyle( ControlStyles.ResizeRedraw,			true );
			this.SetStyle( ControlStyles.Selectable,			true );
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
			this.SetStyle( ControlStyles.StandardClick, true );
			this.SetStyle( ControlStyles.StandardDoubleClick, true );
	
		}

		#region UIAutomation

		/// <summary>
		/// Creates the UI automation provider for the specified context.
		/// </summary>
		protected override IRawElementProviderFragment CreateUIAutomationProvider(object context)
		{
			if (context == this)
				return new UltraGridUIAProviderStub(this).Provider;

			return base.CreateUIAutomationProvider(context);
		}

		/// <summary>
		/// Stub type used to fork our accessibility/UIA health among UIA and LegacyIAscc
		/// </summary>
		protected internal class UltraGridUIAProviderStub : Infragistics.Win.UltraControlBase.UltraControlUIAProviderStub
		{
			/// <summary>
			/// Constructs a new instance
			/// </summary>
			/// <param name="gridBase">The associated grid</param>
			public UltraGridUIAProviderStub(UltraGridBase gridBase)
				: base(gridBase)
			{
			}

			/// <summary>
			/// Constructs a new instance
			/// </summary>
			/// <param name="gridBase">The associated grid</param>
			/// <param name="controlElement">
			/// The window element representing the broken-apart version of a Control that the
			/// Provider instance will try to represent
			/// </param>
			public UltraGridUIAProviderStub(UltraGridBase gridBase, IUltraControlElement controlElement)
				: base(gridBase, controlElement)
			{
			}

			/// <summary>
			/// Gets the Automation Peer element corresponding to the specified coordinates.
			/// </summary>
			/// <param name="clientPoint">A point in client coordinates</param>
			/// <returns></returns>
			public override IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
			{
				IRawElementProviderFragment baseReturnValue = base.ElementProviderFromPoint(clientPoint);

				// this is only non-null when the control element's stub supports UIA
				if (baseReturnValue == null)
				{
					// if the base told us there's nothing to be found, trust it
					return null;
				}

				// if there's an editor in the cell, figure out if they point is over that and if it is, return 
				// the corresponding editor's AP element
				RowColRegionIntersectionUIElement.CellUiaProviderStub cellStub =
					Infragistics.Win.UIAutomation.Utilities.GetStub(baseReturnValue) as RowColRegionIntersectionUIElement.CellUiaProviderStub;

				if (cellStub != null && cellStub.EditorUIAProviderStub != null)
				{
					IRawElementProviderFragment editorReturnValue = cellStub.EditorUIAProviderStub.ElementProviderFromPoint(clientPoint);
					if (editorReturnValue != null)
						return editorReturnValue;
				}

				// otherwise, use the element
				return baseReturnValue;
			}

			/// <summary>
			/// Returns the ControlType of this element
			/// </summary>
			/// <returns>The local control type of this object</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Custom;
			}

			/// <summary>
			/// Gets the default name of the data grid using the caption text
			/// </summary>
			/// <returns>A reasonable value for the default name.</returns>
			protected internal override String GetDefaultName()
			{
				UltraGrid grid = this.Grid;
				if ( null != grid && grid.HasCaption)
					return grid.Text;
				return base.GetDefaultName();
			}

			/// <summary>
			/// Returns the element that currently has keyboard focus.
			/// </summary>
			/// <returns>
			/// An instance of IRawElementProviderFragment representing the focused object in this subtree,
			/// or null if no object has focus.
			/// </returns>
			public override IRawElementProviderFragment GetFocus()
			{
				return base.GetFocus();
			}

			/// <summary>
			/// Called from ElementProviderFromHandle to determine if an element tree root could have focus
			/// </summary>
			/// <returns>
			/// True - the grid is keyboard focusable.
			/// </returns>
			protected override bool GetIsKeyboardFocusable()
			{
				return true;
			}

			#region Properties

			/// <summary>
			/// Gets the associated grid
			/// </summary>
			public UltraGridBase GridBase
			{
				get
				{
					return this.Context as UltraGridBase;
				}
			}

			/// <summary>
			/// Gets the active column scroll region if there is one or null
			/// </summary>
			private ColScrollRegion ActiveColScrollRegion
			{
				get
				{
					UltraGridBase grid = this.GridBase;
					if (grid != null)
					{
						ColScrollRegion csr = grid.ActiveColScrollRegion;
						if (csr != null)
							return csr;
					}

					return null;
				}
			}

			/// <summary>
			/// Gets the active row scroll region if there is one or null
			/// </summary>
			private RowScrollRegion ActiveRowScrollRegion
			{
				get
				{
					UltraGridBase grid = this.GridBase;
					if (grid != null)
					{
						RowScrollRegion rsr = grid.ActiveRowScrollRegion;
						if (rsr != null)
							return rsr;
					}

					return null;
				}
			}

			/// <summary>
			/// Gets the UltraGrid 
			/// </summary>
			/// <value>null if the underlying control is not an UltraGrid</value>
			private UltraGrid Grid
			{
				get
				{
					return this.GridBase as UltraGrid;
				}
			}

			#endregion Properties

			#region Methods

			/// <summary>
			/// Returns the Automation Peer provider from the data area element
			/// </summary>
			/// <returns>Returns the Automation Peer provider from the data area element</returns>
			private IRawElementProviderFragment GetDataAreaUIElementProvider()
			{
				DataAreaUIElement dataAreaElement = this.GridBase.DisplayLayout.DataAreaElement;
				return dataAreaElement.UIAutomationProvider;
			}

			#endregion Methods
		}

		#endregion // UIAutomation

		#region Base Class Overrides

		/// <summary>
		/// Not used by the grid.
		/// </summary>
		[ Browsable(false),
		  EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public override System.Drawing.Color BackColor
		{
			get{ return base.BackColor;  }
			set{ base.BackColor = value; }
		}

		/// <summary>
		/// Not used by the grid.
		/// </summary>
		[ Browsable(false),
		  EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden) ]
		public override System.Drawing.Color ForeColor
		{
			get{ return base.ForeColor;  }
			set{ base.ForeColor = value; }
		}

		/// <summary>
		/// Not used by the grid.
		/// </summary>
		[ Browsable(false),
		  EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ) ]
		public override System.Drawing.Image BackgroundImage
		{
			get{ return base.BackgroundImage;  }
			set{ base.BackgroundImage = value; }
		}

		#endregion // Base Class Overrides

		/// <summary>
		/// Returns true if we are in the middle of drawing
		/// </summary>
		internal bool Drawing
		{ 
			get
			{
				return this.drawingValue;
			}
		}

		/// <summary>
		/// Specifies whether the grid has already been drawn
		/// </summary>
		internal bool FirstDraw 
		{
			get 
			{ 
				return this.firstDraw; 
			} 
		}

		/// <summary>
		/// Resets the FirstDraw flag
		/// </summary>
		protected void ResetFirstDrawFlag()
		{
			this.firstDraw = false; 
		}

		/// <summary>
		/// Returns the binding manager for the current DisplayMember
		/// </summary>
		internal System.Windows.Forms.BindingManagerBase BindingManager
		{
			get { return this.bindingManager; }
		}

		#region BindingListChanged

		/// <summary>
		/// Only Reset and schema changes (property descriptor added, deleted or changed) are
		/// handled. Item-level changes return early.
		/// </summary>
		private void BindingListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// This handler can run while the control is being disposed, after the binding manager
			// has been cleared.
			if (this.BindingManager == null)
				//We might get notified while we are being disposed and can't really do too much in this
				//method if our binding manager is null
				return;

			try
			{
				ListChangedType changeType = e.ListChangedType;

				bool descriptorChanged = changeType == ListChangedType.PropertyDescriptorAdded
					|| changeType == ListChangedType.PropertyDescriptorDeleted
					|| changeType == ListChangedType.PropertyDescriptorChanged;

				if (changeType != ListChangedType.Reset && !descriptorChanged)
					return;

				if (descriptorChanged)
				{
					if (
						this.DisplayLayout != null
						&&
						this.DisplayLayout.SortedBands.Count > 0
						&&
						this.BindingManager == this.DisplayLayout.SortedBands[0].BindingManager
						)
					{
						ColumnsCollection columns = this.DisplayLayout.SortedBands[0].Columns;
						
						// Chaptered columns are child-band relations, not data fields. For
						// example, 5 bound columns with 2 chaptered leaves 3, and any value above
						// zero means band 0 still has real columns, so no rebind is needed.
						int		columnsCount	 = columns.BoundColumnsCount - columns.ChapteredColumnsCount;

						if ( columnsCount > 0 )
							return;

						// Band 0 has no data columns after the schema change, so the list manager
						// is rebuilt to pick up the new structure.
						this.Set_ListManager( this.DataSource, this.DataMember );
					}

					// The flag is cleared so that InitializeLayout fires again for the new schema.
					this.ResetInitializeLayoutFiredFlag();
				}

				// A rebind also happens when band 0 is bound to a different manager than the
				// control's own, for example after a Reset replaced the list.
				if (this.DisplayLayout == null
					|| this.DisplayLayout.SortedBands.Count == 0
					|| this.BindingManager != this.DisplayLayout.SortedBands[0].BindingManager)
					this.Set_ListManager(this.DataSource, this.DataMember);
			}
			catch (System.Exception) 
			{
			}
		}

		#endregion // BindingListChanged

		#region ActiveColScrollRegion

		/// <summary>
		/// Gets or sets the active ColScrollRegion. 
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinGrid.ColScrollRegion ActiveColScrollRegion 
		{
			get 
			{
				// get will return null if there are no regions
				if ( null == this.activeColScrollRegion ||
					 this.activeColScrollRegion.Disposed )
				{
					
					if ( null != this.DisplayLayout &&
						 null != this.DisplayLayout.ColScrollRegions )
						this.activeColScrollRegion = (Infragistics.Win.UltraWinGrid.ColScrollRegion)this.DisplayLayout.ColScrollRegions.FirstVisibleRegion;
					else
						this.activeColScrollRegion = null;
				}

				return this.activeColScrollRegion;
			}
			set 
			{
				if( this.activeColScrollRegion != value )
				{
					// A scroll region from another layout, such as a print layout, cannot become
					// active here. The same rule holds for row scroll regions.
					if ( value.Layout != this.DisplayLayout )
					{						
						throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_293"));
					}

					this.activeColScrollRegion = value;

					// Redraw the active row to update the editor's parent, if just switching between two visible column 
					// scroll regions.
					if (this.currentActiveRow != null
						&& this.ContainsFocus
						&& this.ActiveRow != null)
					{
						this.ActiveRow.InvalidateItemAllRegions();
					}
				}
			}
		}

		internal void InternalResetActiveColScrollRegion()
		{
			this.activeColScrollRegion = null;
		}

		internal void InternalResetActiveRowScrollRegion()
		{
			this.activeRowScrollRegion = null;
		}

		#endregion // ActiveColScrollRegion

		#region TooltipTool

		/// <summary>
		/// Internal used by the grid to register a source using a control that will display tooltips for the grid.
		/// </summary>
		protected internal virtual ToolTip TooltipTool
		{
			get { return null; }
		}

		internal int InternalScrollControl (int xAmount, int yAmount, System.Drawing.Rectangle scrollRect, System.Drawing.Rectangle clipRect, ref System.Drawing.Rectangle updateRect, bool erase, bool invalidate, bool scrollChildren, short smoothScrollAmount)
		{
			return this.ScrollControl (xAmount, yAmount, scrollRect, clipRect, ref updateRect, erase, invalidate, scrollChildren, smoothScrollAmount);
		}

		#endregion TooltipTool

		#region ActiveRowScrollRegion

		/// <summary>
		/// Gets or sets the active RowScrollRegion. 
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Infragistics.Win.UltraWinGrid.RowScrollRegion ActiveRowScrollRegion 
		{
			get 
			{
				// get will return null if there are no regions
				if ( null == this.activeRowScrollRegion ||
					 this.activeRowScrollRegion.Disposed )
				{
					if ( null != this.DisplayLayout &&
						 null != this.DisplayLayout.RowScrollRegions )
						this.activeRowScrollRegion = 
							(Infragistics.Win.UltraWinGrid.RowScrollRegion)this.DisplayLayout.RowScrollRegions.FirstVisibleRegion;
					else
						this.activeRowScrollRegion = null;
				}

				return this.activeRowScrollRegion;
			}
			set 
			{
				if( this.activeRowScrollRegion != value )
				{
					if ( value.Layout != this.DisplayLayout )
					{						
						throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_293"));
					}

					this.activeRowScrollRegion = value;
					if (this.currentActiveRow != null && this.ContainsFocus && this.ActiveRow != null)
					{
						this.ActiveRow.InvalidateItemAllRegions();
					}
				}
			}
		}

		#endregion // ActiveRowScrollRegion

		#region TempActiveRow

		internal void PaintTimer_Tick(object source, System.EventArgs e)
		{
			// A tick can arrive after the layout is gone; in that case nothing is promoted.
			if (this.DisplayLayout == null || this.DisplayLayout.Disposed)
				return;

			if (this.paintTimer != null)
				this.paintTimer.Enabled = false;

			// UltraGrid has its own promotion logic. Other derived controls simply make the temp
			// row active if it differs from the current active row.
			if (this is UltraGrid)
				((UltraGrid)this).EnsureTempActiveRowAssigned();
			else
			if (this.TempActiveRow != null
				&& this.ActiveRow != this.TempActiveRow)
			{
				this.ActiveRow = this.TempActiveRow;
			}
		}

		internal UltraGridRow TempActiveRow
		{
			set
			{
				this.SetTempActiveRow(value, true);
			}
			get
			{
				return this.tempActiveRow;
			}
		}

		internal void SetTempActiveRow(UltraGridRow tempActiveRow, bool scrollIntoView)
		{
			// The scroll-into-view request only holds when a row is given. Setting a null temp row
			// always clears the request.
			this.tempActiveRow_ScrollIntoView = tempActiveRow != null & scrollIntoView;

			if (this.tempActiveRow != tempActiveRow)
			{
				// set the tempActiveRow member var					
				//
				this.tempActiveRow = tempActiveRow;

				// While row synchronization is suspended, the temp row is only stored so there is
				// something to paint. No timer is started to promote it to the active row.
				if (this.RowSynchronizationSuspended)
					// no need to continue here because we're only
					// setting the temp active row so that we have something
					// to paint if one is not set
					return;

				// The timer is created lazily on the first non-null temp row and reused after
				// that.
				if (this.paintTimer == null && this.tempActiveRow != null)
				{
					this.paintTimer = Infragistics.Win.Utilities.CreateTimer();
					this.paintTimer.Tick += new EventHandler(this.PaintTimer_Tick);
				}

				if (this.paintTimer != null)
				{
					// Stopping and restarting the timer debounces the change. Only a temp row that
					// stays unchanged for 1000 ms is promoted by PaintTimer_Tick.
					this.paintTimer.Stop();

					if (this.tempActiveRow != null)
					{
						this.paintTimer.Interval = 1000;
						this.paintTimer.Start();
					}
				}
			}
		}

		internal void ActiveRowInvalidHelper()
		{
			UltraGridRow tempRow = this.TempActiveRow;

			// A still-valid temp row is set aside because ClearActiveRow below also clears
			// TempActiveRow. It is put back afterwards.
			bool cachedTempRowValid = tempRow != null && tempRow.IsStillValid;
			if ( cachedTempRowValid )
				this.tempActiveRow = null;

			// If we have a row we need to verify that the scrolled into view
			// pivot item is valid
			if ( null != this.currentActiveRow )
			{
				// Each row scroll region may be pivoting on the row being invalidated, so pivots
				// are re-verified before the active row is dropped.
				foreach ( Infragistics.Win.UltraWinGrid.RowScrollRegion rowScrollRegion in this.DisplayLayout.RowScrollRegions )
				{
					rowScrollRegion.VerifyPivotItem();
				}
			}

			this.ClearActiveRow();

			if (cachedTempRowValid)
				this.tempActiveRow = tempRow;
		}		

		#endregion TempActiveRow

		#region ActiveRow

		/// <summary>
		/// Gets or sets the active row.
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public UltraGridRow ActiveRow 
		{
			get 
			{		
				this.VerifyActiveRowValid();

				return this.currentActiveRow;
			}
			set 
			{		
				this.VerifyActiveRowValid();

				if ( this.currentActiveRow != value )
				{
					this.SetActiveRow( value, true );
				}
				else
				{
					this.TempActiveRow = null;
				}
				
			}
		}

		internal void VerifyActiveRowValid()
		{
			// Verify in case the current active row is invalid
			//
			if ( null != this.currentActiveRow && false == this.in_getActiveRow &&
				 false == this.currentActiveRow.IsStillValid ) 
			{
				this.in_getActiveRow = true;

				try 
				{
					UltraGrid grid = this as UltraGrid;

					if ( null != grid )
					{
						UltraGridCell cell = grid.ActiveCell;

						// Edit mode is committed before the row is discarded, so the editor does
						// not stay bound to a dead row.
						if ( null != cell && cell.IsInEditMode )
							cell.ExitEditMode( true, true );
					}
				}
				catch ( Exception ) 
				{
					// if they messed up the active row then it would be best to
					// just eat the exception since the most likely problem is a
					// data bound control that failed an update
				}

				// Cache off the temporary active row and restore it since 
				// the method below will clear it.
				//
				this.ActiveRowInvalidHelper();

				this.in_getActiveRow = false;
			}
		}

		internal void SetActiveRow( UltraGridRow row, bool scrollIntoView ) 
		{
			// If the row we're trying to set doesn't exist anymore, leave.
			//
			if (row != null && row.IsStillValid == false)
				row = null;

			// An unmodified template add-row that is disabled must not become the active row.
			if (row != null && row.IsTemplateAddRow && Activation.Disabled == row.ActivationResolvedInternal)
				return;

			UltraGridRowEditTemplate editTemplate = null;

			// If the active row was changing, close the row edit template of the current active row if needed.
			if (this.ActiveRow != null)
			{
				editTemplate = this.ActiveRow.RowEditTemplateResolved;

				try
				{
					if (editTemplate != null && editTemplate.IsShown)
					{
						// The open template is closed when the new row would not show it in place:
						// no row, a different template, a disabled or hidden row, or single-row UI
						// mode. A refused close cancels the whole activation.
						if (null == row || row.RowEditTemplateResolved != editTemplate || row.IsDisabled || row.HiddenResolved || RowEditTemplateUIType.SingleRow == row.Band.RowEditTemplateUITypeResolved)
						{
							bool forceClose = this.ActiveRow.forceTemplateCloseOnActionRowChanged;

							if (editTemplate.Close(true, forceClose) == false)
								return;
						} 
					} 
				}
				finally
				{
					// The force-close flag applies to one activation attempt only, so it is reset
					// even when the close was refused.
					this.ActiveRow.forceTemplateCloseOnActionRowChanged = false;
				}
			}

			// Need to blast the temp row as well.
			// If they want our temp row it is important for them to know that
			// it could be overwritten by future updates
			//
			this.TempActiveRow = null;

			// OnActiveRowCleared returns false when BeforeRowActivate was cancelled or the update
			// of the old row failed. In that case the active row stays as it was.
			if ( this.OnActiveRowCleared( true ) )
			{
				// The temp row is cleared again because handlers of the cleared event may have set
				// a new one.
				this.TempActiveRow = null;

				// set local var to row that was passed in and fire the AfterRowActivate event
				//
				this.OnActiveRowChange(row, scrollIntoView);

				// A handler may have redirected or refused the change, so the template and focus
				// follow-up only run when the requested row actually became active.
				if ( this.ActiveRow == row )
				{
					// If the edit template is not displayed, set its row to the new active row
					// if the new row uses the same template; otherwise clear it.
					//
					if (editTemplate != null && editTemplate.Row != null && !editTemplate.IsShown)
					{
						UltraGridRowEditTemplate newActiveRowEditTemplate = row != null
							? row.RowEditTemplateResolved
							: null;

						if (newActiveRowEditTemplate == null || newActiveRowEditTemplate != editTemplate)
						{
							editTemplate.Row = null;
						}
						else
						{
							editTemplate.Row = row;
						}
					}

					// Only notify of focus when we are focused.
					if (this.ContainsFocus)
						this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, 0);
				}
			}
		}

		internal UltraGridRow ActiveRowInternal 
		{
			get 
			{
				return this.currentActiveRow;
			}
		}

		#endregion // ActiveRow

		#region FireAfterColPosChanged

		/// <summary>
		/// Raised after a column has been moved/repositioned within a band.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireAfterColPosChanged( AfterColPosChangedEventArgs e)
		{
		}

		#endregion FireAfterColPosChanged

		#region FireAfterGroupPosChanged

		/// <summary>
		/// Raised after a group has been moved/repositioned within a band.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireAfterGroupPosChanged( AfterGroupPosChangedEventArgs e)
		{
		}

		#endregion FireAfterGroupPosChanged

		#region FireAfterRowRegionScroll

		/// <summary>
		/// Raised after a RowScrollRegion has scrolled.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireAfterRowRegionScroll(RowScrollRegionEventArgs e)
		{
		}

		#endregion FireAfterRowRegionScroll

		#region FireBeforeColRegionScroll

		/// <summary>
		/// Raised when a ColScrollRegion is about to scroll
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireBeforeColRegionScroll(BeforeColRegionScrollEventArgs e)
		{
		}

		#endregion // FireBeforeColRegionScroll

		#region FireBeforeColPosChanged

		/// <summary>
		/// Raised before a columns position is changed
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireBeforeColPosChanged( BeforeColPosChangedEventArgs e)
		{
		}

		#endregion // FireBeforeColPosChanged

		#region FireBeforeGroupPosChanged

		/// <summary>
		/// Raised before a group position is changed
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireBeforeGroupPosChanged( BeforeGroupPosChangedEventArgs e)
		{
		}

		#endregion // FireBeforeGroupPosChanged

		#region FireBeforeRowRegionScroll

		/// <summary>
		/// Raised when a RowScrollRegion is about to scroll
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireBeforeRowRegionScroll(Infragistics.Win.UltraWinGrid.BeforeRowRegionScrollEventArgs e)
		{
		}

		#endregion // FireBeforeRowRegionScroll

		#region FireCommonEvent

		internal abstract bool FireCommonEvent( CommonEventIds id, EventArgs e, bool checkInProgress );
		
		internal virtual bool FireCommonEvent( CommonEventIds id, EventArgs e )
		{
			return this.FireCommonEvent( id, e, false );
		}

		/// <summary>
		/// Raises an event of the control: when <paramref name="eventManager"/> has it turned on, the handlers
		/// registered under <paramref name="eventId"/> (a value of the manager's event ids) are called while the event
		/// counts as in progress.
		/// </summary>
		internal void FireEvent( Infragistics.Shared.EventManagerBase eventManager, Enum eventId, EventArgs e )
		{
			if ( null != eventManager )
				eventManager.Raise( Convert.ToInt32( eventId ), () => this.InvokeEventHandlers( eventId, e ) );
		}

		/// <summary>
		/// Calls the handlers registered under the event key with the event data.
		/// </summary>
		internal void InvokeEventHandlers( object eventKey, EventArgs e )
		{
			Delegate handler = this.EventsOptimized[ eventKey ];

			if ( null == handler )
				return;

			try
			{
				handler.DynamicInvoke( this, null == e ? EventArgs.Empty : e );
			}
			catch ( System.Reflection.TargetInvocationException ex )
			{
				if ( null != ex.InnerException )
					throw ex.InnerException;

				throw;
			}
		}

		/// <summary>
		/// Raises one of the events the grid and the drop downs share, through its On method.
		/// </summary>
		internal void RaiseCommonEvent( CommonEventIds id, EventArgs e )
		{
			switch ( id )
			{
				case CommonEventIds.BeforeAutoSizeColumn:
					this.OnBeforeAutoSizeColumn( (BeforeAutoSizeColumnEventArgs)e );
					break;
				case CommonEventIds.AfterAutoSizeColumn:
					this.OnAfterAutoSizeColumn( (AfterAutoSizeColumnEventArgs)e );
					break;
				case CommonEventIds.BeforeSortChange:
					this.OnBeforeSortChange( (BeforeSortChangeEventArgs)e );
					break;
				case CommonEventIds.AfterSortChange:
					this.OnAfterSortChange( (BandEventArgs)e );
					break;
				case CommonEventIds.BeforeHeaderCheckStateChanged:
					this.OnBeforeHeaderCheckBoxStateChanged( (BeforeHeaderCheckStateChangedEventArgs)e );
					break;
				case CommonEventIds.AfterHeaderCheckStateChanged:
					this.OnAfterHeaderCheckBoxStateChanged( (AfterHeaderCheckStateChangedEventArgs)e );
					break;
				case CommonEventIds.BeforeRowFilterDropDown:
					this.OnBeforeRowFilterDropDown( (BeforeRowFilterDropDownEventArgs)e );
					break;
				case CommonEventIds.BeforeCustomRowFilterDialog:
					this.OnBeforeCustomRowFilterDialog( (BeforeCustomRowFilterDialogEventArgs)e );
					break;
				case CommonEventIds.FilterCellValueChanged:
					this.OnFilterCellValueChanged( (FilterCellValueChangedEventArgs)e );
					break;
				case CommonEventIds.BeforeRowFilterChanged:
					this.OnBeforeRowFilterChanged( (BeforeRowFilterChangedEventArgs)e );
					break;
				case CommonEventIds.AfterRowFilterChanged:
					this.OnAfterRowFilterChanged( (AfterRowFilterChangedEventArgs)e );
					break;
				case CommonEventIds.BeforeColumnChooserDisplayed:
					this.OnBeforeColumnChooserDisplayed( (BeforeColumnChooserDisplayedEventArgs)e );
					break;
				case CommonEventIds.BeforeColPosChanged:
					this.OnBeforeColPosChanged( (BeforeColPosChangedEventArgs)e );
					break;
				case CommonEventIds.AfterColPosChanged:
					this.OnAfterColPosChanged( (AfterColPosChangedEventArgs)e );
					break;
				case CommonEventIds.BeforeBandHiddenChanged:
					this.OnBeforeBandHiddenChanged( (BeforeBandHiddenChangedEventArgs)e );
					break;
				case CommonEventIds.AfterBandHiddenChanged:
					this.OnAfterBandHiddenChanged( (AfterBandHiddenChangedEventArgs)e );
					break;
				case CommonEventIds.BeforeRowFilterDropDownPopulate:
					this.OnBeforeRowFilterDropDownPopulate( (BeforeRowFilterDropDownPopulateEventArgs)e );
					break;
				case CommonEventIds.AfterRowFilterDropDownPopulate:
					this.OnAfterRowFilterDropDownPopulate( (AfterRowFilterDropDownPopulateEventArgs)e );
					break;
				case CommonEventIds.FilterRow:
					this.OnFilterRow( (FilterRowEventArgs)e );
					break;
				case CommonEventIds.InitializeRowsCollection:
					this.OnInitializeRowsCollection( (InitializeRowsCollectionEventArgs)e );
					break;
			}
		}

		#endregion FireCommonEvent

		#region FireInitializeLayout

		internal bool InitializeLayoutFired
		{
			get { return this.initializeLayoutFired; }
		}

		internal void ResetInitializeLayoutFiredFlag()
		{
			this.initializeLayoutFired = false;
		}

		/// <summary>
		/// Raised when the control needs to initialize a layout
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireInitializeLayout(Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			this.initializeLayoutFired = true;
		}

		#endregion FireInitializeLayout

		#region FireInitializeRow

		/// <summary>
		/// Raised when the control needs to initialize a Row
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal abstract void FireInitializeRow(Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e);

		#endregion // FireInitializeRow

		#region PrintLayout

		/// <summary>
		/// Returns the layout associated with the printable version of this grid
		/// </summary>
		protected internal virtual UltraGridLayout PrintLayout { get { return null; } }

		#endregion // PrintLayout

		#region IsPrinting

		/// <summary>
		/// Returns or sets a value indicating whether the grid is currently
		/// printing.
		/// </summary>
		protected internal virtual bool IsPrinting { get { return false; } set { } }

		#endregion // IsPrinting

		#region SupportsPrinting

		/// <summary>
		/// Returns true if this instance of the grid supports printing
		/// </summary>
		protected internal virtual bool SupportsPrinting { get { return false; } }

		#endregion // SupportsPrinting
		
		#region ControlForGridDisplay

		/// <summary>
		/// Returns the control for grid display.
		/// </summary>
		protected internal virtual System.Windows.Forms.Control ControlForGridDisplay
		{
			get { return this; }
		}

		#endregion ControlForGridDisplay

		#region IsEventInProgress

		/// <summary>
		/// Returns true if the specified event is in progress.
		/// </summary>
		protected internal abstract bool IsEventInProgress(System.Enum eventId);

		#endregion IsEventInProgress

		#region OnActiveRowChange

		/// <summary>
		/// Raises the AfterRowActivate event
		/// </summary>
		protected internal abstract bool OnActiveRowChange(UltraGridRow newActiveRow, bool scrollIntoView);

		#endregion OnActiveRowChange	

		#region OnActiveRowCleared

		/// <summary>
		/// Raises the BeforeRowActivate event
		/// </summary>
		/// <param name="update">If true, the OnUpdateRow() method is called on the current active row, if any.</param>
		/// <returns>Returns true if the ActiveRow can be changed, false if the action should be cancelled.</returns>
		protected internal abstract bool OnActiveRowCleared(bool update);

		#endregion OnActiveRowCleared

		#region OnSelectingNextControl

		/// <summary>
		/// Raised when the control is selecting the next control
		/// </summary>
		protected internal virtual void OnSelectingNextControl()
		{}

		#endregion OnSelectingNextControl

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// The flag is set during BeginInit's layout reset and during design-time data source
			// initialization, so bulk internal changes do not reach the designer.
			if (this.preventPropChangeNotification)
				return;

			// If the text rendering mode property has been changed, set the dirty
			// flags so the UI and the layout is refreshed to take into account
			// the property.
			//
			if (e.ChangeInfo.PropId is UltraControlPropIds && UltraControlPropIds.TextRenderingMode == (UltraControlPropIds)e.ChangeInfo.PropId)
			{
				UltraGridLayout layout = this.DisplayLayout;
				if (null != layout)
				{
					layout.DirtyGridElement(true, true, true);
					layout.ClearBandRowHeightMetrics();
					layout.ClearCachedCaptionHeight();
				}
			}

			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		/// <param name="propChange">The PropChangeInfo object that describes the details of the property change.</param>
		protected virtual	void OnBasePropChanged( Shared.PropChangeInfo propChange )
		{
			UltraGridLayout layout = this.DisplayLayout;
			// Only changes sourced from this control's DisplayLayout are forwarded as
			// DisplayLayout changes. Other sources are forwarded only when they come from the
			// Layouts collection.
			if ( null != layout && propChange.Source == layout )
			{
				bool bPropChange = false;

				if ( propChange.PropId is PropertyIds )
				{
					PropertyIds propId = (PropertyIds)propChange.PropId;

					if ( PropertyIds.BorderStyle == propId ||
						PropertyIds.BorderStyleCaption == propId )
						bPropChange = true;

					// Border styles resolved from the layout are cached, so they are cleared when
					// either border style changes.
					if ( bPropChange )
						// Cached border styles are from the DisplayLayout
						StyleUtils.DirtyCachedPropertyVals( layout );
				}

				this.NotifyPropChange( PropertyIds.DisplayLayout, propChange );
			}
			else
			{
				if ( propChange.Source == this.layouts )
					this.NotifyPropChange( PropertyIds.Layouts, propChange );
			}
		}

		/// <summary>
		/// Called when a sub object property has changed.
		/// </summary>
		/// <param name="propChange">The PropChangeInfo object that describes the details of the property change.</param>
		public void OnSubObjectPropChanged( Shared.PropChangeInfo propChange )
		{
			this.OnBasePropChanged( propChange );
		}

		#endregion OnSubObjectPropChanged

		#region Control Overrides

		/// <summary>
		/// Raises the FontChanged event
		/// </summary>
		/// <param name="e">EventArgs that contains the data.</param>
		protected override void OnFontChanged(EventArgs e)
		{
			this.DisplayLayout.ClearCachedCaptionHeight();

			this.DisplayLayout.OnBaseFontChanged();

			// we need to reverify the metrics as the font may have changed
			//
			this.DisplayLayout.DirtyGridElement();

			base.OnFontChanged(e);
		}

		/// <summary>
		/// Invoked when the control is being created
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			this.VerifyDataSourceAttached();
		}

		/// <summary>
		/// Invoked when the control is being disposed
		/// </summary>
		/// <param name="disposing">False if the object is being finalized</param>
		protected override void Dispose(bool disposing)
		{
			// The timer is stopped and unhooked before disposal, because a pending Tick would
			// otherwise call PaintTimer_Tick on a disposed control.
			if (disposing && this.paintTimer != null)
			{
				// If we are disposing make sure we've stopped the timer
				// and removed our event handler. We need to do this
				// because the timer could still be firing
				// so that it may attempt to access "this" after we've 
				// been disposed
				//
				this.paintTimer.Enabled = false;
				this.paintTimer.Tick -= new EventHandler(this.PaintTimer_Tick);
				this.paintTimer.Dispose();
				this.paintTimer = null;
			}			

			// This needs to happen before we dispose the display layout
			this.CalcManager = null;

			if (disposing && this.layout != null)
			{
				this.layout.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler (this.OnSubObjectPropChanged);
				this.layout.Dispose();
				this.layout = null;
			}

			if ( disposing )
			{
				// Clear all cached row and column references
				//
				this.activeColScrollRegion = null;
				this.activeRowScrollRegion = null;
				this.currentActiveRow = null;
				this.tempActiveRow = null;

				try
				{
					// Unhooking Disposed is wrapped in try/catch so that a data source in a bad
					// state cannot stop the rest of the teardown.
					if ( this.dataSource is System.ComponentModel.IComponent )
						((System.ComponentModel.IComponent)this.dataSource).Disposed -= new System.EventHandler (this.DataSource_Disposed);
				}
				catch( Exception )
				{
					// must make sure we don't have an error that would prevent us from
					// disposing if the datasource is in an invalid state
				}
				this.dataSource   = null;
				this.dataMember   = null;

				try
				{
					this.UnhookFromBindingManager (this.bindingManager);					
				}
				catch(Exception )
				{
					// must make sure we don't have an error that would prevent us from
					// disposing if the datasource is in an invalid state
				}
				this.bindingManager = null;

				// make sure and null out our layouts
				//
				try
				{
					if ( null != this.layouts )
						this.layouts.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.layouts = null;
				}
				catch ( Exception ) 
				{
				}					

				// An already disposed cached dialog is skipped here. A disposed dialog is also
				// replaced lazily in ShowColumnChooser.
				if (this.cachedColumnChooserDialog != null && false == this.cachedColumnChooserDialog.IsDisposed)
				{
					this.cachedColumnChooserDialog.Dispose();
					this.cachedColumnChooserDialog = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion // Control Overrides

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the SubObjectPropChangeEventHandler handler for the subobject
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
				{
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion SubObjectPropChangeHandler

		#region Layouts Property

		/// <summary>
		/// A collection of layouts.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGridBase_P_Layouts"),
		  Infragistics.Shared.LocalizedCategory("LC_Layout"),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Content) ]
		public LayoutsCollection Layouts
		{
			get
			{
				if (null == this.layouts)
				{
					this.layouts = new LayoutsCollection();
					this.layouts.InitGrid(this);

					// add the prop change notifications
					this.layouts.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.layouts;
			}
		}

		/// <summary>
		/// Returns true if any member in the collection needs to be persisted.
		/// </summary>
		/// <returns>True if any member in the collection needs to be persisted.</returns>
		protected bool ShouldSerializeLayouts()
		{
			// we're supporting serialization of readonly props
			// in resx files so return true if there are items
			// regardless of its serializable state
			//
			return ( null != this.layouts && this.Layouts.Count > 0 );
		}

		/// <summary>
		/// Clears the collection and removes control references
		/// </summary>
		public void ResetLayouts()
		{
			if ( null != this.layouts )
				this.layouts.Clear();
		}

		#endregion // Layouts Property

		#region ISupportInitialize Members

		// This is for sizing columns based on data in the designer.
		private bool endInitDuringDesignModeRecieved = true;

		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			this.initializing = true;

			// This is for sizing columns based on data in the designer.
			if (this.endInitDuringDesignModeRecieved && this.DisplayLayout != null)
			{
				this.endInitDuringDesignModeRecieved = false;

				bool oldPreventPropChangeNotification = this.preventPropChangeNotification;
				this.preventPropChangeNotification = true;
				try
				{
					this.DisplayLayout.InternalClearLoadedBands();
					this.DisplayLayout.Reset();

					// The grid is unregistered while the layout is being reset, so the calc
					// manager does not keep references to bands that are about to be replaced.
					this.UnRegisterFromCalcManager();
				
					// Setting this flag means that if the grid is loaded again
					// in the designer then we will rebuild the layout.
					//
					this.DisplayLayout.dataSourceAttachedAtLeastOnce = false;

				}
				finally
				{
					this.preventPropChangeNotification = oldPreventPropChangeNotification;
				}

			}
			
			this.OnBeginInit();
		}

		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			// This is for sizing columns based on data in the designer.
			this.endInitDuringDesignModeRecieved = this.DesignMode;

			this.DisplayLayout.OnDeserializationComplete();

			// Copy the loaded bands into the layouts so that they are
			// initialized before they are used.
			if (this.layouts != null)
			{
				this.layouts.InitGrid(this);

				// Bands loaded from serialization are copied into each stored layout before
				// anything reads them.
				for (int i = 0; i < this.layouts.Count; i++)
				{
					BandsSerializer loadedBands = this.layouts[i].LoadedBandsInternal;

					if (loadedBands != null && loadedBands.Count > 0)
						this.layouts[i].Bands.InternalCopyFromBandsSerializer(loadedBands, true, true);
				}
			}

			if (this.DesignMode && 
				null != this.DisplayLayout && 
				this.DisplayLayout.Bands.Count > 0 &&
				null != this.DisplayLayout.LoadedBandsInternal &&
				this.DisplayLayout.LoadedBandsInternal.Count > 0 )
			{
				this.DisplayLayout.ApplyLoadedBandsHelper();
			}

			// This must run before initializing is cleared. If the designer is still loading or
			// inside a transaction, binding is deferred until it finishes.
			this.HookDesignerHostLoaded();

			// Data binding requests made while initializing is true are ignored by
			// Set_ListManager. Clearing the flag here enables them.
			this.initializing = false;

			// Reinit the grid back color if the BackColor and Appearance properties were 
			// serialized.
			//
			this.DisplayLayout.SynchGridBackColor();

			this.OnEndInit();
		}

		private void HookDesignerHostLoaded()
		{
			if (!this.DesignMode)
				return;

			IDesignerHost dh = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (null == dh)
				return;

			// Only one of the two deferrals is hooked. A transaction takes priority over a pending
			// load.
			if (dh.InTransaction)
			{
				dh.TransactionClosing += new DesignerTransactionCloseEventHandler(OnDesignerTransactionClosing);
				// This makes VerifyDataSourceAttached a no-op until the designer event fires.
				this.delayDesignTimeDataSourceInitialization = true;
			}
			else if (dh.Loading)
			{
				dh.LoadComplete += new EventHandler(OnDesignerHostLoadComplete);
				this.delayDesignTimeDataSourceInitialization = true;
			}
		}

		private void OnDesignerTransactionClosing(object sender, DesignerTransactionCloseEventArgs e)
		{
			// The deferral flag is cleared before the call, because
			// DesignTimeDataSourceInitialization goes through VerifyDataSourceAttached, which
			// returns early while the flag is set.
			this.delayDesignTimeDataSourceInitialization = false;
			this.DesignTimeDataSourceInitialization();

			IDesignerHost dh = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (null != dh)
				dh.TransactionClosing -= new DesignerTransactionCloseEventHandler(OnDesignerTransactionClosing);
		}

		private void DesignTimeDataSourceInitialization()
		{
			this.preventPropChangeNotification = true;
			try
			{
				// The map is filled while binding replaces deserialized columns with live ones.
				// The designer then re-points its cached sub-objects through it.
				this.deserializedColumnsToActualColumnsMap = new Dictionary<UltraGridColumn, UltraGridColumn>();

				// Call this to ensure that the design time column changes are applied.
				this.VerifyDataSourceAttached();

				IDesignerHost dh = this.GetService (typeof (IDesignerHost)) as IDesignerHost;
				if (null != dh)
				{
					IUltraGridDesigner ultraGridDesigner = dh.GetDesigner (this) as IUltraGridDesigner;

					if (ultraGridDesigner != null)
						ultraGridDesigner.FixUpCachhedSubObjects(this.deserializedColumnsToActualColumnsMap);
				}
			}
			finally
			{
				// The map is only valid during this call; it is cleared even when binding throws.
				this.deserializedColumnsToActualColumnsMap = null;
				this.preventPropChangeNotification = false;
			}
		}

		private void OnDesignerHostLoadComplete(object sender, EventArgs e)
		{
			// The flag is cleared first for the same reason as in OnDesignerTransactionClosing.
			this.delayDesignTimeDataSourceInitialization = false;
			this.DesignTimeDataSourceInitialization();

			IDesignerHost dh = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (null != dh)
				dh.LoadComplete -= new EventHandler(OnDesignerHostLoadComplete);
		}

		/// <summary>
		/// Called to make sure that we're bound to the datasource
		/// </summary>
		internal void VerifyDataSourceAttached()
		{
			// Without a BindingContext no currency manager can be resolved, so binding waits for a
			// later call such as OnCreateControl.
			if (this.BindingContext == null)
				return;

			// If we don't want to load the data source (for reports for instance) then leave.
			//
			if (this.dontLoadDataSource)
				return;

			// The design time data source initialization is delayed until the designer is ready.
			//
			if (this.delayDesignTimeDataSourceInitialization)
				return;

			// Make sure that we're not in this method twice.
			// 
			if (this.in_VerifyDataSourceAttached == true)
				return;

			this.in_VerifyDataSourceAttached = true;

			try
			{
				// If we are in the middle of setting the ListManager then ignore this
				// because it ultimately calls Set_ListManager and we would wind up with recursion.
				//
				if (false == this.inSet_ListManager)
				{
					// Binding is only attempted when band 0 is missing or unbound, so repeated
					// calls on a bound grid only re-apply loaded bands and re-register.
					if (this.DisplayLayout.Bands.Count < 1 || this.DisplayLayout.Bands[0].BindingManager == null)
					{
						if (this.dataSource != null)
						{
							Set_ListManager(this.dataSource, this.dataMember);
						}
						else
						{
							// With no data source, the serialized band structure is applied
							// directly so the designer can still show the columns.
							if (this.DisplayLayout != null && this.DisplayLayout.LoadedBandsInternal != null && this.DisplayLayout.LoadedBandsInternal.Count > 0)
							{	
								this.DisplayLayout.Bands.InternalCopyFromBandsSerializer(this.DisplayLayout.LoadedBandsInternal, false);
								this.DisplayLayout.DisposeRows();
								// Parent pointers have to exist before ParentColumn is read in the
								// loop below.
								BandsCollection.InitializeParentBandPointers(this.DisplayLayout.Bands);
								foreach (UltraGridBand band in this.DisplayLayout.Bands)
								{
									if ( (band != null) && (band.ParentColumn != null))
									{
										// Each band's parent column is marked as chaptered,
										// because without a data source nothing else marks it as a
										// relation column.
										band.ParentColumn.InternalSetCachedIsChaptered(true);
									}
								}
							}
						}
					}

					this.DisplayLayout.ApplyLoadedBands();

					if (this.DisplayLayout.Bands.Layout == null)
					{
						this.DisplayLayout.Bands.InitLayout(this.DisplayLayout);
					}

					this.RegisterWithCalcManager();
				}
			}
			finally
			{
				this.in_VerifyDataSourceAttached = false;
			}
		}

		internal bool Initializing
		{
			get
			{
				return this.initializing;
			}
		}

		internal void InternalSetInitializing( bool value )
		{
			this.initializing = value;
		}

		#endregion // ISupportInitialize Members

		#region ImageList Property

		/// <summary>
		/// Returns/Sets the associated image list
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGridBase_P_ImageList"),
		  Infragistics.Shared.LocalizedCategory("LC_Appearance") ]
		public ImageList ImageList
		{
			get{return this.imageList;}
			set
			{
				if ( value != this.imageList )
				{
					this.imageList = value;

					// dirty the ui element
					//
					if ( this.Created )
					{
						if ( null != this.DisplayLayout.UIElementInternal )
							this.DisplayLayout.UIElementInternal.DirtyChildElements(true);
					}					

					// fire the prop change
					this.NotifyPropChange(PropertyIds.ImageList);
				}
			}
		}

		/// <summary>
		/// Returns true if the ImageList property needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeImageList()
		{
			return null != this.imageList;
		}

		/// <summary>
		/// Resets the ImageList property
		/// </summary>
		[EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
		public void ResetImageList()
		{
			this.ImageList = null;
		}

		#endregion // ImageList Property

		#region DisplayLayout Property

		/// <summary>
		/// Returns the control level UltraGridLayout
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGridBase_P_DisplayLayout"),
		  Infragistics.Shared.LocalizedCategory("LC_Layout"),
		  DesignerSerializationVisibility( DesignerSerializationVisibility.Content) ]
		public UltraGridLayout DisplayLayout
		{

			get
			{
				// The layout is created lazily, but never while disposing or after disposal, so
				// DisplayLayout can return null then.
				if ( this.layout == null && !this.Disposing && !this.IsDisposed)
				{
					this.layout = new UltraGridDisplayLayout();
					this.layout.InitGrid( this );

					// add the prop change notifications
					//
					this.layout.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}

				return layout;
			}
		}

		/// <summary>
		/// Returns true if any member of the object needs to be serialized
		/// </summary>
		/// <returns>True if the object needs to be persisted.</returns>
		protected bool ShouldSerializeDisplayLayout()
		{
			// ForceSerialization keeps the layout in serialized output even when every property is
			// at its default.
			return this.DisplayLayout.ShouldSerialize() ||  this.DisplayLayout.ForceSerialization;
		}

		/// <summary>
		/// Resets the UltraGridBase's DisplayLayout property to its default values
		/// </summary>
		public void ResetDisplayLayout()
		{
			this.DisplayLayout.Reset();
		}

		#endregion // DisplayLayout Property

		#region IUIElementProvider Members

		Infragistics.Win.UIElementBorderStyle Infragistics.Win.IUIElementProvider.GetBorderStyle(Infragistics.Win.UIElement element)
		{
			return UIElementBorderStyle.Raised; 
		}

		System.Windows.Forms.Cursor Infragistics.Win.IUIElementProvider.GetCursor(Infragistics.Win.UIElement element)
		{
			return this.DisplayLayout.UIElementInternal.Parent.Cursor;
		}

		System.Windows.Forms.Border3DSide Infragistics.Win.IUIElementProvider.GetBorderSides(Infragistics.Win.UIElement element)
		{
			return Border3DSide.All;
		}

		void Infragistics.Win.IUIElementProvider.InitElementAppearance(UIElement element, 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
		}

		#endregion

		#region IUIElementTextProvider Members

		string Infragistics.Win.IUIElementTextProvider.GetText(DependentTextUIElement element)
		{
			return this.Text;
		}

		bool Infragistics.Win.IUIElementTextProvider.IsMultiLine(DependentTextUIElement element)
		{
			return false;
		}

		bool Infragistics.Win.IUIElementTextProvider.WrapText(DependentTextUIElement element)
		{
			// Wrapping follows IsMultiLine, which is always false here.
			return ((IUIElementTextProvider)this).IsMultiLine(element);
		}

		void Infragistics.Win.IUIElementTextProvider.GetTextPadding(
			DependentTextUIElement element,
			ref System.Drawing.Size padding )
		{
			padding.Width  = 2;
			padding.Height = 2;
		}

		bool Infragistics.Win.IUIElementTextProvider.IsVertical(DependentTextUIElement element)
		{
			return false;
		}

		void Infragistics.Win.IUIElementTextProvider.AdjustTextDisplayRect(DependentTextUIElement element, ref System.Drawing.Rectangle displayRect)
		{
		}

		System.Drawing.Text.HotkeyPrefix Infragistics.Win.IUIElementTextProvider.HotkeyPrefix(DependentTextUIElement element)
		{
			return System.Drawing.Text.HotkeyPrefix.None;
		}

		#endregion // IUIElementTextProvider Members

		#region Rows Property

		/// <summary>
		/// Returns the Rows collection
		/// </summary>
		[ Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public RowsCollection Rows
		{
			get 
			{
				return this.DisplayLayout == null
					? null
					: this.DisplayLayout.Rows;
			}
		}

		#endregion // Rows Property

		#region DataMember property

		/// <summary>
		/// Specifies the name of the list in the data source with which this
		/// control is to be bound.
		/// </summary>
		[
		DefaultValue (""),
		Infragistics.Shared.LocalizedCategory("LC_Data"),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing"),
		RefreshProperties(RefreshProperties.All),
		Infragistics.Shared.LocalizedDescription("LD_UltraGridBase_P_DataMember")
		]
		public string DataMember
		{
			get{return this.dataMember;}
			set
			{
				// A null current member never matches, so assigning after disposal, when the
				// member was set to null, still goes through.
				if ( null != this.dataMember && this.dataMember.Equals( value ) )
					return;

				// Null is normalized to an empty string, so DataMember never returns null after a
				// set.
				this.dataMember = value == null 
					? String.Empty
					: value;

				// Reset this flag so we don't skip the initialization of our layout later on.
				//
				this.ResetInitializeLayoutFiredFlag();
					
				this.Set_ListManager( this.dataSource, dataMember );

				this.NotifyPropChange(PropertyIds.DataMember);

			}
		}

		/// <summary>
		/// Forces the grid to reinitialize the layout and re-data bind.
		/// </summary>
		public void DataBind()
		{
			this.ResetInitializeLayoutFiredFlag();
			this.Set_ListManager( this.dataSource, dataMember );
		}

		#endregion // DataMember property

		#region DataSource property

		private void DataSource_Disposed (object sender, EventArgs e)
		{
			// A disposed component must not stay bound. Both properties are cleared, which also
			// frees the rows.
			this.DataSource = null;
			this.DataMember = null;
		}

		/// <summary>
		/// A data source used to populate a control.
		/// </summary>
		/// <remarks>
		/// <para class="body">The DataSource property is used to specify the dataset that contains 
		/// the result set.  If the result set contains multiple tables, the DataMember property 
		/// can be set to the name of a specific table.</para>
		/// </remarks>
		[
		Infragistics.Shared.LocalizedDescription("LD_UltraGridBase_P_DataSource"),
		DefaultValue (null), 
		Infragistics.Shared.LocalizedCategory("LC_Data"),
		RefreshProperties(RefreshProperties.All),
		AttributeProvider(typeof(IListSource))
		]
		public object DataSource
		{
			get{return this.dataSource;}
			set
			{
				// An equal source is a no-op. When the current source is null, every assignment
				// rebinds, even assigning null again.
				if ( null != this.dataSource && this.dataSource.Equals( value ) )
					return;

				// RowEditTemplates are not valid DataSources and setting
				// one can cause memory issues since they and their
				// bands reference our rows
				//
				UltraGridRowEditTemplate tempEditTemplate = value as UltraGridRowEditTemplate;
				// A row edit template attached to one of this grid's bands is rejected, because it
				// references the grid's own rows.
				if (null != tempEditTemplate && null != this.DisplayLayout && null != this.DisplayLayout.BandsInternal)
				{
					foreach ( UltraGridBand band in this.DisplayLayout.BandsInternal )
					{
						if ( band.RowEditTemplate == tempEditTemplate )
							throw new ArgumentException(Shared.SR.GetString("Invalid_DataSource_RowEditTemplate"));
					}
				}

				// Unhook the event handler.
				//
				this.UnhookDataSourceDisposed( );

				this.dataSource = value;

				// Hook the Disposed event handler.
				//
				this.HookDataSourceDisposed( );

				// Reset this flag so we don't skip the initialization of our layout later on.
				//
				this.ResetInitializeLayoutFiredFlag();

				// Set the DataMember accordingly.
				//
				if (Infragistics.Win.Utilities.IsDataMemberChangeRequired(this, this.dataSource, this.dataMember))
				{
					this.dataMember = string.Empty;
				}

				this.Set_ListManager( this.dataSource, this.dataMember);

				NotifyPropChange(PropertyIds.DataSource);
					
			}
		}

		/// <summary>
		/// Hooks the Disposed event of the datasource.
		/// </summary>
		private void HookDataSourceDisposed( ) 
		{
			if ( this.dataSource is System.ComponentModel.IComponent )
				((System.ComponentModel.IComponent)this.dataSource).Disposed += new System.EventHandler( this.DataSource_Disposed );
		}
		
		/// <summary>
		/// Unhooks the Disposed event from the datasource.
		/// </summary>
		private void UnhookDataSourceDisposed( ) 
		{
			if ( null != this.dataSource && this.dataSource is System.ComponentModel.IComponent )
				((System.ComponentModel.IComponent)this.dataSource).Disposed -= new System.EventHandler( this.DataSource_Disposed );
		}

		/// <summary>
		/// Sets the data source and data member of the control.
		/// </summary>
		/// <param name="dataSource">The current datasource</param>
		/// <param name="dataMember">the current data member</param>
		public void SetDataBinding( object dataSource, string dataMember )
		{
			// By Default, hide the new columns if the NewColumnLoadStyle is Hide.
			this.SetDataBinding( dataSource, dataMember, NewColumnLoadStyle.Hide == DisplayLayout.NewColumnLoadStyle );
		}

		private static string GetBandColumnString( BandsCollection bandsColl, UltraGridBand band, UltraGridColumn column )
		{
			return GetBandString( bandsColl, band ) + @"/" + column.Key;
		}

		private static string GetBandString( BandsCollection bandsColl, UltraGridBand band )
		{
			// Band 0 is keyed as "/" so that the root band matches even when its key differs
			// between the old and new source. For example, a column "Name" on the root band
			// becomes "//Name", and on band "Orders" it becomes "Orders/Name".
			return bandsColl.Count > 0 && band == bandsColl[0] ? @"/" : band.Key;
		}

		/// <summary>
		/// Sets the data source and data member of the control.
		/// </summary>
		/// <param name="dataSource">The current datasource</param>
		/// <param name="dataMember">the current data member</param>
		/// <param name="hideNewColumns">Hide new columns if true.</param>
		public void SetDataBinding( object dataSource, string dataMember, bool hideNewColumns )
		{
			this.SetDataBinding( dataSource, dataMember, hideNewColumns, NewBandLoadStyle.Hide == DisplayLayout.NewBandLoadStyle );
		}

		/// <summary>
		/// Sets the data source and data member of the control.
		/// </summary>
		/// <param name="dataSource">The current datasource</param>
		/// <param name="dataMember">the current data member</param>
		/// <param name="hideNewColumns">Hide new columns if true.</param>
		/// <param name="hideNewBands">Hide new bands if true.</param>
		public void SetDataBinding( object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands )
		{
			// The load-style overrides force every new column and band to load visible. Hiding is
			// then decided below against the snapshot, and the overrides are always cleared
			// afterwards.
			this.DisplayLayout.newColumnLoadStyleOverride = NewColumnLoadStyle.Show;
			this.DisplayLayout.newBandLoadStyleOverride = NewBandLoadStyle.Show;

			// Finish the operation in a helper method so we can handle
			// the cleanup in a single place
			//
			try
			{
				this.SetDataBindingHelper(dataSource, dataMember, hideNewColumns, hideNewBands);
			}
			finally
			{
				this.DisplayLayout.newColumnLoadStyleOverride = null;
				this.DisplayLayout.newBandLoadStyleOverride = null;
			}
		}

		private void SetDataBindingHelper(object dataSource, string dataMember, bool hideNewColumns, bool hideNewBands)
		{
			Hashtable allColumns = null;
			Hashtable allBands = null;

			if ((hideNewColumns || hideNewBands) && this.DisplayLayout != null)
			{
				// Collect the existing bands and columns from the sorted bands if they have
				// columns, otherwise from the loaded bands.
				BandsCollection unsortedBands = this.DisplayLayout.SortedBands;
				// When the current bands have no columns yet, the serialized bands are used as the
				// basis for "existing".
				if ( null == unsortedBands || unsortedBands.Count <= 0 || unsortedBands[ 0 ].Columns.Count <= 0 )
					unsortedBands = this.DisplayLayout.LoadedBandsInternal;

				if ( null != unsortedBands )
				{
					allColumns = new Hashtable();
					allBands = new Hashtable();
					foreach ( UltraGridBand band in unsortedBands )
					{
						allBands[ GetBandString( unsortedBands, band ) ] = band;

						if ( null != band.Columns )
						{
							foreach ( UltraGridColumn column in band.Columns )
							{
								// Don't add empty keys
								//
								if ( column.Key.Length > 0 )
									allColumns[ GetBandColumnString( unsortedBands, band, column ) ] = new object( );
							}
						}
					}
				}
			}

			this.UnhookDataSourceDisposed();

			this.dataSource = dataSource;
			this.dataMember = dataMember;
			
			this.HookDataSourceDisposed();

			// We need to reset this flag - otherwise, we don't re-initialize the layout.
			//
			this.ResetInitializeLayoutFiredFlag();

			this.Set_ListManager(this.dataSource, this.dataMember);

			if ((hideNewColumns || hideNewBands) && allColumns != null
				&& this.DisplayLayout != null && this.DisplayLayout.SortedBands != null )
			{
				BandsCollection unsortedBands = this.DisplayLayout.SortedBands;

				foreach (UltraGridBand band in unsortedBands)
				{
					//Go through each column in the band and see if it is new. If it is new set
					//it to hidden state
					//
					if (band.Columns != null)
					{
						bool isColumnsSame = false;

						// This stops at the first known column. A band that shares at least one
						// column with the old schema counts as the same band.
						foreach (UltraGridColumn column in band.Columns)
						{
							isColumnsSame = allColumns.ContainsKey(GetBandColumnString(unsortedBands, band, column));
							if (isColumnsSame)
								break;
						}

						// If the NewColumnLoadStyle is set to Hide, all the new columns regardless
						// of whether Columns have changed or not need to be hidden.
						if (isColumnsSame || NewColumnLoadStyle.Hide == this.DisplayLayout.NewColumnLoadStyle)
						{
							foreach (UltraGridColumn column in band.Columns)
							{
								if (hideNewColumns && !allColumns.ContainsKey(GetBandColumnString(unsortedBands, band, column)))
									column.Hidden = true;
							}								
						}

						// See if this band exists already.
						//
						if (hideNewBands)
						{
							if (null != allBands && !allBands.ContainsKey(GetBandString(unsortedBands, band)))
							{
								band.Hidden = true;
							}
						}
					}
				}
			}

			// The column choosers show the column list, so they are rebuilt after the schema may
			// have changed.
			this.RefreshColumnChoosers();
		}

		#endregion // DataSource property

		#region GetCurrencyManager method

		internal System.Windows.Forms.CurrencyManager GetCurrencyManager(String dataMember)
		{
			return DataBindingUtils.GetCurrencyManager(this.BindingContext, this.DataSource, dataMember);
		}

		#endregion // GetCurrencyManager method

		#region InternalInSet_ListManager

		internal bool InternalInSet_ListManager
		{
			get
			{
				return this.inSet_ListManager;
			}
		}

		#endregion // InternalInSet_ListManager

		#region List Manager

		private void UnhookFromBindingManager(System.Windows.Forms.BindingManagerBase bindingManager)
		{
			System.Windows.Forms.CurrencyManager manager = bindingManager as System.Windows.Forms.CurrencyManager;

			if ( manager != null && manager.List is System.ComponentModel.IBindingList )
			{
				System.ComponentModel.IBindingList list = (System.ComponentModel.IBindingList)manager.List;
				if (list != null)
					list.ListChanged -= new ListChangedEventHandler(this.BindingListChanged);
			}
		}

		private void Set_ListManager(object newDataSource, string newDataMember)
		{
			// During ISupportInitialize, binding is deferred; VerifyDataSourceAttached performs it
			// once initialization ends.
			if (this.Initializing)
				return;

			if (this.dontLoadDataSource)
				return;

			// Prevent recursion.
			if (this.inSet_ListManager)
				return;

			this.inSet_ListManager = true;

			try
			{
				// Clear the selection since it belongs to the previous data.
				UltraGrid grid = this as UltraGrid;
				// Selected rows, cells and columns belong to the old data, so they are cleared
				// before the old rows go away.
				if (grid != null)
				{
					grid.Selected.Rows.Clear();
					grid.Selected.Cells.Clear();
					grid.Selected.Columns.Clear();
				}

				// A pending cell edit is committed, and an untouched template add-row is
				// cancelled, before the binding manager is replaced.
				this.UpdateListManager();

				// This is captured before the manager is replaced. The main UI element is only
				// cleared when a previous binding existed.
				bool tempbindingManagerNotNull = this.bindingManager != null;
				
				this.UnhookFromBindingManager(this.bindingManager);

				if (this.DataSource != null && this.BindingContext != null)
				{
					// BindingContext indexing returns the manager shared with other controls bound
					// to the same source and member.
					this.bindingManager = this.BindingContext[this.DataSource, this.DataMember];
				}
				else
				{
					this.bindingManager = null;
					// Clearing this flag makes the next attach rebuild the layout.
					this.DisplayLayout.dataSourceAttachedAtLeastOnce = false;
				}

				System.Windows.Forms.CurrencyManager manager = this.bindingManager as System.Windows.Forms.CurrencyManager;
				// Only IBindingList sources raise ListChanged. Other lists get no schema-change
				// notifications.
				if ( manager != null && manager.List is System.ComponentModel.IBindingList )
				{
					System.ComponentModel.IBindingList list = (System.ComponentModel.IBindingList)manager.List;
					if (list != null)
						list.ListChanged += new ListChangedEventHandler(this.BindingListChanged);
				}

				if ( null != this.DisplayLayout )
				{
					if (tempbindingManagerNotNull)
						this.DisplayLayout.ClearMainUIElement();

					this.DisplayLayout.ListManagerUpdated();

					this.DisplayLayout.UIElementInternal.DirtyChildElements();

					this.DisplayLayout.SynchronizedColListsDirty = true;
					this.DisplayLayout.ColScrollRegions.DirtyMetrics();

					this.DisplayLayout.BumpSummariesVersion( );

					if (null != this.DisplayLayout.BandsInternal)
					{
						this.DisplayLayout.BandsInternal.DirtyCachedContainsCheckboxOnTopOrBottom();
					}

					this.DisplayLayout.BumpHeaderCheckBoxSynchronizationVersion(null);

					this.OnListManagerSet();
				}
			}
			finally
			{			
				this.inSet_ListManager = false;

				// If we've unset the data source, then we can free up our memory...
				//
				if (newDataSource == null && null != this.layout )
					this.layout.DisposeRows();
			}
		}

		/// <summary>
		/// Called after the list manager is set, and associated event handlers have been hooked up.
		/// </summary>
		protected virtual void OnListManagerSet()
		{
		}

		private void UpdateListManager()
		{
			try
			{
				UltraGridCell cell = this.DisplayLayout == null ? null : this.DisplayLayout.ActiveCell;
				// Edit mode is exited without a forced update. Any failure in this method is
				// swallowed so rebinding still proceeds.
				if ( null != cell && cell.IsInEditMode )
					cell.ExitEditMode( false, true );

				UltraGridRow activeRow = this.DisplayLayout == null ? null : this.DisplayLayout.ActiveRow;

				// Cancel the row only if it's an unmodified add-row from template.
				//
				if (activeRow != null && activeRow.IsUnModifiedAddRowFromTemplate)
					activeRow.CancelUpdate();

				if ( null != this.bindingManager )
					this.bindingManager.EndCurrentEdit( );
			}
			catch ( Exception ) 
			{
			}
		}

		#endregion // List Manager

		#region GetSizeOfimages

		internal System.Drawing.Size GetSizeOfImages()
		{
			// use the control level image list
			//
			if ( this.ImageList != null )
			{
				return this.ImageList.ImageSize;
			}
			else
				return new Size(0,0);
		}

		#endregion // GetSizeOfimages

		#region Public Methods

		#region GetFirstLastRow Helper

		internal UltraGridRow GetFirstLastRowHelper( bool first )
		{
			if ( 0 == this.Rows.Count )
				return null;

			if ( first )
				return this.Rows[0];
			else
				return this.Rows[this.Rows.Count - 1];
		}

		#endregion // GetFirstLastRow Helper

		/// <summary>
		/// Returns the first or last top level row. Null if there are none.
		/// </summary>
		/// <param name="child">ChildRow.First or ChildRow.Last</param>
		/// <returns></returns>
		public UltraGridRow GetRow(ChildRow child) 
		{
			UltraGridRow row;
			switch ( child )
			{
				case ChildRow.First:
					row = this.GetFirstLastRowHelper( true );
					break;
				
				case ChildRow.Last:
					row = this.GetFirstLastRowHelper( false );
					break;

				default:
					throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_294"));
			}

			return row;
		}

		/// <summary>
		/// Clears the current active row
		/// </summary>
		protected internal virtual void ClearActiveRow() 
		{
			this.TempActiveRow = null;
			this.currentActiveRow = null;
		}

		/// <summary>
		/// Returns the ColScrollRegion that is active.
		/// </summary>
		/// <param name="initializeMetrics">If true the metrics are initialized</param>
		/// <returns></returns>
		public Infragistics.Win.UltraWinGrid.ColScrollRegion GetActiveColScrollRegion( bool initializeMetrics ) 
		{
			// A cached region is returned as it is, even when it has since been disposed. The
			// ActiveColScrollRegion property, by contrast, re-resolves a disposed region.
			if ( null != this.activeColScrollRegion )
			{
				if ( initializeMetrics )
					this.DisplayLayout.GetColScrollRegions(initializeMetrics);

				return this.activeColScrollRegion;
			}

			if ( null == this.DisplayLayout )
				return null;

			ColScrollRegionsCollection colScrollRegions = this.DisplayLayout.GetColScrollRegions(initializeMetrics);
			if ( null == colScrollRegions )
				return null;

			if ( colScrollRegions.Count < 1 )
				return null;

			// On first use this picks the collection's default active region rather than the first
			// visible one used by the property getter.
			this.activeColScrollRegion = colScrollRegions.DefaultActiveRegion;

			return this.activeColScrollRegion;
		}

		#endregion // Public Methods

		#region Private Key Events Handled in Base

		internal bool DesignMode
		{
			get
			{
				// If design mode has been forced, report that we are in design mode
				//
				if (((IGridDesignInfo)this).DesignMode)
					return true;

				return base.DesignMode;
			}
		}

		/// <summary>
		/// Called on key down
		/// </summary>
		/// <param name="e">KeyEventArgs that contains the data.</param>
		internal void OnKeyDownForwarded(KeyEventArgs e)
		{
			if ( null == this.DisplayLayout )
			{
				this.OnKeyDown( e );
				return;
			}

			bool tabBeyondCells = false;

			UltraGrid grid = this as UltraGrid;
			// Tab and Shift+Tab leave the grid only when NextControlOnLastCell is set and the
			// active cell is at the matching edge.
			if ( Keys.Tab == e.KeyData || ( Keys.Tab | Keys.Shift ) == e.KeyData )
			{
				if ( null != grid &&
					 TabNavigation.NextControlOnLastCell == this.DisplayLayout.TabNavigation )
				{
					if ( ( e.Modifiers & Keys.Shift ) == Keys.Shift )
						tabBeyondCells = grid.IsActiveCellFirstVisibleCell();
					else
						tabBeyondCells = grid.IsActiveCellLastVisibleCell();
				}
			}

			if ( tabBeyondCells ||
				 ( ( Keys.Tab == e.KeyData || ( Keys.Tab | Keys.Shift ) == e.KeyData ) &&
				 ( TabNavigation.NextControl == this.DisplayLayout.TabNavigation  || this is UltraCombo ) ) )
			{
				// If a pending edit cannot be committed, focus does not move.
				if (!this.DisplayLayout.ExitEditModeHelper(true, true))
					return;

				try 
				{
					System.Windows.Forms.Control parentControl = base.Parent;

					while ( parentControl != null )
					{
						if ( parentControl is System.Windows.Forms.UserControl )
							break;

						parentControl = parentControl.Parent;
					}

					// A combo inside a UserControl takes focus itself without its text box first,
					// then lets dialog-key processing move to the next control.
					if ( ( Keys.Tab == e.KeyData || ( Keys.Tab | Keys.Shift ) == e.KeyData ) &&
						 this is UltraCombo && 
						 parentControl is System.Windows.Forms.UserControl )
					{
						UltraCombo combo = (UltraCombo) this;
						bool oldDontGiveFocusToTextBox = combo.dontGiveFocusToTextBox;
						combo.dontGiveFocusToTextBox = true;

						try 
						{
							combo.Focus();
						}
						finally
						{
							combo.dontGiveFocusToTextBox = oldDontGiveFocusToTextBox;
						}

						ProcessDialogKey(e.KeyData);
						this.OnSelectingNextControl();

						return;
					}

					this.OnSelectingNextControl();

					// Mark the key handled if the focus was moved to the next control.
					//
					bool success = this.SetFocusToNextControl(!e.Shift);
					if ( success )
						e.Handled = true;
				}
				// Ignore exceptions because they occur if there are
				// no controls left to shift focus to.
				// 
				catch 
				{
				}

				return;
			}

			this.EditorContainerControlOnKeyDown( e );
		}

		/// <summary>
		/// Called on key press
		/// </summary>
		/// <param name="e">KeyEventArgs that contains the data.</param>
		internal void OnKeyPressForwarded(KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
		}

		/// <summary>
		/// Called on key up
		/// </summary>
		/// <param name="e">KeyEventArgs that contains the data.</param>
		internal void OnKeyUpForwarded(KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}

		#endregion // Private Key Events Handled in Base

		#region OnMouseWheelInternal

		/// <summary>
		/// Scrolls the control in response to the mouse wheel.
		/// </summary>		
		/// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data. </param>
		internal void OnMouseWheelInternal( System.Windows.Forms.MouseEventArgs e )
		{
			// If this event was already handled then we return
			//
			HandledMouseEventArgs handledMouseEventArgs = e as HandledMouseEventArgs;
			// A wheel event already consumed by a child is not processed again.
			if ( handledMouseEventArgs != null && handledMouseEventArgs.Handled )
				return;

			bool handled = false;

			try
			{
				Control controlForGridDisplay = this.ControlForGridDisplay;
				Point locationForScroll = new Point(e.X, e.Y);

				// The grid can be drawn on another control, so the point is mapped from the editor
				// container through screen coordinates into that control's client space.
				if (controlForGridDisplay != this && controlForGridDisplay != null && !controlForGridDisplay.IsDisposed && !this.IsDisposed)
				{
					locationForScroll = this.EditorContainerControl.PointToScreen(locationForScroll);
					locationForScroll = controlForGridDisplay.PointToClient(locationForScroll);
				}

				UIElement uiElement = this.DisplayLayout.UIElementInternal.ElementFromPoint(locationForScroll);

				UltraGridCell gridCell = this.DisplayLayout.ActiveCell;
				IValueList gridValueList = gridCell == null ? null : gridCell.ValueListResolved;

				if ( gridValueList == null )
				{
					EmbeddableEditorBase editor = gridCell == null ? null : gridCell.EditorResolved as EditorWithCombo;

					// editor is dropped down... ignore, but don't do anything
					//
					if ( editor != null && editor.IsInEditMode && 
						editor.SupportsDropDown && editor.IsDroppedDown )
						return;
				}

				// If the cell is a filter cell, check its operator column for a value list.
				if (gridCell is UltraGridFilterCell && gridCell.IsInEditMode)
				{
					// In a filter cell, the operator dropdown takes the wheel when the value
					// dropdown is not open.
					if ( null == gridValueList || ! gridValueList.IsDroppedDown )
					{
						if (FilterOperatorLocation.Hidden != gridCell.Column.FilterOperatorLocationResolved)
						{
							IValueList operatorValueList = gridCell.Column.FilterOperatorEditorOwnerInfo.GetValueList(gridCell);

							if (null != operatorValueList && operatorValueList.IsDroppedDown)
								gridValueList = operatorValueList;
						}
					}
				}

				#region combo's value list with dropdown is dropped down

				// While a value list is dropped down the grid never scrolls itself. Only a
				// scrollable dropdown grid consumes the wheel.
				if ( gridValueList != null && gridValueList.IsDroppedDown )
				{
					UltraDropDownBase grid = gridValueList as UltraDropDownBase;

					if (grid != null &&
						 grid.ActiveRowScrollRegion.ScrollBarInfo.Visible &&
						 grid.ActiveRowScrollRegion.ScrollBarInfo.EnabledResolved)
					{
						if ( e.Delta < 0 )
							grid.ActiveRowScrollRegion.Scroll( RowScrollAction.LineDown );
						else
							grid.ActiveRowScrollRegion.Scroll( RowScrollAction.LineUp );

						handled = true;
					}

					return;
				}

				#endregion // combo's value list with dropdown is dropped down

				if ( this.DisplayLayout.Grid is UltraGrid )
				{
					UltraGrid grid2 = (UltraGrid) this.DisplayLayout.Grid;

					#region swap dropdown is dropped down

					if ( grid2.HasSwapDropDown && ((IValueList)grid2.SwapDropDown).IsDroppedDown )
					{
						grid2.SwapDropDown.ProcessOnMouseWheel( e );
						handled = true;
						return;
					}

					#endregion // swap dropdown is dropped down

					#region filter dropdown is dropped down

					if ( grid2.HasFilterDropDown && ((IValueList)grid2.FilterDropDown).IsDroppedDown )
					{
						grid2.FilterDropDown.ProcessOnMouseWheel( e );
						handled = true;
						return;
					}

					#endregion // filter dropdown is dropped down
				}

				#region card area has mouse wheel

				if ( uiElement != null )
				{
					CardAreaUIElement cardAreaElement = uiElement.GetAncestor(typeof(CardAreaUIElement)) as CardAreaUIElement;

					if ( cardAreaElement != null )
					{
						Rectangle rectToCheck = cardAreaElement.Rect;

						if ( rectToCheck.Contains( locationForScroll ) && cardAreaElement.OnMouseWheel( e ) )
						{
							handled = true;
							return;
						}
					}
				}

				#endregion // card area has mouse wheel

				RowScrollRegion rowRegion = null;
						
				if ( uiElement != null )
					rowRegion = uiElement.GetContext( typeof( RowScrollRegion ) ) as RowScrollRegion;

				if ( null == rowRegion )
					rowRegion = this.ActiveRowScrollRegion;

				// if we don't have a row region then bail
				//
				if ( null == rowRegion )
					return;

				if (rowRegion.ScrollBarInfo.Visible &&
					rowRegion.ScrollBarInfo.EnabledResolved)
				{
					// If the control is not visible such as in another tabpage then don't scroll
					if (rowRegion.Layout.Grid.ControlForGridDisplay == null ||
						rowRegion.Layout.Grid.ControlForGridDisplay.Visible )
					{
						// Get the number of lines needed to be scrolled
						int scrollLines = Math.Max(1, SystemInformation.MouseWheelScrollLines);
						bool oldDontUpdateInOnScroll = rowRegion.dontUpdateInOnScroll;

						// If scroll lines greater than one then handle ourselves
						if (scrollLines > 1)
							rowRegion.dontUpdateInOnScroll = true;

						try
						{
							// Use delta/scrolldelta algorithm multiple the number of lines needed to be scrolled
							int modifier = Math.Max(1, Math.Abs(e.Delta) / SystemInformation.MouseWheelScrollDelta);

							// Calculate the number of ScrollLines needed to be scrolled per the wheel delta
							scrollLines = scrollLines * modifier;

							// Check to see if the scroll amount is negative or positive and move the grid scroll region
							if (e.Delta < 0)
								rowRegion.ScrollLines(scrollLines);
							else
								rowRegion.ScrollLines(-scrollLines);

							handled = true;
						}
						finally
						{
							rowRegion.dontUpdateInOnScroll = oldDontUpdateInOnScroll;
						}
					}
				}

				#region Mouse Wheel Over UltraDropDown

				UltraDropDownBase ultraDropDownBase = this as UltraDropDownBase;

				if ( ultraDropDownBase != null )
				{
					if (ultraDropDownBase.IsDroppedDown)
					{
						handled = true;
						return;
					}

					UltraCombo combo = ultraDropDownBase as UltraCombo;

					// A DropDownList combo moves its selection on the wheel: a positive delta
					// selects the previous item and a negative one the next item (the argument is
					// 'previous').
					if (null != combo && combo.DropDownStyle == UltraComboStyle.DropDownList && e.Delta != 0 )
					{
						bool next = (e.Delta > 0);

						IValueList comboValueList = combo;
						if (comboValueList != null)
							comboValueList.MoveNextItemPreviousItem(next);
							
						handled = true;
					}
				}

				#endregion // Mouse Wheel Over UltraDropDown
			}
			finally
			{
				// Handled is written back in every path, so early returns without scrolling leave
				// the event unhandled for the parent.
				if ( handledMouseEventArgs != null )
					handledMouseEventArgs.Handled = handled;
			}
		}

		/// <summary>
		/// Called on MouseWheel.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			this.OnMouseWheelInternal(e);
		}

		#endregion // OnMouseWheelInternal

		#region OnTextChanged

		/// <summary>
		/// Called when the TextChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnTextChanged(EventArgs e)
		{
			this.DisplayLayout.DirtyGridElement();

			// We need to clear this cached value so that, if the caption
			// is auto-height, it will get fixed.
			//
			this.DisplayLayout.ClearCachedCaptionHeight();

			base.OnTextChanged(e);
		}

		#endregion // OnTextChanged

		/// <summary>
		/// Returns true if the point is over design-time-active elements. Used to show a resizing cursor.
		/// </summary>
		internal protected override bool IsPointDesignTimeActive(System.Drawing.Point pt)
		{
			UIElement element = this.DisplayLayout.UIElementInternal.ElementFromPoint( pt );

			if ( null != element )
			{
				if ( null != element.GetAncestor( typeof( BandHeadersUIElement ) ) ||
					 null != element.GetAncestor( typeof( HeaderUIElement ) ) ||
					 element is Infragistics.Win.UltraWinGrid.ColSplitBoxUIElement               ||
					 element is Infragistics.Win.UltraWinGrid.ColSplitterBarUIElement            ||
					 element is Infragistics.Win.UltraWinGrid.ExpansionIndicatorUIElement        ||
					 null != element.GetAncestor( typeof( GroupByButtonUIElement ) )             ||
					 element is Infragistics.Win.UltraWinGrid.GroupByRowExpansionIndicatorUIElement       ||
					 element is Infragistics.Win.UltraWinGrid.RowSplitBoxUIElement               ||
					 element is Infragistics.Win.UltraWinGrid.RowSplitterBarUIElement            ||
					 element is Infragistics.Win.UltraWinGrid.SplitterIntersectionUIElement      ||
					 element is Infragistics.Win.UltraWinGrid.SwapButtonUIElement )
				{
					return true;
				}
			}

			return base.IsPointDesignTimeActive( pt );
		}

		/// <summary>
		/// Used for serializing code.
		/// </summary>
		internal System.ComponentModel.Design.IDesignerHost DesignerHost
		{
			get
			{
				return this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			}
		}

		#region IsInputChar

		/// <summary>
		/// Overridden. Returns true if control should treat this input character as an input character.
		/// </summary>
		protected override bool IsInputChar(char charCode)
		{
			// Alt combinations are left to mnemonic processing instead of being typed into the
			// grid.
			if ( ( Keys.Alt == ( Control.ModifierKeys & Keys.Alt ) ) )
				return false;

			return true;
		}

		#endregion // IsInputChar

		#region OnEnabledChanged

		/// <summary>
		/// Called when the Enabled property has changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnEnabledChanged(System.EventArgs e) 
		{
			base.OnEnabledChanged (e);

			if ( null != this.DisplayLayout )
			{
				this.DisplayLayout.BumpCellChildElementsCacheVersion( );

				// Mark the metrics dirty.
				//
				this.DisplayLayout.DirtyGridElement( );

			}
		}

		#endregion // OnEnabledChanged

		#region BeginInit and EndInit

		/// <summary>
		/// Raised when the BeginInit of ISupportInitialize is called.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>
		/// Raised when the EndInit of ISupportInitialize is called.
		/// </summary>
		protected virtual void OnEndInit()
		{
		}

		#endregion // BeginInit and EndInit

		#region IGridDesignInfo Members

		Infragistics.Win.Layout.GridBagLayoutManager IGridDesignInfo.GetCellAreaGridBagLayoutManager(UltraGridBand band)
		{
			return band.RowLayoutManager as GridBagLayoutManager;	
		}

		Infragistics.Win.Layout.GridBagLayoutManager IGridDesignInfo.GetHeaderAreaGridBagLayoutManager(UltraGridBand band)
		{
			return band.HeaderLayoutManager as GridBagLayoutManager;		
		}

		Infragistics.Win.Layout.GridBagLayoutManager IGridDesignInfo.GetSummaryAreaGridBagLayoutManager(UltraGridBand band)
		{
			return band.SummaryLayoutManager as GridBagLayoutManager;
		}
		
		void IGridDesignInfo.EnsureColScrollRegionMetricsInitialized()
		{
			if (this.DisplayLayout != null && !this.DisplayLayout.Disposed && this.DisplayLayout.ColScrollRegionsAllocated )
				this.DisplayLayout.ColScrollRegions.InitializeMetrics();
		}

		void IGridDesignInfo.ExtractDataStructure(object dataSource, string dataMember)
		{
			// Some code, like the accessor for UltraGridRow.ListObject, expects the data source
			// and data member to be set, so set them for the moment.
			//
			this.dataSource	= dataSource;
			// The data source and member are set only for the duration of the extraction, so the
			// grid stays unbound afterwards.
			this.dataMember = dataMember;

			try
			{
				this.DisplayLayout.ExtractDataStructure( dataSource, dataMember );
			}
			finally
			{
				this.dataSource = null;
				this.dataMember = null;
			}
		}

		bool IGridDesignInfo.DesignMode
		{
			set
			{
				forceDesignMode = value;
			}
			get
			{
				return this.forceDesignMode;
			}
		}

		Infragistics.Win.Layout.GridBagLayoutManager Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetCellAreaGridBagLayoutManager(UltraGridRow row)
		{
			return row.LayoutManager as Infragistics.Win.Layout.GridBagLayoutManager;
		}

		EmbeddableEditorOwnerBase Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetEditorOwner(UltraGridRow row, UltraGridColumn column)
		{
			return row.GetEditorOwnerInfo(column);
		}

		EmbeddableEditorOwnerBase Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetEditorOwner(Infragistics.Win.UltraWinGrid.HeaderBase header)
		{
			return this.layout.HeaderEditorOwner;
		}

		int Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetSummaryHeight(ILayoutItem summaryLayoutItem, int level)
		{
			SummaryLayoutItem summary = summaryLayoutItem as SummaryLayoutItem;
			if (summary == null)
				throw new ArgumentException("summaryLayoutItem must be a SummaryLayoutItem");
	
			return summary.SummaryHeights[level];
		}

		Infragistics.Win.Layout.GridBagLayoutManager Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetCellAreaHierarchicalGridBagLayoutManager(Infragistics.Win.Layout.ILayoutGroup group)
		{
			UltraGridGroup ultraGridGroup;
			UltraGridBand ultraGridBand;

			if (null != (ultraGridGroup = group as UltraGridGroup))
				return ultraGridGroup.RowLayoutManager as Infragistics.Win.Layout.GridBagLayoutManager;
			else if (null != (ultraGridBand = group as UltraGridBand))
				return ultraGridBand.groupedGridBagRowLayoutManager;
			
			return null;
		}

		Infragistics.Win.Layout.GridBagLayoutManager Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetHeaderAreaHierarchicalGridBagLayoutManager(Infragistics.Win.Layout.ILayoutGroup group)
		{
			UltraGridGroup ultraGridGroup;
			UltraGridBand ultraGridBand;

			if (null != (ultraGridGroup = group as UltraGridGroup))
				return ultraGridGroup.HeaderLayoutManager as Infragistics.Win.Layout.GridBagLayoutManager;
			else if (null != (ultraGridBand = group as UltraGridBand))
				return ultraGridBand.groupedGridBagHeaderLayoutManager;
			
			return null;
			
		}

		Infragistics.Win.Layout.GridBagLayoutManager Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetSummaryAreaHierarchicalGridBagLayoutManager(Infragistics.Win.Layout.ILayoutGroup group)
		{
			UltraGridGroup ultraGridGroup;
			UltraGridBand ultraGridBand;

			if (null != (ultraGridGroup = group as UltraGridGroup))
				return ultraGridGroup.SummaryLayoutManager as Infragistics.Win.Layout.GridBagLayoutManager;
			else if (null != (ultraGridBand = group as UltraGridBand))
				return ultraGridBand.groupedGridBagSummaryLayoutManager;

			return null;
			
		}

		Infragistics.Win.Layout.GridBagLayoutManager Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GetSummaryRowLayoutManager(UltraGridSummaryRow summaryRow)
		{
			return summaryRow.Band.GetSummaryLayoutManager( summaryRow.SummaryDisplayAreaContext ) as Infragistics.Win.Layout.GridBagLayoutManager;
		}

		Infragistics.Win.Layout.GridBagLayoutDragStrategy Infragistics.Win.UltraWinGrid.Design.IGridDesignInfo.GridBagLayoutDragStrategy
		{
			get
			{
				return this.gridBagLayoutDragStrategy;
			}
			set
			{
				this.gridBagLayoutDragStrategy = value;
			}
		}

		#endregion // IGridDesignInfo Members

		#region ICodeDomSerializable Implementation

		internal bool IsSerializing
		{
			get
			{
				return this.isSerializing;
			}
		}

		void ICodeDomSerializable.BeforeSerialize( Infragistics.Shared.Serialization.CodeDomSerializationInfo serializationInfo )
		{
			this.isSerializing = true;
		}

		void ICodeDomSerializable.AfterSerialize( Infragistics.Shared.Serialization.CodeDomSerializationInfo serializationInfo )
		{
			this.isSerializing = false;
		}

		void ICodeDomSerializable.AfterDeserialize( IDesignerSerializationManager manager )
		{
		}

		#endregion // ICodeDomSerializable Implementation

		#region RowSynchronizationSuspended

		/// <summary>
		/// Suspends the row synchronization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void SuspendRowSynchronization()
		{
			this.rowSynchronizationSuspended = true;
		}

		/// <summary>
		/// Resume the row synchronization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResumeRowSynchronization()
		{
			this.rowSynchronizationSuspended = false;
		}

		/// <summary>
		/// Returns true if RowSynchronization is suspended.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool RowSynchronizationSuspended
		{
			get
			{
				return this.rowSynchronizationSuspended;
			}
		}

		#endregion // RowSynchronizationSuspended

		#region SummaryUpdatesSuspended

		/// <summary>
		/// Suspends summary updates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void SuspendSummaryUpdates()
		{
			this.summaryUpdatesSuspended = true;
		}

		/// <summary>
		/// Returns true if summary updates are suspended.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When summary updates are suspended, the
		/// calculated summaries will not be updated until the <b>ResumeSummaryUpdates</b>
		/// is called.
		/// </para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false), DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool SummaryUpdatesSuspended
		{
			get
			{
				return summaryUpdatesSuspended;
			}
		}

		/// <summary>
		/// Resume summary updates.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResumeSummaryUpdates(bool recalculateSummaries)
		{
			// Resuming when not suspended does nothing, even if recalculation is requested.
			if (this.summaryUpdatesSuspended)
			{
				this.summaryUpdatesSuspended = false;
				if (recalculateSummaries )
				{
					if (this.DisplayLayout != null )
					{
						this.DisplayLayout.BumpSummariesVersion();
						this.DisplayLayout.DirtyGridElement();
					}
				}
			}
		}

		#endregion // SummaryUpdatesSuspended

		#region FilterRow

		/// <summary>
		/// Event fired when a Row is filtered out.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_FilterRow") ]
		public event FilterRowEventHandler FilterRow
		{
			add { this.EventsOptimized.AddHandler(UltraGridBase.EVENT_FILTERROW, value); }
			remove { this.EventsOptimized.RemoveHandler(UltraGridBase.EVENT_FILTERROW, value); }
		}

		/// <summary>
		/// Invoked when the FilterRow event is fired.
		/// </summary>
		protected virtual void OnFilterRow(Infragistics.Win.UltraWinGrid.FilterRowEventArgs e)
		{
			Infragistics.Win.UltraWinGrid.FilterRowEventHandler handler = (Infragistics.Win.UltraWinGrid.FilterRowEventHandler)this.EventsOptimized[UltraGridBase.EVENT_FILTERROW];
			if (null != handler)
			{
				handler(this, e);
			}
		}

		#endregion // FilterRow

		#region DesignerChangeNotificationsDisabled

		internal bool DesignerChangeNotificationsDisabled
		{
			get
			{
				return base.DesignerChangeNotificationsDisabled;
			}
			set
			{
				base.DesignerChangeNotificationsDisabled = value;
			}
		}

		#endregion // DesignerChangeNotificationsDisabled

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessibility object for this control
		/// </summary>
		/// <returns>Returns the accessible object</returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return this.CreateAccessibilityInstance(this);
		}

		/// <summary>
		/// Creates an AccessibilityObject for this instance based on an Infragistics UIElement,
		/// object passed in, or null.
		/// </summary>
		/// <param name="relatedObject">It can be any related object to the object to be created or an UIElement.</param>
		/// <returns>An AccessibilityObject instance.</returns>
		protected internal virtual System.Windows.Forms.AccessibleObject CreateAccessibilityInstance(object relatedObject)
		{
			System.Windows.Forms.AccessibleObject accObj = null;

			if (relatedObject is UltraGridCell)
				accObj = new UltraGridCell.CellAccessibleObject(relatedObject as UltraGridCell).AccessibleObject;
			else if (relatedObject is UltraGridRow)
				accObj = new UltraGridRow.RowAccessibleObject(relatedObject as UltraGridRow).AccessibleObject;
			else if (relatedObject is RowColRegionIntersectionUIElement)
				accObj = new Infragistics.Win.UltraWinGrid.RowColRegionIntersectionUIElement.RowColRegionAccessibleObject(relatedObject as RowColRegionIntersectionUIElement).AccessibleObject;
			else if (relatedObject is ColumnHeader.ColumnHeaderAccessibleObject)
				accObj = (relatedObject as ColumnHeader.ColumnHeaderAccessibleObject).AccessibleObject;
			else if (relatedObject is GroupHeader.GroupHeaderAccessibleObject)
				accObj = (relatedObject as GroupHeader.GroupHeaderAccessibleObject).AccessibleObject;
			else if (relatedObject is BandHeader.BandHeaderAccessibleObject)
				accObj = (relatedObject as BandHeader.BandHeaderAccessibleObject).AccessibleObject;
			else if (relatedObject is HeadersCollection.HeadersAccessibleObject)
				accObj = (relatedObject as HeadersCollection.HeadersAccessibleObject).AccessibleObject;
			else if (relatedObject == this)
				accObj = new UltraGridBaseAccessibleObject(this);
			else if (relatedObject is CaptionAreaUIElement)
				accObj = new CaptionAreaUIElement.CaptionAreaAccessibleObject(relatedObject as CaptionAreaUIElement).AccessibleObject;
			else if (relatedObject is DataAreaUIElement)
				accObj = new DataAreaUIElement.DataAreaAccessibleObject(relatedObject as DataAreaUIElement).AccessibleObject;
			else if (relatedObject is AddNewRowButtonUIElement)
				accObj = new AddNewRowButtonUIElement.AddNewButtonAccessibleObject(relatedObject as AddNewRowButtonUIElement).AccessibleObject;
			else if (relatedObject is AddNewBoxUIElement)
				accObj = new UIElementAccessibleObject(relatedObject as UIElement, System.Windows.Forms.AccessibleRole.Grouping, Shared.SR.GetString("AccessibleName_AddNewBoxArea")).AccessibleObject;
			else if (relatedObject is GroupByButtonUIElement)
				accObj = new GroupByButtonUIElement.GroupByButtonAccessibleObject(relatedObject as GroupByButtonUIElement).AccessibleObject;
			else if (relatedObject is GroupByBoxUIElement)
				accObj = new UIElementAccessibleObject(relatedObject as GroupByBoxUIElement, System.Windows.Forms.AccessibleRole.Grouping, Shared.SR.GetString("AccessibleName_GroupByBox")).AccessibleObject;
			else if (relatedObject is GroupByBandLabelUIElement)
				accObj = new GroupByBandLabelUIElement.GroupByBandlLabelAccessibleObject(relatedObject as GroupByBandLabelUIElement).AccessibleObject;
			else if (relatedObject is GroupByBoxPromptUIElement)
				accObj = new GroupByBoxPromptUIElement.GroupByPromptAccessibleObject(relatedObject as GroupByBoxPromptUIElement).AccessibleObject;
			else if (relatedObject is RowsCollection)
				accObj = new RowsCollectionAccessibleObject(relatedObject as RowsCollection).AccessibleObject;

			return accObj;
		}

		/// <summary>
		/// Notifies accessibility clients of an event if the control is alive.
		/// </summary>
		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			// We shouldn't fire this event if we're disposing or disposed.
			//
			if (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
				return;
			
			this.AccessibilityNotifyClients(accEvent, childID);
		}

		/// <summary>
		/// UltraGridBase accessibility object.
		/// </summary>
		protected class UltraGridBaseAccessibleObject : UltraControlAccessibleObject
		{
			private UltraGridBase grid;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="grid"> The UltraGridBase object.</param>
			public UltraGridBaseAccessibleObject(UltraGridBase grid)
				: base (grid.ControlForGridDisplay)
			{
				this.grid = grid;
			}

			/// <summary>
			/// Returns the bounds of the object.
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					return base.Bounds;
				}
			}

			#region GetChild

			/// <summary>
			/// Returns a specific child in the collection of children.
			/// </summary>
			/// <param name="index">The child index.</param>
			/// <returns>The child, or null if not available.</returns>
			public override System.Windows.Forms.AccessibleObject GetChild(int index)
			{
				// return null if layout is unavailable.
				//
				UIElement rootElement = grid.DisplayLayout.UIElementInternal;
				if (rootElement == null)
					return null;

				AccessibleObject accFocused;

				// check the cases where we're explicitly handling the focused element.
				//
				if (Owner.Focused)
				{
					accFocused = GetFocused();

					if (index == 0)
					{
						// Verify the child elements of the root element before returning the focused object.
						// 
						rootElement.VerifyChildElements( );

						return accFocused;
					}

					// adjust index by 1 if the grid has keyboard focus, as
					// we will only count children after the focused
					// element itself.
					//
					index -= 1;
				}

				// iterate the top-level children, counting only those that are
				// accessible elements, until we get to the one that was requested.
				//
				for (int i = 0; i < rootElement.ChildElements.Count; i++)
				{
					UIElement childElement = rootElement.ChildElements[i];

					if (childElement.IsAccessibleElement)
					{
						if (index == 0)
						{
							return childElement.AccessibilityInstance;
						}

						index -= 1;
					}
				}

				// The rows collection object comes after all accessible UI elements. Indexes past
				// it are delegated to the base child controls.
				if (index == 0)
					return Grid.CreateAccessibilityInstance( Grid.Rows );

				index -= 1;

				// if no match has been found by now, the target element is
				// not one that is handled by the grid's UIElement structure.
				// just pass the request on to the base implementation.
				//
				return base.GetChild(index);
			}

			#endregion // GetChild

			#region GetChildCount

			/// <summary>
			/// Gets the number of children of this element.
			/// </summary>
			/// <returns>The number of children of this element.</returns>
			public override int GetChildCount ()
			{
				int childCount = 0;

				UIElement rootElement = grid.DisplayLayout.UIElementInternal;
				if (rootElement == null)
					return 0;

				// if we have the focus, count for the focused element
				//
				if (Owner.Focused)
					childCount += 1;

				// iterate the elements collection and increment our count for
				// each element which is accessible
				//
				for (int i = 0; i < rootElement.ChildElements.Count; i++)
				{
					UIElement childElement = rootElement.ChildElements[i];

					if (childElement.IsAccessibleElement)
						childCount += 1;
				}
				
				// This slot matches the rows collection returned by GetChild and has to stay in
				// step with it.
				childCount += 1;	// rows collection accessible object

				// add the count of all child controls.
				//
				childCount += base.GetChildCount();

				return childCount;
			}

			#endregion // GetChildCount

			#region GetFocused

			/// <summary>
			/// Returns the focused child.
			/// </summary>
			/// <returns>The focused child.</returns>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				if (grid.Focused)
				{
					// when we have the focus, if there is an active row defined then
					// return an accessible object for the active row.  otherwise,
					// returning the grid itself indicates correctly that the grid
					// has focus.
					//
					if (grid.ActiveRow != null)
					{
						// if we are the UltraGrid, get the accessibility object of the active cell instead
						// of the row
						//
						if (grid is UltraGrid)
						{
							UltraGridCell activeCell = ((UltraGrid)grid).ActiveCell;
							if (activeCell != null)
								return activeCell.AccessibilityObject.GetFocused();
						}

						return grid.ActiveRow.AccessibilityObject;
					}

					return this;
				}
				else
				{
					return GetFocusedChildControl();
				}
			}

			#endregion // GetFocused

			#region GetSelected

			/// <summary>
			/// Returns the child that is currently selected.
			/// </summary>
			/// <returns>The selected child.</returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				// return null if we don't have focus or there is no active row
				//
				if (grid.Focused == false || grid.ActiveRow == null)
					return null;

				if (grid is UltraGrid)
				{
					UltraGridCell activeCell = ((UltraGrid)grid).ActiveCell;
					if (activeCell != null)
						return activeCell.AccessibilityObject.GetSelected();
				}

				// nothing is selected, so return null
				//
				return null;
			}

			#endregion // GetSelected

			#region HitTest

			/// <summary>
			/// Returns the AccessibleObject at the specified screen coordinate.
			/// </summary>
			/// <param name="x">An x-coordinate.</param>
			/// <param name="y">A y-coordinate.</param>
			/// <returns>The AccessibleObject at the specified screen point.</returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				// check for hits more specific than this object
				//
				AccessibleObject accHit = base.HitTest(x, y);

				// if a more specific hit was found, return it
				//
				if (accHit != this)
					return accHit;

				// if no specific hit found, try our implementation on the UIElement structure.
				//
				UIElement rootElement = grid.DisplayLayout.UIElementInternal;
				if (rootElement == null)
					return null;

				return rootElement.HitTest(x, y);
			}

			#endregion // HitTest

			#region Navigate

			/// <summary>
			/// Gets an object that is navigationally related to this one.
			/// </summary>
			/// <param name="navdir">An AccessibleNavigation value.</param>
			/// <returns>The related AccessibleObject.</returns>
			public override AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
			{
				UIElement rootElement = grid.DisplayLayout.UIElementInternal;
				if (rootElement == null)
					return null;

				return rootElement.Navigate(navdir);
			}

			#endregion // Navigate

			#region Role

			/// <summary>
			/// Gets the intended role of this object.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get 
				{
					// if the role has been assigned by the client, use it
					//
					if (grid.AccessibleRole != AccessibleRole.Default)
					{
						return base.Role;
					}

					// Coded UI testing needs the Client role instead of Table.
					if (UltraControlBase.UIAutomationForCodedUITestingEnabled)
						return System.Windows.Forms.AccessibleRole.Client;

					return System.Windows.Forms.AccessibleRole.Table; 
				}
			}

			#endregion // Role

			#region Grid

			/// <summary>
			/// Gets the grid associated with this accessibility object.
			/// </summary>
			public UltraGridBase Grid
			{
				get { return grid; }
			}

			#endregion // Grid
		}

		#endregion // CreateAccessibilityInstance

		#region ISupportPresets

		string[] ISupportPresets.GetPresetProperties(PresetType presetType)
		{
			List<String> returnValue = new List<String>();
	
			returnValue.Add("DisplayLayout");
			// Appearance presets add the control-level visual properties. DisplayLayout is
			// included for every preset type.
			if ((presetType & PresetType.Appearance) == PresetType.Appearance)
			{
				returnValue.Add("BackColor");
				returnValue.Add("BackgroundImage");
				returnValue.Add("ForeColor");
				returnValue.Add("FlatMode");
				returnValue.Add("Font");
				returnValue.Add("SupportThemes");
				returnValue.Add("Text");
			}
			if ((presetType & PresetType.Behavior) == PresetType.Behavior)
				returnValue.Add("UpdateMode");

			return returnValue.ToArray();		
		}

		string ISupportPresets.GetPresetTargetTypeName()
		{
			return "UltraGridBase";
		}

		#endregion ISupportPresets 

		#region Calc Manager

		internal void OnCalcReferenceDirtied(object sender, Infragistics.Win.CalcEngine.UltraCalcReferenceEventArgs e)
		{
			Infragistics.Win.CalcEngine.IUltraCalcReference reference = RefUtils.GetUnderlyingReference(e.Reference);
			UltraGridRefBase gridReference = reference as UltraGridRefBase;

			// References from another grid sharing the same calc manager are ignored, so only this
			// grid's elements are invalidated.
			if (null == gridReference || this != gridReference.Grid)
				return;

			FormulaRefBase formulaReference = reference as FormulaRefBase;
			if (null != formulaReference)
			{
				// Bumping both counters marks every cached value and visibility check on this
				// formula as stale. Each reader compares its own copy against these counters.
				formulaReference.valueDirtyCounter++;
				formulaReference.visibleCounter++;
				formulaReference.InvalidateUIElement();
				return;
			}

			FormulaTargetRefBase formulaTargetReference = reference as FormulaTargetRefBase;
			if (null != formulaTargetReference)
			{
				formulaReference = formulaTargetReference.ContainingFormulaRef;
				if (null != formulaReference)
				{
					// Setting the verified counters one below the formula's current counters makes
					// them stale on purpose, so the target re-reads its value and visibility on
					// the next check. For example, with the formula's valueDirtyCounter at 7, the
					// target records 6 and no longer matches.
					formulaTargetReference.verifiedValueDirtyCounter = formulaReference.valueDirtyCounter - 1;
					formulaTargetReference.verifiedRecalcVisibleVersion = formulaReference.visibleCounter - 1;
				}

				formulaTargetReference.InvalidateUIElement();
				return;
			}

			NestedColumnReference nestedColumnReference = reference as NestedColumnReference;
			if (null != nestedColumnReference)
			{
				nestedColumnReference.Column.CalcReference.visibleCounter++;

				// Only a nested column reference on the root rows collection, which has no parent
				// row, dirties the column's value counter. Child row collections only bump the
				// visibility counter.
				if (null == nestedColumnReference.Rows.ParentRow)
					nestedColumnReference.Column.CalcReference.valueDirtyCounter++;

				nestedColumnReference.InvalidateUIElement();
			}

			NestedSummarySettingsReference nestedSummaryReference = reference as NestedSummarySettingsReference;
			if (null != nestedSummaryReference)
			{
				nestedSummaryReference.SummaryReference.visibleCounter++;
				nestedSummaryReference.InvalidateUIElement();
			}
		}

		internal void RegisterWithCalcManager()
		{
			if (null == this.DisplayLayout || this.DisplayLayout.CalcManagerNotificationsSuspended)
				return;

			// Registration is skipped when the manager is already the one registered to. Without
			// this check every VerifyDataSourceAttached would remove and re-add the participant.
			if (this.lastCalcManagerGridRegisteredTo == this.calcManager)
				return;

			this.UnRegisterFromCalcManager();

			if (null != this.calcManager)
			{
				string name = this.Name;
				// An unnamed participant is rejected before any hookup, so a failed registration
				// leaves no dangling event handler on the manager.
				if (null == name || 0 == name.Length)
					throw new InvalidOperationException("CalcManager requires that a unique name be given to every control participating with the calc manager.");
			}

			try
			{
				if (null != this.calcManager)
				{
					this.calcManager.CalcEngineDirtyValue += new Infragistics.Win.CalcEngine.UltraCalcReferenceEventHandler(this.OnCalcReferenceDirtied);
					this.calcManager.AddParticipant(this);

					Infragistics.Win.CalcEngine.IUltraCalcReference rootReference = ((Infragistics.Win.CalcEngine.IUltraCalcParticipant)this).RootReference;
					if (null != rootReference)
						this.calcManager.AddReference(rootReference);
				}

				if (null != this.DisplayLayout && !this.DisplayLayout.Disposed)
					this.DisplayLayout.RehookWithCalcManager(this.lastCalcManagerGridRegisteredTo);
			}
			finally
			{
				// This is recorded in finally, so a failed AddParticipant still counts as
				// registered and UnRegisterFromCalcManager will later try to undo it.
				this.lastCalcManagerGridRegisteredTo = this.calcManager;
			}
		}

		internal void UnRegisterFromCalcManager()
		{
			if (null != this.lastCalcManagerGridRegisteredTo)
			{
				Infragistics.Win.CalcEngine.IUltraCalcReference rootReference = ((Infragistics.Win.CalcEngine.IUltraCalcParticipant)this).RootReference;

				try
				{
					// The handler is detached from the current calcManager field, not from
					// lastCalcManagerGridRegisteredTo. This works because the CalcManager setter
					// calls this method before it overwrites the field.
					this.calcManager.CalcEngineDirtyValue -= new Infragistics.Win.CalcEngine.UltraCalcReferenceEventHandler(this.OnCalcReferenceDirtied);

					if (null != rootReference)
						this.lastCalcManagerGridRegisteredTo.RemoveReference(rootReference);

					this.lastCalcManagerGridRegisteredTo.RemoveParticipant(this);
				}
				finally
				{
					// This is cleared in finally, so a throwing RemoveParticipant still leaves the
					// grid in the unregistered state.
					this.lastCalcManagerGridRegisteredTo = null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the calc manager the control participates with.
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public Infragistics.Win.CalcEngine.IUltraCalcManager CalcManager
		{
			get
			{
				return this.calcManager;
			}
			set
			{
				if (this.calcManager != value)
				{
					// Unregistration has to happen before the field changes; see the note in
					// UnRegisterFromCalcManager.
					this.UnRegisterFromCalcManager();

					this.calcManager = value;

					// While ISupportInitialize is in progress, registration is deferred.
					// VerifyDataSourceAttached calls RegisterWithCalcManager once data binding
					// settles.
					if (!this.Initializing)
						this.RegisterWithCalcManager();
				}
			}
		}

		Infragistics.Win.CalcEngine.IUltraCalcReference Infragistics.Win.CalcEngine.IUltraCalcParticipant.RootReference
		{
			get
			{
				if (null == this.DisplayLayout)
					return null;

				return this.DisplayLayout.CalcReference;
			}
		}

		Infragistics.Win.CalcEngine.ReferenceNode Infragistics.Win.CalcEngine.IUltraCalcParticipant.GetDesignerReferences(Infragistics.Win.CalcEngine.IFormulaProvider formulaProvider)
		{
			Infragistics.Win.CalcEngine.ReferenceNode node = null == this.DisplayLayout
				? null
				: this.DisplayLayout.GetDesignerReferences();

			if (null != node && null != this.DisplayLayout.CalcReference)
				node = new Infragistics.Win.CalcEngine.ReferenceNode(this.DisplayLayout.CalcReference, new Infragistics.Win.CalcEngine.ReferenceNode[] { node }, false);

			return node;
		}

		bool Infragistics.Win.CalcEngine.IUltraCalcParticipant.SuppressCalcSettings
		{
			get
			{
				// Calc settings are suppressed for every participant except the combo.
				return !(this is UltraCombo);
			}
		}

		void Infragistics.Win.CalcEngine.IUltraCalcParticipant.RecreateReference()
		{
			if (null != this.DisplayLayout && !this.DisplayLayout.Disposed && !this.Disposing && !this.IsDisposed)
				this.DisplayLayout.RecreateCalcReference();
		}

		#endregion // Calc Manager

		#region EndUpdate and Refresh

		/// <summary>
		/// Resumes painting of the control.
		/// </summary>
		/// <param name="invalidate">True to invalidate the control.</param>
		public override void EndUpdate(bool invalidate)
		{
			// Cell child elements are cached by version, and bumping the version rebuilds them
			// when painting resumes.
			if (invalidate && null != this.DisplayLayout)
				this.DisplayLayout.BumpCellChildElementsCacheVersion();

			base.EndUpdate(invalidate);
		}

		/// <summary>
		/// Forces the control to invalidate its client area and redraw itself.
		/// </summary>
		public override void Refresh()
		{
			if (null != this.DisplayLayout && !this.DisplayLayout.Disposed && this.DisplayLayout.HasUIElement)
			{
				this.DisplayLayout.BumpCellChildElementsCacheVersion();
				this.DisplayLayout.DirtyGridElement(false, false);
			}

			base.Refresh();
		}

		#endregion // EndUpdate and Refresh

		#region Sort and Column Position Events

		/// <summary>
		/// Event raised before the sorting changed
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_BeforeSortChange") ]
		public event BeforeSortChangeEventHandler BeforeSortChange
		{
			add { this.EventsOptimized.AddHandler(UltraGridBase.EVENT_BEFORESORTCHANGE, value ); }
			remove { this.EventsOptimized.RemoveHandler(UltraGridBase.EVENT_BEFORESORTCHANGE, value ); }
		}

		/// <summary>
		/// Event raised after the sorting changed
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_AfterSortChange") ]
		public event BandEventHandler AfterSortChange
		{
			add { this.EventsOptimized.AddHandler(UltraGridBase.EVENT_AFTERSORTCHANGE, value ); }
			remove { this.EventsOptimized.RemoveHandler(UltraGridBase.EVENT_AFTERSORTCHANGE, value ); }
		}

		/// <summary>
		/// Event raised before the ColPos is changed
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_BeforeColPosChanged") ]
		public event BeforeColPosChangedEventHandler BeforeColPosChanged
		{
			add { this.EventsOptimized.AddHandler(UltraGridBase.EVENT_BEFORECOLPOSCHANGED, value ); }
			remove { this.EventsOptimized.RemoveHandler(UltraGridBase.EVENT_BEFORECOLPOSCHANGED, value ); }
		}

		/// <summary>
		/// Event raised after the ColPos is changed
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_AfterColPosChanged") ]
		public event AfterColPosChangedEventHandler AfterColPosChanged
		{
			add { this.EventsOptimized.AddHandler(UltraGridBase.EVENT_AFTERCOLPOSCHANGED, value ); }
			remove { this.EventsOptimized.RemoveHandler(UltraGridBase.EVENT_AFTERCOLPOSCHANGED, value ); }
		}

		#endregion // Sort and Column Position Events

		#region Filter and Column Chooser Events

		/// <summary>
		/// Occurs before the row filter changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_BeforeRowFilterChanged") ]
		public event BeforeRowFilterChangedEventHandler BeforeRowFilterChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFOREROWFILTERCHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFOREROWFILTERCHANGED, value); }
		}

		/// <summary>
		/// Occurs after the row filter changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_AfterRowFilterChanged") ]
		public event AfterRowFilterChangedEventHandler AfterRowFilterChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_AFTERROWFILTERCHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERROWFILTERCHANGED, value); }
		}

		/// <summary>
		/// Occurs before the row filter dropdown is populated.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_BeforeRowFilterDropDownPopulate") ]
		public event BeforeRowFilterDropDownPopulateEventHandler BeforeRowFilterDropDownPopulate
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFOREROWFILTERDROPDOWNPOPULATE, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFOREROWFILTERDROPDOWNPOPULATE, value); }
		}

		/// <summary>
		/// Occurs before the row filter dropdown is shown.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_BeforeRowFilterDropDown") ]
		public event BeforeRowFilterDropDownEventHandler BeforeRowFilterDropDown
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFOREROWFILTERDROPDOWN, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFOREROWFILTERDROPDOWN, value); }
		}

		/// <summary>
		/// Occurs before the custom row filter dialog is shown.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_BeforeCustomRowFilterDialog") ]
		public event BeforeCustomRowFilterDialogEventHandler BeforeCustomRowFilterDialog
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFORECUSTOMROWFILTERDIALOG, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORECUSTOMROWFILTERDIALOG, value); }
		}

		/// <summary>
		/// Occurs when the value of a filter cell changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_FilterCellValueChanged") ]
		public event FilterCellValueChangedEventHandler FilterCellValueChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_FILTERCELLVALUECHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_FILTERCELLVALUECHANGED, value); }
		}

		/// <summary>
		/// Occurs when a rows collection is initialized.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_InitializeRowsCollection") ]
		public event InitializeRowsCollectionEventHandler InitializeRowsCollection
		{
			add { this.EventsOptimized.AddHandler(EVENT_INITIALIZEROWSCOLLECTION, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_INITIALIZEROWSCOLLECTION, value); }
		}

		/// <summary>
		/// Occurs before the column chooser is displayed.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_BeforeColumnChooserDisplayed") ]
		public event BeforeColumnChooserDisplayedEventHandler BeforeColumnChooserDisplayed
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFORECOLUMNCHOOSERDISPLAYED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFORECOLUMNCHOOSERDISPLAYED, value); }
		}

		/// <summary>
		/// Occurs before the hidden state of a band changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_BeforeBandHiddenChanged") ]
		public event BeforeBandHiddenChangedEventHandler BeforeBandHiddenChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFOREBANDHIDDENCHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFOREBANDHIDDENCHANGED, value); }
		}

		/// <summary>
		/// Occurs after the hidden state of a band changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_AfterBandHiddenChanged") ]
		public event AfterBandHiddenChangedEventHandler AfterBandHiddenChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_AFTERBANDHIDDENCHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERBANDHIDDENCHANGED, value); }
		}

		#endregion // Filter and Column Chooser Events

		#region Event Raisers

		/// <summary>
		/// Called when the BeforeSortChange event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeSortChange(BeforeSortChangeEventArgs e)
		{
			BeforeSortChangeEventHandler handler = (BeforeSortChangeEventHandler)this.EventsOptimized[ UltraGridBase.EVENT_BEFORESORTCHANGE ];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>
		/// Called when the AfterSortChange event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterSortChange(BandEventArgs e)
		{
			BandEventHandler handler = (BandEventHandler)this.EventsOptimized[ UltraGridBase.EVENT_AFTERSORTCHANGE ];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>
		/// Called when the AfterColPosChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterColPosChanged(AfterColPosChangedEventArgs e)
		{
			AfterColPosChangedEventHandler handler = (AfterColPosChangedEventHandler)this.EventsOptimized[ UltraGridBase.EVENT_AFTERCOLPOSCHANGED ];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>
		/// Called when the BeforeColPosChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeColPosChanged(BeforeColPosChangedEventArgs e)
		{
			BeforeColPosChangedEventHandler handler = (BeforeColPosChangedEventHandler)this.EventsOptimized[ UltraGridBase.EVENT_BEFORECOLPOSCHANGED ];

			if (null != handler)
				handler(this, e);
		}

		/// <summary>
		/// Called when the BeforeRowFilterDropDown event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeRowFilterDropDown(BeforeRowFilterDropDownEventArgs e)
		{
			BeforeRowFilterDropDownEventHandler handler = (BeforeRowFilterDropDownEventHandler)this.EventsOptimized[ EVENT_BEFOREROWFILTERDROPDOWN ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the BeforeRowFilterDropDownPopulate event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeRowFilterDropDownPopulate(BeforeRowFilterDropDownPopulateEventArgs e)
		{
			BeforeRowFilterDropDownPopulateEventHandler handler = (BeforeRowFilterDropDownPopulateEventHandler)this.EventsOptimized[ EVENT_BEFOREROWFILTERDROPDOWNPOPULATE ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the BeforeCustomRowFilterDialog event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeCustomRowFilterDialog(BeforeCustomRowFilterDialogEventArgs e)
		{
			BeforeCustomRowFilterDialogEventHandler handler = (BeforeCustomRowFilterDialogEventHandler)this.EventsOptimized[EVENT_BEFORECUSTOMROWFILTERDIALOG];

			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Called when the AfterRowFilterChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterRowFilterChanged(AfterRowFilterChangedEventArgs e)
		{
			AfterRowFilterChangedEventHandler handler = (AfterRowFilterChangedEventHandler)this.EventsOptimized[ EVENT_AFTERROWFILTERCHANGED ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the BeforeRowFilterChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeRowFilterChanged(BeforeRowFilterChangedEventArgs e)
		{
			BeforeRowFilterChangedEventHandler handler = (BeforeRowFilterChangedEventHandler)this.EventsOptimized[ EVENT_BEFOREROWFILTERCHANGED ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the FilterCellValueChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnFilterCellValueChanged(FilterCellValueChangedEventArgs e)
		{
			FilterCellValueChangedEventHandler handler = (FilterCellValueChangedEventHandler)this.EventsOptimized[ EVENT_FILTERCELLVALUECHANGED ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the InitializeRowsCollection event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnInitializeRowsCollection(InitializeRowsCollectionEventArgs e)
		{
			InitializeRowsCollectionEventHandler handler = (InitializeRowsCollectionEventHandler)this.EventsOptimized[ EVENT_INITIALIZEROWSCOLLECTION ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the BeforeColumnChooserDisplayed event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeColumnChooserDisplayed( BeforeColumnChooserDisplayedEventArgs e )
		{
			BeforeColumnChooserDisplayedEventHandler handler = (BeforeColumnChooserDisplayedEventHandler)this.EventsOptimized[ EVENT_BEFORECOLUMNCHOOSERDISPLAYED ];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the BeforeBandHiddenChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeBandHiddenChanged( BeforeBandHiddenChangedEventArgs e )
		{
			BeforeBandHiddenChangedEventHandler handler = (BeforeBandHiddenChangedEventHandler)this.EventsOptimized[ EVENT_BEFOREBANDHIDDENCHANGED ];
			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the AfterBandHiddenChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterBandHiddenChanged( AfterBandHiddenChangedEventArgs e )
		{
			AfterBandHiddenChangedEventHandler handler = (AfterBandHiddenChangedEventHandler)this.EventsOptimized[ EVENT_AFTERBANDHIDDENCHANGED ];
			if ( handler != null )
				handler( this, e );
		}

		#endregion // Event Raisers

		#region Header CheckState Events

		/// <summary>
		/// Occurs before the check state of a header changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_BeforeHeaderCheckStateChanged") ]
		public event BeforeHeaderCheckStateChangedEventHandler BeforeHeaderCheckStateChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_BEFOREHEADERCHECKSTATECHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_BEFOREHEADERCHECKSTATECHANGED, value); }
		}

		/// <summary>
		/// Occurs after the check state of a header changes.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LD_UltraGrid_E_AfterHeaderCheckStateChanged") ]
		public event AfterHeaderCheckStateChangedEventHandler AfterHeaderCheckStateChanged
		{
			add { this.EventsOptimized.AddHandler(EVENT_AFTERHEADERCHECKSTATECHANGED, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERHEADERCHECKSTATECHANGED, value); }
		}

		/// <summary>
		/// Called when the BeforeHeaderCheckStateChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeHeaderCheckBoxStateChanged(BeforeHeaderCheckStateChangedEventArgs e)
		{
			BeforeHeaderCheckStateChangedEventHandler handler = (BeforeHeaderCheckStateChangedEventHandler)this.EventsOptimized[EVENT_BEFOREHEADERCHECKSTATECHANGED];
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Called when the AfterHeaderCheckStateChanged event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterHeaderCheckBoxStateChanged(AfterHeaderCheckStateChangedEventArgs e)
		{
			AfterHeaderCheckStateChangedEventHandler handler = (AfterHeaderCheckStateChangedEventHandler)this.EventsOptimized[EVENT_AFTERHEADERCHECKSTATECHANGED];
			if (handler != null)
				handler(this, e);
		}

		#endregion // Header CheckState Events

		#region FilterDropDown

		internal Infragistics.Win.ValueList FilterDropDown
		{
			get
			{
				if (this.filterDropDown == null)
					this.filterDropDown = new Infragistics.Win.ValueList();

				return filterDropDown;
			}
		}

		internal bool HasFilterDropDown
		{
			get
			{
				return null != this.filterDropDown;
			}
		}

		#endregion //FilterDropDown

		#region AfterRowFilterDropDownPopulate

		/// <summary>
		/// Occurs after the row filter dropdown is populated.
		/// </summary>
		[ Infragistics.Shared.LocalizedDescription("LDR_UltraGrid_E_AfterRowFilterDropDownPopulate") ]
		public event AfterRowFilterDropDownPopulateEventHandler AfterRowFilterDropDownPopulate
		{
			add { this.EventsOptimized.AddHandler(EVENT_AFTERROWFILTERDROPDOWNPOPULATE, value); }
			remove { this.EventsOptimized.RemoveHandler(EVENT_AFTERROWFILTERDROPDOWNPOPULATE, value); }
		}

		/// <summary>
		/// Called when the AfterRowFilterDropDownPopulate event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterRowFilterDropDownPopulate(AfterRowFilterDropDownPopulateEventArgs e)
		{
			AfterRowFilterDropDownPopulateEventHandler handler = (AfterRowFilterDropDownPopulateEventHandler)this.EventsOptimized[EVENT_AFTERROWFILTERDROPDOWNPOPULATE];

			if (handler != null)
				handler(this, e);
		}

		#endregion // AfterRowFilterDropDownPopulate

		#region UpdateData

		/// <summary>
		/// Forces an update of the data source.
		/// </summary>
		public void UpdateData()
		{
			UltraGridLayout layout1 = this.DisplayLayout;

			if (null == layout1)
				return;

			BandsCollection sortBands = layout1.SortedBands;

			if (null == sortBands)
				return;

			// The traversal visits all rows, including those in child bands.
			foreach (UltraGridBand band in sortBands)
				this.Rows.InternalTraverseRowsHelper(band, new CommitRowCallback(), true, true);
		}

		private class CommitRowCallback : IRowCallback
		{
			internal CommitRowCallback() { }

			public bool ProcessRow(UltraGridRow row)
			{
				// Untouched template add-rows are never committed. All other changed rows,
				// including those changed by the calc manager, are updated.
				if (null != row && (row.DataChanged || row.dataChangedViaCalcManager))
					if (!row.IsUnModifiedAddRowFromTemplate)
						row.Update();

				return true;
			}
		}

		#endregion // UpdateData

		#region ApplyPresetFromBinary

		/// <summary>
		/// Applies settings stored in the specified binary file to this instance.
		/// </summary>
		/// <param name="fileName">
		/// An absolute path (including a filename and extension) pointing to a binary Preset file.
		/// </param>
		/// <param name="clearAllSettings">If false, this will only overwrite the categories and properties specified in the Preset file.
		/// If true, this will clear all preset categories and properties.</param>
		public void ApplyPresetFromBinary(string fileName, bool clearAllSettings)
		{
			PresetSerializer.FromBinary(fileName).Apply(this, clearAllSettings);
		}

		/// <summary>
		/// Applies settings stored in the specified binary file to this instance.
		/// </summary>
		/// <param name="fileName">
		/// An absolute path (including a filename and extension) pointing to a binary Preset file.
		/// </param>
		public void ApplyPresetFromBinary(string fileName)
		{
			this.ApplyPresetFromBinary(fileName, true);
		}

		#endregion // ApplyPresetFromBinary

		#region ApplyPresetFromXml

		/// <summary>
		/// Applies settings stored in the specified XML file to this instance.
		/// </summary>
		/// <param name="fileName">
		/// An absolute path (including a filename and extension) pointing to an XML Preset file.
		/// </param>
		/// <param name="clearAllSettings">If false, this will only overwrite the categories and properties specified in the Preset file.
		/// If true, this will clear all preset categories and properties.</param>
		public void ApplyPresetFromXml(string fileName, bool clearAllSettings)
		{
			PresetSerializer.FromXml(fileName).Apply(this, clearAllSettings);
		}

		/// <summary>
		/// Applies settings stored in the specified XML file to this instance.
		/// </summary>
		/// <param name="fileName">
		/// An absolute path (including a filename and extension) pointing to an XML Preset file.
		/// </param>
		public void ApplyPresetFromXml(string fileName)
		{
			this.ApplyPresetFromXml(fileName, true);
		}

		#endregion // ApplyPresetFromXml
		
		#region ColumnChooser

		/// <summary>
		/// Opens the column chooser dialog.
		/// </summary>
		public void ShowColumnChooser()
		{
			// call overloaded version and pass default caption
			ShowColumnChooser( null );
		}

		/// <summary>
		/// Opens the column chooser dialog.
		/// </summary>
		/// <param name="dialogCaption">
		/// The window caption for the column chooser window.
		/// </param>
		public void ShowColumnChooser( string dialogCaption )
		{
			this.ShowColumnChooser( dialogCaption, false );
		}

		/// <summary>
		/// Opens the column chooser dialog with band support.
		/// </summary>
		/// <param name="band">The <see cref="Infragistics.Win.UltraWinGrid.UltraGridBand"/> to display. </param>
		/// <param name="allowBandSelection">
		/// Boolean value that indicates whether the dialog should provide band selection option.
		/// </param>
		public void ShowColumnChooser( UltraGridBand band, bool allowBandSelection )
		{
			// call overloaded version and pass default caption
			ShowColumnChooser( band, allowBandSelection, null );
		}

		/// <summary>
		/// Opens the column chooser dialog with band support.
		/// </summary>
		/// <param name="band">The <see cref="Infragistics.Win.UltraWinGrid.UltraGridBand"/> to display. </param>
		/// <param name="allowBandSelection">
		/// Boolean value that indicates whether the dialog should provide band selection option.
		/// </param>
		/// <param name="dialogCaption">
		/// The window caption for the column chooser window.
		/// </param>
		public void ShowColumnChooser( UltraGridBand band, bool allowBandSelection, string dialogCaption )
		{
			this.ShowColumnChooser( band, allowBandSelection, dialogCaption, false );
		}

		/// <summary>
		/// Opens the column chooser dialog with band support.
		/// </summary>
		/// <param name="band">The <see cref="Infragistics.Win.UltraWinGrid.UltraGridBand"/> to display. </param>
		/// <param name="allowBandSelection">
		/// Boolean value that indicates whether the dialog should provide band selection option.
		/// </param>
		/// <param name="dialogCaption">
		/// The window caption for the column chooser window.
		/// </param>
		/// <param name="disposeOnClose">
		/// A value indicating whether to dispose the dialog when it is closed by the user.
		/// </param>
		public void ShowColumnChooser(
			UltraGridBand band,
			bool allowBandSelection,
			string dialogCaption,
			bool disposeOnClose
			)
		{
			// call overloaded version and pass default dialog rect
			ShowColumnChooser( band, allowBandSelection, dialogCaption, disposeOnClose,
				new Rectangle(-1,-1,0,0) );
		}

		/// <summary>
		/// Opens the column chooser dialog.
		/// </summary>
		/// <param name="dialogCaption">
		/// The window caption for the column chooser window.
		/// </param>
		/// <param name="disposeOnClose">
		/// A value indicating whether to dispose the dialog when it is closed by the user.
		/// </param>
		public void ShowColumnChooser( string dialogCaption,
			bool disposeOnClose
			)
		{
			// call overloaded version and pass default band
			this.ShowColumnChooser( null, true, dialogCaption, disposeOnClose );
		}
		
		/// <summary>
		/// Opens the column chooser dialog.
		/// </summary>
		/// <param name="disposeOnClose">
		/// A value indicating whether to dispose the dialog when it is closed by the user.
		/// </param>
		public void ShowColumnChooser( bool disposeOnClose )
		{
			// call overloaded version and pass default band
			this.ShowColumnChooser( (UltraGridBand)null, disposeOnClose );
		}

		/// <summary>
		/// Opens the column chooser dialog with band support.
		/// </summary>
		/// <param name="band">The <see cref="Infragistics.Win.UltraWinGrid.UltraGridBand"/> to display. </param>
		/// <param name="allowBandSelection">
		/// Boolean value that indicates whether the dialog should provide band selection option.
		/// </param>
		/// <param name="dialogCaption">
		/// The window caption for the column chooser window.
		/// </param>
		/// <param name="disposeOnClose">
		/// A value indicating whether to dispose the dialog when it is closed by the user.
		/// </param>
		/// <param name="dialogRect">Rectangle of the column chooser dialog.</param>
		public void ShowColumnChooser(
			UltraGridBand band,
			bool allowBandSelection,
			string dialogCaption,
			bool disposeOnClose,
			Rectangle dialogRect
			)
		{
			// exit edit mode, but quit if we can't
			if ( false == this.DisplayLayout.ExitEditModeHelper(false, true) )
				return;

			if ( null == dialogCaption )
				dialogCaption = Shared.SR.GetString( "ColumnChooserDialogCaption" );
			if ( null == dialogCaption )
				dialogCaption = string.Empty;

			// The dialog is cached and reused across calls unless it was disposed, so its size and
			// position persist.
			if ( null == this.cachedColumnChooserDialog ||
				this.cachedColumnChooserDialog.IsDisposed )
				this.cachedColumnChooserDialog = new ColumnChooserDialog(this.ZoomFactor);

			// Propagate the Zoom over
			ZoomManager.SyncZoomLevels(this.cachedColumnChooserDialog.ColumnChooserControl.DisplayGrid, this);

			// cache this for convenience
			ColumnChooserDialog dialog = this.cachedColumnChooserDialog;

			dialog.DisposeOnClose = (disposeOnClose ? DefaultableBoolean.True : DefaultableBoolean.False);

			dialog.Text = dialogCaption;

			Form f = this.DisplayLayout.Form;
			if ( null != f )
			{
				// The owner is cleared before it is reassigned so the dialog is re-attached even
				// when the form has not changed.
				dialog.Owner = null;
				dialog.Owner = f;
			}

			dialog.RightToLeft = this.RightToLeft;
			dialog.ColumnChooserControl.SourceGrid = this;
			dialog.ColumnChooserControl.CurrentBand = band;

			Rectangle newCCRect = dialog.DesktopBounds;
			// A rectangle field of -1 (position) or 0 (size) means "keep the dialog's current
			// value". Only an explicit position switches to manual placement.
			if ( -1 != dialogRect.Left ) newCCRect.X = dialogRect.Left;
			if ( -1 != dialogRect.Top ) newCCRect.Y = dialogRect.Top;
			if ( 0 != dialogRect.Width ) newCCRect.Width = dialogRect.Width;
			if ( 0 != dialogRect.Height ) newCCRect.Height = dialogRect.Height;
			if ( -1 != dialogRect.Left || -1 != dialogRect.Top )
				dialog.StartPosition = FormStartPosition.Manual;
			dialog.DesktopBounds = newCCRect;

			// Explicit band selection allows all bands. Without it, a null band still gets a band
			// dropdown, and a given band is fixed.
			dialog.ColumnChooserControl.MultipleBandSupport = 
				allowBandSelection ? MultipleBandSupport.AllBands : 
				( null == band ? MultipleBandSupport.DropdownOnly : MultipleBandSupport.None );

			// set style props
			String styleSetName = this.StyleSetName;
			if ( null != styleSetName && 0 < styleSetName.Length )
				dialog.ColumnChooserControl.DisplayGrid.StyleSetName = styleSetName;

			dialog.ColumnChooserControl.DisplayGrid.StyleLibraryName = this.StyleLibraryName;
			dialog.ColumnChooserControl.DisplayGrid.UseAppStyling = this.UseAppStyling;

			BeforeColumnChooserDisplayedEventArgs args = new BeforeColumnChooserDisplayedEventArgs( dialog );
			this.FireCommonEvent( CommonEventIds.BeforeColumnChooserDisplayed, args );
			if ( ! args.Cancel )
			{
				// Don't keep a dialog cached that disposes itself when closed.
				if (DefaultableBoolean.False != dialog.DisposeOnClose)
					this.cachedColumnChooserDialog = null;

				// open it
				dialog.Show();
			}
			else
			{
				// On cancel, a dispose-on-close dialog is disposed here, because it was never
				// shown and so will never close.
				if ( disposeOnClose && this.cachedColumnChooserDialog != null )
				{
					if ( !this.cachedColumnChooserDialog.IsDisposed )
						this.cachedColumnChooserDialog.Dispose();

					this.cachedColumnChooserDialog = null;
				}
			}
		}

		internal void RegisterColumnChooser( UltraGridColumnChooser cc )
		{
			if ( null == this.registeredColumnChoosers )
				this.registeredColumnChoosers = new List<UltraGridColumnChooser>( );

			// Keep track of this so that we can close the dialog on a zoom event.
			this.columnChooserHasBeenDispalyedAtLeastOnce = true;

			if ( ! this.registeredColumnChoosers.Contains( cc ) )
				this.registeredColumnChoosers.Add( cc ); 
		}

		internal void UnRegisterColumnChooser( UltraGridColumnChooser cc )
		{
			if ( null != this.registeredColumnChoosers )
				this.registeredColumnChoosers.Remove( cc ); 
		}	

		internal UltraGridColumnChooser[] GetRegisteredColumnChoosers(bool visibleOnly)
		{
			if ( null != this.registeredColumnChoosers )
			{
				// Disposed choosers are pruned on every lookup, walking backwards so RemoveAt does
				// not skip entries. An emptied list is released.
				for ( int i = this.registeredColumnChoosers.Count - 1; i >= 0; i-- )
				{
					UltraGridColumnChooser cc = this.registeredColumnChoosers[i];
					if ( null == cc || cc.IsDisposed )
						this.registeredColumnChoosers.RemoveAt( i );
				}

				if ( 0 == this.registeredColumnChoosers.Count )
					this.registeredColumnChoosers = null;
			}

			List<UltraGridColumnChooser> columnChoosers = this.registeredColumnChoosers;

			if ( visibleOnly )
			{
				columnChoosers = new List<UltraGridColumnChooser>( );

				if ( null != this.registeredColumnChoosers )
				{
					foreach ( UltraGridColumnChooser cc in this.registeredColumnChoosers )
					{
						if ( cc.Visible )
							columnChoosers.Add( cc );
					}
				}
			}

			// This always returns an array, never null, so callers can loop without a check.
			return null == columnChoosers ? new UltraGridColumnChooser[0] : columnChoosers.ToArray();
		}

		internal class ColumnChooserCache
		{
			internal UltraGridColumn[] dragColumns;

			internal UltraGridColumnChooser draggingColumnChooser;

			internal bool isDraggingGroupByButton;
			
			internal bool mouseHasBeenInGridWhileDragging;

			internal DefaultableBoolean droppedOverGroupByBox;

			internal DefaultableBoolean groupByButtonDroppedOverColumnHeaders;
		}

		internal bool IsOverColumnChooser()
		{
			return this.IsOverColumnChooser( Control.MousePosition, true );
		}

		internal bool IsOverColumnChooser( Point mousePos, bool mousePosInScreenCoordinate )
		{
			return null != this.GetColumnChooserUnder( mousePos, mousePosInScreenCoordinate );
		}

		internal bool ShouldScrollGridOnDragMoveHelper( Point mouseLocInClient )
		{
			if ( this.IsOverColumnChooser( mouseLocInClient, false ) )
				return false;
			
			UltraGridColumnChooser draggingColumnChooser = this.GetDraggingColumnChooser( );
			if ( null != draggingColumnChooser )
				return null != this.cachedColumnChooserDragInfo ? this.cachedColumnChooserDragInfo.mouseHasBeenInGridWhileDragging : false;

			return true;
		}

		internal UltraGridColumnChooser GetColumnChooserUnder( Point mousePos, bool mousePosInScreenCoordinate )
		{
			// Convert the mouse position to screen coordinates first.
			//
			Point mousePosInScreenCo = mousePosInScreenCoordinate
				? mousePos
				: this.EditorContainerControl.PointToScreen( mousePos );

			UltraGridColumnChooser[] columnChoosers = this.GetRegisteredColumnChoosers( true );
			for ( int i = 0; i < columnChoosers.Length; i++ )
			{
				UltraGridColumnChooser cc = columnChoosers[i];
				Point pt = cc.PointToClient( mousePosInScreenCo );
				Rectangle rect = cc.ClientRectangle;
				if ( rect.Contains( pt ) )
					return cc;
			}

			return null;
		}

		internal virtual UltraGridColumn[] GetItemsBeingDragged( out bool isDraggingGroupByButton )
		{
			isDraggingGroupByButton = false;
			return null;
		}

		internal UltraGridColumnChooser GetDraggingColumnChooser()
		{
			if ( null != this.cachedColumnChooserDragInfo && null != this.cachedColumnChooserDragInfo.draggingColumnChooser )
				return this.cachedColumnChooserDragInfo.draggingColumnChooser;

			UltraGridColumnChooser[] columnChoosers = this.GetRegisteredColumnChoosers( true );
			for ( int i = 0; i < columnChoosers.Length; i++ )
			{
				UltraGridColumnChooser cc = columnChoosers[i];
				if ( cc.IsDraggingFromThisColumnChooser )
					return cc;
			}

			return null;
		}
		    	
		internal void ColumnChooser_OnDragStart()
		{
			this.cachedColumnChooserDragInfo = null;
			
			bool isDraggingGroupByButton;
			UltraGridColumn[] itemsBeingDragged = this.GetItemsBeingDragged( out isDraggingGroupByButton );

			// If nothing droppable is being dragged then nothing needs to be done.
			//
			if ( null == itemsBeingDragged || 0 == itemsBeingDragged.Length )
				return;

			// If any of the columns are excluded from the column chooser, then
			// cancel the drag operation.
			//
			for ( int i = 0; i < itemsBeingDragged.Length; i++ )
			{
				UltraGridColumn tmp = itemsBeingDragged[i];
				// One excluded column cancels chooser tracking for the whole drag.
				if ( ExcludeFromColumnChooser.True == tmp.ExcludeFromColumnChooserResolved )
					return;
			}

			this.cachedColumnChooserDragInfo = new ColumnChooserCache( );

			this.cachedColumnChooserDragInfo.dragColumns = itemsBeingDragged;
			this.cachedColumnChooserDragInfo.draggingColumnChooser = this.GetDraggingColumnChooser( );
			this.cachedColumnChooserDragInfo.isDraggingGroupByButton = isDraggingGroupByButton;
		}

		internal bool ColumnChooser_OnDragMove( Point mouseLocInClient, out CurrentCursor cursorToDisplay )
		{
			bool columnsDropped = false;
			cursorToDisplay = CurrentCursor.Default;

			if ( null != this.cachedColumnChooserDragInfo )
			{
				if ( ! this.cachedColumnChooserDragInfo.mouseHasBeenInGridWhileDragging )
				{
					UIElement element = this.DisplayLayout.UIElementInternal.ElementFromPoint( mouseLocInClient );
					if ( null != element )
						element = element.GetAncestor( typeof( RowColRegionIntersectionUIElement ) );
					if ( null != element )
					{
						Rectangle elementRect = element.Rect;
						if ( elementRect.Contains( mouseLocInClient ) )
							this.cachedColumnChooserDragInfo.mouseHasBeenInGridWhileDragging = true;
					}
				}

				Point mouseLocInScreenCo = this.EditorContainerControl.PointToScreen( mouseLocInClient );
				UltraGridColumnChooser[] columnChoosers = this.GetRegisteredColumnChoosers( true );
				for ( int i = 0; i < columnChoosers.Length; i++ )
				{
					UltraGridColumnChooser cc = columnChoosers[i];
					cc.OnDragMove( mouseLocInScreenCo );
				}

				columnsDropped = this.ColumnChooser_DragDropHelper( mouseLocInClient, false, out cursorToDisplay );
			}

			return columnsDropped;
		}

		internal void ColumnChooser_SetHidden( UltraGridColumn column, bool hidden )
		{
			this.ColumnChooser_SetHidden( column, hidden, null );
		}

		internal void ColumnChooser_SetHidden( UltraGridColumn column, bool hidden, ILayoutGroup newParentGroup )
		{
			this.ColumnChooser_SetHidden( column, hidden, newParentGroup, true );
		}

		internal void ColumnChooser_SetHidden( UltraGridColumn column, bool hidden, ILayoutGroup newParentGroup, bool firePosChangedNotifications )
		{
			// Position events fire only when the hidden state actually changes.
			firePosChangedNotifications = firePosChangedNotifications && column.Hidden != hidden ;

			if ( firePosChangedNotifications )
			{
				BeforeColPosChangedEventArgs beforeColEventArgs = 
					new BeforeColPosChangedEventArgs( PosChanged.HiddenStateChanged, 
					new ColumnHeader[] { column.Header }, PosChangedType.HiddenStateChanged );

				this.FireCommonEvent(CommonEventIds.BeforeColPosChanged, beforeColEventArgs);

				if ( beforeColEventArgs.Cancel )
					return;
			}

			column.Hidden = hidden;

			if ( ! hidden )
			{
				// Showing a group-by column from the chooser overrides hide-when-grouped, so it
				// really becomes visible.
				if ( column.IsGroupByColumn )
					column.HiddenWhenGroupByOverride = DefaultableBoolean.False;
			}

			// In row layout mode a shown column must not overlap others, so it is repositioned,
			// optionally into the drop group.
			if ( ! column.HiddenResolved && column.Band.UseRowLayoutResolved )
				this.EnsureItemDoesntOverlap( column, true, newParentGroup );

			// If we are hiding the column, make sure and clear the 
			// appropriate header's selected flag if set
			//
			if ( hidden )
				column.Header.Selected = false;

			if ( firePosChangedNotifications )
			{
				AfterColPosChangedEventArgs afterColEventArgs = 
					new AfterColPosChangedEventArgs( PosChanged.HiddenStateChanged, 
					new ColumnHeader[] { column.Header }, PosChangedType.HiddenStateChanged );

				this.FireCommonEvent( CommonEventIds.AfterColPosChanged, afterColEventArgs );
			}
		}

		internal void ColumnChooser_SetHidden( UltraGridBand band, bool hidden )
		{
			// nothing to do
			if ( hidden == band.Hidden )
				return;

			BeforeBandHiddenChangedEventArgs beforeBandEventArgs = new BeforeBandHiddenChangedEventArgs( band );

			this.FireCommonEvent( CommonEventIds.BeforeBandHiddenChanged, beforeBandEventArgs );
			if ( beforeBandEventArgs.Cancel )
				return;

			band.Hidden = hidden;

			AfterBandHiddenChangedEventArgs afterBandArgs = new AfterBandHiddenChangedEventArgs( band );

			this.FireCommonEvent( CommonEventIds.AfterBandHiddenChanged, afterBandArgs );
		}

		private bool ColumnChooser_DragDropHelper( Point mouseLocInClient, bool performDrop, out CurrentCursor cursorToDisplay )
		{
			cursorToDisplay = CurrentCursor.Default;

			UltraGridColumn[] columns = null != this.cachedColumnChooserDragInfo ? this.cachedColumnChooserDragInfo.dragColumns : null;
			if ( null == columns )
				return false;

			bool columnsDropped = false;
			UltraGridColumnChooser draggingColumnChooser = this.GetDraggingColumnChooser( );

			UltraGridColumnChooser columnChooserUnderMousekMouse = this.GetColumnChooserUnder( mouseLocInClient, false );
			Rectangle controlForGridDisplayBounds = this.ControlForGridDisplayClientAreaRectangle;
			bool mouseInsideGrid = controlForGridDisplayBounds.Contains( mouseLocInClient );
			bool mouseOverColumnsChooser = null != columnChooserUnderMousekMouse;

			ILayoutGroup newParentGroup = null;

			// If the group layout style is on, figure out the new parent group that we are going to drop column on.
			//
			if ( columns[0].Band.RowLayoutStyle == RowLayoutStyle.GroupLayout )
			{
				UIElement elementUnderMouse = this.DisplayLayout.UIElementInternal;
				if ( null != elementUnderMouse )
					elementUnderMouse = elementUnderMouse.ElementFromPoint( mouseLocInClient );

				// Determine the element the mouse is over.
				//
				if ( null != elementUnderMouse )
				{
					HeaderUIElement headerUIElement = (HeaderUIElement)elementUnderMouse.GetAncestor( typeof( HeaderUIElement ) );
					CellUIElementBase cellUIElement 
						= (CellUIElementBase)elementUnderMouse.GetAncestor( typeof( CellUIElementBase ) );

					ILayoutChildItem containingItem = null;
					Rectangle containingItemRect = Rectangle.Empty;
					if ( null != cellUIElement )
					{
						containingItem = cellUIElement.Column;
						containingItemRect = cellUIElement.Rect;
					} 
					else if ( null != headerUIElement )
					{
						containingItem = headerUIElement.Header;
						containingItemRect = headerUIElement.Rect;
					}

					if ( null != containingItem )
					{
						UIElement controlElement = elementUnderMouse.ControlElement;
						bool rightToLeft = null != controlElement && controlElement.RightToLeftResolved;
						GridBagLayoutDragStrategy.DropLocation dropLocation 
							= GridBagLayoutDragStrategy.GetDropLocation( mouseLocInClient, 
							containingItemRect, rightToLeft );
					
						newParentGroup = containingItem.GetDropGroup( dropLocation );
					}
				}
			}

			foreach ( UltraGridColumn column in columns )
			{
				if ( null != column && column.ColumnChooserEnabledResolved )
				{
					// A null dragging chooser means the drag started in the grid, so dropping on a
					// chooser or outside the grid hides the column.
					bool isDragFromAnotherColumnsChooser = null == draggingColumnChooser;
					if ( isDragFromAnotherColumnsChooser )
					{				
						if ( mouseOverColumnsChooser || ! mouseInsideGrid )				
						{
							// A group-by button can only be dropped out when grouping is allowed.
							// Ungrouping keeps a column hidden if it was hidden before.
							if ( this.cachedColumnChooserDragInfo.isDraggingGroupByButton )
							{
								if ( DefaultableBoolean.True == column.AllowGroupByResolved )
								{
									if ( performDrop )
									{
										bool isHidden = column.Hidden;
										// Remove the column from the group by columns.
										//
										column.SetGroupByColumnStatus(false);

										if( isHidden )
											this.ColumnChooser_SetHidden( column, true );
									}
									
									columnsDropped = true;
								} 									
							}
							else
							{
								if ( performDrop )
								{
									this.ColumnChooser_SetHidden( column, true );
								}

								columnsDropped = true;
							}
						
							// If the item is droppable outside the grid show the hide column cursor.
							//
							if ( columnsDropped && ! performDrop && ! mouseOverColumnsChooser && ! mouseInsideGrid )
								cursorToDisplay = CurrentCursor.HideColumnCursor;
						}
						else if ( DefaultableBoolean.True == this.cachedColumnChooserDragInfo.groupByButtonDroppedOverColumnHeaders )
						{
							// Drop the column back into column headers.
							//
							if ( performDrop )
							{
								this.ColumnChooser_SetHidden( column, false );
							}

							columnsDropped = true;
						}
					}
					else if ( ! mouseOverColumnsChooser && mouseInsideGrid )
					{
						// Dragging from a column chooser over the grid drops the column back into 
						// the column headers or on the groups.
						//
						if ( performDrop )
						{
							// If we are dropping a group by column over the group by box, 
							// change its hidden when grouped state.
							//
							if ( DefaultableBoolean.True == this.cachedColumnChooserDragInfo.droppedOverGroupByBox )
							{
								column.HiddenWhenGroupByOverride = column.HiddenInternal ? DefaultableBoolean.Default : DefaultableBoolean.False;
							}
							else
							{
								this.ColumnChooser_SetHidden( column, false, newParentGroup );
							}
						}

						columnsDropped = true;
					}
					else if ( mouseOverColumnsChooser )
					{
						// Dropping onto the chooser that the drag started from does nothing and
						// shows the no-drop cursor.
						cursorToDisplay = CurrentCursor.None;
					}
				}
			}

			// If not to be dropped then show an indicator.
			//
			if ( columnsDropped && ! performDrop && CurrentCursor.Default == cursorToDisplay )
				cursorToDisplay = CurrentCursor.Valid;

			return columnsDropped;
		}

		private bool ColumnChooser_ColumnsDropped( Point mouseLocInClient )
		{
			CurrentCursor cc;
			bool b = this.ColumnChooser_DragDropHelper( mouseLocInClient, true, out cc );

			return b;
		}

		internal void ColumnChooser_OnDragEnd( bool canceled, Point mouseLocInClient )
		{
			if ( null != this.cachedColumnChooserDragInfo )
			{
				try
				{
					// If the drag-drop operation is not cancelled, then drop the dragged columns.
					//
					if ( ! canceled )
					{
						this.ColumnChooser_ColumnsDropped( mouseLocInClient );
					}

					UltraGridColumnChooser[] columnChoosers = this.GetRegisteredColumnChoosers( true );
					for ( int i = 0; i < columnChoosers.Length; i++ )
					{
						UltraGridColumnChooser cc = columnChoosers[i];
						cc.OnDragEnd( );
					}
				}
				finally
				{
					// The drag cache is cleared even when the drop throws, so the next drag starts
					// clean.
					this.cachedColumnChooserDragInfo = null;
				}
			}
		}

		internal void RefreshColumnChoosers()
		{
			UltraGridColumnChooser[] columnChoosers = this.GetRegisteredColumnChoosers( false );
			for ( int i = 0; i < columnChoosers.Length; i++ )
			{
				UltraGridColumnChooser cc = columnChoosers[i];
				cc.SetNeedsReinitialization( );
			}
		}

		internal System.Windows.Forms.Cursor HideColumnCursor 
		{
			get
			{
				if ( null == hideColumnCursor )
				{
					// The cursor is loaded once from an embedded resource and kept for the
					// control's lifetime.
					System.IO.Stream stream = typeof( UltraGrid ).Module.Assembly.GetManifestResourceStream( typeof( UltraGrid ), "HideColumn16.cur" );
					hideColumnCursor = new Cursor( stream );							
					stream.Close( );
				}

				return hideColumnCursor;
			}
		}

		#endregion // ColumnChooser

		internal void EnsureItemDoesntOverlap( UltraGridColumn column, bool spanXChanged, ILayoutGroup newGroup )
		{
			// If the column's band has already been detached from the grid, then we cannot reposition the column.
			// 
			if ( null == column.Band ||
				null == column.Band.Layout ||
				column.Band.Layout != this.DisplayLayout ||
				column.Band.Layout.Grid != this )
				return;

			if ( column.Hidden )
				return;

			if ( ! column.Band.UseRowLayoutResolved )
				return;

			GridBagLayoutDragManager gridBagLayoutDragManager
				= new GridBagLayoutDragManager( column, GridBagLayoutDragManager.GridBagLayoutDragType.HeaderReposition );

			GridBagLayoutDragStrategy gridBagLayoutDragStrategy = new GridBagLayoutDragStrategy( gridBagLayoutDragManager );
			
			try 
			{
				((IGridDesignInfo)this).GridBagLayoutDragStrategy = gridBagLayoutDragStrategy;

				IGridBagLayoutDragManager dragManager = gridBagLayoutDragManager;
				Hashtable gcs = dragManager.GetResolvedGCs( );

				GridBagLayoutDragStrategy.EnsureItemDoesntOverlap( dragManager.ItemBeingDragged, dragManager.GetVisibleLayoutItems( ), gcs, spanXChanged, null );

				dragManager.SetResolvedGCs( gcs, newGroup );

				// Cleanup.
				//
				((IGridDesignInfo)this).GridBagLayoutDragStrategy = null;
			}
			finally
			{				
				if ( null != gridBagLayoutDragStrategy )
					((IDisposable)gridBagLayoutDragStrategy).Dispose( );
			}
		} 

		#region AppStyling

		/// <summary>
		/// Creates the component role used for application styling.
		/// </summary>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new UltraGridRole(this);
		}

		internal void InitializeInboxControlStyler(InboxControlStyler styler)
		{
			styler.DefaultStyleLibraryName = this.StyleLibraryName;
			styler.DefaultStyleSetName = this.StyleSetName;

			if (!this.UseAppStyling)
				styler.ApplyAppStyling = ApplyAppStyling.UseControlSettingAndDefaultToDisabled;
			else
				styler.ApplyAppStyling = ApplyAppStyling.UseControlSettingAndDefaultToEnabled;
		}

		#endregion AppStyling

		#region Data Errors and Auto Complete

		internal void InternalHandleDataError(string errorText, Exception exception, bool defaultCancelValue)
		{
			UltraGrid grid = this as UltraGrid;
			if (null != grid)
			{
				DataErrorInfo dataErrorInfo = new DataErrorInfo(exception, null, null, null, DataErrorSource.Unspecified, errorText);
				grid.InternalHandleDataError(dataErrorInfo, defaultCancelValue);
			}
		}

		internal virtual FilterCondition GetAutoCompleteFilterCondition(AutoSuggestFilterMode filterMode)
		{
			return null;
		}

		internal virtual bool HasAutoCompleteFilterCondition
		{
			get { return false; }
		}

		#endregion // Data Errors and Auto Complete

		#region GetReferenceFromContext

		/// <summary>
		/// Returns the calc reference of the specified grid object, or null if it has none.
		/// </summary>
		/// <param name="context">A cell, row, column, summary settings or summary value.</param>
		public static Infragistics.Win.CalcEngine.IUltraCalcReference GetReferenceFromContext(object context)
		{
			UltraGridCell cell = context as UltraGridCell;
			if (null != cell)
				return cell.CalcReference;

			UltraGridRow row = context as UltraGridRow;
			if (null != row)
				return row.CalcReference;

			UltraGridColumn column = context as UltraGridColumn;
			if (null != column)
				return column.CalcReference;

			SummarySettings summarySettings = context as SummarySettings;
			if (null != summarySettings)
				return summarySettings.CalcReference;

			SummaryValue summaryValue = context as SummaryValue;
			if (null != summaryValue)
				return summaryValue.CalcReference;

			return null;
		}

		#endregion // GetReferenceFromContext

		internal virtual bool CanEditCell(UltraGridRow row, UltraGridColumn column, bool byMouse)
		{
			return this is UltraGrid;
		}

		#region Layout Groups

		/// <summary>
		/// Returns the layout group at the specified point.
		/// </summary>
		/// <param name="point">A point in client coordinates.</param>
		public UltraGridGroup GetLayoutGroupFromPoint(Point point)
		{
			return this.GetLayoutGroupFromPointInternal(point, this.DisplayLayout.UIElementInternal);
		}

		internal UltraGridGroup GetLayoutGroupFromPointInternal(Point point, UIElement mainElement)
		{
			UIElement containerElement = this.GetLayoutGroupContainerElement(point, mainElement);
			return GetLayoutGroupFromPoint(point, containerElement);
		}

		internal UIElement GetLayoutGroupContainerElement(Point point, UIElement mainElement)
		{
			UIElement elementAtPoint = mainElement.ElementFromPoint(point);
			if (null == elementAtPoint)
				return null;

			UIElement containerElement = elementAtPoint;
			while (!(containerElement is BandHeadersUIElement)
				&& !(containerElement is RowCellAreaUIElement)
				&& !(containerElement is CardLabelAreaUIElement)
				&& null != containerElement)
			{
				containerElement = containerElement.Parent;
			}

			return containerElement;
		}

		/// <summary>
		/// Returns the layout group at the specified point within the container element.
		/// </summary>
		/// <param name="point">A point in client coordinates.</param>
		/// <param name="containerElement">The element containing the groups.</param>
		public static UltraGridGroup GetLayoutGroupFromPoint(Point point, UIElement containerElement)
		{
			return GetLayoutGroupFromPointHelper(point, containerElement, null);
		}

		internal static UltraGridGroup GetLayoutGroupFromPointHelper(Point point, UIElement containerElement, UltraGridGroup group)
		{
			if (null == containerElement)
				return null;

			UltraGridGroup[] childGroups;
			if (null == group)
			{
				UltraGridBand band = containerElement.GetContext(typeof(UltraGridBand)) as UltraGridBand;
				// Recursion starts from the band's visible top-level groups. The innermost group
				// containing the point wins, because children are checked before their parent.
				childGroups = band.GetLayoutVisibleGroups(true);
			}
			else
			{
				childGroups = group.GetLayoutVisibleGroups();
			}

			UltraGridGroup groupAtPoint = null;
			for (int i = 0; i < childGroups.Length; i++)
			{
				groupAtPoint = GetLayoutGroupFromPointHelper(point, containerElement, childGroups[i]);
				if (null != groupAtPoint)
					return groupAtPoint;
			}

			if (null != group)
			{
				Rectangle groupRect = GetLayoutGroupRect(group, containerElement);
				if (groupRect.Contains(point))
					return group;
			}

			return null;
		}

		/// <summary>
		/// Returns the bounds of the specified group within the containing element.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <param name="containingElement">A BandHeadersUIElement, RowUIElement, RowCellAreaUIElement, or CardLabelAreaUIElement.</param>
		public static Rectangle GetLayoutGroupRect(UltraGridGroup group, UIElement containingElement)
		{
			if (null == group)
				throw new ArgumentNullException("group");

			if (null == containingElement)
				throw new ArgumentNullException("containingElement");

			UltraGridBand band = group.Band;
			if (null == band)
				return Rectangle.Empty;

			if (band.RowLayoutStyle != RowLayoutStyle.GroupLayout)
				throw new ArgumentException("This method is only valid for groups whose Band's RowLayoutStyle is to set to GroupLayout.");

			if (containingElement is RowUIElement)
				containingElement = containingElement.GetDescendant(typeof(RowCellAreaUIElement));

			if (!(containingElement is BandHeadersUIElement) && !(containingElement is CardLabelAreaUIElement) && !(containingElement is RowCellAreaUIElement))
				throw new ArgumentException("containingElement must be a BandHeadersUIElement, RowUIElement, RowCellAreaUIElement, or CardLabelAreaUIElement.");

			List<IProvideRowLayoutColumnInfo> groupsAndColumns = UltraGridBand.GetGroupsAndColumns(band);
			List<UIElement> elements = new List<UIElement>();

			foreach (IProvideRowLayoutColumnInfo item in groupsAndColumns)
			{
				if (!UltraGridGroup.IsDescendantOfGroup(group, item))
					continue;

				foreach (UIElement childElement in containingElement.ChildElements)
				{
					if (childElement.HasContext(item.Header) || childElement.HasContext(item))
						elements.Add(childElement);
				}
			}

			if (0 == elements.Count)
				return Rectangle.Empty;

			// The group rect is the union of its headers' or cells' rects. For example,
			// (0,0,50,20) and (50,0,30,20) give (0,0,80,20).
			Rectangle groupRect = elements[0].Rect;
			for (int i = 1; i < elements.Count; i++)
				groupRect = Rectangle.Union(groupRect, elements[i].Rect);

			return groupRect;
		}

		private static bool IsChildItemDescendantOfGroup(ILayoutChildItem layoutItem, ILayoutGroup group)
		{
			if (group is UltraGridBand)
				return true;

			GroupHeader groupHeader = layoutItem as GroupHeader;
			UltraGridGroup parentGroup = null != groupHeader
				? groupHeader.Group
				: layoutItem.ParentGroup as UltraGridGroup;

			bool isDescendant = parentGroup == group;
			// This walks up the ancestor chain. A band as the group contains every item.
			while (!isDescendant && null != parentGroup)
			{
				isDescendant = parentGroup == group;
				parentGroup = parentGroup.RowLayoutGroupInfo.ParentGroup;
			}

			return isDescendant;
		}

		#endregion // Layout Groups

		#region Custom Filter Dialog

		/// <summary>
		/// Shows the custom filter dialog for the specified column filter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool ShowCustomFilterDialogHelper(ColumnFilter columnFilter, RowsCollection rows)
		{
			return ColumnHeader.RowFilterDropDownOwner.ShowCustomFilterDialogHelper(columnFilter, rows);
		}

		/// <summary>
		/// Shows the custom filter dialog for the specified column and rows.
		/// </summary>
		/// <param name="column">The column to filter.</param>
		/// <param name="rows">The rows being filtered.</param>
		public void ShowCustomFilterDialog(UltraGridColumn column, RowsCollection rows)
		{
			if (null == column)
				return;

			ColumnFilter columnFilter = column.Header.GetColumnFilter(rows, true);
			if (null == columnFilter)
				columnFilter = column.Band.ColumnFilters[column];

			ColumnHeader.RowFilterDropDownOwner.ProcessColumnFilterSelection(columnFilter, rows, UltraGridBand.FilterCustomText, StaticFilterDataObject);
		}

		#endregion // Custom Filter Dialog

		#region EditorContainerControl

		internal virtual System.Windows.Forms.Control EditorContainerControl
		{
			get { return this; }
		}

		internal virtual Infragistics.Win.UIElement CreateRootElement( UltraGridLayout layout )
		{
			return new UltraGridUIElement( this, layout, layout.IsDisplayLayout && this.EditorContainerControl == this );
		}

		internal virtual System.Drawing.Rectangle GridClientAreaRectangle
		{
			get { return this.ClientRectangle; }
		}

		internal virtual System.Drawing.Rectangle ControlForGridDisplayClientAreaRectangle
		{
			get { return this.ControlForGridDisplay.ClientRectangle; }
		}

		internal virtual void EditorContainerControlOnKeyDown(KeyEventArgs e)
		{
			this.OnKeyDown(e);
		}

		internal virtual IValueList GetDefaultValueList( UltraGridRow row, UltraGridColumn column )
		{
			return null;
		}

		internal virtual bool DrawSortIndicator( UltraGridColumn column, System.Drawing.Rectangle bounds, System.Drawing.Size indicatorSize, ref UIElementDrawParams drawParams )
		{
			return false;
		}

		internal virtual Activation? GetCellActivationResolved( UltraGridRow row, UltraGridColumn column )
		{
			return null;
		}

		internal static bool CanBeActivatedAndIsTabStop( UltraGridRow row, UltraGridColumn column )
		{
			Activation rowColumnActivation = row.GetCellActivationResolved( column );
			// A cell is tabbable when it is not disabled and its tab stop, or the column's when
			// the cell is not allocated, is set.
			bool canBeActivatedAndIsTabStop = Activation.Disabled != rowColumnActivation;

			if ( canBeActivatedAndIsTabStop )
			{
				UltraGridCell cell = row.GetCellIfAllocated( column );
				canBeActivatedAndIsTabStop = cell != null ? cell.IsTabStop : column.TabStop;
			}

			return canBeActivatedAndIsTabStop;
		}

		internal virtual bool GetExternalCellAppearance( UltraGridColumn column, UltraGridRow row, out Infragistics.Win.Appearance appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalColumnCellAppearance( UltraGridColumn column, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalColumnHeaderAppearance( UltraGridColumn column, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalOverrideCellAppearance( UltraGridBand band, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalOverrideHeaderAppearance( UltraGridBand band, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalOverrideRowAppearance( UltraGridBand band, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalOverrideRowSelectorAppearance( UltraGridBand band, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalOverrideRowSelectorHeaderAppearance( UltraGridBand band, out AppearanceBase appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalRowAppearance( UltraGridRow row, out Infragistics.Win.Appearance appearance )
		{
			appearance = null;
			return false;
		}

		internal virtual bool GetExternalAllowRowLayoutColMovingResolved( out GridBagLayoutAllowMoving externalGridBagLayoutAllowMoving )
		{
			externalGridBagLayoutAllowMoving = GridBagLayoutAllowMoving.Default;
			return false;
		}

		internal virtual bool GetExternalSelectionOverlayColor( out Color externalColor )
		{
			externalColor = Color.Empty;
			return false;
		}

		internal virtual bool GetExternalSelectionOverlayBorderColor( out Color externalColor )
		{
			externalColor = Color.Empty;
			return false;
		}

		internal virtual bool GetExternalSelectionOverlayBorderThickness( out int externalThickness )
		{
			externalThickness = -1;
			return false;
		}

		internal virtual bool? GetExternalSupportsVerticalMousePanning( Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion )
		{
			return null;
		}

		#endregion // EditorContainerControl

		#region ResolveExternalCellAppearanceDefaults

		internal virtual void ResolveExternalCellAppearanceDefaults( 
			UltraGridRow row,
			UltraGridColumn column,
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps,
			bool cellAppearanceOnly, 
			bool forceSelected, 
			ForceActive forceActive, 
			bool isMergedCell,
			bool hotTrackingCell,
			bool hotTrackingRow,
			bool isProxyResolution )
		{ }

		#endregion // ResolveExternalCellAppearanceDefaults

		#region ExternalOnMousePanVertical

		internal virtual bool ExternalOnMousePanVertical(int delta)
		{
			return false;
		}

		#endregion // ExternalOnMousePanVertical

		#region GetExternalDisplayStyle

		internal virtual EmbeddableElementDisplayStyle? GetExternalDisplayStyle()
		{
			return null;
		}

		#endregion //GetExternalDisplayStyle

		#region GetMinimumBandHeadersHeight

		internal virtual int? GetMinimumBandHeadersHeight( UltraGridBand band )
		{
			return null;
		}

		#endregion // GetMinimumBandHeadersHeight

		#region GetRowActivation

		internal virtual Activation? GetRowActivation( UltraGridRow row )
		{
			return null;
		}

		#endregion // GetRowActivation

		#region GetDefaultColumnHeaderVisiblePosition

		internal virtual int GetDefaultColumnHeaderVisiblePosition( UltraGridColumn column )
		{
			return column.Index;
		}

		#endregion //GetDefaultColumnHeaderVisiblePosition

		#region OnHeaderCheckStateChangeComplete

		internal virtual void OnHeaderCheckStateChangeComplete( CheckState newValue )
		{
		}

		#endregion // OnHeaderCheckStateChangeComplete

		#region VerifyRowBorderStyle

		internal virtual void VerifyRowBorderStyle( ref UIElementBorderStyle value )
		{
		}

		#endregion // VerifyRowBorderStyle

		#region GetCachedGraphics

		internal virtual System.Drawing.Graphics GetCachedGraphics( bool isPrint )
		{
			// When printing, printer metrics are used; only the screen graphics are released back
			// to the cache.
			return isPrint ? ((UltraGrid)this).PrintManager.PrinterMetricsGraphics
				: DrawUtility.GetCachedGraphics(this);
		}

		internal virtual void ReleaseCachedGraphics( bool isPrint, System.Drawing.Graphics gr )
		{
			if ( ! isPrint )
				DrawUtility.ReleaseCachedGraphics( gr );
		}

		#endregion // GetCachedGraphics

		#region OnTouchProviderRegistrationChanged

		/// <summary>
		/// Called when the touch provider registration changes.
		/// </summary>
		/// <param name="touchProvider">The touch provider.</param>
		/// <param name="touchProviderListVersion">The version of the touch provider list.</param>
		protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
		{
			// Force the layout to be recalculated.

			UltraGridLayout layout1 = this.DisplayLayout;

			// Dirty the colscrollregions
			layout1.GetColScrollRegions(false).DirtyMetrics();

			layout1.ClearBandRowHeightMetrics();

			// Have all child UIElements call DirtyChildElements (recursively) so they are recreated.
			this.DirtyChildElementRecursive( layout1.UIElement );

			// Dirty the cached row layout info.
			BandEnumerator bandEnum = layout1.Bands.GetEnumerator();
			
			try
			{
				while (bandEnum.MoveNext())
				{
					UltraGridBand band = bandEnum.Current;
					band.DirtyRowLayoutCachedInfo();
				}
			}
			finally
			{
				IDisposable disposable = bandEnum;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}

			base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
		}

		#endregion OnTouchProviderRegistrationChanged

		#region OnTouchProviderStateChange

		/// <summary>
		/// Called when the state of the touch provider changes.
		/// </summary>
		/// <param name="invalidate">True to invalidate the control.</param>
		protected internal override void OnTouchProviderStateChange(bool invalidate)
		{
			// Force the layout to be recalculated.
			UltraGridLayout layout1 = this.DisplayLayout;

			// Dirty the colscrollregions
			layout1.GetColScrollRegions(false).DirtyMetrics();

			layout1.ClearBandRowHeightMetrics();

			// Dirty the cached row layout info.
			BandEnumerator bandEnum = layout1.Bands.GetEnumerator();
			
			try
			{
				while (bandEnum.MoveNext())
				{
					UltraGridBand band = bandEnum.Current;
					band.DirtyRowLayoutCachedInfo();
				}
			}
			finally
			{
				IDisposable disposable = bandEnum;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}

			// Have all child UIElements call DirtyChildElements (recursively) so they are recreated.
			this.DirtyChildElementRecursive( layout1.UIElement );

			base.OnTouchProviderStateChange(invalidate);
		}

		#endregion OnTouchProviderStateChange

		#region DirtyChildElementRecursive

		/// <summary>
		/// Dirties the child elements of the element and of all its descendants.
		/// </summary>
		/// <param name="element">The element to start from.</param>
		private void DirtyChildElementRecursive( Infragistics.Win.UIElement element )
		{
			// The element's own children are dirtied before recursing, and each descendant is then
			// dirtied the same way.
			element.DirtyChildElements();

			UIElementsCollection.UIElementEnumerator ee =  element.ChildElements.GetEnumerator();

			try
			{
				while (ee.MoveNext())
				{
					Infragistics.Win.UIElement childEle =  ee.Current;
					DirtyChildElementRecursive( childEle );
				}
			}
			finally
			{
				IDisposable disposable = ee;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		#endregion DirtyChildElementRecursive

		#region RaiseGestureEventInternal

		/// <summary>
		/// Raises the gesture event identified by the event id.
		/// </summary>
		/// <param name="eventId">The gesture event to raise.</param>
		/// <param name="eventArgs">The event arguments.</param>
		internal void RaiseGestureEventInternal( Infragistics.Win.Touch.GestureEventIds eventId, System.EventArgs eventArgs  )
		{
			switch (eventId)
			{
				case Touch.GestureEventIds.GestureQueryStatus:
					this.OnGestureQueryStatus(eventArgs as Infragistics.Win.Touch.GestureQueryStatusEventArgs );
					break;
				case Touch.GestureEventIds.GestureStarting:
					this.OnGestureStarting(eventArgs as Infragistics.Win.Touch.GestureStartingEventArgs) ;
					break;
				case Touch.GestureEventIds.PanGesture:
					this.OnPanGesture(eventArgs as Infragistics.Win.Touch.PanGestureEventArgs);
					break;
				case Touch.GestureEventIds.ZoomGesture:
					this.OnZoomGesture(eventArgs as Infragistics.Win.Touch.ZoomGestureEventArgs);
					break;
				case Touch.GestureEventIds.RotateGesture:
					this.OnRotateGesture(eventArgs as Infragistics.Win.Touch.RotateGestureEventArgs );
					break;
				case Touch.GestureEventIds.PressAndTapGesture:
					this.OnPressAndTapGesture(eventArgs as Infragistics.Win.Touch.PressAndTapGestureEventArgs);
					break;
				case Touch.GestureEventIds.TwoFingerTapGesture:
					this.OnTwoFingerTapGesture(eventArgs as Infragistics.Win.Touch.TwoFingerTapGestureEventArgs);
					break;
				case Touch.GestureEventIds.PressAndHoldGesture:
					this.OnPressAndHoldGesture(eventArgs as Infragistics.Win.Touch.PressAndHoldGestureEventArgs);
					break;
				case Touch.GestureEventIds.GestureCompleted:
					this.OnGestureCompleted(eventArgs as Infragistics.Win.Touch.GestureCompletedEventArgs);
					break;
				default:
					break;
			}
		}

		#endregion RaiseGestureEventInternal

		#region OverrideSelectableItem

		internal virtual Infragistics.Shared.ISelectableItem OverrideSelectableItem(
			UIElement element )
		{
			// Only the UltraGrid uses this.
			return null;
		}

		#endregion // OverrideSelectableItem

		#region OnZoomFactorChanged

		/// <summary>
		/// Raised when the ZoomFactor property has changed
		/// </summary>
		/// <param name="previousFactor">The previous zoom factor.</param>
		/// <param name="newFactor">The new zoom factor.</param>
		protected override void OnZoomFactorChanged(float previousFactor, float newFactor)
		{
			// We need to close the Column Chooser dialog because it is not aware of a zoom change on its
			// owner.
			//
			if (cachedColumnChooserDialog != null && cachedColumnChooserDialog.Visible == true)
				cachedColumnChooserDialog.Close();
		}

		#endregion // OnZoomFactorChanged

		#region Auto Sizing

		/// <summary>
		/// Occurs before a column width is auto sized.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription( "LD_UltraGrid_E_BeforeAutoSizeColumn" )]
		public event BeforeAutoSizeColumnEventHandler BeforeAutoSizeColumn
		{
			add { this.EventsOptimized.AddHandler( EVENT_BEFOREAUTOSIZECOLUMN, value ); }
			remove { this.EventsOptimized.RemoveHandler( EVENT_BEFOREAUTOSIZECOLUMN, value ); }
		}

		/// <summary>
		/// Occurs after a column width is auto sized.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription( "LD_UltraGrid_E_AfterAutoSizeColumn" )]
		public event AfterAutoSizeColumnEventHandler AfterAutoSizeColumn
		{
			add { this.EventsOptimized.AddHandler( EVENT_AFTERAUTOSIZECOLUMN, value ); }
			remove { this.EventsOptimized.RemoveHandler( EVENT_AFTERAUTOSIZECOLUMN, value ); }
		}

		/// <summary>
		/// Called when the BeforeAutoSizeColumn event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBeforeAutoSizeColumn( BeforeAutoSizeColumnEventArgs e )
		{
			BeforeAutoSizeColumnEventHandler handler = (BeforeAutoSizeColumnEventHandler)this.EventsOptimized[ EVENT_BEFOREAUTOSIZECOLUMN ];

			if ( handler != null )
				handler( this, e );
		}

		/// <summary>
		/// Called when the AfterAutoSizeColumn event has fired.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnAfterAutoSizeColumn( AfterAutoSizeColumnEventArgs e )
		{
			AfterAutoSizeColumnEventHandler handler = (AfterAutoSizeColumnEventHandler)this.EventsOptimized[ EVENT_AFTERAUTOSIZECOLUMN ];

			if ( handler != null )
				handler( this, e );
		}

		#endregion // Auto Sizing

		#region NotifyDpiChanged

		/// <summary>
		/// Called to notify the control of Dpi changes.
		/// </summary>
		public override void NotifyDpiChanged()
		{
			base.NotifyDpiChanged();

			this.DisplayLayout.NotifyDpiChanged();
		}

		#endregion //NotifyDpiChanged

		#region Event Keys

		private static readonly object EVENT_FILTERROW = new object();
		private static readonly object EVENT_AFTERSORTCHANGE = new object();
		private static readonly object EVENT_BEFORESORTCHANGE = new object();
		private static readonly object EVENT_AFTERCOLPOSCHANGED = new object();
		private static readonly object EVENT_BEFORECOLPOSCHANGED = new object();
		private static readonly object EVENT_BEFOREROWFILTERCHANGED = new object();
		private static readonly object EVENT_AFTERROWFILTERCHANGED = new object();
		private static readonly object EVENT_BEFOREROWFILTERDROPDOWN = new object();
		private static readonly object EVENT_BEFORECUSTOMROWFILTERDIALOG = new object();
		private static readonly object EVENT_BEFOREROWFILTERDROPDOWNPOPULATE = new object();
		private static readonly object EVENT_FILTERCELLVALUECHANGED = new object();
		private static readonly object EVENT_INITIALIZEROWSCOLLECTION = new object();
		private static readonly object EVENT_BEFORECOLUMNCHOOSERDISPLAYED = new object();
		private static readonly object EVENT_BEFOREBANDHIDDENCHANGED = new object();
		private static readonly object EVENT_AFTERBANDHIDDENCHANGED = new object();
		private static readonly object EVENT_BEFOREHEADERCHECKSTATECHANGED = new object();
		private static readonly object EVENT_AFTERHEADERCHECKSTATECHANGED = new object();
		private static readonly object EVENT_AFTERROWFILTERDROPDOWNPOPULATE = new object();
		private static readonly object EVENT_BEFOREAUTOSIZECOLUMN = new object();
		private static readonly object EVENT_AFTERAUTOSIZECOLUMN = new object();

		/// <summary>
		/// Data object used when processing a custom filter selection.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly object StaticFilterDataObject = new object();

		#endregion // Event Keys
	}

}
