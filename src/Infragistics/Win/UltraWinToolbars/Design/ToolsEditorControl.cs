/*
 * Design-time control for editing a tool list. The left list shows SourceTools, optionally
 * filtered through FilterSourceTool, and the right list mirrors DestinationTools. The Add, Remove,
 * Up and Down handlers change the destination collection first and then make the matching change
 * in the list box, so both keep the same order. VerifyButtonEnabled recomputes which buttons are
 * usable after selection changes and after each action, and suppressVerify holds it back while an
 * action is part-way done. Reset and Modify edit nothing themselves; they only raise events for
 * the hosting designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win.Misc;
using Infragistics.Win.Layout;
using Infragistics.Win.IGControls;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Summary description for ToolsEditorControl.
	/// </summary>
	[ToolboxItem(false)]
	internal class ToolsEditorControl : System.Windows.Forms.UserControl
	{
		#region Defines

		/// <summary>
		/// Keys into the inherited Events list. Each is a separate object, so handlers for the
		/// three events are stored apart.
		/// </summary>
		private static readonly object EVENT_RESETBUTTONCLICK = new object();
		private static readonly object EVENT_MODIFYBUTTONCLICK = new object();

		private static readonly object EVENT_FILTERSOURCETOOLS = new object();

		#endregion // Defines

		#region Private Members

		private Infragistics.Win.Misc.UltraButton btnDown;
		private Infragistics.Win.Misc.UltraButton btnUp;
		private Infragistics.Win.Misc.UltraButton btnRemove;
		private Infragistics.Win.Misc.UltraButton btnAdd;
		private Infragistics.Win.Misc.UltraButton btnReset;
		private Infragistics.Win.Misc.UltraButton btnModify;
		private Infragistics.Win.IGControls.IGListBox lstSource;
		private Infragistics.Win.IGControls.IGListBox lstDestination;
		/// <summary>
		/// Owns the layout manager created in InitializeComponent and is disposed with this
		/// control.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// These constants also feed the DefaultValue attributes, so the designer treats these
		/// values as unchanged.
		/// </summary>
		private const bool DefaultCanReset = false;
		private const bool DefaultCanModify = false;
		private const bool DefaultShowReset = false;
		private const bool DefaultShowModify = false;

		private const bool DefaultHideSourceToolOnDestinationAdd = false;

		/// <summary>
		/// While true, VerifyButtonEnabled leaves the buttons alone. btn_Click sets it so that
		/// selection changes raised during list edits do not recompute enablement part-way through.
		/// </summary>
		private bool suppressVerify = false;

		private bool canReset = DefaultCanReset;
		private bool canModify = DefaultCanModify;
		private bool showResetButton = DefaultShowReset;

		UltraGridBagLayoutManager layoutManager;
		private bool showModifyButton = DefaultShowModify;
		private bool hideSourceToolOnDestinationAdd = DefaultHideSourceToolOnDestinationAdd;

		/// <summary>
		/// Only read for listing and drawing. The destination collection is the one the button
		/// handlers edit in place.
		/// </summary>
		private ToolsCollectionBase sourceTools;
		private ToolsCollection destinationTools;
		#endregion // Private Members

		#region Constructor/Destructor

		public ToolsEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent so the localized texts replace the literal captions
			// set there.
			InitializeDialogStrings();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion // Constructor/Destructor

		#region Public Properties

		[DefaultValue( DefaultCanReset ) ]
		public bool CanReset
		{
			get { return this.canReset; }
			set 
			{ 
				this.canReset = value;
				// OnLoad reapplies the stored flags, so a value set before the control loads still
				// takes effect.
				this.btnReset.Enabled = value;
			}
		}

		[DefaultValue( DefaultCanModify ) ]
		public bool CanModify
		{
			get { return this.canModify; }
			set
			{
				this.canModify = value;
				this.btnModify.Enabled = value;
			}
		}

		[ DefaultValue( DefaultShowReset ) ]
		public bool ShowResetButton
		{
			get { return this.showResetButton; }
			set
			{
				this.showResetButton = value;
				this.btnReset.Visible = value;
			}
		}

		[ DefaultValue( DefaultShowModify ) ]
		public bool ShowModifyButton
		{
			get { return this.showModifyButton; }
			set
			{
				this.showModifyButton = value;
				this.btnModify.Visible = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Browsable(false)]
		public ToolsCollectionBase SourceTools
		{
			get { return this.sourceTools; }
			set
			{
				// Assigning the same instance does not rebuild the list.
				if ( value != this.sourceTools )
				{
					this.sourceTools = value;
			
					// Rebuilding the source list raises FilterSourceTool once per tool, so filter
					// handlers must be attached before this is assigned to take effect.
					this.PopulateList( value, this.lstSource );

					this.VerifyButtonEnabled();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[Browsable(false)]
		public ToolsCollection DestinationTools
		{
			get { return this.destinationTools; }
			set
			{
				if ( value != this.destinationTools )
				{
					this.destinationTools = value;
			
					// The destination list is never filtered; every tool in the collection is
					// shown.
					this.PopulateList( value, this.lstDestination );

					this.VerifyButtonEnabled();
				}
			}
		}

		[ DefaultValue( DefaultHideSourceToolOnDestinationAdd ) ]
		public bool HideSourceToolOnDestinationAdd
		{
			get { return this.hideSourceToolOnDestinationAdd; }
			// Only read when Add or Remove runs; changing it does not refresh the source list.
			set { this.hideSourceToolOnDestinationAdd = value; }
		}

		#endregion // Public Properties

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 = new Infragistics.Win.Layout.GridBagConstraint();
			Appearance appearance1 = new Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsEditorControl));
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint3 = new Infragistics.Win.Layout.GridBagConstraint();
			Appearance appearance2 = new Appearance();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint4 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint5 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint6 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint7 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint8 = new Infragistics.Win.Layout.GridBagConstraint();
			this.layoutManager = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
			this.lstSource = new Infragistics.Win.IGControls.IGListBox();
			this.lstDestination = new Infragistics.Win.IGControls.IGListBox();
			this.btnDown = new Infragistics.Win.Misc.UltraButton();
			this.btnUp = new Infragistics.Win.Misc.UltraButton();
			this.btnRemove = new Infragistics.Win.Misc.UltraButton();
			this.btnAdd = new Infragistics.Win.Misc.UltraButton();
			this.btnReset = new Infragistics.Win.Misc.UltraButton();
			this.btnModify = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.layoutManager)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutManager
			// 
			this.layoutManager.ContainerControl = this;
			this.layoutManager.ExpandToFitHeight = true;
			this.layoutManager.ExpandToFitWidth = true;
			this.layoutManager.AllowOptimizedLayoutWhileResizingInEnvironments = Infragistics.Win.Layout.AllowOptimizedLayoutWhileResizingInEnvironmentsType.AllEnvironments;
			// 
			// lstSource
			// 
			this.lstSource.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			gridBagConstraint1.Fill = Infragistics.Win.Layout.FillType.Both;
			gridBagConstraint1.OriginX = 0;
			gridBagConstraint1.OriginY = 0;
			gridBagConstraint1.SpanY = 3;
			gridBagConstraint1.WeightX = 1F;
			this.layoutManager.SetGridBagConstraint(this.lstSource, gridBagConstraint1);
			this.lstSource.IntegralHeight = false;
			this.lstSource.Name = "lstSource";
			this.layoutManager.SetPreferredSize(this.lstSource, new System.Drawing.Size(224, 212));
			this.lstSource.Size = new System.Drawing.Size(221, 368);
			this.lstSource.TabIndex = 0;
			this.lstSource.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.OnMeasureListBoxItem);
			this.lstSource.SelectedIndexChanged += new System.EventHandler(this.lstSource_SelectedIndexChanged);
			this.lstSource.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawListBoxItem);
			// 
			// lstDestination
			// 
			this.lstDestination.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			gridBagConstraint2.Fill = Infragistics.Win.Layout.FillType.Both;
			gridBagConstraint2.OriginX = 2;
			gridBagConstraint2.OriginY = 0;
			gridBagConstraint2.SpanX = 2;
			gridBagConstraint2.SpanY = 2;
			gridBagConstraint2.WeightX = 1F;
			this.layoutManager.SetGridBagConstraint(this.lstDestination, gridBagConstraint2);
			this.lstDestination.IntegralHeight = false;
			this.lstDestination.Location = new System.Drawing.Point(306, 0);
			this.lstDestination.Name = "lstDestination";
			this.layoutManager.SetPreferredSize(this.lstDestination, new System.Drawing.Size(224, 212));
			this.lstDestination.Size = new System.Drawing.Size(220, 345);
			this.lstDestination.TabIndex = 3;
			this.lstDestination.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.OnMeasureListBoxItem);
			this.lstDestination.SelectedIndexChanged += new System.EventHandler(this.lstDestination_SelectedIndexChanged);
			this.lstDestination.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawListBoxItem);
			// 
			// btnDown
			// 
			appearance1.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.Image")));
			appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnDown.Appearance = appearance1;
			gridBagConstraint3.Anchor = Infragistics.Win.Layout.AnchorType.Top;
			gridBagConstraint3.Fill = Infragistics.Win.Layout.FillType.Horizontal;
			gridBagConstraint3.Insets.Bottom = 3;
			gridBagConstraint3.Insets.Left = 5;
			gridBagConstraint3.Insets.Right = 5;
			gridBagConstraint3.Insets.Top = 2;
			gridBagConstraint3.OriginX = 4;
			gridBagConstraint3.OriginY = 1;
			gridBagConstraint3.WeightY = 1F;
			this.layoutManager.SetGridBagConstraint(this.btnDown, gridBagConstraint3);
			this.btnDown.Location = new System.Drawing.Point(531, 174);
			this.btnDown.Name = "btnDown";
			this.layoutManager.SetPreferredSize(this.btnDown, new System.Drawing.Size(32, 23));
			this.btnDown.Size = new System.Drawing.Size(32, 23);
			this.btnDown.TabIndex = 5;
			this.btnDown.Click += new System.EventHandler(this.btn_Click);
			// 
			// btnUp
			// 
			appearance2.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.Image")));
			appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
			this.btnUp.Appearance = appearance2;
			gridBagConstraint4.Anchor = Infragistics.Win.Layout.AnchorType.Bottom;
			gridBagConstraint4.Fill = Infragistics.Win.Layout.FillType.Horizontal;
			gridBagConstraint4.Insets.Bottom = 2;
			gridBagConstraint4.Insets.Left = 5;
			gridBagConstraint4.Insets.Right = 5;
			gridBagConstraint4.Insets.Top = 3;
			gridBagConstraint4.OriginX = 4;
			gridBagConstraint4.OriginY = 0;
			gridBagConstraint4.WeightY = 1F;
			this.layoutManager.SetGridBagConstraint(this.btnUp, gridBagConstraint4);
			this.btnUp.Location = new System.Drawing.Point(531, 147);
			this.btnUp.Name = "btnUp";
			this.layoutManager.SetPreferredSize(this.btnUp, new System.Drawing.Size(32, 23));
			this.btnUp.Size = new System.Drawing.Size(32, 23);
			this.btnUp.TabIndex = 4;
			this.btnUp.Click += new System.EventHandler(this.btn_Click);
			// 
			// btnRemove
			// 
			gridBagConstraint5.Anchor = Infragistics.Win.Layout.AnchorType.Top;
			gridBagConstraint5.Fill = Infragistics.Win.Layout.FillType.Horizontal;
			gridBagConstraint5.Insets.Bottom = 3;
			gridBagConstraint5.Insets.Left = 5;
			gridBagConstraint5.Insets.Right = 5;
			gridBagConstraint5.Insets.Top = 2;
			gridBagConstraint5.OriginX = 1;
			gridBagConstraint5.OriginY = 1;
			gridBagConstraint5.WeightY = 1F;
			this.layoutManager.SetGridBagConstraint(this.btnRemove, gridBagConstraint5);
			this.btnRemove.Location = new System.Drawing.Point(226, 174);
			this.btnRemove.Name = "btnRemove";
			this.layoutManager.SetPreferredSize(this.btnRemove, new System.Drawing.Size(75, 23));
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "&Remove";
			this.btnRemove.Click += new System.EventHandler(this.btn_Click);
			// 
			// btnAdd
			// 
			gridBagConstraint6.Anchor = Infragistics.Win.Layout.AnchorType.Bottom;
			gridBagConstraint6.Fill = Infragistics.Win.Layout.FillType.Horizontal;
			gridBagConstraint6.Insets.Bottom = 2;
			gridBagConstraint6.Insets.Left = 5;
			gridBagConstraint6.Insets.Right = 5;
			gridBagConstraint6.Insets.Top = 3;
			gridBagConstraint6.OriginX = 1;
			gridBagConstraint6.OriginY = 0;
			gridBagConstraint6.WeightY = 1F;
			this.layoutManager.SetGridBagConstraint(this.btnAdd, gridBagConstraint6);
			this.btnAdd.Location = new System.Drawing.Point(226, 147);
			this.btnAdd.Name = "btnAdd";
			this.layoutManager.SetPreferredSize(this.btnAdd, new System.Drawing.Size(75, 23));
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "&Add >>";
			this.btnAdd.Click += new System.EventHandler(this.btn_Click);
			// 
			// btnReset
			// 
			gridBagConstraint7.OriginX = 2;
			gridBagConstraint7.OriginY = 2;
			this.layoutManager.SetGridBagConstraint(this.btnReset, gridBagConstraint7);
			this.btnReset.Location = new System.Drawing.Point(306, 345);
			this.btnReset.Name = "btnReset";
			this.btnReset.TabIndex = 6;
			this.btnReset.Text = "Re&set";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// btnModify
			// 
			gridBagConstraint8.Anchor = Infragistics.Win.Layout.AnchorType.Left;
			gridBagConstraint8.Insets.Left = 5;
			gridBagConstraint8.OriginX = 3;
			gridBagConstraint8.OriginY = 2;
			gridBagConstraint8.WeightX = 1F;
			this.layoutManager.SetGridBagConstraint(this.btnModify, gridBagConstraint8);
			this.btnModify.Location = new System.Drawing.Point(386, 345);
			this.btnModify.Name = "btnModify";
			this.btnModify.TabIndex = 7;
			this.btnModify.Text = "&Modify...";
			this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
			// 
			// ToolsEditorControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.btnReset,
																																	this.btnAdd,
																																	this.btnRemove,
																																	this.btnUp,
																																	this.btnDown,
																																	this.lstSource,
																																	this.lstDestination,
																																	this.btnModify});
			this.Name = "ToolsEditorControl";
			this.Size = new System.Drawing.Size(568, 368);
			((System.ComponentModel.ISupportInitialize)(this.layoutManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion // InitializeComponent

		#region Event Management

        /// <summary>
        /// Event when the reset button is clicked
        /// </summary>
		public event System.EventHandler ResetButtonClick
		{
			add
			{
				this.Events.AddHandler( EVENT_RESETBUTTONCLICK, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_RESETBUTTONCLICK, value );
			}
		}

        /// <summary>
        /// Event when the modify button is clicked
        /// </summary>
		public event System.EventHandler ModifyButtonClick
		{
			add
			{
				this.Events.AddHandler( EVENT_MODIFYBUTTONCLICK, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_MODIFYBUTTONCLICK, value );
			}
		}
		
		/// <summary>
		/// Raised for each source tool every time the source list is rebuilt. A handler hides a
		/// tool by setting IncludeTool to false.
		/// </summary>
		public event FilterToolEventHandler FilterSourceTool
		{
			add
			{
				this.Events.AddHandler( EVENT_FILTERSOURCETOOLS, value );
			}
			remove
			{
				this.Events.RemoveHandler( EVENT_FILTERSOURCETOOLS, value );
			}
		}
		
        /// <summary>
        /// Invoked when the reset button is clicked.
        /// </summary>
        /// <param name="e">Standard <see cref="System.EventArgs"/> event parameter.</param>
		protected virtual void OnResetButtonClick( System.EventArgs e ) 
		{
			System.EventHandler handler = (System.EventHandler)this.Events[ EVENT_RESETBUTTONCLICK ];
			if( handler != null )
				handler( this, e );
		}

		
        /// <summary>
        /// Invoked when the modify button is clicked.
        /// </summary>
        /// <param name="e">Standard <see cref="System.EventArgs"/> event parameter.</param>
		protected virtual void OnModifyButtonClick( System.EventArgs e )
		{
			System.EventHandler handler = (System.EventHandler)this.Events[ EVENT_MODIFYBUTTONCLICK ];
			if( handler != null )
				handler( this, e );
		}

		protected virtual void OnFilterSourceTools( FilterToolEventArgs e )
		{
			// Events[key] returns the combined delegate of all handlers added under that key, or
			// null when there are none.
			FilterToolEventHandler handler = (FilterToolEventHandler)this.Events[ EVENT_FILTERSOURCETOOLS ];
			if( handler != null )
				handler( this, e );
		}

		#endregion // Event Management

		#region Methods

		private void InitializeDialogStrings()
		{
			this.btnRemove.Text = Shared.SR.GetString("ToolsEditorControl_Remove");
			this.btnAdd.Text = Shared.SR.GetString("ToolsEditorControl_Add");
			this.btnReset.Text = Shared.SR.GetString("ToolsEditorControl_Reset");
			this.btnModify.Text = Shared.SR.GetString("ToolsEditorControl_Modify");
		}

		private void PopulateList( ToolsCollectionBase tools, ListBox list )
		{
			list.BeginUpdate();

			try
			{
				// Remembers the selected tool so the selection can survive the rebuild. This
				// assumes every item is a ToolWrapper.
				ToolBase selectedTool = list.SelectedItem != null ? ((ToolWrapper)list.SelectedItem).Tool : null;

				list.Items.Clear();

				if ( tools != null )
				{
					for ( int i = 0, count = tools.Count; i < count; i ++ )
					{
						ToolBase tool = tools[ i ];

						bool include = true;

						// Only the source list is filtered.
						if ( list == this.lstSource )
						{
							FilterToolEventArgs e = new FilterToolEventArgs( tool );
							this.OnFilterSourceTools( e );

							include = e.IncludeTool;
						}

						if ( include )
							list.Items.Add( new ToolWrapper( tool, false ) );
					}

					// Defaults to the first item. If the old tool is no longer listed,
					// FindToolInListBox returns -1 and no selection is set. If tools is null, the
					// list is simply left empty.
					int index = 0;

					// if there is a selected tool, find that in the new list
					if ( selectedTool != null )
						index = FindToolInListBox( selectedTool, list );

					// Set the selected index
					if ( index >= 0 && list.Items.Count > 0 )
						list.SelectedIndex = index;
				}
			}
			finally
			{
				list.EndUpdate();
			}
		}

		private void VerifyButtonEnabled()
		{
			if ( this.suppressVerify )
				return;

			// For example, with 4 destination items and index 3 selected, Up is enabled (3 > 0)
			// and Down is disabled (3 < 3 is false). With nothing selected (index -1), both are
			// disabled.
			bool sourceSelected = this.lstSource.SelectedItem != null;
			bool destinationSelected = this.lstDestination.SelectedItem != null;
			bool destUpOK = this.lstDestination.SelectedIndex > 0;
			bool destDownOK = ( this.lstDestination.SelectedIndex >= 0 && this.lstDestination.SelectedIndex < this.lstDestination.Items.Count - 1 );

			this.btnAdd.Enabled = sourceSelected;
			this.btnRemove.Enabled = destinationSelected;
			this.btnUp.Enabled = destUpOK;
			this.btnDown.Enabled = destDownOK;
		}

		/// <summary>
		/// Matches on Key rather than the wrapper object, since PopulateList builds new wrappers on
		/// every rebuild.
		/// </summary>
		private static int FindToolInListBox( ToolBase tool, ListBox listBox )
		{
			if ( null == tool )
				return -1;

			for ( int i = 0; i < listBox.Items.Count; i ++ )
			{
				ToolWrapper tempTool = null;
				tempTool = listBox.Items[ i ] as ToolWrapper;
				if ( tempTool != null && tempTool.Tool.Key.Equals( tool.Key ) )
					return i;
			}

			return -1;
		}

		private static void RemoveItemHelper( ListBox list )
		{
			int selectedIndex = list.SelectedIndex;

			if ( selectedIndex >= 0 )
			{
				// Don't clear out the selection. Instead select the next
				// item in the list (if there is one)
				list.Items.RemoveAt( selectedIndex ); 
				// Selects the item that slid into the removed slot, or the new last item. For
				// example, removing index 2 of 3 selects min(2, 1) = 1. Removing the only item
				// gives min(0, -1) = -1, which clears the selection.
				list.SelectedIndex  = System.Math.Min( selectedIndex, list.Items.Count - 1 );
			}
		}

		/// <summary>
		/// Removes the selected item and reinserts it one place up or down, then reselects it.
		/// Callers rely on VerifyButtonEnabled having disabled Up at the first item and Down at the
		/// last.
		/// </summary>
		private static void MoveItem( ListBox list, bool up )
		{
			list.BeginUpdate();

			try
			{
				int dir = up ? -1 : 1;

				object o = list.SelectedItem;
				int oldIndex = list.SelectedIndex;

				list.Items.RemoveAt( oldIndex );
				list.Items.Insert( oldIndex + dir, o );
				list.SelectedIndex = oldIndex + dir;
			}
			finally
			{
				list.EndUpdate();
			}
		}
		#endregion // Methods

		#region Overrides

		/// <summary>
		/// Raises the <see cref="E:Load"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(System.EventArgs e)
		{
			// Buttons are re-synced here because the property setters may have run before the
			// child controls were shown.
			this.VerifyButtonEnabled();

			this.btnModify.Visible = this.showModifyButton;
			this.btnReset.Visible = this.showResetButton;

			this.btnModify.Enabled = this.canModify;
			this.btnReset.Enabled = this.canReset;

			base.OnLoad (e);
		}

		#endregion // Overrides
		
		#region Events

		private void OnDrawListBoxItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Picks the collection behind the list being drawn, to reach its ToolbarsManager for
			// rendering. Measure does the same.
			ToolsCollectionBase tools = sender == this.lstDestination ? this.destinationTools : this.sourceTools;

			DesignerUtilities.ProcessDrawItem(tools.ToolbarsManager, this.Font, sender, e);
		}

		private void OnMeasureListBoxItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			ToolsCollectionBase tools = sender == this.lstDestination ? this.destinationTools : this.sourceTools;

			DesignerUtilities.ProcessMeasureItem(tools.ToolbarsManager, this.Font, sender, e);
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			this.OnResetButtonClick( EventArgs.Empty );
		}

		private void btnModify_Click(object sender, System.EventArgs e)
		{
			this.OnModifyButtonClick( EventArgs.Empty );
		}

		private void btn_Click(object sender, System.EventArgs e)
		{
			// The previous value is saved and restored rather than reset to false, so a nested
			// call leaves the flag as it found it.
			bool oldSuppressVerify = this.suppressVerify;

			this.suppressVerify = true;

			try
			{
				if (sender == this.btnAdd)
				{
					// Returning inside try still runs finally, which restores the flag and
					// recomputes the buttons once, after the whole action.
					this.btnAdd_Click(sender, e);
					return;
				}

				if (sender == this.btnRemove)
				{
					this.btnRemove_Click(sender, e);
					return;
				}

				if (sender == this.btnUp)
				{
					this.btnUp_Click(sender, e);
					return;
				}

				if (sender == this.btnDown)
				{
					this.btnDown_Click(sender, e);
					return;
				}
			}
			finally
			{
				this.suppressVerify = oldSuppressVerify;
				this.VerifyButtonEnabled();
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			ToolWrapper sourceTool = this.lstSource.SelectedItem as ToolWrapper;

			// Inserts just after the destination selection. With nothing selected, SelectedIndex
			// is -1, so the tool goes to the top (index 0); with index 2 selected, it goes to 3.
			int index = this.lstDestination.SelectedIndex + 1;

			// InsertTool works from the key and returns the tool placed in the destination
			// collection. That returned tool, not the source tool, is what gets wrapped and
			// listed.
			ToolBase tool = this.destinationTools.InsertTool(index, sourceTool.Tool.Key);

			this.lstDestination.Items.Insert(index, new ToolWrapper(tool));

			// Drops the source entry and moves the selection to the next one.
			if (this.hideSourceToolOnDestinationAdd)
				RemoveItemHelper(this.lstSource);
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			ToolWrapper tool = this.lstDestination.SelectedItem as ToolWrapper;

			this.destinationTools.Remove(tool.Tool);

			RemoveItemHelper(this.lstDestination);

			// Rebuilding the source list re-runs the filter, so the removed tool can reappear
			// there if the filter allows it.
			if (this.hideSourceToolOnDestinationAdd)
				this.PopulateList(this.sourceTools, this.lstSource);
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			ToolWrapper tool = this.lstDestination.SelectedItem as ToolWrapper;

			// The position is taken from the collection, not the list, which relies on both
			// sharing the same order.
			int index = this.destinationTools.IndexOf(tool.Tool) - 1;

			this.destinationTools.ChangeIndexOf(tool.Tool, index);

			MoveItem( this.lstDestination, true );
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			ToolWrapper tool = this.lstDestination.SelectedItem as ToolWrapper;

			int index = this.destinationTools.IndexOf(tool.Tool) + 1;

			this.destinationTools.ChangeIndexOf(tool.Tool, index);

			MoveItem( this.lstDestination, false );
		}

		private void lstDestination_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.VerifyButtonEnabled();
		}

		private void lstSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.VerifyButtonEnabled();
		}
		#endregion // Events
	}

	#region FilterToolEventArgs Class

	/// <summary>
	/// IncludeTool starts true, so a tool is listed unless some handler clears it.
	/// </summary>
	internal class FilterToolEventArgs : ToolEventArgs
	{
		private bool includeTool = true;

		public FilterToolEventArgs( ToolBase tool ) : base( tool )
		{
		}

		public bool IncludeTool
		{
			get
			{
				return this.includeTool;
			}
			set
			{
				this.includeTool = value;
			}
		}
	}

	#endregion // FilterToolEventArgs Class
}
