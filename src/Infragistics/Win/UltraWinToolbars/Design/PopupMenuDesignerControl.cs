using System;
using System.ComponentModel;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.IGControls;
using System.Drawing;
#if !INFRAGISTICS_COMPATIBILITY_MODE
	using Infragistics.Win.Misc;
#endif
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using VB = Microsoft.VisualBasic;
using Infragistics.Win.UltraWinEditors;
using System.Drawing.Drawing2D;
using Infragistics.Win.Layout;
using Infragistics.Shared.Serialization;
using Microsoft.Win32;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    #region PopupMenuDesignerControl Class

    internal class PopupMenuDesignerControl : System.Windows.Forms.UserControl
	{
		private Infragistics.Win.IGControls.IGListBox lstMenuTools;
		private Infragistics.Win.IGControls.IGListBox lstAvailableTools;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel pnlMenuTools;
		private System.Windows.Forms.Panel pnlAvailableTools;
		private Infragistics.Win.Misc.UltraLabel lblAvailableTools;
		private System.Windows.Forms.Splitter spltVertical;
        private Infragistics.Win.Misc.UltraLabel lblPostMenuComboSpacer;
		private System.Windows.Forms.Panel pnlMenus;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboPopupMenus;
		private Infragistics.Win.Misc.UltraButton btnNewMenu;
        private UltraToolbarsManager toolbarBeingDesigned;
		private IToolbarCustomizer customizer;
		private bool isResizing;
		private int lastWidth;
		private bool isDraggingWithinMenuList	= false;
		private Infragistics.Win.Misc.UltraLabel lblToolInstructions;
		private bool isDraggingFromToolList		= false;
		private bool refreshAvailableToolsRequired = false;
		private Infragistics.Win.Misc.UltraLabel lblMenuTools;
		private Infragistics.Win.Misc.UltraLabel lblSpacer;
		private const int PaddingBelowInstructions = 8;


		/// <summary>
		/// Initializes a new instance of the <see cref="PopupMenuDesignerControl"/> class.
		/// </summary>
		/// <param name="toolbarBeingDesigned">Toolbarbeing designed.</param>
        public PopupMenuDesignerControl( IToolbarCustomizer customizer, UltraToolbarsManager toolbarBeingDesigned )
		{
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.toolbarBeingDesigned = toolbarBeingDesigned;
			this.customizer = customizer;

			cboPopupMenus.Items.ValueList.DrawMode = DrawMode.OwnerDrawVariable;

			cboPopupMenus.Items.ValueList.DrawValueListItem		+= new DrawValueListItemEventHandler( this.OnDrawTool );
			cboPopupMenus.Items.ValueList.MeasureValueListItem	+= new MeasureValueListItemEventHandler( this.OnMeasureTool );

			this.InitializeDialogStrings();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstMenuTools = new Infragistics.Win.IGControls.IGListBox();
			this.lstAvailableTools = new Infragistics.Win.IGControls.IGListBox();
			this.pnlMenuTools = new System.Windows.Forms.Panel();
			this.pnlMenus = new System.Windows.Forms.Panel();
			this.btnNewMenu = new Infragistics.Win.Misc.UltraButton();
			this.cboPopupMenus = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblPostMenuComboSpacer = new Infragistics.Win.Misc.UltraLabel();
			this.pnlAvailableTools = new System.Windows.Forms.Panel();
			this.lblAvailableTools = new Infragistics.Win.Misc.UltraLabel();
			this.lblToolInstructions = new Infragistics.Win.Misc.UltraLabel();
			this.spltVertical = new System.Windows.Forms.Splitter();
			this.lblMenuTools = new Infragistics.Win.Misc.UltraLabel();
			this.lblSpacer = new Infragistics.Win.Misc.UltraLabel();
			this.pnlMenuTools.SuspendLayout();
			this.pnlMenus.SuspendLayout();
			this.pnlAvailableTools.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstMenuTools
			// 
			this.lstMenuTools.AllowDrop = true;
			this.lstMenuTools.AutoDragItems = true;
			this.lstMenuTools.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstMenuTools.DrawInsertionMark = true;
			this.lstMenuTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstMenuTools.IntegralHeight = false;
			this.lstMenuTools.Location = new System.Drawing.Point(0, 52);
			this.lstMenuTools.Name = "lstMenuTools";
			this.lstMenuTools.Size = new System.Drawing.Size(292, 332);
			this.lstMenuTools.TabIndex = 1;
			this.lstMenuTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler( OnMeasureTool );
			this.lstMenuTools.DoubleClick += new System.EventHandler( this.lstMenuTools_DoubleClick );
			this.lstMenuTools.DragOver += new System.Windows.Forms.DragEventHandler( this.lstMenuTools_DragOver );
			this.lstMenuTools.DragDrop += new System.Windows.Forms.DragEventHandler( this.lstMenuTools_DragDrop );
			this.lstMenuTools.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler( this.lstMenuTools_QueryContinueDrag );
			this.lstMenuTools.MouseUp += new System.Windows.Forms.MouseEventHandler( this.lstMenuTools_MouseUp );
			this.lstMenuTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(OnDrawTool);
			// 
			// lstAvailableTools
			// 
			this.lstAvailableTools.AutoDragItems = true;
			this.lstAvailableTools.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstAvailableTools.DrawInsertionMark = true;
			this.lstAvailableTools.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lstAvailableTools.IntegralHeight = false;
			this.lstAvailableTools.Location = new System.Drawing.Point(0, 116);
			this.lstAvailableTools.Name = "lstAvailableTools";
			this.lstAvailableTools.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstAvailableTools.Size = new System.Drawing.Size(300, 268);
			this.lstAvailableTools.TabIndex = 1;
			this.lstAvailableTools.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler( OnMeasureTool );
			this.lstAvailableTools.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler( this.lstAvailableTools_QueryContinueDrag );
			this.lstAvailableTools.DrawItem += new System.Windows.Forms.DrawItemEventHandler(OnDrawTool);
			// 
			// pnlMenuTools
			// 
			this.pnlMenuTools.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.lstMenuTools,
																					   this.pnlMenus,
                                                                                       this.lblPostMenuComboSpacer});
			this.pnlMenuTools.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlMenuTools.Name = "pnlMenuTools";
			this.pnlMenuTools.Size = new System.Drawing.Size(292, 384);
			this.pnlMenuTools.TabIndex = 4;
			this.pnlMenuTools.BackColor = Color.Transparent;
			// 
			// pnlMenus
			// 
			this.pnlMenus.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lblMenuTools,
																				   this.btnNewMenu,
																				   this.cboPopupMenus});
			this.pnlMenus.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlMenus.Location = new System.Drawing.Point(0, 7);
			this.pnlMenus.Name = "pnlMenus";
			this.pnlMenus.Size = new System.Drawing.Size(292, 45);
			this.pnlMenus.TabIndex = 4;
			this.pnlMenus.BackColor = Color.Transparent;
			// 
			// btnNewMenu
			// 
			this.btnNewMenu.Anchor = ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) );
			this.btnNewMenu.Location = new System.Drawing.Point(244, 20);
			this.btnNewMenu.Name = "btnNewMenu";
			this.btnNewMenu.Size = new System.Drawing.Size(48, 21);
			this.btnNewMenu.TabIndex = 4;
			this.btnNewMenu.Text = "New...";
			this.btnNewMenu.Click += new System.EventHandler(this.btnNewMenu_Click);
			// 
			// cboPopupMenus
			// 
			this.cboPopupMenus.Anchor = ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right;
			this.cboPopupMenus.DropDownStyle = DropDownStyle.DropDownList;
			this.cboPopupMenus.Location = new System.Drawing.Point(0, 20);
			this.cboPopupMenus.Name = "cboPopupMenus";
			this.cboPopupMenus.Size = new System.Drawing.Size(240, 21);
			this.cboPopupMenus.TabIndex = 3;
			this.cboPopupMenus.AlwaysInEditMode = true;
			this.cboPopupMenus.SelectionChanged += new System.EventHandler(this.cboPopupMenus_SelectionChanged);
			// 
			// lblPostMenuComboSpacer
			// 
			this.lblPostMenuComboSpacer.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPostMenuComboSpacer.Name = "lblPostMenuComboSpacer";
			this.lblPostMenuComboSpacer.Size = new System.Drawing.Size(292, 7);
			this.lblPostMenuComboSpacer.TabIndex = 3;
			this.lblPostMenuComboSpacer.BackColor = Color.Transparent;
			// 
			// pnlAvailableTools
			// 
			this.pnlAvailableTools.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.lstAvailableTools,
																						this.lblAvailableTools,
                                                                                        this.lblToolInstructions,
																						this.lblSpacer});
			this.pnlAvailableTools.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlAvailableTools.Location = new System.Drawing.Point(300, 0);
			this.pnlAvailableTools.Name = "pnlAvailableTools";
			this.pnlAvailableTools.Size = new System.Drawing.Size(300, 384);
			this.pnlAvailableTools.TabIndex = 5;
            this.pnlAvailableTools.BackColor = Color.Transparent;
            this.pnlAvailableTools.Resize += new EventHandler(this.pnlAvailableTools_Resize);
			// 
			// lblAvailableTools
			// 
			this.lblAvailableTools.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblAvailableTools.Location = new System.Drawing.Point(0, 96);
			this.lblAvailableTools.Name = "lblAvailableTools";
			this.lblAvailableTools.Size = new System.Drawing.Size(300, 20);
			this.lblAvailableTools.TabIndex = 2;
			this.lblAvailableTools.BackColor = Color.Transparent;
			this.lblAvailableTools.Text = "Available Tools:";
			// 
			// lblToolInstructions
			// 
			this.lblToolInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblToolInstructions.Location = new System.Drawing.Point(0, 32);
			this.lblToolInstructions.Name = "lblToolInstructions";
			this.lblToolInstructions.Size = new System.Drawing.Size(300, 64);
			this.lblToolInstructions.TabIndex = 3;
			this.lblToolInstructions.BackColor = Color.Transparent;
			this.lblToolInstructions.Text = "The following is a list of the current tools that can be placed on the menu. To update the menu, select the menu to edit in the combo box and then drag tools from the list below into the list on the left.";
			// 
			// spltVertical
			// 
			this.spltVertical.Location = new System.Drawing.Point(292, 0);
			this.spltVertical.Name = "spltVertical";
			this.spltVertical.Size = new System.Drawing.Size(8, 384);
			this.spltVertical.TabIndex = 6;
			this.spltVertical.TabStop = false;
			this.spltVertical.BackColor = SystemColors.Window;
			// 
			// lblMenuTools
			// 
			this.lblMenuTools.AutoSize = true;
			this.lblMenuTools.Location = new System.Drawing.Point(4, 4);
			this.lblMenuTools.Name = "lblMenuTools";
			this.lblMenuTools.Size = new System.Drawing.Size(76, 13);
			this.lblMenuTools.TabIndex = 5;
			this.lblMenuTools.Text = "Current Menu:";
			Appearance myLabelAppearance = new Appearance();
			myLabelAppearance.TextHAlignAsString = "Left";
			myLabelAppearance.TextVAlignAsString = "Bottom";
			this.lblMenuTools.Appearance = myLabelAppearance;
			// 
			// lblSpacer
			// 
			this.lblSpacer.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSpacer.Name = "lblSpacer";
			this.lblSpacer.Size = new System.Drawing.Size(300, 32);
			this.lblSpacer.TabIndex = 4;
			this.lblSpacer.BackColor = Color.Transparent;
			// 
			// PopupMenuDesignerControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlAvailableTools,
																		  this.spltVertical,
																		  this.pnlMenuTools});
			this.Name = "PopupMenuDesignerControl";
			this.Size = new System.Drawing.Size(600, 384);
			this.Load += new System.EventHandler(this.PopupMenuDesignerControl_Load);
			this.BackColor = System.Drawing.Color.Transparent;
			this.pnlMenuTools.ResumeLayout(false);
			this.pnlMenus.ResumeLayout(false);
			this.pnlAvailableTools.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			bool wasResizing = this.isResizing;
			try
			{
				this.isResizing = true;
				base.OnResize( e );
			}
			finally 
			{
				this.isResizing = wasResizing;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			if ( this.isResizing )
			{
				int lastWidth = this.lastWidth;
				this.SuspendLayout();

				decimal percentage;
				if ( lastWidth == 0 )
					percentage = 0.5M;
				else
					percentage = this.pnlMenuTools.Width / ( (decimal)lastWidth );

				// set the panel width							
				this.pnlMenuTools.Width = (int) Math.Max( this.Width * percentage, 1 );

				this.lastWidth = this.Width;
				this.ResumeLayout( true );
			}
			base.OnLayout( e );
		}

		#region Methods & Properties

		private PopupMenuTool SelectedMenu
		{
			get
			{
				ToolWrapper wrapper = this.cboPopupMenus.SelectedItem != null ? (ToolWrapper)this.cboPopupMenus.SelectedItem.DataValue : null;
				return wrapper != null ? wrapper.Tool as PopupMenuTool : null;
			}
		}

		private ToolBase SelectedToolInMenu
		{
			get
			{
				return this.lstMenuTools.SelectedItem != null ? ( (ToolWrapper)this.lstMenuTools.SelectedItem ).Tool : null;
			}
		}

		internal void OnNewToolCreated( ToolBase tool )
		{
			if ( tool is PopupMenuTool )
			{
				ValueListItem newItem = this.cboPopupMenus.Items.Add( new ToolWrapper( tool, false ) );
				this.cboPopupMenus.SelectedItem = newItem;
				this.ResetMenuToolsList( this.SelectedMenu );
			}

			if ( this.SelectedMenu == null )
				this.refreshAvailableToolsRequired = true;

			if ( tool.IsVisibleOnMenus && tool.IsVisibleOnMenu( this.SelectedMenu ) )
				this.lstAvailableTools.Items.Add( new ToolWrapper( tool, false ) );
		}

		internal void RefreshLists()
		{
			// if no item is selected make sure that the first is
			// (for example this can happen if the user creates
			// a new menu when one previously didn't exist)
			//
			if ( this.cboPopupMenus.SelectedIndex < 0 && this.cboPopupMenus.Items.Count > 0 )
				this.cboPopupMenus.SelectedIndex = 0;

			ToolBase selectedTool = this.SelectedToolInMenu;
			int selectedIndex = this.lstMenuTools.SelectedIndex;

			this.lstMenuTools.BeginUpdate();

			int topIndex = this.lstMenuTools.TopIndex;
			this.ResetMenuToolsList( this.SelectedMenu );

			if ( selectedTool != null )
				this.lstMenuTools.SelectedIndex = PopupMenuDesignerControl.IndexOfTool( this.lstMenuTools.Items, selectedTool );

			if ( this.lstMenuTools.SelectedIndex < 0 && this.lstMenuTools.Items.Count > 0 )
				this.lstMenuTools.SelectedIndex = Math.Min( selectedIndex, this.lstMenuTools.Items.Count - 1 );

			if ( topIndex >= 0 && topIndex < this.lstMenuTools.Items.Count )
				this.lstMenuTools.TopIndex = topIndex;

			this.lstMenuTools.EndUpdate();
		}

		internal void Reset()
		{
			PopupMenuTool selectedMenu	= this.SelectedMenu;
			ToolBase selectedTool		= this.SelectedToolInMenu;			

			this.ResetAvailableToolsList();
			this.ResetPopupMenuList();

			this.cboPopupMenus.SelectedIndex = PopupMenuDesignerControl.IndexOfTool( this.cboPopupMenus.Items, selectedMenu );
			this.ResetMenuToolsList( this.SelectedMenu );

			this.lstMenuTools.SelectedIndex = PopupMenuDesignerControl.IndexOfTool( this.lstMenuTools.Items, selectedTool );
		}

		internal void OnToolDeleted( ToolBase tool )
		{
			this.lstAvailableTools.SelectedIndex = RemoveToolFromList( this.lstAvailableTools.Items, tool, this.lstAvailableTools.SelectedIndex, true );
			this.cboPopupMenus.SelectedIndex = RemoveToolFromList( this.cboPopupMenus.Items, tool, this.cboPopupMenus.SelectedIndex, true );

			this.ResetMenuToolsList( this.SelectedMenu );
		}

		private void ResetPopupMenuList()
		{
			this.cboPopupMenus.Items.Clear();

			DesignerUtilities.AddCollectionToolsToList( toolbarBeingDesigned.Tools, this.cboPopupMenus.Items, null, false, false, false, typeof( PopupMenuTool ), true, false, false, false, false, false, true, TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools );

			if ( this.cboPopupMenus.Items.Count > 0 )
				this.cboPopupMenus.SortStyle = ValueListSortStyle.Ascending;
		}

		private void ResetAvailableToolsList()
		{
			this.lstAvailableTools.BeginUpdate();

			this.lstAvailableTools.Items.Clear();
			DesignerUtilities.AddCollectionToolsToList( toolbarBeingDesigned.Tools, this.lstAvailableTools.Items, null, false, false, false, null, true, false, false, false, false, TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools );

			if ( this.lstAvailableTools.Items.Count > 0 )
				this.lstAvailableTools.Sorted = true;

			this.lstAvailableTools.EndUpdate();
		}

		private void ResetMenuToolsList( PopupMenuTool menu )
		{
			this.lstMenuTools.BeginUpdate();

			this.lstMenuTools.Items.Clear();

			if ( menu != null )
				DesignerUtilities.AddCollectionToolsToList( menu.Tools, this.lstMenuTools.Items, null, true, false, false, null, false, false, false, false, false, TaskPaneFilterMode.OnlyIncludeNonTaskPaneTools );

			this.lstMenuTools.EndUpdate();
		}

		private static int RemoveToolFromList( IList list, ToolBase tool, int selectedIndex, bool logicalComparison )
		{
			int index = IndexOfTool( list, tool, true, logicalComparison );

			if ( index >= 0 )
			{
				list.RemoveAt( index );

				if ( index < selectedIndex )
					selectedIndex--;
			}

			return Math.Min( selectedIndex, list.Count - 1 );
		}

		private static int IndexOfTool( IList list, ToolBase tool )
		{
			return PopupMenuDesignerControl.IndexOfTool( list, tool, true, false );
		}

		private static int IndexOfTool( IList list, ToolBase tool, bool skipSeparator, bool logicalComparison )
		{
			if ( list != null && list.Count > 0 )
			{
				for ( int i = 0; i < list.Count; i++ )
				{
					ToolWrapper wrapper = PopupMenuDesignerControl.GetToolWrapperFromItem( list[i] );
					
					if ( wrapper != null && wrapper.Tool != null )
					{
						if ( ! ( skipSeparator && wrapper.IsSeparator ) )
						{
							if ( logicalComparison && wrapper.Tool.IsSameLogicalTool( tool ) )
								return i;
							else if ( ! logicalComparison && wrapper.Tool == tool )
								return i;							
						}
					}
				}
			}
		
			return -1;
		}

		private void InitializeDialogStrings()
		{
			// initalize localized strings
			this.btnNewMenu.Text = Shared.SR.GetString( "PopupMenuDesigner_NewMenu" );
			this.lblAvailableTools.Text = Shared.SR.GetString( "PopupMenuDesigner_AvailableTools" );
			this.lblToolInstructions.Text = Shared.SR.GetString( "PopupMenuDesigner_Instructions" );
			this.lblMenuTools.Text = Shared.SR.GetString( "PopupMenuDesigner_CurrentMenu" );
		}

		#endregion	//Methods & Properties

		#region Event Handlers & Overrides

		private void PopupMenuDesignerControl_Load(object sender, System.EventArgs e)
		{
			this.ResetPopupMenuList();
			this.ResetMenuToolsList( null );
			this.ResetAvailableToolsList();			
		}

		private void OnDrawTool( object sender, DrawValueListItemEventArgs e )
		{
			System.Windows.Forms.Control list = ((BindableValueList) sender).BindingContextControl;
			DesignerUtilities.ProcessDrawItem( toolbarBeingDesigned, list.Font, list, e.DrawItemEventArgs );
			e.DoDefaultDrawing = false;
		}

		private void OnMeasureTool( object sender, MeasureValueListItemEventArgs e )
		{
			System.Windows.Forms.Control list = ( (BindableValueList)sender ).BindingContextControl;
			DesignerUtilities.ProcessMeasureItem( toolbarBeingDesigned, list.Font, list, e.MeasureItemEventArgs );
			e.DoDefaultMeasuring = false;
		}

		private void OnDrawTool( object sender, System.Windows.Forms.DrawItemEventArgs e )
		{
			DesignerUtilities.ProcessDrawItem( toolbarBeingDesigned, ((Control)sender).Font, sender, e );
		}

		private void OnMeasureTool( object sender, System.Windows.Forms.MeasureItemEventArgs e )
		{
			DesignerUtilities.ProcessMeasureItem( toolbarBeingDesigned, ((Control)sender).Font, sender, e );
		}

		private void cboPopupMenus_SelectionChanged(object sender, System.EventArgs e)
		{
			this.ResetMenuToolsList( this.SelectedMenu );

			if ( this.refreshAvailableToolsRequired )
				this.ResetAvailableToolsList();
		}

		private void lstMenuTools_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			PopupMenuTool menu = this.SelectedMenu;

			if ( menu == null )
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if ( e.Data.GetDataPresent( typeof( object[] ) ) )
			{
				if ( this.isDraggingWithinMenuList )
				{
					IGListBox list = sender as IGListBox;

					// if we're over where we started from... don't do anything
					if ( null != list ) 
					{
						Point pt = list.PointToClient( new Point( e.X, e.Y ) );

						int currentInsertionIndex = list.CalculateInsertionIndex( pt );

						// The SelectedIndex + 1 case should not be true for the last item in the list since
						// insertion after the last item is not possible. Hence the last clause.
						if ( currentInsertionIndex == list.SelectedIndex ||
							currentInsertionIndex == list.SelectedIndex + 1 ||
							currentInsertionIndex == -1 && list.SelectedIndex == (list.Items.Count - 1))
						{
							e.Effect = DragDropEffects.None;
							return;
						}

						e.Effect = DragDropEffects.Move;
					}
				}
				else
					e.Effect = DragDropEffects.Copy;
			}
		}

		private void lstMenuTools_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			object[] selTools = e.Data.GetData( typeof( object[] ) ) as object[];
			PopupMenuTool menu = this.SelectedMenu;

			if ( null == selTools || menu == null )
				return;

			IGListBox list = this.lstMenuTools;

			// we are dropping
			int dragInsertionIndex = list.CurrentInsertionIndex;

			// if we are dropping at a negative index
			// insert the tool at the end of the list
			// (removing the need for those negatives)
			if ( dragInsertionIndex < 0 )
				dragInsertionIndex = list.Items.Count;

			// store this for later
			int originatingDropIndex = dragInsertionIndex;

			bool containsOurTools = false;
			foreach ( object our in selTools )
			{
				if ( list.Items.Contains( our ) )
				{
					containsOurTools = true;
					break;
				}
			}
			// first let's determine whether these items
			// are already contained in this list
			if ( containsOurTools )
			{
				// we can't have multiple selections while we're reordering
				if ( selTools.Length > 1 )
					return;

				int srcIndex		= list.SelectedIndex;
				ToolWrapper	srcTool	= (ToolWrapper)list.Items[ srcIndex ];

				bool srcSep			= srcIndex > 0 && ((ToolWrapper)list.Items[ srcIndex - 1 ]).IsSeparator;

				if ( srcSep )
				{
					srcTool.Tool.InstanceProps.IsFirstInGroup = false;
					if ( srcIndex < list.Items.Count  - 1 )
						((ToolWrapper)list.Items[ srcIndex + 1 ]).Tool.InstanceProps.IsFirstInGroup = true;
				}

				bool destSep	= dragInsertionIndex > 0 && ((ToolWrapper)list.Items[ dragInsertionIndex - 1 ]).IsSeparator;
				ToolWrapper destTool = dragInsertionIndex != list.Items.Count
					   ? (ToolWrapper)list.Items[dragInsertionIndex]
					   : null;

				if ( destSep )
				{
					destTool.Tool.InstanceProps.IsFirstInGroup	= false;
					srcTool.Tool.InstanceProps.IsFirstInGroup = true;
				}

				// We need to find the logical index of the dest index.
				int insertionShift	= 0;

				for(int i = 0; i < list.Items.Count; i++)
				{
					ToolWrapper tool = list.Items[i] as ToolWrapper;

					if ( tool == destTool  )
						break;

					if ( !tool.IsSeparator )
						++insertionShift;
				}
					
				menu.Tools.Remove( srcTool.Tool );
				if ( dragInsertionIndex > srcIndex )
				{
					insertionShift--;
					originatingDropIndex--;
				}

				menu.Tools.InternalInsertAt( srcTool.Tool, insertionShift, false );
			}
			else // tools are being dragged from the available tools list
			{
				bool destSep	= dragInsertionIndex > 0 && ((ToolWrapper)list.Items[ dragInsertionIndex - 1 ]).IsSeparator;
				ToolWrapper destTool = dragInsertionIndex != list.Items.Count
					? (ToolWrapper)list.Items[ dragInsertionIndex ]
					: null;

				if ( destSep )
				{
					destTool.Tool.InstanceProps.IsFirstInGroup = false;

					// If we're inserting after the last item in a group, we insert before the separator.
					//
					dragInsertionIndex--;
				}
                
                // Adjust the insertion index to take into
                // account the separators.
                //
                int shift = 0;
                for (int i = 0; i < dragInsertionIndex; i++)
                {
                    ToolWrapper itemWrapper = list.Items[i] as ToolWrapper;
                    if (itemWrapper.IsSeparator)
                        --shift;
                }
                shift = dragInsertionIndex + shift;

				// it's more efficient to continuously shift
				// the insertion index of the tools when each one is
				// inserted, rather than just continually inserting
				// at a fixed place.
				bool needSep	= destSep;

				for ( int i = 0; i < selTools.Length; i++ )
				{
					object obj= selTools[i];

					ToolWrapper wrapped = obj as ToolWrapper;

					if ( wrapped != null )
					{
						int pos = menu.Tools.InternalInsertAt( wrapped.Tool, shift++, false );

						if ( needSep )
						{
							menu.Tools[pos].InstanceProps.IsFirstInGroup = true;
							needSep = false;
						}
					}
				}
			}

			// Refresh the list and preserve the selection
			int topIndex = list.TopIndex;
			list.BeginUpdate();
			this.ResetMenuToolsList( menu );

			// be careful, when refreshing the list
			if ( topIndex <= list.Items.Count )
				list.TopIndex = topIndex;
			
			if ( originatingDropIndex <= list.Items.Count )
				list.SelectedIndex = originatingDropIndex;

			list.EndUpdate();
		}

		private static ToolWrapper GetToolWrapperFromItem( object item )
		{
			if ( item is ValueListItem )
				return ((ValueListItem)item).DataValue as ToolWrapper;
			else if ( item is ToolWrapper )
				return (ToolWrapper)item;

			return null;
		}

		private void lstMenuTools_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if ( ! this.isDraggingWithinMenuList )
			{
				// make sure we can delete selected items in the list 
				ToolWrapper wrapper = this.lstMenuTools.SelectedItem as ToolWrapper;
				if ( wrapper == null || wrapper.IsSeparator )
					e.Action = DragAction.Cancel;

				this.toolbarBeingDesigned.PopupManager.CloseAllPopups();
			}

			switch ( e.Action )
			{
				case DragAction.Drop:
				case DragAction.Cancel:

					// when dragging from the toolbar list to the menu list... make sure we disable dragging within the menu list
					//
					this.isDraggingWithinMenuList = false;
					break;
				case DragAction.Continue:
					this.isDraggingWithinMenuList = true;
					break;

				default:
					break;
			}
		}

		private void lstMenuTools_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right )
			{
				this.lstMenuTools.SelectedIndex = Math.Min( this.lstMenuTools.Items.Count - 1, this.lstMenuTools.IndexFromPoint( e.X, e.Y ) );
				ToolWrapper wrapper = this.lstMenuTools.SelectedItem as ToolWrapper;
				if ( wrapper != null && ! wrapper.IsSeparator )
				{
					this.customizer.DisplayToolContextMenu( wrapper.Tool, Control.MousePosition );
				}
			}
		}

		private void lstAvailableTools_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if ( ! this.isDraggingFromToolList )
				this.toolbarBeingDesigned.PopupManager.CloseAllPopups();

			switch ( e.Action )
			{
				case DragAction.Drop:
				case DragAction.Cancel:
					isDraggingFromToolList = false;
					break;
				case DragAction.Continue:
					isDraggingFromToolList = true;
					break;

				default:
					break;
			}
		}

		private void btnNewMenu_Click(object sender, System.EventArgs e)
		{
			// show the new tool dialog with a default popup menu
			CustomizeDialogNewTool ew = new CustomizeDialogNewTool( this.toolbarBeingDesigned, this.customizer, 
				string.Empty, false, false, false, false, false, false, UltraToolbarsManager.POPUPMENU_TOOLID, true);

            DesignerUtilities.ShowDialog(this.toolbarBeingDesigned, ew, true);
		}

		private void lstMenuTools_DoubleClick(object sender, System.EventArgs e)
		{
			Point position = Control.MousePosition;
			IGListBox list = sender as IGListBox;
			if (list == null || !list.IsHandleCreated)
				return;
			position = list.PointToClient(position);
			int index = list.IndexFromPoint(position);
			if (index >= 0 && index < list.Items.Count)
			{
				ToolWrapper wrapper = list.Items[index] as ToolWrapper;
				if (wrapper != null && wrapper.Tool is PopupMenuTool)
				{
					int i = PopupMenuDesignerControl.IndexOfTool(this.cboPopupMenus.Items, 
						wrapper.Tool, true, true);
					if (i >= 0)
						this.cboPopupMenus.SelectedIndex = i;
				}
			}

		}

		#endregion	//Event Handlers & Overrides

        private void pnlAvailableTools_Resize(object sender, EventArgs e)
        {
			UltraLabel label = this.lblToolInstructions;
			Graphics g= DrawUtility.GetCachedGraphics(label);
			try
			{
				GdiDrawStringFlags flags;
				if (label.TextRenderingMode == TextRenderingMode.GDI)
					flags = GdiDrawStringFlags.GDI;
				else if (label.TextRenderingMode == TextRenderingMode.GDIPlus || DrawUtility.UseGDIPlusTextRendering)
					flags = GdiDrawStringFlags.GDIPlus;
				else
					flags = GdiDrawStringFlags.GDI;

				Size textSize = Size.Ceiling(DrawUtility.MeasureString(g, label.Text, label.Font, this.pnlAvailableTools.ClientSize.Width, flags));
				this.lblToolInstructions.Height = textSize.Height + PaddingBelowInstructions;
			}
			finally
			{ 
				DrawUtility.ReleaseCachedGraphics(g);
			}
        }
	}

    #endregion    //PopupMenuDesignerControl Class
}
