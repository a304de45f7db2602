using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The content area of the back stage: the columns that show the active content tool and what is opened from it,
	/// right of the navigation menu.
	/// </summary>
	[Serializable()]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class ContentArea : ApplicationMenuAreaBase
	{
		/// <summary>
		/// The space before each column and above the columns.
		/// </summary>
		private const int ColumnSpacing = 10;

		internal ContentArea( ApplicationMenu2010 applicationMenu ) : base( applicationMenu )
		{
		}

		protected ContentArea( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ApplicationMenu2010 ApplicationMenu2010
		{
			get { return this.FileMenu as ApplicationMenu2010; }
		}

		internal int SpaceBetweenColumns
		{
			get { return ColumnSpacing; }
		}

		internal int DistanceFromTop
		{
			get { return ColumnSpacing; }
		}

		internal override int DefaultMinWidth
		{
			get { return 0; }
		}

		internal override bool DefaultShowTooltips
		{
			get { return true; }
		}

		internal override bool DefaultUseLargeImages
		{
			get { return true; }
		}

		internal override int FirstItemIndex
		{
			get { return 0; }
		}

		/// <summary>
		/// The content area shows the menus of the content tools, not items of its own.
		/// </summary>
		internal override MenuItemsCollection MenuItems
		{
			get { return null; }
		}

		protected override UIElement UIElement
		{
			get { return null; }
		}

		protected internal override UIElement GetUIElement( UIElement parent )
		{
			return parent != null ? parent.GetDescendant( typeof( BackStageContentAreaUIElement ) ) : null;
		}

		[Browsable( false )]
		public override UIRole UIRole
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManager;
				return tm != null ? StyleUtils.GetRole( tm, StyleUtils.Role.ApplicationMenu2010ContentArea ) : null;
			}
		}

		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( this.UIRole, ref appearance, ref requestedProps );
		}

		internal override void ResolveAppearance( UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveRoleAndSettingsAppearance( role, ref appearance, ref requestedProps );

			if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
			{
				appearance.ForeColor = SystemColors.WindowText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}
	}
}
