/*
 * Edits an appearance's image, its horizontal and vertical alignment, and its alpha through four
 * enum drop-downs in a fixed-size pane. InitializeUI creates the drop-downs, puts them in the
 * designer's placeholder panels and hooks their ValueChanged events, which Dispose later unhooks.
 * PopulateUI copies the current Appearance into the drop-downs, and ResetUI restores their
 * defaults. Each user change is forwarded by property name through RequestPropChange. The image
 * drop-down opens a file dialog only when the user picks File from the open list, then resyncs
 * itself to whether the appearance has an image set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Shared;

using LocalizedStrings = Infragistics.Shared.SR;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Summary description for AppearanceSegmentImage.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class AppearanceSegmentImage : AppearanceEditorSegmentBase
	{
		#region UI Members

		/// <summary>
		/// Each placeholder panel marks a designer position and is passed to
		/// Utils.ReplacePlaceHolderControl together with the EnumDropDown built for that spot.
		/// </summary>
		private System.Windows.Forms.Panel _eddImagePlaceHolder;
		/// <summary>
		/// The drop-downs are created in InitializeUI, not in InitializeComponent, so they are null
		/// until the constructor finishes.
		/// </summary>
		private EnumDropDown eddHAlign;
		private EnumDropDown eddVAlign;
		private EnumDropDown eddImage;
		private System.Windows.Forms.Panel _eddBackColorAlphaPlaceholder;
        private EnumDropDown eddAlpha;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private Infragistics.Win.Misc.UltraGroupBox grpBackgroundImage;
		private Infragistics.Win.Misc.UltraLabel lblAlignment;
		private System.Windows.Forms.Panel _eddHAlignPlaceholder;
		private System.Windows.Forms.Panel _eddVAlignPlaceholder;
		private Infragistics.Win.Misc.UltraLabel lblAlpha;
		private Infragistics.Win.Misc.UltraLabel lblImage;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.HelpProvider helpProvider1;
#pragma warning disable 201
        private InboxControlStyler inboxControlStyler1;
#pragma warning restore 201
		private System.ComponentModel.IContainer components;


		#endregion // UI Members

		#region Initialization
		/// <summary>
		/// InitializeComponent must run first, because InitializeUI needs the placeholder panels
		/// and inboxControlStyler1 that it creates.
		/// </summary>
		public AppearanceSegmentImage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.InitializeUI();
		}		

		#endregion // Initialization		

		#region Disposal

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// Handlers are detached only on an explicit dispose, when the drop-downs are still
				// valid objects.
				this.UnHookEvents();

				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose (disposing);
		}
		#endregion


		#region Designer Generated Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppearanceSegmentImage));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this._eddBackColorAlphaPlaceholder = new System.Windows.Forms.Panel();
			this._eddImagePlaceHolder = new System.Windows.Forms.Panel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.grpBackgroundImage = new Infragistics.Win.Misc.UltraGroupBox();
			this._eddHAlignPlaceholder = new System.Windows.Forms.Panel();
			this._eddVAlignPlaceholder = new System.Windows.Forms.Panel();
			this.lblAlignment = new Infragistics.Win.Misc.UltraLabel();
			this.lblAlpha = new Infragistics.Win.Misc.UltraLabel();
			this.lblImage = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.inboxControlStyler1 = new InboxControlStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).BeginInit();
			this.grpBackgroundImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// _eddBackColorAlphaPlaceholder
			// 
			this._eddBackColorAlphaPlaceholder.Location = new System.Drawing.Point(59, 144);
			this._eddBackColorAlphaPlaceholder.Name = "_eddBackColorAlphaPlaceholder";
			this._eddBackColorAlphaPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddBackColorAlphaPlaceholder, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddBackColorAlphaPlaceholder.TabIndex = 20;
			// 
			// _eddImagePlaceHolder
			// 
			this._eddImagePlaceHolder.Location = new System.Drawing.Point(40, 9);
			this._eddImagePlaceHolder.Name = "_eddImagePlaceHolder";
			this._eddImagePlaceHolder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddImagePlaceHolder, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddImagePlaceHolder.TabIndex = 21;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "All image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.emf;*.wmf)|*.bmp;*.gif;" +
				"*.jpg;*.jpeg;*.png;*.ico;*.emf;*.wmf|Bitmap files (*.bmp;*.gif;*.jpg;*.jpeg;*.pn" +
				"g;*.ico)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico|Metafiles (*.emf;*.wmf)|*.emf;*.wm" +
				"f";
			this.openFileDialog1.Title = "Open";
			// 
			// grpBackgroundImage
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.grpBackgroundImage.Appearance = appearance1;
			this.grpBackgroundImage.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackgroundImage.Controls.Add(this._eddHAlignPlaceholder);
			this.grpBackgroundImage.Controls.Add(this._eddVAlignPlaceholder);
			this.grpBackgroundImage.Controls.Add(this.lblAlignment);
			this.grpBackgroundImage.Location = new System.Drawing.Point(5, 71);
			this.grpBackgroundImage.Name = "grpBackgroundImage";
			this.grpBackgroundImage.Size = new System.Drawing.Size(102, 62);
			this.grpBackgroundImage.TabIndex = 50;
			// 
			// _eddHAlignPlaceholder
			// 
			this._eddHAlignPlaceholder.Location = new System.Drawing.Point(51, 27);
			this._eddHAlignPlaceholder.Name = "_eddHAlignPlaceholder";
			this._eddHAlignPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddHAlignPlaceholder, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddHAlignPlaceholder.TabIndex = 51;
			// 
			// _eddVAlignPlaceholder
			// 
			this._eddVAlignPlaceholder.Location = new System.Drawing.Point(17, 27);
			this._eddVAlignPlaceholder.Name = "_eddVAlignPlaceholder";
			this._eddVAlignPlaceholder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddVAlignPlaceholder, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddVAlignPlaceholder.TabIndex = 50;
			// 
			// lblAlignment
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.TextHAlignAsString = "Left";
			this.lblAlignment.Appearance = appearance2;
			this.lblAlignment.Location = new System.Drawing.Point(0, 2);
			this.lblAlignment.Name = "lblAlignment";
			this.lblAlignment.Size = new System.Drawing.Size(109, 18);
			this.lblAlignment.TabIndex = 49;
			this.lblAlignment.Text = "Alignment";
			// 
			// lblAlpha
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.TextHAlignAsString = "Right";
			this.lblAlpha.Appearance = appearance3;
			this.lblAlpha.Location = new System.Drawing.Point(10, 146);
			this.lblAlpha.Name = "lblAlpha";
			this.lblAlpha.Size = new System.Drawing.Size(48, 28);
			this.lblAlpha.TabIndex = 51;
			this.lblAlpha.Text = "Alpha:";
			// 
			// lblImage
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.TextHAlignAsString = "Center";
			this.lblImage.Appearance = appearance4;
			this.lblImage.Location = new System.Drawing.Point(32, 30);
			this.lblImage.Name = "lblImage";
			this.lblImage.Size = new System.Drawing.Size(48, 16);
			this.lblImage.TabIndex = 52;
			this.lblImage.Text = "Image";
			// 
			// ultraLabel1
			// 
			appearance5.BackColor = System.Drawing.Color.White;
			this.ultraLabel1.Appearance = appearance5;
			this.ultraLabel1.Location = new System.Drawing.Point(5, 138);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(103, 2);
			this.ultraLabel1.TabIndex = 53;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
			// 
			// AppearanceSegmentImage
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.lblImage);
			this.Controls.Add(this.lblAlpha);
			this.Controls.Add(this.grpBackgroundImage);
			this.Controls.Add(this._eddImagePlaceHolder);
			this.Controls.Add(this._eddBackColorAlphaPlaceholder);
			this.helpProvider1.SetHelpKeyword(this, "AppStyling_Image_Pane.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "AppearanceSegmentImage";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(113, 169);
			this.inboxControlStyler1.SetStyleSettings(this, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).EndInit();
			this.grpBackgroundImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion // Designer Generated Code

		#region InitializeUI
		
		private void InitializeUI()
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";
			// create user ui elements
			//

            // Backcolor Alpha Level Editor
            this.eddAlpha = new EnumDropDown();
            this.eddAlpha.FillFromEnum(Infragistics.Win.Alpha.Default);
            Utils.ReplacePlaceHolderControl(this._eddBackColorAlphaPlaceholder, eddAlpha);

			// VAlign Editor
			//
			this.eddVAlign = new EnumDropDown();
			this.eddVAlign.FillFromEnum(Infragistics.Win.VAlign.Default);
			Utils.ReplacePlaceHolderControl( this._eddVAlignPlaceholder, this.eddVAlign );			

			// HAlign Editor
			//
			this.eddHAlign = new EnumDropDown();
			this.eddHAlign.FillFromEnum(Infragistics.Win.HAlign.Default);
			Utils.ReplacePlaceHolderControl(this._eddHAlignPlaceholder, eddHAlign);
		
			// Image type Editor
            this.eddImage = new EnumDropDown() ;
            // ImageType offers at least None and File, the only two cases eddImage_ValueChanged
            // handles.
            this.eddImage.FillFromEnum(Infragistics.Win.AppStyling.Runtime.ImageType.None);
            Utils.ReplacePlaceHolderControl(_eddImagePlaceHolder, eddImage);
            			
			// hook events
			//
			this.HookEvents();
		}

		/// <summary>
		/// Keep this method and UnHookEvents in step, because eddImage_ValueChanged also detaches
		/// and reattaches its own handler.
		/// </summary>
		private void HookEvents()
		{			
			this.eddAlpha.ValueChanged += new EventHandler(this.eddAlpha_ValueChanged);
			this.eddHAlign.ValueChanged += new EventHandler(this.eddHAlign_ValueChanged);
			this.eddVAlign.ValueChanged += new EventHandler(this.eddVAlign_ValueChanged);
			this.eddImage.ValueChanged += new EventHandler(this.eddImage_ValueChanged);
		}

		private void UnHookEvents()
		{			
			this.eddAlpha.ValueChanged -= new EventHandler(this.eddAlpha_ValueChanged);
			this.eddHAlign.ValueChanged -= new EventHandler(this.eddHAlign_ValueChanged);
			this.eddVAlign.ValueChanged -= new EventHandler(this.eddVAlign_ValueChanged);
			this.eddImage.ValueChanged -= new EventHandler(this.eddImage_ValueChanged);
		}		

		#endregion // InitializeUI

		#region LocalizeStrings
		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			// AppearanceSegmentImage
			this.lblAlignment.Text = LocalizedStrings.GetString("PropertyEditor_ImageChunk_Alignment_Label");
			this.lblAlpha.Text = LocalizedStrings.GetString("PropertyEditor_ImageChunk_Alpha_Label");
			this.lblImage.Text = LocalizedStrings.GetString("PropertyEditor_ImageChunk_Image_Label");
			// The localized filter and title replace the literal values set in
			// InitializeComponent.
			this.openFileDialog1.Filter = Shared.SR.GetString("PropertyEditor_ImageChunk_OpenFileDialog_Filter");
			this.openFileDialog1.Title = Shared.SR.GetString("PropertyEditor_ImageChunk_OpenFileDialog_Title");
		}
		#endregion // LocalizeStrings

        #region OnAppStylistSupportChanged
        internal override void OnAppStylistSupportChanged()
        {
            // The help file named by AppStylistSupport replaces the default namespace set in
            // InitializeComponent.
            this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;
        }
        #endregion OnAppStylistSupportChanged



		#region SetBoundsCore
		protected override void SetBoundsCore(
			int x, 
			int y, 
			int width, 
			int height, 
			BoundsSpecified specified)
		{
			// Width and height are ignored, so the pane always stays 113 by 169, the designer
			// size; for example, SetBounds(0, 0, 300, 400) still yields 113 by 169.
			base.SetBoundsCore( x, y, 113, 169, specified );
		}
		#endregion // SetBoundsCore
       
		#region ResetUI
		protected override void ResetUI()
		{
			base.ResetUI();
			this.eddHAlign.Value = Infragistics.Win.HAlign.Default;
			this.eddVAlign.Value = Infragistics.Win.VAlign.Default;
			this.eddImage.Value = Infragistics.Win.AppStyling.Runtime.ImageType.None;
            this.eddAlpha.Value = Infragistics.Win.Alpha.Default;
		}
		#endregion // ResetUI

		#region PopulateUI
		protected override void PopulateUI()
		{
			base.PopulateUI();

			// With no Appearance, the drop-downs keep whatever values they already hold.
			if (this.Appearance == null )
				return;
			
			this.eddHAlign.Value = this.Appearance.ImageHAlign;
			this.eddVAlign.Value = this.Appearance.ImageVAlign;
			// Only the presence of an image is shown: any non-null Image maps to File and null
			// maps to None.
			this.eddImage.Value = (this.Appearance.Image != null ) ? ImageType.File : ImageType.None;
			this.eddAlpha.Value = this.Appearance.ImageAlpha;
        }
		#endregion  // PopulateUI
		#region DefaultText
		protected override string DefaultText
        {
            get {return LocalizedStrings.PropertyEditor_ImageChunk_Title;}
        }
		#endregion  // DefaultText
		#region eddAlpha_ValueChanged
		private void eddAlpha_ValueChanged( object sender, EventArgs e ) 
		{ 
			EnumDropDown edd = sender as EnumDropDown;

            // The selected value is sent under the name ImageAlpha; the two alignment handlers
            // below do the same with ImageHAlign and ImageVAlign.
            this.RequestPropChange("ImageAlpha", edd.Value);
		}
		#endregion // eddAlpha_ValueChanged

		#region eddHAlign_ValueChanged
		private void eddHAlign_ValueChanged( object sender, EventArgs e ) 
		{ 
			EnumDropDown edd = sender as EnumDropDown;
			
			this.RequestPropChange("ImageHAlign", edd.Value);
		}
		#endregion // eddHAlign_ValueChanged

		#region eddVAlign_ValueChanged
		private void eddVAlign_ValueChanged( object sender, EventArgs e ) 
		{ 
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange("ImageVAlign", edd.Value);
		}
		#endregion // eddVAlign_ValueChanged

		#region eddImage_ValueChanged
		private void eddImage_ValueChanged( object sender, EventArgs e )
		{
			Image image = null;
			// This stays false when nothing should change: None chosen while no image exists, the
			// dialog cancelled, or the file failing to load.
			bool invokeAction = false;

			EnumDropDown edd = (EnumDropDown) sender;
			ImageType imageType = (ImageType) edd.Value;				

			switch (imageType)
			{
				case ImageType.None:
					image = null;

					// A clearing request is sent only when there is an image to clear.
					if ( this.Appearance != null && this.Appearance.Image != null )
						invokeAction = true;

					break;
				case ImageType.File:
					// Only show the OFD when the request came from the UI.
					if (edd.IsDroppedDown == true)
					{
						// Setting Value from code leaves the list closed, so the dialog appears
						// only for a pick made from the open list.
						System.Windows.Forms.DialogResult dr = this.openFileDialog1.ShowDialog( this );

						if ( dr == System.Windows.Forms.DialogResult.OK )
						{
							try
							{
								// A file that cannot be loaded as an image throws here, and the
								// exception is swallowed with invokeAction still false, so the
								// appearance is left unchanged.
								image = Image.FromFile( this.openFileDialog1.FileName );
								invokeAction = true;
							}
							catch
							{ 
                            }
						}
					}
					break;
			}	
			
			if ( invokeAction )
			{
                // For None, image is still null here, so this request clears the image.
                this.RequestPropChange("Image", image);
			}

			// The handler is detached so that setting Value below does not re-enter this method;
			// the finally block reattaches it even if that assignment throws.
			this.eddImage.ValueChanged -= new EventHandler( this.eddImage_ValueChanged );
			
			try
			{
				// The drop-down is resynced to the appearance rather than to the user's pick; for
				// example, choosing File and then cancelling the dialog on an appearance without
				// an image sets it back to None.
				if ( this.Appearance != null && this.Appearance.HasPropertyBeenSet(AppearancePropFlags.Image) )
					this.eddImage.Value = ImageType.File;
				else
					this.eddImage.Value = ImageType.None;
			}
			finally
			{
				this.eddImage.ValueChanged += new EventHandler( this.eddImage_ValueChanged );
			}
		}
		#endregion // eddImage_ValueChanged
	}
}
