/*
 * Keeps a menu's items in display order for one menu agent and walks them for keyboard navigation
 * and UI Automation. Add links each item to the collection and relays the item's property changes
 * through the collection's own notification; Clear, which disposal also runs, removes both links.
 * GetNextMenuItem and GetPreviousMenuItem scan one way from a current item and stop at the first
 * one IsNavigable accepts; the first and last lookups are those scans started from null. The
 * enumerator and the automation stub read the live list, so both see items added or removed after
 * they were created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The items of a menu, in display order, with the keyboard navigation over them.
	/// </summary>
	internal class MenuItemsCollection : SubObjectBase
	{
		#region Member Variables

		/// <summary>
		/// The owning agent; the automation stub reaches its parent provider and its popup control
		/// through it.
		/// </summary>
		private readonly MenuAgentBase menuAgent;
		private readonly List<MenuItemBase> items = new List<MenuItemBase>();
		/// <summary>
		/// Created on the first read of AutomationProviderStub and reused after that.
		/// </summary>
		private MenuItemsCollectionUiaProviderStub automationProviderStub;

		#endregion // Member Variables

		#region Constructor

		internal MenuItemsCollection(MenuAgentBase menuAgent)
		{
			this.menuAgent = menuAgent;
		}

		#endregion // Constructor

		#region Properties

		internal MenuAgentBase MenuAgent
		{
			get { return this.menuAgent; }
		}

		internal int Count
		{
			get { return this.items.Count; }
		}

		internal MenuItemBase this[int index]
		{
			get { return this.items[index]; }
		}

		internal MenuItemBase[] All
		{
			// Returns a new array, so adding or clearing items after the call leaves the returned
			// array unchanged.
			get { return this.items.ToArray(); }
		}

		internal MenuItemsCollectionUiaProviderStub AutomationProviderStub
		{
			get
			{
				if (this.automationProviderStub == null)
					this.automationProviderStub = new MenuItemsCollectionUiaProviderStub(this);

				return this.automationProviderStub;
			}
		}

		#endregion // Properties

		#region Methods

		internal void Add(MenuItemBase menuItem)
		{
			// Nothing checks for duplicates: adding the same item twice lists it twice and
			// subscribes the handler twice.
			menuItem.InitializeParentCollection(this);
			menuItem.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.items.Add(menuItem);
		}

		internal void Clear()
		{
			foreach (MenuItemBase menuItem in this.items)
			{
				menuItem.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// The parent link is cleared only while it still points here, so an item that was
				// since added to another collection keeps that link.
				if (menuItem.ParentCollection == this)
					menuItem.InitializeParentCollection(null);
			}

			this.items.Clear();
		}

		internal bool Contains(MenuItemBase menuItem)
		{
			return this.items.Contains(menuItem);
		}

		internal int IndexOf(MenuItemBase menuItem)
		{
			return this.items.IndexOf(menuItem);
		}

		public MenuItemEnumerator GetEnumerator()
		{
			return new MenuItemEnumerator(this);
		}

		/// <summary>
		/// Whether keyboard navigation may stop on the item: items hidden as not recently used
		/// are skipped, and so are items that cannot be activated when only those are wanted.
		/// </summary>
		private static bool IsNavigable(MenuItemBase menuItem, bool selectableItemsOnly, bool hideNonRecentlyUsedItems)
		{
			// The not-recently-used filter is checked first, so a hidden item is skipped even when
			// it could be activated.
			if (hideNonRecentlyUsedItems && !menuItem.RecentlyUsed)
				return false;

			return !selectableItemsOnly || menuItem.CanActivate;
		}

		internal MenuItemBase GetFirstMenuItem(bool selectableItemsOnly, bool hideNonRecentlyUsedItems)
		{
			return this.GetNextMenuItem(null, selectableItemsOnly, hideNonRecentlyUsedItems, false);
		}

		internal MenuItemBase GetLastMenuItem(bool selectableItemsOnly, bool hideNonRecentlyUsedItems)
		{
			return this.GetPreviousMenuItem(null, selectableItemsOnly, hideNonRecentlyUsedItems, false);
		}

		/// <summary>
		/// The item after <paramref name="currentItem"/> (the first item when it is null), or null
		/// when there is none. With <paramref name="includeHiddenItems"/> the items hidden as not
		/// recently used count too, for a menu that is being expanded to its full list.
		/// </summary>
		internal MenuItemBase GetNextMenuItem(MenuItemBase currentItem, bool selectableItemsOnly, bool hideNonRecentlyUsedItems, bool includeHiddenItems)
		{
			// An item missing from the list gives IndexOf -1, so start is 0 and the scan begins at
			// the first item, just as for null.
			int start = currentItem == null ? 0 : this.items.IndexOf(currentItem) + 1;
			// includeHiddenItems turns the hide filter off; for example, a hidden item right after
			// the current one is returned when it is true and skipped when it is false.
			bool hide = hideNonRecentlyUsedItems && !includeHiddenItems;

			for (int i = start; i < this.items.Count; i++)
			{
				if (IsNavigable(this.items[i], selectableItemsOnly, hide))
					return this.items[i];
			}

			return null;
		}

		/// <summary>
		/// The item before <paramref name="currentItem"/> (the last item when it is null), or null
		/// when there is none.
		/// </summary>
		internal MenuItemBase GetPreviousMenuItem(MenuItemBase currentItem, bool selectableItemsOnly, bool hideNonRecentlyUsedItems, bool includeHiddenItems)
		{
			// An item missing from the list gives -1 - 1 = -2, so the loop does not run and the
			// result is null; an empty list with a null current item also gives start -1 and null.
			int start = currentItem == null ? this.items.Count - 1 : this.items.IndexOf(currentItem) - 1;
			bool hide = hideNonRecentlyUsedItems && !includeHiddenItems;

			for (int i = start; i >= 0; i--)
			{
				if (IsNavigable(this.items[i], selectableItemsOnly, hide))
					return this.items[i];
			}

			return null;
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// The item's change is passed on as it is, without a property id of the collection's
			// own.
			this.NotifyPropChange(propChange);
		}

		protected override void OnDispose()
		{
			// Clear runs before base disposal so every item is unsubscribed and its parent link
			// cleared first.
			this.Clear();
			base.OnDispose();
		}

		#endregion // Methods

		#region MenuItemEnumerator

		/// <summary>
		/// Enumerates the items of a <see cref="MenuItemsCollection"/>.
		/// </summary>
		internal sealed class MenuItemEnumerator : IEnumerator, IDisposable
		{
			private readonly MenuItemsCollection collection;
			private int index = -1;

			internal MenuItemEnumerator(MenuItemsCollection collection)
			{
				this.collection = collection;
			}

			public MenuItemBase Current
			{
				// Reads the live list; before the first MoveNext or after the last item the index
				// is out of range and the list indexer throws.
				get { return this.collection.items[this.index]; }
			}

			object IEnumerator.Current
			{
				get { return this.Current; }
			}

			public bool MoveNext()
			{
				this.index++;
				// Count is read on each call, so items added during enumeration are still reached.
				return this.index < this.collection.items.Count;
			}

			public void Reset()
			{
				this.index = -1;
			}

			public void Dispose()
			{
			}
		}

		#endregion // MenuItemEnumerator

		#region MenuItemsCollectionUiaProviderStub

		/// <summary>
		/// UI Automation provider for a menu's item list; its children are the items' stubs.
		/// </summary>
		internal class MenuItemsCollectionUiaProviderStub : FragmentUIAProviderStub
		{
			internal MenuItemsCollectionUiaProviderStub(MenuItemsCollection collection)
				: base(collection)
			{
			}

			internal MenuItemsCollection Collection
			{
				get { return this.Context as MenuItemsCollection; }
			}

			public override ControlType GetControlType()
			{
				return ControlType.Menu;
			}

			public override Rectangle GetBoundingRectangle()
			{
				Control control = this.GetMarshallingControl();

				// The popup control's client area in screen coordinates, or an empty rectangle
				// while there is no control or its handle is not yet created.
				return control != null && control.IsHandleCreated
					? control.RectangleToScreen(control.ClientRectangle)
					: Rectangle.Empty;
			}

			public override IRawElementProviderFragment GetParent()
			{
				IProvideUIAutomation provider = this.Collection.MenuAgent;

				return provider != null ? provider.UIAutomationProvider : null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot()
			{
				IRawElementProviderFragment parent = this.GetParent();

				// Null when the agent has no automation provider, because GetParent then returns
				// null.
				return parent != null ? parent.FragmentRoot : null;
			}

			protected override bool GetIsEnabled()
			{
				return true;
			}

			protected override bool GetIsKeyboardFocusable()
			{
				return false;
			}

			protected override Control GetMarshallingControl()
			{
				MenuAgentBase menuAgent = this.Collection.MenuAgent;

				return menuAgent != null ? menuAgent.PopupControl : null;
			}

			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				List<FragmentUIAProviderStub> list = new List<FragmentUIAProviderStub>();

				// The children come in display order because the collection's own enumerator walks
				// the list from index 0.
				foreach (MenuItemBase menuItem in this.Collection)
					list.Add(menuItem.AutomationProviderStub);

				return list;
			}
		}

		#endregion // MenuItemsCollectionUiaProviderStub
	}
}
