/*
 * Edits the cursor, alpha level and themed element alpha of an Appearance. The constructor builds
 * the designer layout, then InitializeUI swaps two placeholder panels for enum dropdowns and
 * attaches three ValueChanged handlers. ResetUI puts the editors back to defaults, and PopulateUI
 * copies the current Appearance values into them. When the user changes an editor, its handler
 * passes a property name and the new value to RequestPropChange. Dispose detaches the same
 * handlers that HookEvents attached.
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
	/// Summary description for AppearanceSegmentOther.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class AppearanceSegmentOther : AppearanceEditorSegmentBase
	{
		#region UI Members

		/// <summary>
		/// Only marks the position, size and tab order for eddCursor. InitializeUI swaps it out for
		/// the live dropdown.
		/// </summary>
		private System.Windows.Forms.Panel _eddCursorPlaceHolder;
		/// <summary>
		/// Created in InitializeUI rather than the designer code, so it stays null until the
		/// constructor has run InitializeUI.
		/// </summary>
		private EnumDropDown eddCursor;
		private Infragistics.Win.Misc.UltraGroupBox grpBackgroundImage;
		private Infragistics.Win.Misc.UltraLabel lblAlphaLevel;
		/// <summary>
		/// A designer control with no placeholder. Its ValueChanged is hooked directly, and its
		/// mask and range limit input to 0 through 255.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor uneAlphaLevel;
		/// <summary>
		/// Placeholder for eddThemedElementAlpha; despite its name it is a Panel, not the dropdown.
		/// </summary>
		private System.Windows.Forms.Panel _eddThemedElementAlpha;
		private EnumDropDown eddThemedElementAlpha;
		private Infragistics.Win.Misc.UltraLabel lblValue;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel lblCursor;
		private System.Windows.Forms.HelpProvider helpProvider1;
#pragma warning disable 201
        private InboxControlStyler inboxControlStyler1;
#pragma warning restore 201
		private System.ComponentModel.IContainer components;


		#endregion // UI Members

		#region Initialization
		/// <summary>
		/// Builds the designer layout, then swaps the cursor and themed element alpha placeholders
		/// for live dropdowns.
		/// </summary>
		public AppearanceSegmentOther()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent, since it replaces the placeholder panels that the
			// designer code creates.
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
				// Detaches the three handlers before the components are disposed.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppearanceSegmentOther));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this._eddCursorPlaceHolder = new System.Windows.Forms.Panel();
			this.grpBackgroundImage = new Infragistics.Win.Misc.UltraGroupBox();
			this._eddThemedElementAlpha = new System.Windows.Forms.Panel();
			this.uneAlphaLevel = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.lblAlphaLevel = new Infragistics.Win.Misc.UltraLabel();
			this.lblValue = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.lblCursor = new Infragistics.Win.Misc.UltraLabel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.inboxControlStyler1 = new InboxControlStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).BeginInit();
			this.grpBackgroundImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uneAlphaLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// _eddCursorPlaceHolder
			// 
			this._eddCursorPlaceHolder.Location = new System.Drawing.Point(22, 9);
			this._eddCursorPlaceHolder.Name = "_eddCursorPlaceHolder";
			this._eddCursorPlaceHolder.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddCursorPlaceHolder, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddCursorPlaceHolder.TabIndex = 21;
			// 
			// grpBackgroundImage
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.ImageBackground")));
			appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
			appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
			this.grpBackgroundImage.Appearance = appearance1;
			this.grpBackgroundImage.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.grpBackgroundImage.Controls.Add(this._eddThemedElementAlpha);
			this.grpBackgroundImage.Controls.Add(this.uneAlphaLevel);
			this.grpBackgroundImage.Controls.Add(this.lblAlphaLevel);
			this.grpBackgroundImage.Controls.Add(this.lblValue);
			this.grpBackgroundImage.Controls.Add(this.ultraLabel1);
			this.grpBackgroundImage.Location = new System.Drawing.Point(5, 57);
			this.grpBackgroundImage.Name = "grpBackgroundImage";
			this.grpBackgroundImage.Size = new System.Drawing.Size(91, 110);
			this.grpBackgroundImage.TabIndex = 51;
			// 
			// _eddThemedElementAlpha
			// 
			this._eddThemedElementAlpha.Location = new System.Drawing.Point(26, 58);
			this._eddThemedElementAlpha.Name = "_eddThemedElementAlpha";
			this._eddThemedElementAlpha.Size = new System.Drawing.Size(39, 26);
			this.inboxControlStyler1.SetStyleSettings(this._eddThemedElementAlpha, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this._eddThemedElementAlpha.TabIndex = 51;
			// 
			// uneAlphaLevel
			// 
			this.uneAlphaLevel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.uneAlphaLevel.Location = new System.Drawing.Point(14, 20);
			this.uneAlphaLevel.MaskInput = "nnn";
			this.uneAlphaLevel.MaxValue = 255;
			this.uneAlphaLevel.MinValue = 0;
			this.uneAlphaLevel.Name = "uneAlphaLevel";
			this.uneAlphaLevel.Size = new System.Drawing.Size(64, 23);
			this.uneAlphaLevel.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.uneAlphaLevel.TabIndex = 50;
			// 
			// lblAlphaLevel
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.TextHAlignAsString = "Left";
			this.lblAlphaLevel.Appearance = appearance2;
			this.lblAlphaLevel.Location = new System.Drawing.Point(0, 2);
			this.lblAlphaLevel.Name = "lblAlphaLevel";
			this.lblAlphaLevel.Size = new System.Drawing.Size(109, 18);
			this.lblAlphaLevel.TabIndex = 49;
			this.lblAlphaLevel.Text = "Alpha Level";
			// 
			// lblValue
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.TextHAlignAsString = "Center";
			this.lblValue.Appearance = appearance3;
			this.lblValue.Location = new System.Drawing.Point(26, 40);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(41, 16);
			this.lblValue.TabIndex = 52;
			this.lblValue.Text = "Value";
			// 
			// ultraLabel1
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.TextHAlignAsString = "Center";
			this.ultraLabel1.Appearance = appearance4;
			this.ultraLabel1.Location = new System.Drawing.Point(-4, 79);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(99, 31);
			this.ultraLabel1.TabIndex = 53;
			this.ultraLabel1.Text = "Themed Element Alpha";
			// 
			// lblCursor
			// 
			appearance5.BackColor = System.Drawing.Color.Transparent;
			appearance5.TextHAlignAsString = "Center";
			this.lblCursor.Appearance = appearance5;
			this.lblCursor.Location = new System.Drawing.Point(23, 43);
			this.lblCursor.Name = "lblCursor";
			this.lblCursor.Size = new System.Drawing.Size(47, 16);
			this.lblCursor.TabIndex = 53;
			this.lblCursor.Text = "Cursor";
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "AppStylistForWindowsForms.chm";
			// 
			// AppearanceSegmentOther
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblCursor);
			this.Controls.Add(this.grpBackgroundImage);
			this.Controls.Add(this._eddCursorPlaceHolder);
			this.helpProvider1.SetHelpKeyword(this, "AppStyling_Other_Pane.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "AppearanceSegmentOther";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(101, 169);
			this.inboxControlStyler1.SetStyleSettings(this, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			((System.ComponentModel.ISupportInitialize)(this.grpBackgroundImage)).EndInit();
			this.grpBackgroundImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uneAlphaLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion // Designer Generated Code

		#region InitializeUI
		
		/// <summary>
		/// The dropdowns are created and placed before any handler is attached, so filling the
		/// lists sends no change requests.
		/// </summary>
		private void InitializeUI()
		{
			// Styles the inbox controls from this named library rather than the styler's default.
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";
			// create user ui elements
			//

			// Cursor Editor
			//
			this.eddCursor = new EnumDropDown();
			// Cursor entries are shown as 32 by 32 images. The size is set before FillFromEnum
			// builds the list.
			this.eddCursor.ImageSize = new System.Drawing.Size(32,32);
			this.eddCursor.FillFromEnum( CursorType.Default );
			Utils.ReplacePlaceHolderControl( this._eddCursorPlaceHolder, this.eddCursor );			

			// Alpha Editor
			//
			this.eddThemedElementAlpha = new EnumDropDown();
			// Built from the Alpha enum, the same type ResetUI assigns and that
			// eddThemedElementAlpha_ValueChanged sends on unchanged.
			this.eddThemedElementAlpha.FillFromEnum(Alpha.Default);
			Utils.ReplacePlaceHolderControl(this._eddThemedElementAlpha, eddThemedElementAlpha);
		
			// hook events
			//
			this.HookEvents();
		}

		/// <summary>
		/// HookEvents and UnHookEvents must name the same three handlers. A handler added here but
		/// not removed there stays attached after Dispose.
		/// </summary>
		private void HookEvents()
		{			
			this.uneAlphaLevel.ValueChanged += new EventHandler( this.uneAlphaLevel_ValueChanged );
			this.eddCursor.ValueChanged += new EventHandler( this.eddCursor_ValueChanged );
			this.eddThemedElementAlpha.ValueChanged += new EventHandler( this.eddThemedElementAlpha_ValueChanged );
		}

		private void UnHookEvents()
		{			
			this.uneAlphaLevel.ValueChanged -= new EventHandler( this.uneAlphaLevel_ValueChanged );
			this.eddCursor.ValueChanged -= new EventHandler( this.eddCursor_ValueChanged );
			this.eddThemedElementAlpha.ValueChanged -= new EventHandler( this.eddThemedElementAlpha_ValueChanged );
		}
		#endregion

		#region LocalizeStrings
		/// <summary>
		/// Replaces the designer label texts with localized strings, so edits to the designer
		/// literals have no effect at runtime.
		/// </summary>
		internal override void LocalizeStrings()
		{
			base.LocalizeStrings();

			this.lblAlphaLevel.Text	= LocalizedStrings.GetString("PropertyEditor_OtherChunk_AlphaLevel_Label");
			this.lblValue.Text		= LocalizedStrings.GetString("PropertyEditor_OtherChunk_Value_Label");
 			this.ultraLabel1.Text	= LocalizedStrings.GetString("PropertyEditor_OtherChunk_ThemedElementAlpha_Label");
			this.lblCursor.Text		= LocalizedStrings.GetString("PropertyEditor_OtherChunk_Cursor_Label");
		}
		#endregion LocalizeStrings

        #region OnAppStylistSupportChanged
        /// <summary>
        /// Points F1 help at the help file of the current AppStylistSupport instead of the
        /// designer's default namespace.
        /// </summary>
        internal override void OnAppStylistSupportChanged()
        {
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
			// The size is fixed at 106 by 169 whatever the caller asks, while the designer lays
			// the segment out at 101 by 169.
			base.SetBoundsCore( x, y, 106, 169, specified );
		}
		#endregion // SetBoundsCore
       
		#region ResetUI
		protected override void ResetUI()
		{
			base.ResetUI();
			// Default here is the same value that eddCursor_ValueChanged turns into a null Cursor.
			this.eddCursor.Value = AppStyling.Runtime.CursorType.Default;
			// Zero is the MinValue of the numeric editor's 0 to 255 range.
			this.uneAlphaLevel.Value = 0;			
			this.eddThemedElementAlpha.Value = Infragistics.Win.Alpha.Default;
		}
		#endregion // ResetUI

		#region PopulateUI
		/// <summary>
		/// With no appearance the editors keep their ResetUI values.
		/// </summary>
		protected override void PopulateUI()
		{
			base.PopulateUI();

			if (this.Appearance == null )
				return;

			// The appearance holds a Cursor object, and the dropdown holds a CursorType, so the
			// value is mapped back into the enum.
			this.eddCursor.Value = Utils.GetEnumFromCursor( this.Appearance.Cursor );
			// Loads the same property that uneAlphaLevel_ValueChanged writes back as a short.
			this.uneAlphaLevel.Value = this.Appearance.AlphaLevel;
			this.eddThemedElementAlpha.Value = this.Appearance.ThemedElementAlpha;
        }
		#endregion PopulateUI
		
		#region DefaultText
		protected override string DefaultText
        {
            get {return LocalizedStrings.PropertyEditor_OtherChunk_Title;}
        }
		#endregion // DefaultText 

		#region eddCursor_ValueChanged
		private void eddCursor_ValueChanged( object sender, EventArgs e ) 
		{ 
			EnumDropDown edd = sender as EnumDropDown;
			// A direct cast, so Value must be a CursorType. The list is filled only from
			// CursorType in InitializeUI.
			CursorType ct = (CursorType) edd.Value;

			// Default is sent as null, so the appearance's Cursor is cleared rather than set to a
			// specific cursor object.
			if ( CursorType.Default != ct )
			{
				// Any other entry is mapped to a real Cursor object before the request is made.
				// For example, a non-Default CursorType goes through Utils.GetCursorFromEnum.
				this.RequestPropChange("Cursor", Utils.GetCursorFromEnum( ct ));
			}
			else
			{
				this.RequestPropChange("Cursor", null);
			}
		}
		#endregion // eddCursor_ValueChanged
	
		#region uneAlphaLevel_ValueChanged
		private void uneAlphaLevel_ValueChanged( object sender, EventArgs e )
		{
			UltraNumericEditor une = sender as UltraNumericEditor;
			// The editor limits input to 0 through 255 with a three-digit mask, so the value
			// always fits in a short. For example, 200 becomes (short)200.
			short val = (short) Convert.ChangeType(une.Value, TypeCode.Int16);

			// The name string must match the Appearance property that PopulateUI reads back, or
			// the edit is not shown when the pane reloads.
			this.RequestPropChange("AlphaLevel", val);
		}
		#endregion // uneAlphaLevel_ValueChanged

		#region eddThemedElementAlpha_ValueChanged
		private void eddThemedElementAlpha_ValueChanged( object sender, EventArgs e ) 
		{ 
			EnumDropDown edd = sender as EnumDropDown;
			
			// The enum value is passed through without conversion, unlike the cursor, which is
			// mapped to an object first.
			this.RequestPropChange("ThemedElementAlpha", edd.Value );
		}
		#endregion // eddThemedElementAlpha_ValueChanged
	
	}
}
