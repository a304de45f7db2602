using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The caption of a contextual tab group, drawn in the ribbon's caption area over the group's tabs.
	/// </summary>
	public class ContextualTabGroupCaptionUIElement : TextUIElementBase
	{
		internal ContextualTabGroupCaptionUIElement( RibbonCaptionAreaUIElement parent ) : base( parent, string.Empty )
		{
		}

		/// <summary>
		/// The contextual tab group whose caption the element shows.
		/// </summary>
		public ContextualTabGroup TabGroup
		{
			get { return this.PrimaryContext as ContextualTabGroup; }
		}

		internal void Initialize( ContextualTabGroup tabGroup )
		{
			this.PrimaryContext = tabGroup;
		}

		public override string Text
		{
			get
			{
				ContextualTabGroup tabGroup = this.TabGroup;
				return tabGroup != null ? tabGroup.Caption ?? string.Empty : string.Empty;
			}
			set { base.Text = value; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ContextualTabGroup tabGroup = this.TabGroup;
			if ( tabGroup != null )
				tabGroup.ResolveCaptionAppearance( ref appearance, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
	}
}
