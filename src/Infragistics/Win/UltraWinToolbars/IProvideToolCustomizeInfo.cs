using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An element where a tool can be dropped while customizing (an empty menu or toolbar, a new tool's place).
	/// </summary>
	public interface IProvideToolCustomizeInfo
	{
		/// <summary>Whether the owner is a menu.</summary>
		bool OwnerIsMenu { get; }

		/// <summary>Whether the owner is a toolbar.</summary>
		bool OwnerIsToolbar { get; }

		/// <summary>The menu that owns the place, or null.</summary>
		PopupMenuTool OwningMenu { get; }

		/// <summary>The toolbar that owns the place, or null.</summary>
		UltraToolbar OwningToolbar { get; }

		/// <summary>The element of the place.</summary>
		UIElement UIElement { get; }

		/// <summary>The owner of the place.</summary>
		object Owner { get; }
	}
}
