/*
 * A user control shows an object's nested property values as a tree on the left and edits the
 * selected node's value in a property grid on the right. InitializeControl hands the object to
 * InitializeProperties, which walks properties and collection items recursively through
 * AddPropertiesToTree and stores each value in its node's Tag. Selecting a node puts that Tag into
 * the grid. The "Modified Only" toggle rebuilds the tree from DirtyObjectTypeDescriptorAdapter
 * wrappers, which expose only properties that would be serialized. Splitter width, tree visibility
 * and the grid's toolbar and description flags are read from the current user's registry at
 * construction and written back by SaveState.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{	
	/// <summary>
	/// A property page to show properties of an object that are one-level deep.
	/// </summary>
	[ToolboxItem( false )]
	[ComVisible( false )]
	public class UltraObjectPropertiesPage : UltraPropertyPageBase
	{
		/// <summary>
		/// Class which prevents the given control from getting and mouse or keyboard focus.
		/// </summary>
		[ToolboxItem( false )]
		private class CloseButton : Button
		{
			#region Constructor
			/// <summary>
			/// Turning off the Selectable style keeps the button from taking focus when clicked, so
			/// focus stays in the tree or grid.
			/// </summary>
			public CloseButton()
			{
				SetStyle( ControlStyles.Selectable, false );
			}
			#endregion Constructor

			#region Base overrides

			/// <summary>
			/// Suppresses the focus rectangle, which the button would otherwise draw.
			/// </summary>
			protected override bool ShowFocusCues { get { return false; } }

			#endregion Base overrides
		}

		#region Private members
		/// <summary>
		/// Subkey under HKEY_CURRENT_USER that holds SplitPosition, ObjectTree, ShowToolbar and
		/// ShowDescription; it is written by SaveSettingsToRegistry and read by
		/// ApplySettingsFromRegistry.
		/// </summary>
		private const string					REG_KEY						= "Software\\Infragistics\\Shared\\CustomPropertyPage";

		private ContextMenu						PropertyGridContextMenu;
		private MenuItem						menuItemReset;
		private MenuItem						menuItemSeparator;
		private MenuItem						menuItemShowToolBar;
		private MenuItem						menuItemShowDescription;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar	toolBarMain;
		private System.Windows.Forms.TreeView	treeViewObjects;
		private System.Windows.Forms.Label		labelObjects;
		private UltraPropPagePropertyGrid	propertyGridObject;
		/// <summary>
		/// The object the tree was last built from, set by InitializeProperties even when null; in
		/// modified-only mode it can be an adapter. Refresh and hiding the tree both show it again.
		/// </summary>
		private object							baseObject;
		private CloseButton						buttonCloseObjects;
		private Panel							panelObjects;
		private Panel							panelObjectsTitle;
		private Splitter						splitterVert;
		/// <summary>
		/// When true, InitializeProperties adds a root node for the object itself and puts its
		/// properties under that node; when false, the properties become the top-level nodes.
		/// </summary>
		private bool							includeBaseObject			= true;
		private System.Windows.Forms.ImageList	imageListToolbar;
		private System.Windows.Forms.ToolBarButton toolBarButtonObject;
		private System.Windows.Forms.ToolBarButton toolBarButtonRefresh;
		private System.Windows.Forms.ToolBarButton toolBarButtonDirty;
		#endregion //Private members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the UltraObjectPropertiesPage class.
		/// </summary>
		public UltraObjectPropertiesPage( )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set Local implemented properties
			this.menuItemReset.Text					= SR.GetString( "CustomPropertiesPageMenuReset");
			this.menuItemShowDescription.Text		= SR.GetString( "CustomPropertiesPageMenuShowDescription");
			this.menuItemShowToolBar.Text			= SR.GetString( "CustomPropertiesPageMenuShowToolBar");
			this.toolBarButtonObject.Text			= SR.GetString( "CustomPropertiesPageToolBarObject");
			this.toolBarButtonRefresh.Text			= SR.GetString( "CustomPropertiesPageToolBarRefresh");
			this.labelObjects.Text					= SR.GetString( "CustomPropertiesPageLabelObjects");
			this.toolBarButtonDirty.Text			= SR.GetString( "CustomPropertiesPageToolBarModifiedOnly");

			// The resource is optional and is applied only when it is a Size; otherwise the
			// toolbar keeps its designer button size.
			object	buttonSize = SR.GetObject( "CustomPropertiesPageToolbarButtonSize");
			if ( buttonSize != null && buttonSize is Size )
				this.toolBarMain.ButtonSize					= (Size)buttonSize;

			// apply user settings that are stored in the registry
			this.ApplySettingsFromRegistry();
		}
		/// <summary>
		/// Chaining to the default constructor builds the controls, loads the strings and applies
		/// the registry settings before the object is loaded.
		/// </summary>
		public UltraObjectPropertiesPage( object obj ) : this()
		{
			this.InitializeControl( obj );
		}
		#endregion //Constructor
		#region Destructor
		/// <summary>
		/// The grid's selection, context menu and change handler are cleared before the menu items
		/// are disposed; the components container disposes the image list.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( this.propertyGridObject != null )
				{
					this.propertyGridObject.SelectedObject	= null;
					this.propertyGridObject.SelectedObjects	= null;
					this.propertyGridObject.ContextMenu		= null;
					this.propertyGridObject.PropertyValueChanged -= new PropertyValueChangedEventHandler( this.propertyGridObject_PropertyValueChanged );

				}
				if ( this.menuItemReset != null )
				{
					this.menuItemReset.Click -= new EventHandler(this.menuItemReset_Click);
					this.menuItemReset.Dispose();
					this.menuItemReset = null;
				}

				if ( this.menuItemSeparator != null )
				{
					this.menuItemSeparator.Dispose();
					this.menuItemSeparator = null;
				}
				if ( this.menuItemShowToolBar != null )
				{
					this.menuItemShowToolBar.Click -= new EventHandler(this.menuItemShowToolBar_Click);
					this.menuItemShowToolBar.Dispose();
					this.menuItemShowToolBar = null;
				}
				if ( this.menuItemShowDescription != null )
				{
					this.menuItemShowDescription.Click -= new EventHandler(this.menuItemShowDescription_Click);
					this.menuItemShowDescription.Dispose();
					this.menuItemShowDescription = null;
				}
				if ( this.PropertyGridContextMenu != null )
				{
					this.PropertyGridContextMenu.Dispose();
					this.PropertyGridContextMenu.Popup -= new EventHandler(this.PropertyGridContextMenu_Popup);
					this.PropertyGridContextMenu = null;
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion //Destructor

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UltraObjectPropertiesPage));
			this.PropertyGridContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemReset = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.menuItemShowToolBar = new System.Windows.Forms.MenuItem();
			this.menuItemShowDescription = new System.Windows.Forms.MenuItem();
			this.toolBarMain = new System.Windows.Forms.ToolBar();
			this.toolBarButtonObject = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonRefresh = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonDirty = new System.Windows.Forms.ToolBarButton();
			this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
			this.panelObjects = new System.Windows.Forms.Panel();
			this.treeViewObjects = new System.Windows.Forms.TreeView();
			this.panelObjectsTitle = new System.Windows.Forms.Panel();
			this.buttonCloseObjects = new Infragistics.Shared.UltraObjectPropertiesPage.CloseButton();
			this.labelObjects = new System.Windows.Forms.Label();
			this.splitterVert = new System.Windows.Forms.Splitter();
			this.propertyGridObject = new Infragistics.Shared.UltraPropPagePropertyGrid();
			this.panelObjects.SuspendLayout();
			this.panelObjectsTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// PropertyGridContextMenu
			// 
			this.PropertyGridContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.menuItemReset,
																									this.menuItemSeparator,
																									this.menuItemShowToolBar,
																									this.menuItemShowDescription});
			this.PropertyGridContextMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.PropertyGridContextMenu.Popup += new System.EventHandler(this.PropertyGridContextMenu_Popup);
			// 
			// menuItemReset
			// 
			this.menuItemReset.Enabled = false;
			this.menuItemReset.Index = 0;
			this.menuItemReset.Text = "Reset";
			this.menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
			// 
			// menuItemSeparator
			// 
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			// 
			// menuItemShowToolBar
			// 
			this.menuItemShowToolBar.Checked = true;
			this.menuItemShowToolBar.Index = 2;
			this.menuItemShowToolBar.Text = "Show ToolBar";
			this.menuItemShowToolBar.Click += new System.EventHandler(this.menuItemShowToolBar_Click);
			// 
			// menuItemShowDescription
			// 
			this.menuItemShowDescription.Index = 3;
			this.menuItemShowDescription.Text = "Show Description";
			this.menuItemShowDescription.Click += new System.EventHandler(this.menuItemShowDescription_Click);
			// 
			// toolBarMain
			// 
			this.toolBarMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.toolBarButtonObject,
																							this.toolBarButtonRefresh,
																							this.toolBarButtonDirty});
			this.toolBarMain.DropDownArrows = true;
			this.toolBarMain.ImageList = this.imageListToolbar;
			this.toolBarMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.toolBarMain.Name = "toolBarMain";
			this.toolBarMain.ShowToolTips = true;
			this.toolBarMain.Size = new System.Drawing.Size(380, 25);
			this.toolBarMain.TabIndex = 9;
			this.toolBarMain.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
			// 
			// toolBarButtonObject
			// 
			this.toolBarButtonObject.ImageIndex = 0;
			this.toolBarButtonObject.Pushed = true;
			this.toolBarButtonObject.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButtonObject.Text = "Objects";
			// 
			// toolBarButtonRefresh
			// 
			this.toolBarButtonRefresh.ImageIndex = 1;
			this.toolBarButtonRefresh.Text = "Refresh";
			// 
			// toolBarButtonDirty
			// 
			this.toolBarButtonDirty.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButtonDirty.Text = "Modified Only";
			// 
			// imageListToolbar
			// 
			this.imageListToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageListToolbar.ImageSize = new System.Drawing.Size(16, 16);
			this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
			this.imageListToolbar.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// panelObjects
			// 
			this.panelObjects.Controls.Add(this.treeViewObjects);
			this.panelObjects.Controls.Add(this.panelObjectsTitle);
			this.panelObjects.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelObjects.Location = new System.Drawing.Point(0, 25);
			this.panelObjects.Name = "panelObjects";
			this.panelObjects.Size = new System.Drawing.Size(184, 383);
			this.panelObjects.TabIndex = 10;
			// 
			// treeViewObjects
			// 
			this.treeViewObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewObjects.FullRowSelect = true;
			this.treeViewObjects.HideSelection = false;
			this.treeViewObjects.ImageIndex = -1;
			this.treeViewObjects.Indent = 19;
			this.treeViewObjects.Location = new System.Drawing.Point(0, 22);
			this.treeViewObjects.Name = "treeViewObjects";
			this.treeViewObjects.PathSeparator = ".";
			this.treeViewObjects.SelectedImageIndex = -1;
			this.treeViewObjects.Size = new System.Drawing.Size(184, 361);
			this.treeViewObjects.TabIndex = 7;
			this.treeViewObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewObjects_AfterSelect);
			// 
			// panelObjectsTitle
			// 
			this.panelObjectsTitle.Controls.Add(this.buttonCloseObjects);
			this.panelObjectsTitle.Controls.Add(this.labelObjects);
			this.panelObjectsTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelObjectsTitle.Name = "panelObjectsTitle";
			this.panelObjectsTitle.Size = new System.Drawing.Size(184, 22);
			this.panelObjectsTitle.TabIndex = 0;
			// 
			// buttonCloseObjects
			// 
			this.buttonCloseObjects.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCloseObjects.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCloseObjects.Font = new System.Drawing.Font("Marlett", 7F);
			this.buttonCloseObjects.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.buttonCloseObjects.Location = new System.Drawing.Point(166, 4);
			this.buttonCloseObjects.Name = "buttonCloseObjects";
			this.buttonCloseObjects.Size = new System.Drawing.Size(16, 16);
			this.buttonCloseObjects.TabIndex = 14;
			this.buttonCloseObjects.Text = "r";
			this.buttonCloseObjects.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonCloseObjects.Click += new System.EventHandler(this.buttonCloseObjects_Click);
			// 
			// labelObjects
			// 
			this.labelObjects.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.labelObjects.BackColor = System.Drawing.Color.Transparent;
			this.labelObjects.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelObjects.Location = new System.Drawing.Point(4, 4);
			this.labelObjects.Name = "labelObjects";
			this.labelObjects.Size = new System.Drawing.Size(160, 16);
			this.labelObjects.TabIndex = 1;
			this.labelObjects.Text = "Objects";
			// 
			// splitterVert
			// 
			this.splitterVert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.splitterVert.Location = new System.Drawing.Point(184, 25);
			this.splitterVert.Name = "splitterVert";
			this.splitterVert.Size = new System.Drawing.Size(4, 383);
			this.splitterVert.TabIndex = 11;
			this.splitterVert.TabStop = false;
			// 
			// propertyGridObject
			// 
			this.propertyGridObject.CommandsVisibleIfAvailable = false;
			this.propertyGridObject.ContextMenu = this.PropertyGridContextMenu;
			this.propertyGridObject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridObject.HelpVisible = false;
			this.propertyGridObject.LargeButtons = false;
			this.propertyGridObject.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGridObject.Location = new System.Drawing.Point(188, 25);
			this.propertyGridObject.Name = "propertyGridObject";
			this.propertyGridObject.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.propertyGridObject.Size = new System.Drawing.Size(192, 383);
			this.propertyGridObject.TabIndex = 12;
			this.propertyGridObject.Text = "propertyGrid1";
			this.propertyGridObject.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGridObject.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// UltraObjectPropertiesPage
			// 
			this.Controls.Add(this.propertyGridObject);
			this.Controls.Add(this.splitterVert);
			this.Controls.Add(this.panelObjects);
			this.Controls.Add(this.toolBarMain);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "UltraObjectPropertiesPage";
			this.Size = new System.Drawing.Size(380, 408);
			this.panelObjects.ResumeLayout(false);
			this.panelObjectsTitle.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion //Designer generated code

		#region Menu Items
		/// <summary>
		/// Flips the check mark and copies it to the grid's toolbar; SaveSettingsToRegistry later
		/// persists the checked state.
		/// </summary>
		private void menuItemShowToolBar_Click(object sender, System.EventArgs e)
		{
			this.menuItemShowToolBar.Checked	= !this.menuItemShowToolBar.Checked;

			this.propertyGridObject.ToolbarVisible				= this.menuItemShowToolBar.Checked;
		}

		/// <summary>
		/// Same pattern as the toolbar item, driving the grid's description pane.
		/// </summary>
		private void menuItemShowDescription_Click(object sender, System.EventArgs e)
		{
			this.menuItemShowDescription.Checked	= !this.menuItemShowDescription.Checked;

			this.propertyGridObject.HelpVisible					= this.menuItemShowDescription.Checked;
		}

		/// <summary>
		/// Recomputed every time the menu opens, so Reset is enabled only for the property selected
		/// at that moment.
		/// </summary>
		private void PropertyGridContextMenu_Popup(object sender, System.EventArgs e)
		{	
			this.menuItemReset.Enabled				= CanResetSelectedItems( this.propertyGridObject );
		}

		private void menuItemReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				// reset the selected property of the selected object
				this.propertyGridObject.ResetSelectedPropertyWithEvents();
			}
			catch (Exception ex)
			{
				// Walks down to the innermost exception so the message box shows the root cause
				// rather than a wrapper's message.
				string				msg				= ex.Message;
				while ( ex.InnerException != null )
				{
					msg = ex.InnerException.Message;
					ex = ex.InnerException;
				}
				
				MessageBox.Show( this.FindForm( ), msg, SR.GetString( "PropertySetErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Returns true only if the selected property can be reset on every selected object. For a
		/// nested grid item the parent item's value is tested instead of the selected object. An
		/// InvalidCastException makes the whole answer false, but any other exception is swallowed
		/// and that object counts as resettable. Example: with two selected objects where the
		/// second reports CanResetValue false, the loop returns false on the second pass.
		/// </summary>
		private static bool CanResetSelectedItems( PropertyGrid propGrid)
		{
			if ( propGrid == null )
				return false;
			if ( propGrid.SelectedObjects == null || propGrid.SelectedObjects.Length == 0 || propGrid.SelectedGridItem == null )
				return false;

			foreach(object obj in propGrid.SelectedObjects)
			{
				try
				{
					GridItem	gridItem		= propGrid.SelectedGridItem;

					if ( gridItem.Parent != null )
					{
						if(gridItem.PropertyDescriptor.CanResetValue(gridItem.Parent.Value)== false)
							return false;
					}
					else
					{
						if(gridItem.PropertyDescriptor.CanResetValue(obj) == false)
							return false;
					}
				}
				catch(InvalidCastException)	{ return false; }
				catch(Exception) {}
			}

			return true;
		}
		#endregion Menu Items

		#region Public Properties

		/// <summary>
		/// Read only by InitializeProperties, so a change takes effect on the next rebuild or
		/// refresh.
		/// </summary>
		public bool IncludeBaseObject { get { return this.includeBaseObject; } set { this.includeBaseObject = value; } }

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Clears the tree, records obj as baseObject, then builds the nodes. Selecting the first
		/// node raises AfterSelect, which moves that node's Tag into the grid.
		/// </summary>
		private void InitializeProperties( object obj )
		{     
			this.treeViewObjects.Nodes.Clear();
			this.baseObject = obj;

			if ( obj == null )
				return;

			// Uses the wrapped component's type so the root label shows the real type name, not
			// the adapter's.
			Type			type			= UltraObjectPropertiesPage.GetUnderlyingType(obj);
			TreeNode		root			= null;
			
			if ( this.includeBaseObject )
			{
				root		= this.treeViewObjects.Nodes.Add( type.Name );
				root.Tag	= obj;
			}

            this.AddPropertiesToTree(root != null ? root.Nodes : this.treeViewObjects.Nodes, obj, null);

			// select first node in tree if any
			if ( this.treeViewObjects.Nodes.Count > 0 )
			{
				this.treeViewObjects.SelectedNode= this.treeViewObjects.Nodes[0];
				this.treeViewObjects.Nodes[0].Expand();
			}
		}
		/// <summary>
		/// Adds one node per displayable property of obj and recurses into their values. A caller
		/// can pass the property's own converter; when it is null, the converter is looked up from
		/// obj. Nothing is added if the converter reports no property support or returns no
		/// properties. Descriptors are sorted by name, so siblings appear alphabetically.
		/// </summary>
		private void AddPropertiesToTree(TreeNodeCollection nodes, object obj, TypeConverter converter)
        {
			if ( obj == null || nodes == null )
				return;

			if (converter == null)
				converter = TypeDescriptor.GetConverter( obj );

			if (converter != null)
			{
				if ( !converter.GetPropertiesSupported() ) 
					return;

				PropertyDescriptorCollection propCol = converter.GetProperties( obj );
				if( propCol == null || propCol.Count < 1 )
					return;

				// copy to array
				PropertyDescriptor[] propDescriptors = new PropertyDescriptor[ propCol.Count ];
				propCol.CopyTo(  propDescriptors, 0 );

				//	sort alphabetically
				if ( propCol.Count > 1)
					TypeDescriptor.SortDescriptorArray( propDescriptors );

				// iterate over properties and
				foreach( PropertyDescriptor propDesc in propDescriptors)
				{
					TreeNode treeNode = null;
					try
					{
						// The type filter runs before GetValue, so getters of excluded types such
						// as string, Font or components are never called.
						if ( !IsUsableType(propDesc.PropertyType)) continue;							
		
						// get its value
						object propertyValue		= propDesc.GetValue(obj);
						// The unwrapped value is used only for the null and empty-collection test;
						// the Tag keeps the possibly wrapped value so the grid shows the adapter's
						// filtered view.
						object propertyValueU		= UltraObjectPropertiesPage.GetUnderlyingObject(propertyValue);

						// skip objects whose underlying objects are 'null' or empty collections
						if ( propertyValueU == null || (propertyValueU is System.Collections.ICollection && ((System.Collections.ICollection)propertyValueU).Count == 0 )) continue;
						
						// add prop name to the tree		
						treeNode = new TreeNode(propDesc.DisplayName);
						// The node is attached before recursing so IsRecursive can walk its
						// ancestors; if anything later throws, the catch below removes it again.
						nodes.Add(treeNode);

						// store the propertyvalue in tag
						treeNode.Tag = propertyValue;


						// Try to get a converter from the property's current value.  Many properties are declared as some 
						// base type, we want to find the converter for the actual type of this property
						System.ComponentModel.TypeConverter	propConverter		= propDesc.Converter; 

						// Falls back to the value's own converter when the descriptor supplies
						// none.
						if (propConverter == null )
							propConverter = TypeDescriptor.GetConverter(propertyValue);

						// If the converter indicates that the current proeprty value provides sub properties then recurse
						if (propConverter == null || propConverter.GetPropertiesSupported())
						{
							// prevent circular references
							if ( !IsRecursive(treeNode, propertyValue) )
							{
								// A null converter also recurses here; the callee then looks one
								// up from the value.
								this.AddPropertiesToTree(treeNode.Nodes, propertyValue, propConverter);
							}
						}
						else
						{
							// Unwrap this since we will check to see if it is an IEnumerable below
							propertyValue	= UltraObjectPropertiesPage.GetUnderlyingObject(propertyValue);

							// Foollow IEnumerable, but this is *not* recursive (so it won't be added to the recursion checking list)
							if ( propertyValue is System.Collections.IEnumerable )
							{
								// Collection branch: only items of usable types get child nodes,
								// and the index counts only those, so in a list of a string
								// followed by an object, the object is shown as "0". If no item
								// qualifies, the collection's node is removed.
								System.Collections.IEnumerable		enumerableValue		= propertyValue as System.Collections.IEnumerable;
								int									collectionItemIndex	= 0;

								foreach( object collectionItem in enumerableValue )
								{
									// skip elements that are string or primitive like
									if (collectionItem != null && IsUsableType(collectionItem.GetType()))
									{
										// mark as collection element
										StringBuilder	sb				= new StringBuilder ( 3 );
										// Label is the index, plus " - " and the item's ToString
										// text unless that text is empty or equals the index.
										// Example: index 2 with text "Column1" gives "2 -
										// Column1"; text "2" gives just "2".
										string			indexString		= collectionItemIndex.ToString();
										
										// append index
										sb.Append( indexString );
										
										// append item text
										string			collectionItemText		= collectionItem.ToString(); 										
										if ( collectionItemText.Length > 0 && collectionItemText != indexString )
										{
											sb.Append( " - " );
											sb.Append( collectionItemText );
										}

										// create a new node 
										TreeNode	newNode			= new TreeNode( sb.ToString() );

										// If the dirty flag is set, wrap in a value
										// that marks types whose values have been changed.
										object		newItem			= collectionItem;
										// Items come from the unwrapped collection, so in
										// modified-only mode they must be wrapped here to keep
										// filtering below this point.
										if(this.toolBarButtonDirty.Pushed)
										{
											newItem = new DirtyObjectTypeDescriptorAdapter(newItem);
										}

										// assign object to tag
										newNode.Tag		= newItem;

										// add the new node to the tree
										treeNode.Nodes.Add( newNode );

										// avoid circular references
										if ( !IsRecursive(newNode, newItem) )
										{
											// Passing null lets the callee take the converter from
											// the item itself.
											this.AddPropertiesToTree(newNode.Nodes, newItem, null);
										}

										collectionItemIndex ++;
									}
								}

								// Remove this node since there are no properties to display.
								if ( treeNode.Nodes.Count == 0 )
									treeNode.Remove( );
							}
						}
					}
					catch(Exception)
					{
						// A property that fails anywhere drops only its own node; the loop
						// continues with the next property.
						if ( treeNode != null )
							treeNode.Remove();
					}
				}
			}
		}
		/// <summary>
		/// Decides whether a property type can become a tree node. Only reference types pass.
		/// Component subclasses are rejected unless one of their base types has the web Style full
		/// name. A fixed set of framework types, including string, object, Type, Font and image
		/// types, and four types matched by full name are also rejected.
		/// </summary>
		private static bool IsUsableType( Type propType )
		{
				// anything other than class or value types we can't check
				if ( !propType.IsClass || propType.IsValueType )
					return false;

				// Special cases (Components cannot be displayed)
				if ( propType.IsSubclassOf( typeof(System.ComponentModel.Component) ) )
				{
					// Check to see if it is System.Web.UI.WebControls.Style
					if ( UltraObjectPropertiesPage.IsTypeOf( "System.Web.UI.WebControls.Style",propType ) )
						return true;
					return false;
				}

				else if ( propType == typeof(string ) ||
							propType == typeof(System.Windows.Forms.ControlBindingsCollection  ) ||
							propType == typeof(System.Drawing.Image  ) ||
							propType == typeof(System.Drawing.Bitmap  ) ||
							propType == typeof(System.Drawing.Icon  ) ||
							propType == typeof(System.Windows.Forms.Cursor  ) ||
							propType == typeof(object  ) || 
							propType == typeof(System.Type  ) || 
							propType == typeof(System.Drawing.Font  ) )
					return false;

				// Compared by full name, so these types need no assembly reference here.
				string	fullName	= propType.FullName;
				if ( fullName == "Infragistics.Win.ImageBackgroundStretchMargins" ||
					 fullName == "Infragistics.Win.FontData" ||
					 fullName == "Microsoft.VisualStudio.Configuration.ComponentSettings" || 
					 fullName == "Microsoft.VisualStudio.Windows.Forms.ConfigBindings")
					return false;

				return true;
		}
		/// <summary>
		/// Matches by full name on the type itself and then on each base type in turn; returns
		/// false once the chain ends without a match.
		/// </summary>
		private static bool IsTypeOf( string fullTypeName, Type type )
		{
			if ( type.FullName == fullTypeName )
				return true;

			if ( type.BaseType != null  )
				return UltraObjectPropertiesPage.IsTypeOf( fullTypeName, type.BaseType );
			return false;
		}
		/// <summary>
		/// Reports whether objValue already appears in the Tag of any ancestor of node, using
		/// Equals; the node's own Tag is not compared. A null value counts as recursive, so nothing
		/// is expanded under it.
		/// </summary>
		private static bool IsRecursive(TreeNode node, object objValue)
		{
			if ( node == null )
				return false;
			if ( objValue == null)
				return true;

			TreeNode	parent		= node.Parent;
			while ( parent != null )
			{
				if ( parent.Tag.Equals( objValue ) )
					return true;

				parent = parent.Parent;
			}
			
			return false;
		}
		/// <summary>
		/// Puts the selected node's Tag into the grid; if the grid rejects the object by throwing,
		/// the grid is cleared instead.
		/// </summary>
		private void treeViewObjects_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// set selected objects
			object selectedObject		= e.Node.Tag;
			object selectedObjectU		= UltraObjectPropertiesPage.GetUnderlyingObject(selectedObject);

			// make sure it really has properties
			if ( selectedObjectU != null && selectedObjectU is System.Collections.IEnumerable )
			{
				if ( System.ComponentModel.TypeDescriptor.GetConverter( selectedObjectU ) == null ||
					 !System.ComponentModel.TypeDescriptor.GetConverter( selectedObjectU ).GetPropertiesSupported() )
				{
					selectedObjectU = null;
				}
			}
			try
			{
				this.propertyGridObject.SelectedObject	= selectedObject;
			}
			catch(Exception)
			{
				this.propertyGridObject.SelectedObject	= null;
			}


		}

		/// <summary>
		/// Hides the tree panel and splitter and unpushes the Objects toggle so both controls show
		/// the same state; the grid keeps its current object.
		/// </summary>
		private void buttonCloseObjects_Click(object sender, System.EventArgs e)
		{
			// hide the list of client objects
			this.panelObjects.Visible	= false;
			this.splitterVert.Visible	= false;
			this.toolBarButtonObject.Pushed				= false;
		}

		/// <summary>
		/// Each toggle's Pushed value is read as the state after the click.
		/// </summary>
		private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if ( e.Button == this.toolBarButtonObject )
			{
				bool state = e.Button.Pushed;
				this.panelObjects.Visible		= state;
				this.splitterVert.Visible		= state;
				// Sending the toolbar to the back of the z-order makes it dock first, so it stays
				// across the full top when the panel is shown or hidden.
				this.toolBarMain.SendToBack();
				if  ( state )
				{
					if ( this.treeViewObjects.SelectedNode != null )
					{
						this.propertyGridObject.SelectedObject	= this.treeViewObjects.SelectedNode.Tag;
					}
					else
					{
						this.propertyGridObject.SelectedObject	= null;
					}
				}
				else
				{
					// With the tree hidden the grid falls back to the whole base object.
					this.propertyGridObject.SelectedObject	= this.baseObject;
				}
			}
			else if ( e.Button == this.toolBarButtonRefresh )
			{
				// Rebuilds the tree from the stored base object; selection returns to the first
				// node.
				this.InitializeProperties(this.baseObject);
			}
			// Show only modified types.
			else if( e.Button == this.toolBarButtonDirty )
			{
				// Save off the current node path
				string[] path	= this.GetCurrentNodePath();

				// Save off the state of the dirty button.
				bool dirtyState = e.Button.Pushed;

				// Unwrap the two objects because the current tree is wrapped
				// if in the dirty state,
				object	propGridObj		= this.propertyGridObject.SelectedObject;
				// Both objects are unwrapped first so switching modes never nests one adapter
				// inside another.
				object	thisPropGridObj	= UltraObjectPropertiesPage.GetUnderlyingObject(propGridObj);
				object	thisBaseObj		= UltraObjectPropertiesPage.GetUnderlyingObject(this.baseObject);


				// If the dirty state is now set, the wrap objects in adapters
				// that will return only diry components.
				object propGridObject	= dirtyState ? new DirtyObjectTypeDescriptorAdapter(thisPropGridObj) : thisPropGridObj;
				object baseObject		= dirtyState ? new DirtyObjectTypeDescriptorAdapter(thisBaseObj) : thisBaseObj;

				// BeginUpdate and EndUpdate in try/finally keep the tree from redrawing node by
				// node and ensure drawing resumes if the rebuild throws.
				this.treeViewObjects.BeginUpdate();
				 
				try
				{
					// Hook up the property grid to the (un)wrapped selected object.
					this.propertyGridObject.SelectedObject = propGridObject;

					// Reinitialize the tree with the new base object.
					// This results in the tree only contain modified components.
					this.InitializeProperties(baseObject);

					// Set the selection to the closet match to the path
					this.SelectClosestNodeFromPath(path);
				}
				finally
				{
					this.treeViewObjects.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Walks from the roots matching node text level by level and selects the deepest match.
		/// The first sibling with equal text wins, and the walk stops at the first level with no
		/// match. Example: for the path Grid, Bands, 0 where Bands no longer exists, Grid is
		/// selected.
		/// </summary>
		private void SelectClosestNodeFromPath(string[] nodeTexts)
		{
			if (	nodeTexts == null ||
					nodeTexts.Length == 0)
				return;

			TreeNodeCollection nodes	= this.treeViewObjects.Nodes;
			TreeNode closestNode		= null;

			for(int i = 0; i < nodeTexts.Length; i++)
			{
				string			text		= nodeTexts[i];
				TreeNode		match		= null;

				foreach(TreeNode node in nodes)
				{
					if(node.Text == text)
					{
						match = node;
						break;
					}
				}
				
				if(match == null)
					break;

				closestNode = match;
				nodes		= match.Nodes;
			}

			if(closestNode != null)
			{
				closestNode.EnsureVisible();
				// Setting SelectedNode raises AfterSelect, which updates the grid.
				closestNode.TreeView.SelectedNode = closestNode;
			}
		}

		/// <summary>
		/// Returns the node path of the currently selected node.
		/// </summary>
		/// <returns></returns>
		private string[] GetCurrentNodePath()
		{
			// First counts the depth from the selected node to the root, then fills the array from
			// the leaf back. Example: C under B under A gives count 3 and the array A, B, C. With
			// no selection, count is 0 and an empty array is returned, which
			// SelectClosestNodeFromPath ignores.
			TreeNode cursor					= this.treeViewObjects.SelectedNode;
			TreeNode traverse				= cursor;
			int		 count					= 0;

			// Get the total node count.
			while(traverse != null)
			{
				traverse = traverse.Parent;
				++count;
			}

			// Create the string array and then walk up until the
			// top level node is found.
			string[] nodeTexts				= new string[ count ];
			int j							= count - 1;
			while(j >= 0)
			{
				nodeTexts[ j ]				= cursor.Text;
				cursor						= cursor.Parent;
				--j;
			}

			return nodeTexts;
		}

		/// <summary>
		/// Unwraps an object if it is a TypeDescriptorAdapter.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private static object GetUnderlyingObject(object obj)
		{
			// Unwraps a single level; any other value, including null, is returned unchanged.
			if(obj is DirtyObjectTypeDescriptorAdapter)
				return ((DirtyObjectTypeDescriptorAdapter)obj).Component;

			return obj;
		
		}

		/// <summary>
		/// Unwraps an object if it is a TypeDescriptorAdapter
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private static Type GetUnderlyingType(object obj)
		{
			if(obj is DirtyObjectTypeDescriptorAdapter)
				return ((DirtyObjectTypeDescriptorAdapter)obj).Component.GetType();
			
			// obj must not be null here; InitializeProperties returns early on null before calling
			// this.
			return obj.GetType();
		}
		#endregion // Private Methods
	
		#region base overrides
		/// <summary>
		/// No values are copied here; it only clears the dirty state set by
		/// propertyGridObject_PropertyValueChanged.
		/// </summary>
		public override void ApplyChanges()
		{
			// Clears the dirty state 
			this.Clean();
		}

		/// <summary>
		/// The grid receives the object as an IComponent, which is null for non-components. The
		/// change handler is removed before it is added so repeated calls never subscribe twice.
		/// The grid briefly shows the raw object; rebuilding the tree then selects a node, which
		/// replaces it.
		/// </summary>
		public override void InitializeControl(object baseObject)
		{
			propertyGridObject.Initialize( baseObject as IComponent );
			this.propertyGridObject.SelectedObject = baseObject;

			this.propertyGridObject.PropertyValueChanged -=
				new PropertyValueChangedEventHandler( this.propertyGridObject_PropertyValueChanged );
			this.propertyGridObject.PropertyValueChanged += 
				new PropertyValueChangedEventHandler( this.propertyGridObject_PropertyValueChanged );

			{
				// Save off the current node path
				string[] path = null;
				
				// Wrap the objects if in dirty state.
				object selectedObject	= this.toolBarButtonDirty.Pushed	? new DirtyObjectTypeDescriptorAdapter(baseObject) : baseObject;
				// The old selection path is restored only when object.Equals finds that the new
				// object matches the current base object, meaning the same object is being
				// reloaded.
				bool doSelect			= object.Equals(this.baseObject, selectedObject);

				if(doSelect)
				{
					// Get the current path
					path = this.GetCurrentNodePath();
				}

				try
				{
					this.treeViewObjects.BeginUpdate();
					this.InitializeProperties( selectedObject );
				}
				finally
				{
					// Runs in finally, before EndUpdate, so a restored selection is applied while
					// the tree is still suspended.
					if(doSelect)
						this.SelectClosestNodeFromPath(path);
					
					this.treeViewObjects.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Opens or creates the subkey and always closes it in finally; exceptions from the
		/// registry are not caught here. ObjectTree is written as an invariant-culture string,
		/// matching how GetBoolRegValue formats its default.
		/// </summary>
		private void SaveSettingsToRegistry()
		{
			Microsoft.Win32.RegistryKey regKey = null;

			try
			{
				// create the registry key if it does not already exist
				regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( REG_KEY ); 

				if ( regKey != null )
				{
					regKey.SetValue( "SplitPosition",	this.splitterVert.SplitPosition );
					regKey.SetValue( "ObjectTree",		this.toolBarButtonObject.Pushed.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
					regKey.SetValue( "ShowToolbar",		this.menuItemShowToolBar.Checked );
					regKey.SetValue( "ShowDescription",	this.menuItemShowDescription.Checked );

				}
			}
			finally
			{
				if ( regKey != null )
					regKey.Close();
			}
		}
		/// <summary>
		/// The default is formatted with the invariant culture so a missing value goes through the
		/// same conversion as a stored one, with defaultValue passed as the fallback.
		/// </summary>
		private static bool GetBoolRegValue(Microsoft.Win32.RegistryKey key, string name, bool defaultValue)
		{
			return (bool)Serialization.Utils.ConvertValue(key.GetValue(name, defaultValue.ToString(System.Globalization.CultureInfo.InvariantCulture)),typeof(bool),defaultValue);
		}
		/// <summary>
		/// If the subkey is absent, nothing changes and the designer defaults remain: tree shown,
		/// grid toolbar checked, description hidden. Once the subkey exists, a missing ObjectTree
		/// value defaults to false and hides the tree.
		/// </summary>
		private void ApplySettingsFromRegistry()
		{
			Microsoft.Win32.RegistryKey regKey = null;
			try
			{
				// If the key does not exists, return and apply the default settings
				 regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( REG_KEY ); 
				if ( regKey != null )
				{
					// Registry values come back as object, so the value is converted; the current
					// splitter position is the default.
					int		splitPosition	= Convert.ToInt32( regKey.GetValue( "SplitPosition", this.splitterVert.SplitPosition) );
					// set the user defined panel width
					this.splitterVert.SplitPosition	= splitPosition;

					// hide the Tree View unless it was stored as visible
					bool objecTree			= GetBoolRegValue(regKey,  "ObjectTree",false);
					if ( objecTree == false )
					{
						panelObjects.Visible					= false;
						splitterVert.Visible					= false;
						toolBarButtonObject.Pushed				= false;
						toolBarMain.SendToBack();
					}

					// by default, the ToolBar of the Property Grid is Visible
					bool showToolBar		= GetBoolRegValue(regKey,  "ShowToolbar",true);
					
					// by default, the Descrpiton of the Property Grid is Hidden
					bool showDescription	= GetBoolRegValue(regKey,  "ShowDescription",false);
				
					// The chained assignment keeps the menu check mark and the grid in step; the
					// toolbar line below does the same.
					this.propertyGridObject.HelpVisible		= this.menuItemShowDescription.Checked		= showDescription;

					this.propertyGridObject.ToolbarVisible	= this.menuItemShowToolBar.Checked			= showToolBar;
				}
			}		
			finally
			{
				if ( regKey != null )
					regKey.Close();
			}
		}
		/// <summary>
		/// Persists the layout settings whenever the page is asked to save its state.
		/// </summary>
		protected internal override void	SaveState()
		{

			this.SaveSettingsToRegistry();
		
		}
		#endregion base overrides

		/// <summary>
		/// Wrapper used in modified-only mode: it includes only properties whose values would be
		/// serialized, and wraps non-primitive, non-enum values passed to WrapPropertyValue, so the
		/// filtering continues at nested levels.
		/// </summary>
		private class DirtyObjectTypeDescriptorAdapter : Infragistics.Shared.CustomTypeDescriptorAdapter
		{
			/// <summary>
			/// Initializes a new instance of the DirtyObjectTypeDescriptorAdapter class.
			/// </summary>
			/// <param name="component"></param>
			internal DirtyObjectTypeDescriptorAdapter( object component )
				: base( component )
			{				
			}

            /// <summary>
            /// A property carrying the surrogate attribute is included when the named surrogate
            /// property on the wrapped component should serialize. Otherwise, or if that check
            /// fails, the property's own ShouldSerializeValue decides.
            /// </summary>
            protected override bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
            {
                // Check and see if the object has an associated property that should be serialized.
                // Get the property that a value will be serialized from.
                SurrogatePropertySerializerAttribute surrogatePropertyAttribute = propertyDescriptor.Attributes[typeof(SurrogatePropertySerializerAttribute)] as SurrogatePropertySerializerAttribute;
                if (surrogatePropertyAttribute != null)
                {
                    PropertyDescriptor surrogateProperty = TypeDescriptor.GetProperties(this.component)[surrogatePropertyAttribute.PropertyName];
                    if (surrogateProperty != null && surrogateProperty.ShouldSerializeValue(this.component))
                        return true;
                }

                // Fallback to ShouldSerialize method.
                return propertyDescriptor.ShouldSerializeValue(this.component);
            }

			/// <summary>
			/// Null, primitive and enum values are returned unchanged; every other value is wrapped
			/// in a new adapter.
			/// </summary>
			protected override object WrapPropertyValue( object value )
			{
				if(value != null)
				{
					Type	valueType	= value.GetType();

					if( !valueType.IsPrimitive && !valueType.IsEnum )
						return new DirtyObjectTypeDescriptorAdapter( value );
				}

				return value;
			}

		} // DirtyObjectTypeDescriptorAdapter

		/// <summary>
		/// Any edit made in the grid marks the page dirty until ApplyChanges clears it.
		/// </summary>
		private void propertyGridObject_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			this.Dirty();
		}

		/// <summary>
		/// Refreshes the item tree and property grid.
		/// </summary>
		public void RefreshProperties()
		{
			// Sanity check to prevent deadlocks.
			this.propertyGridObject.SelectedObject = null;

			// The grid is cleared first and only given the base object after the rebuild,
			// overriding the first-node selection made by InitializeProperties. With no base
			// object, only the tree is emptied.
			if(this.baseObject != null)
			{
				// Reinitialize the tree with the new base object.
				this.InitializeProperties( this.baseObject );

				// Hook up the property grid to the current base object.
				this.propertyGridObject.SelectedObject = this.baseObject;
			}
			else
			{
				this.treeViewObjects.Nodes.Clear();
			}
		}
		
		/// <summary>
		/// The getter reads the grid; the setter also updates the menu check mark so the two never
		/// disagree.
		/// </summary>
		public bool PropertyGridToolbarVisible 
		{
			get { return this.propertyGridObject.ToolbarVisible; }
			set
			{
				this.propertyGridObject.ToolbarVisible						= this.menuItemShowToolBar.Checked			= value;
			}
		}

		/// <summary>
		/// Same pattern as PropertyGridToolbarVisible, for the grid's description pane.
		/// </summary>
		public bool PropertyGridHelpVisible 
		{
			get { return this.propertyGridObject.HelpVisible; }
			set
			{
				this.propertyGridObject.HelpVisible							= this.menuItemShowDescription.Checked		= value;
			}
		}
	}
}
