/*
 * Edits the background settings of an Appearance: back colors and their disabled counterparts,
 * solid/gradient/hatch mode, gradient alignment, color and image alpha, and the background and
 * disabled images with their layout style, origin and stretch margins. The constructor builds the
 * designer layout and then InitializeUI swaps each placeholder panel for a live drop-down, fills
 * the mode combo and hooks the editors' events. PopulateUI copies the current Appearance into the
 * editors, and ResetUI returns them to their unset values. Each editor's change handler sends its
 * new value through RequestPropChange under the matching Appearance property name. Dispose in the
 * designer part calls UnHookEvents to detach them again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.AppStyling.Runtime
{
	#region AppearanceSegmentBackground Class

	[System.ComponentModel.ToolboxItem( false )]
	internal partial class AppearanceSegmentBackground : AppearanceEditorSegmentBase
	{
		#region Private Vars

		/// <summary>
		/// Created in InitializeUI and placed where the designer's placeholder panels were; each
		/// one maps to a single Appearance property through its ValueChanged handler.
		/// </summary>
		private EnumDropDown eddGradientStyle;
		private EnumDropDown eddHatchStyle;
		private EnumDropDown eddBackStyle;
		private EnumDropDown eddBackOrigin;
		private EnumDropDown eddBackAlpha;
		private EnumDropDown eddImageAlpha;
		private EnumDropDown eddImage;
		private EnumDropDown eddImageDisabled;
		private EnumDropDown eddBackGradientAlignment;

		/// <summary>
		/// Color1 maps to BackColor, Color2 to BackColor2, and the disabled pair to
		/// BackColorDisabled and BackColorDisabled2.
		/// </summary>
		private TabbedColorSelectorDropDown tcsddColor1;
		private TabbedColorSelectorDropDown tcsddColor2;
		private TabbedColorSelectorDropDown tcsddDisabledColor1;
		private TabbedColorSelectorDropDown tcsddDisabledColor2;


		/// <summary>
		/// Stays null until the ImageBackgroundStretchMarginsEditorDialog property first reads it.
		/// </summary>
		private ImageBackgroundStretchMarginsEditorDialog imageBackgroundStretchMarginsEditorDialog;

		#endregion // Private Vars

		#region Constructor
		
		/// <summary>
		/// InitializeComponent has to run first, because InitializeUI replaces the placeholder
		/// panels and fills cboBackgroundStyle, and both are only created by the designer code.
		/// </summary>
		public AppearanceSegmentBackground()
		{
			this.InitializeComponent();
					
			this.InitializeUI();
		}
		#endregion Constructor

		#region Private/Internal Properties

		/// <summary>
		/// The dialog is created on first use with the AppStylistSupport value current at that
		/// moment, and the same instance is reused on every later call.
		/// </summary>
		private ImageBackgroundStretchMarginsEditorDialog ImageBackgroundStretchMarginsEditorDialog
		{
			get
			{
				if (this.imageBackgroundStretchMarginsEditorDialog == null)
					this.imageBackgroundStretchMarginsEditorDialog = new ImageBackgroundStretchMarginsEditorDialog(this.AppStylistSupport);
				
				return this.imageBackgroundStretchMarginsEditorDialog;
			}
		}


		#endregion //Private/Internal Properties

		#region Internal Methods


		/// <summary>
		/// Overwrites the English texts set in InitializeComponent with resource strings, including
		/// the filter and title of the open-file dialog.
		/// </summary>
		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			this.lblOrigin.Text = SR.GetString("PropertyEditor_BackgroundChunk_Origin_Label");
			this.lblLayoutMode.Text = SR.GetString("PropertyEditor_BackgroundChunk_LayoutMode_Label");
			this.lblImage.Text = SR.GetString("PropertyEditor_BackgroundChunk_Image_Label");
			this.lblDisabledImage.Text = SR.GetString("PropertyEditor_BackgroundChunk_DisabledImage_Label");
			this.lblMargins.Text = SR.GetString("PropertyEditor_BackgroundChunk_Margins_Label");
			this.lblImageAlpha.Text = SR.GetString("PropertyEditor_BackgroundChunk_ImageAlpha_Label");
			this.lblBackgroundImage.Text = SR.GetString("PropertyEditor_BackgroundChunk_BackgroundImage_Label");
			this.lblAlpha.Text = SR.GetString("PropertyEditor_BackgroundChunk_Alpha_Label");
			this.lblDisabled.Text = SR.GetString("PropertyEditor_BackgroundChunk_Disabled_Label");

			// Localize the text of the OpenFileDialog
			this.openFileDialog1.Filter = SR.GetString("PropertyEditor_BackgroundChunk_OpenFileDialog_Filter");
			this.openFileDialog1.Title = SR.GetString("PropertyEditor_BackgroundChunk_OpenFileDialog_Title");
		}

		internal override void OnAppStylistSupportChanged()
		{
			// Replaces the help file name that the designer set on helpProvider1 with the one the
			// current AppStylistSupport supplies.
			this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;
		}

		/// <summary>
		/// Width and height are pinned to 269x169, the designer size, while the position passes
		/// through unchanged; a request for 400x300 at (10,10) ends up as 269x169 at (10,10).
		/// </summary>
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			base.SetBoundsCore (x, y, 269, 169, specified);
		}

		/// <summary>
		/// Color.Empty marks a color as unset; the origin and image editors reset to the same
		/// values InitializeUI fills them from.
		/// </summary>
		protected override void ResetUI()
		{

			base.ResetUI();

			eddGradientStyle.Value = GradientStyle.Default;
			eddHatchStyle.Value = BackHatchStyle.Default;
			eddBackStyle.Value = ImageBackgroundStyle.Default;
			eddImage.Value = ImageType.None;
			eddImageDisabled.Value = ImageType.None;
            eddBackGradientAlignment.Value = GradientAlignment.Default;
			eddBackOrigin.Value = ImageBackgroundOrigin.Relative;
			eddBackAlpha.Value = Alpha.Default;
			eddImageAlpha.Value = Alpha.Default;

			tcsddColor1.Color = System.Drawing.Color.Empty;
			tcsddColor2.Color = System.Drawing.Color.Empty;
			tcsddDisabledColor1.Color = System.Drawing.Color.Empty;
			tcsddDisabledColor2.Color = System.Drawing.Color.Empty;
		}

		/// <summary>
		/// Returns early when there is no Appearance, so the editors keep whatever the base class
		/// left. When both are set, gradient wins over hatch: BackGradientStyle Vertical together
		/// with BackHatchStyle Cross selects "Gradient".
		/// </summary>
		protected override void PopulateUI()
		{
			base.PopulateUI();

			if (this.Appearance == null)
				return;

			if (this.Appearance.BackGradientStyle != GradientStyle.Default &&
				this.Appearance.BackGradientStyle != GradientStyle.None) 
			{
				cboBackgroundStyle.Value = "Gradient";
			}
			else if ( this.Appearance.BackHatchStyle != BackHatchStyle.Default &&
				this.Appearance.BackHatchStyle != BackHatchStyle.None )
			{
				cboBackgroundStyle.Value = "Hatch";
			}
			else
			{
				cboBackgroundStyle.Value = "Solid";
			}
					

			// These assignments must follow the combo assignment above, because the combo's
			// ValueChanged handler can overwrite the gradient and hatch values; copying them
			// afterwards keeps the Appearance values.
			eddGradientStyle.Value = this.Appearance.BackGradientStyle;
			eddBackGradientAlignment.Value = this.Appearance.BackGradientAlignment;
			eddHatchStyle.Value = this.Appearance.BackHatchStyle;
			eddBackStyle.Value = this.Appearance.ImageBackgroundStyle;
			// The image editors can only show File or None, so a present image is shown as File.
			eddImage.Value = this.Appearance.ImageBackground != null ? ImageType.File : ImageType.None;
			eddImageDisabled.Value = this.Appearance.ImageBackgroundDisabled != null ? ImageType.File : ImageType.None;
			eddBackOrigin.Value = this.Appearance.ImageBackgroundOrigin;
			eddBackAlpha.Value = this.Appearance.BackColorAlpha;
			eddImageAlpha.Value = this.Appearance.ImageBackgroundAlpha;

			tcsddColor1.Color = this.Appearance.BackColor;
			tcsddColor2.Color = this.Appearance.BackColor2;
			tcsddDisabledColor1.Color = this.Appearance.BackColorDisabled;
			tcsddDisabledColor2.Color = this.Appearance.BackColorDisabled2;

			// The visibility checks read the Appearance directly, so they run only once it has
			// been loaded.
			this.UpdateImageAlphaVisibility();
			this.UpdateStretchMarginsVisibility();
		}

		#endregion // Internal Methods

		#region Private Methods

		#region InitializeUI
		/// <summary>
		/// Each editor is created, filled from the enum of the value passed to FillFromEnum, and
		/// then put in the place of its designer placeholder panel.
		/// </summary>
		private void InitializeUI( )
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

			eddGradientStyle = new EnumDropDown();
			eddGradientStyle.FillFromEnum(GradientStyle.Default);
			Utils.ReplacePlaceHolderControl(_eddGradientStylePlaceHolder, eddGradientStyle);

			eddBackGradientAlignment = new EnumDropDown();
            eddBackGradientAlignment.FillFromEnum(GradientAlignment.Default);
			Utils.ReplacePlaceHolderControl(_eddBackGradientAlignmentPlaceHolder, eddBackGradientAlignment);

			eddHatchStyle = new EnumDropDown();
			eddHatchStyle.FillFromEnum(BackHatchStyle.Default);
			Utils.ReplacePlaceHolderControl(_eddHatchStylePlaceHolder, eddHatchStyle);

			eddBackStyle = new EnumDropDown();
			// The background style and origin drop-downs use 20x20 images.
			eddBackStyle.ImageSize = new Size(20,20);
			eddBackStyle.FillFromEnum(ImageBackgroundStyle.Default);
			Utils.ReplacePlaceHolderControl(_eddBackgroundStylePlaceHolder, eddBackStyle);

			eddImage = new EnumDropDown();
			eddImage.FillFromEnum(ImageType.None);					
			Utils.ReplacePlaceHolderControl(_eddImagePlaceHolder, eddImage);

			eddImageDisabled = new EnumDropDown();
			eddImageDisabled.FillFromEnum(ImageType.None);					
			Utils.ReplacePlaceHolderControl(_eddImageDisabledPlaceHolder, eddImageDisabled);

			eddBackOrigin = new EnumDropDown();
			eddBackOrigin.ImageSize = new Size(20,20);
			eddBackOrigin.FillFromEnum(ImageBackgroundOrigin.Relative);
			Utils.ReplacePlaceHolderControl(_eddBackgroundOriginPlaceHolder, eddBackOrigin);

			eddBackAlpha = new EnumDropDown();
			eddBackAlpha.FillFromEnum(Alpha.Default);
			Utils.ReplacePlaceHolderControl(_eddBackColorAlphaPlaceholder, eddBackAlpha);

			eddImageAlpha = new EnumDropDown();
			eddImageAlpha.FillFromEnum(Alpha.Default);
			Utils.ReplacePlaceHolderControl(_eddImageAlphaPlaceholder, eddImageAlpha);

			tcsddColor1 = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl(_tcsddColor1PlaceHolder, tcsddColor1);

			tcsddColor2 = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl(_tcsddColor2PlaceHolder, tcsddColor2);

			tcsddDisabledColor1 = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl(_tcsddDisabledColor1PlaceHolder, tcsddDisabledColor1);

			tcsddDisabledColor2 = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl(_tcsddDisabledColor2PlaceHolder, tcsddDisabledColor2);

			// These literal strings are also compared in cboBackgroundStyle_ValueChanged,
			// tcsddColor1_ColorChanged and PopulateUI, so renaming or localizing them means
			// changing all of those places together.
			cboBackgroundStyle.Items.Clear();
			cboBackgroundStyle.Items.Add("Solid");
			cboBackgroundStyle.Items.Add("Gradient");
			cboBackgroundStyle.Items.Add("Hatch");

			// This has to come after every editor is created, because the combo's ValueChanged
			// handler was hooked in InitializeComponent and it sets properties on those editors.
			cboBackgroundStyle.SelectedIndex = 0;

			this.UpdateImageAlphaVisibility();
			this.UpdateStretchMarginsVisibility();

			// Hooked last, so none of the setup above sends property change requests through the
			// editor handlers.
			this.HookEvents();
		}
		#endregion //InitializeUI
		#region HookEvents
		/// <summary>
		/// Every handler added here must also be removed in UnHookEvents, which Dispose calls.
		/// </summary>
		private void HookEvents()
		{
			tcsddColor1.ColorChanged += new ColorChangedEventHandler( this.tcsddColor1_ColorChanged );
			tcsddColor2.ColorChanged += new ColorChangedEventHandler( this.tcsddColor2_ColorChanged );
			tcsddDisabledColor1.ColorChanged += new ColorChangedEventHandler( this.tcsddDisabledColor1_ColorChanged );
			tcsddDisabledColor2.ColorChanged += new ColorChangedEventHandler( this.tcsddDisabledColor2_ColorChanged );
			eddBackAlpha.ValueChanged +=new EventHandler( this.eddBackAlpha_ValueChanged );
			eddImageAlpha.ValueChanged +=new EventHandler( this.eddImageAlpha_ValueChanged );
			eddBackOrigin.ValueChanged +=new EventHandler( this.eddBackOrigin_ValueChanged );
			eddBackStyle.ValueChanged +=new EventHandler( this.eddBackStyle_ValueChanged );
			eddGradientStyle.ValueChanged += new EventHandler( this.eddGradientStyle_ValueChanged );
			eddHatchStyle.ValueChanged += new EventHandler( this.eddHatchStyle_ValueChanged );
			eddImage.ValueChanged += new EventHandler( this.eddImage_ValueChanged );
			eddImageDisabled.ValueChanged += new EventHandler( this.eddImageDisabled_ValueChanged );
			eddBackGradientAlignment.ValueChanged += new EventHandler(this.eddBackGradientAlignment_ValueChanged);
		}
		#endregion //HookEvents
		#region ShowImageBackgroundStretchMarginsDialog

		/// <summary>
		/// Displays the ImageBackgroundStretchMarginsEditorDialog
		/// </summary>
		public void ShowImageBackgroundStretchMarginsDialog()
		{
			// Cancel or any other result leaves the Appearance untouched. With current margins
			// (6,21,6,6) and a dialog result of (6,21,6,8), only Bottom differs, but that is
			// enough for a change request.
			System.Windows.Forms.DialogResult result = this.ImageBackgroundStretchMarginsEditorDialog.ShowDialog(this.Appearance);

			if (result != DialogResult.OK)
				return;

			// if a new value was entered, request the change
			if (this.ImageBackgroundStretchMarginsEditorDialog.Margins.Left != this.Appearance.ImageBackgroundStretchMargins.Left ||
				this.ImageBackgroundStretchMarginsEditorDialog.Margins.Right != this.Appearance.ImageBackgroundStretchMargins.Right ||
				this.ImageBackgroundStretchMarginsEditorDialog.Margins.Top != this.Appearance.ImageBackgroundStretchMargins.Top ||
				this.ImageBackgroundStretchMarginsEditorDialog.Margins.Bottom != this.Appearance.ImageBackgroundStretchMargins.Bottom)
			{
				this.RequestPropChange("ImageBackgroundStretchMargins", this.ImageBackgroundStretchMarginsEditorDialog.Margins);
			}
		}

		#endregion //ShowImageBackgroundStretchMarginsDialog
		#region UnHookEvents

		/// <summary>
		/// Removing a handler through a new delegate instance works because delegates compare equal
		/// when their target and method match.
		/// </summary>
		private void UnHookEvents()
		{
			tcsddColor1.ColorChanged -= new ColorChangedEventHandler( this.tcsddColor1_ColorChanged );
			tcsddColor2.ColorChanged -= new ColorChangedEventHandler( this.tcsddColor2_ColorChanged );
			tcsddDisabledColor1.ColorChanged -= new ColorChangedEventHandler( this.tcsddDisabledColor1_ColorChanged );
			tcsddDisabledColor2.ColorChanged -= new ColorChangedEventHandler( this.tcsddDisabledColor2_ColorChanged );
			eddBackAlpha.ValueChanged -=new EventHandler( this.eddBackAlpha_ValueChanged );
			eddImageAlpha.ValueChanged -=new EventHandler( this.eddImageAlpha_ValueChanged );
			eddBackOrigin.ValueChanged -=new EventHandler( this.eddBackOrigin_ValueChanged );
			eddBackStyle.ValueChanged -=new EventHandler( this.eddBackStyle_ValueChanged );
			eddGradientStyle.ValueChanged -= new EventHandler( this.eddGradientStyle_ValueChanged );
			eddHatchStyle.ValueChanged -= new EventHandler( this.eddHatchStyle_ValueChanged );
			eddImage.ValueChanged -= new EventHandler( this.eddImage_ValueChanged );
			eddImageDisabled.ValueChanged -= new EventHandler( this.eddImageDisabled_ValueChanged );
			eddBackGradientAlignment.ValueChanged -= new EventHandler(this.eddBackGradientAlignment_ValueChanged);
		}
		#endregion //UnHookEvents
		#region UpdateImageAlphaVisibility
		private void UpdateImageAlphaVisibility()
		{
			
            // A missing Appearance counts as having no images; if either the normal or the
            // disabled image is present, the image alpha label and editor are shown.
            bool backgroundImageVisible = (this.Appearance != null && this.Appearance.ImageBackground != null);
			bool backgroundImageDisabledVisible = (this.Appearance != null && this.Appearance.ImageBackgroundDisabled != null);
			this.lblImageAlpha.Visible = backgroundImageVisible || backgroundImageDisabledVisible;
			this.eddImageAlpha.Visible = backgroundImageVisible || backgroundImageDisabledVisible;
		}
		#endregion //UpdateImageAlphaVisibility
		#region UpdateStretchMarginsVisibility
		/// <summary>
		/// Ensures that the margins buttons are visible only if they need to be
		/// </summary>
		private void UpdateStretchMarginsVisibility()
		{
			bool backgroundImageVisible = (this.Appearance != null && this.Appearance.ImageBackground != null);
			bool backgroundImageDisabledVisible = (this.Appearance != null && this.Appearance.ImageBackgroundDisabled != null);

			// If Appearance is null, both flags are false and the && stops before
			// ImageBackgroundStyle is read. An image combined with a Tiled style hides the margins
			// controls; they appear only when the style is Stretched.
			bool shouldMarginsEditorBeVisible = (backgroundImageVisible || backgroundImageDisabledVisible) &&
				this.Appearance.ImageBackgroundStyle == ImageBackgroundStyle.Stretched;

			this.lblMargins.Visible = shouldMarginsEditorBeVisible;
			this.btnImageBackgroundStretchMargins.Visible = shouldMarginsEditorBeVisible;
		}
		#endregion //UpdateStretchMarginsVisibility

		#endregion // Private Methods

		#region Property Overrides
		protected override string DefaultText
		{
			// The title comes from LocalizedStrings, not from the designer.
			get { return LocalizedStrings.PropertyEditor_BackgroundChunk_Title; }
		}

		#endregion // Property Overrides

		#region Event Handlers

		#region cboBackgroundStyle_ValueChanged
		/// <summary>
		/// Shows or hides the second-color, gradient and hatch editors and the swap buttons for the
		/// selected mode, then adjusts the gradient and hatch values so they match that mode. Any
		/// string other than the three items matches no case and changes nothing.
		/// </summary>
		private void cboBackgroundStyle_ValueChanged(object sender, EventArgs e)
		{
			UltraComboEditor cboEditBackgroundStyle = sender as UltraComboEditor;

			switch (cboEditBackgroundStyle.Value.ToString())
			{
				case "Solid":
				{
					eddGradientStyle.Visible		= false;
					eddBackGradientAlignment.Visible= false;
					eddHatchStyle.Visible			= false;
					tcsddColor2.Visible				= false;
					tcsddDisabledColor2.Visible		= false;
					this.btnSwapColors.Visible = false;
					this.btnSwapColorsDisabled.Visible = false;

					tcsddColor2.Color				= System.Drawing.Color.Empty;

					// In Solid mode with no BackColor, both styles go back to Default (unset);
					// once a BackColor exists, they are set to None explicitly.
					if (tcsddColor1.Color.IsEmpty)
					{
						eddGradientStyle.Value = GradientStyle.Default;
						eddHatchStyle.Value = BackHatchStyle.Default;
					}
					else
					{
						eddGradientStyle.Value = GradientStyle.None;
						eddHatchStyle.Value = BackHatchStyle.None;
					}

					break;
				}
				case "Gradient":
				{
					eddGradientStyle.Visible		= true;
					eddBackGradientAlignment.Visible= true;
					eddHatchStyle.Visible			= false;
					tcsddColor2.Visible				= true;
					tcsddDisabledColor2.Visible		= true;
					this.btnSwapColors.Visible = true;
					this.btnSwapColorsDisabled.Visible = true;

					// A None gradient style would show no gradient, so it is raised to Default.
					// Any other gradient style is kept, and the hatch is reset so the two modes
					// stay separate.
					if (((GradientStyle)(object)eddGradientStyle.Value) == GradientStyle.None)
					{
						eddGradientStyle.Value = GradientStyle.Default;
					}

					eddHatchStyle.Value				= BackHatchStyle.Default;

					break;
				}
				case "Hatch":
				{
					eddGradientStyle.Visible		= false;
					// In Hatch mode the gradient alignment editor stays visible and the gradient
					// style is forced to None.
					eddBackGradientAlignment.Visible= true;
					eddHatchStyle.Visible			= true;
					tcsddColor2.Visible				= true;
					tcsddDisabledColor2.Visible		= true;
					this.btnSwapColors.Visible = true;
					this.btnSwapColorsDisabled.Visible = true;

					eddGradientStyle.Value = GradientStyle.None;

					break;
				}
			}
		}
		#endregion //cboBackgroundStyle_ValueChanged
		#region tcsddColor1_ColorChanged
		/// <summary>
		/// Passes the new color to the gradient and hatch drop-downs as Color1, requests the
		/// BackColor change, and in Solid mode applies the same Default/None rule as the combo
		/// handler.
		/// </summary>
		private void tcsddColor1_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			eddGradientStyle.Color1 = tcsdd.Color;
			eddHatchStyle.Color1 = tcsdd.Color;

			this.RequestPropChange("BackColor", tcsdd.Color);
			
			if (this.cboBackgroundStyle.Value.ToString() == "Solid")
			{
				//  Manage the GradientStyle and HatchStyle props in accord
				//  with the change to the BackColor
                if (tcsddColor1.Color.IsEmpty)
                {
                    eddGradientStyle.Value = GradientStyle.Default;
                    eddHatchStyle.Value = BackHatchStyle.Default;
                }
                else
                {
                    eddGradientStyle.Value = GradientStyle.None;
                    eddHatchStyle.Value = BackHatchStyle.None;
                }
            }
		}
		#endregion tcsddColor1_ColorChanged
		#region tcsddColor2_ColorChanged
		/// <summary>
		/// Mirrors the Color1 handler for BackColor2, but without the Solid-mode adjustment.
		/// </summary>
		private void tcsddColor2_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			eddGradientStyle.Color2 = tcsdd.Color;
			eddHatchStyle.Color2 = tcsdd.Color;

			this.RequestPropChange("BackColor2", tcsdd.Color);
		}
		#endregion tcsddColor2_ColorChanged
		#region tcsddDisabledColor1_ColorChanged
		/// <summary>
		/// The disabled colors are not passed to the gradient or hatch drop-downs; each one only
		/// requests its own property.
		/// </summary>
		private void tcsddDisabledColor1_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			this.RequestPropChange("BackColorDisabled", tcsdd.Color);
		}
		#endregion tcsddDisabledColor1_ColorChanged
		#region tcsddDisabledColor2_ColorChanged
		private void tcsddDisabledColor2_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			this.RequestPropChange("BackColorDisabled2", tcsdd.Color);
		}
		#endregion tcsddDisabledColor2_ColorChanged
		#region eddBackAlpha_ValueChanged
		/// <summary>
		/// Each of the following enum handlers forwards the boxed enum value from the drop-down
		/// under its Appearance property name.
		/// </summary>
		private void eddBackAlpha_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("BackColorAlpha", edd.Value);
		}
		#endregion eddBackAlpha_ValueChanged
		#region eddImageAlpha_ValueChanged
		private void eddImageAlpha_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("ImageBackgroundAlpha", edd.Value);
		}
		#endregion eddImageAlpha_ValueChanged
		#region eddBackgroundOrigin_ValueChanged
		private void eddBackOrigin_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("ImageBackgroundOrigin", edd.Value);
		}
		#endregion eddBackgroundOrigin_ValueChanged
		#region eddBackStyle_ValueChanged
		/// <summary>
		/// The margins controls depend on the image style, so their visibility is checked again
		/// after the request.
		/// </summary>
		private void eddBackStyle_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("ImageBackgroundStyle", edd.Value);
			this.UpdateStretchMarginsVisibility();
		}
		#endregion eddStyle_ValueChanged
		#region eddGradientStyle_ValueChanged
		private void eddGradientStyle_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("BackGradientStyle", edd.Value);
		}
		#endregion eddGradientStyle_ValueChanged
		#region eddBackGradientAlignment_ValueChanged
		private void eddBackGradientAlignment_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("BackGradientAlignment", edd.Value);
		}
		#endregion eddBackGradientAlignment_ValueChanged
		#region eddHatchStyle_ValueChanged
		private void eddHatchStyle_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("BackHatchStyle", edd.Value);
		}
		#endregion eddHatchStyle_ValueChanged
		#region eddImage_ValueChanged
		/// <summary>
		/// Choosing None requests a change only when the Appearance currently has an image.
		/// Choosing File opens the file dialog only while the list is dropped down, so assignments
		/// made in code, such as the one in PopulateUI, never open it.
		/// </summary>
		private void eddImage_ValueChanged(object sender, EventArgs e)
		{
			System.Drawing.Image image = null;
			bool valueChanged = false;
			EnumDropDown edd = sender as EnumDropDown;
			ImageType imageType = (ImageType)edd.Value;

			switch (imageType)
			{
				case ImageType.None:

					image = null;
					if (this.Appearance != null && this.Appearance.ImageBackground != null)
						valueChanged = true;

					break;
				case ImageType.File:
				{
					if ( edd.IsDroppedDown )
					{
						DialogResult result =  this.openFileDialog1.ShowDialog(this);
						if ( result == DialogResult.OK )
						{
							// A failed load, for example a file that is not an image, is ignored;
							// valueChanged then stays false and no request is made.
							try
							{
								image = System.Drawing.Image.FromFile( openFileDialog1.FileName );
								valueChanged = true;
							}
							catch
							{
							}
						}
					}

					break;
				}
			}

			if (valueChanged)
			{
				this.RequestPropChange("ImageBackground", image);
				this.UpdateImageAlphaVisibility();
				this.UpdateStretchMarginsVisibility();
			}

			// reset our UI in case the property change was denied
			//

			this.eddImage.ValueChanged -= new EventHandler(this.eddImage_ValueChanged);
			// The handler was detached just above so that setting eddImage.Value here does not
			// re-enter it, and the finally block reattaches it even if the assignment throws. For
			// example, picking File and then cancelling the dialog sets the editor back to None
			// when no image has been set.
			try
			{
				if (this.Appearance != null &&
					this.Appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.ImageBackground))
				{
					this.eddImage.Value = ImageType.File;
				}
				else
				{
					this.eddImage.Value = ImageType.None;
				}
			}
			finally
			{
				this.eddImage.ValueChanged += new EventHandler(this.eddImage_ValueChanged);
			}
		}
		#endregion eddImage_ValueChanged
		#region eddImageDisabled_ValueChanged
		/// <summary>
		/// Works like eddImage_ValueChanged, but for ImageBackgroundDisabled and its editor.
		/// </summary>
		private void eddImageDisabled_ValueChanged(object sender, EventArgs e)
		{
			System.Drawing.Image image = null;
			bool valueChanged = false;
			EnumDropDown edd = sender as EnumDropDown;
			ImageType imageType = (ImageType)edd.Value;

			switch(imageType)
			{
				case ImageType.None:

					image = null;
					if (this.Appearance != null && this.Appearance.ImageBackgroundDisabled != null)
						valueChanged = true;

					break;

				case ImageType.File:
				{
					if ( edd.IsDroppedDown )
					{
						DialogResult result =  this.openFileDialog1.ShowDialog(this);
						if ( result == DialogResult.OK )
						{
							try
							{
								image = System.Drawing.Image.FromFile( openFileDialog1.FileName );
								valueChanged = true;
							}
							catch
							{
							}
						}
					}

					break;
				}
			}

			if (valueChanged)
			{
				this.RequestPropChange("ImageBackgroundDisabled", image);
				this.UpdateImageAlphaVisibility();
				this.UpdateStretchMarginsVisibility();
			}

			// reset our UI in case the property change was denied
			//
			this.eddImageDisabled.ValueChanged -= new EventHandler(this.eddImageDisabled_ValueChanged);
			// Same detach, resync and reattach sequence as in the normal image handler, here
			// checked against the ImageBackgroundDisabled flag.
			try
			{
				if (this.Appearance != null &&
					this.Appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.ImageBackgroundDisabled))
				{
					this.eddImageDisabled.Value = ImageType.File;
				}
				else
				{
					this.eddImageDisabled.Value = ImageType.None;
				}
			}
			finally
			{
				this.eddImageDisabled.ValueChanged += new EventHandler(this.eddImageDisabled_ValueChanged);
			}
		}
		#endregion eddImageDisabled_ValueChanged
		#region btnBackgroundImageStretchMargins_Click
		private void btnImageBackgroundStretchMargins_Click(object sender, EventArgs e)
		{
			// Shows the margins editor; ShowImageBackgroundStretchMarginsDialog makes a change
			// request only when the margins differ from the current ones.
			this.ShowImageBackgroundStretchMarginsDialog();
		}
		#endregion //btnBackgroundImageStretchMargins_Click
		#region btnSwapColors_Click
		
		/// <summary>
		/// Swaps the two colors through a temporary; Red and Blue become Blue and Red. No
		/// RequestPropChange call is made here, so the Appearance changes only through what the
		/// selectors raise when their Color is assigned.
		/// </summary>
		private void btnSwapColors_Click(object sender, EventArgs e)
		{
			Color c = this.tcsddColor1.Color;
			this.tcsddColor1.Color = this.tcsddColor2.Color;
			this.tcsddColor2.Color = c;

		}
		#endregion //btnSwapColors_Click
		#region btnSwapColorsDisabled_Click
		/// <summary>
		/// Does the same swap for the disabled color pair.
		/// </summary>
		private void btnSwapColorsDisabled_Click(object sender, EventArgs e)
		{
			Color c = this.tcsddDisabledColor1.Color;
			this.tcsddDisabledColor1.Color = this.tcsddDisabledColor2.Color;
			this.tcsddDisabledColor2.Color = c;
		}
		#endregion //btnSwapColorsDisabled_Click

		#endregion // Event Handlers
	}
	#endregion // AppearanceSegmentBackGround Class
}
