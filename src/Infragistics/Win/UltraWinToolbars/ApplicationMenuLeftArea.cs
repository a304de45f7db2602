using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The left area of the application menu: its main tools, shown with large images; a tool's submenu opens in
	/// the right area.
	/// </summary>
	[Serializable()]
	internal class ApplicationMenuLeftArea : ApplicationMenuArea
	{
		/// <summary>
		/// The area is never narrower than this.
		/// </summary>
		internal const int MINLEFTMENUITEMWIDTH = 132;

		private ApplicationMenuLeftAreaUIElement uiElement;

		internal ApplicationMenuLeftArea( ApplicationMenu fileMenu ) : base( fileMenu )
		{
		}

		protected ApplicationMenuLeftArea( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		internal override int DefaultMinWidth
		{
			get { return ApplicationMenuLeftArea.MINLEFTMENUITEMWIDTH; }
		}

		internal override bool DefaultUseLargeImages
		{
			get { return true; }
		}

		internal override int FirstItemIndex
		{
			get { return this.ApplicationMenu.ApplicationMenuAgent.FirstItemIndexLeft; }
		}

		internal override MenuItemsCollection MenuItems
		{
			get { return this.ApplicationMenu.ApplicationMenuAgent.MenuItemsLeft; }
		}

		protected internal override UIElement GetUIElement( UIElement parent )
		{
			if ( this.uiElement == null )
				this.uiElement = new ApplicationMenuLeftAreaUIElement( parent, this );

			if ( this.uiElement.Parent != parent )
				this.uiElement.SetParentInternal( parent );

			return this.uiElement;
		}

		protected override UIElement UIElement
		{
			get { return this.uiElement; }
		}

		[Browsable( false )]
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				return tm != null ? StyleUtils.GetRole( tm, StyleUtils.Role.ApplicationMenuLeft ) : null;
			}
		}

		internal override void ResolveAppearance( UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveRoleAndSettingsAppearance( role, ref appearance, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = Office2007ColorTable.Colors.ApplicationMenuMainAreaLeftBackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		protected override void OnDispose()
		{
			if ( this.uiElement != null )
			{
				this.uiElement.Dispose();
				this.uiElement = null;
			}

			base.OnDispose();
		}

		/// <summary>
		/// The accessible object of the application menu's left area: an area's, named "Application Menu Left Area"
		/// when no name is set.
		/// </summary>
		public class ApplicationMenuLeftAreaAccessibleObject : ApplicationMenuAreaBase.ApplicationMenuAreaAccessibleObject
		{
			/// <summary>
			/// Creates the accessible object of <paramref name="applicationMenuLeftArea"/>.
			/// </summary>
			public ApplicationMenuLeftAreaAccessibleObject( ApplicationMenuLeftArea applicationMenuLeftArea )
				: base( applicationMenuLeftArea )
			{
			}

			/// <summary>
			/// The name set on the object, else the localized default name.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;

					if ( name != null && name.Length > 0 )
						return name;

					return SR.GetString( "AccessibleName_ApplicationMenuLeftArea" );
				}
				set
				{
					base.Name = value;
				}
			}
		}
	}
}
