using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The owner of a tools collection (the manager's shared props, a toolbar, a popup menu, an application
	/// menu area): it decides what the collection accepts and hears of the tools added and removed.
	/// </summary>
	public interface IToolsCollectionOwner
	{
		/// <summary>Whether the collection takes tools of a key it holds already.</summary>
		AllowDuplicates AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection);

		/// <summary>Whether the collection takes tools without a key.</summary>
		bool AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection);

		/// <summary>Whether a tool added to the collection is added as a copy.</summary>
		bool CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection);

		/// <summary>Whether the collection cannot be changed.</summary>
		bool CollectionIsReadOnly(ToolsCollectionBase toolsCollection);

		/// <summary>Whether the tool may be added to the collection.</summary>
		bool CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection);

		/// <summary>Called after a tool was added to the collection.</summary>
		void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection);

		/// <summary>Called before a tool is removed from the collection.</summary>
		void OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection);

		/// <summary>Called after a tool was removed from the collection.</summary>
		void OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection);

		/// <summary>The manager the owner belongs to.</summary>
		UltraToolbarsManager ToolbarsManager { get; }

		/// <summary>The owner itself.</summary>
		object Object { get; }
	}
}
