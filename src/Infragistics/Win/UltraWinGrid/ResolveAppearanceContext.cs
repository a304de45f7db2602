using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What an appearance is resolved for: the kind of object, the appearance properties still unresolved, the
	/// application style role and its resolution order, and the state of the object (active, selected, alternate,
	/// in a card, ...) that picks the appearances merged in.
	/// </summary>
	internal struct ResolveAppearanceContext
	{
		/// <summary>The kind of object the appearance is resolved for.</summary>
		internal Type ObjectType;

		/// <summary>The appearance properties not resolved yet; each merge clears those it sets.</summary>
		internal AppearancePropFlags UnresolvedProps;

		/// <summary>The application style role of the object.</summary>
		internal UIRole Role;

		/// <summary>Where the application style's settings come in the resolution.</summary>
		internal ResolutionOrderInfo ResolutionOrder;

		/// <summary>Whether the default colors are filled in for properties left unresolved.</summary>
		internal bool ResolveDefaultColors;

		internal bool IsActiveCell;
		internal bool IsActiveRow;
		internal bool IsAlternate;
		internal bool IsCaption;
		internal bool IsCard;
		internal bool IsCellOnly;
		internal bool IsFixedColumn;
		internal bool IsFixedHeader;
		internal bool IsFormulaError;
		internal bool IsGroupByColumn;
		internal bool IsGroupByColumnHeader;
		internal bool IsGroupByRowSummaries;
		internal bool IsInEdit;
		internal bool IsNoDataSourceMessageText;
		internal bool IsNoRowsInDataSourceMessageText;
		internal bool IsNoVisibleRowsMessageText;
		internal bool IsRowPreview;
		internal bool IsRowSelector;
		internal bool IsSelected;

		/// <summary>
		/// A context for the kind of object, with the properties asked for unresolved and the default colors filled in.
		/// </summary>
		internal ResolveAppearanceContext( Type objectType, AppearancePropFlags requestedProps )
			: this( )
		{
			this.ObjectType = objectType;
			this.UnresolvedProps = requestedProps;
			this.ResolveDefaultColors = true;
		}
	}
}
