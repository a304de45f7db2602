/*
 * A modal dialog that changes a tool's type while keeping its key and its placements. On Load it
 * shows the key, the current type and each instance's owner, and then fills the destination type
 * list, which fires the selection handler. That handler marks the listed instances the chosen type
 * could not appear in and shows an error icon next to the combo. OK calls ConvertToolType, which
 * creates a tool of the new type under a temporary GUID key, copies settings into it, and inserts
 * a new instance after each listed old instance. It then removes the old root tool and gives the
 * new tool the old key, all between BeginUpdate and EndUpdate.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Resources;
using Infragistics.Shared;

#endregion Using directives

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Dialog that converts a tool to another tool type.
	/// </summary>
	internal class CustomizeDialogConvertTool : System.Windows.Forms.Form
	{
		#region Member Variables
		private System.Windows.Forms.TextBox txtToolToConvertKey;
		private System.Windows.Forms.ComboBox cboToolToConvertType;
		private System.Windows.Forms.ComboBox cboDestinationType;
		private System.Windows.Forms.Label lblInstances;
		private System.Windows.Forms.Label lblToolKey;
		private System.Windows.Forms.Label lblCurrentToolType;
		private System.Windows.Forms.Label lblNewToolType;
		
		private System.Windows.Forms.ColumnHeader lvwColumnOwner;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ColumnHeader lvwColumnIndex;
		private System.Windows.Forms.ListView lvwToolInstances;
		private System.Windows.Forms.ImageList ilStateImages;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label lblHorzLine;

		/// <summary>
		/// Tool whose shared instances are listed and converted; the Load handler reads it.
		/// </summary>
		private ToolBase toolToConvert;
		#endregion //Member Variables

		#region Constructor
		internal CustomizeDialogConvertTool( ToolBase toolToConvert )
		{
			// The argument check runs before any controls are created, so a null tool never
			// produces a half-built form.
			if ( toolToConvert == null )
				throw new ArgumentNullException( );

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Initialize the text for all the labels and controls
			InitializeDialogStrings( );

			this.toolToConvert = toolToConvert;

			// show the caption buttons and the control box
			//
			MaximizeBox = true; 
			MinimizeBox = true; 
			ControlBox = true; 

			// set the border style of the dialog 
			// to FixedDialog
			//
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog; 
			//set the max/min buttons to false to remove 
			// those buttons from the dialog caption
			//
			MaximizeBox = false; 
			MinimizeBox = false;
		}
		#endregion //Constructor

		#region Base Class Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}

		#endregion //Base Class Overrides

		#region Windows Codegeneration

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomizeDialogConvertTool));

			this.txtToolToConvertKey = new System.Windows.Forms.TextBox();
			this.cboToolToConvertType = new System.Windows.Forms.ComboBox();
			this.cboDestinationType = new System.Windows.Forms.ComboBox();
			this.lvwToolInstances = new System.Windows.Forms.ListView();
			this.lvwColumnOwner = new System.Windows.Forms.ColumnHeader();
			this.lvwColumnIndex = new System.Windows.Forms.ColumnHeader();
			this.ilStateImages = new System.Windows.Forms.ImageList(this.components);
			this.lblInstances = new System.Windows.Forms.Label();
			this.lblToolKey = new System.Windows.Forms.Label();
			this.lblCurrentToolType = new System.Windows.Forms.Label();
			this.lblNewToolType = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.lblHorzLine = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtToolToConvertKey
			// 
			this.txtToolToConvertKey.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtToolToConvertKey.Location = new System.Drawing.Point(136, 48);
			this.txtToolToConvertKey.Name = "txtToolToConvertKey";
			this.txtToolToConvertKey.ReadOnly = true;
			this.txtToolToConvertKey.Size = new System.Drawing.Size(200, 21);
			this.txtToolToConvertKey.TabIndex = 4;
			this.txtToolToConvertKey.Text = "";
			// 
			// cboToolToConvertType
			// 
			this.cboToolToConvertType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboToolToConvertType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboToolToConvertType.Enabled = false;
			this.cboToolToConvertType.Location = new System.Drawing.Point(136, 72);
			this.cboToolToConvertType.Name = "cboToolToConvertType";
			this.cboToolToConvertType.Size = new System.Drawing.Size(200, 21);
			this.cboToolToConvertType.TabIndex = 6;
			// 
			// cboDestinationType
			// 
			this.cboDestinationType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cboDestinationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.errorProvider1.SetIconAlignment(this.cboDestinationType, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this.cboDestinationType.Location = new System.Drawing.Point(136, 8);
			this.cboDestinationType.Name = "cboDestinationType";
			this.cboDestinationType.Size = new System.Drawing.Size(200, 21);
			this.cboDestinationType.TabIndex = 1;
			this.cboDestinationType.SelectedIndexChanged += new System.EventHandler(this.cboDestinationType_SelectedIndexChanged);
			// 
			// lvwToolInstances
			// 
			this.lvwToolInstances.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lvwToolInstances.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.lvwColumnOwner,
                                                                                                this.lvwColumnIndex});
			this.lvwToolInstances.FullRowSelect = true;
			this.lvwToolInstances.GridLines = true;
			this.lvwToolInstances.Location = new System.Drawing.Point(8, 124);
			this.lvwToolInstances.Name = "lvwToolInstances";
			this.lvwToolInstances.Size = new System.Drawing.Size(328, 126);
			this.lvwToolInstances.SmallImageList = this.ilStateImages;
			this.lvwToolInstances.TabIndex = 8;
			this.lvwToolInstances.View = System.Windows.Forms.View.Details;
			// 
			// lvwColumnOwner
			// 
			this.lvwColumnOwner.Text = "Owner";
			this.lvwColumnOwner.Width = 200;
			// 
			// lvwColumnIndex
			// 
			this.lvwColumnIndex.Text = "Index";
			this.lvwColumnIndex.Width = 70;
			// 
			// ilStateImages
			// 
			this.ilStateImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilStateImages.ImageSize = new System.Drawing.Size(16, 16);
			this.ilStateImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStateImages.ImageStream")));
			this.ilStateImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lblInstances
			// 
			this.lblInstances.AutoSize = true;
			this.lblInstances.Location = new System.Drawing.Point(8, 104);
			this.lblInstances.Name = "lblInstances";
			this.lblInstances.Size = new System.Drawing.Size(81, 14);
			this.lblInstances.TabIndex = 7;
			this.lblInstances.Text = "Tool Instances:";
			// 
			// lblToolKey
			// 
			this.lblToolKey.AutoSize = true;
			this.lblToolKey.Location = new System.Drawing.Point(8, 52);
			this.lblToolKey.Name = "lblToolKey";
			this.lblToolKey.Size = new System.Drawing.Size(26, 14);
			this.lblToolKey.TabIndex = 3;
			this.lblToolKey.Text = "Key:";
			// 
			// lblCurrentToolType
			// 
			this.lblCurrentToolType.AutoSize = true;
			this.lblCurrentToolType.Location = new System.Drawing.Point(8, 76);
			this.lblCurrentToolType.Name = "lblCurrentToolType";
			this.lblCurrentToolType.Size = new System.Drawing.Size(99, 14);
			this.lblCurrentToolType.TabIndex = 5;
			this.lblCurrentToolType.Text = "Current Tool Type:";
			// 
			// lblNewToolType
			// 
			this.lblNewToolType.AutoSize = true;
			this.lblNewToolType.Location = new System.Drawing.Point(8, 12);
			this.lblNewToolType.Name = "lblNewToolType";
			this.lblNewToolType.Size = new System.Drawing.Size(83, 14);
			this.lblNewToolType.TabIndex = 0;
			this.lblNewToolType.Text = "New Tool Type:";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(184, 258);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 24);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 258);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.DataMember = null;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// lblHorzLine
			// 
			this.lblHorzLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblHorzLine.Location = new System.Drawing.Point(8, 36);
			this.lblHorzLine.Name = "lblHorzLine";
			this.lblHorzLine.Size = new System.Drawing.Size(328, 2);
			this.lblHorzLine.TabIndex = 2;
			// 
			// CustomizeDialogConvertTool
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 288);
			this.Controls.Add(this.lblHorzLine);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblInstances);
			this.Controls.Add(this.lblToolKey);
			this.Controls.Add(this.lblCurrentToolType);
			this.Controls.Add(this.lblNewToolType);
			this.Controls.Add(this.lvwToolInstances);
			this.Controls.Add(this.cboToolToConvertType);
			this.Controls.Add(this.txtToolToConvertKey);
			this.Controls.Add(this.cboDestinationType);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogConvertTool";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tool Type Conversion";
			this.Load += new System.EventHandler(this.CustomizeDialogConvertTool_Load);
			this.ResumeLayout(false);

		}
		#endregion //Windows Codegeneration		
		
		#region Event Handlers
		/// <summary>
		/// Runs when the form loads; every list is built here rather than in the constructor.
		/// </summary>
		void CustomizeDialogConvertTool_Load(object sender, System.EventArgs e)
		{
			if ( this.toolToConvert == null )
				return;

			this.txtToolToConvertKey.Text = this.toolToConvert.Key;

			// When the manager hides built-in tool types, the destination list offers only custom
			// types; the current-type list always shows all types so the tool's own type can be
			// selected.
			bool excludeStockTypes = ! this.toolToConvert.ToolbarsManager.ShowBuiltInToolTypesInCustomizer;

			// The current type list holds every type with this tool's type selected; the
			// destination list (filled below) leaves that type out, so a tool cannot be converted
			// to its own type.
			InitializeToolTypeList( this.cboToolToConvertType, null, this.toolToConvert, false);

			// Initialize the instances of the specified tool we want to convert
			//
			this.lvwToolInstances.Items.Clear();

			foreach ( ToolBase tool in this.toolToConvert.SharedProps.ToolInstances )
			{
				ListViewItem lvwItem = new ListViewItem();

				// Skip the tools owned by non-root menus and the items stored in the
				// bumped tools toolbar
				//
				if ( tool.OwnerIsMenuInternal && ! tool.OwningMenuInternal.IsRootTool )
					continue;

				if ( tool.OwnerIsToolbarInternal && tool.OwningToolbarInternal.IsBumpedToolsToolbar )
					continue;
				
				// Owner text comes from localized format strings with the owning menu or toolbar
				// key, or the owner's type name; instances with no owner are left out of the list.
				if ( tool.OwnerIsMenuInternal )
					lvwItem.Text = string.Format( SR.GetString("ConvertToolDlg_OwnerDescriptionMenu"), tool.OwningMenuInternal.Key ) ;
				else if ( tool.OwnerIsToolbarInternal )
					lvwItem.Text = string.Format( SR.GetString("ConvertToolDlg_OwnerDescriptionToolbar"), tool.OwningToolbarInternal.Key );
				else if ( tool.OwnerIsNull )
					continue;
				else 
					lvwItem.Text = string.Format( SR.GetString("ConvertToolDlg_OwnerDescriptionOther"), tool.OwnerInternal.GetType().Name );

				lvwItem.SubItems.Add( tool.Index.ToString( ) );
				
				// The tool is kept on the item so the selection handler can inspect each
				// instance's owner.
				lvwItem.Tag = tool;

				this.lvwToolInstances.Items.Add( lvwItem );
			}

			// Filled after the instances, so selecting the default destination type checks them.
			InitializeToolTypeList( this.cboDestinationType, this.toolToConvert, null, excludeStockTypes);

			// OK stays disabled when no destination type survives the filtering, for example when
			// the tool's own type is the only custom type.
			this.btnOk.Enabled = this.cboDestinationType.Items.Count > 0;
		}

		/// <summary>
		/// Skips null definitions, the task pane tool ID and TaskPaneTool subclasses; when
		/// excludeStockTypes is set it keeps only custom types, and it leaves out toolToExclude's
		/// type. The item matching defaultTool's type becomes the selection, and the first item is
		/// selected otherwise.
		/// </summary>
		static void InitializeToolTypeList( ComboBox combo, ToolBase toolToExclude, ToolBase defaultTool, bool excludeStockTypes )
		{
			combo.Items.Clear( );

			IDictionaryEnumerator enumerator = UltraToolbarsManager.ToolTypes.GetEnumerator( );
			object defaultValue = null;
			while ( enumerator.MoveNext( ) )
			{
				ToolDefinition toolDefinition = UltraToolbarsManager.ToolTypes[ enumerator.Key ] as ToolDefinition;

				if ( null == toolDefinition )
					continue;
				if ( toolDefinition.ToolID == UltraToolbarsManager.TASKPANE_TOOLID )
					continue;

				ToolPlacementInfo toolProviderItem = DesignerUtilities.GetPlacementInfo( toolDefinition ); 
				
				if ( toolProviderItem.ToolType.IsSubclassOf( typeof( TaskPaneTool ) ) )
					continue;

				// Add all the non built-in types first
				//
				if ( ! excludeStockTypes || toolDefinition.IsCustom )
				{
					if ( null == toolToExclude || !DesignerUtilities.IsSameToolType( toolToExclude, toolDefinition ) )
					{
						combo.Items.Add( toolDefinition );

						if ( null != defaultTool && DesignerUtilities.IsSameToolType( defaultTool, toolDefinition ) )
							defaultValue = toolDefinition;
					}
				}

			}

			if ( combo.Items.Count > 0 )
			{
				// Sorting is enabled after all items are added, and the selection is made by item
				// rather than by index, so reordering does not pick the wrong entry.
				combo.Sorted = true;
			}

			combo.SelectedItem = defaultValue;

			// When no default matched (defaultTool is null or its type was excluded), the first
			// sorted entry is selected, so a non-empty list always has a selection.
			if ( -1 == combo.SelectedIndex && combo.Items.Count > 0 )
				combo.SelectedIndex = 0;
		}


		/// <summary>
		/// btnOk's DialogResult is OK, so the dialog closes after this handler; a null selection
		/// makes ConvertToolType return without changes.
		/// </summary>
		void btnOk_Click(object sender, System.EventArgs e)
		{

			CustomizeDialogConvertTool.ConvertToolType( this.toolToConvert, this.cboDestinationType.SelectedItem as ToolDefinition);
			
		}

		void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion //Event Handlers

		#region Tool Conversion Methods

		// This method converts a tool to another tool type.
		// This method doesn't check for invalid conversion scenarios.
		//
		/// <summary>
		/// Converts the specified tool from one type to another
		/// </summary>
		/// <param name="toolToConvert">Tool to convert</param>
		/// <param name="toolDefinition">New <see cref="ToolDefinition"/> where we will replace the tool with</param>
		public static void ConvertToolType( ToolBase toolToConvert, ToolDefinition toolDefinition )
		{
			UltraToolbarsManager ultraManager = toolToConvert.ToolbarsManager;
			ToolBase toolRoot = toolToConvert.SharedProps.RootTool;

			if ( null == toolDefinition || null == toolRoot )
				return;

			string oldKey = toolRoot.Key;

			// First create another tool with a different key
			//
			string newKey = Guid.NewGuid().ToString();
            // A fresh GUID key keeps the new tool from clashing with the old key while both are in
            // the manager's Tools collection.
            ToolBase toolNew = toolDefinition.ToolProvider.CreateToolInstance( toolDefinition.ToolID, newKey );


			// BeginUpdate is paired with EndUpdate in the finally block, so updates resume even if
			// a step throws.
			ultraManager.BeginUpdate();

			try
			{
				ultraManager.Tools.Add( toolNew );

				// Settings come from the root tool; each placed instance then copies its own
				// settings in the loop below.
				toolNew.CopyToolSettings( toolRoot );

				// Now go loop through all the tool items and change them to use the new
				// tool instance
				ToolEnumerator enumerator = toolRoot.SharedProps.ToolInstances.GetEnumerator();

				while ( enumerator.MoveNext() )
				{
					ToolBase nextTool = enumerator.Current;
					// The root is skipped because toolNew already replaces it in the manager's
					// Tools collection.
					if ( nextTool.IsRootTool )
						continue;

					// Skip the tools owned by non-root menus and the items stored in the bumped tools toolbar
					//
					if ( ( nextTool.OwnerIsMenuInternal &&  ! nextTool.OwningMenuInternal.IsRootTool )
						|| ( nextTool.OwnerIsToolbarInternal && nextTool.OwningToolbarInternal.IsBumpedToolsToolbar ) )
						continue;

					
					// First add the new tool instance to the same collection as the old one
					// and then set the properties of what was copied over from the old instance
					// to the new one
					if ( null != nextTool.ParentCollection )
					{
						ToolsCollection coll = nextTool.ParentCollection as ToolsCollection;
						
						// The new tool instance is inserted in the position right after the old
						// instance and then the properties are copied over from the old tool.
						//
						if ( nextTool.ParentCollection is ToolsCollection )
						{
							// The new instance refers to the new root by newKey and sits right
							// after the old instance; the old instance is not touched here.
							ToolBase newToolInstance = coll.InsertTool( nextTool.Index + 1, newKey );
							newToolInstance.CopyToolSettings( nextTool );
						}
					}
				}
		
				// The old root is removed before the rename below, so the old key is given to
				// toolNew only after the old root is gone.
				ultraManager.Tools.Remove( toolRoot );

				// Finally set the key of the new tool instance to the old tool's key so there
				// is no side effect on the old code. 
				//
				toolNew.Key = oldKey;
			}
			finally
			{
				ultraManager.EndUpdate();
			}
		}

		#endregion //Tool Conversion Methods

		#region Converter Methods & Tester Methods

		/// <summary>
		/// Re-checks the listed instances each time the destination type changes. Checking is on
		/// when a task pane is involved, and off when the new type derives from the current type or
		/// has the same four visibility flags.
		/// </summary>
		private void cboDestinationType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ToolDefinition definition = cboDestinationType.SelectedItem as ToolDefinition;
			ToolPlacementInfo placement = DesignerUtilities.GetPlacementInfo( definition );

			bool verifyTools = true;

            if (placement.ToolId == UltraToolbarsManager.TASKPANE_TOOLID || this.toolToConvert is TaskPaneTool)
                verifyTools = true;
            else if (placement.ToolType.IsSubclassOf(this.toolToConvert.GetType()))
                verifyTools = false;
            else if (
				placement.IsVisibleOnMenus == this.toolToConvert.IsVisibleOnMenus &&
				placement.IsVisibleOnToolbars == this.toolToConvert.IsVisibleOnToolbars &&
				placement.IsVisibleOnVerticalToolbars == this.toolToConvert.IsVisibleOnVerticalToolbars &&
				placement.IsVisibleOnRibbonGroup == this.toolToConvert.IsVisibleOnRibbonGroup )
                verifyTools = false;


			lvwToolInstances.BeginUpdate();

			bool showError = false;
			foreach ( ListViewItem tempItem in lvwToolInstances.Items )
			{
				bool isVisible = true;

				if ( verifyTools )
				{
					ToolBase tempTool = tempItem.Tag as ToolBase;

					// Order matters: a menu-owned instance passes only if the new type shows on
					// menus; otherwise a ribbon group owner, then vertical arrangement, then a
					// toolbar owner decide, and anything else fails.
					if ( placement.IsVisibleOnMenus &&
						( tempTool.OwnerIsMenuInternal || tempTool.OwnerIsApplicationMenuArea ) )
						isVisible = placement.IsVisibleOnMenus;
					else if ( tempTool.OwnerIsRibbonGroup && placement.IsVisibleOnRibbonGroup )
						isVisible = true;
					else if ( tempTool.IsArrangedVertically )
						isVisible = placement.IsVisibleOnVerticalToolbars;
					else if ( tempTool.OwnerIsToolbarInternal )
						isVisible = placement.IsVisibleOnToolbars;
					else
						isVisible = false;
				}

				if ( isVisible )
				{
					// Index -1 shows no state image; index 0 from ilStateImages marks an instance
					// that would not be visible.
					tempItem.ImageIndex = -1;
				}
				else
				{
					tempItem.ImageIndex = 0;
					showError = true;
				}
			}
			lvwToolInstances.EndUpdate();

			if ( showError )
			{
				// The message names the first false flag in the order menus, toolbars, vertical
				// toolbars, ribbon group; if all are true it stays null, and SetError with null
				// shows no message.
				string errorMessage = null;

				if ( !placement.IsVisibleOnMenus )
					errorMessage = SR.GetString( "ConvertToolDlg_NotVisibleOnMenus" );
				else if ( !placement.IsVisibleOnToolbars )
					errorMessage = SR.GetString( "ConvertToolDlg_NotVisibleOnToolbars" );
				else if ( !placement.IsVisibleOnVerticalToolbars )
					errorMessage = SR.GetString( "ConvertToolDlg_NotVisibleOnVertToolbars" );
				else if ( !placement.IsVisibleOnRibbonGroup )
					errorMessage = SR.GetString( "ConvertToolDlg_NotVisibleOnRibbonGroup" );

				errorProvider1.SetError( this.cboDestinationType, errorMessage );
			}
			else
			{
				errorProvider1.SetError( this.cboDestinationType, null );
			}
		}
		#endregion //Converter Methods & Tester Methods

		#region InitializeDialogStrings

		/// <summary>
		/// Replaces the designer's default texts with localized resource strings; the constructor
		/// calls it after InitializeComponent has created the controls.
		/// </summary>
		private void InitializeDialogStrings( )
		{
			this.lblNewToolType.Text = SR.GetString("ConvertToolDlg_NewToolType");
			this.lblCurrentToolType.Text = SR.GetString("ConvertToolDlg_CurrentToolType");
			this.lblToolKey.Text = SR.GetString("ConvertToolDlg_ToolKey");
			this.lblInstances.Text = SR.GetString("ConvertToolDlg_ToolInstances");
			this.lvwColumnOwner.Text = SR.GetString("ConvertToolDlg_OwnerColumn");
			this.lvwColumnIndex.Text = SR.GetString("ConvertToolDlg_IndexColumn");
			this.Text = SR.GetString("ConvertToolDlg_Title");
			this.btnCancel.Text = SR.GetString("ConvertToolDlg_Cancel");
			this.btnOk.Text = SR.GetString("ConvertToolDlg_OK");
		}

		#endregion // InitializeDialogStrings
    }
}
