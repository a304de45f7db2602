using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The element of an expanded <see cref="RibbonGroup"/>: its border, its tools laid out by the group's layout, and
	/// its caption area (with the dialog box launcher) along the bottom.
	/// </summary>
	public class RibbonGroupUIElement : UIElement
	{
		private RibbonGroupCaptionAreaUIElement captionAreaElement;

		internal RibbonGroupUIElement( UIElement parent, RibbonGroup group ) : base( parent )
		{
			this.PrimaryContext = group;
		}

		/// <summary>
		/// The group the element shows.
		/// </summary>
		public RibbonGroup Group
		{
			get { return (RibbonGroup)this.PrimaryContext; }
		}

		internal RibbonGroupCaptionAreaUIElement CaptionAreaElement
		{
			get
			{
				if ( this.captionAreaElement == null )
					this.captionAreaElement = new RibbonGroupCaptionAreaUIElement( this );

				return this.captionAreaElement;
			}
		}

		/// <summary>
		/// Takes the first element of the type (and with the context, when one is given) out of the list, so a
		/// layout can use it again.
		/// </summary>
		internal static UIElement ExtractExistingElement( IList elements, Type type, object context )
		{
			if ( elements == null )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				UIElement element = elements[ i ] as UIElement;

				if ( element != null && element.GetType() == type && ( context == null || element.GetContext( context.GetType(), false ) == context ) )
				{
					elements.RemoveAt( i );
					return element;
				}
			}

			return null;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				Ribbon ribbon = this.Group.Ribbon;
				return ribbon != null ? ribbon.GroupBorderStyleResolved : UIElementBorderStyle.None;
			}
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Ribbon ribbon = this.Group.Ribbon;
			if ( ribbon != null )
				ribbon.ResolveGroupAppearance( this.Group, ref appearance, ref requestedProps );
		}

		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.Group.IsHotTracked = true;
		}

		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.Group.IsHotTracked = false;
		}

		protected override void PositionChildElements()
		{
			RibbonGroup group = this.Group;
			Ribbon ribbon = group.Ribbon;

			ArrayList oldElements = new ArrayList( this.ChildElements );
			this.ChildElements.Clear();

			if ( ribbon == null )
				return;

			Rectangle rect = this.Rect;
			UIElementBorderWidths borders = ribbon.GetGroupBorderWidths();

			rect.X += borders.Left;
			rect.Y += borders.Top;
			rect.Width -= borders.Left + borders.Right;
			rect.Height -= borders.Top + borders.Bottom;

			int captionHeight = ribbon.Metrics.DefaultGroupCaptionHeight;
			Rectangle toolRect = new Rectangle( rect.X, rect.Y, rect.Width, Math.Max( 0, rect.Height - captionHeight ) );
			Rectangle captionRect = new Rectangle( rect.X, toolRect.Bottom, rect.Width, rect.Bottom - toolRect.Bottom );

			RibbonGroupLayoutItem layout = group.GetCurrentToolLayout( false );
			if ( layout != null && toolRect.Width > 0 && toolRect.Height > 0 )
				layout.LayoutContainer( toolRect, this, oldElements );

			if ( captionRect.Height > 0 )
			{
				this.CaptionAreaElement.Rect = captionRect;
				this.ChildElements.Add( this.CaptionAreaElement );
			}
		}
	}
}
