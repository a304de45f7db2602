using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The element of the ribbon in the top dock area: from top to bottom its caption area, its tab area (tab items
	/// and the selected tab's page) and the quick access toolbar when it is below the ribbon; the round application
	/// menu button sits over the top left corner.
	/// </summary>
	public class RibbonAreaUIElement : UIElement
	{
		private RibbonCaptionAreaUIElement captionAreaElement;
		private RibbonTabAreaUIElement tabAreaElement;
		private QatBottomAreaUIElement qatBottomAreaElement;
		private ApplicationMenuButtonUIElement applicationMenuButtonElement;

		internal RibbonAreaUIElement( UltraToolbarsDockAreaUIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// The ribbon of the dock area's toolbars manager.
		/// </summary>
		public Ribbon Ribbon
		{
			get
			{
				UltraToolbarsDockArea dockArea = this.Control as UltraToolbarsDockArea;
				UltraToolbarsManager manager = dockArea != null ? dockArea.ToolbarsManager : null;

				return manager != null && manager.HasRibbon ? manager.Ribbon : null;
			}
		}

		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			if ( type == typeof( Ribbon ) )
			{
				Ribbon ribbon = this.Ribbon;
				if ( ribbon != null )
					return ribbon;
			}

			return base.GetContext( type, checkParentElementContexts );
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			Ribbon ribbon = this.Ribbon;
			Rectangle rect = this.RectInsideBorders;

			if ( ribbon == null || rect.Width <= 0 || rect.Height <= 0 )
				return;

			Ribbon.RibbonMetrics metrics = ribbon.Metrics;
			UltraToolbarsDockArea dockArea = this.Control as UltraToolbarsDockArea;
			bool isAutoHidePopup = dockArea != null && dockArea.IsAutoHideRibbon;
			int top = rect.Y;

			if ( ribbon.IsCaptionAreaVisible )
			{
				if ( this.captionAreaElement == null )
					this.captionAreaElement = new RibbonCaptionAreaUIElement( this );

				int height = Math.Min( metrics.CaptionAreaHeight, rect.Bottom - top );
				this.captionAreaElement.Rect = new Rectangle( rect.X, top, rect.Width, height );
				this.ChildElements.Add( this.captionAreaElement );
				top += height;
			}

			// In auto hide mode the ribbon shows only its caption; the rest drops down in the auto hide popup.
			bool showBody = ribbon.DisplayModeResolved != RibbonDisplayMode.AutoHide || isAutoHidePopup;

			if ( showBody && ribbon.IsTabAreaVisible && top < rect.Bottom )
			{
				if ( this.tabAreaElement == null )
					this.tabAreaElement = new RibbonTabAreaUIElement( this, ribbon );

				int height = Math.Min( metrics.TabAreaHeight, rect.Bottom - top );
				this.tabAreaElement.Rect = new Rectangle( rect.X, top, rect.Width, height );
				this.ChildElements.Add( this.tabAreaElement );
				top += height;
			}

			if ( showBody && ribbon.IsQatBelowRibbon && top < rect.Bottom )
			{
				if ( this.qatBottomAreaElement == null )
					this.qatBottomAreaElement = new QatBottomAreaUIElement( this );

				int height = Math.Min( metrics.QatBottomAreaHeight, rect.Bottom - top );
				this.qatBottomAreaElement.Rect = new Rectangle( rect.X, top, rect.Width, height );
				this.ChildElements.Add( this.qatBottomAreaElement );
			}

			// The round button is added last so it is drawn over the caption and the tab items.
			if ( ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb )
			{
				if ( this.applicationMenuButtonElement == null )
					this.applicationMenuButtonElement = new ApplicationMenuButtonUIElement( this );

				Size size = Ribbon.RibbonMetrics.ApplicationMenuButtonSize;
				this.applicationMenuButtonElement.Rect = new Rectangle( rect.X, rect.Y + metrics.CaptionAreaPaddingTopResolved, size.Width, size.Height );
				this.ChildElements.Add( this.applicationMenuButtonElement );
			}
		}
	}
}
