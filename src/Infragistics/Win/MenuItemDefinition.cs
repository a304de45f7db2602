/*
 * Describes a menu as a tree of definitions and converts that tree into IGMenuItem objects,
 * recursing into submenus.
 */
using Infragistics.Win.IGControls;
using System;
using System.Collections.Generic;

namespace Infragistics.Win
{
    public abstract class MenuItemDefinition
    {
        public MenuItemDefinition()
        {
        }

        private string displayText;

        public string DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }

        private MenuItemDefinition[] subMenuItems;

        public MenuItemDefinition[] SubMenuItems
        {
            get { return subMenuItems; }
            set { subMenuItems = value; }
        }

        public abstract void OnClick();

        /// <summary>
        /// Each definition becomes one IGMenuItem, kept in input order. A definition with non-empty
        /// SubMenuItems gets its converted children and no click handler; every other definition
        /// gets clickHandler. Tag holds the definition, so a shared handler can reach it through
        /// the clicked item. A null items array throws in the foreach.
        /// </summary>
        public static IGMenuItem[] CreateMenuItems(MenuItemDefinition[] items, EventHandler clickHandler)
        {
            List<IGMenuItem> childItems = new List<IGMenuItem>();

            foreach (MenuItemDefinition item in items)
            {
                IGMenuItem[] subMenuItems = null;

                if (item.SubMenuItems != null && item.SubMenuItems.Length > 0)
                {
                    subMenuItems = CreateMenuItems(item.SubMenuItems, clickHandler);
                }

                IGMenuItem newMenuItem = null;

                if (subMenuItems != null)
                {
                    newMenuItem = new IGMenuItem(item.DisplayText, subMenuItems);
                }
                else
                {
                    newMenuItem = new IGMenuItem(item.DisplayText, clickHandler);
                }

                newMenuItem.Tag = item;

                childItems.Add(newMenuItem);
            }

            return (childItems.ToArray());
        }

    }
}
