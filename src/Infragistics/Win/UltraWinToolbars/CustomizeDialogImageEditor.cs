/*
 * Edits an image in a form that combines an UltraImageEditor canvas, a colour palette with a
 * fore/back colour indicator, a status bar and an UltraToolbarsManager whose menus and buttons
 * drive the canvas. Tool clicks and value changes are routed by tool key through
 * tbmImageEditor_ToolClick and tbmImageEditor_ToolValueChanged into helpers that set editor
 * properties. Editor events flow back to refresh tool states, colours, font tools, the status bar
 * and an off-screen preview box. Toolbar state and dialog bounds are saved to static fields in
 * OnClosed and reapplied by LoadPreviousState on the next Load, so all instances share one
 * remembered state.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraImageEditor;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// CustomizeDialogImageEditor.
    /// </summary>
    public class CustomizeDialogImageEditor : System.Windows.Forms.Form
	{
		#region Private Members

		/// <summary>
		/// Fill panel holding the canvas, the off-screen preview box, the splitter and the palette
		/// column.
		/// </summary>
		private System.Windows.Forms.Panel Form1_Fill_Panel;
		/// <summary>
		/// Canvas whose edit mode, colours, font, brush and eraser sizes are set from toolbar
		/// tools; its events feed back into the toolbar and status bar.
		/// </summary>
		private Infragistics.Win.UltraImageEditor.UltraImageEditor imgEditor;
		// The toolbars manager on the dialog.
		//
		private UltraToolbarsManager tbmImageEditor;
		// The picture box where the preview image is displayed.
		//
		private System.Windows.Forms.PictureBox picPreview;

		/// <summary>
		/// Swatch grid; SelectPalette swaps its ColorPalette, and its ColorSelected event feeds
		/// SynchronizeColors.
		/// </summary>
		private Infragistics.Win.UltraImageEditor.ColorSelector colorPalette;
		/// <summary>
		/// Status bar whose panels are keyed ImageSize, Location, RGB and HLS, filled by
		/// UpdateColorInfo and UpdateMousePositionInfo; the StatusBar tool toggles its visibility.
		/// </summary>
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar sbMain;
		/// <summary>
		/// Dock areas let the toolbars manager dock toolbars on each side of the form; the drawing
		/// toolbar starts on the right one.
		/// </summary>
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomizeDialogImageEditor_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomizeDialogImageEditor_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomizeDialogImageEditor_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Shows the current fore and back colours; its change and swap events all route through
		/// SynchronizeColors.
		/// </summary>
		private Infragistics.Win.UltraImageEditor.SelectedColorIndicator colorIndicator;
		/// <summary>
		/// Owns the toolbars manager and the font dialog, so Dispose releases them with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Configured in the constructor and used only by the Save Copy As tool.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDlg;

		/// <summary>
		/// Left-docked column with the colour indicator docked on top and the palette filling the
		/// rest.
		/// </summary>
		private System.Windows.Forms.Panel pnlPalette;
		private System.Windows.Forms.Panel pnlColorIndicator;
		/// <summary>
		/// Resizes the palette column; spltVertical_SplitterMoving snaps its position.
		/// </summary>
		private System.Windows.Forms.Splitter spltVertical;
		/// <summary>
		/// Configured in the constructor and used only by the Open tool.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		/// <summary>
		/// Created in the constructor rather than in InitializeComponent; used only when a font
		/// tool is clicked while shown vertically.
		/// </summary>
		private System.Windows.Forms.FontDialog fontDlg;

		// Statics to cache the last state of the toolbar and the dialog bounds.
		//
		private static System.IO.MemoryStream previousState = null;
		/// <summary>
		/// A dialogX of -1 means no bounds were stored yet; OnClosed writes all four values and
		/// LoadPreviousState reads them, so they are shared by every instance.
		/// </summary>
		private static int dialogX = -1, dialogY = -1, dialogWidth = -1, dialogHeight = -1;

		// If the dialog is embedded, the modified flag of the image editor is not reset
		// by the dialog. Resetting it has to be done by the embedding object.
		//
		private bool isEmbedded = false;

		// Indicates that the mouse is outside the image area.
		//
		private static readonly System.Drawing.Point InvalidPoint = new System.Drawing.Point( -1, -1 );

		/// <summary>
		/// These keys name the segmented shape menus and also serve as their captions;
		/// ProcessShapeToolClick and OnEditModeChanged look the menus up by them.
		/// </summary>
		private const string RectangleMenuToolKey = "Rectangle Types";
		private const string EllipseMenuToolKey = "Ellipse Types";

		/// <summary>
		/// Prefixes joined to tool keys or categories by BuildResourceName, e.g. the key "Move Up"
		/// becomes the resource name CustomizeImg_Tool_Move_Up.
		/// </summary>
		private const string ToolCaptionPrefix = "CustomizeImg_Tool_";
		private const string ToolCategoryPrefix = "CustomizeImg_Category_";

		// Flag to avoid reentrant calls of the SynchronizeColors method.
		//
		private bool inSynchronizeColors = false;

		/// <summary>
		/// Size.Empty means no upper limit; otherwise New and Image Size pass it to the dimensions
		/// dialog as MaximumDimensions.
		/// </summary>
		private System.Drawing.Size maximumImageSize = System.Drawing.Size.Empty;
		/// <summary>
		/// App-styling settings read once in Form1_Load by
		/// SynchronizeComponentRoleSettingsOnChildren; changing them after the form has loaded is
		/// not applied through this code.
		/// </summary>
		private bool useAppStyling;
		private string styleLibraryName = string.Empty;
		private string styleSetName = string.Empty;

		#endregion
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomizeDialogImageEditor"/> class.
		/// </summary>
		public CustomizeDialogImageEditor()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Every instance starts with a transparent canvas, no modified flag and an empty undo
			// stack, so the blank image is not reported as an edit.
			this.imgEditor.ClearImage( System.Drawing.Color.Transparent );
			this.imgEditor.ResetModified();
			this.imgEditor.ClearUndoStack( );
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // The font dialog refuses vector and vertical fonts, requires an existing font and
            // offers a colour, which becomes the foreground colour; adding it to components ties
            // its disposal to the form.
            this.fontDlg = new System.Windows.Forms.FontDialog();
            this.fontDlg.AllowVectorFonts = false;
            this.fontDlg.AllowVerticalFonts = false;
            this.fontDlg.FontMustExist = true;
            this.fontDlg.ShowColor = true;
            this.components.Add( this.fontDlg );

            // The save dialog asks before overwriting and appends .bmp when the user types no
            // extension.
            this.saveFileDlg.Filter = SR.GetString( "ImageEditor_SaveFileFilter" );
            this.saveFileDlg.Title = SR.GetString( "ImageEditor_SaveFileTitle" );
            this.saveFileDlg.OverwritePrompt = true;
            this.saveFileDlg.AddExtension = true;
            this.saveFileDlg.DefaultExt = ".bmp";

            // The open dialog requires an existing file and appends no extension.
            this.openFileDlg.Filter = SR.GetString( "ImageEditor_LoadFileFilter" );
            this.openFileDlg.Title = SR.GetString( "ImageEditor_LoadFileTitle" );
            this.openFileDlg.AddExtension = false;
            this.openFileDlg.CheckFileExists = true;
            this.openFileDlg.RestoreDirectory = false;
			
		}

		/// <summary>
		/// Initializes a new CustomizeDialogImageEditor.
		/// </summary>
		/// <param name="defaultImageSize">The size of the image that will be initially created.</param>
		public CustomizeDialogImageEditor( System.Drawing.Size defaultImageSize )
			: this( defaultImageSize, false )
		{
		}

		/// <summary>
		/// Initializes a new CustomizeDialogImageEditor.
		/// </summary>
		/// <param name="defaultImageSize">The size of the image that will be initially created.</param>
		/// <param name="isEmbedded">Indicates whether the editor is embedded in a container e.g. UltraToolbarsManager.</param>
		public CustomizeDialogImageEditor( System.Drawing.Size defaultImageSize, bool isEmbedded )
			: this( )
		{
			// The size is applied after the default constructor's ClearImage, and the modified
			// flag and undo stack are cleared again so resizing the blank image does not count as
			// an edit.
			this.imgEditor.SetImageDimensions( defaultImageSize.Width, defaultImageSize.Height, false );
			this.imgEditor.ResetModified( );
			this.imgEditor.ClearUndoStack( );

			// Decides whether ClearUndoStack also resets the modified flag after New and Open.
			this.isEmbedded = isEmbedded;
		}

		/// <summary>
		/// Initializes a new CustomizeDialogImageEditor.
		/// </summary>
		/// <param name="initialImage">The initial image to use for editing</param>
		public CustomizeDialogImageEditor( System.Drawing.Image initialImage )
			: this( initialImage, false )
		{
		}

		/// <summary>
		/// Initializes a new CustomizeDialogImageEditor.
		/// </summary>
		/// <param name="initialImage">The initial image to use for editing</param>
		/// <param name="isEmbedded">Indicates whether the editor is embedded in a container e.g. UltraToolbarsManager.</param>
		public CustomizeDialogImageEditor( System.Drawing.Image initialImage, bool isEmbedded )
			: this( )
		{
			// A null image leaves the transparent canvas from the default constructor at its
			// default size.
			if ( null != initialImage )
			{
				this.imgEditor.SetImage( initialImage );
				this.imgEditor.ResetModified( );
				this.imgEditor.ClearUndoStack( );
			}

			this.isEmbedded = isEmbedded;
		}

		#endregion // Constructor
		
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only when disposing is true; components holds the
			// toolbars manager and the font dialog.
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region InitializeComponent

		#region Autogenerated 

		#region Main Contents

		/// <summary>
		/// Builds the whole UI in code. Each tool key is created once per place it appears and once
		/// more as the root tool added to tbmImageEditor.Tools; instances with the same key share
		/// SharedProps, so captions, images and enabled state set on one show everywhere. Option
		/// sets DrawingTool, BrushSizes, EraserSize and Palette forbid all-up, while GradientStyles
		/// allows it, which is how a gradient can be switched off. The text toolbar starts hidden,
		/// and Zoom In, Zoom Out, Undo and Redo start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			OptionSet set1 = new OptionSet("DrawingTool");
			OptionSet set2 = new OptionSet("GradientStyles");
			OptionSet set3 = new OptionSet("BrushSizes");
			OptionSet set4 = new OptionSet("EraserSize");
			OptionSet set5 = new OptionSet("Palette");
			UltraToolbar ultraToolbar1 = new UltraToolbar("DrawingTools");
			StateButtonTool tool1 = new StateButtonTool("SelectRectangleTool", "DrawingTool");
			StateButtonTool tool2 = new StateButtonTool("ColorSelectTool", "DrawingTool");
			StateButtonTool tool3 = new StateButtonTool("EraseTool", "DrawingTool");
			StateButtonTool tool4 = new StateButtonTool("FillTool", "DrawingTool");
			StateButtonTool tool5 = new StateButtonTool("DrawPointTool", "DrawingTool");
			StateButtonTool tool6 = new StateButtonTool("DrawBrushTool", "DrawingTool");
			StateButtonTool tool7 = new StateButtonTool("DrawLineTool", "DrawingTool");
			PopupMenuTool tool8 = new PopupMenuTool(RectangleMenuToolKey);
			PopupMenuTool tool9 = new PopupMenuTool(EllipseMenuToolKey);
			StateButtonTool tool10 = new StateButtonTool("DrawArcTool", "DrawingTool");
			StateButtonTool tool11 = new StateButtonTool("DrawTextTool", "DrawingTool");
			StateButtonTool tool12 = new StateButtonTool("DrawAirbrushTool", "DrawingTool");
			StateButtonTool tool13 = new StateButtonTool("EraseColor", "DrawingTool");
			UltraToolbar ultraToolbar2 = new UltraToolbar("TextTools");
			FontListTool tool14 = new FontListTool("FontName");
			ComboBoxTool tool15 = new ComboBoxTool("Font Size");
			StateButtonTool tool16 = new StateButtonTool("Bold", "");
			StateButtonTool tool17 = new StateButtonTool("Italic", "");
			StateButtonTool tool18 = new StateButtonTool("Underlined", "");
			UltraToolbar ultraToolbar3 = new UltraToolbar("Main Menu");
			PopupMenuTool tool19 = new PopupMenuTool("File");
			PopupMenuTool tool20 = new PopupMenuTool("Edit");
			PopupMenuTool tool21 = new PopupMenuTool("View");
			PopupMenuTool tool22 = new PopupMenuTool("Image");
			PopupMenuTool tool23 = new PopupMenuTool("Tools");
			StateButtonTool tool24 = new StateButtonTool("DrawPointTool", "DrawingTool");
			Appearance appearance1 = new Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomizeDialogImageEditor));
			StateButtonTool tool25 = new StateButtonTool("DrawLineTool", "DrawingTool");
			Appearance appearance2 = new Appearance();
			StateButtonTool tool26 = new StateButtonTool("DrawArcTool", "DrawingTool");
			Appearance appearance3 = new Appearance();
			StateButtonTool tool27 = new StateButtonTool("DrawBrushTool", "DrawingTool");
			Appearance appearance4 = new Appearance();
			StateButtonTool tool28 = new StateButtonTool("DrawRectangleOutlineTool", "DrawingTool");
			Appearance appearance5 = new Appearance();
			StateButtonTool tool29 = new StateButtonTool("DrawFilledRectangleWithOutlineTool", "DrawingTool");
			Appearance appearance6 = new Appearance();
			StateButtonTool tool30 = new StateButtonTool("DrawEllipseOutlineTool", "DrawingTool");
			Appearance appearance7 = new Appearance();
			StateButtonTool tool31 = new StateButtonTool("DrawFilledEllipseWithOutlineTool", "DrawingTool");
			Appearance appearance8 = new Appearance();
			StateButtonTool tool32 = new StateButtonTool("EraseTool", "DrawingTool");
			Appearance appearance9 = new Appearance();
			StateButtonTool tool33 = new StateButtonTool("DrawAirbrushTool", "DrawingTool");
			Appearance appearance10 = new Appearance();
			StateButtonTool tool34 = new StateButtonTool("DrawTextTool", "DrawingTool");
			Appearance appearance11 = new Appearance();
			StateButtonTool tool35 = new StateButtonTool("DrawFilledEllipseTool", "DrawingTool");
			Appearance appearance12 = new Appearance();
			StateButtonTool tool36 = new StateButtonTool("DrawFilledRectangleTool", "DrawingTool");
			Appearance appearance13 = new Appearance();
			StateButtonTool tool37 = new StateButtonTool("DrawRoundRectangleOutlineTool", "DrawingTool");
			Appearance appearance14 = new Appearance();
			StateButtonTool tool38 = new StateButtonTool("DrawFilledRoundRectangleWithOutlineTool", "DrawingTool");
			Appearance appearance15 = new Appearance();
			StateButtonTool tool39 = new StateButtonTool("DrawFilledRoundRectangleTool", "DrawingTool");
			Appearance appearance16 = new Appearance();
			StateButtonTool tool40 = new StateButtonTool("SelectRectangleTool", "DrawingTool");
			Appearance appearance17 = new Appearance();
			StateButtonTool tool41 = new StateButtonTool("SelectIrregularSectionTool", "DrawingTool");
			Appearance appearance18 = new Appearance();
			StateButtonTool tool42 = new StateButtonTool("ColorSelectTool", "DrawingTool");
			Appearance appearance19 = new Appearance();
			StateButtonTool tool43 = new StateButtonTool("FillTool", "DrawingTool");
			Appearance appearance20 = new Appearance();
			StateButtonTool tool44 = new StateButtonTool("ChooseHotSpotTool", "DrawingTool");
			Appearance appearance21 = new Appearance();
			ButtonTool tool45 = new ButtonTool("Cut");
			Appearance appearance22 = new Appearance();
			ButtonTool tool46 = new ButtonTool("Copy");
			Appearance appearance23 = new Appearance();
			ButtonTool tool47 = new ButtonTool("Paste");
			Appearance appearance24 = new Appearance();
			ButtonTool tool48 = new ButtonTool("FlipVertical");
			Appearance appearance25 = new Appearance();
			ButtonTool tool49 = new ButtonTool("FlipHorizontal");
			Appearance appearance26 = new Appearance();
			ButtonTool tool50 = new ButtonTool("RotateRight");
			Appearance appearance27 = new Appearance();
			ButtonTool tool51 = new ButtonTool("RotateLeft");
			Appearance appearance28 = new Appearance();
			StateButtonTool tool52 = new StateButtonTool("ShowGrid", "");
			Appearance appearance29 = new Appearance();
			ButtonTool tool53 = new ButtonTool("Undo");
			Appearance appearance30 = new Appearance();
			ButtonTool tool54 = new ButtonTool("Redo");
			Appearance appearance31 = new Appearance();
			StateButtonTool tool55 = new StateButtonTool("GradientHorizontal", "GradientStyles");
			Appearance appearance32 = new Appearance();
			StateButtonTool tool56 = new StateButtonTool("GradientVertical", "GradientStyles");
			Appearance appearance33 = new Appearance();
			StateButtonTool tool57 = new StateButtonTool("GradientHorizontalBump", "GradientStyles");
			Appearance appearance34 = new Appearance();
			StateButtonTool tool58 = new StateButtonTool("GradientVerticalBump", "GradientStyles");
			Appearance appearance35 = new Appearance();
			StateButtonTool tool59 = new StateButtonTool("GradientForwardDiagonal", "GradientStyles");
			Appearance appearance36 = new Appearance();
			StateButtonTool tool60 = new StateButtonTool("GradientBackwardDiagonal", "GradientStyles");
			Appearance appearance37 = new Appearance();
			StateButtonTool tool61 = new StateButtonTool("GradientCircular", "GradientStyles");
			Appearance appearance38 = new Appearance();
			StateButtonTool tool62 = new StateButtonTool("GradientElliptical", "GradientStyles");
			Appearance appearance39 = new Appearance();
			StateButtonTool tool63 = new StateButtonTool("GradientRectangular", "GradientStyles");
			Appearance appearance40 = new Appearance();
			StateButtonTool tool64 = new StateButtonTool("SmallSquareBrush", "BrushSizes");
			Appearance appearance41 = new Appearance();
			StateButtonTool tool65 = new StateButtonTool("MediumSquareBrush", "BrushSizes");
			Appearance appearance42 = new Appearance();
			StateButtonTool tool66 = new StateButtonTool("LargeSquareBrush", "BrushSizes");
			Appearance appearance43 = new Appearance();
			StateButtonTool tool67 = new StateButtonTool("XLargeSquareBrush", "BrushSizes");
			Appearance appearance44 = new Appearance();
			StateButtonTool tool68 = new StateButtonTool("Bold", "");
			Appearance appearance45 = new Appearance();
			StateButtonTool tool69 = new StateButtonTool("Italic", "");
			Appearance appearance46 = new Appearance();
			StateButtonTool tool70 = new StateButtonTool("Underlined", "");
			Appearance appearance47 = new Appearance();
			FontListTool tool71 = new FontListTool("FontName");
			PopupMenuTool tool72 = new PopupMenuTool("GradientStyle");
			StateButtonTool tool73 = new StateButtonTool("GradientHorizontal", "GradientStyles");
			StateButtonTool tool74 = new StateButtonTool("GradientVertical", "GradientStyles");
			StateButtonTool tool75 = new StateButtonTool("GradientHorizontalBump", "GradientStyles");
			StateButtonTool tool76 = new StateButtonTool("GradientVerticalBump", "GradientStyles");
			StateButtonTool tool77 = new StateButtonTool("GradientForwardDiagonal", "GradientStyles");
			StateButtonTool tool78 = new StateButtonTool("GradientBackwardDiagonal", "GradientStyles");
			StateButtonTool tool79 = new StateButtonTool("GradientRectangular", "GradientStyles");
			StateButtonTool tool80 = new StateButtonTool("GradientCircular", "GradientStyles");
			StateButtonTool tool81 = new StateButtonTool("GradientElliptical", "GradientStyles");
			PopupMenuTool tool82 = new PopupMenuTool("BrushSize");
			StateButtonTool tool83 = new StateButtonTool("SmallSquareBrush", "BrushSizes");
			StateButtonTool tool84 = new StateButtonTool("MediumSquareBrush", "BrushSizes");
			StateButtonTool tool85 = new StateButtonTool("LargeSquareBrush", "BrushSizes");
			StateButtonTool tool86 = new StateButtonTool("XLargeSquareBrush", "BrushSizes");
			StateButtonTool tool87 = new StateButtonTool("SmallCircleBrush", "BrushSizes");
			StateButtonTool tool88 = new StateButtonTool("MediumCircleBrush", "BrushSizes");
			StateButtonTool tool89 = new StateButtonTool("LargeCircleBrush", "BrushSizes");
			StateButtonTool tool90 = new StateButtonTool("XLargeCircleBrush", "BrushSizes");
			ButtonTool tool91 = new ButtonTool("Move Up");
			Appearance appearance48 = new Appearance();
			ButtonTool tool92 = new ButtonTool("Move Down");
			Appearance appearance49 = new Appearance();
			ButtonTool tool93 = new ButtonTool("Move Left");
			Appearance appearance50 = new Appearance();
			ButtonTool tool94 = new ButtonTool("Move Right");
			Appearance appearance51 = new Appearance();
			PopupMenuTool tool95 = new PopupMenuTool("Move Image");
			ButtonTool tool96 = new ButtonTool("Move Up");
			ButtonTool tool97 = new ButtonTool("Move Down");
			ButtonTool tool98 = new ButtonTool("Move Left");
			ButtonTool tool99 = new ButtonTool("Move Right");
			ButtonTool tool100 = new ButtonTool("ZoomIn");
			Appearance appearance52 = new Appearance();
			ButtonTool tool101 = new ButtonTool("ZoomOut");
			Appearance appearance53 = new Appearance();
			StateButtonTool tool102 = new StateButtonTool("ZoomFit", "");
			Appearance appearance54 = new Appearance();
			ButtonTool tool103 = new ButtonTool("Invert Colors");
			Appearance appearance55 = new Appearance();
			PopupColorPickerTool tool104 = new PopupColorPickerTool("ForeColor");
			Appearance appearance56 = new Appearance();
			PopupColorPickerTool tool105 = new PopupColorPickerTool("BackColor");
			Appearance appearance57 = new Appearance();
			ButtonTool tool106 = new ButtonTool("Capture Image");
			Appearance appearance58 = new Appearance();
			StateButtonTool tool107 = new StateButtonTool("SmallCircleBrush", "BrushSizes");
			Appearance appearance59 = new Appearance();
			StateButtonTool tool108 = new StateButtonTool("MediumCircleBrush", "BrushSizes");
			Appearance appearance60 = new Appearance();
			StateButtonTool tool109 = new StateButtonTool("LargeCircleBrush", "BrushSizes");
			Appearance appearance61 = new Appearance();
			StateButtonTool tool110 = new StateButtonTool("XLargeCircleBrush", "BrushSizes");
			Appearance appearance62 = new Appearance();
			ComboBoxTool tool111 = new ComboBoxTool("Font Size");
			ValueList valueList2 = new ValueList(0);
			ValueListItem valueListItem1 = new ValueListItem();
			ValueListItem valueListItem2 = new ValueListItem();
			ValueListItem valueListItem3 = new ValueListItem();
			ValueListItem valueListItem4 = new ValueListItem();
			ValueListItem valueListItem5 = new ValueListItem();
			ValueListItem valueListItem6 = new ValueListItem();
			ValueListItem valueListItem7 = new ValueListItem();
			ValueListItem valueListItem8 = new ValueListItem();
			ValueListItem valueListItem9 = new ValueListItem();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusBarImageSize = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusBarLocation = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusBarRGB = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusBarHLS = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			StateButtonTool tool112 = new StateButtonTool("EraseColor", "DrawingTool");
			Appearance appearance63 = new Appearance();
			StateButtonTool tool113 = new StateButtonTool("EraseBrushSizeSmall", "EraserSize");
			Appearance appearance64 = new Appearance();
			StateButtonTool tool114 = new StateButtonTool("EraseBrushSizeMedium", "EraserSize");
			Appearance appearance65 = new Appearance();
			StateButtonTool tool115 = new StateButtonTool("EraseBrushSizeLarge", "EraserSize");
			Appearance appearance66 = new Appearance();
			StateButtonTool tool116 = new StateButtonTool("EraseBrushSizeXLarge", "EraserSize");
			Appearance appearance67 = new Appearance();
			PopupMenuTool tool117 = new PopupMenuTool("EraserSize");
			StateButtonTool tool118 = new StateButtonTool("EraseBrushSizeSmall", "EraserSize");
			StateButtonTool tool119 = new StateButtonTool("EraseBrushSizeMedium", "EraserSize");
			StateButtonTool tool120 = new StateButtonTool("EraseBrushSizeLarge", "EraserSize");
			StateButtonTool tool121 = new StateButtonTool("EraseBrushSizeXLarge", "EraserSize");
			PopupMenuTool tool122 = new PopupMenuTool("Edit");
			ButtonTool tool123 = new ButtonTool("Undo");
			ButtonTool tool124 = new ButtonTool("Redo");
			ButtonTool tool125 = new ButtonTool("Cut");
			ButtonTool tool126 = new ButtonTool("Copy");
			ButtonTool tool127 = new ButtonTool("Paste");
			PopupMenuTool tool128 = new PopupMenuTool("View");
			StateButtonTool tool129 = new StateButtonTool("ShowGrid", "");
			ButtonTool tool130 = new ButtonTool("ZoomIn");
			ButtonTool tool131 = new ButtonTool("ZoomOut");
			StateButtonTool tool132 = new StateButtonTool("ZoomFit", "");
			StateButtonTool tool133 = new StateButtonTool("StatusBar", "");
			PopupMenuTool tool134 = new PopupMenuTool("Tools");
			StateButtonTool tool135 = new StateButtonTool("SelectRectangleTool", "DrawingTool");
			StateButtonTool tool136 = new StateButtonTool("ColorSelectTool", "DrawingTool");
			PopupMenuTool tool137 = new PopupMenuTool("Eraser");
			StateButtonTool tool138 = new StateButtonTool("FillTool", "DrawingTool");
			StateButtonTool tool139 = new StateButtonTool("DrawBrushTool", "DrawingTool");
			PopupMenuTool tool140 = new PopupMenuTool("GradientStyle");
			PopupMenuTool tool141 = new PopupMenuTool("BrushSize");
			StateButtonTool tool142 = new StateButtonTool("DrawAirbrushTool", "DrawingTool");
			StateButtonTool tool143 = new StateButtonTool("DrawLineTool", "DrawingTool");
			StateButtonTool tool144 = new StateButtonTool("DrawArcTool", "DrawingTool");
			StateButtonTool tool145 = new StateButtonTool("DrawTextTool", "DrawingTool");
			StateButtonTool tool146 = new StateButtonTool("DrawRectangleOutlineTool", "DrawingTool");
			StateButtonTool tool147 = new StateButtonTool("DrawFilledRectangleTool", "DrawingTool");
			StateButtonTool tool148 = new StateButtonTool("DrawFilledRectangleWithOutlineTool", "DrawingTool");
			StateButtonTool tool149 = new StateButtonTool("DrawEllipseOutlineTool", "DrawingTool");
			StateButtonTool tool150 = new StateButtonTool("DrawFilledEllipseTool", "DrawingTool");
			StateButtonTool tool151 = new StateButtonTool("DrawFilledEllipseWithOutlineTool", "DrawingTool");
			StateButtonTool tool152 = new StateButtonTool("StatusBar", "");
			PopupMenuTool tool153 = new PopupMenuTool("Image");
			ButtonTool tool154 = new ButtonTool("FlipVertical");
			ButtonTool tool155 = new ButtonTool("FlipHorizontal");
			ButtonTool tool156 = new ButtonTool("RotateLeft");
			ButtonTool tool157 = new ButtonTool("RotateRight");
			PopupMenuTool tool158 = new PopupMenuTool("Move Image");
			PopupColorPickerTool tool159 = new PopupColorPickerTool("ForeColor");
			PopupColorPickerTool tool160 = new PopupColorPickerTool("BackColor");
			PopupMenuTool tool161 = new PopupMenuTool("Palette");
			ButtonTool tool162 = new ButtonTool("Invert Colors");
			ButtonTool tool163 = new ButtonTool("Capture Image");
			ButtonTool tool164 = new ButtonTool("Clear Image");
			ButtonTool tool165 = new ButtonTool("Image Size");
			PopupMenuTool tool166 = new PopupMenuTool("Palette");
			StateButtonTool tool167 = new StateButtonTool("Standard", "Palette");
			StateButtonTool tool168 = new StateButtonTool("16 Colors", "Palette");
			StateButtonTool tool169 = new StateButtonTool("Web Safe Colors", "Palette");
			StateButtonTool tool170 = new StateButtonTool("HSL Colors", "Palette");
			StateButtonTool tool171 = new StateButtonTool("Gray Scale", "Palette");
			StateButtonTool tool172 = new StateButtonTool("Standard", "Palette");
			StateButtonTool tool173 = new StateButtonTool("Gray Scale", "Palette");
			StateButtonTool tool174 = new StateButtonTool("Web Safe Colors", "Palette");
			StateButtonTool tool175 = new StateButtonTool("HSL Colors", "Palette");
			StateButtonTool tool176 = new StateButtonTool("16 Colors", "Palette");
			PopupMenuTool tool177 = new PopupMenuTool("Eraser");
			StateButtonTool tool178 = new StateButtonTool("EraseTool", "DrawingTool");
			StateButtonTool tool179 = new StateButtonTool("EraseColor", "DrawingTool");
			PopupMenuTool tool180 = new PopupMenuTool("EraserSize");
			ButtonTool tool181 = new ButtonTool("Clear Image");
			PopupMenuTool tool182 = new PopupMenuTool("File");
			ButtonTool tool183 = new ButtonTool("New");
			ButtonTool tool184 = new ButtonTool("Open");
			ButtonTool tool185 = new ButtonTool("Save Copy As");
			ButtonTool tool186 = new ButtonTool("Exit");
			PopupMenuTool tool187 = new PopupMenuTool(RectangleMenuToolKey);
			StateButtonTool tool188 = new StateButtonTool("DrawRectangleOutlineTool", "DrawingTool");
			StateButtonTool tool189 = new StateButtonTool("DrawFilledRectangleTool", "DrawingTool");
			StateButtonTool tool190 = new StateButtonTool("DrawFilledRectangleWithOutlineTool", "DrawingTool");
			PopupMenuTool tool191 = new PopupMenuTool(EllipseMenuToolKey);
			StateButtonTool tool192 = new StateButtonTool("DrawEllipseOutlineTool", "DrawingTool");
			StateButtonTool tool193 = new StateButtonTool("DrawFilledEllipseTool", "DrawingTool");
			StateButtonTool tool194 = new StateButtonTool("DrawFilledEllipseWithOutlineTool", "DrawingTool");
			ButtonTool tool195 = new ButtonTool("New");
			ButtonTool tool196 = new ButtonTool("Open");
			ButtonTool tool197 = new ButtonTool("Exit");
			ButtonTool tool198 = new ButtonTool("Save Copy As");
			ButtonTool tool199 = new ButtonTool("Image Size");
			this.colorIndicator = new Infragistics.Win.UltraImageEditor.SelectedColorIndicator();
			this.colorPalette = new Infragistics.Win.UltraImageEditor.ColorSelector();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.tbmImageEditor = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.Form1_Fill_Panel = new System.Windows.Forms.Panel();
			this.imgEditor = new Infragistics.Win.UltraImageEditor.UltraImageEditor();
			this.spltVertical = new System.Windows.Forms.Splitter();
			this.pnlPalette = new System.Windows.Forms.Panel();
			this.pnlColorIndicator = new System.Windows.Forms.Panel();
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.sbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.tbmImageEditor)).BeginInit();
			this.Form1_Fill_Panel.SuspendLayout();
			this.pnlPalette.SuspendLayout();
			this.pnlColorIndicator.SuspendLayout();
			this.SuspendLayout();
			// 
			// colorIndicator
			// 
			this.colorIndicator.BackColor = System.Drawing.Color.Transparent;
			this.colorIndicator.Location = new System.Drawing.Point(28, 2);
			this.colorIndicator.MaximumArrowExtent = 11;
			this.colorIndicator.Name = "colorIndicator";
			this.colorIndicator.Size = new System.Drawing.Size(48, 48);
			this.colorIndicator.TabIndex = 24;
			this.colorIndicator.SelectedForeColorChanged += new System.EventHandler(this.colorIndicator_SelectedForeColorChanged);
			this.colorIndicator.SelectedBackColorChanged += new System.EventHandler(this.colorIndicator_SelectedBackColorChanged);
			this.colorIndicator.ColorsSwitched += new System.EventHandler(this.colorIndicator_ColorsSwitched);
			// 
			// colorPalette
			// 
			this.colorPalette.AcceptsFocus = false;
			this.colorPalette.AutoSize = false;
			this.colorPalette.ColorBoxWidth = 11;
			this.colorPalette.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorPalette.IncludeKnownColors = false;
			this.colorPalette.Location = new System.Drawing.Point(0, 52);
			this.colorPalette.Name = "colorPalette";
			this.colorPalette.ShowToolTips = false;
			this.colorPalette.Size = new System.Drawing.Size(108, 299);
			this.colorPalette.TabIndex = 1;
			this.colorPalette.TabStop = false;
			this.colorPalette.ColorSelected += new Infragistics.Win.UltraImageEditor.ColorSelectedEventHandler(this.colorPalette_ColorSelected);
			this.colorPalette.MouseMove += new System.Windows.Forms.MouseEventHandler(this.colorPalette_MouseMove);
			this.colorPalette.MouseLeave += new System.EventHandler(this.colorPalette_MouseLeave);
			// 
			// picPreview
			// 
			this.picPreview.Location = new System.Drawing.Point(-10000, -10000);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(80, 80);
			this.picPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picPreview.TabIndex = 2;
			this.picPreview.TabStop = false;
			// 
			// tbmImageEditor
			// 
			this.tbmImageEditor.DesignerFlags = 1;
			this.tbmImageEditor.DockWithinContainer = this;
			set1.AllowAllUp = false;
			set3.AllowAllUp = false;
			set4.AllowAllUp = false;
			set5.AllowAllUp = false;
			this.tbmImageEditor.OptionSets.Add(set1);
			this.tbmImageEditor.OptionSets.Add(set2);
			this.tbmImageEditor.OptionSets.Add(set3);
			this.tbmImageEditor.OptionSets.Add(set4);
			this.tbmImageEditor.OptionSets.Add(set5);
			this.tbmImageEditor.ShowFontNamesInFont = false;
			this.tbmImageEditor.ShowFullMenusDelay = 500;
			this.tbmImageEditor.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;

			// Set up the drawing tools toolbar
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.FloatingSize = new System.Drawing.Size(410, 24);
			ultraToolbar1.Text = "Drawing Tools";
			tool5.Checked = true;
			tool13.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.Tools.AddRange(new ToolBase[] { tool1, tool2, tool3, tool4, tool5, tool6, tool7, tool8, tool9, tool10, tool11, tool12, tool13 });

			// Set up the text toolbar
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 2;
			ultraToolbar2.Text = "TextTools";
			tool15.InstanceProps.Width = 112;
			tool16.InstanceProps.IsFirstInGroup = true;
			ultraToolbar2.Tools.AddRange(new ToolBase[] { tool14, tool15, tool16, tool17, tool18 });
			ultraToolbar2.Visible = false;

			// Build the main menu
			ultraToolbar3.DockedColumn = 0;
			ultraToolbar3.DockedRow = 0;
			ultraToolbar3.IsMainMenuBar = true;
			ultraToolbar3.Text = "Main Menu";
			ultraToolbar3.Tools.AddRange(new ToolBase[] { tool19, tool20, tool21, tool22, tool23 });

			this.tbmImageEditor.Toolbars.AddRange(new UltraToolbar[] { ultraToolbar1, ultraToolbar2, ultraToolbar3 });
			tool24.Checked = true;
			tool24.OptionSetKey = "DrawingTool";
			appearance1.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.Image")));
			tool24.SharedProps.AppearancesSmall.Appearance = appearance1;
			tool24.SharedProps.Caption = "Pencil";
			tool24.SharedProps.Category = "Tools";
			tool25.OptionSetKey = "DrawingTool";
			appearance2.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.Image")));
			tool25.SharedProps.AppearancesSmall.Appearance = appearance2;
			tool25.SharedProps.Caption = "Line";
			tool25.SharedProps.Category = "Tools";
			tool26.OptionSetKey = "DrawingTool";
			appearance3.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance3.Image")));
			tool26.SharedProps.AppearancesSmall.Appearance = appearance3;
			tool26.SharedProps.Caption = "Arc";
			tool26.SharedProps.Category = "Tools";
			tool27.OptionSetKey = "DrawingTool";
			appearance4.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance4.Image")));
			tool27.SharedProps.AppearancesSmall.Appearance = appearance4;
			tool27.SharedProps.Caption = "Brush";
			tool27.SharedProps.Category = "Tools";
			tool28.OptionSetKey = "DrawingTool";
			appearance5.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance5.Image")));
			tool28.SharedProps.AppearancesSmall.Appearance = appearance5;
			tool28.SharedProps.Caption = "Rectangle";
			tool28.SharedProps.Category = "Tools";
			tool29.OptionSetKey = "DrawingTool";
			appearance6.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance6.Image")));
			tool29.SharedProps.AppearancesSmall.Appearance = appearance6;
			tool29.SharedProps.Caption = "Outlined Rectangle";
			tool29.SharedProps.Category = "Tools";
			tool30.OptionSetKey = "DrawingTool";
			appearance7.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance7.Image")));
			tool30.SharedProps.AppearancesSmall.Appearance = appearance7;
			tool30.SharedProps.Caption = "Ellipse";
			tool30.SharedProps.Category = "Tools";
			tool31.OptionSetKey = "DrawingTool";
			appearance8.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance8.Image")));
			tool31.SharedProps.AppearancesSmall.Appearance = appearance8;
			tool31.SharedProps.Caption = "Outlined Ellipse";
			tool31.SharedProps.Category = "Tools";
			tool32.OptionSetKey = "DrawingTool";
			appearance9.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance9.Image")));
			tool32.SharedProps.AppearancesSmall.Appearance = appearance9;
			tool32.SharedProps.Caption = "Eraser";
			tool32.SharedProps.Category = "Tools";
			tool33.OptionSetKey = "DrawingTool";
			appearance10.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance10.Image")));
			tool33.SharedProps.AppearancesSmall.Appearance = appearance10;
			tool33.SharedProps.Caption = "Airbrush";
			tool33.SharedProps.Category = "Tools";
			tool34.OptionSetKey = "DrawingTool";
			appearance11.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance11.Image")));
			tool34.SharedProps.AppearancesSmall.Appearance = appearance11;
			tool34.SharedProps.Caption = "Text";
			tool34.SharedProps.Category = "Tools";
			tool35.OptionSetKey = "DrawingTool";
			appearance12.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance12.Image")));
			tool35.SharedProps.AppearancesSmall.Appearance = appearance12;
			tool35.SharedProps.Caption = "Filled Ellipse";
			tool35.SharedProps.Category = "Tools";
			tool36.OptionSetKey = "DrawingTool";
			appearance13.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance13.Image")));
			tool36.SharedProps.AppearancesSmall.Appearance = appearance13;
			tool36.SharedProps.Caption = "Filled Rectangle";
			tool36.SharedProps.Category = "Tools";
			tool37.OptionSetKey = "DrawingTool";
			appearance14.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance14.Image")));
			tool37.SharedProps.AppearancesSmall.Appearance = appearance14;
			tool37.SharedProps.Caption = "Rounded Rectangle";
			tool37.SharedProps.Category = "Tools";
			tool37.SharedProps.ShowInCustomizer = false;
			tool38.OptionSetKey = "DrawingTool";
			appearance15.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance15.Image")));
			tool38.SharedProps.AppearancesSmall.Appearance = appearance15;
			tool38.SharedProps.Caption = "Outlined Rounded Rectangle";
			tool38.SharedProps.Category = "Tools";
			tool38.SharedProps.ShowInCustomizer = false;
			tool39.OptionSetKey = "DrawingTool";
			appearance16.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance16.Image")));
			tool39.SharedProps.AppearancesSmall.Appearance = appearance16;
			tool39.SharedProps.Caption = "Filled Rounded Rectangle";
			tool39.SharedProps.Category = "Tools";
			tool39.SharedProps.ShowInCustomizer = false;
			tool40.OptionSetKey = "DrawingTool";
			appearance17.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance17.Image")));
			tool40.SharedProps.AppearancesSmall.Appearance = appearance17;
			tool40.SharedProps.Caption = "Rectangle Selection";
			tool40.SharedProps.Category = "Tools";
			tool41.OptionSetKey = "DrawingTool";
			appearance18.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance18.Image")));
			tool41.SharedProps.AppearancesSmall.Appearance = appearance18;
			tool41.SharedProps.Caption = "Irregular Selection";
			tool41.SharedProps.Category = "Tools";
			tool41.SharedProps.ShowInCustomizer = false;
			tool42.OptionSetKey = "DrawingTool";
			appearance19.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance19.Image")));
			tool42.SharedProps.AppearancesSmall.Appearance = appearance19;
			tool42.SharedProps.Caption = "Pick Color";
			tool42.SharedProps.Category = "Tools";
			tool43.OptionSetKey = "DrawingTool";
			appearance20.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance20.Image")));
			tool43.SharedProps.AppearancesSmall.Appearance = appearance20;
			tool43.SharedProps.Caption = "Fill Area";
			tool43.SharedProps.Category = "Tools";
			tool44.OptionSetKey = "DrawingTool";
			appearance21.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance21.Image")));
			tool44.SharedProps.AppearancesSmall.Appearance = appearance21;
			tool44.SharedProps.Caption = "Choose Hot Spot";
			tool44.SharedProps.Category = "Tools";
			tool44.SharedProps.ShowInCustomizer = false;
			appearance22.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance22.Image")));
			tool45.SharedProps.AppearancesSmall.Appearance = appearance22;
			tool45.SharedProps.Caption = "Cut";
			tool45.SharedProps.Category = "Actions";
			tool45.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance23.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance23.Image")));
			tool46.SharedProps.AppearancesSmall.Appearance = appearance23;
			tool46.SharedProps.Caption = "Copy";
			tool46.SharedProps.Category = "Actions";
			tool46.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance24.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance24.Image")));
			tool47.SharedProps.AppearancesSmall.Appearance = appearance24;
			tool47.SharedProps.Caption = "Paste";
			tool47.SharedProps.Category = "Actions";
			tool47.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			appearance25.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance25.Image")));
			tool48.SharedProps.AppearancesSmall.Appearance = appearance25;
			tool48.SharedProps.Caption = "Flip Vertical";
			tool48.SharedProps.Category = "Actions";
			tool48.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
			appearance26.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance26.Image")));
			tool49.SharedProps.AppearancesSmall.Appearance = appearance26;
			tool49.SharedProps.Caption = "Flip Horizontal";
			tool49.SharedProps.Category = "Actions";
			appearance27.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance27.Image")));
			tool50.SharedProps.AppearancesSmall.Appearance = appearance27;
			tool50.SharedProps.Caption = "Rotate Right";
			tool50.SharedProps.Category = "Actions";
			tool50.SharedProps.ToolTipText = "Rotate Right 90°";
			appearance28.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance28.Image")));
			tool51.SharedProps.AppearancesSmall.Appearance = appearance28;
			tool51.SharedProps.Caption = "Rotate Left";
			tool51.SharedProps.Category = "Actions";
			tool51.SharedProps.ToolTipText = "Rotate Left 90°";
			tool52.Checked = true;
			appearance29.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance29.Image")));
			tool52.SharedProps.AppearancesSmall.Appearance = appearance29;
			tool52.SharedProps.Caption = "Show Grid";
			tool52.SharedProps.Category = "Actions";
			tool52.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			appearance30.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance30.Image")));
			tool53.SharedProps.AppearancesSmall.Appearance = appearance30;
			tool53.SharedProps.Caption = "Undo";
			tool53.SharedProps.Category = "Actions";
			tool53.SharedProps.Enabled = false;
			tool53.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			appearance31.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance31.Image")));
			tool54.SharedProps.AppearancesSmall.Appearance = appearance31;
			tool54.SharedProps.Caption = "Redo";
			tool54.SharedProps.Category = "Actions";
			tool54.SharedProps.Enabled = false;
			tool54.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			tool55.OptionSetKey = "GradientStyles";
			appearance32.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance32.Image")));
			tool55.SharedProps.AppearancesSmall.Appearance = appearance32;
			tool55.SharedProps.Caption = "Horizontal";
			tool55.SharedProps.Category = "Gradient Styles";
			tool56.OptionSetKey = "GradientStyles";
			appearance33.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance33.Image")));
			tool56.SharedProps.AppearancesSmall.Appearance = appearance33;
			tool56.SharedProps.Caption = "Vertical";
			tool56.SharedProps.Category = "Gradient Styles";
			tool57.OptionSetKey = "GradientStyles";
			appearance34.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance34.Image")));
			tool57.SharedProps.AppearancesSmall.Appearance = appearance34;
			tool57.SharedProps.Caption = "HorizontalBump";
			tool57.SharedProps.Category = "Gradient Styles";
			tool58.OptionSetKey = "GradientStyles";
			appearance35.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance35.Image")));
			tool58.SharedProps.AppearancesSmall.Appearance = appearance35;
			tool58.SharedProps.Caption = "VerticalBump";
			tool58.SharedProps.Category = "Gradient Styles";
			tool59.OptionSetKey = "GradientStyles";
			appearance36.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance36.Image")));
			tool59.SharedProps.AppearancesSmall.Appearance = appearance36;
			tool59.SharedProps.Caption = "ForwardDiagonal";
			tool59.SharedProps.Category = "Gradient Styles";
			tool60.OptionSetKey = "GradientStyles";
			appearance37.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance37.Image")));
			tool60.SharedProps.AppearancesSmall.Appearance = appearance37;
			tool60.SharedProps.Caption = "BackwardDiagonal";
			tool60.SharedProps.Category = "Gradient Styles";
			tool61.OptionSetKey = "GradientStyles";
			appearance38.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance38.Image")));
			tool61.SharedProps.AppearancesSmall.Appearance = appearance38;
			tool61.SharedProps.Caption = "Circular";
			tool61.SharedProps.Category = "Gradient Styles";
			tool62.OptionSetKey = "GradientStyles";
			appearance39.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance39.Image")));
			tool62.SharedProps.AppearancesSmall.Appearance = appearance39;
			tool62.SharedProps.Caption = "Elliptical";
			tool62.SharedProps.Category = "Gradient Styles";
			tool63.OptionSetKey = "GradientStyles";
			appearance40.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance40.Image")));
			tool63.SharedProps.AppearancesSmall.Appearance = appearance40;
			tool63.SharedProps.Caption = "Rectangular";
			tool63.SharedProps.Category = "Gradient Styles";
			tool64.OptionSetKey = "BrushSizes";
			appearance41.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance41.Image")));
			tool64.SharedProps.AppearancesSmall.Appearance = appearance41;
			tool64.SharedProps.Caption = "Small Square";
			tool64.SharedProps.Category = "Brush Sizes";
			tool64.Tag = 1;
			tool65.OptionSetKey = "BrushSizes";
			appearance42.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance42.Image")));
			tool65.SharedProps.AppearancesSmall.Appearance = appearance42;
			tool65.SharedProps.Caption = "Medium Square";
			tool65.SharedProps.Category = "Brush Sizes";
			tool65.Tag = 3;
			tool65.Checked = true;
			tool66.OptionSetKey = "BrushSizes";
			appearance43.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance43.Image")));
			tool66.SharedProps.AppearancesSmall.Appearance = appearance43;
			tool66.SharedProps.Caption = "Large Square";
			tool66.SharedProps.Category = "Brush Sizes";
			tool66.Tag = 5;
			tool67.OptionSetKey = "BrushSizes";
			appearance44.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance44.Image")));
			tool67.SharedProps.AppearancesSmall.Appearance = appearance44;
			tool67.SharedProps.Caption = "Extra Large Square";
			tool67.SharedProps.Category = "Brush Sizes";
			tool67.Tag = 7;
			appearance45.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance45.Image")));
			tool68.SharedProps.AppearancesSmall.Appearance = appearance45;
			tool68.SharedProps.Caption = "Bold";
			tool68.SharedProps.Category = "Text Tools";
			appearance46.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance46.Image")));
			tool69.SharedProps.AppearancesSmall.Appearance = appearance46;
			tool69.SharedProps.Caption = "Italic";
			tool69.SharedProps.Category = "Text Tools";
			appearance47.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance47.Image")));
			tool70.SharedProps.AppearancesSmall.Appearance = appearance47;
			tool70.SharedProps.Caption = "Underlined";
			tool70.SharedProps.Category = "Text Tools";
			tool71.SharedProps.Caption = "Font:";
			tool71.SharedProps.Category = "Text Tools";
			tool71.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			tool72.AllowTearaway = true;
			tool72.DropDownArrowStyle = DropDownArrowStyle.SegmentedStateButton;
			tool72.SharedProps.Caption = "GradientStyle";
			tool72.SharedProps.Category = "Gradient Styles";
			tool72.Tools.AddRange(new ToolBase[] { tool73, tool74, tool75, tool76, tool77, tool78, tool79, tool80, tool81 });
			tool82.AllowTearaway = true;
			tool82.SharedProps.Caption = "Brush Size";
			tool82.SharedProps.Category = "Brush Sizes";
			tool82.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			tool84.Checked = true;
			tool82.Tools.AddRange(new ToolBase[] { tool83, tool84, tool85, tool86, tool87, tool88, tool89, tool90 });
			appearance48.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance48.Image")));
			tool91.SharedProps.AppearancesSmall.Appearance = appearance48;
			tool91.SharedProps.Caption = "Move Up";
			tool91.SharedProps.Category = "Move Image";
			appearance49.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance49.Image")));
			tool92.SharedProps.AppearancesSmall.Appearance = appearance49;
			tool92.SharedProps.Caption = "Move Down";
			tool92.SharedProps.Category = "Move Image";
			appearance50.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance50.Image")));
			tool93.SharedProps.AppearancesSmall.Appearance = appearance50;
			tool93.SharedProps.Caption = "Move Left";
			tool93.SharedProps.Category = "Move Image";
			appearance51.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance51.Image")));
			tool94.SharedProps.AppearancesSmall.Appearance = appearance51;
			tool94.SharedProps.Caption = "Move Right";
			tool94.SharedProps.Category = "Move Image";
			tool95.AllowTearaway = true;
			tool95.DropDownArrowStyle = DropDownArrowStyle.Segmented;
			tool95.SharedProps.Caption = "Move Image";
			tool95.SharedProps.Category = "Menus";
			tool95.Tools.AddRange(new ToolBase[] { tool96, tool97, tool98, tool99 });
			appearance52.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance52.Image")));
			tool100.SharedProps.AppearancesSmall.Appearance = appearance52;
			tool100.SharedProps.Caption = "Zoom In";
			tool100.SharedProps.Category = "Actions";
			tool100.SharedProps.Enabled = false;
			appearance53.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance53.Image")));
			tool101.SharedProps.AppearancesSmall.Appearance = appearance53;
			tool101.SharedProps.Caption = "Zoom Out";
			tool101.SharedProps.Category = "Actions";
			tool101.SharedProps.Enabled = false;
			appearance54.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance54.Image")));
			tool102.SharedProps.AppearancesSmall.Appearance = appearance54;
			tool102.SharedProps.Caption = "Zoom Fit";
			tool102.SharedProps.Category = "Actions";
			tool102.SharedProps.Shortcut = System.Windows.Forms.Shortcut.Ctrl0;
			appearance55.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance55.Image")));
			tool103.SharedProps.AppearancesSmall.Appearance = appearance55;
			tool103.SharedProps.Caption = "Invert Colors";
			tool103.SharedProps.Category = "Actions";
			tool104.AllowTearaway = true;
			tool104.DropDownArrowStyle = DropDownArrowStyle.Standard;
			appearance56.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance56.Image")));
			tool104.SharedProps.AppearancesSmall.Appearance = appearance56;
			tool104.SharedProps.Caption = "ForeColor";
			tool104.SharedProps.Category = "Format";
			tool104.ShowAutomaticColor = false;
			tool104.ShowTransparentColor = true;
			tool105.AllowTearaway = true;
			tool105.DropDownArrowStyle = DropDownArrowStyle.Standard;
			appearance57.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance57.Image")));
			tool105.SharedProps.AppearancesSmall.Appearance = appearance57;
			tool105.SharedProps.Caption = "BackColor";
			tool105.SharedProps.Category = "Format";
			tool105.ShowAutomaticColor = false;
			tool105.ShowTransparentColor = true;
			appearance58.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance58.Image")));
			tool106.SharedProps.AppearancesSmall.Appearance = appearance58;
			tool106.SharedProps.Caption = "Capture Image";
			tool106.SharedProps.Category = "Actions";
			tool107.OptionSetKey = "BrushSizes";
			appearance59.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance59.Image")));
			tool107.SharedProps.AppearancesSmall.Appearance = appearance59;
			tool107.SharedProps.Caption = "Small Circle";
			tool107.SharedProps.Category = "Brush Sizes";
			tool108.OptionSetKey = "BrushSizes";
			appearance60.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance60.Image")));
			tool108.SharedProps.AppearancesSmall.Appearance = appearance60;
			tool108.SharedProps.Caption = "Medium Circle";
			tool108.SharedProps.Category = "Brush Sizes";
			tool109.OptionSetKey = "BrushSizes";
			appearance61.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance61.Image")));
			tool109.SharedProps.AppearancesSmall.Appearance = appearance61;
			tool109.SharedProps.Caption = "Large Circle";
			tool109.SharedProps.Category = "Brush Sizes";
			tool110.OptionSetKey = "BrushSizes";
			appearance62.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance62.Image")));
			tool110.SharedProps.AppearancesSmall.Appearance = appearance62;
			tool110.SharedProps.Caption = "Extra Large Circle";
			tool110.SharedProps.Category = "Brush Sizes";
			tool111.DropDownStyle = DropDownStyle.DropDown;
			tool111.SharedProps.Caption = "Font Size:";
			tool111.SharedProps.Category = "Text Tools";
			tool111.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			valueList2.DropDownListMinWidth = 0;
			valueListItem1.DataValue = ((float)(6));
			valueListItem2.DataValue = ((float)(8));
			valueListItem3.DataValue = ((float)(9));
			valueListItem4.DataValue = ((float)(10));
			valueListItem5.DataValue = ((float)(10.5));
			valueListItem6.DataValue = ((float)(11));
			valueListItem7.DataValue = ((float)(12));
			valueListItem8.DataValue = ((float)(14));
			valueListItem9.DataValue = ((float)(16));
			valueList2.ValueListItems.Add(valueListItem1);
			valueList2.ValueListItems.Add(valueListItem2);
			valueList2.ValueListItems.Add(valueListItem3);
			valueList2.ValueListItems.Add(valueListItem4);
			valueList2.ValueListItems.Add(valueListItem5);
			valueList2.ValueListItems.Add(valueListItem6);
			valueList2.ValueListItems.Add(valueListItem7);
			valueList2.ValueListItems.Add(valueListItem8);
			valueList2.ValueListItems.Add(valueListItem9);
			tool111.ValueList = valueList2;
			tool111.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.Hide;
			tool112.OptionSetKey = "DrawingTool";
			appearance63.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance63.Image")));
			tool112.SharedProps.AppearancesSmall.Appearance = appearance63;
			tool112.SharedProps.Caption = "Erase Color";
			tool112.SharedProps.Category = "Tools";
			tool113.Checked = true;
			tool113.OptionSetKey = "EraserSize";
			appearance64.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance64.Image")));
			tool113.SharedProps.AppearancesSmall.Appearance = appearance64;
			tool113.SharedProps.Caption = "Small Eraser";
			tool113.SharedProps.Category = "Eraser Brush Size";
			tool114.OptionSetKey = "EraserSize";
			appearance65.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance65.Image")));
			tool114.SharedProps.AppearancesSmall.Appearance = appearance65;
			tool114.SharedProps.Caption = "Medium Eraser";
			tool114.SharedProps.Category = "Eraser Brush Size";
			tool115.OptionSetKey = "EraserSize";
			appearance66.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance66.Image")));
			tool115.SharedProps.AppearancesSmall.Appearance = appearance66;
			tool115.SharedProps.Caption = "Large Eraser";
			tool115.SharedProps.Category = "Eraser Brush Size";
			tool116.OptionSetKey = "EraserSize";
			appearance67.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance67.Image")));
			tool116.SharedProps.AppearancesSmall.Appearance = appearance67;
			tool116.SharedProps.Caption = "Extra Large Eraser";
			tool116.SharedProps.Category = "Eraser Brush Size";
			tool117.SharedProps.Caption = "Eraser Size";
			tool117.SharedProps.Category = "Eraser Brush Size";
			tool117.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			tool118.Checked = true;
			tool117.Tools.AddRange(new ToolBase[] { tool118, tool119, tool120, tool121 });
			tool122.SharedProps.Caption = "&Edit";
			tool122.SharedProps.Category = "Menus";
			tool125.InstanceProps.IsFirstInGroup = true;
			tool122.Tools.AddRange(new ToolBase[] { tool123, tool124, tool125, tool126, tool127 });
			tool128.SharedProps.Caption = "&View";
			tool128.SharedProps.Category = "Menus";
			tool129.Checked = true;
			tool130.InstanceProps.IsFirstInGroup = true;
			tool133.Checked = true;
			tool133.InstanceProps.IsFirstInGroup = true;
			tool133.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool128.Tools.AddRange(new ToolBase[] { tool129, tool130, tool131, tool132, tool133 });
			tool134.SharedProps.Caption = "&Tools";
			tool134.SharedProps.Category = "Menus";
			tool134.Tools.AddRange(new ToolBase[] { tool135, tool136, tool137, tool138, tool139, tool140, tool141, tool142, tool143, tool144, tool145, tool146, tool147, tool148, tool149, tool150, tool151 });
			tool152.Checked = true;
			tool152.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool152.SharedProps.Caption = "StatusBar";
			tool152.SharedProps.Category = "View";
			tool153.SharedProps.Caption = "&Image";
			tool153.SharedProps.Category = "Menus";
			tool153.AllowTearaway = true;
			tool159.InstanceProps.IsFirstInGroup = true;
			tool163.InstanceProps.IsFirstInGroup = true;
			tool153.Tools.AddRange(new ToolBase[] { tool154, tool155, tool156, tool157, tool158, tool159, tool160, tool161, tool162, tool163, tool164, tool165 });
			tool166.SharedProps.Caption = "&Palette";
			tool166.SharedProps.Category = "Menus";
			tool167.Checked = true;
			tool167.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool168.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool169.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool170.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool171.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool166.Tools.AddRange(new ToolBase[] { tool167, tool168, tool169, tool170, tool171 });
			tool172.Checked = true;
			tool172.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool172.OptionSetKey = "Palette";
			tool172.SharedProps.Caption = "&Standard";
			tool172.SharedProps.Category = "Palette";
			tool173.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool173.OptionSetKey = "Palette";
			tool173.SharedProps.Caption = "&Gray Scale";
			tool173.SharedProps.Category = "Palette";
			tool174.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool174.OptionSetKey = "Palette";
			tool174.SharedProps.Caption = "&Web Safe Colors";
			tool174.SharedProps.Category = "Palette";
			tool175.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool175.OptionSetKey = "Palette";
			tool175.SharedProps.Caption = "HSL Colors";
			tool175.SharedProps.Category = "Palette";
			tool176.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			tool176.OptionSetKey = "Palette";
			tool176.SharedProps.Caption = "16 Colors";
			tool176.SharedProps.Category = "Palette";
			tool177.SharedProps.Caption = "&Eraser";
			tool177.SharedProps.Category = "Menus";
			tool177.Tools.AddRange(new ToolBase[] { tool178, tool179, tool180 });
			tool181.SharedProps.Caption = "&Clear Image";
			tool181.SharedProps.Category = "Actions";
			tool181.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			tool182.SharedProps.Caption = "&File";
			tool182.SharedProps.Category = "Menus";
			tool185.InstanceProps.IsFirstInGroup = true;
			tool186.InstanceProps.IsFirstInGroup = true;
			tool182.Tools.AddRange(new ToolBase[] { tool183, tool184, tool185, tool186 });
			tool187.DropDownArrowStyle = DropDownArrowStyle.SegmentedStateButton;
			tool187.SharedProps.Caption = RectangleMenuToolKey;
			tool187.SharedProps.Category = "Tools";
			tool187.Tools.AddRange(new ToolBase[] { tool188, tool189, tool190 });
			tool191.DropDownArrowStyle = DropDownArrowStyle.SegmentedStateButton;
			tool191.SharedProps.Caption = EllipseMenuToolKey;
			tool191.SharedProps.Category = "Tools";
			tool191.Tools.AddRange(new ToolBase[] { tool192, tool193, tool194 });
			tool195.SharedProps.Caption = "&New...";
			tool195.SharedProps.Category = "File";
			tool195.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			tool196.SharedProps.Caption = "&Open...";
			tool196.SharedProps.Category = "File";
			tool196.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			tool197.SharedProps.Caption = "E&xit";
			tool197.SharedProps.Category = "File";
			tool198.SharedProps.Caption = "&Save Copy As...";
			tool198.SharedProps.Category = "File";
			tool199.SharedProps.Caption = "&Image Size...";
			tool199.SharedProps.Category = "Actions";
			tool199.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			this.tbmImageEditor.Tools.AddRange(new ToolBase[] { tool24, tool25, tool26, tool27, tool28, tool29, tool30, tool31, tool32, tool33, tool34, tool35, tool36, tool37, tool38, tool39, tool40, tool41, tool42, tool43, tool44, tool45, tool46, tool47, tool48, tool49, tool50, tool51, tool52, tool53, tool54, tool55, tool56, tool57, tool58, tool59, tool60, tool61, tool62, tool63, tool64, tool65, tool66, tool67, tool68, tool69, tool70, tool71, tool72, tool82, tool91, tool92, tool93, tool94, tool95, tool100, tool101, tool102, tool103, tool104, tool105, tool106, tool107, tool108, tool109, tool110, tool111, tool112, tool113, tool114, tool115, tool116, tool117, tool122, tool128, tool134, tool152, tool153, tool166, tool172, tool173, tool174, tool175, tool176, tool177, tool181, tool182, tool187, tool191, tool195, tool196, tool197, tool198, tool199 });
			this.tbmImageEditor.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tbmImageEditor_ToolClick);
			this.tbmImageEditor.ToolKeyPress += new Infragistics.Win.UltraWinToolbars.ToolKeyPressEventHandler(this.tbmImageEditor_ToolKeyPress);
			this.tbmImageEditor.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.tbmImageEditor_ToolValueChanged);
			// 
			// Form1_Fill_Panel
			// 
			this.Form1_Fill_Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.imgEditor,
																						   this.picPreview,
																						   this.spltVertical,
																						   this.pnlPalette});
			this.Form1_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.Form1_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Form1_Fill_Panel.Location = new System.Drawing.Point(0, 25);
			this.Form1_Fill_Panel.Name = "Form1_Fill_Panel";
			this.Form1_Fill_Panel.Size = new System.Drawing.Size(443, 351);
			this.Form1_Fill_Panel.TabIndex = 0;
			// 
			// imgEditor
			// 
			this.imgEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imgEditor.Location = new System.Drawing.Point(114, 0);
			this.imgEditor.MagnificationLevel = 18.16667f;
			this.imgEditor.Name = "imgEditor";
			this.imgEditor.Size = new System.Drawing.Size(329, 351);
			this.imgEditor.TabIndex = 0;
			this.imgEditor.MagnificationLevelChanged += new System.EventHandler(this.imgEditor_MagnificationLevelChanged);
			this.imgEditor.EditModeChanged += new System.EventHandler(this.imgEditor_EditModeChanged);
			this.imgEditor.DuringImageEdit += new Infragistics.Win.UltraImageEditor.DuringImageEditEventHandler(this.imgEditor_DuringImageEdit);
			this.imgEditor.ColorSelectColorChanged += new Infragistics.Win.UltraImageEditor.ColorSelectedEventHandler(this.imgEditor_ColorSelectColorChanged);
			this.imgEditor.DrawingFontChanged += new Infragistics.Win.UltraImageEditor.DrawingFontChangedEventHandler(this.imgEditor_DrawingFontChanged);
			this.imgEditor.MouseVirtualPositionChanged += new Infragistics.Win.UltraImageEditor.MouseVirtualPositionChangedEventHandler( this.imgEditor_MouseVirtualPositionChanged );
			this.imgEditor.AfterImageEdited += new Infragistics.Win.UltraImageEditor.AfterImageEditedEventHandler(this.imgEditor_AfterImageEdited);
			// 
			// spltVertical
			// 
			this.spltVertical.Location = new System.Drawing.Point(108, 0);
			this.spltVertical.Name = "spltVertical";
			this.spltVertical.Size = new System.Drawing.Size(6, 351);
			this.spltVertical.TabIndex = 27;
			this.spltVertical.TabStop = false;
			this.spltVertical.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.spltVertical_SplitterMoving);
			// 
			// pnlPalette
			// 
			this.pnlPalette.Controls.AddRange(new System.Windows.Forms.Control[] {   this.colorPalette,   this.pnlColorIndicator });
			this.pnlPalette.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlPalette.Name = "pnlPalette";
			this.pnlPalette.Size = new System.Drawing.Size(108, 351);
			this.pnlPalette.TabIndex = 26;
			// 
			// pnlColorIndicator
			// 
			this.pnlColorIndicator.Controls.AddRange(new System.Windows.Forms.Control[] {   this.colorIndicator });
			this.pnlColorIndicator.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlColorIndicator.Name = "pnlColorIndicator";
			this.pnlColorIndicator.Size = new System.Drawing.Size(108, 52);
			this.pnlColorIndicator.TabIndex = 25;
			this.pnlColorIndicator.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlColorIndicator_Layout);
			// 
			// _CustomizeDialogImageEditor_Toolbars_Dock_Area_Left
			// 
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(217, 217, 167);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.Name = "_CustomizeDialogImageEditor_Toolbars_Dock_Area_Left";
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 351);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmImageEditor;
			// 
			// _CustomizeDialogImageEditor_Toolbars_Dock_Area_Right
			// 
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(217, 217, 167);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(443, 25);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.Name = "_CustomizeDialogImageEditor_Toolbars_Dock_Area_Right";
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(37, 351);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmImageEditor;
			// 
			// _CustomizeDialogImageEditor_Toolbars_Dock_Area_Top
			// 
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(217, 217, 167);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.Name = "_CustomizeDialogImageEditor_Toolbars_Dock_Area_Top";
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(480, 25);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmImageEditor;
			// 
			// _CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom
			// 
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(217, 217, 167);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 376);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.Name = "_CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom";
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(480, 0);
			this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmImageEditor;
			// 
			// statusBar
			// 
			this.sbMain.Location = new System.Drawing.Point(0, 372);
			this.sbMain.Name = "sbMain";
			ultraStatusBarImageSize.Key = "ImageSize";
			ultraStatusBarImageSize.Text = "W: {0} H: {1}";
			ultraStatusBarImageSize.WrapText = Infragistics.Win.DefaultableBoolean.False;
			ultraStatusBarLocation.Key = "Location";
			ultraStatusBarLocation.Text = "X: {0} Y: {1}";
			ultraStatusBarLocation.WrapText = Infragistics.Win.DefaultableBoolean.False;
			ultraStatusBarRGB.Key = "RGB";
			ultraStatusBarRGB.Width = 135;
			ultraStatusBarRGB.Text = "R: {0} G: {1} B:{2}";
			ultraStatusBarRGB.WrapText = Infragistics.Win.DefaultableBoolean.False;
			ultraStatusBarHLS.Key = "HLS";
			ultraStatusBarHLS.Text = "H: {0} L: {1} S:{2}";
			ultraStatusBarHLS.WrapText = Infragistics.Win.DefaultableBoolean.False;
			ultraStatusBarHLS.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			this.sbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
																									  ultraStatusBarImageSize,
																									  ultraStatusBarLocation,
																									  ultraStatusBarRGB,
																									  ultraStatusBarHLS});
			this.sbMain.Size = new System.Drawing.Size(480, 26);
			this.sbMain.TabIndex = 5;
			this.sbMain.SizeGripVisible = Infragistics.Win.DefaultableBoolean.True;
			this.sbMain.Text = "ultraStatusBar1";
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.FileName = "doc1";
			// 
			// CustomizeDialogImageEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 398);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.Form1_Fill_Panel,
																	  this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Left,
																	  this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Right,
																	  this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Top,
																	  this._CustomizeDialogImageEditor_Toolbars_Dock_Area_Bottom,
																	  this.sbMain});
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogImageEditor";
			this.Text = "Image Editor";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.tbmImageEditor)).EndInit();
			this.Form1_Fill_Panel.ResumeLayout(false);
			this.pnlPalette.ResumeLayout(false);
			this.pnlColorIndicator.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion // Main Contents

		#endregion //Autogenerated

		#endregion // InitializeComponent
		
		/// <summary>
		/// Runs once per form instance: restores remembered state, pushes the editor's current
		/// font, colours and sizes into the tools, then localizes strings and applies app styling.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Restore the cached state of the toolbar, if any.
			//
			bool retVal = LoadPreviousState( );

			// Move these controls off to the side when loading.
			//
			this.colorIndicator.Location = new System.Drawing.Point( -10000, -10000 );
			// picPreview stays off screen, so it only holds preview images; the palette is docked
			// Fill, so layout decides its real position.
			this.colorPalette.Location = new System.Drawing.Point( -10000, -10000 );
			this.picPreview.Location = new System.Drawing.Point( -10000, -10000 );

			// Fill the font tools from the editor's font, which LoadPreviousState may already have
			// rebuilt from restored tools.
			GetImageEditorFont( imgEditor.DrawingFont );

			// Push the editor colours into the picker tools and the colour indicator, back colour
			// first, then fore colour.
			SynchronizeColors( imgEditor.DrawingBackColor, ImageEditColorType.BackColor );
			SynchronizeColors( imgEditor.DrawingForeColor, ImageEditColorType.ForeColor );

			// The gradient menu's image is always refreshed, falling back to the horizontal tool
			// when no gradient is selected; for this segmented menu its checked state follows that
			// tool.
			OptionSet gradientToolsSet = this.tbmImageEditor.OptionSets["GradientStyles"];
			PopupMenuTool gradientStyleToolMenu = this.tbmImageEditor.Tools["GradientStyle"] as PopupMenuTool;
			// If no tool of the option set is checked, use the horizontal gradient tool.
			//
			ToolBase selectedGradientTool = null != gradientToolsSet.SelectedTool ? gradientToolsSet.SelectedTool : this.tbmImageEditor.Tools[ "GradientHorizontal" ];
			InitializeMenuImageFromKey( gradientStyleToolMenu, selectedGradientTool );

			// Without a restored state, the Move, Rectangle and Ellipse menus get their default
			// image and a Tag naming the tool that a click on the menu itself will repeat or
			// toggle.
			if ( !retVal )
			{
				// Move Menu
				InitializeMenuImageFromKey( this.tbmImageEditor.Tools["Move Image"] as PopupMenuTool, this.tbmImageEditor.Tools["Move Up"] );

				// Rectangle And Ellipse Menus
				InitializeMenuImageFromKey( this.tbmImageEditor.Tools[ RectangleMenuToolKey ] as PopupMenuTool, this.tbmImageEditor.Tools[ "DrawRectangleOutlineTool" ] );
				InitializeMenuImageFromKey( this.tbmImageEditor.Tools[ EllipseMenuToolKey ] as PopupMenuTool, this.tbmImageEditor.Tools[ "DrawEllipseOutlineTool" ] );
			}

			// Brush Size Menu
			this.ProcessBrushSizeToolClick( this.tbmImageEditor.OptionSets["BrushSizes"].SelectedTool );

			// Eraser Size Menu
			this.ProcessEraserSizeToolClick( this.tbmImageEditor.OptionSets["EraserSize"].SelectedTool );

			// Zoom Fit State
			( this.tbmImageEditor.Tools["ZoomFit"] as StateButtonTool ).Checked = this.imgEditor.AutoFitMagnifiedView;

			// Undo & Redo
			this.tbmImageEditor.Tools["Redo"].SharedProps.Enabled = this.imgEditor.CanRedo;
			// Undo and Redo mirror the editor's stacks, which the constructors emptied for the
			// starting image.
			this.tbmImageEditor.Tools["Undo"].SharedProps.Enabled = this.imgEditor.CanUndo;

			// Replaces designer captions, accessible descriptions and categories with resource
			// strings, after any restored state has been applied.
			this.InitializeDialogStrings( );

            // Applies app styling to the form's children with the library and style-set names set
            // before load.
            Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, useAppStyling, this.StyleSetName,
                 true, this.styleLibraryName);
        }

		/// <summary>
		/// Dispatches every click by tool key; keys not listed, such as the File or Edit menus and
		/// the colour pickers, do nothing here. Cases such as ShowGrid, ZoomFit and StatusBar take
		/// the tool's Checked value as the state to apply.
		/// </summary>
		private void tbmImageEditor_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch ( e.Tool.Key )
			{
				case "DrawPointTool":
				case "DrawLineTool":
				case "DrawArcTool":
				case "DrawBrushTool":
				case "EraseTool":
				case "DrawAirbrushTool":
				case "DrawTextTool":
				case "SelectRectangleTool":
				case "ColorSelectTool":
				case "FillTool":
				case "EraseColor":
				{
					// Map the key to an edit mode and set it only if different; OnEditModeChanged
					// runs even when the mode is unchanged, so the matching tool, the shape menus
					// and the text toolbar are refreshed either way.
					Infragistics.Win.UltraImageEditor.ImageEditMode editMode = GetImageEditMode( e.Tool.Key );
					if ( editMode != this.imgEditor.EditMode )
						this.imgEditor.EditMode = editMode;
					this.OnEditModeChanged();
					break;
				}
				case "Cut":
				{
					this.imgEditor.CutToClipboard( );
					break;
				}
				case "Copy":
				{
					this.imgEditor.CopyToClipboard( );
					break;
				}
				case "Paste":
				{
					this.imgEditor.PasteFromClipboard( );
					break;
				}
				case "FlipVertical":
				{
					this.imgEditor.FlipVertically( );
					break;
				}
				case "FlipHorizontal":
				{
					this.imgEditor.FlipHorizontally( );
					break;
				}
				case "RotateRight":
				{
					this.imgEditor.RotateRight( );
					break;
				}
				case "RotateLeft":
				{
					this.imgEditor.RotateLeft( );
					break;
				}
				case "GradientHorizontal":
				case "GradientVertical":
				case "GradientHorizontalBump":
				case "GradientVerticalBump":
				case "GradientForwardDiagonal":
				case "GradientBackwardDiagonal":
				case "GradientCircular":
				case "GradientElliptical":
				case "GradientRectangular":
				case "GradientStyle":
				{
					// The individual gradient buttons and the segmented GradientStyle menu share
					// one handler.
					this.ProcessGradientToolClick( e.Tool );										
					break;
				}
				case "SmallSquareBrush":
				case "MediumSquareBrush":
				case "LargeSquareBrush":
				case "XLargeSquareBrush":

				case "SmallCircleBrush":
				case "MediumCircleBrush":
				case "LargeCircleBrush":
				case "XLargeCircleBrush":
				{
					// Square and circle tools map to brush sizes 1, 3, 5 and 7.
					this.ProcessBrushSizeToolClick( e.Tool );
					break;
				}
				case "Bold":
				case "Italic":
				case "Underlined":
				{
					// Rebuild the drawing font from the name, size and style tools.
					this.SetImageEditorFont( );
					break;
				}

				case "FontName":
				case "Font Size":
				{
					// When the tool is displayed vertically, use the font dialog instead.
					//
					if ( e.Tool.IsVertical )
					{
						// Seed the dialog with the current font and foreground colour; on OK the
						// font, the font tools and the foreground colour are all updated, and
						// Cancel changes nothing.
						this.fontDlg.Font = this.imgEditor.DrawingFont;
						this.fontDlg.Color = this.imgEditor.DrawingForeColor;
						if ( System.Windows.Forms.DialogResult.OK == this.fontDlg.ShowDialog( this ) )
						{
							this.imgEditor.DrawingFont = this.fontDlg.Font;
							this.GetImageEditorFont( this.fontDlg.Font );
							this.SynchronizeColors( fontDlg.Color, ImageEditColorType.ForeColor );
						}
					}
					break;
				}

				case "DrawRectangleOutlineTool":
				case "DrawFilledRectangleWithOutlineTool":
				case "DrawFilledRectangleTool":			
				case RectangleMenuToolKey:				
				case "DrawEllipseOutlineTool":
				case "DrawFilledEllipseWithOutlineTool":
				case "DrawFilledEllipseTool":
				case EllipseMenuToolKey:
				{
					// Shape buttons and the two segmented shape menus share one handler.
					this.ProcessShapeToolClick( e.Tool );					
					break;
				}

				// Move Menu
				case "Move Image":
				case "Move Up":
				case "Move Down":
				case "Move Left":
				case "Move Right":
				{
					// The Move Image menu itself repeats the last move; the four move tools shift
					// the image.
					this.ProcessMoveToolClick( e.Tool );
					break;
				}


				case "ZoomOut":
				{
					// Zoom out by one but never below 1, e.g. 18.16667 becomes 17.16667 and 1.5
					// becomes 1, at which point Zoom Out disables itself.
					this.imgEditor.MagnificationLevel = System.Math.Max(1, this.imgEditor.MagnificationLevel - 1);
					e.Tool.ToolbarsManager.Tools["ZoomOut"].SharedProps.Enabled = (this.imgEditor.MagnificationLevel > 1);
					break;
				}


				case "ZoomIn":
				{
					// Zooming in has no upper bound here and always makes Zoom Out usable again.
					this.imgEditor.MagnificationLevel = this.imgEditor.MagnificationLevel + 1;

					e.Tool.ToolbarsManager.Tools["ZoomOut"].SharedProps.Enabled = true;
					break;
				}

				case "ZoomFit":
				{
					// While Zoom Fit is checked both manual zoom buttons are disabled; unchecking
					// enables both, Zoom Out included even at level 1.
					bool checkedState = ( (StateButtonTool)e.Tool ).Checked;
					this.imgEditor.AutoFitMagnifiedView = checkedState;

					e.Tool.ToolbarsManager.Tools[ "ZoomIn" ].SharedProps.Enabled = !checkedState;
					e.Tool.ToolbarsManager.Tools[ "ZoomOut" ].SharedProps.Enabled = !checkedState;
					break;
				}

				case "EraseBrushSizeSmall":
				case "EraseBrushSizeMedium":
				case "EraseBrushSizeLarge":
				case "EraseBrushSizeXLarge":
				{
					this.ProcessEraserSizeToolClick( e.Tool );
					break;
				}

				case "ShowGrid":
				{
					// Applied as is; imgEditor_MagnificationLevelChanged re-derives the grid from
					// this tool only when the level changes.
					this.imgEditor.DrawPixelGrid = ( (StateButtonTool)e.Tool ).Checked;
					break;
				}

				case "Undo":
				{
					this.imgEditor.Undo();
					break;
				}
				case "Redo":
				{
					this.imgEditor.Redo();
					break;
				}
				case "Invert Colors":
				{
					this.imgEditor.InvertColors( );
					break;
				}
				case "Capture Image":
				{
					// The capture dialog is told the current image size; on OK its image replaces
					// the canvas, and the dialog is disposed either way.
					using ( ImageCaptureDialog capture = new ImageCaptureDialog( this.imgEditor.ImageSize ) )
					{
						if ( DialogResult.OK == capture.ShowDialog( this ) )
							this.imgEditor.SetImage( capture.Image );
					}
					break;
				}
				case "StatusBar":
				{
					this.sbMain.Visible = ( (StateButtonTool)e.Tool ).Checked;
					break;
				}

				case "Clear Image":
				{
					// Clears to transparent without touching the undo stack.
					this.imgEditor.ClearImage( Color.Transparent );
					break;
				}
				
				case "New":
				{					
					// Ask for new dimensions, seeded with the current size and capped by
					// MaximumImageSize when one is set; on OK the canvas is cleared, resized and
					// its undo history dropped.
					Infragistics.Win.UltraImageEditor.frmImageDimensions dlg = new Infragistics.Win.UltraImageEditor.frmImageDimensions(this.imgEditor.ImageSize);
					using (dlg)
					{
						if (this.maximumImageSize != Size.Empty)
							dlg.MaximumDimensions = this.maximumImageSize;

						dlg.StartPosition = FormStartPosition.CenterParent;
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							this.imgEditor.ClearImage( Color.Transparent );
							this.imgEditor.SetImageDimensions(dlg.Dimensions.Width, dlg.Dimensions.Height, false);

							// Also resets the modified flag unless the dialog is embedded.
							this.ClearUndoStack( );
						}
					}


					break;
				}

				case "Open":
				{
					if ( DialogResult.OK == this.openFileDlg.ShowDialog( this ) )
					{
						try
						{
							// Any exception from here through ClearUndoStack lands in the catch
							// and shows a warning.
							Image newImage = Image.FromFile( this.openFileDlg.FileName );

							Image image;
							// A file of another size is scaled to the current canvas size from its
							// full bounds, e.g. a 32x32 file into a 16x16 canvas; Open never
							// changes the canvas size.
							if ( newImage.Size == this.imgEditor.ImageSize )
								image = newImage;
							else
								image = DrawUtility.CreateScaledImage( newImage, this.imgEditor.ImageSize, new Rectangle( Point.Empty, newImage.Size ) );

							this.imgEditor.SetImage( image );

							// Dispose the scaled copy and the loaded image; the comparison keeps
							// the same object from being disposed twice when no scaling happened.
							if ( image != newImage )
								image.Dispose( );
							newImage.Dispose( );

							// Opening a file starts a fresh history, as New does.
							this.ClearUndoStack( );
						}
						catch
						{
							Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( 
								this,
								SR.GetString("ImageEditor_LoadImageError"),
								this.Text,
								System.Windows.Forms.MessageBoxButtons.OK,
								System.Windows.Forms.MessageBoxIcon.Warning );
						}
					}
					break;
				}
				case "Exit":
				{
					this.Close();
					break;
				}
				case "Save Copy As":
				{
					if ( DialogResult.OK == this.saveFileDlg.ShowDialog( this ) )
					{
						
						try
						{
							// The image from GetImage is disposed after saving; any failure shows
							// a warning that names the chosen file.
							using ( Image contents = this.imgEditor.GetImage( ) )								
								contents.Save( this.saveFileDlg.FileName );							
						}
						catch
						{
							Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( 
								this,
								SR.GetString("ImageEditor_SaveImageError", this.saveFileDlg.FileName ),
								this.Text,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning );							
						}
					}
					break;
				}
 
				case "Image Size":
				{
					// Same dimensions dialog as New, but the canvas is resized in place, passing
					// true as the last argument, and the undo history is kept.
					Infragistics.Win.UltraImageEditor.frmImageDimensions dlg = new Infragistics.Win.UltraImageEditor.frmImageDimensions(this.imgEditor.ImageSize);
					using (dlg)
					{
						if (this.maximumImageSize != Size.Empty)
							dlg.MaximumDimensions = this.maximumImageSize;

						dlg.StartPosition = FormStartPosition.CenterParent;
						if (dlg.ShowDialog(this) == DialogResult.OK)
							this.imgEditor.SetImageDimensions(dlg.Dimensions.Width, dlg.Dimensions.Height, true);
					}

					break;
				}

				// Palette's Menu
				case "Standard":
				case "Gray Scale":
				case "Web Safe Colors":
				case "HSL Colors":
				case "16 Colors":
				{
					// The tool key doubles as the palette name that SelectPalette switches on.
					SelectPalette( e.Tool.Key );
					break;
				}
			}
		}

		/// <summary>
		/// Handles edits in the font combos and the colour pickers; GetImageEditorFont turns tool
		/// events off while writing these tools, so its own updates do not come back through here.
		/// </summary>
		private void tbmImageEditor_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
		{
			switch( e.Tool.Key )
			{				
				case "FontName":
				case "Font Size":
				{
					SetImageEditorFont( );
					break;
				}
				case "ForeColor":
				{
					PopupColorPickerTool foreColorTool = e.Tool as PopupColorPickerTool;
					// Picker choices flow through SynchronizeColors so the canvas and the
					// indicator follow.
					this.SynchronizeColors( foreColorTool.SelectedColor, ImageEditColorType.ForeColor );
					break;
				}
				case "BackColor":
				{
					PopupColorPickerTool bckColorTool = e.Tool as PopupColorPickerTool;
					this.SynchronizeColors( bckColorTool.SelectedColor, ImageEditColorType.BackColor );
					break;
				}
			}
		}

		/// <summary>
		/// Only letters are blocked, so digits, separators and symbols can still be typed;
		/// GetFontSize falls back to the current size for text that does not parse.
		/// </summary>
		private void tbmImageEditor_ToolKeyPress(object sender, Infragistics.Win.UltraWinToolbars.ToolKeyPressEventArgs e)
		{
			// Don't allow inputting letters into the Font Size combo box.
			//
			if ( "Font Size" == e.Tool.Key && char.IsLetter( e.KeyChar ) )
				e.Handled = true;
		}

		/// <summary>
		/// After each completed edit, refresh Undo and Redo and hand the new image to the preview
		/// box, which disposes the one it replaces.
		/// </summary>
		private void imgEditor_AfterImageEdited(object sender, Infragistics.Win.UltraImageEditor.AfterImageEditedEventArgs e)
		{
			this.tbmImageEditor.Tools["Redo"].SharedProps.Enabled = imgEditor.CanRedo;
			this.tbmImageEditor.Tools["Undo"].SharedProps.Enabled = imgEditor.CanUndo;

			this.UpdatePreviewImage( e.Image );
		}

		/// <summary>
		/// A colour picked from the canvas goes through the same synchronisation as a palette
		/// choice.
		/// </summary>
		private void imgEditor_ColorSelectColorChanged(object sender, Infragistics.Win.UltraImageEditor.ColorSelectedEventArgs e)
		{
			this.SynchronizeColors( e.Color, e.Type );
		}

		/// <summary>
		/// Font changes made inside the editor are mirrored into the font tools.
		/// </summary>
		private void imgEditor_DrawingFontChanged(object sender, Infragistics.Win.UltraImageEditor.DrawingFontChangedEventArgs e)
		{
			this.GetImageEditorFont( e.Font );
		}

		/// <summary>
		/// The preview also follows an edit while it is in progress, not just after it.
		/// </summary>
		private void imgEditor_DuringImageEdit(object sender, Infragistics.Win.UltraImageEditor.DuringImageEditEventArgs e)
		{
			this.UpdatePreviewImage( e.Image );
		}

		/// <summary>
		/// Example: at level 3 the grid and hatch are off even if Show Grid is checked; at level 4
		/// or above the grid follows the tool and transparent pixels get a green hatch.
		/// </summary>
		private void imgEditor_MagnificationLevelChanged(object sender, System.EventArgs e)
		{
			// At low magnification levels don't draw the pixel grid or the transparent hatch.
			//
			if ( this.imgEditor.MagnificationLevel < 4 )
			{
				this.imgEditor.DrawPixelGrid = false;
				this.imgEditor.TransparentHatchColor = Color.Transparent;
			}
			else
			{
				this.imgEditor.DrawPixelGrid = ( this.tbmImageEditor.Tools["ShowGrid"] as StateButtonTool ).Checked;
				this.imgEditor.TransparentHatchColor = Color.Green;
			}
		}

		private void imgEditor_MouseVirtualPositionChanged( object sender, Infragistics.Win.UltraImageEditor.MouseVirtualPositionChangedEventArgs e )
		{
			// Outside the bitmap the colour and position panels are cleared; inside, the pixel
			// under the mouse and its coordinates are shown.
			if ( ! e.IsInBitmap )
			{
				UpdateColorInfo( Color.Empty );
				UpdateMousePositionInfo( InvalidPoint );
			}
			else
			{
				UpdateColorInfo( this.imgEditor.GetPixel( e.X, e.Y ) );
				UpdateMousePositionInfo( new Point( e.X, e.Y ) );
			}
		}

		/// <summary>
		/// Mode changes made inside the editor update the toolbar the same way a tool click does.
		/// </summary>
		private void imgEditor_EditModeChanged(object sender, EventArgs e)
		{
			this.OnEditModeChanged();
		}

		/// <summary>
		/// Palette clicks report which colour type they set, so the same call covers fore and back
		/// colour.
		/// </summary>
		private void colorPalette_ColorSelected(object sender, Infragistics.Win.UltraImageEditor.ColorSelectedEventArgs e)
		{
			this.SynchronizeColors( e.Color, e.Type );
		}

		private void colorPalette_MouseLeave(object sender, EventArgs e)
		{
			// An empty colour clears the RGB and HLS panels once the mouse leaves the palette.
			UpdateColorInfo( Color.Empty );			
		}

		private void colorPalette_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Show the colour under the mouse in the status bar while hovering over the palette.
			Color newColor = this.colorPalette.GetColorFromPoint( e.X, e.Y );
			UpdateColorInfo( newColor );
		}

		private void colorIndicator_ColorsSwitched(object sender, EventArgs e)
		{
			// After a swap the indicator already holds the exchanged colours; push both into the
			// canvas and the pickers, back colour first.
			SynchronizeColors( this.colorIndicator.SelectedBackColor, ImageEditColorType.BackColor );
			SynchronizeColors( this.colorIndicator.SelectedForeColor, ImageEditColorType.ForeColor );
		}

		private void colorIndicator_SelectedForeColorChanged(object sender, EventArgs e)
		{
			SynchronizeColors( this.colorIndicator.SelectedForeColor, ImageEditColorType.ForeColor );
		}

		private void colorIndicator_SelectedBackColorChanged(object sender, EventArgs e)
		{
			SynchronizeColors( this.colorIndicator.SelectedBackColor, ImageEditColorType.BackColor );
		}

		/// <summary>
		/// Keeps the indicator centred in its panel on every layout; with the designer sizes a
		/// 48x48 indicator in a 108x52 panel sits at about (30, 2).
		/// </summary>
		private void pnlColorIndicator_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			Rectangle bounds = this.colorIndicator.Bounds;

			Rectangle containerRect = this.pnlColorIndicator.DisplayRectangle;
			DrawUtility.AdjustHAlign( HAlign.Center, ref bounds, containerRect );
			DrawUtility.AdjustVAlign( VAlign.Middle, ref bounds, containerRect );

			this.colorIndicator.Bounds  = bounds;
		}

		private void spltVertical_SplitterMoving(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Replaces the proposed split with the width the palette prefers for that width and
			// its current height, so the column ends where the palette chooses rather than exactly
			// under the mouse.
			e.SplitX = this.colorPalette.GetPreferredSize( new Size( e.SplitX, this.colorPalette.Height ) ).Width;
		}

		/// <summary>
		/// Exact, case-sensitive name match against every installed family; a null name matches
		/// none and returns false.
		/// </summary>
		private static bool DoesFontFamilyExist( string fontFamily )
		{
			System.Drawing.FontFamily[] fontFamilies = System.Drawing.FontFamily.Families;
			for ( int i = 0; i < fontFamilies.Length; i++ )
			{
				System.Drawing.FontFamily curFontFamily = fontFamilies[ i ];
				if ( object.Equals( curFontFamily.Name, fontFamily ) )
					return true;
			}

			return false;
		}

		private void SetImageEditorFont( )
		{
			// The name comes from the font list tool; a null or unknown name leaves the current
			// font untouched.
			string fontName = (string)((FontListTool)this.tbmImageEditor.Tools["FontName"]).Value;
			// Check that a font with the specified name exists.
			// 
			if ( ! DoesFontFamilyExist( fontName ) )
				return;

			System.Drawing.FontFamily family;

			// Any exception while creating the family also keeps the current font.
			try 
			{
				family = new System.Drawing.FontFamily(fontName);
			} 
			catch 
			{
				return;
			}

			// Requested style from the toggle buttons; Regular is zero, so e.g. Bold and Underline
			// checked give Bold | Underline.
			System.Drawing.FontStyle newStyle = System.Drawing.FontStyle.Regular | 
				(((StateButtonTool)this.tbmImageEditor.Tools["Bold"]).Checked ? System.Drawing.FontStyle.Bold : 0) |
				(((StateButtonTool)this.tbmImageEditor.Tools["Italic"]).Checked ? System.Drawing.FontStyle.Italic : 0) |
				(((StateButtonTool)this.tbmImageEditor.Tools["Underlined"]).Checked ? System.Drawing.FontStyle.Underline : 0);

			System.Drawing.FontStyle oldStyle = newStyle;

			// If the family lacks the requested style, Underline and other non Bold/Italic bits
			// are kept aside in keep while the rest falls back step by step: drop Italic, then
			// Italic without Bold, then Italic alone, then plain Bold, plain Italic or Regular.
			// Example: Bold and Italic on a family with only Regular and Bold ends as Bold, and
			// the Italic button is unchecked below.
			if (!family.IsStyleAvailable(newStyle))
			{
				FontStyle unnecc = newStyle & (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
				FontStyle keep = newStyle & ~unnecc;

				if ((unnecc & System.Drawing.FontStyle.Italic) != 0)
					unnecc ^= System.Drawing.FontStyle.Italic;

				if (!family.IsStyleAvailable(unnecc))
				{
					if ((newStyle & System.Drawing.FontStyle.Italic) != 0)
						unnecc |= System.Drawing.FontStyle.Italic;

					if ((unnecc & System.Drawing.FontStyle.Bold) != 0)
						unnecc ^= System.Drawing.FontStyle.Bold;					


					if (!family.IsStyleAvailable(unnecc))
					{
						if ((newStyle & (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)) != 0)
							unnecc = System.Drawing.FontStyle.Italic;

						if (!family.IsStyleAvailable(unnecc))
						{
							unnecc = System.Drawing.FontStyle.Regular;

							if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold))
								unnecc = System.Drawing.FontStyle.Bold;
							else if (family.IsStyleAvailable(System.Drawing.FontStyle.Italic))
								unnecc = System.Drawing.FontStyle.Italic;
						}
					}
				}

				newStyle = unnecc | keep;
			}

			// The family was needed only for the availability checks.
			family.Dispose();

			// Update Tools if styles have changed
			if (newStyle != oldStyle )
			{
				((StateButtonTool)this.tbmImageEditor.Tools["Bold"]).Checked  = (newStyle & System.Drawing.FontStyle.Bold)!=0 ;
				((StateButtonTool)this.tbmImageEditor.Tools["Italic"]).Checked  = (newStyle & System.Drawing.FontStyle.Italic)!=0 ;
				((StateButtonTool)this.tbmImageEditor.Tools["Underlined"]).Checked  = (newStyle & System.Drawing.FontStyle.Underline)!=0 ;
			}

			// Size comes from the size combo, falling back to the current size when its text does
			// not parse.
			this.imgEditor.DrawingFont = new System.Drawing.Font( fontName, this.GetFontSize( ), newStyle );

			// Write the resolved font back so the tools show exactly what was applied.
			GetImageEditorFont( this.imgEditor.DrawingFont );						
		}

		/// <summary>
		/// Copies a font into the name, size and style tools with toolbar events switched off, so
		/// these writes do not loop back into SetImageEditorFont; finally restores the earlier
		/// setting even after an exception. A null font changes nothing.
		/// </summary>
		private void GetImageEditorFont( System.Drawing.Font font )
		{
			bool eventEnabled = this.tbmImageEditor.EventManager.AllEventsEnabled;
			this.tbmImageEditor.EventManager.AllEventsEnabled = false;
			try
			{
				if ( null != font )
				{
					((FontListTool)this.tbmImageEditor.Tools["FontName"]).Value = font.Name;
					((ComboBoxTool)this.tbmImageEditor.Tools["Font Size"]).Value = font.SizeInPoints.ToString();
					((StateButtonTool)this.tbmImageEditor.Tools["Bold"]).Checked = (font.Style & System.Drawing.FontStyle.Bold)!=0 ;
					((StateButtonTool)this.tbmImageEditor.Tools["Italic"]).Checked = (font.Style & System.Drawing.FontStyle.Italic)!=0 ;
					((StateButtonTool)this.tbmImageEditor.Tools["Underlined"]).Checked = (font.Style & System.Drawing.FontStyle.Underline)!=0 ;
				}
			}
			finally
			{
				this.tbmImageEditor.EventManager.AllEventsEnabled = eventEnabled;
			}
		}

		/// <summary>
		/// Parses the combo text with current-culture float rules, matching the ToString in
		/// GetImageEditorFont, e.g. "10.5" gives 10.5f; empty or non-numeric text returns the
		/// editor's current size.
		/// </summary>
		private float GetFontSize( )
		{
			ComboBoxTool tool = this.tbmImageEditor.Tools["Font Size"] as ComboBoxTool;

			// Fall back to the current font size when the user input is not a number.
			//
			double sizeDouble;
			if ( ! double.TryParse( tool.Text, System.Globalization.NumberStyles.Float, null, out sizeDouble ) )
				return this.imgEditor.DrawingFont.Size;
			
			float size = (float)sizeDouble; 

			return size;
		}

		/// <summary>
		/// Swaps in the new preview image and disposes the previous one, so the preview box owns
		/// each image it is given.
		/// </summary>
		private void UpdatePreviewImage( Image image )
		{
			Image oldImage = this.picPreview.Image;
			this.picPreview.Image = image;
			if ( null != oldImage )
				oldImage.Dispose();
		}

		/// <summary>
		/// 128 opaque greys from black up to (254, 254, 254) in steps of 2.
		/// </summary>
		private void UseGrayScalePalette()
		{
			CustomColorCollection grayPalette = new CustomColorCollection();
			for ( int i = 0; i < 256; i += 2 )
				grayPalette.Add( Color.FromArgb( i, i, i ) );

			this.colorPalette.ColorPalette = grayPalette;
		}

		private void UseWebSafePalette()
		{
			CustomColorCollection safePalette = new CustomColorCollection();
			// Walks the 6x6x6 web-safe cube from white down to black in steps of 0x33 per channel,
			// 216 colours in all. When blue reaches 0 the subtraction lowers green by 0x33 and
			// resets blue to 0xFF, e.g. 0xFFFF00 becomes 0xFFCCFF; when green and blue are both 0
			// it lowers red and resets both, e.g. 0xFF0000 becomes 0xCCFFFF.
			int webColor = 0xFFFFFF;
			do
			{
				// Color.FromArgb(int) reads the top byte as alpha, which is 0 here, so alpha is
				// set to 255.
				safePalette.Add( Color.FromArgb( 0xFF, Color.FromArgb(webColor) ) );
				
				// Black is added before this exit, so it is the last colour.
				if (webColor == 0)
					break;

				if ((webColor & 0xFF) == 0)
				{
					if ((webColor & 0xFF00) > 0)
					{
						webColor -= 0x3300 - 0xFF; 
					}
					else
					{
						webColor -= 0x330000 - 0xFFFF; 
					}
				}
				else
				{
					webColor -= 0x33;
				}
			}
			while (webColor >= 0);

			this.colorPalette.ColorPalette = safePalette;
		}

		private void UseHSLPalette()
		{
			CustomColorCollection hslPalette = new CustomColorCollection();
			// Twelve hues 30 degrees apart, each with lightness and saturation stepped by 0.1f
			// from 0; float accumulation decides whether a step lands exactly on 1.
			for ( float hue = 0; hue < 360; hue += 30 )
				for ( float light = 0; light <= 1; light += 0.1f )
					for ( float sat = 0; sat <= 1; sat += 0.1f )
						hslPalette.Add( XPItemColor.ColorFromHLS( hue, sat, light ) );

			this.colorPalette.ColorPalette = hslPalette;
		}

		private void UseBasicPalette()
		{
			// Fixed list of named colours, shown in this order.
			CustomColorCollection palette = new CustomColorCollection();
			palette.Add( Color.White );
			palette.Add( Color.Yellow );
			palette.Add( Color.Lime );
			palette.Add( Color.Silver );
			palette.Add( Color.Olive );
			palette.Add( Color.Green );
			palette.Add( Color.Teal );
			palette.Add( Color.Blue );
			palette.Add( Color.Magenta );
			palette.Add( Color.Red );
			palette.Add( Color.Gray );
			palette.Add( Color.Navy );
			palette.Add( Color.Purple );
			palette.Add( Color.Maroon );
			palette.Add( Color.Black );

			this.colorPalette.ColorPalette = palette;
		}

		private void UseDefaultPalette()
		{
			// Reset the pallete to its default
			this.colorPalette.ColorPalette = null;
		}

		/// <summary>
		/// Updates the color info in the status bar. An empty color clears the info.
		/// </summary>
		private void UpdateColorInfo( Color color )
		{
			if ( color.IsEmpty )
			{
				this.sbMain.Panels["RGB"].Text = string.Empty;
				this.sbMain.Panels["HLS"].Text = string.Empty;
			}
			else
			{
				// R, G and B are byte values; the HLS panel gets hue in degrees from 0 to 360 and
				// saturation and brightness as fractions from 0 to 1, as System.Drawing.Color
				// computes them.
				this.sbMain.Panels["RGB"].Text = string.Format( RgbFormatString, color.R, color.G, color.B );
				this.sbMain.Panels["HLS"].Text = string.Format( HslFormatString, color.GetHue(), color.GetSaturation(), color.GetBrightness() );
			}
		}

		/// <summary>
		/// Updates the mouse position info in the status bar.
		/// </summary>
		/// <param name="imagePt">
		/// Point value to display as the position. If imagePt equals InvalidPoint
		/// then nothing is displayed as the position.
		/// </param>
		private void UpdateMousePositionInfo( Point imagePt )
		{
			if ( imagePt == InvalidPoint )
				this.sbMain.Panels["Location"].Text = string.Empty;
			else
				this.sbMain.Panels["Location"].Text = string.Format(MousePosFormatString , imagePt.X , imagePt.Y );

			// The ImageSize panel shows the current selection's width and height and is blank when
			// nothing is selected; it is refreshed whenever the mouse position changes.
			Rectangle selectionRect = this.imgEditor.SelectionRectangle;
			if ( selectionRect.IsEmpty )
				this.sbMain.Panels["ImageSize"].Text = string.Empty;			
			else
				this.sbMain.Panels["ImageSize"].Text = string.Format(SizeFormatString , selectionRect.Width, selectionRect.Height );
		}

		// Based on the edit mode, returns the corresponding tool key.
		//
		private static string GetImageEditModeToolKey( Infragistics.Win.UltraImageEditor.ImageEditMode editMode )
		{
			// Reverse of GetImageEditMode for the modes with toolbar buttons; any other mode
			// returns an empty key, which OnEditModeChanged treats as nothing to update.
			switch ( editMode )
			{
				case Infragistics.Win.UltraImageEditor.ImageEditMode.ColorSelect:
					return "ColorSelectTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawAirbrush:
					return "DrawAirbrushTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawArc:
					return "DrawArcTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawBrush:
					return "DrawBrushTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawEllipseOutline:
					return "DrawEllipseOutlineTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipse:
					return "DrawFilledEllipseTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipseWithOutline:
					return "DrawFilledEllipseWithOutlineTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangle:
					return "DrawFilledRectangleTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangleWithOutline:
					return "DrawFilledRectangleWithOutlineTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawLine:
					return "DrawLineTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawPoint:
					return "DrawPointTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawRectangleOutline:
					return "DrawRectangleOutlineTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawText:
					return "DrawTextTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.Erase:
					return "EraseTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.EraseColor:
					return "EraseColor";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.Fill:
					return "FillTool";
				case Infragistics.Win.UltraImageEditor.ImageEditMode.SelectRectangle:
					return "SelectRectangleTool";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Keys outside the list, menu keys included, fall back to DrawPoint, the Pencil tool; keep
		/// this in step with GetImageEditModeToolKey and the cases in tbmImageEditor_ToolClick.
		/// </summary>
		private static Infragistics.Win.UltraImageEditor.ImageEditMode GetImageEditMode( string editModeKey )
		{
			switch ( editModeKey )
			{
				case "DrawPointTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawPoint;
				case "DrawLineTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawLine;
				case "DrawArcTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawArc;
				case "DrawBrushTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawBrush;
				case "DrawRectangleOutlineTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawRectangleOutline;
				case "DrawFilledRectangleWithOutlineTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangleWithOutline;
				case "DrawEllipseOutlineTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawEllipseOutline;
				case "DrawFilledEllipseWithOutlineTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipseWithOutline;
				case "EraseTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.Erase;
				case "DrawAirbrushTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawAirbrush;
				case "DrawTextTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawText;
				case "DrawFilledEllipseTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipse;
				case "DrawFilledRectangleTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangle;
				case "SelectRectangleTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.SelectRectangle;
				case "ColorSelectTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.ColorSelect;
				case "FillTool":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.Fill;
				case "EraseColor":
					return Infragistics.Win.UltraImageEditor.ImageEditMode.EraseColor;
			}

			return Infragistics.Win.UltraImageEditor.ImageEditMode.DrawPoint;
		}

		/// <summary>
		/// Called to sync the colors with the related tools on the toolbars.
		/// </summary>
		/// <param name="color"></param>
		/// <param name="colorType"></param>
		private void SynchronizeColors( Color color, Infragistics.Win.UltraImageEditor.ImageEditColorType colorType )
		{
			// Avoid reentrant calls of this method.
			//
			if ( this.inSynchronizeColors )
				return;

			// Setting the picker, canvas and indicator below can raise the handlers wired to them,
			// which call this method again; the flag makes those nested calls return at once, and
			// finally clears it even if a setter throws.
			this.inSynchronizeColors = true;

			try
			{
				// Any type other than BackColor is treated as the foreground colour.
				if ( ImageEditColorType.BackColor == colorType )
				{
					((PopupColorPickerTool)this.tbmImageEditor.Tools["BackColor"]).SelectedColor = color;
					this.imgEditor.DrawingBackColor = color;					
					this.colorIndicator.SelectedBackColor = color;
				}
				else
				{
					((PopupColorPickerTool)this.tbmImageEditor.Tools["ForeColor"]).SelectedColor = color;
					this.imgEditor.DrawingForeColor = color;										
					this.colorIndicator.SelectedForeColor = color;
				}
			}
			finally
			{
				this.inSynchronizeColors = false;
			}
		}

		private void ProcessGradientToolClick( ToolBase tool )
		{
			// A click on the segmented GradientStyle menu sets the gradient tool named by its Tag
			// to the menu's checked state; without a string Tag nothing happens.
			if ( "GradientStyle" == tool.Key )
			{
				PopupMenuTool selectedGradientTool = tool as PopupMenuTool;
				if ( selectedGradientTool.SharedProps.Tag is string )
				{
					StateButtonTool selectedGradientToolBase = 
						tool.ToolbarsManager.Tools[selectedGradientTool.SharedProps.Tag as string] as StateButtonTool;
					selectedGradientToolBase.Checked = selectedGradientTool.Checked;
				}
			}
			else
			{
				StateButtonTool selectedGradientTool = tool as StateButtonTool;
				PopupMenuTool gradientStyleToolMenu =  tool.ToolbarsManager.Tools["GradientStyle"] as PopupMenuTool;

				// An unchecked gradient button, possible because GradientStyles allows all up,
				// turns gradients off.
				if ( selectedGradientTool.Checked )
				{
					this.imgEditor.DrawingGradientStyle = GetGradientStyle( tool.Key );
				}
				else
				{
					this.imgEditor.DrawingGradientStyle = GradientStyle.None;
				}

				// The menu takes the clicked tool's image and Tag and mirrors its checked state.
				InitializeMenuImageFromKey( gradientStyleToolMenu, selectedGradientTool );
				gradientStyleToolMenu.Checked = selectedGradientTool.Checked;
			}
		}

		/// <summary>
		/// Gives a menu the small image of a chosen tool and records that tool's key in the menu's
		/// Tag; the move, shape and gradient handlers later read the Tag to know which tool the
		/// menu stands for. Only the Image appearance property is resolved.
		/// </summary>
		private static void InitializeMenuImageFromKey( PopupMenuTool menuToInitialize, ToolBase toolWithImage )
		{
			// We don't need to reinitialize if the tag is the same
			if (!object.Equals( toolWithImage.Key, menuToInitialize.SharedProps.Tag)) 
			{								
				// Set our tag to the tool that we use to get it's image
				menuToInitialize.SharedProps.Tag = toolWithImage.Key;

				// Resolve the tool's appearance
				Infragistics.Win.AppearanceData tempAppearance = new Infragistics.Win.AppearanceData();
				Infragistics.Win.AppearancePropFlags tempFlags = Infragistics.Win.AppearancePropFlags.Image;
				toolWithImage.ResolveAppearance( false, ref tempAppearance, ref tempFlags, false, false );
												
				// Give the menu the new image				
				menuToInitialize.SharedProps.AppearancesSmall.Appearance.Image = tempAppearance.Image;				
			}

			// if the tools are StateButtonTools we want to toggle the menu State as well
			if ( (menuToInitialize.DropDownArrowStyle  == DropDownArrowStyle.SegmentedStateButton ) && 
				 ( toolWithImage is StateButtonTool ) )
			{
				// For SegmentedStateButton menus the pressed state follows the tool even when the
				// image was already current.
				menuToInitialize.Checked = ((StateButtonTool)toolWithImage).Checked;
			}			
		}

		/// <summary>
		/// Unknown or empty keys give GradientStyle.None, which LoadPreviousState relies on when no
		/// gradient is selected.
		/// </summary>
		private static GradientStyle GetGradientStyle( string gradientToolKey )
		{
			switch ( gradientToolKey )
			{
				case "GradientHorizontal":
					return GradientStyle.Horizontal;
				case "GradientVertical":
					return GradientStyle.Vertical;
				case "GradientHorizontalBump":
					return GradientStyle.HorizontalBump;
				case "GradientVerticalBump":
					return GradientStyle.VerticalBump;
				case "GradientForwardDiagonal":
					return GradientStyle.ForwardDiagonal;
				case "GradientBackwardDiagonal":
					return GradientStyle.BackwardDiagonal;
				case "GradientCircular":
					return GradientStyle.Circular;
				case "GradientElliptical":
					return GradientStyle.Elliptical;
				case "GradientRectangular":
					return GradientStyle.Rectangular;
			}

			return GradientStyle.None;
		}

		/// <summary>
		/// Handles the Move Image tool click event.
		/// </summary>
		/// <param name="tool"></param>
		private void ProcessMoveToolClick( ToolBase tool )
		{
			// Clicking the menu itself repeats the last move tool that was used.
			if ( tool.Key == "Move Image" )
			{
				// The Tag holds the key of the last move tool; with no Tag the click does nothing.
				// Only move-tool keys are stored there, so the recursive call goes one level deep
				// at most.
				string menuToolKey = tool.SharedProps.Tag as string;
				if ( menuToolKey != null )
					this.ProcessMoveToolClick( tool.ToolbarsManager.Tools[ menuToolKey ] );
				return;
			}

			switch (tool.Key)
			{
				// Each move shifts the image by one pixel in its direction.
				case "Move Up": this.imgEditor.OffsetImage( 0, -1, false );	break;
				case "Move Down": this.imgEditor.OffsetImage( 0, 1, false );	break;
				case "Move Left": this.imgEditor.OffsetImage( -1, 0, false );	break;
				case "Move Right": this.imgEditor.OffsetImage( 1, 0, false );	break;
			}
			
			// Remember this move on the menu so the next click on the menu itself repeats it.
			InitializeMenuImageFromKey( this.tbmImageEditor.Tools["Move Image"] as PopupMenuTool, tool );
		}

		/// <summary>
		/// Handles the drawing shapes click events
		/// </summary>
		/// <param name="tool"></param>
		private void ProcessShapeToolClick( ToolBase tool )
		{
			switch ( tool.Key )
			{
				// Draw rectangles
				case "DrawRectangleOutlineTool":
				case "DrawFilledRectangleWithOutlineTool":
				case "DrawFilledRectangleTool":			
				case RectangleMenuToolKey:
				{
					// A click on the Rectangle menu itself sets the rectangle tool named by its
					// Tag to the menu's checked state; selecting a rectangle tool instead sets the
					// edit mode and makes that tool the menu's image and Tag.
					if ( tool.Key == RectangleMenuToolKey )
					{
						string toolKey = tool.SharedProps.Tag as string;
						if ( null != toolKey )
							( (StateButtonTool)tool.ToolbarsManager.Tools[ toolKey ] ).Checked = ( (PopupMenuTool)tool ).Checked;
						break;
					}

					Infragistics.Win.UltraImageEditor.ImageEditMode editMode = GetImageEditMode( tool.Key );
					if ( editMode != this.imgEditor.EditMode )
						this.imgEditor.EditMode = editMode;

					InitializeMenuImageFromKey( tool.ToolbarsManager.Tools[ RectangleMenuToolKey ] as PopupMenuTool, tool );

					this.OnEditModeChanged();
					break;
				}

				// Draw ellipses
				case "DrawEllipseOutlineTool":
				case "DrawFilledEllipseWithOutlineTool":
				case "DrawFilledEllipseTool":
				case EllipseMenuToolKey:
				{
					// Same handling as the rectangle case, for the Ellipse menu and its tools.
					if ( tool.Key == EllipseMenuToolKey )
					{
						string toolKey = tool.SharedProps.Tag as string;
						if ( null != toolKey )
							( (StateButtonTool)tool.ToolbarsManager.Tools[ toolKey ] ).Checked = ( (PopupMenuTool)tool ).Checked;
						break;
					}

					Infragistics.Win.UltraImageEditor.ImageEditMode editMode = GetImageEditMode( tool.Key );
					if ( editMode != this.imgEditor.EditMode )
						this.imgEditor.EditMode = editMode;

					InitializeMenuImageFromKey( tool.ToolbarsManager.Tools[ EllipseMenuToolKey ] as PopupMenuTool, tool );

					this.OnEditModeChanged();
					break;
				}
			}
		}

		/// <summary>
		/// Called when the edit mode has changed to update various tool states.
		/// </summary>
		private void OnEditModeChanged()
		{
			// Checks the tool for the current mode, which the DrawingTool option set makes the
			// only checked one, presses the Rectangle or Ellipse menu only for its own shapes and
			// shows the text toolbar only in DrawText mode; a mode with no tool key leaves all of
			// this as is.
			string editModeToolKey = GetImageEditModeToolKey( this.imgEditor.EditMode );
			if ( ToolbarsManagerUtilities.IsNullOrEmpty( editModeToolKey ) )
				return;

			StateButtonTool editModeTool = this.tbmImageEditor.Tools[editModeToolKey] as StateButtonTool;
			if ( ! editModeTool.Checked )
				editModeTool.Checked = true;

			switch ( this.imgEditor.EditMode )
			{
				// Ellipse types
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipse:
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawEllipseOutline:
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledEllipseWithOutline:
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ EllipseMenuToolKey ]).Checked = true;
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ RectangleMenuToolKey ]).Checked = false;
					break;

				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangle:
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawRectangleOutline:
				case Infragistics.Win.UltraImageEditor.ImageEditMode.DrawFilledRectangleWithOutline:
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ EllipseMenuToolKey ]).Checked = false;
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ RectangleMenuToolKey ]).Checked = true;
					break;

				// None
				default:
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ EllipseMenuToolKey ]).Checked = false;
					((PopupMenuTool)editModeTool.ToolbarsManager.Tools[ RectangleMenuToolKey ]).Checked = false;
					break;
			}

			// We want to show the text toolbar when needed
			this.tbmImageEditor.Toolbars["TextTools"].Visible = (this.imgEditor.EditMode == Infragistics.Win.UltraImageEditor.ImageEditMode.DrawText);
		}

		#region Dialog Strings And Size Tools

		#region InitializeDialogStrings

		/// <summary>
		/// Captions and accessible descriptions come from resources named after each tool key, e.g.
		/// "Move Up" looks up CustomizeImg_Tool_Move_Up and
		/// CustomizeImg_Tool_Move_Up_AccessibleDescription; categories are translated the same way,
		/// e.g. "Brush Sizes" becomes CustomizeImg_Category_Brush_Sizes.
		/// </summary>
		private void InitializeDialogStrings( )
		{
			foreach ( ToolBase tool in this.tbmImageEditor.Tools )
			{
				string resName = this.BuildResourceName( ToolCaptionPrefix, tool.Key );
				tool.SharedProps.Caption = SR.GetString( resName );
				
				tool.SharedProps.AccessibleDescription = SR.GetString( resName + "_AccessibleDescription" );
			}

			((ButtonTool)this.tbmImageEditor.Tools[ "RotateRight" ]).SharedProps.ToolTipText = SR.GetString( "CustomizeImg_ToolTip_RotateRight" );
			((ButtonTool)this.tbmImageEditor.Tools[ "RotateLeft" ]).SharedProps.ToolTipText = SR.GetString( "CustomizeImg_ToolTip_RotateLeft" );

			// Toolbars are found by their fixed keys, not by their displayed text.
			this.tbmImageEditor.Toolbars[ "DrawingTools" ].Text = SR.GetString( "CustomizeImg_ToolBar_Drawing_Tools" );
			this.tbmImageEditor.Toolbars[ "TextTools" ].Text = SR.GetString( "CustomizeImg_ToolBar_TextTools" );
			this.tbmImageEditor.Toolbars[ "Main Menu" ].Text = SR.GetString( "CustomizeImg_ToolBar_Main_Menu" );

			foreach ( ToolBase tool in this.tbmImageEditor.Tools )
			{
				string resName = this.BuildResourceName( ToolCategoryPrefix, tool.SharedProps.Category );
				tool.SharedProps.Category = SR.GetString( resName );
			}


			this.Text = SR.GetString( "CustomizeImg_Title" );
			this.AccessibleDescription = SR.GetString( "CustomizeImg_Title_AccessibleDescription" );
		}

		#endregion // InitializeDialogStrings

		#region BuildResourceName

		/// <summary>
		/// Spaces become underscores; a null or empty prefix returns only the adjusted suffix.
		/// </summary>
		private string BuildResourceName( string prefix, string suffix )
		{
			string adj = suffix.Replace( ' ', '_' );
			
			if ( null == prefix || 0 == prefix.Length ) 
				return adj;

			return string.Format( "{0}{1}", prefix, adj );
		}

		#endregion // BuildResourceName

		#region ProcessBrushSizeToolClick

		/// <summary>
		/// A null tool, as when the BrushSizes set has no selection, changes nothing; sizes 1, 3, 5
		/// and 7 apply to square and circle brushes alike, and unknown keys are ignored.
		/// </summary>
		private void ProcessBrushSizeToolClick( ToolBase tool )
		{
			if ( null == tool )
				return;

			switch ( tool.Key )
			{
				case "SmallSquareBrush":
					this.imgEditor.BrushSize = 1;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Square;
					break;
				case "MediumSquareBrush":
					this.imgEditor.BrushSize = 3;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Square;
					break;
				case "LargeSquareBrush":
					this.imgEditor.BrushSize = 5;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Square;
					break;
				case "XLargeSquareBrush":
					this.imgEditor.BrushSize = 7;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Square;
					break;
				case "SmallCircleBrush":
					this.imgEditor.BrushSize = 1;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Circle;
					break;
				case "MediumCircleBrush":
					this.imgEditor.BrushSize = 3;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Circle;
					break;
				case "LargeCircleBrush":
					this.imgEditor.BrushSize = 5;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Circle;
					break;
				case "XLargeCircleBrush":
					this.imgEditor.BrushSize = 7;
					this.imgEditor.BrushType = Infragistics.Win.UltraImageEditor.BrushType.Circle;
					break;
			}
		}

		#endregion // ProcessBrushSizeToolClick

		#region ProcessEraserSizeToolClick

		/// <summary>
		/// Eraser sizes follow the same 1, 3, 5, 7 scale; a null tool or unknown key leaves
		/// EraseSize unchanged.
		/// </summary>
		private void ProcessEraserSizeToolClick( ToolBase tool )
		{
			if ( null == tool )
				return;


			switch( tool.Key )
			{
				case "EraseBrushSizeSmall":
					this.imgEditor.EraseSize = 1;
					break;
				case "EraseBrushSizeMedium":
					this.imgEditor.EraseSize = 3;
					break;
				case "EraseBrushSizeLarge":
					this.imgEditor.EraseSize = 5;
					break;
				case "EraseBrushSizeXLarge":
					this.imgEditor.EraseSize = 7;
					break;
			}
		}

		#endregion // ProcessEraserSizeToolClick

		#endregion // Dialog Strings And Size Tools

		// Restores the cached toolbar state and dialog bounds, if any, when the dialog is reopened.
		//
		private bool LoadPreviousState( )
		{
			// Returns false until a dialog has been closed once in the process, so Form1_Load then
			// sets up the menus itself.
			if ( null == previousState )
				return false;				

			// SaveAsBinary left the shared stream at its end, so rewind before loading.
			previousState.Position = 0;
			// The lines below copy the restored tool states into the canvas one by one.
			this.tbmImageEditor.LoadFromBinary( previousState );

			// Apply the restored tool states to the image editor.
			//
			this.SetImageEditorFont( );

			this.imgEditor.AutoFitMagnifiedView = ( (StateButtonTool)this.tbmImageEditor.Tools[ "ZoomFit" ] ).Checked;
			
			this.imgEditor.DrawingBackColor = ( (PopupColorPickerTool)this.tbmImageEditor.Tools[ "BackColor" ] ).SelectedColor;
			this.imgEditor.DrawingForeColor = ( (PopupColorPickerTool)this.tbmImageEditor.Tools[ "ForeColor" ] ).SelectedColor;

			this.imgEditor.DrawPixelGrid = ( (StateButtonTool)this.tbmImageEditor.Tools[ "ShowGrid" ] ).Checked;

			// The DrawingTool and Palette sets are read without a null check, so each must have a
			// selected tool after loading; GradientStyles may have none and maps to
			// GradientStyle.None.
			this.imgEditor.EditMode = GetImageEditMode( this.tbmImageEditor.OptionSets[ "DrawingTool" ].SelectedTool.Key );
			this.sbMain.Visible = ( (StateButtonTool)this.tbmImageEditor.Tools["StatusBar"] ).Checked;

			ToolBase gradientStyle = this.tbmImageEditor.OptionSets[ "GradientStyles" ].SelectedTool;
			this.imgEditor.DrawingGradientStyle = GetGradientStyle( null != gradientStyle ? gradientStyle.Key : string.Empty );

			this.SelectPalette( this.tbmImageEditor.OptionSets[ "Palette" ].SelectedTool.Key );

			// Bounds are reused only after an earlier close recorded them. Screen.FromPoint
			// returns the nearest screen for a point on none, so the Contains test moves a
			// position now off every screen to (0, 0); the client size is restored as saved.
			if ( -1 != dialogX )
			{
				Point newPos = new Point( dialogX, dialogY );
				Screen scrn = Screen.FromPoint( newPos );
				Rectangle rect = scrn.Bounds;
				if ( rect.Contains( newPos ) )
					this.Location = newPos;
				else
					this.Location = new Point( 0, 0 );

				this.ClientSize = new Size( dialogWidth, dialogHeight );
			}

			return true;
		}

		/// <summary>
		/// Saves the previous state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(System.EventArgs e)
		{
			// Close previous state if open
			if (previousState != null)
				previousState.Close();

			// Create new state and save the toolbar into it
			previousState = new System.IO.MemoryStream();
				
			// Saves the full toolbar state into a fresh static stream, replacing the previous one,
			// for the next instance's LoadPreviousState.
			tbmImageEditor.SaveAsBinary(previousState, true );

			// Cache the dialog bounds for next time.
			//
			dialogX = base.Location.X;
			// The outer window position and the client-area size are stored, matching how
			// LoadPreviousState restores them.
			dialogY = base.Location.Y;
			dialogWidth = base.ClientSize.Width;
			dialogHeight = base.ClientSize.Height;
		}

		/// <summary>
		/// Unknown keys leave the palette unchanged.
		/// </summary>
		private void SelectPalette( string toolKey )
		{
			switch( toolKey )
			{
				case "Standard":
					UseDefaultPalette();
					break;
				case "Gray Scale":
					UseGrayScalePalette();
					break;
				case "Web Safe Colors":
					UseWebSafePalette();
					break;
				case "HSL Colors":
					UseHSLPalette();
					break;
				case "16 Colors":
					UseBasicPalette();
					break;
			}
		}

		#region Private Methods

		/// <summary>
		/// Used after New and Open: the history is dropped and Undo and Redo are refreshed.
		/// </summary>
		private void ClearUndoStack( )
		{
			// If the dialog is embedded, don't reset the modified flag.
			//
			if ( ! this.isEmbedded )
				this.imgEditor.ResetModified();

			this.imgEditor.ClearUndoStack( );

			// Undo & Redo
			this.tbmImageEditor.Tools["Redo"].SharedProps.Enabled = this.imgEditor.CanRedo;
			this.tbmImageEditor.Tools["Undo"].SharedProps.Enabled = this.imgEditor.CanUndo;
		}

		#endregion // Private Methods

		#region Properties

		#region Public Properties

		#region Image
		/// <summary>
		/// The modified image contents of the editor
		/// </summary>
		public System.Drawing.Image Image
		{
			// Each read asks the editor for its current image.
			get { return this.imgEditor.GetImage( ); }
		}
		#endregion Image

		#region IsModified
		/// <summary>
		/// Determines if the current image data has been modified or not
		/// </summary>
		[Browsable(false)]
		public bool IsModified
		{
			// Reflects edits since the last ResetModified; New and Open reset it only when the
			// dialog is not embedded.
			get { return this.imgEditor.Modified; }	
		}
		#endregion IsModified
		
		#region ToolbarStyle
		/// <summary>
		/// Gets or sets the style used to display the toolbars in the editor
		/// </summary>
		/// <remarks>
		/// <p class="body">You can use the <b>ToolbarStyle</b> property to specify the 
		/// style (look) with which 
		/// you want the buttons and menu items of the toolbars to be displayed.</p>
		/// <p class="body">The status bar is displayed with the matching view style where one exists.</p>
		/// </remarks>
		public Infragistics.Win.UltraWinToolbars.ToolbarStyle ToolbarStyle
		{
			get
			{
				return this.tbmImageEditor.Style;
			}
			set
			{
				// The status bar follows: Office2003, VisualStudio2005 and Office2007 map to the
				// view style of the same name, any other toolbar style to Standard.
				this.tbmImageEditor.Style = value;

				switch ( value )
				{
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003:
					{
						this.sbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2003;
						break;
					}
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005:
					{
						this.sbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
						break;
					}
					case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007:
					{
						this.sbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;
						break;
					}
					default:
					{
						this.sbMain.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Standard;
						break;
					}
				}
			}
		}
		#endregion ToolbarStyle
		#region MaximumImageSize

		/// <summary>
		/// Gets or sets the maximum size of the image.
		/// </summary>
		public System.Drawing.Size MaximumImageSize
		{
			get { return this.maximumImageSize; }
			set { this.maximumImageSize = value; }
		}
		#endregion MaximumImageSize

		#region StyleLibraryName
		/// <summary>
		/// Returns or sets the name of the style library used when the <see cref="UseAppStyling"/> property is True to resolve style properties.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the <see cref="UseAppStyling"/> property is True this property is used to determine the style library that should be used to resolve the style properties of the component.<br/>
		/// When the <see cref="StyleLibraryName"/> property is not set or set to String.Empty, the default style library is used.
		/// </p>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_P_StyleLibraryName")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				// Null is stored as empty; the value is read only in Form1_Load.
				if (value == null)
					value = string.Empty;

				if (value == this.styleLibraryName)
					return;

				this.styleLibraryName = value;
			}
		}
		#endregion StyleLibraryName

		#region StyleSetName

		/// <summary>
		/// Gets or sets the name of the style set in the associated <see cref="Infragistics.Win.AppStyling.StyleLibrary"/> to use for resolving the style properties of the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// When the <see cref="UseAppStyling"/> property is True this property is used to determine the <see cref="Infragistics.Win.AppStyling.StyleSet"/> that should be used to resolve the style properties of the component along with the <see cref="StyleLibraryName"/> property.
		/// </p>
		/// </remarks>
		[Infragistics.Shared.LocalizedDescription("LD_P_StyleSetName")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DefaultValue(null)]
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set
			{
				// Stored as given, null included; read only in Form1_Load.
				this.styleSetName = value;
			}
		}

		#endregion // StyleSetName

		#region UseAppStyling
		/// <summary>
		/// Specifies whether this control displays the UIElement appearance based on the ApplicationStylist.
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_P_UseAppStyling")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; }
		}
		#endregion UseAppStyling

		#endregion Public Properties

		#region Private Properties

		/// <summary>
		/// Format strings are looked up in resources on each use and filled by UpdateColorInfo and
		/// UpdateMousePositionInfo.
		/// </summary>
		private static string RgbFormatString { get { return SR.GetString("CustomizeImg_RgbFormat" ); } }
		private static string HslFormatString { get { return SR.GetString("CustomizeImg_HslFormat" ); } }
		private static string MousePosFormatString { get { return SR.GetString("CustomizeImg_PositionFormat" ); } }
		private static string SizeFormatString { get { return SR.GetString("CustomizeImg_SizeFormat" ); } }

		#endregion // Private Properties

		#endregion Properties
	}
}
