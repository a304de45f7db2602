/*
 * Edits the border part of an appearance: alpha, border color, 3D base color and second border
 * color. InitializeUI swaps the designer's placeholder panels for real dropdowns and hooks their
 * change events. PopulateUI copies the current Appearance values into those dropdowns, and each
 * change handler forwards the new value by property name through RequestPropChange. ResetUI
 * returns the editors to their defaults, and Dispose unhooks the events before releasing the
 * designer components.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{

	[ToolboxItem( false )]
	internal partial class AppearanceSegmentBorder : AppearanceEditorSegmentBase
	{
		/// <summary>
		/// These editors are created in InitializeUI rather than by the designer, so they stay null
		/// until the constructor has run it.
		/// </summary>
		private EnumDropDown eddAlpha;
		private TabbedColorSelectorDropDown tcsddBorderColor;
		private TabbedColorSelectorDropDown tcsddBorderColor3D;
		private TabbedColorSelectorDropDown tcsddBorderColor2;

		public AppearanceSegmentBorder()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it replaces panels that InitializeComponent
			// creates and it sets a property on inboxControlStyler1.
			InitializeUI();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removes the four handlers that HookEvents added, before the designer components
				// are released.
				UnHookEvents();

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeUI()
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

			this.eddAlpha = new EnumDropDown();
			this.eddAlpha.FillFromEnum( Alpha.Default );

			// Each designer panel only reserves a position and size in the layout. Here it is
			// handed to Utils.ReplacePlaceHolderControl together with the editor that takes its
			// place.
			Utils.ReplacePlaceHolderControl( _eddAlphaPlaceholder, this.eddAlpha );
			
			this.tcsddBorderColor = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl( _tcsddBorderPlaceHolder, this.tcsddBorderColor );

			this.tcsddBorderColor3D = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl( _tcsddBorder3DPlaceHolder, this.tcsddBorderColor3D );

			this.tcsddBorderColor2 = new TabbedColorSelectorDropDown();
			Utils.ReplacePlaceHolderControl( _tcsddBorder2PlaceHolder, this.tcsddBorderColor2 );


			// Hooked only after all four editors exist, so none of the handler targets is null.
			this.HookEvents();
		}

		private void HookEvents( )
		{
			this.tcsddBorderColor.ColorChanged += new ColorChangedEventHandler( this.tcsddBorderColor_ColorChanged );
			this.tcsddBorderColor3D.ColorChanged += new ColorChangedEventHandler( this.tcsddBorderColor3D_ColorChanged );
			this.tcsddBorderColor2.ColorChanged += new ColorChangedEventHandler( this.tcsddBorderColor2_ColorChanged );

			this.eddAlpha.ValueChanged += new EventHandler( this.eddAlpha_ValueChanged );
		}

		private void UnHookEvents( )
		{
			this.tcsddBorderColor.ColorChanged -= new ColorChangedEventHandler(this.tcsddBorderColor_ColorChanged);
			this.tcsddBorderColor3D.ColorChanged -= new ColorChangedEventHandler(this.tcsddBorderColor3D_ColorChanged);
			this.tcsddBorderColor2.ColorChanged -= new ColorChangedEventHandler(this.tcsddBorderColor2_ColorChanged);

			this.eddAlpha.ValueChanged -= new EventHandler( this.eddAlpha_ValueChanged );
		}

		internal override void LocalizeStrings()
		{
			base.LocalizeStrings ();

			this.lblBorder.Text = Shared.SR.GetString("PropertyEditor_BorderChunk_Border_Label");
			this.lblBorder3D.Text = Shared.SR.GetString("PropertyEditor_BorderChunk_Border3D_Label");
			this.lblAlpha.Text = Shared.SR.GetString("PropertyEditor_BorderChunk_Alpha_Label");
			this.lblBorder2.Text = Shared.SR.GetString("PropertyEditor_BorderChunk_Border2_Label");
		}

		internal override void OnAppStylistSupportChanged()
		{
			this.helpProvider1.HelpNamespace = this.AppStylistSupport.HelpFileName;
		}

		/// <summary>
		/// Width and height are always forced to 113 by 169, the designer size, whatever the caller
		/// asks for. Position and the specified flags still pass through unchanged.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore (x, y, 113, 169, specified);
		}

		protected override void ResetUI()
		{
			base.ResetUI();

			// Clears every editor to its default: Alpha.Default for alpha and Color.Empty for the
			// three colors.
			this.eddAlpha.Value = Alpha.Default;
			this.tcsddBorderColor.Color = Color.Empty;
			this.tcsddBorderColor3D.Color = Color.Empty;
			this.tcsddBorderColor2.Color = Color.Empty;
		}

		protected override void PopulateUI()
		{
			base.PopulateUI();

			// With no Appearance, the editors keep whatever values they held before, such as those
			// left by ResetUI.
			if ( this.Appearance == null )
				return;

			this.eddAlpha.Value = this.Appearance.BorderAlpha;
			this.tcsddBorderColor.Color = this.Appearance.BorderColor;
			this.tcsddBorderColor3D.Color = this.Appearance.BorderColor3DBase;
			this.tcsddBorderColor2.Color = this.Appearance.BorderColor2;
		}

		protected override string DefaultText
		{
			get
			{
				return LocalizedStrings.PropertyEditor_BorderChunk_Title;
			}
		}

		private void tcsddBorderColor_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			// The property name must match the Appearance property that PopulateUI reads back,
			// here BorderColor.
			this.RequestPropChange( "BorderColor", tcsdd.Color );
		}

		private void tcsddBorderColor3D_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			this.RequestPropChange( "BorderColor3DBase", tcsdd.Color );
		}

		private void eddAlpha_ValueChanged(object sender, EventArgs e)
		{
			EnumDropDown edd = sender as EnumDropDown;

			this.RequestPropChange( "BorderAlpha", edd.Value );
		}


		private void tcsddBorderColor2_ColorChanged(object sender, ColorSelectionCommittedEventArgs e)
		{
			TabbedColorSelectorDropDown tcsdd = sender as TabbedColorSelectorDropDown;

			this.RequestPropChange( "BorderColor2", tcsdd.Color );
		}

		private void btnSwapColors_Click(object sender, System.EventArgs e)
		{
			// Swaps through a temporary value. For example, if Border shows red and Border2 shows
			// blue, afterwards Border shows blue and Border2 shows red.
			System.Drawing.Color color = this.tcsddBorderColor.Color;

			this.tcsddBorderColor.Color = this.tcsddBorderColor2.Color;
			this.tcsddBorderColor2.Color = color;
		}


	}
}
