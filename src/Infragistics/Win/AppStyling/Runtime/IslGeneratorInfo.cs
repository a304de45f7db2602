/*
 * Lets the user pick a template style library (.isl) from a folder, shows one hue/saturation
 * selector per color category of that library, and offers palette swatches that can be dragged
 * onto those selectors. Changing the template folder text fills the template combo; selecting an
 * entry sets TemplateISL, which loads the library, rebuilds the selectors, updates enabled state
 * and raises ThemeInfoChanged. Setting PaletteFolder fills the palette combo, and each palette
 * selection rebuilds the swatch buttons. Two hashtables link category names to selectors and
 * selectors back to categories; they are created lazily and dropped together whenever the
 * selectors are rebuilt. SaveSettings and LoadSettings round-trip the folders, the chosen entries
 * and each category's color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Security.Permissions;

using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.Layout;

namespace Infragistics.Win.AppStyling.Runtime
{
#region IslGeneratorInfo Class
    internal partial class IslGeneratorInfo : AppStylerDialogDependentControlBase
    {
		#region Constants
		/// <summary>
		/// Every swatch button gets this size in AddPaletteBlock; uflmPalette then flows the
		/// buttons across pnlPaletteBlocks.
		/// </summary>
		private static readonly Size PALETTE_BLOCK_SIZE = new Size(24, 24);
		/// <summary>
		/// Shown as a DBNull-valued placeholder item when a folder holds no .isl files, and as the
		/// template combo's tooltip while that placeholder is selected.
		/// </summary>
		private const string NO_ISL_FILES_MESSAGE = @"There are no Infragistics Style Library (*.isl) files in the currently selected folder.";
		/// <summary>
		/// Same role as the .isl message, but for the palette combo when no palettes could be read.
		/// </summary>
		private const string NO_ISL_PALETTE_FILES_MESSAGE = @"There are no Isl Palette (*.palette) files in the currently selected folder.";
		#endregion Constants
		
		#region Private Variables (IslGeneratorInfo)

		private Infragistics.Win.Misc.UltraGroupBox		grpColors;
		
		private Infragistics.Win.UltraWinEditors.UltraTextEditor	txtTemplateISLFolderName;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor   cboTemplateLibrary;
		private Infragistics.Win.Misc.UltraLabel		lblStep1;
		private Infragistics.Win.Misc.UltraLabel		lblTemplateLibrary;
		private Infragistics.Win.Misc.UltraButton		btnOK;
		private Infragistics.Win.Misc.UltraExpandableGroupBox grpColorPaletteHelper;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private Panel pnlColorCategories;
		private Panel pnlColorCategoriesInner;
		private Infragistics.Win.Misc.UltraLabel lblPalette;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboPalette;
		private Infragistics.Win.Misc.UltraGroupBox grpPalette;
        private Infragistics.Win.Misc.UltraFlowLayoutManager uflmCategories;
		private Infragistics.Win.Misc.UltraFlowLayoutManager uflmPalette;
		private Panel pnlPaletteBlocks;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox upbSelectTemplate;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel lblSetColors;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
		private Infragistics.Win.Misc.UltraLabel lblTemplateISLFileName;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ugbChangeTemplateFolder;
		private Panel pnlSetColors;
		private Panel pnlChangeTemplateWrapper;
		private Panel pnlLeftFill;
		private UltraFlowLayoutManager ultraFlowLayoutManager1;
		private Infragistics.Win.Misc.UltraGroupBox ugbSetColorAndGenerate;
		/// <summary>
		/// The selected .isl file; null when nothing valid is selected.
		/// </summary>
		private FileInfo	templateISL					= null;
		/// <summary>
		/// Library loaded from templateISL. Null means no template: EnableControls disables the
		/// color group and GetUniqueColorCategories returns null.
		/// </summary>
		private ApplicationStyleLibrary	templateApplicationStyleLibrary	= null;
		/// <summary>
		/// Starts empty; the setter compares against it case-insensitively, so only a real change
		/// repopulates the palette list.
		/// </summary>
		private String						paletteFolder				= string.Empty;
		/// <summary>
		/// Maps ColorCategory.Name to its selector control. Read through the property to create it
		/// on demand; set back to null by RemoveAllColorCategoryDropDownButtons.
		/// </summary>
		private Hashtable				hueSatSelectorDropDownHashtable		= null;
		/// <summary>
		/// Reverse map from selector control to its ColorCategory; its keys are the complete set of
		/// selectors currently in the panel.
		/// </summary>
		private Hashtable				colorCategoryHashtable			= null;
		/// <summary>
		/// Loaded on first use by HandGrabCursor and disposed in Dispose only if it was created.
		/// </summary>
		private Cursor						handGrabCursor				= null;
		private Cursor						handGrabTargetCursor		= null;
		#endregion Private Variables (IslGeneratorInfo)

		#region Constructor & Destructor

		/// <summary>
		/// InitializeComponent must run first so that EnableControls, called from InitializeUI,
		/// finds grpColors and btnOK; LocalizeStrings then replaces the designer texts with
		/// resource strings.
		/// </summary>
		public IslGeneratorInfo()
		{
			// This call is required by the designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call.
			InitializeUI();
			LocalizeStrings();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			// The selectors are created at runtime rather than by the designer, so they are
			// unhooked and disposed here, and the cursors are disposed only if they were ever
			// loaded.
			if( disposing )
			{
				UnHookEvents();
				RemoveAllColorCategoryDropDownButtons();

				if ( this.handGrabCursor != null )
					this.handGrabCursor.Dispose();
				
				if ( this.handGrabTargetCursor != null )
					this.handGrabTargetCursor.Dispose();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#endregion Constructor & Destructor

		#region Properties. (IslGeneratorInfo)

        /// <summary>
        /// Creates the table on first access, with capacity equal to the library's ColorCategories
        /// count, or 1 when no library is loaded. Reading this property always yields a table,
        /// unlike reading the field directly.
        /// </summary>
        private Hashtable ColorCategoryHashtable
		{
			get
			{
				if ( this.colorCategoryHashtable == null )
				{
					int size = ( this.templateApplicationStyleLibrary == null ) ? 1 : this.templateApplicationStyleLibrary.ColorCategories.Count;
					this.colorCategoryHashtable = new Hashtable( size );
				}

				return this.colorCategoryHashtable;
			}
		}

		private Cursor HandGrabCursor
		{
			get
			{
				if ( this.handGrabCursor == null )
				{
					string[] names = this.GetType().Module.Assembly.GetManifestResourceNames();

					// The cursor comes from a manifest resource in the assembly that defines
					// AppStylistSupport; the stream is closed once the Cursor has been built from
					// it.
					Stream stream = typeof( AppStylistSupport ).Module.Assembly.GetManifestResourceStream( typeof( AppStylistSupport ), @"Graphics.Cursors.Hand_Grab.cur" );
					this.handGrabCursor = new Cursor( stream );
					stream.Close();
				}

				return this.handGrabCursor;
			}
		}

		private Cursor HandGrabTargetCursor
		{
			get
			{
				if ( this.handGrabTargetCursor == null )
				{
					string[] names = this.GetType().Module.Assembly.GetManifestResourceNames();

					// Same loading path as HandGrabCursor; this cursor is shown while the drag is
					// over a target that accepts a copy.
					Stream stream = typeof( AppStylistSupport ).Module.Assembly.GetManifestResourceStream( typeof( AppStylistSupport ), @"Graphics.Cursors.Hand_Grab_Target.cur" );

					this.handGrabTargetCursor = new Cursor( stream );
					stream.Close();
				}

				return this.handGrabTargetCursor;
			}
		}

		/// <summary>
		/// Lazily created like ColorCategoryHashtable; GetHueSatSelectorDropDown reads the field
		/// instead so that a lookup does not create the table.
		/// </summary>
		private Hashtable HueSatSelectorDropDownHashtable
		{
			get 
			{
				if ( this.hueSatSelectorDropDownHashtable == null )
				{
					int size = ( this.templateApplicationStyleLibrary == null ) ? 1 : this.templateApplicationStyleLibrary.ColorCategories.Count;
					this.hueSatSelectorDropDownHashtable = new Hashtable( size );
				}
				
				return this.hueSatSelectorDropDownHashtable; 
			}
		}					

		internal String PaletteFolder
		{
			set 
			{				
                // A case-insensitive match exits early, so assigning "C:\Pal" when the folder is
                // "c:\pal" keeps the current list and selection.
                if (string.Compare(this.paletteFolder, value, true) == 0)
					return;

				this.paletteFolder = value;

				// Repopulating ends by selecting index 0, which fires cboPalette_ValueChanged and
				// rebuilds the swatches.
				PopulatePaletteList( this.paletteFolder );
			}
			get 
			{
				return this.paletteFolder;
			}
		}				
				
		internal String TemplateFolder
		{
			// Assigning Text can raise TextChanged on the editor, whose handler refills the
			// template list and raises TemplateFolderChanged.
			set { this.txtTemplateISLFolderName.Text = value; }
			get { return this.txtTemplateISLFolderName.Text;			}
		}

		/// <summary>
		/// The getter returns only the stored FileInfo; all loading happens in the setter.
		/// </summary>
		public FileInfo TemplateISL
		{
			get 
			{
				return this.templateISL;
			}
			set 
			{
				this.templateISL = value;
				
				// A null value and a path that no longer exists on disk are handled the same way:
				// no library is loaded and the color group is disabled.
				if ( this.templateISL == null || ! this.TemplateISL.Exists )
				{
					this.templateApplicationStyleLibrary = null;

					this.grpColors.Enabled = false;
				}
				else
				{
					this.templateApplicationStyleLibrary = new ApplicationStyleLibrary();
					this.templateApplicationStyleLibrary.Load( this.templateISL.FullName );

					this.grpColors.Enabled = true;
				}

				// This call reads templateApplicationStyleLibrary, so it must follow the
				// assignment above. ThemeInfoChanged is then raised on every set, including when
				// the value is null.
				UpdateColorCategorySelectors();
				EnableControls();

				OnThemeInfoChanged();
			}
		}
		#endregion Properties. (IslGeneratorInfo)		

		#region Methods. (IslGeneratorInfo)

		#region Misc Methods.

		private void InitializeUI()
		{
			HookEvents();
			EnableControls();
        }		

		/// <summary>
		/// Registers the selector in both maps. Assigning by name replaces any earlier entry with
		/// the same name. The selector starts disabled; UpdateColorCategorySelectors enables only
		/// the categories that are in use. Adding it to pnlColorCategoriesInner places it under
		/// uflmCategories' flow layout.
		/// </summary>
		private HueSatSelectorDropDown AddColorCategoryDropDownButton( ColorCategory colorCategory )
        {
            HueSatSelectorDropDown hueSatSelectorDropDown = new HueSatSelectorDropDown();

            this.HueSatSelectorDropDownHashtable[colorCategory.Name] = hueSatSelectorDropDown;
            this.ColorCategoryHashtable[hueSatSelectorDropDown] = colorCategory;

            hueSatSelectorDropDown.Text = Utils.GetColorCategoryName( colorCategory );
			
			hueSatSelectorDropDown.AllowDrop = true;
			hueSatSelectorDropDown.DisableAppStyling( );
			hueSatSelectorDropDown.Enabled = false;


            this.pnlColorCategoriesInner.Controls.Add(hueSatSelectorDropDown);
            
			hueSatSelectorDropDown.HueSatChanged += new EventHandler(this.hueSatSelectorDropDown_HueSatChanged);
			hueSatSelectorDropDown.DragOver += new DragEventHandler(this.hueSatSelectorDropDown_DragOver);
			hueSatSelectorDropDown.DragDrop += new DragEventHandler(this.hueSatSelectorDropDown_DragDrop);

            return hueSatSelectorDropDown;
        }

        private Infragistics.Win.Misc.UltraButton AddPaletteBlock(Color color)
        {
			// Create the instance.
            Infragistics.Win.Misc.UltraButton ultraButton = new Infragistics.Win.Misc.UltraButton();

			// Size the button.
			ultraButton.Size = IslGeneratorInfo.PALETTE_BLOCK_SIZE;

			// Eliminate the 3D effect.
			AppStylingControlBase.DisableAllAppStyling( ultraButton);			
			ultraButton.UseOsThemes	= DefaultableBoolean.False;
			ultraButton.ButtonStyle	= UIElementButtonStyle.Flat;

			ultraButton.Cursor	= Cursors.Hand;

            // Set the BackColor.
            ultraButton.BackColor = color;

			// Add the control to the Panel (that acts as a container).
            this.pnlPaletteBlocks.Controls.Add( ultraButton );

			// Hook the events.
			ultraButton.MouseMove += new MouseEventHandler(this.paletteBlock_MouseMove);
			// MouseMove starts the drag, QueryContinueDrag cancels it on Escape, and GiveFeedback
			// swaps the cursor; RemovePaletteBlock unhooks all three.
			ultraButton.QueryContinueDrag += new QueryContinueDragEventHandler( this.paletteBlock_QueryContinueDrag);
			ultraButton.GiveFeedback += new GiveFeedbackEventHandler( this.paletteBlock_GiveFeedBack );
            
			return ultraButton;
        }		

		/// <summary>
		/// Returns null when the table has never been created or when no selector is registered
		/// under the category's name.
		/// </summary>
		internal HueSatSelectorDropDown GetHueSatSelectorDropDown( ColorCategory colorCategory )
		{
			if ( this.hueSatSelectorDropDownHashtable == null )
				return null;

			return this.hueSatSelectorDropDownHashtable[colorCategory.Name] as HueSatSelectorDropDown;
		}

		/// <summary>
		/// Collects the non-None categories used by resources, then those used by states, keeping
		/// first-seen order and skipping entries for which Contains reports a match. Default is
		/// added when Office2007CustomBlendColor is set. Returns null without a library; with a
		/// library that uses nothing, the result is an empty array.
		/// </summary>
		private ColorCategory[] GetUniqueColorCategories()
		{
			if ( this.templateApplicationStyleLibrary == null )
				return null;

			ArrayList uniqueColorCategoryList = new ArrayList();

			foreach ( ResourceSettings resourceSettings in this.templateApplicationStyleLibrary.Resources )
			{
				ColorCategory cc = resourceSettings.ColorCategory;
				if ( ! cc.IsNone && ! uniqueColorCategoryList.Contains( cc ) )
					uniqueColorCategoryList.Add( cc );
			}

			// Added code to also populate UI with color categories that might be used only in states
			// and not resources. Used to just populate category combo boxes associated with resources.
			// 
			StateSettings[] usedStates = AppStylistSupport.GetUsedStateSettings( this.templateApplicationStyleLibrary );
			if ( null != usedStates )
			{
				foreach ( StateSettings state in usedStates)
				{
					ColorCategory cc = state.ColorCategory;
					if ( ! cc.IsNone && ! uniqueColorCategoryList.Contains( cc ) )
						uniqueColorCategoryList.Add( cc );
				}
			}

			// An empty Color here means no custom blend color, so Default is added only when a
			// real color is present.
			Color office2007CustomBlendColor = this.templateApplicationStyleLibrary.Office2007CustomBlendColor;            
			if ( ! office2007CustomBlendColor.IsEmpty && ! uniqueColorCategoryList.Contains( ColorCategory.Default ) )
					uniqueColorCategoryList.Add( ColorCategory.Default );

			return (ColorCategory[])uniqueColorCategoryList.ToArray( typeof( ColorCategory ) );
		}

		#endregion Misc Methods.

        #region Events

		private void HookEvents()
		{

		}

		private void UnHookEvents()
		{

		}

		#endregion Events

		#region LoadData Methods.

		/// <summary>
		/// Ties both the color group and the Go button to whether a template library is loaded.
		/// </summary>
		private void EnableControls()
		{
			bool enable = this.templateApplicationStyleLibrary != null;
            
			this.grpColors.Enabled	= enable;
			this.btnOK.Enabled			= enable;
		}

		/// <summary>
		/// Each entry's value is the file's full path and its display text is the file name. A
		/// missing folder and a folder with no .isl files both end with a single DBNull
		/// placeholder.
		/// </summary>
		private void PopulateIslList( String folderName )
		{
			this.cboTemplateLibrary.Items.Clear();

			if ( Directory.Exists( folderName ) )
			{
				DirectoryInfo directoryInfo = new DirectoryInfo( folderName );
				FileInfo[] fileInfoArray = directoryInfo.GetFiles( @"*.isl" );

				foreach ( FileInfo fileInfo in fileInfoArray )
					this.cboTemplateLibrary.Items.Add( fileInfo.FullName, fileInfo.Name );
			}

			if ( this.cboTemplateLibrary.Items.Count == 0 )
				this.cboTemplateLibrary.Items.Add( DBNull.Value, NO_ISL_FILES_MESSAGE );

			// Always selects the first entry, and the designer sorts this combo ascending. The
			// selection change runs cboTemplateLibrary_ValueChanged, which loads that template or
			// clears it for the placeholder.
			this.cboTemplateLibrary.SelectedIndex = 0;
		}

		/// <summary>
		/// One .palette file can yield several IgPalette entries; a null array from ReadPaletteFile
		/// adds nothing.
		/// </summary>
		private void PopulatePaletteList( string folderName )
		{
			this.cboPalette.Items.Clear();

			if ( Directory.Exists( folderName ) )
			{
				DirectoryInfo directoryInfo = new DirectoryInfo( folderName );
				FileInfo[] fileInfoArray = directoryInfo.GetFiles( @"*.palette" );

				foreach ( FileInfo fileInfo in fileInfoArray )
				{
					IgPalette[] paletteArray = IgPalette.ReadPaletteFile( fileInfo.FullName );

					if ( paletteArray != null )
					{
						foreach ( IgPalette palette in paletteArray )
						{
							ValueListItem valueListItem = this.cboPalette.Items.Add( palette, palette.Name );
							// The preview image is 2 pixels shorter than the combo, so a 22-pixel
							// combo gets 20-pixel images.
							valueListItem.Appearance.Image = Utils.GeneratePaletteImage( palette, this.cboPalette.Height - 2 );
						}
					}
				}
			}

			if ( this.cboPalette.Items.Count == 0 )
				this.cboPalette.Items.Add( DBNull.Value, NO_ISL_PALETTE_FILES_MESSAGE );

			this.cboPalette.SelectedIndex = 0;
		}

		#endregion LoadData Methods.

		#region Cleanup Methods.

		/// <summary>
		/// Unhooks the handlers, removes the selector from both maps, then removes it from the
		/// panel and disposes it. The name is found through the reverse map, so that entry is read
		/// before the reverse entry is removed.
		/// </summary>
		private void RemoveColorCategoryDropDownButton( HueSatSelectorDropDown hueSatSelectorDropDown )
		{
			hueSatSelectorDropDown.HueSatChanged -= new EventHandler(this.hueSatSelectorDropDown_HueSatChanged);
			hueSatSelectorDropDown.DragOver -= new DragEventHandler(this.hueSatSelectorDropDown_DragOver);
			hueSatSelectorDropDown.DragDrop -= new DragEventHandler(this.hueSatSelectorDropDown_DragDrop);

			if ( this.colorCategoryHashtable != null )
			{
				if ( this.hueSatSelectorDropDownHashtable != null )
				{
					ColorCategory colorCategory = this.colorCategoryHashtable[hueSatSelectorDropDown] as ColorCategory;
					this.hueSatSelectorDropDownHashtable.Remove( colorCategory.Name );
				}

				this.colorCategoryHashtable.Remove( hueSatSelectorDropDown );
			}

			this.pnlColorCategoriesInner.Controls.Remove( hueSatSelectorDropDown );
			hueSatSelectorDropDown.Dispose();
		}
		
		/// <summary>
		/// Keys are copied first because each removal changes colorCategoryHashtable during the
		/// loop. Both fields are then set to null so the next property access builds tables sized
		/// for the newly loaded library.
		/// </summary>
		private void RemoveAllColorCategoryDropDownButtons()
		{
			if ( this.colorCategoryHashtable != null && this.colorCategoryHashtable.Keys.Count > 0 )
			{
				// Create a copy of the keys (controls) array in a Control array.
				object[] controlArray = new Object[this.colorCategoryHashtable.Keys.Count];
				this.colorCategoryHashtable.Keys.CopyTo( controlArray, 0 );
                
				// Iterate over the controls to remove them.
				foreach ( HueSatSelectorDropDown hueSatSelectorDropDown in controlArray )
					RemoveColorCategoryDropDownButton( hueSatSelectorDropDown );
			}

			this.hueSatSelectorDropDownHashtable = null;
			this.colorCategoryHashtable = null;
		}

		/// <summary>
		/// Removing the button from the panel does not dispose it, so it is disposed explicitly
		/// after its handlers are detached.
		/// </summary>
		private void RemovePaletteBlock( UltraButton ultraButton )
		{
			// Unhook the events.
			ultraButton.MouseMove -= new MouseEventHandler(this.paletteBlock_MouseMove);
			ultraButton.GiveFeedback -= new GiveFeedbackEventHandler( this.paletteBlock_GiveFeedBack );
			ultraButton.QueryContinueDrag -= new QueryContinueDragEventHandler( this.paletteBlock_QueryContinueDrag );
            
			// Remove the control from the container (the container does not seem to dispose of the control when being removed).
			this.pnlPaletteBlocks.Controls.Remove( ultraButton );
			ultraButton.Dispose();
		}
		
		/// <summary>
		/// Controls are copied into an array first because each removal changes the panel's
		/// collection. Only UltraButton children are treated as swatches.
		/// </summary>
		private void RemoveAllPaletteBlocks()
		{
			// Create a copy of the keys (controls) array in a Control array.
			Control[] controlArray = new Control[this.pnlPaletteBlocks.Controls.Count];
			this.pnlPaletteBlocks.Controls.CopyTo( controlArray, 0 );
                
			// Iterate over the controls to remove them.
			foreach ( Control control in controlArray )
			{
				if ( control is UltraButton )
					RemovePaletteBlock( control as UltraButton );
			}
		}
		#endregion Cleanup Methods.

		#region Serialization Methods.

		/// <summary>
		/// Stores plain values under fixed keys, plus one Color per used category under
		/// "ColorCategory:" followed by the category name. For example, a category named "Accent"
		/// is stored under "ColorCategory:Accent".
		/// </summary>
		internal Hashtable SaveSettings()
		{
			Hashtable islGeneratorInfoTable = new Hashtable();
            
			islGeneratorInfoTable["paletteFolder"]				= this.PaletteFolder;
			islGeneratorInfoTable["templateFolder"]				= this.TemplateFolder;
			islGeneratorInfoTable["palette"]					= this.cboPalette.Text;
			islGeneratorInfoTable["templateLibrary"]			= this.cboTemplateLibrary.Text;

			ColorCategory[] colorCategoryArray = GetUniqueColorCategories();

			if ( colorCategoryArray != null )
			{
				foreach ( ColorCategory colorCategory in colorCategoryArray )
				{
					HueSatSelectorDropDown hueSatSelectorDropDown = GetHueSatSelectorDropDown( colorCategory );
					islGeneratorInfoTable["ColorCategory:" + colorCategory.Name] = hueSatSelectorDropDown.Color;
				}
			}

			return islGeneratorInfoTable;
		}

		/// <summary>
		/// A null table leaves the control unchanged. Folders are restored first because their
		/// setters repopulate the combos. Saved selections are then matched by display text and
		/// applied only if present. Choosing the template rebuilds the selectors before the colors
		/// are applied to them.
		/// </summary>
		internal void LoadSettings( Hashtable islGeneratorInfoTable )
		{
			if ( islGeneratorInfoTable == null )
				return;

            this.PaletteFolder				= islGeneratorInfoTable["paletteFolder"] as String;
            this.TemplateFolder				= islGeneratorInfoTable["templateFolder"] as String;

			String palette = islGeneratorInfoTable["palette"] as String;
			if (this.cboPalette.IsItemInList( palette ))
				this.cboPalette.Text = palette; 

			String templateLibrary = islGeneratorInfoTable["templateLibrary"] as String;
			if (this.cboTemplateLibrary.IsItemInList( templateLibrary ))
				this.cboTemplateLibrary.Text = templateLibrary;

			ColorCategory[] colorCategoryArray = GetUniqueColorCategories();

			if ( colorCategoryArray != null )
			{
				foreach ( ColorCategory colorCategory in colorCategoryArray )
				{
					HueSatSelectorDropDown hueSatSelectorDropDown = GetHueSatSelectorDropDown( colorCategory );
					object colorObject = islGeneratorInfoTable["ColorCategory:" + colorCategory.Name];
					
					// Keys that are missing or hold anything other than a Color are skipped, and
					// that selector keeps its current color.
					if ( colorObject is Color )
					{
						Color color = (Color)colorObject;
						hueSatSelectorDropDown.InitializeFromColor( color );
					}
				}
			}
		}

		#endregion Serialization Methods.

		#region UpdateGUI Methods.

		/// <summary>
		/// Rebuilds the selectors from scratch: one disabled selector per library category, then
		/// enables the ones actually used. Default gets a newly added selector that is enabled and
		/// brought to the front. Any selector still disabled has " (Unused)" appended to its text,
		/// so if a library defines A, B and C but only A is used, B and C are marked unused.
		/// </summary>
		private void UpdateColorCategorySelectors()
        {
            // Re-initialize UI.
			RemoveAllColorCategoryDropDownButtons();

			// With no library, the panel is left empty after the removal above.
			if ( this.templateApplicationStyleLibrary == null )
                return;

			ColorCategoryCollection colorCategoryCollection = this.templateApplicationStyleLibrary.ColorCategories;

            foreach ( ColorCategory colorCategory in colorCategoryCollection )
                AddColorCategoryDropDownButton( colorCategory );

			ColorCategory[] uniqueColorCategoryArray = GetUniqueColorCategories();

			if ( uniqueColorCategoryArray != null )
			{
				foreach ( ColorCategory colorCategory in uniqueColorCategoryArray )
				{
					if ( colorCategory.IsDefault )
					{
						HueSatSelectorDropDown hueSatSelectorDropDown = AddColorCategoryDropDownButton( colorCategory );
						hueSatSelectorDropDown.Enabled = true;
                        hueSatSelectorDropDown.BringToFront();
					}
					else
					{
						HueSatSelectorDropDown hueSatSelectorDropDown = HueSatSelectorDropDownHashtable[colorCategory.Name] as HueSatSelectorDropDown;
						hueSatSelectorDropDown.Enabled = true;
					}
				}
			}
			
			// A snapshot of the keys, which are the selectors, taken after all additions so the
			// Default selector is included.
			HueSatSelectorDropDown[] hueSatSelectorDropDownArrayList = new HueSatSelectorDropDown[ColorCategoryHashtable.Count];
			ColorCategoryHashtable.Keys.CopyTo( hueSatSelectorDropDownArrayList, 0 );

			// Flag those color catgeories that are not yet populated.
			foreach ( HueSatSelectorDropDown hueSatSelectorDropDown in hueSatSelectorDropDownArrayList )
			{
				if ( hueSatSelectorDropDown.Enabled == false )
					hueSatSelectorDropDown.Text += " (Unused)";
			}
		}

		/// <summary>
		/// Suspends painting and layout while swatches are replaced, so that the layout is not
		/// recomputed once per button. The finally block resumes both even when a null palette
		/// returns early with the panel left empty.
		/// </summary>
		private void UpdatePaletteBlocks( IgPalette igPalette )
		{
			this.grpPalette.BeginUpdate();
			this.uflmPalette.SuspendLayout();

			try
			{
				RemoveAllPaletteBlocks();

				if ( igPalette == null )
					return;

				foreach ( Color color in igPalette )
					AddPaletteBlock( color );
			}
			finally
			{
				this.uflmPalette.ResumeLayout();
				this.grpPalette.EndUpdate();
			}

		}
		#endregion UpdateGUI Methods.

        /// <summary>
        /// Overrides the designer's literal texts with localized resource strings; it is called
        /// once, from the constructor.
        /// </summary>
        internal override void LocalizeStrings()
        {
            this.lblStep1.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SelectTemplate");
            this.lblTemplateLibrary.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SelectTemplateInfo");

            this.ultraLabel2.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SelectedTemplate");
            this.ugbChangeTemplateFolder.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_ChangeTemplateFolder");

            this.lblSetColors.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SetColors");
            this.grpColors.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SetColorsInfo");

            this.grpColorPaletteHelper.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_ColorPaletteHelper");
            this.lblPalette.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_SelectPalette");
            this.grpPalette.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_DragDropColors");
            this.lblTemplateISLFileName.Text = Infragistics.Shared.SR.GetString("IslGeneratorInfo_Label_TemplateFolder");
    
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		#endregion Methods.

		#region Events

		#region Event GenerateClicked

		public event EventHandler GenerateClicked;

		/// <summary>
		/// Raised only through btnOK_Click; btnOK starts hidden in the designer.
		/// </summary>
		protected virtual void OnGenerateClicked()
		{
			if ( this.GenerateClicked != null )
				this.GenerateClicked( this, EventArgs.Empty );
		}			
		#endregion Event GenerateClicked

		#region Event TemplateFolderChanged

		public event EventHandler TemplateFolderChanged;

		protected virtual void OnTemplateFolderChanged()
		{
			if ( this.TemplateFolderChanged != null )
				this.TemplateFolderChanged( this, EventArgs.Empty );
		}			
		#endregion Event TemplateFolderChanged

		#region Event ThemeInfoChanged

		public event EventHandler ThemeInfoChanged;

		protected virtual void OnThemeInfoChanged()
		{
			if ( this.ThemeInfoChanged != null )
				this.ThemeInfoChanged( this, EventArgs.Empty );
		}			
		#endregion Event ThemeInfoChanged

		#endregion Events
	
		#region Event Handling

        /// <summary>
        /// Full trust is demanded before the folder dialog is shown. A SecurityException shows a
        /// localized message box instead, and a cancelled dialog leaves the folder unchanged.
        /// </summary>
        private void txtTemplateISLFolderName_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            try
            {
                // Create the permissions
                NamedPermissionSet permSet = new NamedPermissionSet( "FullTrust", PermissionState.Unrestricted );
                // Invoke the demand
                permSet.Demand();

                FolderBrowserDialog dlgFolderBrowser = this.AppStylistSupport.IslGeneratorFolderBrowser;
                DialogResult res = dlgFolderBrowser.ShowDialog( this.FindForm() );

                if ( res != DialogResult.OK )
                    return;

                // Writing the text fires txtTemplateISLFolderName_TextChanged, which refills the
                // template list.
                this.txtTemplateISLFolderName.Text = dlgFolderBrowser.SelectedPath;
            }
            catch ( SecurityException )
            {
                using ( UltraMessageBoxInfo info = new UltraMessageBoxInfo() )
                {
                    info.Owner = this.AppStylistSupport.OwningWindow;
                    info.Text = Infragistics.Shared.SR.GetString("IslGenerator_FolderBrowser_SecurityException");
                    // Since we get a security exception when trying to show a folder browser dialog, 
                    // lets just show a message box.
                    // 
                    this.AppStylistSupport.UltraMessageBoxManager.ShowMessageBox( info );
                    return;
                }               
            }
        }

        /// <summary>
        /// Refills the template combo from the new folder text, then notifies listeners through
        /// TemplateFolderChanged.
        /// </summary>
        private void txtTemplateISLFolderName_TextChanged(object sender, EventArgs e)
        {
            UltraTextEditor ultraTextEditor = sender as UltraTextEditor;
            PopulateIslList( ultraTextEditor.Text );
			OnTemplateFolderChanged();
        }

        private void cboTemplateLibrary_ValueChanged(object sender, EventArgs e)
        {
            UltraComboEditor ultraComboEditor = sender as UltraComboEditor;
            
			// For the placeholder the value is DBNull, whose text is empty, so File.Exists fails
			// and TemplateISL is cleared.
			String templateISLPath = ultraComboEditor.Value == null ? null : ultraComboEditor.Value.ToString();

			if ( File.Exists( templateISLPath ) )
				this.TemplateISL = new FileInfo( templateISLPath );
			else
				this.TemplateISL = null;

			UltraToolTipInfo ultraToolTipInfo = ultraToolTipManager1.GetUltraToolTip( ultraComboEditor );
            
			// While the placeholder is selected, its tooltip repeats the no-files message; a real
			// entry clears the tooltip.
			if ( ultraComboEditor.Value is DBNull )
				ultraToolTipInfo.ToolTipText = NO_ISL_FILES_MESSAGE;
			else
				ultraToolTipInfo.ToolTipText = null;
		}

		/// <summary>
		/// The only place that raises GenerateClicked.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			OnGenerateClicked();
		}

		/// <summary>
		/// Any hue or saturation change in a selector is reported as a theme change.
		/// </summary>
		private void hueSatSelectorDropDown_HueSatChanged(object sender, EventArgs e)
		{
			OnThemeInfoChanged();
		}

		private void cboPalette_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor ultraComboEditor = sender as UltraComboEditor;

			// The placeholder's DBNull value is not an IgPalette, so the cast yields null and
			// UpdatePaletteBlocks just clears the swatches.
			IgPalette igPalette = ultraComboEditor.Value as IgPalette;

			UpdatePaletteBlocks( igPalette );

			UltraToolTipInfo ultraToolTipInfo = ultraToolTipManager1.GetUltraToolTip( ultraComboEditor );
			
			if ( ultraComboEditor.Value is DBNull )
				ultraToolTipInfo.ToolTipText = NO_ISL_PALETTE_FILES_MESSAGE;
			else
				ultraToolTipInfo.ToolTipText = null;
		}

		/// <summary>
		/// Dragging with the left button carries the swatch's BackColor as the drag data and allows
		/// only Copy.
		/// </summary>
		private void paletteBlock_MouseMove(object sender, MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Left)
            {
                UltraButton ultraButton = sender as UltraButton;

                // Initiate auto dragging.
                ultraButton.DoDragDrop(ultraButton.BackColor, DragDropEffects.Copy);
            }
		}

		private void paletteBlock_GiveFeedBack(object sender, GiveFeedbackEventArgs e)
		{
			// Default cursors are turned off so that one of the two hand cursors is always shown:
			// the target cursor while Copy is allowed, the grab cursor otherwise.
			e.UseDefaultCursors = false;

			if ( ( e.Effect & DragDropEffects.Copy ) == DragDropEffects.Copy )
				Cursor.Current = HandGrabTargetCursor;
			else
				Cursor.Current = HandGrabCursor;
		}

		private void paletteBlock_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// Escape cancels the drag; otherwise the default action is left unchanged.
			if ( e.EscapePressed )
				e.Action = DragAction.Cancel;
		}

		private void hueSatSelectorDropDown_DragOver(object sender, DragEventArgs e)
		{
			// Only Color data is accepted. Other data leaves the effect unchanged, so the drop is
			// refused.
			bool dataPresent = e.Data.GetDataPresent( typeof( Color) );
            
			if ( dataPresent )
				e.Effect = DragDropEffects.Copy;
		}
        
		/// <summary>
		/// Reached only for Color data accepted in DragOver; the dropped color is applied to the
		/// selector that received it.
		/// </summary>
		private void hueSatSelectorDropDown_DragDrop(object sender, DragEventArgs e)
		{
			HueSatSelectorDropDown hueSatSelectorDropDown = sender as HueSatSelectorDropDown;

			Color color = (Color)e.Data.GetData( typeof( Color ) );
            
			hueSatSelectorDropDown.InitializeFromColor( color );
        }

		private void ugbChangeTemplateFolder_ExpandedStateChanged(object sender, EventArgs e)
		{
			// The wrapper is docked to the top, so its height sets how much of the folder row
			// shows: 56 pixels when expanded, 23 pixels for the header alone.
			if ( this.ugbChangeTemplateFolder.Expanded )
                this.pnlChangeTemplateWrapper.Size = new Size( this.ugbChangeTemplateFolder.Width, 56 );
			else
                this.pnlChangeTemplateWrapper.Size = new Size( this.ugbChangeTemplateFolder.Width, 23 );
		}

		#endregion Event Handling
	}
		#endregion
}
