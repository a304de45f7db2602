/*
 * Drop-down color editor whose popup is one TabbedColorSelector shared by every instance of the
 * class. The selector is created lazily with app styling turned off, and before each drop-down the
 * owner's color is copied into it. While the popup is open, the owner subscribes to the selector's
 * commit and cancel events: a commit closes the popup and takes the selector's color, and a cancel
 * only closes it. The shared selector lives until DisposeSharedTabbedColorSelector is called;
 * after that, the next access builds a new one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Win.UltraWinEditors	;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Drop down control for the tabbed color selector combo box.
	/// </summary>
	[Designer("Infragistics.Win.AppStyling.Runtime.ColorDropDownBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	internal class TabbedColorSelectorDropDown : Infragistics.Win.AppStyling.Runtime.ColorDropDownBase
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Static, so one selector serves all drop-downs; which owner gets its events depends only
		/// on who currently has them hooked.
		/// </summary>
		private static TabbedColorSelector sharedTabbedColorSelector;

		public TabbedColorSelectorDropDown()
		{
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TabbedColorSelectorDropDown));
			this.SuspendLayout();
			// 
			// TabbedColorSelectorDropDown
			// 
			this.Name = "TabbedColorSelectorDropDown";
			this.Size = new System.Drawing.Size(320, 104);
			this.ResumeLayout(false);

		}
		#endregion

		public static void DisposeSharedTabbedColorSelector( )
		{
			if ( null != TabbedColorSelectorDropDown.sharedTabbedColorSelector )
			{
				TabbedColorSelectorDropDown.sharedTabbedColorSelector.Dispose( );
				TabbedColorSelectorDropDown.sharedTabbedColorSelector = null;
			}
		}

		internal static TabbedColorSelector SharedTabbedColorSelector
		{
			get
			{
				if ( null == TabbedColorSelectorDropDown.sharedTabbedColorSelector )
				{
					TabbedColorSelectorDropDown.sharedTabbedColorSelector = new TabbedColorSelector();

					// Done once at creation, so it holds for every owner that later shows this
					// same instance.
					AppStylingControlBase.DisableAllAppStyling( TabbedColorSelectorDropDown.sharedTabbedColorSelector );
				}

				return TabbedColorSelectorDropDown.sharedTabbedColorSelector;
			}
		}

		internal override Control DropDownControl
		{
			get
			{
				return TabbedColorSelectorDropDown.SharedTabbedColorSelector;
			}
		}

		internal override void InitializeDropDownControl( )
		{
			TabbedColorSelector dropDown = TabbedColorSelectorDropDown.SharedTabbedColorSelector;

			dropDown.Color = this.Color;
			// Both calls take the owner's current color, so a popup last used by another owner
			// opens with this owner's value.
			dropDown.SelectColorsOnTabs( this.Color );
		}

		internal override void HookDropDownControlEvents( )
		{
			TabbedColorSelector c = TabbedColorSelectorDropDown.SharedTabbedColorSelector;
			c.ColorSelectionCommitted += new Infragistics.Win.AppStyling.Runtime.ColorSelectionCommittedEventHandler( this.SharedTabbedColorSelector_ColorSelectionCommitted );
			c.ColorSelectionCancelled += new Infragistics.Win.AppStyling.Runtime.ColorSelectionCancelledEventHandler( this.SharedTabbedColorSelector_ColorSelectionCancelled );
		}

		/// <summary>
		/// Must mirror HookDropDownControlEvents; a handler left on the shared selector would keep
		/// this owner alive and let it react to other owners' selections.
		/// </summary>
		internal override void UnHookDropDownControlEvents( )
		{
			TabbedColorSelector c = TabbedColorSelectorDropDown.SharedTabbedColorSelector;
			c.ColorSelectionCommitted -= new Infragistics.Win.AppStyling.Runtime.ColorSelectionCommittedEventHandler( this.SharedTabbedColorSelector_ColorSelectionCommitted );
			c.ColorSelectionCancelled -= new Infragistics.Win.AppStyling.Runtime.ColorSelectionCancelledEventHandler( this.SharedTabbedColorSelector_ColorSelectionCancelled );
		}

		private void SharedTabbedColorSelector_ColorSelectionCommitted( object sender, ColorSelectionCommittedEventArgs e )
		{
			System.Windows.Forms.Form form = this.FindForm( );
			if ( null != form )
				form.Activate( );

			// The color is read from the sender after CloseUp, so the selector still holds the
			// committed color once closed.
			this.CloseUp( );
			TabbedColorSelector dropDown = sender as TabbedColorSelector;
			this.Color = dropDown.Color;
		}

		private void SharedTabbedColorSelector_ColorSelectionCancelled( object sender, ColorSelectionCancelledEventArgs e )
		{
			e.Handled = true;
			this.CloseUp( );
		}
	}
}
