/*
 * Builds a small preview panel for an appearance editor and keeps four sample labels in step with
 * the appearance being edited. The constructor lays out the controls in InitializeComponent and
 * then calls InitializeUI, which needs those controls to exist. The base segment drives the rest:
 * ResetUI strips the labels' appearance, PopulateUI hands all four labels the current Appearance,
 * and LocalizeStrings swaps in resource text. Drawing for all four labels passes through one
 * shared PreviewLabelDrawFilter. SetBoundsCore holds the segment at a fixed size, whatever bounds
 * are requested.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Fixed-size preview segment. The solid-border pair and the raised-border pair each show one
    /// enabled and one disabled label, all rendered with the appearance being edited.
    /// </summary>
    [ToolboxItem(false)]
    internal class AppearanceSegmentPreview : AppearanceEditorSegmentBase
    {
        /// <summary>
        /// The plain group box holds the solid-border pair and its heading. grp3D, placed below it,
        /// holds the raised-border pair.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpPreview;
        private Infragistics.Win.Misc.UltraLabel lblPreview;
        private Infragistics.Win.Misc.UltraGroupBox grp3D;
        private Infragistics.Win.Misc.UltraLabel lbl3DPreview;
        private Infragistics.Win.Misc.UltraLabel lblDisabled3d;
        private Infragistics.Win.Misc.UltraLabel lblEnabled3d;
        private Infragistics.Win.Misc.UltraLabel lblDisabledSolid;
        private Infragistics.Win.Misc.UltraLabel lblEnabledSolid;
        /// <summary>
        /// Created on the components container, so it is disposed when Dispose releases that
        /// container.
        /// </summary>
        private InboxControlStyler inboxControlStyler1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Stays null until the PreviewLabelDrawFilter property is first read. The filter keeps a
        /// reference back to this segment.
        /// </summary>
        private PreviewLabelDrawFilter previewLabelDrawFilter;

		/// <summary>
		/// Creates a new instance of the AppearanceSegmentPreview class.
		/// </summary>
		public AppearanceSegmentPreview()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Once the component has been set up call the InitializeUI
			// method to perform more sophisticated initialization for
			// the control.
			this.InitializeUI();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// The two group boxes stack without a gap. grpPreview starts at y = -3 and is 85 tall, so
		/// it ends at 82, exactly where grp3D begins. grp3D then ends at 167, inside the 169-pixel
		/// height. Inside each box the enabled label sits at y = 23 and the disabled one at y = 53.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppearanceSegmentPreview));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.grpPreview = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDisabledSolid = new Infragistics.Win.Misc.UltraLabel();
            this.lblEnabledSolid = new Infragistics.Win.Misc.UltraLabel();
            this.lblPreview = new Infragistics.Win.Misc.UltraLabel();
            this.grp3D = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDisabled3d = new Infragistics.Win.Misc.UltraLabel();
            this.lblEnabled3d = new Infragistics.Win.Misc.UltraLabel();
            this.lbl3DPreview = new Infragistics.Win.Misc.UltraLabel();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpPreview)).BeginInit();
            this.grpPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grp3D)).BeginInit();
            this.grp3D.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPreview
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.grpPreview.Appearance = appearance1;
            this.grpPreview.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grpPreview.Controls.Add(this.lblDisabledSolid);
            this.grpPreview.Controls.Add(this.lblEnabledSolid);
            this.grpPreview.Controls.Add(this.lblPreview);
            this.grpPreview.Location = new System.Drawing.Point(5, -3);
            this.grpPreview.Name = "grpPreview";
            this.grpPreview.Size = new System.Drawing.Size(70, 85);
            this.grpPreview.TabIndex = 52;
            // 
            // lblDisabledSolid
            // 
            this.lblDisabledSolid.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lblDisabledSolid.Enabled = false;
            this.lblDisabledSolid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDisabledSolid.Location = new System.Drawing.Point(3, 53);
            this.lblDisabledSolid.Name = "lblDisabledSolid";
            this.lblDisabledSolid.Size = new System.Drawing.Size(64, 24);
            this.lblDisabledSolid.TabIndex = 51;
            this.lblDisabledSolid.Text = "Disabled";
            // 
            // lblEnabledSolid
            // 
            this.lblEnabledSolid.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.lblEnabledSolid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblEnabledSolid.Location = new System.Drawing.Point(3, 23);
            this.lblEnabledSolid.Name = "lblEnabledSolid";
            this.lblEnabledSolid.Size = new System.Drawing.Size(64, 24);
            this.lblEnabledSolid.TabIndex = 50;
            this.lblEnabledSolid.Text = "Enabled";
            // 
            // lblPreview
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.TextHAlignAsString = "Left";
            this.lblPreview.Appearance = appearance2;
            this.lblPreview.Location = new System.Drawing.Point(0, 2);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(109, 18);
            this.lblPreview.TabIndex = 49;
            this.lblPreview.Text = "Preview";
            // 
            // grp3D
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 21, 6, 6);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.grp3D.Appearance = appearance3;
            this.grp3D.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.grp3D.Controls.Add(this.lblDisabled3d);
            this.grp3D.Controls.Add(this.lblEnabled3d);
            this.grp3D.Controls.Add(this.lbl3DPreview);
            this.grp3D.Location = new System.Drawing.Point(5, 82);
            this.grp3D.Name = "grp3D";
            this.grp3D.Size = new System.Drawing.Size(70, 85);
            this.grp3D.TabIndex = 53;
            // 
            // lblDisabled3d
            // 
            this.lblDisabled3d.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.lblDisabled3d.Enabled = false;
            this.lblDisabled3d.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblDisabled3d.Location = new System.Drawing.Point(3, 53);
            this.lblDisabled3d.Name = "lblDisabled3d";
            this.lblDisabled3d.Size = new System.Drawing.Size(64, 24);
            this.lblDisabled3d.TabIndex = 51;
            this.lblDisabled3d.Text = "Disabled";
            // 
            // lblEnabled3d
            // 
            this.lblEnabled3d.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.lblEnabled3d.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblEnabled3d.Location = new System.Drawing.Point(3, 23);
            this.lblEnabled3d.Name = "lblEnabled3d";
            this.lblEnabled3d.Size = new System.Drawing.Size(64, 24);
            this.lblEnabled3d.TabIndex = 50;
            this.lblEnabled3d.Text = "Enabled";
            // 
            // lbl3DPreview
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.TextHAlignAsString = "Left";
            this.lbl3DPreview.Appearance = appearance4;
            this.lbl3DPreview.Location = new System.Drawing.Point(0, 2);
            this.lbl3DPreview.Name = "lbl3DPreview";
            this.lbl3DPreview.Size = new System.Drawing.Size(109, 18);
            this.lbl3DPreview.TabIndex = 49;
            this.lbl3DPreview.Text = "3D Preview";
            // 
            // AppearanceSegmentPreview
            // 
            this.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.grp3D);
            this.Controls.Add(this.grpPreview);
            this.Name = "AppearanceSegmentPreview";
            this.Size = new System.Drawing.Size(80, 169);
            this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            ((System.ComponentModel.ISupportInitialize)(this.grpPreview)).EndInit();
            this.grpPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grp3D)).EndInit();
            this.grp3D.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		/// <summary>
		/// Must run after InitializeComponent, since it sets properties on the styler and labels
		/// created there.
		/// </summary>
		void InitializeUI()
		{
			// Pins this segment's own chrome to the designer style library, so the look being
			// previewed does not restyle the editor around it.
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

			// The foreground is set explicitly so the labels start from ControlText. ResetUI
			// clears their appearances, but it does not touch this property.
			this.lblEnabled3d.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDisabled3d.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDisabledSolid.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEnabledSolid.ForeColor = System.Drawing.SystemColors.ControlText;

			// All four labels share one draw filter. The property creates it on first use, so
			// every label gets the same instance.
			this.lblEnabled3d.DrawFilter = this.PreviewLabelDrawFilter;
            this.lblDisabled3d.DrawFilter = this.PreviewLabelDrawFilter;
            lblDisabledSolid.DrawFilter = this.PreviewLabelDrawFilter;
            lblEnabledSolid.DrawFilter = this.PreviewLabelDrawFilter;
		}

        /// <summary>
        /// Lazily created and then reused, so repeated reads never allocate a second filter.
        /// </summary>
        private PreviewLabelDrawFilter PreviewLabelDrawFilter
        {
            get
            {
                if ( this.previewLabelDrawFilter == null )
                    this.previewLabelDrawFilter = new PreviewLabelDrawFilter( this );
                return this.previewLabelDrawFilter;
            }
        }

		#region Overriden methods

		// AppearanceEditorSegmentBase override.
		//
		internal override void LocalizeStrings()
		{
			// Overwrites the captions set in InitializeComponent. The raised-border labels read
			// their own keys, separate from the solid-border ones.
			this.lblPreview.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_Preview_Label" );
			this.lbl3DPreview.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_3DPreview_Label" );
			this.lblEnabled3d.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_Enabled3D_Label" );
			this.lblDisabled3d.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_Disabled3D_Label" );
			this.lblDisabledSolid.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_Disabled_Label" );
			this.lblEnabledSolid.Text = Infragistics.Shared.SR.GetString( "PropertyEditor_PreviewChunk_Enabled_Label" );
		}

		// Control override.
		//
		protected override void SetBoundsCore( int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified )
		{
			// We want to disallow anyone from changing our size, so not
			// calling the base method with any values we may have been 
			// passed.
			//
			base.SetBoundsCore( x, y, 82, 169, specified );
		}

		#endregion Overriden methods

		#region Overridables

		// AppearanceEditorSegmentBase override.
		//
		protected override void ResetUI()
		{
			// Runs the base reset first. Then it drops the shared appearance from each preview
			// label, so a stale look does not stay on screen once no appearance is selected.
			base.ResetUI();
			this.lblEnabled3d.ResetAppearance();
			this.lblEnabledSolid.ResetAppearance();
			this.lblDisabled3d.ResetAppearance();
			this.lblDisabledSolid.ResetAppearance();
		}

		// AppearanceEditorSegmentBase override.
		//
		protected override void PopulateUI()
		{
			// The base populate runs before the null check, so it happens even when no appearance
			// is selected.
			base.PopulateUI();

			// With no appearance selected, the labels keep whatever ResetUI left on them.
			if ( this.Appearance == null )
				return;

			// All four labels receive the same Appearance object. Edits to it therefore show on
			// every label without being assigned again.
			this.lblEnabled3d.Appearance = this.Appearance;
			this.lblEnabledSolid.Appearance = this.Appearance;
			this.lblDisabled3d.Appearance = this.Appearance;
			this.lblDisabledSolid.Appearance = this.Appearance;
		}

		// SegmentBase override.
		//
		protected override string DefaultText
		{
			// Looked up on every read rather than stored.
			get
			{
				return LocalizedStrings.PropertyEditor_PreviewChunk_Title;
			}
		}


		#endregion Overridables
	}
}
