using System;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win;
using System.Security.Permissions;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region SeparatorUIElement

	/// <summary>
	/// SeparatorUIElement class.
	/// </summary>
	public class SeparatorUIElement : ItemUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="item">Item bound to this element.</param>
		public SeparatorUIElement( ItemAreaInnerUIElement parent, UltraExplorerBarItem item ) : base( parent, item )
		{
			// The base constructor already binds the item; this repeats InitializeElement with the
			// same item.
			this.InitializeElement( item );
		}

		#endregion // Constructor      

		#region DrawImageBackground

		/// <summary>
		/// DrawImageBackground
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Do nothing.
		}
		#endregion // DrawImageBackground

		#region DrawForeground

		/// <summary>
		/// Draws the foreground of the element.
		/// </summary>
		/// <param name="drawParams">Contains additional drawing parameters.</param>
		protected override void DrawForeground( ref Infragistics.Win.UIElementDrawParams drawParams )
		{
			// Drawing the separator line is delegated entirely to jg with this element's item.
			ExplorerBarDrawingHelper.DrawExplorerBarSeparator( ref drawParams, this.Item );
		}

		#endregion // DrawForeground

		#region InitAppearance

		/// <summary>
		/// Virtual function called to initialize the appearance depending on
		/// the state of the element. Derived elements over-ride this method
		/// to initialize the appearance. This method also accepts which
		/// properties are being requested so we can pass that in to the GetResolvedProperties call.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to initialize.</param>
		/// <param name="requestedProps">Flags on which poperties on the appearance are being asked for.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Appearance is left untouched when the element has no item or the item is not
			// attached to a bar.
			if ( null == this.Item || null == this.Item.ExplorerBar )
				return;

			// Resolved as if not in edit mode, not hot-tracked, not active and not checked, so a
			// separator never reflects those states.
			this.Item.ResolveAppearance( ref appearance, ref requestedProps, false, false, false, false, 
				this.Item.IsDisplayingLargeImages );
		}

		#endregion // InitAppearance
	}

	#endregion // SeparatorUIElement
}
