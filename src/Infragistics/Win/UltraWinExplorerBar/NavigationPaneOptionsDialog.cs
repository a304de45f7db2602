/*
 * Lists the explorer bar's groups in a checkbox list view so the user can reorder them and choose
 * which are visible, applying the changes to the bar only when OK is clicked. The Load handler
 * fills the list while the loading flag is set, so initial check states are not treated as user
 * edits. Move Up and Move Down rearrange list items only. The ItemCheck handler undoes unchecking
 * for groups that may not be hidden, using a deferred call and the ignoreNextItemCheck flag to
 * skip its own events. OK then pushes visibility toggles and the new order back to the bar inside
 * a single BeginUpdate/EndUpdate pair.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Dialog for setting the order and visibility of the navigation pane groups.
	/// </summary>
    public class NavigationPaneOptionsDialog : System.Windows.Forms.Form
    {
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cmdMoveUp;
		private System.Windows.Forms.Button cmdMoveDown;
		private System.Windows.Forms.Button cmdReset;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.ListView lvGroups;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        /// <summary>
        /// The bar whose Groups collection is listed and, on OK, updated; it may be null, in which
        /// case LoadGroupList adds nothing.
        /// </summary>
        private UltraExplorerBar explorerBar;
        /// <summary>
        /// True only while the Load handler runs, so lvGroups_ItemCheck ignores the checks set by
        /// LoadGroupList.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Index and prior check state captured by lvGroups_ItemCheck for ResetItemCheckedState to
        /// restore once the pending change is done.
        /// </summary>
        private int itemIndexToReset;
        private bool itemCheckStateResetValue;
        /// <summary>
        /// When set, the next ItemCheck event is swallowed and the flag cleared; used for checks
        /// raised by this code rather than by the user.
        /// </summary>
        private bool ignoreNextItemCheck;
		
        /// <summary>
        /// Constructor for use by the UltraExplorerBar.
        /// </summary>
        /// <param name="explorerBar">The UltraExplorerBar</param>
        internal NavigationPaneOptionsDialog( UltraExplorerBar explorerBar )
		{
		    InitializeComponent();

            this.InitializeDialogStrings();
            
            this.explorerBar = explorerBar;

            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.ControlBox = true;
            // For some reason the control box didn't show up, so set it directly

            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            // InitializeComponent leaves ControlBox off; these steps turn it on while keeping the
            // maximize and minimize boxes hidden.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
		}

        /// <summary>
        /// Initializes the localizable strings in the dialog
        /// </summary>
        void InitializeDialogStrings()
        {
            this.Text = SR.GetString("NavigationPaneOptionsDialog_Caption");
            this.label1.Text = SR.GetString("NavigationPaneOptionsDialog_Label") + "  ";
            this.cmdMoveUp.Text = SR.GetString("NavigationPaneOptionsDialog_MoveUpButton");
            this.cmdMoveDown.Text = SR.GetString("NavigationPaneOptionsDialog_MoveDownButton");
            this.cmdReset.Text = SR.GetString("NavigationPaneOptionsDialog_ResetButton");
            this.cmdOK.Text = SR.GetString("NavigationPaneOptionsDialog_OKButton");
            this.cmdCancel.Text = SR.GetString("NavigationPaneOptionsDialog_CancelButton");

            // accessibility
            //
            AccessibleName = this.Text;
            AccessibleDescription = SR.GetString("NavigationPaneOptionsDialog_AccessibleDescription");
            // The list's accessible name reuses the label caption, trailing spaces included.
            this.lvGroups.AccessibleName = this.label1.Text;
            this.cmdMoveUp.AccessibleName = this.cmdMoveUp.Text;
            this.cmdMoveUp.AccessibleDescription = SR.GetString("NavigationPaneOptionsDialog_MoveUpButton_AccessibleDescription");
            this.cmdMoveDown.AccessibleName = this.cmdMoveDown.Text;
            this.cmdMoveDown.AccessibleDescription = SR.GetString("NavigationPaneOptionsDialog_MoveDownButton_AccessibleDescription");
            this.cmdReset.AccessibleName = this.cmdReset.Text;
            this.cmdReset.AccessibleDescription = SR.GetString("NavigationPaneOptionsDialog_ResetButton_AccessibleDescription");
            this.cmdOK.AccessibleName = this.cmdOK.Text;
            this.cmdCancel.AccessibleName = this.cmdCancel.Text;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmdMoveUp = new System.Windows.Forms.Button();
            this.cmdMoveDown = new System.Windows.Forms.Button();
            this.cmdReset = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lvGroups = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 5, 8 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 152, 14 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Display &buttons in this order  ";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point( 16, 14 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 290, 2 );
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // cmdMoveUp
            // 
            this.cmdMoveUp.Location = new System.Drawing.Point( 235, 29 );
            this.cmdMoveUp.Name = "cmdMoveUp";
            this.cmdMoveUp.Size = new System.Drawing.Size( 72, 22 );
            this.cmdMoveUp.TabIndex = 3;
            this.cmdMoveUp.Text = "Move &Up";
            this.cmdMoveUp.Click += new System.EventHandler( this.cmdMoveUp_Click );
            // 
            // cmdMoveDown
            // 
            this.cmdMoveDown.Location = new System.Drawing.Point( 235, 59 );
            this.cmdMoveDown.Name = "cmdMoveDown";
            this.cmdMoveDown.Size = new System.Drawing.Size( 72, 22 );
            this.cmdMoveDown.TabIndex = 4;
            this.cmdMoveDown.Text = "Move &Down";
            this.cmdMoveDown.Click += new System.EventHandler( this.cmdMoveDown_Click );
            // 
            // cmdReset
            // 
            this.cmdReset.Location = new System.Drawing.Point( 235, 98 );
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size( 72, 22 );
            this.cmdReset.TabIndex = 5;
            this.cmdReset.Text = "&Reset";
            this.cmdReset.Visible = false;
            this.cmdReset.Click += new System.EventHandler( this.cmdReset_Click );
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point( 235, 153 );
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size( 72, 22 );
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point( 155, 153 );
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size( 72, 22 );
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler( this.cmdOK_Click );
            // 
            // lvGroups
            // 
            this.lvGroups.CheckBoxes = true;
            this.lvGroups.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
            this.lvGroups.FullRowSelect = true;
            this.lvGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvGroups.HideSelection = false;
            this.lvGroups.Location = new System.Drawing.Point( 16, 29 );
            this.lvGroups.MultiSelect = false;
            this.lvGroups.Name = "lvGroups";
            this.lvGroups.Size = new System.Drawing.Size( 209, 113 );
            this.lvGroups.TabIndex = 2;
            this.lvGroups.View = System.Windows.Forms.View.Details;
            this.lvGroups.SelectedIndexChanged += new System.EventHandler( this.lvGroups_SelectedIndexChanged );
            this.lvGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.lvGroups_ItemCheck );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 200;
            // 
            // NavigationPaneOptionsDialog
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 14 );
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size( 314, 184 );
            this.ControlBox = false;
            this.Controls.AddRange( new System.Windows.Forms.Control[] {
            this.lvGroups,
            this.cmdMoveUp,
            this.label1,
            this.groupBox1,
            this.cmdMoveDown,
            this.cmdReset,
            this.cmdCancel,
            this.cmdOK} );
            this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NavigationPaneOptionsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Navigation Pane Options";
            this.Load += new System.EventHandler( this.NavigationPaneOptionsDialog_Load );
            this.ResumeLayout( false );

        }
		#endregion

        /// <summary>
        /// The UltraExplorerBar being operated on.
        /// </summary>
        [Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public UltraExplorerBar ExplorerBar
        {
            get { return this.explorerBar; }
        }
        
        [Browsable( false ),
        DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Button ResetButton
        {
            get { return this.cmdReset; }
        }

        /// <summary>
        /// Visibility of each group is copied into item check states here, so the loading flag must
        /// stay set until the list is filled.
        /// </summary>
        private void NavigationPaneOptionsDialog_Load( object sender, EventArgs e )
		{
            this.loading = true;

            this.LoadGroupList();
            this.SetButtonsEnabledStatus();

            // Without group reordering the move buttons are hidden and OK and Cancel take over
            // their positions at the top of the button column.
            if ( !this.ExplorerBar.NavigationAllowGroupReorder )
            {
                this.cmdMoveUp.Visible = this.cmdMoveDown.Visible = false;
                this.cmdOK.Location = this.cmdMoveUp.Location;
                this.cmdCancel.Location = this.cmdMoveDown.Location;
            }

            this.loading = false;
		}

        /// <summary>
        /// Visibility is applied before ordering; both run inside one BeginUpdate/EndUpdate pair.
        /// </summary>
        private void cmdOK_Click( object sender, EventArgs e )
        {
            this.explorerBar.BeginUpdate();

            foreach ( ListViewItem item in this.lvGroups.Items )
            {
                UltraExplorerBarGroup group = item.Tag as UltraExplorerBarGroup;

                // Only groups whose Visible differs from the item's check state are toggled, so an
                // unchanged group is left alone.
                if ( null != group && group.Visible != item.Checked )
                {
                    this.explorerBar.ToggleGroupVisibility( group );
                }
            }

            bool moved = false;
            // indices[i] holds the current Index of the group shown at list position i. For groups
            // A(0), B(1), C(2) listed as B, A, C the array is {1, 0, 2} and moved becomes true; if
            // the list order matches, no reorder call is made.
            int[] indices = new int[this.lvGroups.Items.Count];

            for ( int i = 0; i < this.lvGroups.Items.Count; i++ )
            {
                ListViewItem item = this.lvGroups.Items[i];
                UltraExplorerBarGroup group = item.Tag as UltraExplorerBarGroup;

                if ( group.Index != i )
                {
                    moved = true;
                }

                indices[i] = group.Index;
            }

            if ( moved )
            {
                this.ExplorerBar.Groups.InternalReorder( indices, true );
            }

            this.explorerBar.EndUpdate();
        }

        private void cmdMoveUp_Click( object sender, EventArgs e )
        {
            // This button is enabled only while an item is selected and not first, per
            // SetButtonsEnabledStatus.
            ListViewItem itemSelected = this.lvGroups.SelectedItems[ 0 ];
            int index = itemSelected.Index;
            
            if ( index > 0 )
            {
                // The item above the selection is removed and reinserted after it, moving the
                // selection up. With A, B, C and C selected at 2: removing B gives A, C and
                // inserting B at 2 gives A, C, B.
                ListViewItem itemToMove = this.lvGroups.Items[ index - 1 ];
                this.lvGroups.Items.Remove( itemToMove );
                // Reinserting a checked item is expected to raise ItemCheck; the flag makes the
                // handler skip that event.
                if ( itemToMove.Checked )
                {
                    this.ignoreNextItemCheck = true;
                }

                this.lvGroups.Items.Insert( index, itemToMove );

                // Reselecting the item and refreshing the buttons keeps them in step with its new
                // index.
                itemSelected.Selected = true;
                this.SetButtonsEnabledStatus();

                if ( this.lvGroups.SelectedItems.Count > 0 )
                {
                    this.lvGroups.SelectedItems[ 0 ].EnsureVisible( );
                }
            }
        }

        private void cmdMoveDown_Click( object sender, EventArgs e )
        {
            ListViewItem itemSelected = this.lvGroups.SelectedItems[ 0 ];
            int index = itemSelected.Index;

            if ( index < this.lvGroups.Items.Count - 1 )
            {
                // The item below the selection is removed and inserted at the selection's index,
                // moving it in front. With A, B, C and A selected: removing B gives A, C and
                // inserting B at 0 gives B, A, C.
                ListViewItem itemToMove = this.lvGroups.Items[ index + 1 ];
                this.lvGroups.Items.Remove( itemToMove );
                if ( itemToMove.Checked )
                {
                    this.ignoreNextItemCheck = true;
                }
  
                this.lvGroups.Items.Insert( index, itemToMove );

                itemSelected.Selected = true;
                this.SetButtonsEnabledStatus();

                if ( this.lvGroups.SelectedItems.Count > 0 )
                {
                    this.lvGroups.SelectedItems[ 0 ].EnsureVisible( );
                }
            }
		}

        private void cmdReset_Click( object sender, EventArgs e )
        {
		}

        private void lvGroups_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.SetButtonsEnabledStatus();
        }

        private void lvGroups_ItemCheck( object sender, System.Windows.Forms.ItemCheckEventArgs e )
        {
            // Skips the event once, whether from a move or from ResetItemCheckedState.
            if ( this.ignoreNextItemCheck )
            {
                this.ignoreNextItemCheck = false;
                return;
            }

            if ( !this.loading )
            {
                UltraExplorerBarGroup group = this.lvGroups.Items[ e.Index ].Tag as UltraExplorerBarGroup;

                // ItemCheck fires before the check state changes, so e.CurrentValue is the old
                // state. The reset is posted with BeginInvoke to run after the change completes,
                // and the flag is set because that reset raises ItemCheck again.
                if ( null != group && !group.SettingsResolved.NavigationAllowHide )
                {
                    this.itemIndexToReset = e.Index;
                    this.itemCheckStateResetValue = e.CurrentValue == CheckState.Checked;

                    this.ignoreNextItemCheck = true;
                    this.BeginInvoke( new MethodInvoker( this.ResetItemCheckedState ) );
                }
            }
        }

        /// <summary>
        /// Adds one item per group in collection order, storing the group in Tag for cmdOK_Click,
        /// then selects the first item so the move buttons get a valid state.
        /// </summary>
        private void LoadGroupList()
        {
            if ( null == this.explorerBar )
            {
                return;
            }

            foreach ( UltraExplorerBarGroup group in this.explorerBar.Groups )
            {
                ListViewItem item = new ListViewItem( group.Text );
                item.Checked = group.Visible;
                item.Tag = group;
                this.lvGroups.Items.Add( item );
            }

            if ( this.lvGroups.Items.Count > 0 )
            {
                this.lvGroups.Items[ 0 ].Selected = true;
            }
        }

        /// <summary>
        /// Runs only through the BeginInvoke posted by lvGroups_ItemCheck, restoring the saved
        /// state on the saved index.
        /// </summary>
        private void ResetItemCheckedState()
        {
            this.lvGroups.Items[ this.itemIndexToReset ].Checked = this.itemCheckStateResetValue;
        }

        private void SetButtonsEnabledStatus()
        {
            if ( this.lvGroups.SelectedItems.Count < 1 )
            {
                this.cmdMoveUp.Enabled = this.cmdMoveDown.Enabled = false;
                return;
            }

            // With three items, selection at 0 enables only Move Down, at 2 only Move Up; with a
            // single item both stay disabled.
            this.cmdMoveUp.Enabled = this.lvGroups.SelectedIndices[ 0 ] > 0;
            this.cmdMoveDown.Enabled = this.lvGroups.SelectedIndices[ 0 ] < this.lvGroups.Items.Count - 1;
        }

        protected override void OnRightToLeftChanged( EventArgs e )
        {
            base.OnRightToLeftChanged( e );

            // compensate for the case when the RTL property was set before the 
            // RTLL property was initialized in vs designer
            if ( this.RightToLeft == RightToLeft.Yes )
            {
                this.RightToLeftLayout = true;
            }
        }

        protected override void OnRightToLeftLayoutChanged( EventArgs e )
        {
            base.OnRightToLeftLayoutChanged( e );

            // Keeps the list view's mirroring in step with the form's.
            this.lvGroups.RightToLeftLayout = this.RightToLeftLayout;
        }
	}
}
